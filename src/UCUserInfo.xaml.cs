/*
 * Asks for a user name in a WPF control, letting only letters, digits and whitespace through. A
 * floating label moves between a lowered, large state and a raised, small state.
 * lblInput.Margin.Top alone records which state it is in: 10 means lowered and -90 means raised. A
 * button shows the first non-whitespace character typed. Submit is enabled only for an acceptable
 * name. Saving writes application settings and hands control back to MainMenu's grids.
 */
using CShare.LanguageSupport;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace CShare
{
    /// <summary>
    /// UCUserInfo.xaml 的互動邏輯
    /// </summary>
    public partial class UCUserInfo : UserControl
    {
        public UCUserInfo()
        {
            InitializeComponent();
            IsVisibleChanged += UserInfo_IsVisibleChanged;
        }

        #region 基本函式

        private void UserInfo_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The focus call is queued at ContextIdle priority, so it runs after higher-priority
            // dispatcher work raised by the control becoming visible.
            if ((bool)e.NewValue)
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() => { TXT_Popup_Input.Focus(); }));    //指定focus              
        }

        #endregion

        /// <summary>
        /// 只允許輸入數字、英文
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TXT_Popup_Input_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Each typed chunk is checked on its own. For example, "é" fails the pattern and is
            // swallowed by marking it handled, while "\r" passes because \s matches it.
            if (!Regex.IsMatch(e.Text, @"^[\sa-zA-Z0-9]*$"))
            {   //只顯示文數字
                e.Handled = true;
            }
            else if(TXT_Popup_Input.Text.Trim().Count() <= 0 && !e.Text.Equals("\r"))
            {   //文字框 尚未存在文字
                AnimateInputLabelUp();  //label動畫
            }
            // PreviewTextInput runs before the text is inserted, so this uses the previous text;
            // KeyUp calls it again once Text is updated.
            AssignFirstChar();
        }        
              
        private void AnimateInputLabelUp()
        {
            // This runs only from the lowered state, so repeated keystrokes don't restart the
            // animation.
            if(lblInput.Margin.Top == 10)
            {
                lblInput.FontSize = 35;
                var animation = new ThicknessAnimation()
                {
                    From = new Thickness(15, 10, 0, 10),
                    To = new Thickness(5, -90, 0, 0),
                    BeginTime = TimeSpan.FromSeconds(0),
                    Duration = TimeSpan.FromSeconds(0.05),
                    FillBehavior = FillBehavior.Stop
                };
                // FillBehavior.Stop drops the animated value when it ends, so the final margin is
                // set here; the -90 top marks the raised state.
                animation.Completed += (s, e) => lblInput.Margin = new Thickness(15, -90, 0, 0);
                lblInput.BeginAnimation(TextBox.MarginProperty, animation);
            }
        }

        private void AnimateInputLabelDown()
        {
            // The label drops only when it is raised and the box is truly empty.
            if (lblInput.Margin.Top == -90 && string.IsNullOrEmpty(TXT_Popup_Input.Text))
            {
                lblInput.FontSize = 45;
                var animation = new ThicknessAnimation()
                {
                    From = new Thickness(15, -90, 0, 0),
                    To = new Thickness(15, 5, 0, 10),
                    BeginTime = TimeSpan.FromSeconds(0),
                    Duration = TimeSpan.FromSeconds(0.1),
                    FillBehavior = FillBehavior.Stop
                };
                // Restores the top of 10 that AnimateInputLabelUp tests for.
                animation.Completed += (s, e) => { lblInput.Margin = new Thickness(15, 10, 0, 10); };
                lblInput.BeginAnimation(TextBox.MarginProperty, animation);
            }
        }

        /// <summary>
        /// 儲存使用者名稱
        /// </summary>
        private void SaveNameAndPic()
        {
            try
            {
                string userName = TXT_Popup_Input.Text.Trim();
                // The name is checked again here because both Enter and the button call this
                // method.
                if (string.IsNullOrEmpty(userName) ||
                    !Regex.IsMatch(userName, @"^[\sa-zA-Z0-9]*$"))
                {
                    ShowProfileInfoError(CollaborateShare.Only_Alphanumeric);
                    TXT_Popup_Input.Focus();
                    TXT_Popup_Input.SelectAll();
                    return;
                }

                //update profile
                Properties.Settings.Default.UserName = userName;
                if (Properties.Settings.Default.IsFirstTime)       //only first time
                {
                    Properties.Settings.Default.IsFirstTime = false;
                }
                Properties.Settings.Default.Save();

                // Hides the loading and user-info grids, shows the main content, and starts
                // InitializePPCast on the MainMenu instance.
                MainMenu.GetInstance().GRD_Loading.Visibility = Visibility.Collapsed;
                MainMenu.GetInstance().GRD_MainContent.Visibility = Visibility.Visible;
                MainMenu.GetInstance().InitializePPCast();
                MainMenu.GetInstance().GRD_UserInfo.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                // Logs the inner exception when there is one, otherwise the exception itself.
                MainMenu.Log.Fatal("SaveNameAndPic Exception:" + (ex.InnerException ?? ex).ToString());
            }
        }

        private void ShowProfileInfoError(string ErrorString)
        {
            LblInvalidString.Text = ErrorString;
            // Each call starts its own timer, which clears the message after two seconds and stops
            // itself on that first tick.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
            timer.Start();
            timer.Tick += (_sender, args) =>    //timer tick time
            {
                LblInvalidString.Text = "";
                timer.Stop();
            };
        }

        private void TXT_Popup_Input_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter submits only under the same enabled rule that governs clicking.
            if(e.Key == Key.Return)
            {
                if(CMD_Submit.IsEnabled)
                    SaveNameAndPic();
            }

            if (TXT_Popup_Input.Text.Trim().Count() <= 0)
                AnimateInputLabelDown();
            else
            {
                if (lblInput.Margin.Top == 10)
                    AnimateInputLabelUp();
            }
            // Trimmed length must exceed two and differ, ignoring case, from the default name. For
            // example, " ab " trims to "ab", which has length 2, so the button is disabled; "abc"
            // enables it.
            if(TXT_Popup_Input.Text.Trim().Count() > 2 && !TXT_Popup_Input.Text.Trim().ToLower().Equals(CollaborateShare.DefaultUserName.ToLower()))
            {
                CMD_Submit.IsEnabled = true;
                CMD_Submit.Template = (ControlTemplate)Resources["ControlTemplate_CMD_SubmitEnable"];
            }
            else
            {
                CMD_Submit.IsEnabled = false;
                CMD_Submit.Template = (ControlTemplate)Resources["ControlTemplate_CMD_SubmitDisable"];
            }
            AssignFirstChar();
        }

        private void AssignFirstChar()
        {
            if (TXT_Popup_Input.Text.Trim().Count() > 0)
            {
                // Scans for the first non-whitespace character; for example, "  Jo" shows "J".
                for (int i = 0; i < TXT_Popup_Input.Text.Count(); i++)
                {
                    if (!Char.IsWhiteSpace(TXT_Popup_Input.Text, i))
                    {
                        CMD_FirstInputChar.Content = TXT_Popup_Input.Text.Substring(i, 1);
                        break;
                    }
                }
            }
            else CMD_FirstInputChar.Content = string.Empty;
        }

        private void CMD_Submit_Click(object sender, RoutedEventArgs e)
        {
            SaveNameAndPic();
        }

        private void TXT_Popup_Input_KeyDown(object sender, KeyEventArgs e)
        {
            AssignFirstChar();
        }

        private void CMD_Submit_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hover template is used only when the button is enabled.
            if (CMD_Submit.IsEnabled)
                CMD_Submit.Template = (ControlTemplate)Resources["ControlTemplate_CMD_SubmitFocused"];
        }

        private void CMD_Submit_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores whichever template matches the current enabled state.
            if (CMD_Submit.IsEnabled)
                CMD_Submit.Template = (ControlTemplate)Resources["ControlTemplate_CMD_SubmitEnable"];
            else
                CMD_Submit.Template = (ControlTemplate)Resources["ControlTemplate_CMD_SubmitDisable"];
        }

        private void TXT_Popup_Input_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Copy, cut and paste are swallowed, so text can only enter through typing, which the
            // preview handler filters.
            if (e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Cut || e.Command == ApplicationCommands.Paste)
            {
                e.Handled = true;
                return;
            }
            // Any other command is also blocked while the trimmed text is empty.
            if (TXT_Popup_Input.Text.Trim().Count() <= 0)
            {
                e.Handled = true;
            }
        }
    }
}
