/*
 * Shows sender information in a window whose content panel can be hidden at once and revealed
 * again after a short delay. On load, margins, sizes and font sizes are scaled through the
 * MainMenu singleton, and clicking the main grid hands focus back to MainMenu. Closing requests
 * are always cancelled, so the window object stays alive.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace CShare
{
    /// <summary>
    /// IncomingPlayingSenderInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class IncomingPlayingSenderInfo : Window
    {
        public IncomingPlayingSenderInfo()
        {
            InitializeComponent();
        }

        public void HideContent()
        {
            SP_Content.Visibility = Visibility.Hidden;
        }

        public void ShowContent()
        {
            // The panel becomes visible 0.3 seconds later on the UI thread, and the handler stops
            // its own timer so it fires only once.
            System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(0.3) };
            timer.Start();
            timer.Tick += (_sender, args) =>
            {
                SP_Content.Visibility = Visibility.Visible;
                timer.Stop();
            };
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling here keeps both Close() calls and the title-bar button from destroying
            // this window.
            e.Cancel = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GRD_Main.Margin = new Thickness(MainMenu.GetInstance().CalculateWidth(40), 0, 0, 0);

            BD_SenderInfoFirstChar.Margin = new Thickness(0, 0, MainMenu.GetInstance().CalculateWidth(10), 0);
            BD_SenderInfoFirstChar.CornerRadius = new CornerRadius(MainMenu.GetInstance().CalculateWidth(45));
            BD_SenderInfoFirstChar.Width = BD_SenderInfoFirstChar.Height = MainMenu.GetInstance().CalculateWidth(40);

            LBL_SenderInfoFirstChar.FontSize = MainMenu.GetInstance().Font_Size(25);
            LBL_SenderInfo.FontSize = MainMenu.GetInstance().Font_Size(25);
        }

        private void GRD_Main_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MainMenu.GetInstance().Focus();
        }
    }
}
