/*
 * Sizes the window's controls for the current screen and keeps its network and power state in step
 * with the machine. CalculateWidth and CalculateHeight scale a design value against the base
 * constants and round down, and the layout methods route their sizes through them, while the
 * receiver list picks scaled or fixed sizes by screen-height tier. PopulateAvailableNetworkIfaces
 * builds a fresh NetworkConfigurationManager from WMI and .NET adapter data. The network-change
 * handler diffs that against the cached _NetworkConfigurationManagerObj, removes and adds
 * interfaces in the core one at a time while blocking on reset events, then replaces the cache.
 */
using static CShare.LornedexStructure;
using CShare.Model;
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace CShare
{
    /// <summary>
    /// Interaction logic for MainMenu.xaml
    /// </summary>
    public partial class MainMenu : Window, INotifyPropertyChanged
    {
      
        #region SetUiMeasurements

        /// <summary>
        /// Resolution based runtime calculation
        /// </summary>
        public void SetMeasurements()
        {
            // Widths go through CalculateWidth, heights through CalculateHeight and font sizes
            // through Font_Size. On a screen three-quarters of the base width, 480 becomes 360
            // here.
            ToolbarWidth = CalculateWidth(480);

            GRD_TitlebarMain.Height = CalculateHeight(76);

            UC_TitleBar.LBL_HeaderTitle.FontSize = Font_Size(27);

            UC_TitleBar.SPanel_RxConnectedInfo.Margin = new Thickness(CalculateWidth(40), 0,0,0);
            UC_TitleBar.BD_RxConnectedInfoFirstChar.Margin = new Thickness(0, 0, CalculateWidth(10), 0);
            UC_TitleBar.BD_RxConnectedInfoFirstChar.CornerRadius = new CornerRadius(CalculateWidth(45));
            // Width and height both come from CalculateWidth(40), so the border stays square even
            // when the screen's aspect ratio differs from the base. Its corner radius from
            // CalculateWidth(45) exceeds half that side, so WPF draws it as a circle.
            UC_TitleBar.BD_RxConnectedInfoFirstChar.Width= UC_TitleBar.BD_RxConnectedInfoFirstChar.Height = CalculateWidth(40);
            UC_TitleBar.LBL_RxConnectedInfoFirstChar.FontSize = Font_Size(25);
            UC_TitleBar.LBL_RxConnectedInfo.FontSize = Font_Size(25);

            UC_TitleBar.BD_Search.CornerRadius = new CornerRadius(CalculateWidth(22));
            UC_TitleBar.BD_Search.Margin = new Thickness(0, 0, CalculateWidth(40), 0);
            UC_TitleBar.BD_Search.Height = CalculateHeight(42);
            UC_TitleBar.BD_Search.Width = CalculateWidth(260);
            UC_TitleBar.TXT_Search.FontSize = Font_Size(18);
            // The watermark label takes the same size as the search text box, so the placeholder
            // and the typed text match.
            UC_TitleBar.WaterMarkLblFont_Size= Font_Size(18);
            UC_TitleBar.TXT_Search.Margin = new Thickness(CalculateWidth(11), 0, 0, 0);
            UC_TitleBar.TXT_Search.Width = CalculateWidth(215);
            UC_TitleBar.CMD_Search.Width = UC_TitleBar.CMD_Search.Height = CalculateWidth(26);
            // This is a character limit, not a size, so it is taken from LornedexConstants without
            // scaling.
            UC_TitleBar.TXT_Search.MaxLength = LornedexConstants.RX_LIST_SEARCH_MAX_CHARACTERS;

            UC_TitleBar.Spanel_LogoutSession.Margin = new Thickness(0, 0, CalculateWidth(40), 0);
            UC_TitleBar.CMD_End.Margin = new Thickness(0, 0, CalculateWidth(10), 0);
            // End and Leave share one width, height and font size, so the two session buttons line
            // up.
            UC_TitleBar.CMD_End.Width = UC_TitleBar.CMD_Leave.Width = CalculateWidth(100);
            UC_TitleBar.CMD_End.Height = UC_TitleBar.CMD_Leave.Height = CalculateHeight(35);
            UC_TitleBar.CustomOvalBorderRadius = new CornerRadius(CalculateWidth(12));
            UC_TitleBar.CMD_End.FontSize = UC_TitleBar.CMD_Leave.FontSize = Font_Size(18);

            // Tile dimensions scale separately per axis. At three-quarters width and full height,
            // the 200×140 thumbnail becomes 150×140.
            IncomingStreamThumbnailWidth = CalculateWidth(200);
            IncomingStreamThumbnailHeight = CalculateHeight(140);
            IncomingStreamProfilePicWidth = CalculateWidth(30);
            IncomingStreamWindowTitleFontSize = Font_Size(18);
            IncomingstreamProfileHeight = CalculateHeight(42);
            IncomingstreamMargin = new Thickness(CalculateWidth(12), 0, CalculateWidth(10), CalculateHeight(12));
            IncomingStreamWindowTitleMargin = new Thickness(CalculateWidth(5), 0, 0, 0);
            GRD_IncomeStreams.Margin= new Thickness(0, CalculateHeight(12), 0, 0);
            // Scaled per axis, this display icon is square only when the screen has the base
            // aspect ratio.
            IncomingStreamDisplayThumbnailWidth = CalculateWidth(22);
            IncomingStreamDisplayThumbnailHeight = CalculateHeight(22);

            GRD_Share.Margin= new Thickness(CalculateWidth(40), CalculateHeight(20), CalculateWidth(40), CalculateHeight(20));
            LBL_SharedStreams.Margin = new Thickness(0, 0, 0, CalculateHeight(20));
            REC_FullandAppStreams.Margin=new Thickness(0, CalculateHeight(20), 0, CalculateHeight(20));
            LBL_ShareDesktopApps.Margin= new Thickness(0, 0, 0, CalculateHeight(20));

            MyAppsWrapPanelMargin = new Thickness(0, 0, CalculateWidth(52), CalculateHeight(30));
            MyAppsWindowTitleFontsize = Font_Size(18);
            // The thumbnail width's design value comes from a shared constant and its height from
            // a literal, and both are scaled.
            MyAppsIMGThumbnailWidth = CalculateWidth(LornedexConstants.MYAPPS_THUMBNAILWIDTH);
            MyAppsIMGThumbnailHeight = CalculateHeight(160);
            MyAppsWrapPanelWidth = CalculateWidth(230);
            MyAppsWrapPanelHeight = CalculateHeight(202);
            LBL_SharedStreams.FontSize = Font_Size(26);
            LBL_ShareDesktopApps.FontSize = Font_Size(26);

            CMD_LocalFile.Width = CMD_Gdrive.Width = CMD_DropBox.Width = CalculateWidth(95);
            CMD_LocalFile.Height = CMD_Gdrive.Height = CMD_DropBox.Height = CalculateHeight(25);
            // CMD_DropBox is left out of this margin, so only the first two of the three buttons
            // get the 10-unit right gap.
            CMD_LocalFile.Margin = CMD_Gdrive.Margin = new Thickness(0, 0, CalculateWidth(10), 0);
            BorderCornerRadius = new CornerRadius(CalculateWidth(12));
            CMD_LocalFile.FontSize = CMD_Gdrive.FontSize = CMD_DropBox.FontSize = Font_Size(18);

            GRD_SenderAudioMargin = new Thickness(CalculateWidth(52), 0, 0, 0);
            CMD_SenderAudioIconWidth = CalculateWidth(180);
            CMD_SenderAudioIconHeight = CalculateHeight(145);
            IMG_SenderAudioBorderWidth = CalculateWidth(215);
            IMG_SenderAudioBorderHeight = CalculateHeight(185);
            // Generic icons also scale per axis, so 38×38 design units stay square only at the
            // base aspect ratio.
            GenericIconHeight = CalculateHeight(38);
            GenericIconWidth = CalculateWidth(38);

            GRD_AirPlayStreamAdvertisement.Margin = new Thickness(0, CalculateHeight(12), CalculateWidth(24), CalculateHeight(12));
            GRD_AirplayAdvt.Margin = new Thickness(0, 0, 0, CalculateHeight(50)); 

            // The PIN, connect-via-IP and error popups share 290 design units of width. The other
            // popups each get their own fixed design size.
            GRD_RxPinPopup_Container.Width = GRD_RxConnectViaIp_Container.Width = GRD_Popup_Error_Container.Width = CalculateWidth(290);
            GRD_SoftwareUpdate_Popup_Container.Width = CalculateWidth(344);
            GRD_LeaveMeeting_Popup_Container.Width = CalculateWidth(390);
            GRD_EndMeeting_Popup_Container.Width = CalculateWidth(250);

            GRD_SoftwareUpdate_Popup_Container.Height= CalculateHeight(140);
            GRD_RxPinPopup_Container.Height = CalculateHeight(200);
            GRD_EndMeeting_Popup_Container.Height = CalculateHeight(160);
            GRD_RxConnectViaIp_Container.Height = CalculateHeight(230);
            GRD_Popup_Error_Container.Height = CalculateHeight(180);
            GRD_LeaveMeeting_Popup_Container.Height = CalculateHeight(280);

            TXT_Pin.Width = TXT_PIN_ConnectViaIp.Width = TXT_Ip_ConnectViaIp.Width = CalculateWidth(220);
            // Every submit button takes CalculateWidth(40) for both dimensions, so they stay
            // square.
            CMD_PIN_Submit_ConnectViaIp.Width = CMD_PIN_Submit_ConnectViaIp.Height = CMD_IP_Submit_ConnectViaIp.Width= CMD_IP_Submit_ConnectViaIp.Height = CMD_PinSubmit.Height = CMD_PinSubmit.Width = CalculateWidth(40);

            // The minimized PIN font size is only stored here. The normal size is reused for all
            // PIN and IP fields below.
            RxPinPopup_Lbl_Pin_Minimized_FontSize = Font_Size(20);
            RxPinPopup_Lbl_Pin_Normal_FontSize = Font_Size(25);

            // One font size is shared by the PIN label, PIN box and both connect-via-IP labels and
            // boxes.
            lblPIN.FontSize = TXT_Pin.FontSize = LBL_IP_ConnectViaIp.FontSize = TXT_Ip_ConnectViaIp.FontSize = TXT_PIN_ConnectViaIp.FontSize = LBL_Pin_ConnectViaIp.FontSize= RxPinPopup_Lbl_Pin_Normal_FontSize;

            // A single Font_Size(18) result is shared by every popup title line and the update
            // details text.
            lblLeave_MeetingTitle2.FontSize = lblLeave_MeetingTitle1.FontSize = lblEndMeetingTitle2.FontSize = lblEndMeetingTitle1.FontSize = Txt_UpdateFeatureDetails.FontSize = lblErrorTitle1.FontSize = lblErrorTitle2.FontSize = Lbl_OptionalTitle1.FontSize = Lbl_OptionalTitle2.FontSize = Lbl_MandatoryTitle1.FontSize = Lbl_MandatoryTitle2.FontSize = Lbl_MandatoryTitle3.FontSize = Lbl_MandatoryTitle4.FontSize= Font_Size(18);
            // The confirm, forget, update, skip and details buttons share a 100×35 design size and
            // one font size.
            CMD_EndMeeting_ConfirmYes.Width = CMD_ForgetYes.Width = CMD_ForgetNo.Width = CMD_UpdateNow.Width = CMD_SkipUpdate.Width = CMD_ShowDetails.Width = CalculateWidth(100);
            CMD_EndMeeting_ConfirmYes.Height = CMD_ForgetYes.Height = CMD_ForgetNo.Height = CMD_UpdateNow.Height = CMD_SkipUpdate.Height = CMD_ShowDetails.Height = CalculateHeight(35);
            CMD_EndMeeting_ConfirmYes.FontSize = CMD_ForgetYes.FontSize = CMD_ForgetNo.FontSize = CMD_UpdateNow.FontSize = CMD_SkipUpdate.FontSize = CMD_ShowDetails.FontSize = Font_Size(18);

            RxNameFirstCharFontSizeLeavePopup = Font_Size(20);
            RxParticipantNameFontSizeLeavePopup = Font_Size(20);

            ParticipantListCircleWidthAndHeight = CalculateWidth(30);
            // The radius CalculateWidth(40) is larger than half of the 30-unit circle, so the
            // participant border renders round.
            ParticipantListCircleRadius= new CornerRadius(CalculateWidth(40));
            // CalculateWidth(1) floors to 0 on screens narrower than 1920, e.g. 1366 × 1 / 1920 =
            // 0.71, so the outline is kept at least 1 wide there.
            ParticipantListCircleThickness = new Thickness(Math.Max(1, CalculateWidth(1)));
        }

        /// <summary>
        /// Setting Measurements for Receiver List
        /// </summary>
        private void SetReceiverListMeasurements()
        {
            //High resolution margins
            if (TotalScreenHeight > 1080)
            {
                // Above 1080 the scaled sizes are used, and the header margin scales too. In the
                // other tiers the header margin is a literal 12 or 9.
                ReceiverList_HighResolution_Measurements();
                UC_TitleBar.LBL_HeaderTitle.Margin = new Thickness(CalculateWidth(12), 0, 0, 0);
            }
            else if (TotalScreenHeight <= 1080 && TotalScreenHeight > 768)
            {
               // From 769 to 1080 the receiver list uses fixed values equal to the high tier's
               // design inputs. A 900-high screen therefore gets 196×248 tiles with no scaling.
               ReceiverList_MediumResolution_Measurements();
                UC_TitleBar.LBL_HeaderTitle.Margin = new Thickness(12, 0, 0, 0);
            }
            else
            {
              // At 768 or below the smaller fixed set applies, e.g. 140×176 tiles and a
              // first-character font size of 24.
              ReceiverList_LowResolution_Measurements();
                UC_TitleBar.LBL_HeaderTitle.Margin = new Thickness(9, 0, 0, 0);
            }
        }

        /// <summary>
        /// Scales the same numbers the medium tier uses literally. A 1440-high screen gets a tile
        /// height of floor(1440 × 248 / BASE_HEIGHT). Circle thickness is 3 in every tier.
        /// </summary>
        private void ReceiverList_HighResolution_Measurements()
        {
            GRD_ReceiverList.Margin = new Thickness(0, 0, CalculateWidth(12), 0);
            RxListWrapPanelMargin = new Thickness(CalculateWidth(12), 0, 0, CalculateHeight(12));
            RxListWrapPanelWidth = CalculateWidth(196);
            RxListWrapPanelHeight = CalculateHeight(248);
            RxListGridMargin = new Thickness(CalculateWidth(12), CalculateHeight(6), CalculateWidth(12), CalculateHeight(6));
            RxListImageWidth = CalculateWidth(172);
            RxListImageHeight = CalculateHeight(153);
            RxListLineMargin = new Thickness(0, 0, 0, CalculateHeight(10));
            RxListNameFontsize = Font_Size(22);
            RxListIpAddressFontSize = Font_Size(16);
            RxListStatusIconWidthAndHeight = CalculateWidth(20);
            RxListUpdateInfoWidthAndHeight = CalculateWidth(22);
            RxListUpdateInfoMargin = new Thickness(0, CalculateHeight(6), CalculateWidth(12), 0);
            RxListCircleWidthAndHeight = CalculateWidth(70);
            RxListCircleThickness = new Thickness(3);
            RxListCircleRadius = new CornerRadius(CalculateWidth(80));
            RxNameFirstCharFontSize = Font_Size(34);
        }

        /// <summary>
        /// Values are assigned as is, with no call to CalculateWidth or CalculateHeight.
        /// </summary>
        private void ReceiverList_MediumResolution_Measurements()
        {
            GRD_ReceiverList.Margin = new Thickness(0, 0, 12, 0); 
            RxListWrapPanelMargin = new Thickness(12, 0, 0, 12); 
            RxListWrapPanelWidth = 196;
            RxListWrapPanelHeight = 248;
            RxListGridMargin = new Thickness(12, 6, 12,6);
            RxListImageWidth = 172;
            RxListImageHeight = 153;
            RxListLineMargin = new Thickness(0, 0, 0, 10);
            RxListNameFontsize = 22; 
            RxListIpAddressFontSize = 16;  
            RxListStatusIconWidthAndHeight = 20; 
            RxListUpdateInfoWidthAndHeight = 22; 
            RxListUpdateInfoMargin = new Thickness(0, 6, 12,0);
            RxListCircleWidthAndHeight = 70;
            RxListCircleThickness = new Thickness(3);
            RxListCircleRadius = new CornerRadius(80);
            RxNameFirstCharFontSize = 34; 
        }

        /// <summary>
        /// Fixed values about 0.71 of the medium tier (140/196, 176/248, 122/172). The radius 58
        /// exceeds half of the 48 circle, so the circle stays round.
        /// </summary>
        private void ReceiverList_LowResolution_Measurements()
        {
            GRD_ReceiverList.Margin = new Thickness(0, 0, 9, 0);
            RxListWrapPanelMargin = new Thickness(9, 0, 0, 9);
            RxListWrapPanelWidth = 140;
            RxListWrapPanelHeight = 176;
            RxListGridMargin = new Thickness(9, 6, 9,6);
            RxListImageWidth = 122;
            RxListImageHeight = 107;
            RxListLineMargin = new Thickness(0, 0, 0, 4);
            RxListNameFontsize = 16;
            RxListIpAddressFontSize = 12;
            RxListStatusIconWidthAndHeight = 16;
            RxListUpdateInfoWidthAndHeight = 16;
            RxListUpdateInfoMargin = new Thickness(0, 6, 9, 0);
            RxListCircleWidthAndHeight = 48;
            RxListCircleThickness = new Thickness(3);
            RxListCircleRadius = new CornerRadius(58);
            RxNameFirstCharFontSize = 24;
        }

        /// <summary>
        /// Setting the height and width of the title bar icons
        /// </summary>
        public void SetTitleBarIconsWidthAndHeight()
        {
            // Both dimensions come from CalculateHeight, so all five title bar icons are square
            // and follow screen height only.
            var titleBarIconsHeightAndWidth = CalculateHeight(38);
            UC_TitleBar.CMD_Close.Width =
                UC_TitleBar.CMD_Close.Height =
                UC_TitleBar.CMD_Logout.Width =
                UC_TitleBar.CMD_Logout.Height =
                UC_TitleBar.CMD_Min.Width =
                UC_TitleBar.CMD_Min.Height =
                UC_TitleBar.CMD_Restore.Width =
                UC_TitleBar.CMD_Restore.Height =
                UC_TitleBar.CMD_Settings.Width =
                UC_TitleBar.CMD_Settings.Height =
                titleBarIconsHeightAndWidth;

            // These four margins are unscaled literals, the same at every resolution. Settings
            // gets its own smaller margin.
            UC_TitleBar.CMD_Restore.Margin = 
                UC_TitleBar.CMD_Min.Margin = 
                UC_TitleBar.CMD_Logout.Margin = 
                UC_TitleBar.CMD_Close.Margin = 
                new Thickness(0, 5, 10, 5);

            UC_TitleBar.CMD_Settings.Margin = new Thickness(0, 0, 5, 0);
        }

        /// <summary>
        /// calculate dynamic width
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        public double CalculateWidth(double width)
        {
            // Multiplies by ScreenWidth, divides by BASE_WIDTH and floors, so a result never
            // exceeds the exact proportion. With ScreenWidth three-quarters of BASE_WIDTH, 260
            // gives 195 and 1 gives floor(0.75) = 0. An input of zero returns zero.
            return Math.Floor((ScreenWidth * width) / LornedexConstants.BASE_WIDTH);
        }

        /// <summary>
        /// calculate dynamic height 
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        public double CalculateHeight(double height)
        {
            // Works like CalculateWidth but uses TotalScreenHeight and BASE_HEIGHT.
            // TotalScreenHeight is also the value SetReceiverListMeasurements compares with 1080,
            // so the tier choice and the scaled heights follow the same number.
            return Math.Floor((TotalScreenHeight * height) / LornedexConstants.BASE_HEIGHT);
        }
        #endregion

        #region Parsing and Network info
        /// <summary>
        /// Populates the Info of the Available Nw Info
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Model.NetworkConfigurationManager PopulateAvailableNetworkIfaces()
        {
            // MethodImplOptions.Synchronized makes each call lock on the window instance, so two
            // threads cannot run this scan at the same time.
            Log.Info("PopulateAvailableNetworkIfaces() Begins");
            Model.NetworkConfigurationManager _NetworkConfigManager = new Model.NetworkConfigurationManager();
            int iCount = 0;
            // The WMI query returns only adapters with IP enabled, and each one becomes at most
            // one entry in the returned manager.
            ManagementObjectSearcher mcSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'");
            ManagementObjectCollection moCollection = mcSearcher.Get();
            string MACaddress;
            string IPAddress;
            string _tmpNetworkType;
           
            foreach (ManagementObject mo in moCollection)
            {
                // Only the first element of the adapter's IPAddress array is kept. That string is
                // the key in both maps and the value matched against .NET interfaces below.
                MACaddress = mo.GetPropertyValue("MACaddress").ToString();
                IPAddress = ((string[])mo["IPAddress"]).First<string>();
                // Each WMI object is disposed as soon as its two properties have been read.
                mo.Dispose();
                _tmpNetworkType=string.Empty;
                // Scans every Ethernet or Wi-Fi interface for an IPv4 unicast address equal to the
                // kept IP. If none matches, for example when that first address is IPv6 or the
                // adapter is another type, the type stays an empty string.
                foreach (var networkIface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (networkIface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || networkIface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                    {
                        foreach (UnicastIPAddressInformation ip in networkIface.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork && ip.Address.ToString().Equals(IPAddress))
                            {
                                if (networkIface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                                {
                                    _tmpNetworkType = "Ethernet";
                                }
                                else if (networkIface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                                {
                                    _tmpNetworkType = "Wi-Fi";
                                }
                            }
                        }
                    }
                }
                // The config id starts as NOT_CONFIGURED. Array.Resize grows the interface array
                // by one slot per adapter, copying the existing entries.
                _NetworkConfigManager.IPAndIFaceTypeMap.Add(IPAddress, _tmpNetworkType);
                Array.Resize(ref _NetworkConfigManager._NetworkInterface, iCount + 1);
                _NetworkConfigManager._NetworkInterface[iCount].IPAddress = IPAddress;
                _NetworkConfigManager._NetworkInterface[iCount].MacAddress = MACaddress;
                _NetworkConfigManager.IPAndConfigIdMap.Add(IPAddress, LornedexConstants.NOT_CONFIGURED);
                // Once MAXIMUM_INTERFACE_LIMIT adapters are recorded the loop stops, so any
                // further WMI results are ignored.
                iCount++;
                //Max 2 Network Interfaces is linted
                if (iCount == LornedexConstants.MAXIMUM_INTERFACE_LIMIT) 
                {
                    break;
                }
            }
            // The collection and searcher are released after the loop, once all adapters have been
            // read.
            moCollection.Dispose();
            mcSearcher.Dispose();
            Log.Info("PopulateAvailableNetworkIfaces() Ends");
            return _NetworkConfigManager;
        }

        /// <summary>
        /// Turn on / off logging
        /// </summary>
        public static void TurnOnOffLogging(bool status)
        {
            // true maps to the level name ALL and false to OFF. The name is looked up in each
            // LevelMap rather than used as a level object.
            string loggingLevel = "OFF";
            if (status)
            {
                loggingLevel = "ALL";
            }
            // Each repository's threshold and each of its current loggers get the same level. Each
            // repository is cast to Hierarchy, log4net's standard repository type.
            var repos = LogManager.GetAllRepositories();
            foreach (var repo in repos)
            {
                //Set Logging level
                repo.Threshold = repo.LevelMap[loggingLevel];

                //Iterate through each loggers to set the level
                var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)repo;
                var loggers = hierarchy.GetCurrentLoggers();
                foreach (var logger in loggers)
                {
                    ((log4net.Repository.Hierarchy.Logger)logger).Level = hierarchy.LevelMap[loggingLevel];
                }
            }

            //Get Root Logger to set the level
            log4net.Repository.Hierarchy.Hierarchy h = (log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository();
            // The root of the default repository is set last. Loggers without a level of their own
            // inherit it from the root.
            log4net.Repository.Hierarchy.Logger rootLogger = h.Root;
            rootLogger.Level = h.LevelMap[loggingLevel];
        }
        #endregion

        #region Default UI Objects

        /// <summary>
        /// Assigns a default Item Sources to Collections
        /// </summary>
        private void InitializeCollectionsItemSources()
        {
            // Each list's ItemsSource is assigned before the helper that loads its receiver,
            // shared or desktop items is called.
            Lst_Receiver.ItemsSource = _ReceiverItems;
            this.LoadStaticReceiverList();
            DefaultReceiveritem();
            Lst_SharedStreams.ItemsSource = SharedWindowItemCollection;
            LoadsharedItems();
            Lst_App.ItemsSource = WindowItemCollections;
            AddDesktopItem(BeforeSharingStream_Border);
            Lst_Stream.ItemsSource = _IncomeStreamItems;
            // The window's participant list and the participants user control share one
            // ParticipantCollection, so both show the same items.
            Participants_ListView.ItemsSource = ParticipantCollection;
            Participants_UserControl.Participants_ListView.ItemsSource = ParticipantCollection;
            Lst_AnnotationThumbnail.ItemsSource = OC_AnnotationThumbnail;
        }

        #endregion

        #region pollingThread events Install/unstall, preventpoweroff and networkaddress event

        private void DeleteInstallUpdateFolder()
        {
            try
            {
                // Builds the batch path under the roaming application-data folder and runs it only
                // if the file exists. A missing file is logged as fatal, and any exception's full
                // text is shown in a message box.
                var fileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\LorneDex\Collaborate Share (x86-arch,R35)\bin\DeleteUpdateFolder.bat";
                if (File.Exists(fileName))
                {
                    // UseShellExecute must be false for CreateNoWindow to take effect. The process
                    // is started and not waited on, so the method returns at once.
                    System.Diagnostics.Process p = new Process()
                    {
                        StartInfo = { FileName = fileName, CreateNoWindow = true, UseShellExecute = false }
                    };
                    p.Start();
                }
                else
                {
                    Log.Fatal("DeleteInstallUpdateFolder file not found");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }
        private void LaunchUpdateInstaller()
        {
            try
            {
                // Follows the same pattern as DeleteInstallUpdateFolder, for the installer batch
                // file in the same bin folder.
                var fileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\LorneDex\Collaborate Share (x86-arch,R35)\bin\InstallUpdate.bat";
                if (File.Exists(fileName))
                {
                    System.Diagnostics.Process p = new Process()
                    {
                        StartInfo = { FileName = fileName, CreateNoWindow = true, UseShellExecute = false }
                    };
                    p.Start();
                }
                else
                {
                    Log.Fatal("Launch installer file not found");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }
        private void TimerPreventSleep()
        {
            // A one-second DispatcherTimer repeats both power requests. The timer is local and
            // never stopped, so it keeps ticking for as long as the dispatcher runs.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += (s, e) =>
            {
                PreventMonitorPowerdown();
                KeepSystemAwake();
            };
            timer.Start();
        }
        private void PreventMonitorPowerdown()
        {
            // In the Win32 execution-state scheme, ES_CONTINUOUS with ES_DISPLAY_REQUIRED keeps
            // the display on until another continuous call changes the state.
            LornedexWrapperAPI.SetThreadExecutionState(LornedexHeader.EXECUTION_STATE.ES_CONTINUOUS | LornedexHeader.EXECUTION_STATE.ES_DISPLAY_REQUIRED);
        }
        /// <summary>
        /// ES_SYSTEM_REQUIRED without ES_CONTINUOUS only resets the system idle timer once, which
        /// is why the timer repeats it every second.
        /// </summary>
        private void KeepSystemAwake()
        {
            //Keep the system fully operational while presenting..
            LornedexWrapperAPI.SetThreadExecutionState(LornedexHeader.EXECUTION_STATE.ES_SYSTEM_REQUIRED);
        }
        private void EnableNetWorkEvent()
        {
            // Only subscribes and returns, so the thread started in InitializeEventHandlers ends
            // right after subscribing. On each address change the handler rescans adapters and
            // diffs against the cache. Only if something was added or removed does it update the
            // core, blocking on a reset event after each step, and then refresh the cache.
            NetworkChange.NetworkAddressChanged += (s, e) =>
            {
                Log.Info("NetworkChange_NetworkAddress Begins...");
                
                ///Close the PromptDialog if It's already open.
                ///Not needed to show the user if network clability when Prompt annot is in progress
                Dispatcher.BeginInvoke(new Action(() => 
                {
                    // UI work goes through the window's Dispatcher because this handler is not
                    // raised on the UI thread. BeginInvoke does not wait, so the rescan may start
                    // before the dialog closes.
                    if (PromptDialogWindow_Obj != null)
                    {
                        PromptDialogWindow_Obj.Close();
                        PromptDialogWindow_Obj = null;
                    }
                    GRD_Loading.Visibility = Visibility.Collapsed;
                }));

                //Get IPAddress and Network Interface Name
                var newNwMgnr = PopulateAvailableNetworkIfaces();

                //Figure out added adapters
                IEnumerable<NetworkIface> addedOrModified = newNwMgnr._NetworkInterface.Except(_NetworkConfigurationManagerObj._NetworkInterface);

                //Figure out removed adapters
                IEnumerable<NetworkIface> removed = _NetworkConfigurationManagerObj._NetworkInterface.Except(newNwMgnr._NetworkInterface);
               
                // IpAddress/ConfigurationIds are created only for the set of NetworkIfaceces known to the core
                // IP's are adapter specific and we made an assumption that in CD's use case not more than one IP will be assigned to one NIC
                {
                    //Follow order
                    //1. Ifaces removed
                    //2. Ifaces got added
                    //3. Add to configuration database
                    if (addedOrModified.Count() > 0 || removed.Count() > 0)
                    {
                        //Take each IP of the graceful/unintentional removal and remove the interface from core
                        foreach (var removedIp in removed)
                        {
                            // removed holds cached entries the fresh scan no longer reports;
                            // addedOrModified holds the reverse. Both are computed by Except using
                            // NetworkIface equality. A removed entry is acted on only if its IP
                            // has a key in IPAndConfigIdMap; otherwise it is skipped.
                            uint _ConfigurationId = LornedexConstants.NOT_CONFIGURED;
                            //If the count of IpAddressAndID is zero. Core does not aware of any network Interfaces
                            if (_NetworkConfigurationManagerObj.IPAndConfigIdMap.ContainsKey(removedIp.IPAddress))
                            {
                                _ConfigurationId = _NetworkConfigurationManagerObj.IPAndConfigIdMap[removedIp.IPAddress];
                                // When the lost interface carries the active session, the session
                                // ends first. LogoutFlag is set, DisconnectDevice runs unless a
                                // disconnect is already in progress, and the handler then waits
                                // for the disconnected signal.
                                if (_NetworkConfigurationManagerObj.ConnectedNetworkConfigId == _ConfigurationId)
                                {
                                    //Ungraceful termination of the nw. May have reassociation to other NW later.
                                    //Disconnect the session so that network switch fron one NW to another NW will have slave registered with masterdevice/
                                    LogoutFlag = true;
                                    if (!IsDisconnectionInProcess)
                                    {
                                        Log.Info("Calling Disconnect Device from Network event");
                                        DisconnectDevice();
                                    }
                                    // WaitOne with no timeout blocks this handler until the event
                                    // is signaled and then returns true, so this log line always
                                    // follows a signal.
                                    if (ResetEvent_Configured_NwConf_Disconnected.WaitOne())
                                    {
                                        Log.Info("MRE - Signaled for session closed");
                                    }
                                }
                                // Removal is requested whether or not a session used the
                                // interface. A zero return counts as accepted and is followed by a
                                // wait for the removed signal. Any other return shows an error box
                                // and moves on without waiting.
                                Log.Info("Calling Remove Network Interface");
                                //Unconditionally remove the connection. Slave is probably active in the other interface
                                if (LornedexWrapperAPI.PPCast_RemoveNetworkIface(_ConfigurationId) == 0)
                                {
                                    Log.Info("Called Remove Interface - waiting for response");
                                    if (ResetEvent_NetworkConnectionRemoved.WaitOne())
                                    {
                                        Log.Info("MRE - Signaled Network Removed");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Network Configuration Failed", "Error", MessageBoxButton.OK);
                                }
                            }
                        }
                        
                        //Take each of added interface and link it to core.
                        foreach (var addedIp in addedOrModified)
                        {
                            Log.Info("Connect Netowrk interface Begins...");
                            // An added IP with no key yet gets a NOT_CONFIGURED placeholder, so
                            // the map has an entry for every IP passed to the core.
                            if (!_NetworkConfigurationManagerObj.IPAndConfigIdMap.ContainsKey(addedIp.IPAddress))
                            {
                                _NetworkConfigurationManagerObj.IPAndConfigIdMap.Add(addedIp.IPAddress, LornedexConstants.NOT_CONFIGURED);
                            }
                            // The handler waits for the connected signal after each announcement,
                            // so interfaces reach the core one at a time.
                            NotifyNewInterfaceToCore(addedIp);
                            if (ResetEvent_NetworkConnected.WaitOne())
                            {
                                Log.Info("MRE - Signaled Iface added");
                            }
                            Log.Info("Connect Netowrk interface Ends...");
                        }

                        //Update the local cache
                        _NetworkConfigurationManagerObj._NetworkInterface = newNwMgnr._NetworkInterface;
                        // The adapter array and type map are replaced wholesale. IPAndConfigIdMap
                        // is kept because it holds the config ids, and only its stale keys are
                        // pruned below.
                        _NetworkConfigurationManagerObj.IPAndIFaceTypeMap = newNwMgnr.IPAndIFaceTypeMap;

                        //Clean up stale entries from IpAndConfigIdMap
                        var availableIpList = newNwMgnr.IPAndConfigIdMap.Select(x => x.Key).ToList();
                        // Stale keys are in the cached map but not in the fresh scan. With cached
                        // IPs A and B and a new scan of A and C, the added loop leaves A, B, C and
                        // this step removes B.
                        var currentIpList = _NetworkConfigurationManagerObj.IPAndConfigIdMap.Select(x => x.Key).ToList();
                        IEnumerable<string> removedIpList = currentIpList.Except(availableIpList);
                        if (removedIpList != null && removedIpList.Count() > 0)
                        {
                            foreach(var staleEntry in removedIpList)
                            {
                                Log.Info("attempt to remove unavailble Ip address from existing list");
                                // Removing from the map while iterating is fine, because the keys
                                // were copied into currentIpList by ToList before the loop.
                                if (_NetworkConfigurationManagerObj.IPAndConfigIdMap.ContainsKey(staleEntry))
                                {
                                    Log.Info($"Removing unavailble Ip address=>{staleEntry}");
                                    _NetworkConfigurationManagerObj.IPAndConfigIdMap.Remove(staleEntry);
                                }
                            }
                        }
                    }
                }
                Log.Info("NetworkChange_NetworkAddress Ends...");
            };
        }
        private void InitializeEventHandlers()
        {
            // Have a thread to listen for network address change event
            NetworkEventThread = new Thread(new ThreadStart(EnableNetWorkEvent));
            // The apartment state has to be set before Start, since it cannot be changed once the
            // thread is running.
            NetworkEventThread.SetApartmentState(ApartmentState.STA);
            NetworkEventThread.Start();

            MenuBar_Usercontrol.EntLive += new System.EventHandler(MenuBar_Usercontrol_EntLive);
            MenuBar_Usercontrol.EntMyApps += new System.EventHandler(MenuBar_Usercontrol_EntMyApps);
            MenuBar_Usercontrol.EntParticipantList += new System.EventHandler(MenuBar_Usercontrol_EntParticipantList);
            MenuBar_Usercontrol.EntMyWhiteBoard += new System.EventHandler(MenuBar_Usercontrol_EntMyWhiteBoard);

            Participants_UserControl.EntMakeHost += new System.EventHandler(Participants_UserControl_EntMakeHost);
            Participants_UserControl.EntParticipantSelectionChanged += new System.EventHandler(Participants_UserControl_EntParticipantSelectionChanged);

            GRD_WhiteBoard.MenuItem_White_click += new System.EventHandler(MenuItem_White_clicked);
            GRD_WhiteBoard.MenuItem_Black_click += new System.EventHandler(MenuItem_Black_clicked);

            // SystemEvents are static, so these handlers fire for display and preference changes
            // made while the app runs. Both lead to SetWindowBoundaryProperties.
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            SystemEvents.UserPreferenceChanged += SystemEvents_UserPreferenceChanged;
        }
        private void ResetQuickMenuIconsOpacity()
        {
            // Clears all four quick-menu highlights. Hidden, unlike Collapsed, keeps each line's
            // layout space.
            MenuBar_Usercontrol.GRD_ViewOpacity.Opacity = MenuBar_Usercontrol.GRD_ShareOpacity.Opacity = MenuBar_Usercontrol.GRD_WhiteBoardOpacity.Opacity = MenuBar_Usercontrol.GRD_AttendeesOpacity.Opacity = 0;
            MenuBar_Usercontrol.Ln_View.Visibility = MenuBar_Usercontrol.Ln_Share.Visibility = MenuBar_Usercontrol.Ln_Whiteboard.Visibility = MenuBar_Usercontrol.Ln_Attendees.Visibility = Visibility.Hidden;
        }
        
        #region SystemEventHandlers
        /// <summary>
        /// Only Desktop-category changes re-run the window boundary setup; every other preference
        /// category is ignored.
        /// </summary>
        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            //Some settings are appied Post launching of application. E.g. scaling of screen greater than 100% txt
            if (e.Category == UserPreferenceCategory.Desktop)
            {
                SetWindowBoundaryProperties();
            }
        }

        /// <summary>
        /// Any display settings change re-runs the window boundary setup unconditionally.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            SetWindowBoundaryProperties();
        }
        #endregion
        #endregion
    }
}
