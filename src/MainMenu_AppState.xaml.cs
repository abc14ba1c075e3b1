/*
 * Drives the main window through its session states: starting a share session with a receiver,
 * ending it, and moving between the main window and the full-screen toolbar window. PauseScanning
 * stops the network scans, creates the custom channel and opens the share page. ResumeScanning
 * undoes this, runs a full teardown when LogoutFlag is set, and then restarts the scans. Most
 * toolbar changes go through the window returned by
 * FullScreenWindow.GetFullScreenWindowInstance(). Window_StateChanged reads ToolbarPage, the
 * stream ids and the shared stream status to decide whether that window is shown. The file also
 * covers toast and tray messages, shutdown on closing, signal-strength and receiver-audio
 * templates, and loading the profile picture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Hardcodet.Wpf.TaskbarNotification;
using Window = System.Windows.Window;
using CShare.Model;
using CShare.LanguageSupport;
using CShare.Properties;

namespace CShare
{
    public partial class MainMenu : Window, INotifyPropertyChanged
    {

        /// <summary>
        /// This method will add the network interface to the ppcast layer via ppcast exposed API
        /// </summary>
        /// <param name="iface">LornedexStructure.NetworkIface Structure</param>
        private void NotifyNewInterfaceToCore(LornedexStructure.NetworkIface iface)
        {
            // The structure is copied into a block of unmanaged memory of exactly its marshalled
            // size, so the native call can take a plain pointer. The block is new, so there is no
            // old content to delete before copying.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(iface));
            Marshal.StructureToPtr(iface, ptr, false);
            Log.Info("iface is:" + iface.IPAddress + " " + iface.MacAddress);
            // The block is freed as soon as the native call returns, so the pointer is only valid
            // for the length of the call.
            LornedexWrapperAPI.PPCast_AddNetworkIface(ptr);
            Marshal.FreeHGlobal(ptr);
        }

        /// <summary>
        /// This will collapse all the grid
        /// </summary>
        private void CollapseAllGrid()
        {
            //Hiding Share window page
            GRD_IncomeStreams.Visibility = Visibility.Hidden;
            // These are the share page grids. The receiver-audio controls on the full-screen
            // toolbar are collapsed along with them.
            GRD_SelectedItemContainer.Visibility = Visibility.Hidden;
            GRD_Streams.Visibility = Visibility.Hidden;
            ShowOrHideRxAudio(Visibility.Collapsed);

            // Hiding MyApp including its UI related stuffs 
            GRD_MyAppsView.Visibility = Visibility.Hidden;
            // The refresh timer is stopped together with hiding the apps view. Nothing in this
            // file starts it again.
            Timer_RefreshApps.Stop();

            //Hiding whiteboard
            GRD_WhiteBoard.Visibility = Visibility.Hidden;

            //Hiding AvailibleSoon
            GRD_AvailableSoon.Visibility = Visibility.Hidden;

            //hidding PlayerWindow
            ParticipantsList_GRD.Visibility = Visibility.Hidden;

            //Hide Loading Image
            if (!Deinit)
                GRD_Loading.Visibility = Visibility.Hidden;

            //Unselect Items from MyApp (StackPanel) list
            Lst_App.SelectedIndex = -1;

            // Switching grids also closes the logout window if it is open.
            if (LogoutWindow.GetInstance().IsVisible)
            {
                LogoutWindow.ShutDownInstance();
            }
        }


        /// <summary>
        /// The receiver-audio controls live on the full-screen toolbar, not on this window. Callers
        /// choose between Collapsed and Hidden.
        /// </summary>
        private void ShowOrHideRxAudio(Visibility visibility)
        {
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_RxAudioControls.Visibility = visibility;
        }

        /// <summary>
        /// This method brings the Main window back to the foreground
        /// </summary>
        public void OpenApplication()
        {
            // The please-wait overlay and the full-screen window are hidden first, so only the
            // main window stays on screen.
            FullScreenWindow.GetFullScreenWindowInstance().GRD_Pleasewait.Visibility = Visibility.Hidden;
            HideFullscreenWindow();
            // The focus and activate calls, the native foreground call with the main window handle
            // cast to uint, and the reset of IsAppInCompactView only happen when the window was
            // hidden. The Show after the block runs in every case.
            if (!this.IsVisible)
            {
                Show();
                this.Focus();
                Activate();
                LornedexWrapperAPI.PPCast_ShowForeGround((uint)App.MainMenuWindowHandle);
                IsAppInCompactView = false;
            }
            Show();
        }

        /// <summary>
        /// This method hides the Fullscreen window
        /// </summary>
        private void HideFullscreenWindow()
        {
            // Hide is only called when the window is visible, so calling this repeatedly does
            // nothing extra.
            if (FullScreenWindow.GetFullScreenWindowInstance().IsVisible)
            {
                FullScreenWindow.GetFullScreenWindowInstance().Hide();
            }
        }

        /// <summary>
        /// This method minimizes the application, or shows the compact view while a stream is shared
        /// </summary>
        public void MinimizeApplication()
        {
            // Only the first shared item decides, so the collection must hold at least one item.
            // Its status is compared as text: "Playing" or "Paused" opens the compact view, and
            // any other status minimizes the window.
            if (SharedWindowItemCollection[0].StreamStatus.ToString() == "Playing" || SharedWindowItemCollection[0].StreamStatus.ToString() == "Paused")
            {
                ShowApplicationInCompactView();
            }
            else
            {
                WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// Pausing all scans and stopping all Connection.
        /// </summary>
        private void PauseScanning()
        {
            // Switches the available-soon grid to its white background with the available-soon
            // text, and hides the annotation connect control.
            GRD_AnnotationConnectControl.Visibility = Visibility.Hidden;
            GRD_AvailableSoon.Background = Brushes.White;
            TXT_AvailableSoon.Visibility = Visibility.Visible;
            TXT_AvailableSoon.Text = CollaborateShare.AvailableSoon;

            ClosePopupOnConnectionSuccess();

            // Clears the remembered participant and leave-popup selections and closes any open
            // prompt before the page changes.
            LastItemSelectedParticipantList = null;
            LastItemSelectedLeavePopup = null;
            ClosePromptDialog(LornedexConstants.PopDialog.None);


            // Each network configuration with a real config id has its scan stopped.
            // ResumeScanning starts the same set again, using the same NOT_CONFIGURED filter.
            foreach (KeyValuePair<string, uint> item in _NetworkConfigurationManagerObj.IPAndConfigIdMap)
            {
                if (item.Value != LornedexConstants.NOT_CONFIGURED)
                {
                    StopScan(item.Value);
                }
            }


            // The automated receiver query stops here. It is started again only on the logout path
            // of ResumeScanning.
            TM_AutomatedRxQuery.Stop();



            // CollapseAllGrid hides every content grid. After that the streaming window is hidden
            // and the menu bar is shown for the session.
            CollapseAllGrid();
            GRD_StreamingWindow.Visibility = Visibility.Hidden;
            GRD_MenuBar.Visibility = Visibility.Visible;
            // The host controls are only visible when this client is the host.
            if (isHost == true)
                SpanelHostControlsVisibility = Visibility.Visible;
            else
                SpanelHostControlsVisibility = Visibility.Collapsed;
            ViewPageProfileDetailsVisibility = Visibility.Collapsed;
            AudioStreamVisibility = Visibility.Collapsed;

            AddDesktopItem(BeforeSharingStream_Border);

            // Opens the custom channel between the connected receiver address and this machine's
            // address. ResumeScanning destroys it on the logout path using the same receiver
            // address.
            LornedexWrapperAPI.PPCast_CreateCustomChannel(_NetworkConfigurationManagerObj.ConnectedRXIPAddress, _NetworkConfigurationManagerObj.ConnectedSelfIPAddress);


            // ToolbarPage must be set to Share before the page is shown. Window_StateChanged reads
            // it to decide what to do when the window is minimized or restored.
            ToolbarPage = LornedexConstants.Page.Share;

            ShowSharePage();

            // The title bar changes from the landing layout (search box, header, underline) to the
            // connected-receiver info and the logout-session panel. ResumeScanning reverses this.
            UC_TitleBar.BD_Search.Visibility = Visibility.Hidden;
            UC_TitleBar.LBL_HeaderTitle.Visibility = Visibility.Hidden;
            REC_LandPageHeaderUnderLine.Visibility = Visibility.Hidden;

            UC_TitleBar.SPanel_RxConnectedInfo.Visibility = Visibility.Visible;
            UC_TitleBar.Spanel_LogoutSession.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Resuming all scans.
        /// </summary>
        private void ResumeScanning()
        {
            // Ends the session view. The statistics window and pending receiver connection
            // requests are cleared first, and the own stream id is reset to -1.
            CloseStatisticsWindow();

            CleanRxConnectionRequestInstance(ref Array_RxConnectionRequest);

            DisplayProperties_Obj.OwnStreamId = -1;

            // Incoming stream status goes back to Playing, so a later session does not start in
            // the paused state.
            UpdateIncomingStreamPlayPauseStatus(LornedexHeader.ePP_PPCast_StreamStatus.kPP_PPCast_StreamStatus_Playing);

            UC_TitleBar.CMD_Logout.Visibility = Visibility.Hidden; //Hiding Logout button here

            // FullStreamId is reset to 0, the menu bar is hidden, key events for incoming streams
            // are enabled again, and the selected-item container becomes the visible grid.
            FullStreamId = 0;
            GRD_MenuBar.Visibility = Visibility.Hidden;
            EnableIncomingStreamKeyevents();
            CollapseAllGrid();
            GRD_SelectedItemContainer.Visibility = Visibility.Visible;
            isHost = false;

            // The full teardown only runs when a logout is in progress. LogoutFlag is cleared
            // inside the block, so the teardown runs once for each logout.
            if (LogoutFlag == true)
            {
                ResetAllPopup();
                
                Participants_UserControl.ResetAllCheckBoxPermissionUI();  //Resetting all the checkbox permission UI.

                // A nonzero return from destroying the channel is logged as fatal, but the
                // teardown still continues.
                if (LornedexWrapperAPI.PPCast_DestroyCustomChannel(_NetworkConfigurationManagerObj.ConnectedRXIPAddress) != 0)
                {
                    Log.Fatal("Method - Destroy Custom Channel Failed");
                }



                NothingSharedItem_Status();

                MyAppsLoaded = true;

                ClearReceiverList();

                _IncomeStreamItems.Clear();

                // -1 in both ids means there is no incoming stream. Window_StateChanged checks for
                // this value before it shows incoming content.
                IncomingPlayingStreamId = -1;
                IncomingToPlayStreamId = -1;


                ParticipantCollection.Clear();
                ParticipantsList_GRD.Visibility = Visibility.Hidden;

                ClearWindowList();

                MenuBar_Usercontrol.SetDefaultSelectedGrid();

                LogoutFlag = false;

                ClosePromptDialog(LornedexConstants.PopDialog.None);

                GRD_NetworkConfigLoading.Visibility = Visibility.Hidden;
                GetInstance().UC_TitleBar.CMD_Logout.IsEnabled = true;

                // Restarts the automated receiver query that PauseScanning stopped.
                TM_AutomatedRxQuery.Start();

                // The receiver is shown as a static entry while its address is still known. The
                // address is cleared right after, so these two steps cannot be swapped.
                if (!string.IsNullOrEmpty(_NetworkConfigurationManagerObj.ConnectedRXIPAddress))
                {
                    ShowStaticReceiver(_NetworkConfigurationManagerObj.ConnectedRXIPAddress);
                }

                _NetworkConfigurationManagerObj.ConnectedRXIPAddress = string.Empty;

                ViewBox_Polyline.Visibility = Visibility.Hidden;
                
                ResetAppWindowState_ViewPageNormalScreen();

                // The sender info window may not exist yet. If it does, it is hidden and its
                // view-page timer is stopped.
                if (IncomingPlayingSenderInfoObj != null)
                {
                    if (IncomingPlayingSenderInfoObj.IsVisible)
                    {
                        IncomingPlayingSenderInfoObj.Hide();
                    }
                    StopViewPageTimer();
                }

                HideFullscreenWindow();
                // ToolbarPage None marks the incoming/landing page. The title bar goes back to the
                // search box, the header and the underline, and the receiver info labels are
                // emptied.
                ToolbarPage = LornedexConstants.Page.None;

                REC_LandPageHeaderUnderLine.Visibility = Visibility.Visible;
                UC_TitleBar.BD_Search.Visibility = Visibility.Visible;
                UC_TitleBar.LBL_HeaderTitle.Visibility = Visibility.Visible;

                UC_TitleBar.LBL_RxConnectedInfo.Text = string.Empty;
                UC_TitleBar.LBL_RxConnectedInfoFirstChar.Text = string.Empty;
                UC_TitleBar.SPanel_RxConnectedInfo.Visibility = Visibility.Hidden;

                UC_TitleBar.Spanel_LogoutSession.Visibility = Visibility.Hidden;
                UC_TitleBar.CMD_End.Visibility = Visibility.Hidden;

                IdentifySharePageSelectedItemButton = null;
                Popup_SharePage.IsOpen = false;

                ResetAttendeesCountBackground();

                AudioStreamVisibility = Visibility.Collapsed;
                MediaFilePath = null;
                SharedMediaFileId = 0;
                // The stream controls are made visible again before the full-screen window
                // instance is shut down.
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_StreamControls.Visibility = Visibility.Visible;
                FullScreenWindow.ShutDownInstance();

                ResetAirPlayStreamResources();


                // The prompt dialog is closed if it is showing, and its instance is then shut
                // down.
                if (CommonUserPromptDialog.GetInstance().IsVisible)
                {
                    CommonUserPromptDialog.GetInstance().Close();
                }

                CommonUserPromptDialog.ShutDownInstance();

                if (GenericErrorMessageWindowObj != null)
                {
                    GenericErrorMessageWindowObj.CloseErrorMessageWindow();
                }

                // IsPartyDestroying is cleared so Window_StateChanged handles state changes again.
                // The shared content handles and ids return to 0, and both spotlight flags return
                // to true.
                IsPartyDestroying = false;
                SharedContentWindowHandle = 0;
                SharedContentFileId = 0;
                IsSharedStreamSpotlighted = true;
                IsIncomingStreamSpotlighted = true;
            }

            // The connection state is reset on every call, whether or not a logout ran, before the
            // scans are restarted.
            _NetworkConfigurationManagerObj.ConnectedNetworkConfigId = LornedexConstants.NOT_CONFIGURED;
            _NetworkConfigurationManagerObj.IsConnectionEstablished = false;
            _NetworkConfigurationManagerObj.SessionId = LornedexConstants.NOT_CONFIGURED;

            // Each scan stopped in PauseScanning is started again, one for each configured network
            // configuration.
            foreach (KeyValuePair<string, uint> item in _NetworkConfigurationManagerObj.IPAndConfigIdMap)
            {
                if (item.Value != LornedexConstants.NOT_CONFIGURED)
                {
                    StartScan(item.Value);
                }
            }

            // The search grid is only reset when the search command is enabled.
            if (UC_TitleBar.CMD_Search.IsEnabled)
            {
                UC_TitleBar.ResetSearchGrid();
            }
            
        }

        /// <summary>
        /// Method to display toast popup
        /// </summary>
        /// <param name="msg"></param>
        public void SetToastMsg(string msg)
        {
            // The toast fades from fully visible to transparent over five seconds and is then
            // hidden. Because the animation holds its end value, each call starts it again from an
            // opacity of 1.
            UC_ToastMsgUI.txtContent.Text = msg;
            UC_ToastMsgUI.Visibility = Visibility.Visible;
            DoubleAnimation opacityAnimation = new DoubleAnimation();
            opacityAnimation.From = 1.0;
            opacityAnimation.To = 0.0;
            opacityAnimation.Duration = new Duration(TimeSpan.FromSeconds(5));
            opacityAnimation.Completed += (s, e) =>
                   {
                       UC_ToastMsgUI.Visibility = Visibility.Hidden;
                   };
            UC_ToastMsgUI.BeginAnimation(UIElement.OpacityProperty, opacityAnimation);
        }


        /// <summary>
        /// This method creates the Notify Icon
        /// </summary>
        /// <param name="Msg"></param>
        private void CreateNotifyIcon(string Msg)
        {
            // Each message gets its own tray icon, using the main icon's image, so the main
            // NotifyIcon_Lornedex is not touched. The temporary icon is hidden and disposed
            // whether the balloon closes or is clicked.
            TaskbarIcon NotifyIcon_Lornedex_Temp = new TaskbarIcon();
            // A separate tray icon is used for each balloon. It borrows the main icon's image.
            NotifyIcon_Lornedex_Temp.IconSource = NotifyIcon_Lornedex.IconSource;
            NotifyIcon_Lornedex_Temp.Visibility = Visibility.Visible;
            // The balloon uses a fixed title and no balloon icon. The message text comes from the
            // caller.
            NotifyIcon_Lornedex_Temp.ShowBalloonTip("Collaborate® Share", Msg, BalloonIcon.None);

            // When the balloon closes, or when it is clicked, the temporary icon is hidden and
            // disposed so it does not stay in the tray.
            NotifyIcon_Lornedex_Temp.TrayBalloonTipClosed += (sender, e) =>
            {
                NotifyIcon_Lornedex_Temp.Visibility = Visibility.Hidden;
                NotifyIcon_Lornedex_Temp.Dispose();
            };

            NotifyIcon_Lornedex_Temp.TrayBalloonTipClicked += (sender1, e1) =>
            {
                NotifyIcon_Lornedex_Temp.Visibility = Visibility.Hidden;
                NotifyIcon_Lornedex_Temp.Dispose();
            };
        }

        /// <summary>
        /// This method sets the toolbarborder color based on the parameter color
        /// </summary>
        /// <param name="brush"></param>
        private void SetToolbarBorderColor(Brush brush)
        {
            // Colours the border of the network-status control on the full-screen toolbar.
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_NetworkStatus.BorderBrush = brush;
        }

        /// <summary>
        /// This method trigger view page under compact mode. 
        /// </summary>
        public void ShowApplicationInCompactView()
        {
            // Switching to compact view hides the main window and all toolbar grids except the
            // shared-stream controls. The view-mode button gets the full-view template so it
            // offers the way back, and the full-screen window is shown, activated and given a
            // taskbar entry.
            HideApplication();
            HideToolbarGrids();
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_SharedStreamControls.Visibility = Visibility.Visible;
            SetFullViewModeTemplate();
            ShowFullscreenWindow();

            FullScreenWindow.GetFullScreenWindowInstance().Activate();
            FullScreenWindow.GetFullScreenWindowInstance().ShowInTaskbar = true;
            IsAppInCompactView = true;
        }

        /// <summary>
        /// Thid method hides the Main window
        /// </summary>
        private void HideApplication()
        {
            // Hides the main window only when it is visible.
            if (this.IsVisible)
            {
                this.Hide();
            }
        }

        /// <summary>
        /// This method is overrided for closing the application.
        /// It initiates shutting down the app.
        /// </summary>
        /// <param name="e">Cancel event argument</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // After the first run, closing is cancelled and routed to the shutdown sequence until
            // Deinit is true, and only then does the window really close. On the first run, the
            // loading screen is shown and final cleanup runs without cancelling the close.
            if (Settings.Default.IsFirstTime == false)
            {
                base.OnClosing(e);
                if (Deinit == false)
                {
                    e.Cancel = true;
                    OnApplicationClosing();
                }
            }
            else
            {
                GRD_UserInfo.Visibility = Visibility.Hidden;
                GRD_Loading.Visibility = Visibility.Visible;
                lblLoadingText.Text = CollaborateShare.Shutting_Down;
                FinalCleanUp();
            }
        }

        /// <summary>
        /// This method calls all the shut down related code.
        /// </summary>
        public void InitiateEntireShutDown()
        {
            // The shutting-down message is shown before FreeUpResources starts.
            GRD_Loading.Visibility = Visibility.Visible;
            lblLoadingText.Text = CollaborateShare.Shutting_Down;

            FreeUpResources();
        }

        /// <summary>
        /// This method has the code for showing the the shut down related code.
        /// </summary>
        public void OnApplicationClosing()
        {
            // Logs start and end around the shared shutdown path.
            Log.Info("Method:OnClosing() Begins...");
            InitiateEntireShutDown();
            Log.Info("Method:OnClosing() Ends...");
        }

        /// <summary>
        /// This Method for setting the network image and signal strength
        /// </summary>
        /// <param name="ActualFrameRate"></param>
        private void SetNetworkStatus(double ActualFrameRate)
        {
            // Strength is the actual frame rate as a fraction of the maximum target. For example,
            // a rate at 45% of the target gives 0.45, which selects Normal. Values up to 0.3
            // (including negative ones) select Poor. A value above 1 matches no branch and leaves
            // the template unchanged.
            NetworkStrength = ActualFrameRate / LornedexConstants.MAX_TARGET_FRAMERATE;

            if (NetworkStrength <= 0.3)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NetworkStatus.Template =
                        (ControlTemplate)this.Resources["CMD_SignalStrength_Poor"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NetworkStatus.ToolTip = CollaborateShare.Signal_Strength_Poor;
            }
            else if (NetworkStrength > 0.3 && NetworkStrength <= 0.6)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NetworkStatus.Template =
                        (ControlTemplate)this.Resources["CMD_SignalStrength_Normal"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NetworkStatus.ToolTip = CollaborateShare.Signal_Strength_Normal;
            }


            else if (NetworkStrength > 0.6 && NetworkStrength <= 1)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NetworkStatus.Template =
                        (ControlTemplate)this.Resources["CMD_SignalStrength_Good"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NetworkStatus.ToolTip = CollaborateShare.Signal_Strength_Good;
            }
        }


        /// <summary>
        /// This method will Update Rx AudioStatus (Mute/UnMute) label and tooltip based on the Display Id
        /// </summary>
        /// <param name="DisplayId"> Display number</param>
        /// <param name="AudioStatus">Current Audio State</param>
        private void UpdateRxAudioStatus(int DisplayId, byte AudioStatus)
        {
            // A nonzero AudioStatus gives the display's button the UnMute templates, a "Mute..."
            // Tag and the mute tooltip. Zero gives the Mute templates, an "UnMute..." Tag and the
            // unmute tooltip. The "Enter" template variant is used while the mouse is over the
            // button, so the hover look stays correct.
            switch (DisplayId)
            {
                #region DisplayOneAudio
                case (int)DisplayType.DisplayOne:
                    if (AudioStatus > 0)
                    {
                        // With a single receiver display, display one's status also sets the main
                        // audio control directly.
                        if (DisplayProperties_Obj.ReceiverDisplayCount == 1)
                        {
                            UpdateTemplateTag_MuteMainDispAudio();
                        }

                        if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.IsMouseOver)
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.Template =
                                    (ControlTemplate)this.Resources["CMD_UnMuteRxAudioEnter"];

                        }
                        else
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.Template =
                                    (ControlTemplate)this.Resources["CMD_UnMuteRxAudio"];
                        }

                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.Tag = "MuteDisplayOneRxAudio";
                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.ToolTip = CollaborateShare.MuteDisplayOneAudio;
                    }
                    else
                    {
                        if (DisplayProperties_Obj.ReceiverDisplayCount == 1)
                        {
                            UpdateTemplateTag_UnMuteMainDispAudio();
                        }

                        if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.IsMouseOver)
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.Template =
                                    (ControlTemplate)this.Resources["CMD_MuteRxAudioEnter"];
                        }
                        else
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.Template =
                                    (ControlTemplate)this.Resources["CMD_MuteRxAudio"];
                        }

                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.Tag = "UnMuteDisplayOneRxAudio";
                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.ToolTip = CollaborateShare.UnMuteDisplayOneAudio;
                    }
                    break;
                #endregion

                #region DisplayTwoAudio
                case (int)DisplayType.DisplayTwo:
                    if (AudioStatus > 0)
                    {
                        if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.IsMouseOver)
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.Template =
                                    (ControlTemplate)this.Resources["CMD_UnMuteRxAudioEnter"];
                        }
                        else
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.Template =
                                    (ControlTemplate)this.Resources["CMD_UnMuteRxAudio"];
                        }

                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.Tag = "MuteDisplayTwoRxAudio";

                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.ToolTip = CollaborateShare.MuteDisplayTwoAudio;
                    }
                    else
                    {
                        if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.IsMouseOver)
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.Template =
                                    (ControlTemplate)this.Resources["CMD_MuteRxAudioEnter"];
                        }
                        else
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.Template =
                                    (ControlTemplate)this.Resources["CMD_MuteRxAudio"];
                        }

                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.Tag = "UnMuteDisplayTwoRxAudio";
                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.ToolTip = CollaborateShare.UnMuteDisplayTwoAudio;
                    }

                    // With more than one display, the main control is only recomputed here, after
                    // display two has been updated, from the Tags of both displays.
                    if (DisplayProperties_Obj.ReceiverDisplayCount > 1)
                    {
                        // With two displays, the main control shows the muted-main templates if
                        // either display's Tag is "Mute...", and the unmuted-main templates only
                        // when both are not. Both Tags start in the toolbar's XAML with audio on.
                        if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.Tag.ToString() == "MuteDisplayOneRxAudio" ||
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.Tag.ToString() == "MuteDisplayTwoRxAudio")
                        {
                            UpdateTemplateTag_MuteMainDispAudio();
                        }
                        else
                        {
                            UpdateTemplateTag_UnMuteMainDispAudio();
                        }
                    }

                    break;
                #endregion


                // Display ids other than one and two are ignored.
                default:
                    break;
            }
        }

        /// <summary>
        /// This Method will check the Mouse Over status and set the template to Main Mute template
        /// </summary>
        private void UpdateTemplateTag_UnMuteMainDispAudio()
        {
            // The main control gets the MainMute templates (the hover variant when the mouse is
            // over it), the Tag "UnMuteRxAudio" and the unmute tooltip.
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.IsMouseOver)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.Template =
                        (ControlTemplate)this.Resources["CMD_MainMuteRxAudioEnter"];
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.Template =
                        (ControlTemplate)this.Resources["CMD_MainMuteRxAudio"];
            }
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.Tag = "UnMuteRxAudio";
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.ToolTip = CollaborateShare.UnMuteDisplayAudio;
        }
        /// <summary>
        /// This Method will check the Mouse Over status and set the template to Main UnMute template
        /// </summary>
        private void UpdateTemplateTag_MuteMainDispAudio()
        {
            // The opposite of the method above: the main control gets the MainUnMute templates,
            // the Tag "MuteRxAudio" and the mute tooltip.
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.IsMouseOver)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.Template =
                        (ControlTemplate)this.Resources["CMD_MainUnMuteRxAudioEnter"];
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.Template =
                        (ControlTemplate)this.Resources["CMD_MainUnMuteRxAudio"];
            }

            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.Tag = "MuteRxAudio";
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.ToolTip = CollaborateShare.MuteDisplayAudio;
        }


        /// <summary>
        /// The stored Base64 profile picture is decoded to bytes, loaded as a System.Drawing image
        /// and saved again as PNG into a memory stream that feeds a WPF BitmapImage. An empty
        /// setting leaves the image unchanged. Any error is logged and also shown in a message box.
        /// </summary>
        public void LoadImage(ref System.Windows.Controls.Image ParamImage)
        {
            try
            {
                if (!string.IsNullOrEmpty(Settings.Default.ProfilePic_ByteArray))
                {
                    Byte_array = Convert.FromBase64String(Settings.Default.ProfilePic_ByteArray);

                    System.Drawing.Image userImage = ByteArrayToImage(Byte_array);
                    BitmapImage image = new BitmapImage();

                    image.BeginInit();
                    MemoryStream ms1 = new MemoryStream();
                    userImage.Save(ms1, System.Drawing.Imaging.ImageFormat.Png);
                    userImage.Dispose();
                    // The stream is rewound after saving, because BitmapImage reads from the
                    // stream's current position.
                    ms1.Seek(0, SeekOrigin.Begin);
                    image.StreamSource = ms1;
                    image.EndInit();

                    ParamImage.Source = image;

                    // The decoded picture is also copied to the title bar's profile image.
                    AssignImageToAllProfilePictureContainers(ParamImage.Source);
                }
            }
            catch (Exception ex)
            {
                Log.Fatal("Method:LoadImage() Exception", ex);
                System.Windows.MessageBox.Show("Method:LoadImage() Exception" + ex);
            }
        }

        /// <summary>
        /// This method is used to Assign profile Image to all profile picture container object 
        /// </summary>
        /// <param name="ImgSrc"></param>
        public void AssignImageToAllProfilePictureContainers(ImageSource ImgSrc)
        {
            // Only the profile image element receives the picture.
            IMG_Profile_Pic.Source = ImgSrc;
        }

        public System.Drawing.Image ByteArrayToImage(byte[] byteArrayIn)  // convert bit arrat to image
        {
            // Image.FromStream needs its stream to stay open for the image's lifetime, so the
            // stream is not closed here. LoadImage disposes the image after it has been copied to
            // PNG.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            return System.Drawing.Image.FromStream(ms);
        }


        /// <summary>
        /// This Method handles the window losing Activation 
        /// </summary>
        /// <param name="sender">Object containing the event</param>
        /// <param name="e">Eventargs</param>
        private void Window_Deactivated(object sender, EventArgs e)
        {
        }
        #region Toolbar related methods
        /// <summary>
        /// Used in compact view: the view-mode button gets the full-view tooltip, template and Tag,
        /// and the Tag is set to the template's resource key.
        /// </summary>
        internal void SetFullViewModeTemplate()
        {
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NormalScreenMode.ToolTip = CollaborateShare.Full_View;
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NormalScreenMode.Template = (ControlTemplate)this.Resources["CMD_FullView"];
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NormalScreenMode.Tag = "CMD_FullView";
        }
        /// <summary>
        /// This Method handles the window Activation 
        /// </summary>
        /// <param name="sender">Object containing the event</param>
        /// <param name="e">Eventargs</param>
        private void Window_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The counterpart of SetFullViewModeTemplate: it sets the compact-view tooltip, template
        /// and Tag on the same button.
        /// </summary>
        internal void SetCompactViewTemplate()
        {
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NormalScreenMode.ToolTip = CollaborateShare.Compact_View;
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NormalScreenMode.Template = (ControlTemplate)this.Resources["CMD_CompactView"];
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NormalScreenMode.Tag = "CMD_CompactView";
        }

        #region Main Application Window State
        /// <summary>
        /// This Method will perform Window Maximized and Minimized operation.
        /// </summary>
        /// <param name="sender">Object containing the event</param>
        /// <param name="e">Eventargs</param>
        private void Window_StateChanged(object sender, EventArgs e)
        {
             // State changes are ignored while a party is being destroyed. ResumeScanning clears
             // this flag on logout.
             if(IsPartyDestroying)
            return;

             switch (WindowState)
             {
                 #region WindowState Normal
                 case WindowState.Normal:
                     // On restore with the incoming page active, a playing incoming or AirPlay
                     // stream brings back the sender content, and the full-screen window is shown
                     // with only the incoming-stream controls. Here any stream id other than -1
                     // counts.
                     if (ToolbarPage == LornedexConstants.Page.None)                         /* Checking current page whether it is IncomingPage */
                     {
                         if (IncomingPlayingStreamId != -1 || AirPlayStreamId > -1)
                         {
                             IncomingPlayingSenderInfoObj.ShowContent();

                             HideToolbarGrids();
                             FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_IncomingStreamControls.Visibility = Visibility.Visible;
                             ShowFullscreenWindow();
                         }
                     }
                     else if (ToolbarPage == LornedexConstants.Page.Share)      /* Checking current Page whether it is SharePage */
                     {
                         // On the share page, a shared item whose status is the enum default hides
                         // the full-screen window. A shared media file with an id above 0 shows
                         // the window again.
                         if (SharedWindowItemCollection[0].StreamStatus == default(LornedexConstants.StreamStatusEnum))
                             HideFullscreenWindow();

                         #region Hiding andResuming the Fullscreen window
                         if (SharedMediaFileId > 0)
                         {
                             ShowFullscreenWindow();
                         }
                         #endregion
                     }
                     break;
                 #endregion

                 #region WindowState Minimized
                 // Minimizing the share page while the first shared item is playing or paused
                 // opens compact view instead. If the window state is Normal by then, the
                 // full-screen window is hidden.
                 case WindowState.Minimized:
                     if (ToolbarPage == LornedexConstants.Page.Share)           /* Checking current Page whether it is SharePage */
                     {
                         if (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused ||
                             SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Playing)
                         {
                             ShowApplicationInCompactView();
                             if (WindowState == WindowState.Normal)
                             {
                                 HideFullscreenWindow();
                             }
                         }
                     }
                     else if (ToolbarPage == LornedexConstants.Page.None)       /* Checking current Page whether it is IncomingPage */
                     {
                         // Minimizing while an incoming or AirPlay stream plays hides the sender
                         // content and the full-screen window.
                         if (IncomingPlayingStreamId > -1 || AirPlayStreamId > -1)
                         {
                             IncomingPlayingSenderInfoObj.HideContent();


                             HideFullscreenWindow();

                         }
                     }
                     break;
                 #endregion

                 #region WindowState Maximized
                 // On maximize, an active incoming stream shows its content and the full-screen
                 // window. On the share page, this happens only when a media file is being shared.
                 case WindowState.Maximized:
                     if (ToolbarPage == LornedexConstants.Page.None)                         /* Checking current page whether it is IncomingPage */
                     {
                         if (IncomingPlayingStreamId > -1 || AirPlayStreamId > -1)
                         {
                             IncomingPlayingSenderInfoObj.ShowContent();

                             ShowFullscreenWindow();
                         }
                     }
                     if ((ToolbarPage == LornedexConstants.Page.Share) && (SharedMediaFileId > 0))
                         ShowFullscreenWindow();

                     break;
                 #endregion
             }
        }
        #endregion
        #endregion
    }
}
