using System;
using System.Windows;
using System.Windows.Interop;

namespace CShare
{
    /// <summary>
    /// Interaction logic for CommonUserPromptDialog.xaml: the shared alert window with two lines of
    /// text and the buttons of a LornedexHeader.CustomMessageBoxButton value. A button stores its
    /// result in _CustomMessageBoxResult and hides the window, which ends ShowDialog; the caller
    /// reads the result and then closes the window and shuts the instance down.
    /// </summary>
    public partial class CommonUserPromptDialog : Window
    {
        #region Class data declaration
        private static CommonUserPromptDialog CommonUserPromptDialogInstance = null;
        /// <summary>
        /// Zero until Window_Loaded runs, because the native window does not exist before the
        /// window is shown.
        /// </summary>
        public nint CommonUserPromptDialogHandle = IntPtr.Zero;
        /// <summary>
        /// Stays NOT_CONFIGURED until a button is pressed.
        /// </summary>
        public LornedexHeader.CustomMessageBoxResult _CustomMessageBoxResult = LornedexHeader.CustomMessageBoxResult.NOT_CONFIGURED;
        #endregion

        /// <summary>
        /// Returns the unique instance of this class. The instance is created if it does not
        /// exist.
        /// </summary>
        public static CommonUserPromptDialog GetInstance()
        {
            CommonUserPromptDialogInstance = (CommonUserPromptDialogInstance == null) ? new CommonUserPromptDialog() : CommonUserPromptDialogInstance;
            return CommonUserPromptDialogInstance;
        }

        /// <summary>
        /// Drops the cached instance; callers close the window first. The next GetInstance call
        /// builds a new one, since a closed window cannot be shown again.
        /// </summary>
        public static void ShutDownInstance()
        {
            CommonUserPromptDialogInstance = null;
        }

        private CommonUserPromptDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the two lines of text and shows the buttons that ButtonType calls for.
        /// </summary>
        public void SetBoxText(string Title1, string Title2, LornedexHeader.CustomMessageBoxButton ButtonType)
        {
            lblTitle1.Text = Title1;
            lblTitle2.Text = Title2;
            switch (ButtonType)
            {
                case LornedexHeader.CustomMessageBoxButton.OK:
                    CMD_OK.Visibility = Visibility.Visible;
                    break;
                case LornedexHeader.CustomMessageBoxButton.OKCANCEL:
                    CMD_OK.Visibility = Visibility.Visible;
                    CMD_Cancel.Visibility = Visibility.Visible;
                    break;
                case LornedexHeader.CustomMessageBoxButton.YESNO:
                    CMD_Yes.Visibility = Visibility.Visible;
                    CMD_No.Visibility = Visibility.Visible;
                    break;
                case LornedexHeader.CustomMessageBoxButton.YESNOCANCEL:
                    CMD_Yes.Visibility = Visibility.Visible;
                    CMD_No.Visibility = Visibility.Visible;
                    CMD_Cancel.Visibility = Visibility.Visible;
                    break;
            }
        }

        #region CLASS EVENTS
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The native handle exists only once the window is loaded.
            CommonUserPromptDialogHandle = new WindowInteropHelper(this).Handle;
        }

        private void CMD_Yes_Click(object sender, RoutedEventArgs e)
        {
            _CustomMessageBoxResult = LornedexHeader.CustomMessageBoxResult.YES;
            Hide();
        }

        private void CMD_No_Click(object sender, RoutedEventArgs e)
        {
            _CustomMessageBoxResult = LornedexHeader.CustomMessageBoxResult.NO;
            Hide();
        }

        private void CMD_OK_Click(object sender, RoutedEventArgs e)
        {
            _CustomMessageBoxResult = LornedexHeader.CustomMessageBoxResult.OK;
            Hide();
        }

        private void CMD_Cancel_Click(object sender, RoutedEventArgs e)
        {
            _CustomMessageBoxResult = LornedexHeader.CustomMessageBoxResult.CANCEL;
            Hide();
        }
        #endregion
    }
}
