/*
 * Shows the statistics window from its XAML and, once loaded, passes its native handle to the
 * wrapper API to bring it to the foreground.
 */
using System.Windows;
using System.Windows.Interop;

namespace CShare
{
    /// <summary>
    /// Interaction logic for StatisticsWindow.xaml
    /// </summary>
    public partial class StatisticsWindow : Window
    {
        /// <summary>
        /// Stays zero until Window_Loaded runs, since the native handle exists only after showing.
        /// </summary>
        public nint StatisticsWindowHandle = System.IntPtr.Zero;
        public StatisticsWindow()
        {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            var wih = new WindowInteropHelper(window);
            StatisticsWindowHandle = wih.Handle;
            /* move the window to foreground. */
            LornedexWrapperAPI.PPCast_ShowForeGround((uint)StatisticsWindowHandle);
        }
    }
}
