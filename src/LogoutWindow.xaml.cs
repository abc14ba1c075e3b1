/*
 * A single-instance WPF dialog for leaving a collaboration session, with separate layouts for the
 * host and for other participants. A caller gets the window from GetInstance, then calls
 * DecideLogoutWindowStyle and SetDefaultRadioSelected to pick the layout and the default option.
 * On confirm, a host either hands the role to the selected participant through RelinquishRole or
 * ends the session through DestroyParty, and a non-host calls LogoutNormalConfirm. The chosen
 * action is kept in _LogoutAction, which Window_Closing reads to decide whether to hide the main
 * menu's loading overlay. Closing also clears the static instance, so the next GetInstance builds
 * a fresh window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CShare.Model;
using System.ComponentModel;
using System.Windows.Interop;


namespace CShare
{
    /// <summary>
    /// Interaction logic for LogoutWindow.xaml
    /// </summary>
    public partial class LogoutWindow : Window
    {
        /// <summary>
        /// GetInstance, ShutDownInstance and Window_Closing all share this field, and it is set
        /// back to null whenever the window closes.
        /// </summary>
        private static LogoutWindow LogoutWindowInstance;//this window for singleton purpose.
        /// <summary>
        /// Returns the cached window, or creates one on the first call or after the cached one was
        /// cleared by a close.
        /// </summary>
        public static LogoutWindow GetInstance()
        {
            if (LogoutWindowInstance != null)
            {
                return LogoutWindowInstance;
            }
            else
            {
                 LogoutWindowInstance = new LogoutWindow();
                 return LogoutWindowInstance;
            }
        }
        private LogoutWindow()
        {
            InitializeComponent();
        }
        public static void ShutDownInstance()
        {
            // If no window exists yet, GetInstance creates one here just so it can be closed.
            GetInstance().Close();
            LogoutWindowInstance = null;
        }
        private bool IsLogoutHost = false;
        /// <summary>
        /// Set in Window_Loaded, and stays IntPtr.Zero until the window is loaded.
        /// </summary>
        public nint LogoutWindowHandle = IntPtr.Zero;
        /// <summary>
        /// Only a confirm click changes this value, so if it still reads LOGOUT_NOT_CONFIGURED at
        /// close time, no logout was started.
        /// </summary>
        private LornedexHeader.PerformLogout _LogoutAction = LornedexHeader.PerformLogout.LOGOUT_NOT_CONFIGURED;
        public void DecideLogoutWindowStyle(bool isHost)
        {
            IsLogoutHost = isHost;
            if (isHost)
            {

                // resize window
                this.SizeToContent = System.Windows.SizeToContent.Manual;
                this.SizeToContent = System.Windows.SizeToContent.Width;
                this.SizeToContent = System.Windows.SizeToContent.Height;
                // Of these assignments, only the last one, WidthAndHeight, stays in effect, so the
                // host window sizes itself to its content.
                this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
                // Replaces the normal grid with the host grid, and keeps the participant list
                // hidden until the Logout option is clicked.
                this.GRD_LogoutNormal.Visibility = System.Windows.Visibility.Hidden;
                this.GRD_LogoutHost.Visibility = System.Windows.Visibility.Visible;
                this.Lst_LogoutParticipant.Visibility = Visibility.Hidden;
            }
            else
            {
                // Non-host windows keep a fixed 380 by 150 size.
                this.MinHeight = 150;
                this.Height = 150;
                this.Width = 380;
                
            }
        
        }

        /// <summary>
        /// A host with no participants cannot hand over the role, so only ending the session is
        /// offered. A non-host gets the same defaults.
        /// </summary>
        public void SetDefaultRadioSelected(bool isHost, bool ParticipantsPresent)
        {
            if (isHost)
            {
                if ( ParticipantsPresent)
                {
                    this.RBTN_Logout.IsEnabled = true;
                }
                else
                {
                    this.RBTN_Logout.IsEnabled = false; 
                    this.RBTN_EndSession.IsChecked = true;
                    if (Lst_LogoutParticipant.IsVisible)
                    {
                        this.Lst_LogoutParticipant.Visibility = Visibility.Hidden; 
                    }
                }
            }
            else
            {
                this.RBTN_Logout.IsEnabled = false; 
                this.RBTN_EndSession.IsChecked = true;

                if (Lst_LogoutParticipant.IsVisible)
                {
                    this.Lst_LogoutParticipant.Visibility = Visibility.Hidden;
                }
            }
        }

        private void RBTN_LogoutOption_Click(object sender, RoutedEventArgs e)
        {
            // Hiding the list first means that choosing End Session after Logout hides the list
            // again.
            this.Lst_LogoutParticipant.Visibility = Visibility.Hidden;

            if (this.RBTN_Logout.IsChecked.Value)
            {
                this.Lst_LogoutParticipant.Visibility = Visibility.Visible;
            }
        }

        private void CMD_Logout_Confirm_Click(object sender, RoutedEventArgs e)
        {
            // The window stays open unless this becomes 0. For example, a host who picks Logout
            // without choosing a participant sees a message, the value stays -1, and the window
            // remains open with no action recorded.
            int LogoutResult = -1; 
            if (IsLogoutHost )
            {
                if (this.RBTN_Logout.IsChecked.Value )
                {
                    if (this.Lst_LogoutParticipant.SelectedIndex > -1)
                    {
                        _LogoutAction = LornedexHeader.PerformLogout.LOGOUT_AND_DISCONNECT;
                        LogoutResult = MainMenu.GetInstance().RelinquishRole(this.Lst_LogoutParticipant.SelectedItem as ParticipantItem, _LogoutAction); 
                      
                    }
                    else
                    {
                        Xceed.Wpf.Toolkit.MessageBox.Show(LanguageSupport.CollaborateShare.Select_new_host, LanguageSupport.CollaborateShare.Please, MessageBoxButton.OK);
                    }
                    
                }
                else if(this.RBTN_EndSession.IsChecked.Value )
                {
                    _LogoutAction = LornedexHeader.PerformLogout.LOGOUT_DESTROY_PARTY;
                    LogoutResult = MainMenu.GetInstance().DestroyParty();
                }
            }
            else 
            {
                _LogoutAction = LornedexHeader.PerformLogout.LOGOUT_NON_HOST;
                MainMenu.GetInstance().LogoutNormalConfirm();
                // The non-host path treats the logout as always succeeding.
                LogoutResult = 0; 
            }

            if (LogoutResult == 0)
            {
                LogoutWindow.ShutDownInstance();
            }

        }

        private void CMD_Logout_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The user left without confirming, by Cancel, Escape or the close button, so the main
            // menu's loading overlay is hidden. After a confirmed action, the overlay is left as
            // it is.
            if (_LogoutAction == LornedexHeader.PerformLogout.LOGOUT_NOT_CONFIGURED)
            {
                MainMenu.GetInstance().GRD_Loading.Visibility = Visibility.Hidden; 
            }
            LogoutWindowInstance = null;
        }
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Window wnd = System.Windows.Window.GetWindow(this);
            WindowInteropHelper helper = new WindowInteropHelper(wnd);
            // The native handle exists only once the window is loaded, which is why it is read
            // here. It is then cast to UInt32 for the wrapper call.
            LogoutWindowHandle = helper.Handle; 
            LornedexWrapperAPI.PPCast_ShowForeGround((UInt32)LogoutWindowHandle);
        }

        private void CmdClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close(); 
        }

        private void Lst_LogoutParticipant_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // When the selection is cleared and the list still has items, the first item is
                // selected again, so a new host stays selected. Exceptions are logged as fatal and
                // are not rethrown.
                if (this.Lst_LogoutParticipant.SelectedIndex <= -1)
                {
                    if (Lst_LogoutParticipant.Items.Count > 0)
                    {
                        Lst_LogoutParticipant.SelectedIndex = 0;
                    }
                
                }
            }
            catch (Exception ex) 
            {
                MainMenu.Log.Fatal("Lst_LogoutParticipant_SelectionChanged Exception:" + ex.ToString()); 
            }
        }
  
    }
}
