/*
 * Code-behind for the window's title bar. It forwards window buttons (minimize, maximize or
 * restore, close) and the meeting buttons (logout, end, leave) to the MainMenu singleton, and
 * opens the settings dialog. Each key release in the search box filters a list through MainMenu,
 * and the search button switches between a plain search look and an enabled clear look. Focusing
 * the search box captures the mouse so that a later click anywhere else moves keyboard focus away.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CShare
{
    public partial class UCTitleBar : UserControl
    {
        /// <summary>
        /// Backing field for WaterMarkLblFont_Size.
        /// </summary>
        private double fontSize;
        /// <summary>
        /// Raised by the two properties below only when their value actually changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private CornerRadius customOvalBorderRadius;
        public UCTitleBar()
        {
            InitializeComponent();
        }
        public void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        /// <summary>
        /// Setting the same value twice, such as 12 then 12, raises PropertyChanged once.
        /// </summary>
        public double WaterMarkLblFont_Size
        {
            get { return fontSize; }
            set
            {
                if (value != fontSize)
                {
                    fontSize = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("WaterMarkLblFont_Size"));
                }
            }
        }
        /// <summary>
        /// CornerRadius compares all four corners, so changing any one corner counts as a change.
        /// </summary>
        public CornerRadius CustomOvalBorderRadius
        {
            get { return customOvalBorderRadius; }
            set
            {
                if (value != customOvalBorderRadius)
                {
                    customOvalBorderRadius = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("CustomOvalBorderRadius"));
                }
            }
        }

        /// <summary>
        /// A host gets the end-meeting popup anchored to this button; everyone else goes straight
        /// to MainMenu's normal logout.
        /// </summary>
        private void CMD_Logout_Click(object sender, RoutedEventArgs e)
        {
            if(MainMenu.GetInstance().isHost)
            {
                MainMenu.GetInstance().Popup_EndMeeting.PlacementTarget = CMD_Logout;
                MainMenu.GetInstance().Popup_EndMeeting.IsOpen = true;
            }
            else
            {
                MainMenu.GetInstance().LogoutNormalConfirm();
            }
        }

        /// <summary>
        /// Opens the end-meeting popup without a host check, anchored to the End button.
        /// </summary>
        private void CMD_End_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().Popup_EndMeeting.PlacementTarget = CMD_End;
            MainMenu.GetInstance().Popup_EndMeeting.IsOpen = true;
        }

        /// <summary>
        /// A host gets the leave-meeting popup; for anyone else Leave behaves like a normal logout.
        /// </summary>
        private void CMD_Leave_Click(object sender, RoutedEventArgs e)
        {
            if(MainMenu.GetInstance().isHost)
            {
                MainMenu.GetInstance().Popup_LeaveMeeting.PlacementTarget = CMD_Leave;
                MainMenu.GetInstance().Popup_LeaveMeeting.IsOpen = true;
            }
            else
            {
                MainMenu.GetInstance().LogoutNormalConfirm();
            }
            
        }

        private void CMD_Settings_Click(object sender, RoutedEventArgs e)
        {
            ShowGeneralSettingsWindow();
        }

        /// <summary>
        /// Static, so it can be called without a title bar instance. ShowDialog blocks until the
        /// settings window closes, and Owner ties it to the main window.
        /// </summary>
        public static void ShowGeneralSettingsWindow()
        {
            GeneralSettingsWindow generalSettingsWindow = new GeneralSettingsWindow();
            generalSettingsWindow.Owner = MainMenu.GetInstance();
            generalSettingsWindow.ShowDialog();
            generalSettingsWindow = null;
        }

        private void CMD_Min_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().MinimizeApplication();
        }

        private void CMD_Restore_Click(object sender, RoutedEventArgs e)
        {
            // Maximized becomes Normal; any other state, including Minimized, becomes Maximized.
            MainMenu.GetInstance().WindowState = MainMenu.GetInstance().WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }

        private void CMD_Close_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().Close();
        }

        private void CMD_Search_Click(object sender, RoutedEventArgs e)
        {
            // While the box has text, the enabled button acts as a clear button, and focus goes
            // back to the box so typing can go on.
            if ((CMD_Search.IsEnabled == true) && (TXT_Search.Text.Length > 0))
            {
                ResetSearchGrid();
                TXT_Search.Focus();
            }
        }

        /// <summary>
        /// Puts search back in its idle state: empty text, a disabled button, the plain search
        /// template and the Search tooltip.
        /// </summary>
        internal void ResetSearchGrid()
        {
            TXT_Search.Text = String.Empty;
            this.CMD_Search.IsEnabled = false;
            this.CMD_Search.Template = (ControlTemplate)Resources["ControlTemplate_CMD_Search"];
            this.CMD_Search.ToolTip = CShare.LanguageSupport.CollaborateShare.Search;
            // Runs after the text is cleared, so SearchRxList receives an empty string and the
            // list matches the emptied box.
            MainMenu.GetInstance().SearchRxList(TXT_Search.Text);
        }

        /// <summary>
        /// Searches again on every key release, including keys that do not change the text. Typing
        /// "ab" enables the clear look; deleting both characters brings the length to 0 and
        /// restores the disabled search look.
        /// </summary>
        private void TXT_Search_KeyUp(object sender, KeyEventArgs e)
        {
            MainMenu.GetInstance().SearchRxList(TXT_Search.Text);
            if (TXT_Search.Text.Length > 0 && TXT_Search.Text.Trim() != null)
            {
                this.CMD_Search.IsEnabled = true;
                this.CMD_Search.Template = (ControlTemplate)Resources["ControlTemplate_CMD_SearchClose"];
                this.CMD_Search.ToolTip = CShare.LanguageSupport.CollaborateShare.ClearAll;
            }
            else
            {
                this.CMD_Search.IsEnabled = false;
                this.CMD_Search.Template = (ControlTemplate)Resources["ControlTemplate_CMD_Search"];
                this.CMD_Search.ToolTip = CShare.LanguageSupport.CollaborateShare.Search;
            }
        }

        //CMD_Search style
        private void CMD_Search_GotFocus(object sender, RoutedEventArgs e)
        {
            // The focused clear template applies only in the enabled (clear) state, so the plain
            // search icon never changes look.
            if (CMD_Search.IsEnabled)
            {
                CMD_Search.Template = (ControlTemplate)Resources["ControlTemplate_CMD_SearchCloseFocused"];
            }
        }

        private void CMD_Search_LostFocus(object sender, RoutedEventArgs e)
        {
            if (CMD_Search.IsEnabled)
            {
                CMD_Search.Template = (ControlTemplate)Resources["ControlTemplate_CMD_SearchClose"];
            }
        }

        private void CMD_Search_MouseEnter(object sender, MouseEventArgs e)
        {
            if (CMD_Search.IsEnabled)
            {
                CMD_Search.Template = (ControlTemplate)Resources["ControlTemplate_CMD_SearchCloseFocused"];
            }
        }

        private void CMD_Search_MouseLeave(object sender, MouseEventArgs e)
        {
            // Keeps the focused look while the button still has focus after the pointer leaves.
            if (CMD_Search.IsEnabled && CMD_Search.IsFocused == false)
            {
                CMD_Search.Template = (ControlTemplate)Resources["ControlTemplate_CMD_SearchClose"];
            }
        }

        private void TXT_Search_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Allows only whitespace, ASCII letters, digits and dots, and an empty string. Other
            // typed input, such as "-", is marked handled and never reaches the box.
            if (!Regex.IsMatch(e.Text, "^[\\sa-zA-Z0-9.]*$"))
            {
                e.Handled = true;
            }
        }

        private void TXT_Search_GotFocus(object sender, RoutedEventArgs e)
        {
            // Capturing the mouse to the search border's subtree makes a press anywhere else raise
            // PreviewMouseDownOutsideCapturedElement. handledEventsToo=true means the handler runs
            // even if that press was already handled. It is removed first, so focusing the box
            // again before an outside click leaves one handler.
            Mouse.Capture(BD_Search, CaptureMode.SubTree);
            RemoveHandler(Mouse.PreviewMouseDownOutsideCapturedElementEvent, new MouseButtonEventHandler(HandleClickOutsideOfControl));
            AddHandler(Mouse.PreviewMouseDownOutsideCapturedElementEvent, new MouseButtonEventHandler(HandleClickOutsideOfControl), true);
        }

        /// <summary>
        /// Runs once per outside click: it releases the capture and removes itself, and the next
        /// focus of the search box adds it again.
        /// </summary>
        private void HandleClickOutsideOfControl(object sender, MouseButtonEventArgs e)
        {
            Mouse.Capture(this, CaptureMode.None);
            this.RemoveHandler(Mouse.PreviewMouseDownOutsideCapturedElementEvent, new MouseButtonEventHandler(HandleClickOutsideOfControl));
            // Moving focus toward the left neighbour takes keyboard focus off its current element
            // without naming a fixed target.
            FocusNavigationDirection focusDirection = FocusNavigationDirection.Left;
            // MoveFocus takes a TraversalRequest as its argument.
            TraversalRequest request = new TraversalRequest(focusDirection);
            // Gets the element with keyboard focus.
            UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;
            // Change keyboard focus.
            if (elementWithFocus != null)
            {
                elementWithFocus.MoveFocus(request);
            }
        }
    }
}
