/*
 * Wraps the native casting engine's sender calls for the main window: connecting and disconnecting
 * receivers, scanning, party teardown, stream play, pause and stop, layout modes, audio switches
 * and host-role handover. Most calls return 0 on success; the methods then show the "please wait"
 * loading overlay and log a failure otherwise. Shared window state such as
 * IncomingPlayingStreamId, IncomingToPlayStreamId, AirPlayStreamId, Deinit and
 * IsDisconnectionInProcess decides which engine call is made next. Shutdown runs DisconnectDevice,
 * and FinalCleanUp when the disconnect fails during Deinit, which deinitializes on a background
 * worker. The receiver-list helpers copy native device records into managed objects, filter the
 * receiver list, and compare version numbers to choose an update icon.
 */
namespace CShare
{
    using CShare.Model;
    using CShare.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System.Windows.Controls;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interaction logic for MainMenu.xaml
    /// </summary>
    public partial class MainMenu : Window, INotifyPropertyChanged
    {
        #region  For  Collaborate Call
        /// <summary>
        /// Asks the engine to connect to the given native device handle; the ControlMode argument
        /// is not passed on. On success only the loading overlay is shown and this method never
        /// hides it.
        /// </summary>
        private void ConnectToDevice(IntPtr tpp_PPCast_Device, LornedexHeader.ePP_PPCast_FlipAccessControlMode ControlMode)
        {
            try
            {
                Log.Info("Method:ConnectToDevice() Begins...");

                // A nonzero return is treated as failure and leaves the UI untouched.
                if (LornedexWrapperAPI.PPCast_Sender_ConnectToDevice(tpp_PPCast_Device) != 0)
                {
                    Log.Fatal("Method:ConnectToDevice() Failed...");
                }
                else
                {
                    GRD_Loading.Visibility = Visibility.Visible;
                    lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                }
                Log.Info("Method:ConnectToDevice() Ends...");
            }
            catch (Exception ex)
            {
                Log.Fatal("Method:ConnectToDevice() Exception: ", ex);
            }
        }
        #endregion

        #region Collaborate Deinitialization Call
        /// <summary>
        /// Shuts the engine down; a failed deinit is handled by ending the whole process, while a
        /// successful one only logs.
        /// </summary>
        private void Deinitialization()
        {
            try
            {
                Log.Info("Method:Deinit() Begins...");

                // On failure the window cannot continue, so the process is torn down and exited
                // with code 0 right here.
                if (LornedexWrapperAPI.PPCast_Sender_Deinit() != 0)
                {
                    Log.Info("Method:Deinit() Method Failure...");
                    // Deinit is set before the windows close so that code checking the flag during
                    // teardown knows shutdown is under way.
                    Deinit = true;
                    CloseStatisticsWindow();
                    FullScreenWindow.ShutDownInstance();
                    System.Environment.Exit(0);

                }
                Log.Info("Method:Deinit() Ends...");
            }
            catch (Exception ex)
            {
                Log.Fatal("Method:Deinit() Exception: ", ex);
            }
        }
        #endregion

        #region Save App window dimensions
        /// <summary>
        /// Persists the window placement to the user settings so it can be restored on the next
        /// start.
        /// </summary>
        private void SaveAppWindowDimensions()
        {
            // When maximized only the flag is stored, so the previously saved normal bounds stay
            // as the size to restore to.
            if (this.WindowState == WindowState.Maximized)
            {
                Settings.Default.IsWindowMaximizesd = true;
            }
            else
            {
                Settings.Default.WindowHeight = this.Height;
                Settings.Default.WindowWidth = this.Width;
                Settings.Default.WindowTop = this.Top;
                Settings.Default.WindowLeft = this.Left;
                Settings.Default.IsWindowMaximizesd = false;
            }
            // Nothing above is written to disk until Save is called.
            Settings.Default.Save();
        }
        #endregion

        #region OnShutDown Cleanup
        /// <summary>
        /// Method to perform final cleanup routine.
        /// </summary>
        private void FinalCleanUp()
        {
            // Runs Deinitialization off the UI thread, so FinalCleanUp returns at once and the
            // engine shutdown, including a possible process exit, happens on the worker thread.
            using (BackgroundWorker DisconnectionWorker = new BackgroundWorker())
            {

                DisconnectionWorker.DoWork += (object obj, DoWorkEventArgs args) =>
                {
                    this.Deinitialization();
                };

                // RunWorkerAsync queues the work before the using block disposes the worker
                // object.
                DisconnectionWorker.RunWorkerAsync();
            }
        }
        #endregion

        #region Collaborate CreateParty Call
        /// <summary>
        /// Despite the name, no party is created here: the user is told that no party exists and
        /// the device is disconnected.
        /// </summary>
        private void CreateParty()
        {
            SetToastMsg(LanguageSupport.CollaborateShare.NoPartyExist);
            DisconnectDevice();
        }

        /// <summary>
        /// Tears down the current party; returns 0 once the engine accepts the request and -1 if it
        /// refuses or throws before that point.
        /// </summary>
        public int DestroyParty()
        {
            int result = -1;
            try
            {
                if (LornedexWrapperAPI.PPCast_DestroyParty() != 0)
                {
                    Log.Fatal("LornedexWrapperAPI.PPCast_DestroyParty() Method Failed");
                }
                else
                {
                    // Result is set to 0 before the UI steps below, so an exception from those
                    // steps is logged and 0 is still returned.
                    GRD_Loading.Visibility = Visibility.Visible;
                    lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                    result = 0;
                    HideFullscreenWindow();

                    // The streaming window is hidden only on the View page and only while an
                    // incoming stream is playing (id above -1).
                    if (ToolbarPage == LornedexConstants.Page.View)
                    {
                        if (IncomingPlayingStreamId > -1)
                        {
                            HideStreamingWindow();
                        }
                    }
                    // IsPartyDestroying marks that a teardown request is pending for the rest of
                    // the window's logic.
                    IsPartyDestroying = true;
                }
            }
            catch (Exception ex)
            {
                Log.Fatal("exception:" + ex);
            }
            return result;
        }
        #endregion

        #region Collaborate DisconnectDevice Call
        /// <summary>
        /// Asks the engine to disconnect the current receiver; UI updates go through
        /// Dispatcher.BeginInvoke so they run on the UI thread whichever thread calls this.
        /// </summary>
        private void DisconnectDevice()
        {
            try
            {
                Log.Info("Method:DisconnectDevice() Begins...");

                // Flag is raised before the engine call so other handlers see the disconnect as in
                // progress even if the call fails.
                IsDisconnectionInProcess = true;

                if (LornedexWrapperAPI.PPCast_Sender_DisconnectDevice() != 0)
                {
                    Log.Info("Method:DisconnectDevice() method itself failed...");

                    // During shutdown a failed disconnect goes straight to FinalCleanUp, which
                    // deinitializes on a background worker, instead of updating the UI.
                    if (Deinit)
                    {
                        FinalCleanUp();
                        return;
                    }
                    else
                    {
                        IsDisconnectionInProcess = true;

                        // Outside shutdown, a failed disconnect clears any open prompt dialog and
                        // removes the loading overlay.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            ClosePromptDialog(LornedexConstants.PopDialog.None);
                            GRD_Loading.Visibility = Visibility.Collapsed;

                        }));

                    }
                }
                else
                {
                    // During shutdown no overlay is shown after a successful disconnect.
                    if (!Deinit)
                    {
                        IsDisconnectionInProcess = true;

                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            GRD_Loading.Visibility = Visibility.Visible;
                            lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                        }));
                    }
                }

                Log.Info("Method:DisconnectDevice() Ends...");
            }
            catch (Exception ex)
            {
                Log.Fatal("Method:DisconnectDevice() Exception: ", ex);
            }
        }
        #endregion

        #region Collaborate StopScan Call
        /// <summary>
        /// Queues a stop-scan for the given network configuration at Send priority, the highest
        /// dispatcher priority, so it runs ahead of other pending UI work; the method itself
        /// returns before the scan is stopped.
        /// </summary>
        private void StopScan(uint NetworkConfigId)
        {
            // Exceptions are caught inside the queued delegate, because they would otherwise
            // surface on the dispatcher rather than to the caller.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, (Action)delegate()
            {
                try
                {
                    Log.Info("Method:StopScan() Begins...");

                    LornedexWrapperAPI.PPCast_Sender_StopScan(NetworkConfigId);
                    Log.Info("Method:StopScan() Ends...");
                }
                catch (Exception ex)
                {
                    Log.Fatal("Method:StopScan() Exception: ", ex);
                }
            }
            );
        }
        #endregion END

        #region Collaborate StartScan Call
        /// <summary>
        /// Queues a start-scan at Send priority in the same way as StopScan; a nonzero engine
        /// result is only logged.
        /// </summary>
        private void StartScan(uint NetworkConfigId)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, (Action)delegate()
            {
                try
                {
                    Log.Info("Method:StartScan() Begins...");

                    if (LornedexWrapperAPI.PPCast_Sender_StartScan(NetworkConfigId) != 0)
                    {
                        Log.Fatal("Method:StartScan() Failed");
                    }
                    Log.Info("Method:StartScan() Ends...");
                }
                catch (Exception ex)
                {
                    Log.Fatal("Method:StartScan() Exception: ", ex);
                }
            }
            );
        }
        #endregion END

        #region Collaborate StopStream Call
        /// <summary>
        /// Requests that the engine stop the stream with the given id and, on success, shows
        /// "please wait" in both the main window and the full-screen window.
        /// </summary>
        private void StopStream(int StreamID)
        {
            try
            {
                Log.Info("Method:StopStream() Begins...");

                if (LornedexWrapperAPI.PPCast_StopStream(StreamID) != 0)
                {
                    Log.Fatal("Method:PPCast_StopStream Failed");
                }
                else
                {
                    GRD_Loading.Visibility = Visibility.Visible;

                    lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;

                    // The full-screen window is reached through its shared instance, so its
                    // overlay is shown even when that window is not in front.
                    FullScreenWindow.GetFullScreenWindowInstance().GRD_Pleasewait.Visibility = Visibility.Visible;
                    FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Text = LanguageSupport.CollaborateShare.Please_Wait;
                    FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Visibility = Visibility.Visible;
                }
                Log.Info("Method:StopStream() Ends...");
            }
            catch (Exception ex)
            {
                Log.Fatal("Method:StopStream() Exception: ", ex);
            }
        }
        #endregion

        #region Collaborate FlipRequestPINAuthentication
        /// <summary>
        /// Sends the PIN the user typed for the given network configuration; on acceptance the
        /// loading overlay is shown while the engine authenticates.
        /// </summary>
        private void FlipRequestPINAuthentication(string PIN, uint NetworkConfgId)
        {
            try
            {
                Log.Info("Method:FlipRequestPINAuthentication() Begins...");

                if (LornedexWrapperAPI.PPCast_Notify_FlipRequestPINAuthentication(PIN, NetworkConfgId) != 0)
                {
                    Log.Fatal("Method:FlipRequestPINAuthentication() Exception Occured");
                }
                else
                {
                    GRD_Loading.Visibility = Visibility.Visible;
                    lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                }
                Log.Info("Method:FlipRequestPINAuthentication() Ends...");

            }
            catch (Exception ex)
            {
                Log.Fatal("Method:FlipRequestPINAuthentication() Exception: ", ex);
            }
        }
        #endregion

        #region Collaborate Dialog Event Handling


        /// <summary>
        /// Dispatches the OK action of a prompt dialog by dialog type; only the IP-entry branch
        /// sets the return value, so PIN entry, CreateParty and unknown dialogs all return -1.
        /// </summary>
        public int PromptDialogSubmit(LornedexConstants.PopDialog DialogSelected, string GenericName, byte IsResolvePeer, uint nNwConfigID = LornedexConstants.NOT_CONFIGURED)
        {
            int result = -1;
            switch (DialogSelected)
            {
                // GenericName holds the IP or host text here; IsResolvePeer and nNwConfigID are
                // passed through unchanged to the engine.
                case LornedexConstants.PopDialog.IpEntry:
                    lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;

                    result = LornedexWrapperAPI.PPCast_ConnectByIP(GenericName, nNwConfigID, IsResolvePeer);

                    break;

                // GenericName holds the PIN here, and the connected network configuration id is
                // used instead of nNwConfigID.
                case LornedexConstants.PopDialog.PinEntry:
                    FlipRequestPINAuthentication(GenericName, _NetworkConfigurationManagerObj.ConnectedNetworkConfigId);
                    break;
                case LornedexConstants.PopDialog.CreateParty:
                    break;

                default:
                    break;
            }
            return result;
        }

        #endregion

        #region Play/Pause Shared Window(View Screen)
        /// <summary>
        /// Toggles the first shared window's stream: a Playing stream is asked to pause and a
        /// Paused stream to play. Expects SharedWindowItemCollection to hold at least one item.
        /// </summary>
        private void PlayPauseSharePage()
        {
            // The overlay in the main window appears only when the stream id is nonzero and the
            // engine accepts the request.
            if (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Playing)
            {
                if (SharedWindowItemCollection[0].StreamId != 0 && (LornedexWrapperAPI.PPCast_PauseStream(SharedWindowItemCollection[0].StreamId) == 0))
                {
                    GRD_Loading.Visibility = Visibility.Visible;
                    lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                }
                // The full-screen overlay is shown whenever the status matched, even if the stream
                // id is 0 or the engine call failed.
                FullScreenWindow.GetFullScreenWindowInstance().GRD_Pleasewait.Visibility = Visibility.Visible;
                FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Text = LanguageSupport.CollaborateShare.Please_Wait;
                FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Visibility = Visibility.Visible;
            }

            if (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused)
            {
                if (SharedWindowItemCollection[0].StreamId != 0 && (LornedexWrapperAPI.PPCast_PlayStream(SharedWindowItemCollection[0].StreamId) == 0))
                {
                    GRD_Loading.Visibility = Visibility.Visible;
                    lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                }

                FullScreenWindow.GetFullScreenWindowInstance().GRD_Pleasewait.Visibility = Visibility.Visible;
                FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Text = LanguageSupport.CollaborateShare.Please_Wait;
                FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region Custom Event Handling

        #region Relinquish a participant/medreator Role
        /// <summary>
        /// Hands the host role to the given participant and returns the engine result, 0 on
        /// success; the requested logout behaviour is stored first so later handling can read it.
        /// </summary>
        public int RelinquishRole(ParticipantItem _ParticipantItem, LornedexHeader.PerformLogout logoutAction)
        {
            int result = -1;
            LogoutAction = logoutAction;

            // The engine call reads the participant's native sender pointer, so it is made while
            // holding the participant-list lock.
            lock (ParticipantListLock)
            {
                result = LornedexWrapperAPI.PPCast_RelinguishHostRole(_ParticipantItem.pSender);
            }

            if (result != 0)
            {
                Log.Fatal("PPCast_RelinguishHostRole API failed");
            }
            else
            {
                GRD_Loading.Visibility = Visibility.Visible;
                lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
            }

            return result;
        }
        #endregion

        #region Participant Event Subscription
        /// <summary>
        /// Make-host handler: with a participant selected, the host role is passed to that
        /// participant without a logout; with none selected, an error asks the user to choose a new
        /// host.
        /// </summary>
        private void Participants_UserControl_EntMakeHost(object sender, EventArgs e)
        {
            // RelinquishRole takes the same lock again; C# lock is re-entrant on the same thread,
            // so the nested lock does not block.
            lock (ParticipantListLock)
            {
                if (Participants_UserControl.Participants_ListView.SelectedIndex > -1)
                {
                    _LogoutAction = LornedexHeader.PerformLogout.LOGOUT_NOT_CONFIGURED;
                    RelinquishRole(Participants_UserControl.Participants_ListView.SelectedItem as ParticipantItem, _LogoutAction);
                }
                else
                {
                    ShowErrorMessageWindow(LanguageSupport.CollaborateShare.Select_new_host, string.Empty);
                }
            }
        }
        #endregion

        #region Pagewise Custom Methods
        #region Toolbar Methods

        /// <summary>
        /// Reacts to a new selection in the incoming-stream list by deciding whether to start the
        /// chosen stream, stop the one now playing, or do nothing.
        /// </summary>
        private void Lst_Stream_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (Lst_Stream.SelectedIndex > -1)
            {
                Log.Info("Stream Selection Changed begins");

                IncomingStreamItem SelectedStreamItem = Lst_Stream.SelectedItem as IncomingStreamItem;

                // A pseudo stream (IsPseudoType 1) is recorded in AirPlayStreamId only the first
                // time; IncomingToPlayStreamId is then -1, so the comparison below either returns
                // or stops the playing stream.
                if (SelectedStreamItem.IsPseudoType == 1)// After selection, always same pseudo stream id appear
                {//If Pseudo stream not already launched
                    if (AirPlayStreamId == -1)
                    {
                        AirPlayStreamId = SelectedStreamItem.StreamID;
                        IncomingToPlayStreamId = -1;
                        GRD_AirPlayStreamAdvertisement.Visibility = Visibility.Visible;

                        // While the pseudo stream's advertisement is shown, the full-screen
                        // view-mode and play/pause controls are disabled and dimmed to 40%
                        // opacity.
                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_ViewPageModes.IsEnabled = false;
                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_ViewPageModes.Opacity = 0.4;
                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_IncomingStreamPauseOrPlay.IsEnabled = false;
                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_IncomingStreamPauseOrPlay.Opacity = 0.4;

                        SetRenderedIncomingStreamStatus(AirPlayStreamId);
                    }
                }
                else
                {
                    // A normal stream becomes the stream to play and drives the spotlight button
                    // state.
                    IncomingToPlayStreamId = SelectedStreamItem.StreamID;

                    SetViewPageSpotlightStatus(IncomingToPlayStreamId);
                }

                UpdateDisplayStatus(SelectedStreamItem.DisplayID, LornedexConstants.Page.View);
                
                UpdateIncomingStreamPlayPauseStatus(SelectedStreamItem.StreamStatus);

                Log.Info("IncomingPlayingStreamId=" + IncomingPlayingStreamId);
                Log.Info("IncomingToPlayStreamId=" + IncomingToPlayStreamId);

                // Example: playing 3 and selected 3 means nothing to do; playing -1 and selected 5
                // starts stream 5; playing 3 and selected 5 stops stream 3 first and returns.
                if (IncomingPlayingStreamId == IncomingToPlayStreamId)
                {
                    Log.Info("Playing and To Play stream ids are equal");
                    return;
                }
                else
                {
                    if (IncomingPlayingStreamId == -1)
                    {
                        Log.Info("Incoming Stream to Play now " + IncomingToPlayStreamId);
                        // On the View page the streaming grid is collapsed and the overlay shown
                        // until the engine reports the new stream.
                        if (IsValidStreamId(IncomingToPlayStreamId) && (LornedexWrapperAPI.PPCast_PlayStream(IncomingToPlayStreamId) == 0))
                        {
                            if (ToolbarPage == LornedexConstants.Page.View)
                            {
                                GRD_StreamingWindow.Visibility = Visibility.Collapsed;

                                this.lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                                GRD_Loading.Visibility = Visibility.Visible;

                            }
                            //Incoming PlayPause Key events are updated in prompt Timer
                            DisableIncomingStreamKeyevents();
                            return;
                        }
                    }
                    else if (IncomingPlayingStreamId > -1)
                    {
                        Log.Info("Stopping Incoming Stream " + IncomingPlayingStreamId);
                        // When the playing id is no longer valid it is reset to -1 without any
                        // engine call, and no stream is started in this pass.
                        if (IsValidStreamId(IncomingPlayingStreamId))
                        {
                            if (LornedexWrapperAPI.PPCast_StopStream(IncomingPlayingStreamId) == 0)
                            {
                                if (ToolbarPage == LornedexConstants.Page.View)
                                {
                                    GRD_StreamingWindow.Visibility = Visibility.Collapsed;

                                    this.lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                                    GRD_Loading.Visibility = Visibility.Visible;
                                }
                                //Incoming PlayPause Key events are updated in prompt Timer
                                DisableIncomingStreamKeyevents();
                                return;
                            }
                        }
                        else
                        {
                            IncomingPlayingStreamId = -1;
                        }
                    }
                }
                Log.Info("Stream Selection Changed ends");
            }
            else
            {//When none stream selected , disable incoming stream stop button
                // An empty selection disables the spotlight (stream stop) button.
                EnableViewPageSpotLightButton(false);
            }
        }
        #region Change View Mode Methods

        /// <summary>
        /// Switches a display to mosaic layout; display 0 is checked against
        /// TempDisplayOneLayoutType, display 1 against TempDisplayTwoLayoutType, and any other id
        /// does nothing.
        /// </summary>
        public void SetMosaicMode(Int32 DisplayID)
        {
            // The engine is called only when the layout would actually change, so repeated clicks
            // on the current mode send nothing.
            if (DisplayID == 0)
            {
                if (DisplayProperties_Obj.TempDisplayOneLayoutType == LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Mosaic)
                {
                    return;
                }
                LornedexWrapperAPI.PPCast_SetStreamLayoutMode(LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Mosaic, DisplayID);
            }
            if (DisplayID == 1)
            {
                if (DisplayProperties_Obj.TempDisplayTwoLayoutType == LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Mosaic)
                {
                    return;
                }
                LornedexWrapperAPI.PPCast_SetStreamLayoutMode(LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Mosaic, DisplayID);
            }
        }

        /// <summary>
        /// Same pattern as SetMosaicMode for the projection layout: skip when already in
        /// projection, otherwise ask the engine to switch.
        /// </summary>
        public void SetProjectionMode(Int32 DisplayID)
        {
            if (DisplayID == 0)
            {
                if (DisplayProperties_Obj.TempDisplayOneLayoutType == LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Projection)
                {
                    return;
                }
                LornedexWrapperAPI.PPCast_SetStreamLayoutMode(LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Projection, DisplayID);
            }
            if (DisplayID == 1)
            {
                if (DisplayProperties_Obj.TempDisplayTwoLayoutType == LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Projection)
                {
                    return;
                }
                LornedexWrapperAPI.PPCast_SetStreamLayoutMode(LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Projection, DisplayID);
            }
        }

        /// <summary>
        /// Same pattern for the projection-preview layout.
        /// </summary>
        public void SetProjectionPreviewMode(Int32 DisplayID)
        {
            if (DisplayID == 0)
            {
                if (DisplayProperties_Obj.TempDisplayOneLayoutType == LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_ProjectionPreview)
                {
                    return;
                }
                LornedexWrapperAPI.PPCast_SetStreamLayoutMode(LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_ProjectionPreview, DisplayID);
            }
            if (DisplayID == 1)
            {
                if (DisplayProperties_Obj.TempDisplayTwoLayoutType == LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_ProjectionPreview)
                {
                    return;
                }
                LornedexWrapperAPI.PPCast_SetStreamLayoutMode(LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_ProjectionPreview, DisplayID);
            }
        }
        #endregion

        #region Transparent AudioControl
        /// <summary>
        /// Toggles whether the shared stream carries audio, reading the button's Tag as the current
        /// state: Tag UnMuteAudio turns sharing off and any other Tag turns it on.
        /// </summary>
        private void CMD_StreamAudioStatus_Click(object sender, RoutedEventArgs e)
        {
            // The new value is stored in DisplayProperties_Obj before the engine call, so the
            // stored state changes even if the engine refuses.
            if (CMD_StreamAudioStatus.Tag.ToString() == LornedexConstants.StreamOnOffStatus.UnMuteAudio.ToString())
            {
                DisplayProperties_Obj.ShareStreamAudio = false;

                if (LornedexWrapperAPI.PPCast_AudioShareSwitch(DisplayProperties_Obj.ShareStreamAudio) == 0)
                {
                    return;
                }
            }
            else
            {
                DisplayProperties_Obj.ShareStreamAudio = true;
                LornedexWrapperAPI.PPCast_AudioShareSwitch(DisplayProperties_Obj.ShareStreamAudio);
            }
        }

        private void CMD_ControlRxAudio_Click(object sender, RoutedEventArgs e)
        {
            MuteUnmuteRxDisplayOneAudio();
        }

        /// <summary>
        /// Turns received audio for display one on or off from the full-screen toolbar's button
        /// Tags; either button showing its unmute state switches playback on (status 1), otherwise
        /// off (status 0).
        /// </summary>
        internal void MuteUnmuteRxDisplayOneAudio()
        {
            DisplayProperties_Obj.SelectedRxAudio = (int)LornedexConstants.DisplaysArrayIndex.DisplayOne;
            
            if ((FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.Tag.ToString() == LornedexConstants.AudioOnOffStatus.UnMuteRxAudio.ToString())
                 || (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayOneRxAudio.Tag.ToString() == LornedexConstants.AudioOnOffStatus.UnMuteDisplayOneRxAudio.ToString()))
            {
                DisplayProperties_Obj.AudioSwitchOnOffStatus = 1;
                LornedexWrapperAPI.PPCast_AudioPlaybackSwitch((uint)LornedexConstants.DisplaysArrayIndex.DisplayOne, true);
            }
            else
            {
                DisplayProperties_Obj.AudioSwitchOnOffStatus = 0;
                LornedexWrapperAPI.PPCast_AudioPlaybackSwitch((uint)LornedexConstants.DisplaysArrayIndex.DisplayOne, false);
            }
        }


        private void CMD_ControlDisplayTwoRxAudio_Click(object sender, RoutedEventArgs e)
        {
            MuteUnmuteRxDisplayTwoAudio();
        }

        /// <summary>
        /// Display-two version of MuteUnmuteRxDisplayOneAudio, reading only the display-two
        /// button's Tag.
        /// </summary>
        internal void MuteUnmuteRxDisplayTwoAudio()
        {
            DisplayProperties_Obj.SelectedRxAudio = (int)LornedexConstants.DisplaysArrayIndex.DisplayTwo;

            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_DisplayTwoRxAudio.Tag.ToString() == LornedexConstants.AudioOnOffStatus.UnMuteDisplayTwoRxAudio.ToString())
            {
                DisplayProperties_Obj.AudioSwitchOnOffStatus = 1;
                LornedexWrapperAPI.PPCast_AudioPlaybackSwitch((uint)LornedexConstants.DisplaysArrayIndex.DisplayTwo, true);
            }
            else
            {
                DisplayProperties_Obj.AudioSwitchOnOffStatus = 0;
                LornedexWrapperAPI.PPCast_AudioPlaybackSwitch((uint)LornedexConstants.DisplaysArrayIndex.DisplayTwo, false);
            }
        }
        #endregion

        //Incoming Stream stop button
        private void CMD_StopIncomingStream_Click(object sender, RoutedEventArgs e)
        {
            // Acts only while an incoming stream is playing; the remote stop is sent and the
            // streaming window hidden without checking the engine result.
            if (IncomingPlayingStreamId > -1)
            {
                LornedexWrapperAPI.PPCast_RemoteStreamStop(IncomingPlayingStreamId);
                HideStreamingWindow();
            }
        }
        #region Receiver Move
        /// <summary>
        /// Asks the engine to move this sender's own stream, and only when an own stream exists (id
        /// above -1); on success the display icons are disabled and StreamMoved is set.
        /// </summary>
        public void MoveReceiverStream()
        {
            if (DisplayProperties_Obj.OwnStreamId > -1)
            {
                if (LornedexWrapperAPI.PPCast_MoveReceiverStream(DisplayProperties_Obj.OwnStreamId) == 0)
                {
                    EnableDisableDisplayIcons(false);
                    StreamMoved = true;
                }
            }
        }
        #endregion
        #region When notlive screen capture
        /// <summary>
        /// For a capture that is not live, hides every page grid and sets preview capture to 0.
        /// </summary>
        private void Annotationbar_notLiveScreen()
        {
            CollapseAllGrid();
            LornedexWrapperAPI.PPCast_SetPreviewCapture(0);
        }
        #endregion
        #endregion

        #region Add Receiver Page Methods
       
        #region Search on Receiver List
        /// <summary>
        /// Installs a filter on the receiver list from the user's text; the search is lowercased
        /// and trimmed once, and the filter delegate reuses that value each time the view
        /// refreshes.
        /// </summary>
        internal void SearchRxList(string SearchString)
        {
            // Create a filter predicate to return entries which
            // match the user's input.
            string Search = SearchString.ToLower().Trim();
            Lst_Receiver.Items.Filter = delegate(object obj)
            {
                bool result = false;

                // An empty search lets every receiver through.
                if (string.IsNullOrEmpty(Search))
                {
                    foreach (ReceiverItem tpp_PPCast_DeviceInfo in _ReceiverItems)
                    {
                        _ReceiverItems.IndexOf(tpp_PPCast_DeviceInfo);
                    }
                    result = true;
                }
                else
                {
                    // A receiver passes if its IP contains the text or its lowercased name does;
                    // for example, "Room " becomes "room" and matches a receiver named "Meeting
                    // Room 2".
                    ReceiverItem ConnectedReceiver = (ReceiverItem)obj;

                    if (ConnectedReceiver.IpAddress != null && ConnectedReceiver.IpAddress.Contains(Search))
                    {
                        int index = Search.IndexOf(Search, 0);

                        if (index > -1)
                            result = true;
                    }

                    if (ConnectedReceiver.ReceiverName != null && ConnectedReceiver.ReceiverName.ToLower().Contains(Search))
                    {
                        int index = Search.IndexOf(Search, 0);

                        if (index > -1)
                            result = true;
                    }

                    // Receivers added by IP entry always stay visible, whatever the search text.
                    if (ConnectedReceiver.ReceiverTypeProperty == LornedexHeader.ReceiverType.CONNECT_VIA_IP)
                        result = true;
                }

                return result;
            };
        }
        #endregion

        #region CreateTemporary ReceiverItem
        /// <summary>
        /// Converts a native array of ArraySize device records into managed C_DeviceInfo objects
        /// and frees the native memory; the loop stops early once Deinit is set.
        /// </summary>
        private List<LornedexStructure.C_DeviceInfo> CreateTemporaryReceiverList(IntPtr pDeviceInfo, Int32 ArraySize)
        {
            // Records lie back to back, so record i is read at base address plus i times the
            // struct size; with a 40-byte record, record 2 starts 80 bytes in.
            long deviceInfoSize = Marshal.SizeOf(typeof(LornedexStructure.DeviceInfo));

            List<LornedexStructure.C_DeviceInfo> DevInfoList = new List<LornedexStructure.C_DeviceInfo>();

            for (int i = 0; i < ArraySize && !Deinit; i++)
            {
                LornedexStructure.DeviceInfo DeviceInfoObj = (LornedexStructure.DeviceInfo)Marshal.PtrToStructure(new IntPtr(pDeviceInfo.ToInt64() + deviceInfoSize * i), typeof(LornedexStructure.DeviceInfo));
                // Name and PC IP are copied into managed strings before their native buffers are
                // freed below, so the list never points at freed memory.
                String FriendlyName = System.String.Copy(Marshal.PtrToStringAnsi(DeviceInfoObj.FriendlyName));

                LornedexStructure.C_DeviceInfo CT_DeviceInfoObj = new LornedexStructure.C_DeviceInfo()
                {
                    FlipAccessControlMode = DeviceInfoObj.FlipAccessControlMode,
                    FriendlyName = FriendlyName,
                    Mode = DeviceInfoObj.Mode,
                    PartyCreated = DeviceInfoObj.PartyCreated,
                    PcIP = System.String.Copy(Marshal.PtrToStringAnsi(DeviceInfoObj.PcIP)),
                    pDevicesParam = DeviceInfoObj.pDevicesParam,
                    nCurVersion = DeviceInfoObj.nCurVersion,
                    nMinVersion = DeviceInfoObj.nMinVersion,
                    featureSupport = DeviceInfoObj.featureSupport,
                    isTxVersionUpdateNeeded = DeviceInfoObj.isTxVersionUpdateNeeded,
                };
                DevInfoList.Add(CT_DeviceInfoObj);
                Log.Info("Rx Name = " + FriendlyName);

                LornedexWrapperAPI.PPCast_FreeMemory(DeviceInfoObj.FriendlyName);
                LornedexWrapperAPI.PPCast_FreeMemory(DeviceInfoObj.PcIP);
            }

            // The array buffer is freed even when the loop ended early because of Deinit.
            LornedexWrapperAPI.PPCast_FreeMemory(pDeviceInfo);

            return DevInfoList;
        }
        #endregion

        #region To get Update available image
        /// <summary>
        /// Maps a consolidated update status to an icon: Required gives UpdateMandatory, Possible
        /// gives UpdatePossible, and every other status gives null.
        /// </summary>
        private BitmapImage GetUpdateAvailableImage(LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate UpdatedStatus)
        {
            BitmapImage UpdateAvailableIcon = null;
            switch (UpdatedStatus)
            {
                case LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_Required:
                    {
                        UpdateAvailableIcon = UpdateMandatory;
                        break;
                    }
                case LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_Possible:
                    {
                        UpdateAvailableIcon = UpdatePossible;
                        break;
                    }

                case LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_NotConfigured:
                    {
                        break;
                    }

                case LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_NotRequired:
                    {
                        break;
                    }

                case LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionSender:
                case LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionReceiver:
                    {
                        break;
                    }

                default:
                    break;
            }
            return UpdateAvailableIcon;
        }
        #endregion

        #region Get Formatted version appeded with build number
        /// <summary>
        /// Packs a version into one decimal number as major, two-digit minor and three-digit build;
        /// for example 2, 5, 7 gives "2"+"05"+"007" = 205007, and the largest, 99.99.999, gives
        /// 9999999.
        /// </summary>
        private uint GetFormattedUInt_SWVersion(uint _nMajorVersion, uint _nMinorVersion, uint _nBuildNumber)
        {
            String strVersion = _nMajorVersion.ToString() + _nMinorVersion.ToString("D2") + _nBuildNumber.ToString("D3");
            return System.Convert.ToUInt32(strVersion);
        }
        #endregion

        #region To Get Software Update Status
        /*! Compare Version and Update receiver/sender device
         */
        private LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate GetUpdateStatus(uint _nCurVersion, uint _nMinVersion, LornedexHeader.ePP_PPCast_VersionUpdate _IsTxVersionUpdateNeeded)
        {
            // Compares a receiver's current and minimum versions, packed as by
            // GetFormattedUInt_SWVersion, with this sender's version from the local
            // build-information XML, then lets the receiver's own update flag raise the result.
            LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_NotConfigured;

            try
            {
                // Unsigned values cannot be negative, so this rejects 0 and anything above
                // 9999999, the largest packed version.
                if (_nCurVersion <= 0 || _nCurVersion > 9999999)
                {
                    result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionReceiver;
                    return result;
                }

                if (_nMinVersion <= 0 || _nMinVersion > 9999999)
                {
                    result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionReceiver;
                    return result;
                }
                uint nMajor = 0;
                uint nMinor = 0;
                uint nBuild = 0;
                uint nCurVersion = 0;

                // Reads Collaborate/MajorVersion, MinorVersion and BuildNumber from the build
                // file; a missing file or node throws and ends in the catch below.
                String strConfigFile = LornedexConstants.BaseDirectory + "Collaborate_Build_Information.xml";
                XmlDocument buildInfoDocument = new XmlDocument();
                // With no resolver set, loading the file does not fetch any external resources it
                // refers to.
                buildInfoDocument.XmlResolver = null;
                buildInfoDocument.Load(strConfigFile);

                XmlNode majorVersionNode = buildInfoDocument.SelectSingleNode("Collaborate/MajorVersion");
                XmlNode minorVersionNode = buildInfoDocument.SelectSingleNode("Collaborate/MinorVersion");
                XmlNode buildNumberNode = buildInfoDocument.SelectSingleNode("Collaborate/BuildNumber");
                // Major and minor must parse and be at most 99, build at most 999, so packing
                // cannot exceed seven digits; otherwise the sender's version is reported as
                // invalid.
                if (uint.TryParse(majorVersionNode.InnerText, out nMajor) == false || nMajor < 0 || nMajor > 99)
                {
                    result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionSender;
                    return result;
                }

                if (uint.TryParse(minorVersionNode.InnerText, out nMinor) == false || nMinor < 0 || nMinor > 99)
                {
                    result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionSender;
                    return result;
                }

                if (uint.TryParse(buildNumberNode.InnerText, out nBuild) == false || nBuild < 0 || nBuild > 999)
                {
                    result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionSender;
                    return result;
                }
                nCurVersion = GetFormattedUInt_SWVersion(nMajor, nMinor, nBuild);

                if (nCurVersion > 0)
                {
                    // Example with local version 205007: receiver current 205000 gives
                    // NotRequired; current 206000 with minimum 205000 gives Possible; current
                    // 206000 with minimum 206000 gives Required and returns at once.
                    if (_nCurVersion <= nCurVersion)
                    {
                        result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_NotRequired;
                    }
                    else if (_nCurVersion > nCurVersion && _nMinVersion <= nCurVersion)
                    {
                        result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_Possible;
                    }
                    else
                    {
                        result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_Required;
                        return result;
                    }
                }
                else
                {
                    Log.Fatal("Version number not updated");
                    result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionSender;
                    return result;
                }

                // The receiver's flag can raise NotRequired or Possible to Possible or Required;
                // other flag values keep the result from the comparison.
                switch (_IsTxVersionUpdateNeeded)
                {
                    case LornedexHeader.ePP_PPCast_VersionUpdate.kPP_PPCast_VersionUpdate_Possible:
                        {
                            result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_Possible;
                            break;
                        }
                    case LornedexHeader.ePP_PPCast_VersionUpdate.kPP_PPCast_VersionUpdate_Required:
                        {
                            result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_Required;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                return result;
            }
            catch (System.Exception ex)
            {
                // Any exception, including a missing build file or node, is reported as an invalid
                // sender version.
                Log.Fatal(ex.ToString());
                result = LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionSender;
                return result;
            }
        }
        #endregion

        #endregion
        #endregion


        #endregion
    }
}
