/*
 * Load-time setup and layout helpers for the MainMenu window. On Loaded it reads the hosted
 * streaming panel's size and handle, adds an About entry to the system menu and hooks window
 * messages, and applies a background image kept as Base64 in settings. It then shows either the
 * first-run user-info grid or a two-second splash. The popup callbacks return ordered lists of
 * candidate positions for WPF to try. The change-notifying properties raise PropertyChanged
 * through OnPropertyChanged. The sizing code derives minimum window sizes from the primary
 * screen's working area and copies the resulting measurements onto each ReceiverItem.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using CShare.Utils;
using CShare.Model;

namespace CShare
{
    public partial class MainMenu : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs once the window and its HWND exist, and the order of steps matters. The streaming
        /// host is measured first, the static Instance is set, and only then are the message hook,
        /// timers and DPI positioning set up. The popup callbacks are attached last.
        /// </summary>
        private void MainMenu_Loaded(object sender, RoutedEventArgs e)
        {
            Log.Info("Method MainMenu_Loaded Begins.");
            // Convert.ToUInt32 rounds the double to the nearest integer. It throws
            // OverflowException on NaN or negative values, so the host needs an explicit,
            // non-negative Width and Height.
            StreamingAreaWidth = Convert.ToUInt32(WFH_StreamingArea.Width);
            StreamingAreaHeight = Convert.ToUInt32(WFH_StreamingArea.Height);
            // The as-cast gives null if the hosted child is not a WinForms Panel, and reading
            // Handle then throws. Reading Handle on a Panel also makes it create its native window
            // if it has none yet.
            StreamingAreaHandle = (WFH_StreamingArea.Child as System.Windows.Forms.Panel).Handle;
            Log.Info("MainMenu_Loaded window Handle:" + StreamingAreaHandle + " Width" + StreamingAreaWidth + " Height" + StreamingAreaHeight);
            GRD_Streams.Visibility = Visibility.Collapsed;
            // Instance is set here, before the message hook and SetWindowPositionPerDPI below,
            // which reach the window through GetInstance().
            Instance = this;
            DeleteInstallUpdateFolder();

            //Adds the About entry and a separator on top of the window's system menu.
            Window mainWindow = Window.GetWindow(this);
            // By the time Loaded fires the window's HWND has been created, so interopHelper.Handle
            // is a real handle here. It is published through App.MainMenuWindowHandle.
            WindowInteropHelper interopHelper = new WindowInteropHelper(mainWindow);
            App.MainMenuWindowHandle = interopHelper.Handle;
            IntPtr systemMenu = LornedexWrapperAPI.GetSystemMenu(interopHelper.Handle, false);
            // MF_BYPOSITION makes the second argument an index. About goes in at index 0 and the
            // separator at index 1, so the menu reads About, separator, then the default entries.
            LornedexWrapperAPI.InsertMenu(systemMenu, 0, LornedexConstants.MF_BYPOSITION | LornedexConstants.MF_STRING, LornedexConstants.ABOUT_MENU_ID, LanguageSupport.CollaborateShare.About);
            LornedexWrapperAPI.InsertMenu(systemMenu, 1, LornedexConstants.MF_BYPOSITION | LornedexConstants.MF_SEPARATOR, 0, string.Empty);
            HwndSource hwndSource = HwndSource.FromHwnd(interopHelper.Handle);
            // Without this hook the inserted About entry would do nothing when clicked, since its
            // WM_SYSCOMMAND would only reach default handling.
            hwndSource.AddHook(WndProc);

            InitializeEventHandlers();
            InitializeAutomatedRxStatusQueryTimer();
            LoadBackgroundImage();
            // On the first run only the user-info grid is shown, and InitializePPCast and the
            // splash are skipped. Later runs initialize and briefly show the splash over the
            // content.
            if (Properties.Settings.Default.IsFirstTime)
            {
                GRD_Streams.Visibility = Visibility.Collapsed;
                GRD_MainContent.Visibility = Visibility.Collapsed;
                GRD_UserInfo.Visibility = Visibility.Visible;
            }
            else
            {
                InitializePPCast();
                GRD_Splash.Visibility = Visibility.Visible;
                // The timer is started before Tick is subscribed. This is harmless because the
                // first tick comes two seconds later on the dispatcher thread. The handler stops
                // the timer, so the splash is hidden exactly once.
                DispatcherTimer splashTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
                splashTimer.Start();
                splashTimer.Tick += (tickSender, args) =>
                {
                    GRD_Splash.Visibility = Visibility.Collapsed;
                    splashTimer.Stop();
                };
            }
            TimerPreventSleep();
            SetWindowPositionPerDPI();

            UtilXMLParser xmlParser = new UtilXMLParser();
            // Index 0 is shown as the build date and index 1 as the version. The array must hold
            // at least two entries, or an IndexOutOfRangeException ends Loaded before
            // SetPopupPlacement runs.
            string[] buildInformation = xmlParser.GetBuildInformationFromXML();
            lblBuildDate.Text = buildInformation[0];
            lblBuildVersion.Text = buildInformation[1];
            xmlParser = null;
            SetPopupPlacement();
            Log.Info("Method MainMenu_Loaded Ends.");
        }

        /// <summary>
        /// Decodes the Base64 setting into bytes, builds a System.Drawing image from them,
        /// re-encodes it as PNG into a MemoryStream and loads that into a BitmapImage. A null or
        /// empty setting leaves the background unchanged. Any failure, such as a FormatException
        /// from bad Base64, is logged as fatal and swallowed, so Loaded carries on.
        /// </summary>
        private void LoadBackgroundImage()
        {
            try
            {
                if (!string.IsNullOrEmpty(Properties.Settings.Default.BackgroundImage))
                {
                    byte[] imageBytes = Convert.FromBase64String(Properties.Settings.Default.BackgroundImage);
                    System.Drawing.Image backgroundImage = ByteArrayToImage(imageBytes);
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    MemoryStream imageStream = new MemoryStream();
                    backgroundImage.Save(imageStream, ImageFormat.Png);
                    // The System.Drawing image can be disposed once its PNG copy is in the stream,
                    // because the BitmapImage reads only from imageStream.
                    backgroundImage.Dispose();
                    // Save leaves the stream positioned at its end. Without rewinding, the
                    // BitmapImage would start reading at the end and find no image data.
                    imageStream.Seek(0, SeekOrigin.Begin);
                    bitmapImage.StreamSource = imageStream;
                    bitmapImage.EndInit();
                    SetSelectedImageAsBackground(bitmapImage);
                }
            }
            catch (Exception ex)
            {
                Log.Fatal("LoadBackgroundImage() Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// The same bitmap is given to the main and splash brushes. The user-info brush is set only
        /// while IsFirstTime is true, which is the only case in which Loaded shows that grid.
        /// </summary>
        public void SetSelectedImageAsBackground(BitmapImage bmapImage)
        {
            ImgBrush_MainBackground.ImageSource = bmapImage;
            ImgBrush_SplashScreen.ImageSource = bmapImage;
            if (Properties.Settings.Default.IsFirstTime)
            {
                UC_UserInfo.ImgBrush_UserInfo.ImageSource = bmapImage;
            }
        }

        //Assigns the placement callbacks and keeps mouse clicks inside the popups from bubbling up.
        private void SetPopupPlacement()
        {
            Popup_PIN.CustomPopupPlacementCallback = placePopup;
            Popup_PIN.MouseDown += (s, e1) => { e1.Handled = true; };

            Popup_ConnectViaIP.CustomPopupPlacementCallback = placePopup;
            Popup_ConnectViaIP.MouseDown += (s, e1) => { e1.Handled = true; };

            Popup_SoftwareUpdate.CustomPopupPlacementCallback = placePopup;
            Popup_SoftwareUpdate.MouseDown += (s, e1) => { e1.Handled = true; };

            Popup_Error.CustomPopupPlacementCallback = placePopup;
            Popup_Error.MouseDown += (s, e1) => { e1.Handled = true; };

            // The end-meeting, leave-meeting and share-page popups use their own callbacks, which
            // align them to the target's right side or by a fixed offset instead of centering
            // them.
            Popup_EndMeeting.CustomPopupPlacementCallback = placeEndMeetingPopup;
            Popup_EndMeeting.MouseDown += (s, e1) => { e1.Handled = true; };

            Popup_LeaveMeeting.CustomPopupPlacementCallback = placeLeaveMeetingPopup;
            Popup_LeaveMeeting.MouseDown += (s, e1) => { e1.Handled = true; };

            Popup_SharePage.CustomPopupPlacementCallback = placesharePagePopup;
            Popup_SharePage.MouseDown += (s, e1) => { e1.Handled = true; };
        }

        /// <summary>
        /// WPF tries the returned placements in array order and uses the first one that fits on
        /// screen. Points are offsets of the popup's top-left from the target's top-left. Example:
        /// popup 200×100 on a 40×40 target gives centeredX = -100 + 20 = -80, so the popup is
        /// centered horizontally, and middleY = 20 - 50 = -30, so it is centered vertically.
        /// </summary>
        public CustomPopupPlacement[] placePopup(System.Windows.Size popupSize, System.Windows.Size targetSize, System.Windows.Point offset)
        {
            double centeredX = -(popupSize.Width / 2) + targetSize.Width / 2;
            double middleY = targetSize.Height / 2 - popupSize.Height / 2;

            // Both below placements start 10 px above the target's bottom edge, so the popup
            // overlaps the target slightly. The second fallback keeps the below position at a
            // fixed left offset of -27.
            CustomPopupPlacement belowCentered = new CustomPopupPlacement(new System.Windows.Point(centeredX, targetSize.Height - 10), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement belowLeft = new CustomPopupPlacement(new System.Windows.Point(-27, targetSize.Height - 10), PopupPrimaryAxis.Vertical);
            // With y = -height + 10, the popup's bottom edge lies 10 px below the target's top
            // edge. The side placements that follow overlap the target by 25 px.
            CustomPopupPlacement aboveCentered = new CustomPopupPlacement(new System.Windows.Point(centeredX, -popupSize.Height + 10), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement right = new CustomPopupPlacement(new System.Windows.Point(targetSize.Width - 25, middleY), PopupPrimaryAxis.Horizontal);
            CustomPopupPlacement left = new CustomPopupPlacement(new System.Windows.Point(-popupSize.Width + 25, middleY), PopupPrimaryAxis.Horizontal);

            return new CustomPopupPlacement[] { belowCentered, belowLeft, aboveCentered, right, left };
        }

        /// <summary>
        /// rightAlignedX equals targetWidth + 10 - popupWidth, which puts the popup's right edge 10
        /// px past the target's right edge. Example: popup 300, target 100 gives -(300 - 100 - 10)
        /// = -190, and the right edge lands at 110.
        /// </summary>
        public CustomPopupPlacement[] placeEndMeetingPopup(System.Windows.Size popupSize, System.Windows.Size targetSize, System.Windows.Point offset)
        {
            double rightAlignedX = -(popupSize.Width - targetSize.Width - 10);
            double middleY = targetSize.Height / 2 - popupSize.Height / 2;

            CustomPopupPlacement below = new CustomPopupPlacement(new System.Windows.Point(rightAlignedX, targetSize.Height - 10), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement above = new CustomPopupPlacement(new System.Windows.Point(rightAlignedX, -popupSize.Height + 8), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement left = new CustomPopupPlacement(new System.Windows.Point(-popupSize.Width + 15, middleY), PopupPrimaryAxis.Horizontal);
            CustomPopupPlacement right = new CustomPopupPlacement(new System.Windows.Point(targetSize.Width - 15, middleY), PopupPrimaryAxis.Horizontal);

            return new CustomPopupPlacement[] { below, above, left, right };
        }

        /// <summary>
        /// Same right alignment, but 40 px past the target's right edge. Example: popup 300, target
        /// 100 gives -(300 - 140) = -160, and the right edge lands at 140. The above placement has
        /// no overlap, so the popup's bottom edge touches the target's top.
        /// </summary>
        public CustomPopupPlacement[] placeLeaveMeetingPopup(System.Windows.Size popupSize, System.Windows.Size targetSize, System.Windows.Point offset)
        {
            double rightAlignedX = -(popupSize.Width - (targetSize.Width + 40));
            double middleY = targetSize.Height / 2 - popupSize.Height / 2;

            CustomPopupPlacement below = new CustomPopupPlacement(new System.Windows.Point(rightAlignedX, targetSize.Height - 10), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement above = new CustomPopupPlacement(new System.Windows.Point(rightAlignedX, -popupSize.Height), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement left = new CustomPopupPlacement(new System.Windows.Point(-popupSize.Width + 15, middleY), PopupPrimaryAxis.Horizontal);
            CustomPopupPlacement right = new CustomPopupPlacement(new System.Windows.Point(targetSize.Width - 15, middleY), PopupPrimaryAxis.Horizontal);

            return new CustomPopupPlacement[] { below, above, left, right };
        }

        /// <summary>
        /// Offers only a below and an above position, both at a fixed x offset of -130, with no
        /// side fallbacks.
        /// </summary>
        public CustomPopupPlacement[] placesharePagePopup(System.Windows.Size popupSize, System.Windows.Size targetSize, System.Windows.Point offset)
        {
            CustomPopupPlacement below = new CustomPopupPlacement(new System.Windows.Point(-130, targetSize.Height - 10), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement above = new CustomPopupPlacement(new System.Windows.Point(-130, -popupSize.Height + 12), PopupPrimaryAxis.Vertical);

            return new CustomPopupPlacement[] { below, above };
        }

        //Handles the custom entries of the system menu (WM_SYSCOMMAND).
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == LornedexConstants.WM_SYSCOMMAND)
            {
                switch (wParam.ToInt32())
                {
                    case LornedexConstants.ABOUT_MENU_ID:
                        GetInstance().Popup_About.IsOpen = true;
                        handled = true;
                        break;
                    case LornedexConstants.SETTINGS_MENU_ID:
                        UCTitleBar.ShowGeneralSettingsWindow();
                        handled = true;
                        break;
                }
            }
            return IntPtr.Zero;
        }

        #region ReceiverItem

        /// <summary>
        /// The null-conditional call makes raising safe when nothing is bound, because
        /// PropertyChanged is then null.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Each property in this region raises PropertyChanged only when the value actually
        /// changes, which avoids needless binding refreshes. The name string passed must match the
        /// property name exactly, or bindings will not update.
        /// </summary>
        public Thickness GRD_SenderAudioMargin
        {
            get
            {
                return grd_SenderAudioMargin;
            }
            set
            {
                if (value != grd_SenderAudioMargin)
                {
                    grd_SenderAudioMargin = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("GRD_SenderAudioMargin"));
                }
            }
        }
        /// <summary>
        /// With doubles, NaN != NaN is true. Assigning NaN therefore raises PropertyChanged every
        /// time, even when the field already holds NaN.
        /// </summary>
        public double IMG_SenderAudioBorderWidth
        {
            get
            {
                return img_SenderAudioBorderWidth;
            }
            set
            {
                if (value != img_SenderAudioBorderWidth)
                {
                    img_SenderAudioBorderWidth = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IMG_SenderAudioBorderWidth"));
                }
            }
        }
        public double IMG_SenderAudioBorderHeight
        {
            get
            {
                return img_SenderAudioBorderHeight;
            }
            set
            {
                if (value != img_SenderAudioBorderHeight)
                {
                    img_SenderAudioBorderHeight = value;

                    OnPropertyChanged(new PropertyChangedEventArgs("IMG_SenderAudioBorderHeight"));
                }
            }
        }
        public double CMD_SenderAudioIconWidth
        {
            get
            {
                return cmd_SenderAudioIconWidth;
            }
            set
            {
                if (value != cmd_SenderAudioIconWidth)
                {
                    cmd_SenderAudioIconWidth = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("CMD_SenderAudioIconWidth"));
                }
            }
        }
        public double CMD_SenderAudioIconHeight
        {
            get
            {
                return cmd_SenderAudioIconHeight;
            }
            set
            {
                if (value != cmd_SenderAudioIconHeight)
                {
                    cmd_SenderAudioIconHeight = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("CMD_SenderAudioIconHeight"));
                }
            }
        }
        public double GenericIconWidth
        {
            get
            {
                return genericIconWidth;
            }
            set
            {
                if (value != genericIconWidth)
                {
                    genericIconWidth = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("GenericIconWidth"));
                }
            }
        }
        public double GenericIconHeight
        {
            get
            {
                return genericIconHeight;
            }
            set
            {
                if (value != genericIconHeight)
                {
                    genericIconHeight = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("GenericIconHeight"));
                }
            }
        }
        public Visibility AudioStreamVisibility
        {
            get
            {
                return audioStreamVisibility;
            }
            set
            {
                if (value != audioStreamVisibility)
                {
                    audioStreamVisibility = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("AudioStreamVisibility"));
                }
            }
        }
        /// <summary>
        /// CornerRadius and Thickness are structs whose != compares their four sides by value, so
        /// assigning an equal new instance raises nothing.
        /// </summary>
        public CornerRadius BorderCornerRadius
        {
            get
            {
                return borderCornerRadius;
            }
            set
            {
                if (value != borderCornerRadius)
                {
                    borderCornerRadius = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BorderCornerRadius"));
                }
            }
        }
        public Visibility SpanelHostControlsVisibility
        {
            get
            {
                return spanelHostControlsVisibility;
            }
            set
            {
                if (value != spanelHostControlsVisibility)
                {
                    spanelHostControlsVisibility = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SpanelHostControlsVisibility"));
                }
            }
        }
        public Visibility ViewPageProfileDetailsVisibility
        {
            get
            {
                return viewPageProfileDetailsVisibility;
            }
            set
            {
                if (value != viewPageProfileDetailsVisibility)
                {
                    viewPageProfileDetailsVisibility = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ViewPageProfileDetailsVisibility"));
                }
            }
        }
        public Thickness StreamingControlAreaMargin
        {
            get
            {
                return streamingControlAreaMargin;
            }
            set
            {
                if (value != streamingControlAreaMargin)
                {
                    streamingControlAreaMargin = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("StreamingControlAreaMargin"));
                }
            }
        }

        //This function calculates application boundaries, like height, width, icon sizes and so on.
        private void SetWindowBoundaryProperties()
        {
            //Screen Height will be of working area of the screen.
            ScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size.Width;
            // WorkingArea is the primary screen minus areas such as the taskbar, while
            // TotalScreenHeight is read from SystemParameters as the full screen height.
            ScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size.Height;
            ScreenTop = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top;
            ScreenLeft = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Left;
            //Total Screen height will be the Complete height of the screen.
            TotalScreenHeight = System.Windows.SystemParameters.PrimaryScreenHeight;

            //To set the starting position of the window.
            if (GetInstance() != null)
            {
                SetWindowPositionPerDPI();
            }

            this.MinWidth = ScreenWidth * LornedexConstants.MIN_APP_WIDTH_PERCENTAGE;
            this.MinHeight = ScreenHeight * LornedexConstants.MIN_APP_HEIGHT_PERCENTAGE;

            // This block runs only once, while AssigningAppBoundaries is set. The window is sized
            // to its minimum and centered within the working-area dimensions, then the flag is
            // cleared so later calls keep the user's size and position. Example: ScreenWidth 1920
            // with Width 960 gives Left = 960 - 480 = 480.
            if (AssigningAppBoundaries)
            {
                this.Width = this.MinWidth;
                this.Height = this.MinHeight;
                Left = (ScreenWidth / 2) - (this.Width / 2);
                Top = (ScreenHeight / 2) - (this.Height / 2);
                AssigningAppBoundaries = false;
            }
            // The loop below runs after these two layout calls, so every receiver item receives
            // the RxList* values as they stand after them.
            SetPolyLinePosition_MenubarGrid();
            SetReceiverListMeasurements();
            if (_ReceiverItems.Count > 0)
            {
                foreach (ReceiverItem RxItem in _ReceiverItems)
                {
                    RxItem.WrapPanelWidth = RxListWrapPanelWidth;
                    RxItem.WrapPanelHeight = RxListWrapPanelHeight;
                    RxItem.WrapPanel_Margin = RxListWrapPanelMargin;
                    RxItem.GRD_Margin = RxListGridMargin;
                    RxItem.Line_Margin = RxListLineMargin;
                    RxItem.ReceiverImageWidth = RxListImageWidth;
                    RxItem.ReceiverImageHeight = RxListImageHeight;
                    RxItem.IPAddressFontsize = RxListIpAddressFontSize;
                    RxItem.StatusIconWidthandHeight = RxListStatusIconWidthAndHeight;
                    RxItem.ReceiverItemFontSize = RxListNameFontsize;
                    RxItem.UpdateInfoMargin = RxListUpdateInfoMargin;
                    RxItem.UpdateInfoWidthAndHeight = RxListUpdateInfoWidthAndHeight;
                    RxItem.CircleRadius = RxListCircleRadius;
                    RxItem.CircleThickness = RxListCircleThickness;
                    RxItem.CircleWidthAndHeight = RxListCircleWidthAndHeight;
                    RxItem.RxNameFirstCharFontSize = RxNameFirstCharFontSize;
                }
            }
        }

        //To set the starting position of the window.
        private void SetWindowPositionPerDPI()
        {
            // FromVisual returns null for a visual that is not connected to a presentation source,
            // and the next line would then throw, so this needs the window already shown. M11 and
            // M22 are the horizontal and vertical device scale factors, where 1 means 96 DPI.
            PresentationSource source = PresentationSource.FromVisual(GetInstance());
            var dpiY = source.CompositionTarget.TransformToDevice.M22;
            // At 100% scaling nothing changes. Above it the window is maximized and Top is
            // converted from pixels to device-independent units. Example: a working-area top of 40
            // px at 125% gives Top = 40 / 1.25 = 32.
            if (source.CompositionTarget.TransformToDevice.M11 > 1)
            {
                this.WindowState = System.Windows.WindowState.Maximized;
                Left = 0;
                Top = ScreenTop / dpiY;//If DPI greater than 1 [125,150,175] then window height will mismatch, so it wont be in the top of the screen
                                       //So for that, if DPI is greater than we will be dividing the screenTop with the dpi and set it to top.
            }
        }

        /// <summary>
        /// Scales the menu bar's icons, margins, bar height and fonts from base values through
        /// CalculateWidth, CalculateHeight and Font_Size. Each chained assignment gives all four
        /// icons or labels the same computed value.
        /// </summary>
        private void QuickMenuMeasurements()
        {
            MenuBar_Usercontrol.IMG_View.Width = MenuBar_Usercontrol.IMG_Share.Width = MenuBar_Usercontrol.IMG_WhiteBoard.Width = MenuBar_Usercontrol.IMG_Participants.Width = CalculateWidth(30);
            MenuBar_Usercontrol.IMG_View.Height = MenuBar_Usercontrol.IMG_Share.Height = MenuBar_Usercontrol.IMG_WhiteBoard.Height = MenuBar_Usercontrol.IMG_Participants.Height = CalculateHeight(30);

            MenuBar_Usercontrol.BD_ParticipantsCount.Width = MenuBar_Usercontrol.BD_ParticipantsCount.Height = CalculateWidth(18);
            MenuBar_Usercontrol.BD_ParticipantsCount.CornerRadius = new CornerRadius(CalculateWidth(21));
            MenuBar_Usercontrol.IMG_View.Margin = new Thickness(0, 0, CalculateWidth(6), 0);
            MenuBar_Usercontrol.IMG_Share.Margin = new Thickness(0, 0, CalculateWidth(6), 0);
            MenuBar_Usercontrol.IMG_Participants.Margin = new Thickness(0, 0, CalculateWidth(6), 0);
            MenuBar_Usercontrol.IMG_WhiteBoard.Margin = new Thickness(0, 0, CalculateWidth(6), 0);

            GRD_MenuBar.Height = CalculateHeight(76);
            MenuBar_Usercontrol.TXT_View.FontSize = MenuBar_Usercontrol.TXT_Share.FontSize = MenuBar_Usercontrol.TXT_WhiteBoard.FontSize = MenuBar_Usercontrol.TXT_Attendees.FontSize = Font_Size(16);
            MenuBar_Usercontrol.LBL_ParticipantCount.FontSize = Font_Size(12);
        }

        /// <summary>
        /// Scales by the shorter window side: a portrait window (Height greater than Width) scales
        /// by width, otherwise by height. The result is floored to a whole size, so if
        /// CalculateHeight(16) gave 13.7 the font size would be 13.
        /// </summary>
        internal double Font_Size(double fontSize)
        {
            double computedFontSize;
            if (this.Height > this.Width)
            {
                computedFontSize = CalculateWidth(fontSize);
            }
            else
            {
                computedFontSize = CalculateHeight(fontSize);
            }
            return Math.Floor(computedFontSize);
        }
        #endregion
    }
}
