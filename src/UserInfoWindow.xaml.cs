/*
 * Collects the user's display name and profile picture and keeps them in application settings. On
 * load, the stored name and picture are shown unless this is the first run. Clicking the picture
 * opens a file dialog, checks the chosen image is at least 100×100, displays it and puts its PNG
 * bytes in settings as Base64. OK validates the name, saves all settings, pushes the picture to
 * the main menu and closes. Cancel reloads settings, which drops unsaved edits. While IsFirstTime
 * is true, Window_Closing refuses every close, so both paths must clear that flag before calling
 * Close.
 */
using CShare.Properties;
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Image = System.Drawing.Image;

namespace CShare
{
    /// <summary>
    /// Interaction logic for UserInfoWindow.xaml
    /// </summary>
    public partial class UserInfoWindow
    {
        #region Variables

        /// <summary>
        /// Text compared case-insensitively in TXT_Popup_Input_KeyUp; a name equal to it keeps OK
        /// disabled.
        /// </summary>
        private const string PlaceholderName = "Name";

        #endregion

        #region Constructor

        public UserInfoWindow()
        {
            InitializeComponent();
            // Settings are read in Load rather than here so the named controls are fully loaded
            // before they are filled.
            Loaded += Load;
        }

        #endregion

        #region Image

        /// <summary>
        /// Re-encodes the image as PNG in memory and returns the bytes, whatever format the file
        /// was loaded from.
        /// </summary>
        public byte[] ImageToByteArray(Image imageIn)
        {
            var ms = new MemoryStream();
            imageIn.Save(ms, ImageFormat.Png);
            return ms.ToArray();
        }

        private void IMG_Profile_Pic_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Title = LanguageSupport.CollaborateShare.Select;
                dlg.Filter = @"Image files (*.bmp, *.jpg, *.png, *.gif,*.tif,*.jpeg,*.ico)|*.bmp;*.jpg;*.png;*.gif;*.tif;*.jpeg;*.ico"; // Filter files by extension

                if (dlg.ShowDialog() == true)
                {
                    // This Image is used only for the size check and the PNG bytes; the displayed
                    // picture is loaded separately from the file URI below.
                    var Img = Image.FromFile(dlg.FileName);

                    // Both sides must be at least 100 pixels, so a 120×90 image is rejected with
                    // the size message.
                    if (Img.Width >= 100 && Img.Height >= 100)
                    {
                        IMG_Profile_Pic.Source = new BitmapImage(new Uri(dlg.FileName));
                        var byteArray = ImageToByteArray(Img);
                        // The Base64 text lives only in memory until Settings.Save in
                        // SaveNameAndPic; CancelAndClose's Reload discards it.
                        Settings.Default.ProfilePic_ByteArray = Convert.ToBase64String(byteArray);
                        TXT_Popup_Input.Focus();
                    }
                    else
                    {
                        ShowProfileInfoError(LanguageSupport.CollaborateShare.Image_Size_Not_matched);
                        IMG_Profile_Pic.Focus();
                    }
                    // Releases the decoded image, which otherwise keeps a hold on the chosen file.
                    Img.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading or decoding the chosen file lands here and is shown as
                // an invalid image.
                ShowProfileInfoError(LanguageSupport.CollaborateShare.Image_Invalid);
                MainMenu.Log.Fatal("UserInfoWindow IMG_Profile_Pic_MouseLeftButtonDown() Method Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// Shows the message, then clears it two seconds later with a one-shot timer. Each call
        /// starts its own timer, so an earlier timer can clear a newer message before its two
        /// seconds are up.
        /// </summary>
        private void ShowProfileInfoError(string ErrorString)
        {
            LblInvalidString.Text = ErrorString;
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
            timer.Start();
            timer.Tick += (_sender, args) =>
            {
                LblInvalidString.Text = "";
                timer.Stop();
            };
        }


        #endregion

        #region Save Image and Name

        private void SaveNameAndPic()
        {
            try
            {
                var inputName = TXT_Popup_Input.Text.Trim();

                // Allows only letters, digits and whitespace; a name that is empty after trimming
                // is also rejected.
                if (string.IsNullOrEmpty(inputName) ||
                    !(System.Text.RegularExpressions.Regex.IsMatch(inputName, @"^[\sa-zA-Z0-9]*$")))
                {
                    ShowProfileInfoError(LanguageSupport.CollaborateShare.Only_Alphanumeric);
                    TXT_Popup_Input.Focus();
                    TXT_Popup_Input.SelectAll();
                    return;
                }

                Settings.Default.UserName = inputName;
                // Clearing the flag before Close lets Window_Closing allow the window to shut.
                if (Settings.Default.IsFirstTime)
                {
                    Settings.Default.IsFirstTime = false;
                }

                // Name, picture Base64 and the first-time flag are persisted together here.
                Settings.Default.Save();
                // Passes whatever the image control shows now: the newly picked picture, the one
                // loaded in Load, or the XAML default.
                MainMenu.GetInstance().AssignImageToAllProfilePictureContainers(IMG_Profile_Pic.Source);
                MainMenu.GetInstance().GRD_Loading.Visibility = Visibility.Collapsed;

                MainMenu.GetInstance().InitializePPCast();
                Close();
            }
            catch (Exception ex)
            {
                // The window stays open so the user can retry; the inner exception's text is shown
                // when there is one.
                Xceed.Wpf.Toolkit.MessageBox.Show((ex.InnerException ?? ex).ToString());
            }
        }

        private void CMD_OK_Click(object sender, RoutedEventArgs e)
        {
            SaveNameAndPic();
        }

        #endregion

        #region Cancel and close

        /// <summary>
        /// Returns true when the caller may close the window, and false if restoring settings
        /// failed.
        /// </summary>
        private bool CancelAndClose()
        {
            try
            {
                // Discards every unsaved settings change, including a picture picked in this
                // session.
                Settings.Default.Reload();
                if (Settings.Default.IsFirstTime)
                {
                    // On first run the flag is cleared and saved so closing is allowed, and the
                    // cast setup starts as it does on the OK path.
                    Settings.Default.IsFirstTime = false;
                    Settings.Default.Save();
                    MainMenu.GetInstance().InitializePPCast();
                }

                MainMenu.GetInstance().GRD_Loading.Visibility = Visibility.Collapsed;

                return true;
            }
            catch (Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show("Method: CloseUserInfoGRD Exception:" + (ex.InnerException ?? ex).ToString());
                return false;
            }
        }

        private void CMD_Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (CancelAndClose())
            {
                Close();
            }
        }

        #endregion

        #region Close

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Every close attempt on first run is cancelled; the hint says to press OK if the name
            // is already acceptable, otherwise to enter a valid name.
            if (Settings.Default.IsFirstTime)
            {
                if (CMD_OK.IsEnabled)
                {
                    ShowProfileInfoError(LanguageSupport.CollaborateShare.Warning_Ok_Proceed);
                }
                else
                {
                    ShowProfileInfoError(LanguageSupport.CollaborateShare.Warning_Ok_Valid_Name);
                }
                e.Cancel = true;
            }
        }

        #endregion

        #region Load

        private void Load(object sender, RoutedEventArgs e)
        {
            try
            {
                // On first run the controls keep their XAML defaults.
                if (!Settings.Default.IsFirstTime)
                {
                    TXT_Popup_Input.Text = Settings.Default.UserName;
                    // The image field is passed by ref, so LoadImage can assign a new object to
                    // it, not just change its source.
                    MainMenu.GetInstance().LoadImage(ref IMG_Profile_Pic);
                }
                TXT_Popup_Input.Focus();
                // Puts the caret after the last character so typing appends to the loaded name.
                TXT_Popup_Input.SelectionStart = TXT_Popup_Input.Text.Length;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("UserInfoWindow Load() Method Exception:" + ex.ToString());
            }
        }

        #endregion

        #region Keyboard Event

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape takes the same path as the Cancel button.
            if (e.Key == Key.Escape)
            {
                CMD_Cancel_Click(sender, e);
            }
        }

        #endregion

        #region Textbox Event

        private void TXT_Popup_Input_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects typed characters outside letters, digits and whitespace; SaveNameAndPic
            // checks the same pattern again on save.
            if (!System.Text.RegularExpressions.Regex.IsMatch(e.Text, @"^[\sa-zA-Z0-9]*$"))
            {
                e.Handled = true; // Invalid character
            }
        }

        private void TXT_Popup_Input_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter saves only when OK is already enabled; that state was set by the previous
            // key-up, and Enter itself does not change the text.
            if (e.Key == Key.Return && CMD_OK.IsEnabled)
            {
                SaveNameAndPic();
            }
            // OK is enabled for more than two trimmed characters that are not the placeholder:
            // "Al" and "NAME" disable it, "Ann" enables it.
            if (TXT_Popup_Input.Text.Trim().Count() > 2 &&
                !TXT_Popup_Input.Text.Trim().ToLower().Equals(PlaceholderName.ToLower()))
            {
                CMD_OK.IsEnabled = true;
                CMD_OK.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#f58025");
            }
            else
            {
                CMD_OK.IsEnabled = false;
                CMD_OK.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#b0b0b0");
            }
        }

        #endregion

        #region Cancel Button Click

        /// <summary>
        /// The title-bar close button reuses the cancel path, so settings are reloaded before
        /// closing.
        /// </summary>
        private void CmdClose_Click(object sender, RoutedEventArgs e)
        {
            CMD_Cancel_Click(sender, e);
        }

        #endregion
    }
}
