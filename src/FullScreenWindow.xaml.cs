using System;
using System.Windows;
using System.Windows.Interop;

namespace CShare
{
    /// <summary>
    /// Interaction logic for FullScreenWindow.xaml
    /// </summary>
    public partial class FullScreenWindow : System.Windows.Window
    {
        #region Private windows class data declaration
        /// <summary>
        /// Full screen window handle
        /// </summary>        
        public IntPtr FullScreenWindowHandle = IntPtr.Zero;
        public double WindowLeftPosition;

        #endregion

        #region Private class data declaration
        private static FullScreenWindow FullScreenWindowInstance = null;
        #endregion
        
        /// <summary>
        /// Returns the unique running instance of this class.  The instance is
        /// created if it does not exist.
        /// </summary>
        public static FullScreenWindow GetFullScreenWindowInstance()
        {
            // The window is built on the first call and then reused until ShutDownInstance clears
            // the field.
            FullScreenWindowInstance = (FullScreenWindowInstance == null) ? new FullScreenWindow() : FullScreenWindowInstance;
            return FullScreenWindowInstance;
        }

        /// <summary>
        /// Shuts down the current instance of this class.
        /// </summary>
        public static void ShutDownInstance()
        {
            // This only drops the cached reference and does not close the window. The next call to
            // GetFullScreenWindowInstance builds a new one.
            FullScreenWindowInstance = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FullScreenWindow"/> class.
        /// </summary>
        private FullScreenWindow()
        {
            InitializeComponent();
            // The toolbar reads the status of item 0, so at least one shared item must exist. Any
            // status other than Playing or Paused keeps the template from the markup.
            this.Focus();

            //If the shareing is playing make pause as default
            if (MainMenu.GetInstance().SharedWindowItemCollection[0].StreamStatus == CShare.Model.LornedexConstants.StreamStatusEnum.Playing)
            {
                //Template change for CMD_PauseOrPlayStream
                UC_FullscreenToolbar.CMD_PauseOrPlayStream.Template = (System.Windows.Controls.ControlTemplate)this.Resources["CMD_PauseItem"];
                UC_FullscreenToolbar.CMD_PauseOrPlayStream.ToolTip = CShare.LanguageSupport.CollaborateShare.Pause_Share;
                UC_FullscreenToolbar.CMD_PauseOrPlayStream.Tag = "CMD_PauseItem";
            }

            //If the shareing is pausing make play as default
            if (MainMenu.GetInstance().SharedWindowItemCollection[0].StreamStatus == CShare.Model.LornedexConstants.StreamStatusEnum.Paused)
            {
                //Template change for CMD_PauseOrPlayStream
                UC_FullscreenToolbar.CMD_PauseOrPlayStream.Template = (System.Windows.Controls.ControlTemplate)this.Resources["CMD_ResumeItem"];
                UC_FullscreenToolbar.CMD_PauseOrPlayStream.ToolTip = CShare.LanguageSupport.CollaborateShare.Resume_Share;
                UC_FullscreenToolbar.CMD_PauseOrPlayStream.Tag = "CMD_ResumeItem";
            }
        }

        #region CLASS EVENTS

        /// <summary>
        /// Event handler for window closing event
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Ignore the closing event is warning dialog is visible
            if (!CommonUserPromptDialog.GetInstance().IsVisible)
            {
                try
                {
                    //Close fullscreen window
                    e.Cancel = true;
                    // The close is cancelled and the window only hidden, so the cached instance
                    // can be shown again.
                    this.Hide();

                    // The state is set back to Normal before Show and Activate, so a minimized
                    // main window comes back into view.
                    MainMenu.GetInstance().WindowState = WindowState.Normal;
                    MainMenu.GetInstance().Show();
                    MainMenu.GetInstance().Activate();

                    //Stop all Sharing when closing fullscreen window.
                    MainMenu.GetInstance().OnApplicationClosing();
                }
                catch (Exception ex)
                {
                    // A failure here is only logged. The timer is still stopped afterwards.
                    MainMenu.Log.Info("Exception:" + ex);
                }
                UC_FullscreenToolbar.StopTimer();
            }
        }

        /// <summary>
        /// Window_Deactivated
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            // The toolbar timer stops whenever this window loses activation.
            UC_FullscreenToolbar.StopTimer();
        }

        /// <summary>
        /// Event handler for window loaded event
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Get the window handle of WPF window.
            Window w = Window.GetWindow(this);
            WindowInteropHelper h = new WindowInteropHelper(w);
            // The native handle exists by the Loaded event, so it can be read here.
            FullScreenWindowHandle = h.Handle;
            //Set the mansurement of full screen toolbar fromthe mainwindow
            UC_FullscreenToolbar.SetFullScreenToolbarMeasurements();
            // Width is set before Left because Left depends on it. For example, with a work-area
            // right edge of 1920 and a width of 400, Left is 1520, which places the toolbar at the
            // top right.
            Top = MainMenu.GetInstance().ScreenTop + CShare.Model.LornedexConstants.WINDOW_SCREEN_TOP;
            Width = MainMenu.GetInstance().ToolbarWidth;
            Left = System.Windows.SystemParameters.WorkArea.Right - Width;
        }

        /// <summary>
        /// LBL_PLeaseWait_IsVisibleChanged
        /// </summary>
        private void LBL_PLeaseWait_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (LBL_PLeaseWait.IsVisible)
            {
                // The label is collapsed as soon as it becomes visible, so it never stays on
                // screen.
                LBL_PLeaseWait.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        #endregion
    }
}
