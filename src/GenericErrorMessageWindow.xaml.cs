/*
 * Shows a popup that grows its Height from zero to its full height when loaded, then after five
 * seconds or a close click shrinks back to zero and closes. Both height changes are half-second
 * storyboards aimed at ErrorWindow. A DispatcherTimer created on load starts the closing
 * animation. The storyboard's completion handler stops the timer, closes the window and clears
 * MainMenu's reference to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CShare {
    /// <summary>
    /// Interaction logic for GenericErrorMessageWindow.xaml
    /// </summary>
    public partial class GenericErrorMessageWindow : Window {
        /// <summary>
        /// Set when a close click starts the closing animation, or when that animation completes;
        /// while true, neither the timer nor CloseErrorMessageWindow starts it again.
        /// </summary>
        bool IsAnimationStarted = false;
        /// <summary>
        /// Stays null until ErrorWindow_Loaded runs, and the completion handler dereferences it.
        /// </summary>
        internal System.Windows.Threading.DispatcherTimer Timer_ErrorMsg;

        public GenericErrorMessageWindow() {
            InitializeComponent();
        }
        /// <summary>
        /// Shrinks Height from its current value to zero; the completion handler then finishes
        /// closing the window.
        /// </summary>
        private void AnimateWindowUp() {
            DoubleAnimation windowAnimation = new DoubleAnimation();
            windowAnimation.From = ErrorWindow.Height;
            windowAnimation.To = 0;
            windowAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));

            Storyboard storyboardObj = new Storyboard();
            storyboardObj.Children.Add(windowAnimation);

            Storyboard.SetTargetName(storyboardObj, ErrorWindow.Name);
            Storyboard.SetTargetProperty(storyboardObj, new PropertyPath(Window.HeightProperty));
            storyboardObj.Completed += new EventHandler(StoryboardObj_ErrorMsgWait_Completed);
            storyboardObj.Begin(ErrorWindow, true);
        }
        /// <summary>
        /// Unhooks and stops the timer before Close, so no later tick can start another animation
        /// on a closed window.
        /// </summary>
        void StoryboardObj_ErrorMsgWait_Completed(object sender, EventArgs e) {
            Timer_ErrorMsg.Tick -= Timer_ErrorMsg_Tick;
            Timer_ErrorMsg.Stop();
            IsAnimationStarted = true;
            Close();
            MainMenu.GetInstance().GenericErrorMessageWindowObj = null;
        }
        /// <summary>
        /// Sizes the close button with MainMenu's scaling helpers, grows the window and starts the
        /// five-second timer.
        /// </summary>
        private void ErrorWindow_Loaded(object sender, RoutedEventArgs e) {
            MainMenu.GetInstance().ResetPopup_ShowErrorWindow();           
            CMD_Close.Margin = new Thickness(0, 0, MainMenu.GetInstance().CalculateWidth(90), 0);           
            CMD_Close.Width = MainMenu.GetInstance().CalculateWidth(25);
            CMD_Close.Height = MainMenu.GetInstance().CalculateHeight(25);

            DoubleAnimation anm = new DoubleAnimation();
            anm.From = 0;
            // Reads the Height set before any animation runs, so a 200-high window grows from 0 to
            // 200.
            anm.To = this.Height;
            anm.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            Storyboard storyboardObj = new Storyboard();
            storyboardObj.Children.Add(anm);
            Storyboard.SetTargetName(storyboardObj, ErrorWindow.Name);
            Storyboard.SetTargetProperty(storyboardObj, new PropertyPath(Window.HeightProperty));
            storyboardObj.Begin(ErrorWindow, true);

            Timer_ErrorMsg = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
            Timer_ErrorMsg.Tick += Timer_ErrorMsg_Tick;
            Timer_ErrorMsg.Start();
        }
        /// <summary>
        /// First fires five seconds after load and keeps firing every five seconds until the
        /// completion handler stops it.
        /// </summary>
        internal void Timer_ErrorMsg_Tick(object sender, EventArgs e) {
            if (IsAnimationStarted == false) {
                AnimateWindowUp();
            }
        }
        private void CMD_Close_Click(object sender, RoutedEventArgs e) {
            try {
                CloseErrorMessageWindow();
            } catch (Exception ex) {
                MainMenu.Log.Info("GenericErrorMessageWindow CMD_Close Exception:" + ex);
            }
        }
        internal void CloseErrorMessageWindow() {
            // Setting the flag before animating means repeated clicks start only one closing
            // animation.
            if (IsAnimationStarted == false) {
                IsAnimationStarted = true;
                AnimateWindowUp();
            }
        }
        private void CMD_Close_MouseEnter(object sender, MouseEventArgs e) {
            CMD_Close.Template = (ControlTemplate)Resources["CMD_CloseEnter"];
        }
        private void CMD_Close_MouseLeave(object sender, MouseEventArgs e) {
            CMD_Close.Template = (ControlTemplate)Resources["CMD_Close"];
        }
    }
}
