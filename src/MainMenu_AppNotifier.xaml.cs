/*
 * Turns native PPCast notifications into updates of the WPF main window. AppNotifier receives a
 * notification id and three generic arguments: a native pointer, an integer and a flag, whose
 * meaning changes from one id to the next. It queues all of its handling onto the window's
 * Dispatcher. There, each case decodes its arguments, often by marshalling a native struct. It
 * then updates shared window state such as session ids, host role, stream ids, and the receiver,
 * participant and window collections. Native blocks the case takes are released with
 * PPCast_FreeMemory or PPCast_DeviceInfoFree. Several cases signal reset events that other code
 * waits on, so each case updates its state first and signals last.
 */
using CShare.LanguageSupport;
using CShare.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using static CShare.LornedexHeader;
using static CShare.LornedexStructure;
using static CShare.Model.LornedexConstants;

namespace CShare
{
    /// <summary>
    /// Interaction logic for MainMenu.xaml
    /// </summary>
    public partial class MainMenu : Window, INotifyPropertyChanged
    {
        #region AppNotifier

        /// <summary>
        /// Handles one notification. Each case gives the arguments its own meaning. For
        /// sessionStatus, GenericIntValue is an ePP_PPCast_SessionStatus and GenericPtrInfo points
        /// to a struct. For the stream notifications, HostFlag is read as a StreamType and
        /// GenericIntValue is a stream id. For error, GenericIntValue is an ePP_PPCast_Error. The
        /// method itself only queues the work and returns at once. Any native block a case reads is
        /// freed inside the queued action, so it must stay valid until the dispatcher runs that
        /// action.
        /// </summary>
        private void AppNotifier(LornedexHeader.ePP_PPCast_NotifyAppId apID, IntPtr GenericPtrInfo, int GenericIntValue, int HostFlag)
        {
            // BeginInvoke is asynchronous, so the calling thread never waits for the UI work.
            // Notifications queued at the same Render priority run one at a time on the UI thread,
            // in the order they were queued. The lambda captures apID, the pointer and both
            // integers by value. Each case therefore sees the arguments exactly as they were
            // passed, even if later notifications arrive before it runs.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                // Every case runs inside this try. An exception thrown partway through a case
                // skips the remaining statements of that case and is only logged by the catch at
                // the end. The dispatcher keeps running, and later notifications are still
                // processed.
                try
                {
                    switch (apID)
                    {
                        #region  kPP_PPCast_Notify_bootStrapDone
                        // Starts configuring the network interfaces. The SessionCreated case below
                        // calls ConfigureNextNetworkIface again after storing each new
                        // configuration id. As a result, the interfaces are set up one after
                        // another, with each created session triggering the next.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_bootStrapDone:
                            {
                                Log.Info("kPP_PPCast_Notify_bootStrapDone Begins");
                                ConfigureNextNetworkIface();
                                Log.Info("kPP_PPCast_Notify_bootStrapDone Ends");
                                break;
                            }
                        #endregion

                        #region  kPP_PPCast_Notify_sessionStatus
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_sessionStatus:
                            {
                                Log.Info("kPP_PPCast_Notify_sessionStatus Begins..");
                                // Within sessionStatus, the integer argument selects the
                                // sub-status. The pointer argument is read differently by each
                                // sub-status: as a NetworkConfiguration, a
                                // ConnectionSuccesProperty, or a plain 32-bit session id.
                                switch ((ePP_PPCast_SessionStatus)GenericIntValue)
                                {
                                    #region kPP_PPCast_SessionStat_SessionCreated
                                    case ePP_PPCast_SessionStatus.kPP_PPCast_SessionStat_SessionCreated:
                                        {
                                            Log.Info("kPP_PPCast_SessionStat_SessionCreated Begins");
                                            // PtrToStructure copies the native
                                            // NetworkConfiguration into a managed struct. Its pcIP
                                            // field is still a pointer to a separate native ANSI
                                            // string, which is read next and freed afterwards.
                                            NetworkConfiguration netForOne = (NetworkConfiguration)Marshal.PtrToStructure(GenericPtrInfo, typeof(NetworkConfiguration));
                                            // The IP text is turned into a managed string here,
                                            // before pcIP is released below. Nothing after the
                                            // free reads the native string.
                                            string IpAddress = string.Copy(Marshal.PtrToStringAnsi(netForOne.pcIP));
                                            if (_NetworkConfigurationManagerObj.IPAndConfigIdMap.ContainsKey(IpAddress))
                                            {
                                                _NetworkConfigurationManagerObj.IPAndConfigIdMap[IpAddress] = netForOne.ConfigurationId;
                                            }
                                            // Scanning starts for the new configuration only while
                                            // no receiver connection exists. ConnectionSuccess
                                            // sets IsConnectionEstablished to true, so sessions
                                            // created after a connection do not start scans.
                                            if(!_NetworkConfigurationManagerObj.IsConnectionEstablished)
                                            {
                                                StartScan(netForOne.ConfigurationId);
                                            }
                                            // The nested IP string and the outer block are both
                                            // released here. netForOne is a managed copy that
                                            // holds only the pointer values, so nothing below
                                            // touches native memory from this notification.
                                            LornedexWrapperAPI.PPCast_FreeMemory(netForOne.pcIP);
                                            LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                            // The next interface is configured before
                                            // ResetEvent_NetworkConnected is signalled below. That
                                            // way the follow-up work is already queued when a
                                            // waiting thread is released.
                                            ConfigureNextNetworkIface();
                                            bool IsConnected = false;
                                            // Set is called until it reports true, and each
                                            // attempt is logged. A thread blocked on
                                            // ResetEvent_NetworkConnected is only released once the event
                                            // is actually signalled.
                                            while (!IsConnected)
                                            {
                                                IsConnected = ResetEvent_NetworkConnected.Set();
                                                Log.Info("Set - IsConnected status " + IsConnected);
                                            }
                                            Log.Info("kPP_PPCast_SessionStat_SessionCreated Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_SessionStat_SessionStarted
                                    // The start of a session needs no UI change; only the two log
                                    // lines run.
                                    case ePP_PPCast_SessionStatus.kPP_PPCast_SessionStat_SessionStarted:
                                        {
                                            Log.Info("kPP_PPCast_SessionStat_SessionStarted Begins");
                                            Log.Info("kPP_PPCast_SessionStat_SessionStarted Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_SessionStat_ConnectionSuccess
                                    // Handles a successful connection to a receiver. The pointer
                                    // is a ConnectionSuccesProperty. Its three string fields are
                                    // separate native blocks, and all of them are copied into
                                    // managed strings before being freed further down.
                                    case ePP_PPCast_SessionStatus.kPP_PPCast_SessionStat_ConnectionSuccess:
                                        {
                                            Log.Info("kPP_PPCast_SessionStat_ConnectionSuccess Begins");
                                            // Hides the loading overlay that the connect attempt
                                            // showed, before any of the connection data is read.
                                            GRD_Loading.Visibility = Visibility.Collapsed;
                                            ConnectionSuccesProperty connectionSuccessObj = (ConnectionSuccesProperty)Marshal.PtrToStructure(GenericPtrInfo, typeof(ConnectionSuccesProperty));
                                            Log.Info("Session Created on session id=" + connectionSuccessObj.nSessionId);
                                            // The stored SessionId is what the SessionClosed case
                                            // compares against. Only a close notification carrying
                                            // this id tears down the connection.
                                            // ConnectedNetworkConfigId records which interface
                                            // configuration the connection uses.
                                            _NetworkConfigurationManagerObj.SessionId = connectionSuccessObj.nSessionId;
                                            _NetworkConfigurationManagerObj.ConnectedNetworkConfigId = connectionSuccessObj.nNwConfigId;
                                            // Setting this flag stops the SessionCreated case from
                                            // starting new scans while this connection lasts.
                                            _NetworkConfigurationManagerObj.IsConnectionEstablished = true;
                                            string RxName = string.Copy(Marshal.PtrToStringAnsi(connectionSuccessObj.RxName));
                                            Log.Info("Connected Rx Name=" + RxName);
                                            SaveStaticIPAddress(RxName);

                                            UC_TitleBar.LBL_RxConnectedInfo.Text = RxName;
                                            // The first character of the receiver name goes into a
                                            // separate title bar label. For example, a receiver
                                            // named "Room" shows "R".
                                            UC_TitleBar.LBL_RxConnectedInfoFirstChar.Text = UC_TitleBar.LBL_RxConnectedInfo.Text.Substring(0, 1);
                                            // Both addresses are copied into managed strings now,
                                            // because RxIpAddress and PcIp are freed a few lines
                                            // below.
                                            _NetworkConfigurationManagerObj.ConnectedRXIPAddress = string.Copy(Marshal.PtrToStringAnsi(connectionSuccessObj.RxIpAddress));
                                            _NetworkConfigurationManagerObj.ConnectedSelfIPAddress = string.Copy(Marshal.PtrToStringAnsi(connectionSuccessObj.PcIp));
                                            // The three nested strings are released first, then
                                            // the outer struct block. The managed copies made
                                            // above are all that is used after this point.
                                            LornedexWrapperAPI.PPCast_FreeMemory(connectionSuccessObj.RxIpAddress);
                                            LornedexWrapperAPI.PPCast_FreeMemory(connectionSuccessObj.RxName);
                                            LornedexWrapperAPI.PPCast_FreeMemory(connectionSuccessObj.PcIp);
                                            LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                            // A HostFlag of exactly 1 creates a party. Any other
                                            // value, such as 0, pauses scanning instead, which
                                            // flipPartyCreated also does once a party exists.
                                            if (HostFlag == 1)
                                            {
                                                CreateParty();
                                            }
                                            else
                                            {
                                                PauseScanning();
                                            }
                                            Log.Info("kPP_PPCast_SessionStat_ConnectionSuccess Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_SessionStat_SessionClosed
                                    // The pointer here refers to a 32-bit session id rather than a
                                    // struct. ReadInt32 reads it as signed, and the cast keeps the
                                    // same bits as unsigned. For example, the bit pattern FFFFFFFF
                                    // reads as -1 and becomes 4294967295.
                                    case ePP_PPCast_SessionStatus.kPP_PPCast_SessionStat_SessionClosed:
                                        {
                                            Log.Info("kPP_PPCast_SessionStat_SessionClosed Begins");
                                            UInt32 SessionCloseId = (UInt32)Marshal.ReadInt32(GenericPtrInfo);
                                            Log.Info("Session Closed on session id=" + SessionCloseId);
                                            // Only the close of the session recorded by
                                            // ConnectionSuccess tears down the connection. A close
                                            // for any other session id just frees the pointer and
                                            // logs.
                                            if (_NetworkConfigurationManagerObj.SessionId == SessionCloseId)
                                            {
                                                Log.Info("Both Session id matched procedd remove network");
                                                bool IsSessionDestroyed = false;
                                                // Signals ResetEvent_Configured_NwConf_Disconnected,
                                                // retrying until Set reports success, so whoever
                                                // waits for the configured network session to go
                                                // away can continue.
                                                while (!IsSessionDestroyed)
                                                {
                                                    IsSessionDestroyed = ResetEvent_Configured_NwConf_Disconnected.Set();
                                                    Log.Info("Set - IsSessionDestroyed status" + IsSessionDestroyed);
                                                }
                                                // LogoutFlag is set before OpenApplication runs. The
                                                // StreamInvalidOperation case checks this flag and
                                                // shows no error window while it is true.
                                                LogoutFlag = true;
                                                ResumeScanning();
                                                OpenApplication();
                                            }
                                            // The pointer is freed whether or not the session ids
                                            // matched.
                                            LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                            Log.Info("kPP_PPCast_SessionStat_SessionClosed Ends");
                                            break;
                                        }
                                    #endregion

                                    // Sub-statuses with no case of their own are only logged, and
                                    // their pointer argument is left untouched.
                                    default:
                                        {
                                            Log.Info("unattended session status info received\n");
                                            break;
                                        }
                                }
                                Log.Info("kPP_PPCast_Notify_sessionStatus Ends..");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_streamAdded
                        // Here HostFlag acts as a plain flag. Only a nonzero value asks
                        // PPCast_PlayStream to play stream GenericIntValue. A return of 0 counts
                        // as success; any other value is logged as fatal. With HostFlag 0, nothing
                        // but the log lines runs.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_streamAdded:
                            {
                                Log.Info("kPP_PPCast_Notify_streamAdded Begins");
                                if (HostFlag != 0)
                                {
                                    if (LornedexWrapperAPI.PPCast_PlayStream(GenericIntValue) != 0)
                                    {
                                        Log.Fatal("Stream Add Failed");
                                    }
                                    else
                                    {
                                        // A successful play clears the toolbar border. The
                                        // canApplicationBeGrabbed case sets the same border to red
                                        // or transparent.
                                        SetToolbarBorderColor(Brushes.Transparent);
                                    }
                                }
                                Log.Info("kPP_PPCast_Notify_streamAdded Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_streamPlaying
                        // A stream started playing. HostFlag is now read as a StreamType, and
                        // GenericIntValue is the stream id. Every branch hides the loading overlay
                        // first.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_streamPlaying:
                            {
                                Log.Info("kPP_PPCast_Notify_streamPlaying Begins...");
                                GRD_Loading.Visibility = Visibility.Collapsed;
                                switch ((StreamType)HostFlag)
                                {
                                    #region MediaFile
                                    case StreamType.MediaFile:
                                        {
                                            // The media file's stream id is kept in
                                            // SharedMediaFileId, and preview capture is switched
                                            // on with 1. The MediaFile branch of streamStopped
                                            // resets the id to 0 and switches capture off with 0,
                                            // but only when the toolbar page is not Default.
                                            SharedMediaFileId = GenericIntValue;
                                            LornedexWrapperAPI.PPCast_SetPreviewCapture(1);
                                            SetSharedItemStatus(SharedMediaFileId, StreamStatusEnum.Playing, PauseSharedImage);
                                            Log.Info("SharedMediaFileId " + SharedMediaFileId);
                                            break;
                                        }
                                    #endregion

                                    #region FullStream
                                    case StreamType.FullStream:
                                        {
                                            // MediaFileType decides which id field this stream
                                            // fills. For a content file, the pointer argument
                                            // carries a window handle value rather than a block of
                                            // memory, so it is stored as a number and never passed
                                            // to PPCast_FreeMemory.
                                            if (MediaFileType == SelectedMediaFileType.ContentFile)
                                            {
                                                SharedContentFileId = GenericIntValue;
                                                SharedContentWindowHandle = (uint)GenericPtrInfo;
                                                SetSharedItemStatus(SharedContentFileId, StreamStatusEnum.Playing, PauseSharedImage);
                                            }
                                            else
                                            {
                                                FullStreamId = GenericIntValue;
                                                SetSharedItemStatus(FullStreamId, StreamStatusEnum.Playing, PauseSharedImage);
                                            }
                                            break;
                                        }
                                    #endregion

                                    #region Application
                                    // Application streams keep no id field. The item is looked up
                                    // and marked Playing directly by its stream id.
                                    case StreamType.AppStream:
                                        {
                                            SetSharedItemStatus(GenericIntValue, StreamStatusEnum.Playing, PauseSharedImage);
                                            break;
                                        }
                                    #endregion

                                    #region StreamType.IncomingStream
                                    // In these two fields, -1 means "none". This incoming stream
                                    // becomes the playing one, and nothing remains queued. The
                                    // streamStopped IncomingStream case reads both fields to
                                    // decide whether a queued stream should start next.
                                    case StreamType.IncomingStream:
                                        {
                                            Log.Info("Incoming Playing Streamid ==>" + GenericIntValue);
                                            IncomingPlayingStreamId = GenericIntValue;
                                            IncomingToPlayStreamId = -1;
                                            Log.Info("App_notify IncomingPlayingStreamId=" + IncomingPlayingStreamId);
                                            Log.Info("App_notify IncomingToPlayStreamId=" + IncomingToPlayStreamId);
                                            ResetAirPlayStreamResources();
                                            // Re-enables the full-screen toolbar's view-mode and
                                            // pause/play grids. An opacity of 1.0 draws them fully
                                            // visible again.
                                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_ViewPageModes.IsEnabled = true;
                                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_ViewPageModes.Opacity = 1.0;

                                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_IncomingStreamPauseOrPlay.IsEnabled = true;
                                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_IncomingStreamPauseOrPlay.Opacity = 1.0;

                                            // Shows the streaming window and the sender details.
                                            // SetRenderedIncomingStreamStatus then receives the id
                                            // of the stream that is now playing.
                                            GRD_StreamingWindow.Visibility = Visibility.Visible;
                                            ViewPageProfileDetailsVisibility = Visibility.Visible;
                                            SetRenderedIncomingStreamStatus(GenericIntValue);
                                            break;
                                        }
                                    #endregion

                                    default:
                                        break;
                                }
                                Log.Info("kPP_PPCast_Notify_streamPlaying Ends...");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_streamPaused
                        // A stream was paused. This clears the full-screen "please wait" text.
                        // HostFlag types with no case here, including IncomingStream, only get the
                        // log lines.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_streamPaused:
                            {
                                Log.Info("kPP_PPCast_Notify_streamPaused Begins...");
                                GRD_Loading.Visibility = Visibility.Collapsed;
                                FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Text = "";
                                FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Visibility = Visibility.Collapsed;
                                switch ((StreamType)HostFlag)
                                {
                                    #region StreamType.MediaFile
                                    case StreamType.MediaFile:
                                        {
                                            SharedMediaFileId = GenericIntValue;
                                            SetSharedItemStatus(SharedMediaFileId, StreamStatusEnum.Paused, ResumeSharedImage);
                                            break;
                                        }
                                    #endregion

                                    #region StreamType.FullStream
                                    case StreamType.FullStream:
                                        {
                                            // Unlike the playing case, which looks at
                                            // MediaFileType, this pause is routed by whether a
                                            // content file id is set. For example, with
                                            // SharedContentFileId 5 the content item is marked
                                            // Paused. With 0, FullStreamId takes the id and that
                                            // item is marked Paused.
                                            if (SharedContentFileId > 0)
                                            {
                                                SharedContentFileId = GenericIntValue;
                                                SetSharedItemStatus(SharedContentFileId, StreamStatusEnum.Paused, ResumeSharedImage);
                                            }
                                            else
                                            {
                                                FullStreamId = GenericIntValue;
                                                SetSharedItemStatus(FullStreamId, StreamStatusEnum.Paused, ResumeSharedImage);

                                            }
                                            break;
                                        }
                                    #endregion

                                    #region Application
                                    case StreamType.AppStream:
                                        {
                                            SetSharedItemStatus(GenericIntValue, StreamStatusEnum.Paused, ResumeSharedImage);
                                            break;
                                        }
                                    #endregion
                                }
                                Log.Info("kPP_PPCast_Notify_streamPaused Ends...");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_streamStopped
                        // A stream stopped. While Deinit is true, the loading overlay is left as
                        // it is. The two log lines record the stream type, the id, and both
                        // incoming-stream fields before they change.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_streamStopped:
                            {
                                Log.Info("kPP_PPCast_Notify_streamStopped Begins");
                                if (!Deinit)
                                {
                                    GRD_Loading.Visibility = Visibility.Collapsed;
                                }
                                Log.Info("kPP_PPCast_Notify_stream type=" + (StreamType)HostFlag + " Stream Id=" + GenericIntValue);
                                Log.Info("To Play Stream Id " + IncomingToPlayStreamId + "Incoming playing Stream Id=" + IncomingPlayingStreamId);
                                switch ((StreamType)HostFlag)
                                {
                                    #region StreamType.MediaFile
                                    // Shows the full-screen pause/play grid again and clears the
                                    // media file id to 0. Preview capture, switched on by the
                                    // playing case, is switched off unless the toolbar page is
                                    // Default.
                                    case StreamType.MediaFile:
                                        {
                                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_PauseOrPlay.Visibility = Visibility.Visible;
                                            SharedMediaFileId = 0;
                                            ResetSharedStreamUI();
                                            if (ToolbarPage != LornedexConstants.Page.Default)
                                            {
                                                LornedexWrapperAPI.PPCast_SetPreviewCapture(0);
                                            }
                                            // A pending auto-play request starts the next share
                                            // right after this stream ends. It uses the stored
                                            // desktop-sharing flag and window handle. The request
                                            // is then cleared, so it runs only once. The
                                            // FullStream and AppStream branches do the same.
                                            if (StreamAutoPlayProcessorObj != null)
                                            {
                                                ShareStream(MediaFilePath, StreamAutoPlayProcessorObj.IsDesktopSharing, StreamAutoPlayProcessorObj.WindowHandle_To_Play, 0, 30);
                                                StreamAutoPlayProcessorObj = null;
                                            }
                                            break;
                                        }
                                    #endregion

                                    #region StreamType.FullStream
                                    // All three full-stream fields go back to 0, which the paused
                                    // case reads as "no content file". The desktop item is added
                                    // back before the shared-stream UI is reset.
                                    case StreamType.FullStream:
                                        {
                                            SharedContentFileId = 0;
                                            SharedContentWindowHandle = 0;
                                            FullStreamId = 0;
                                            AddDesktopItem(BeforeSharingStream_Border);
                                            ResetSharedStreamUI();
                                            if (StreamAutoPlayProcessorObj != null)
                                            {
                                                ShareStream(MediaFilePath, StreamAutoPlayProcessorObj.IsDesktopSharing, StreamAutoPlayProcessorObj.WindowHandle_To_Play, 0, 30);
                                                StreamAutoPlayProcessorObj = null;
                                            }
                                            break;
                                        }
                                    #endregion

                                    #region StreamType.Application
                                    case StreamType.AppStream:
                                        {
                                            ResetSharedStreamUI();
                                            if (StreamAutoPlayProcessorObj != null)
                                            {
                                                ShareStream(MediaFilePath, StreamAutoPlayProcessorObj.IsDesktopSharing, StreamAutoPlayProcessorObj.WindowHandle_To_Play, 0, 30);
                                                StreamAutoPlayProcessorObj = null;
                                            }
                                            break;
                                        }
                                    #endregion

                                    #region StreamType.IncomingStream
                                    // Handles an incoming stream stopping. A queued id equal to
                                    // the stopped id is dropped first. For example, with 7 playing
                                    // and 9 queued, stopping 7 hides the window. If
                                    // PPCast_PlayStream(9) returns 0, the playing id becomes -1
                                    // until streamPlaying reports 9. If nothing was queued, the
                                    // playing id becomes -1 and key events are enabled again.
                                    case StreamType.IncomingStream:
                                        {
                                            Log.Info("Incoming Stream Stopped core=" + GenericIntValue);
                                            if (IncomingToPlayStreamId == GenericIntValue)
                                            {
                                                IncomingToPlayStreamId = -1;
                                            }
                                            if (IncomingPlayingStreamId == GenericIntValue)
                                            {
                                                GRD_StreamingWindow.Visibility = Visibility.Collapsed;
                                                if (IncomingToPlayStreamId > -1)
                                                {
                                                    Log.Info("Incoming Next Stream to play=" + IncomingToPlayStreamId);
                                                    // The queued stream starts only if IsValidStreamId
                                                    // accepts it and the other stream id tested here is
                                                    // -1. Otherwise, nothing is played, and the playing
                                                    // id keeps the value of the stream that just
                                                    // stopped.
                                                    if (AirPlayStreamId == -1 && IsValidStreamId(IncomingToPlayStreamId))
                                                    {
                                                        if (LornedexWrapperAPI.PPCast_PlayStream(IncomingToPlayStreamId) == 0)
                                                        {
                                                            // The playing id becomes -1 until the streamPlaying
                                                            // notification for the queued stream sets it again.
                                                            // Key events stay disabled during that gap. The wait
                                                            // overlay appears only on the Default page.
                                                            IncomingPlayingStreamId = -1;
                                                            if (ToolbarPage == LornedexConstants.Page.Default)
                                                            {
                                                                lblLoadingText.Text = CollaborateShare.Please_Wait;
                                                                GRD_Loading.Visibility = Visibility.Visible;
                                                            }
                                                            DisableIncomingStreamKeyevents();
                                                        }
                                                        else
                                                        {
                                                            Log.Fatal("PPCast_PlayStream Failed");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    IncomingPlayingStreamId = -1;
                                                    EnableIncomingStreamKeyevents();
                                                }
                                                // The view page elements come back only when the
                                                // streams grid is shown and the incoming-streams
                                                // grid is collapsed.
                                                if (GRD_Streams.Visibility == Visibility.Visible && GRD_IncomeStreams.Visibility == Visibility.Collapsed)
                                                {
                                                    SetViewPageUIElementsVisibilityStatus(Visibility.Visible);
                                                }
                                                ViewPageProfileDetailsVisibility = Visibility.Collapsed;
                                                // The query is lazy and is never null. Count() and
                                                // First() each evaluate it again. Only the first
                                                // item whose StreamID equals the stopped id has its
                                                // highlight cleared.
                                                var IncomingItem = from x in _IncomeStreamItems where x.StreamID.Equals(GenericIntValue) select x;
                                                if (IncomingItem != null && IncomingItem.Count() > 0)
                                                {
                                                    IncomingItem.First().StatusHighlight = new SolidColorBrush(Colors.Transparent);
                                                }
                                                // Passes the Playing status, the same one that
                                                // remoteStreamPlaySuccess passes. The spotlight
                                                // button on the view page is then disabled.
                                                UpdateIncomingStreamPlayPauseStatus(ePP_PPCast_StreamStatus.kPP_PPCast_StreamStatus_Playing);
                                                EnableViewPageSpotLightButton(false);
                                            }
                                            // These steps run for every incoming stop, including
                                            // one that is not the playing stream. The sender info
                                            // window is hidden, reopened only under the extra
                                            // stream id condition, and the window state goes back
                                            // to normal screen.
                                            HideIncomingPlayingSenderInfoWindow();
                                            if (AirPlayStreamId > -1 && IncomingPlayingSenderInfoObj != null && !IncomingPlayingSenderInfoObj.IsVisible)
                                            {
                                                IncomingPlayingSenderInfoObj.Show();
                                            }
                                            ResetAppWindowState_ViewPageNormalScreen();
                                            break;
                                        }
                                        #endregion
                                }
                                Log.Info("kPP_PPCast_Notify_streamStopped Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_flipPartyCreated
                        // This client now hosts the party, so scanning is paused. isHost is read
                        // by the participant list handling further down.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_flipPartyCreated:
                            {
                                Log.Info("kPP_PPCast_Notify_flipPartyCreated Begins");
                                isHost = true;
                                PauseScanning();
                                Log.Info("kPP_PPCast_Notify_flipPartyCreated Ends");

                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_flipPartyDestroyed
                        // The host role is dropped, and the loading overlay is shown with the
                        // please-wait text. The overlay stays until a later case collapses it.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_flipPartyDestroyed:
                            {
                                Log.Info("kPP_PPCast_Notify_flipPartyDestroyed Begins");
                                isHost = false;
                                GRD_Loading.Visibility = Visibility.Visible;
                                lblLoadingText.Text = CollaborateShare.Please_Wait;
                                Log.Info("kPP_PPCast_Notify_flipPartyDestroyed Ends");

                                break;
                            }
                        #endregion

                        #region kpp_PPCast_Notify_FlipPartyDestroyFail
                        // The party could not be destroyed, so the host state is restored: host
                        // flag, host controls, logout button, and IsPartyDestroying. Afterwards
                        // the full-screen window is reopened where a stream is still active. On
                        // the Default page that means an incoming stream is playing. On the Share
                        // page, it means the first shared item is Playing or Paused.
                        case ePP_PPCast_NotifyAppId.kpp_PPCast_Notify_FlipPartyDestroyFail:
                            {
                                Log.Info("kpp_PPCast_Notify_FlipPartyDestroyFail Begins");
                                GRD_Loading.Visibility = Visibility.Collapsed;
                                isHost = true;
                                SpanelHostControlsVisibility = Visibility.Visible;
                                UC_TitleBar.CMD_Logout.IsEnabled = true;
                                IsPartyDestroying = false;
                                ShowErrorMessageWindow(CollaborateShare.Unable_to_destroy_session, String.Empty);
                                if (ToolbarPage == LornedexConstants.Page.Default)
                                {
                                    if (IncomingPlayingStreamId > -1)
                                    {
                                        ShowFullscreenWindow();
                                        ShowStreamingWindow();
                                    }
                                }
                                else if (ToolbarPage == LornedexConstants.Page.Share)
                                {
                                    if (SharedWindowItemCollection[0].StreamStatus == StreamStatusEnum.Playing || SharedWindowItemCollection[0].StreamStatus == StreamStatusEnum.Paused)
                                    {
                                        ShowFullscreenWindow();
                                    }
                                }
                                Log.Info("kpp_PPCast_Notify_FlipPartyDestroyFail Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_disconnectionSuccess
                        // While Deinit is true, FinalCleanUp runs and the return leaves the queued
                        // action, skipping the closing log line. Otherwise, the in-progress flag
                        // is cleared so that DisconnectDevice may be called again, and scanning
                        // resumes.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_disconnectionSuccess:
                            {
                                Log.Info("kPP_PPCast_Notify_disconnectionSuccess Begins");
                                if (Deinit)
                                {
                                    FinalCleanUp();
                                    return;
                                }
                                else
                                {
                                    IsDisconnectionInProcess = false;
                                    ResumeScanning();
                                }
                                Log.Info("kPP_PPCast_Notify_disconnectionSuccess Ends");

                                break;
                            }
                        #endregion

                        #region  kPP_PPCast_Notify_flipRequestPINAuthentication
                        // The receiver asks for a PIN. The popup is anchored to RxIdentifyButton,
                        // so nothing opens when that button is null. DialogState chooses between
                        // the PIN popup and the PIN field inside the connect-via-IP popup.
                        // GenericIntValue is taken as the network configuration id.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_flipRequestPINAuthentication:
                            {
                                Log.Info("kPP_PPCast_Notify_flipRequestPINAuthentication Begins");
                                if (RxIdentifyButton != null)
                                {
                                    if (DialogState == PopDialog.PinEntry)
                                    {
                                        Popup_PIN.PlacementTarget = RxIdentifyButton;
                                        Popup_PIN.IsOpen = true;
                                    }
                                    else if (DialogState == PopDialog.IpEntry)
                                    {
                                        Popup_ConnectViaIP.PlacementTarget = RxIdentifyButton;
                                        Popup_ConnectViaIP.IsOpen = true;
                                        // Switches the connect-via-IP popup from IP entry to PIN
                                        // entry. The IP submit button is hidden, the PIN grid and
                                        // its submit button are shown, and focus moves to the PIN
                                        // box.
                                        CMD_IP_Submit_ConnectViaIp.Visibility = Visibility.Collapsed;
                                        Show_GRD_Pin_ConnectViaIp();
                                        CMD_PIN_Submit_ConnectViaIp.Visibility = Visibility.Visible;
                                        TXT_PIN_ConnectViaIp.IsEnabled = true;
                                        TXT_PIN_ConnectViaIp.Focus();
                                    }
                                }
                                // The DeviceInfo copy is read only so that its nested FriendlyName
                                // block can be freed. The outer block is freed after it.
                                DeviceInfo info = (DeviceInfo)Marshal.PtrToStructure(GenericPtrInfo, typeof(DeviceInfo));
                                _NetworkConfigurationManagerObj.ConnectedNetworkConfigId = (UInt32)GenericIntValue;
                                LornedexWrapperAPI.PPCast_FreeMemory(info.FriendlyName);
                                LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                Log.Info("kPP_PPCast_Notify_flipRequestPINAuthentication Ends");

                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_authentificationFail
                        // Authentication failed. The popup that was in use is reopened with its
                        // PIN field reset, the loading overlay is hidden, and the
                        // Type_Code_Correctly message fades in. When DialogState is neither PIN
                        // nor IP entry, only the log lines run.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_authentificationFail:
                            {
                                Log.Info("kPP_PPCast_Notify_authentificationFail Begins");
                                if (DialogState == PopDialog.PinEntry)
                                {
                                    IsPinPopupPerforming = false;
                                    ResetPinPopup();
                                    Popup_PIN.IsOpen = true;
                                    GRD_Loading.Visibility = Visibility.Collapsed;
                                    FadeInputErrorDialog(CollaborateShare.Type_Code_Correctly, ref LBL_PinPopup_ErrorText);
                                }
                                else if (DialogState == PopDialog.IpEntry)
                                {
                                    // IsLookingForConnection goes back to true, and the popup's
                                    // performing flag is cleared, so the user can submit another
                                    // PIN on the same IP connection.
                                    IsLookingForConnection = true;
                                    IsConnectViaIpPopupPerforming = false;
                                    Popup_ConnectViaIP.IsOpen = true;
                                    ResetConnectViaIP_PinField();
                                    GRD_Loading.Visibility = Visibility.Collapsed;
                                    FadeInputErrorDialog(CollaborateShare.Type_Code_Correctly, ref LBL_ConnectViaIp_PIN_ErrorText);
                                }
                                Log.Info("kPP_PPCast_Notify_authentificationFail Ends");

                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_flipHostRelinquishRoleSuccess
                        // Giving up the host role succeeded. The participant title and content are
                        // rebuilt under ParticipantListLock, the same lock the updatedReceiverInfo
                        // case holds while it changes ParticipantCollection.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_flipHostRelinquishRoleSuccess:
                            {
                                Log.Info("kPP_PPCast_Notify_flipHostRelinquishRoleSuccess Begins");
                                GRD_Loading.Visibility = Visibility.Collapsed;
                                isHost = false;
                                lock (ParticipantListLock)
                                {
                                    HostAndNonHostUIAttendeesListTitleProcessor(isHost);
                                    HostAndNonHostUIAttendeesListContentProcessor();
                                }
                                // The participant selected for a host change loses its highlight
                                // and its make-host control. The reference is cleared whether or
                                // not one was set.
                                if (LastItemSelectedParticipantList != null)
                                {
                                    LastItemSelectedParticipantList.SelectedItemParticipantList = Brushes.Transparent;
                                    LastItemSelectedParticipantList.MakeHostVisibility = Visibility.Collapsed;
                                }
                                LastItemSelectedParticipantList = null;
                                SpanelHostControlsVisibility = Visibility.Collapsed;
                                UC_TitleBar.CMD_Logout.IsEnabled = true;
                                // LogoutAction is tested here and then
                                // reset to LOGOUT_NOT_CONFIGURED further down, so a single
                                // relinquish acts on at most one pending logout.
                                if (LogoutAction == PerformLogout.LOGOUT_AND_DISCONNECT)
                                {
                                    LogoutFlag = true;
                                    if (!IsDisconnectionInProcess)
                                    {
                                        DisconnectDevice();
                                    }
                                }
                                LogoutAction = PerformLogout.LOGOUT_NOT_CONFIGURED;
                                // Restores the participant count badge that flipHostChanged
                                // coloured. The End button and the host-only toolbar controls on
                                // the full-screen and share pages are hidden.
                                ResetAttendeesCountBackground();
                                UC_TitleBar.CMD_End.Visibility = Visibility.Collapsed;
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.SetViewPageToolbarControlsVisibility(Visibility.Collapsed);
                                ManipulateSharePageToolbarControls();
                                Log.Info("kPP_PPCast_Notify_flipHostRelinquishRoleSuccess Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_error
                        // The integer argument is read as ePP_PPCast_Error. The pointer argument's
                        // meaning depends on that error: a 32-bit code, a struct, or a block that
                        // is only freed.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_error:
                            {
                                Log.Info("kPP_PPCast_Notify_error begins..");
                                ePP_PPCast_Error CurrentError = (LornedexHeader.ePP_PPCast_Error)GenericIntValue;
                                switch (CurrentError)
                                {
                                    #region kPP_PPCast_Error_DeviceDiscovery
                                    // Device discovery errors and received teardowns need no UI
                                    // change here; only the log lines run.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_DeviceDiscovery:
                                        {
                                            Log.Info("kPP_PPCast_Error_DeviceDiscovery Begins");
                                            Log.Info("kPP_PPCast_Error_DeviceDiscovery Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_ReceivedTeardown
                                    case ePP_PPCast_Error.kPP_PPCast_Error_ReceivedTeardown:
                                        {
                                            Log.Info("kPP_PPCast_Error_ReceivedTeardown Begins");
                                            Log.Info("kPP_PPCast_Error_ReceivedTeardown Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_Connection
                                    // Handles a failed manual connection attempt. The request in
                                    // progress is marked failed, and the first untried request
                                    // with a configured NwConfigId is submitted. The return then
                                    // keeps the array for the next result. For example, with A in
                                    // progress, B untried and C not configured, A fails and B is
                                    // submitted. If B also fails, C is skipped and nothing untried
                                    // remains.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_Connection:
                                        {
                                            Log.Info("kPP_PPCast_Error_Connection Begins");
                                            var neverTriedConnectionSuccess = true;
                                            if (Array_RxConnectionRequest != null)
                                            {
                                                foreach (var rxRequest in Array_RxConnectionRequest)
                                                {
                                                    if (rxRequest.IsRequestInProgress && !rxRequest.IsConnectionFailed)
                                                    {
                                                        rxRequest.IsRequestInProgress = false;
                                                        rxRequest.IsConnectionFailed = true;
                                                    }
                                                }
                                                // The query is lazy, so it is never null and is
                                                // evaluated again by Count() and FirstOrDefault().
                                                // Requests whose NwConfigId is NOT_CONFIGURED are
                                                // never retried.
                                                var untriedRequests = from x in Array_RxConnectionRequest where !x.IsConnectionFailed && !x.IsRequestInProgress && x.NwConfigId != LornedexConstants.NOT_CONFIGURED select x;
                                                if (untriedRequests != null)
                                                {
                                                    if (untriedRequests.Count() > 0)
                                                    {
                                                        var nextRequest = untriedRequests.FirstOrDefault();
                                                        nextRequest.IsRequestInProgress = true;
                                                        PromptDialogSubmit(PopDialog.IpEntry, nextRequest.IpAddressToConnect, 1, nextRequest.NwConfigId);
                                                        return;
                                                    }
                                                    else
                                                    {
                                                        // With nothing left to try, the first failed STATIC
                                                        // request gets the forget-network popup for its IP.
                                                        // neverTriedConnectionSuccess then becomes false, so
                                                        // the generic connection error is not shown as well.
                                                        var failedConnection = from x in Array_RxConnectionRequest where x.IsConnectionFailed && !x.IsRequestInProgress && x.eReceiverType == ReceiverType.STATIC select x;
                                                        if (failedConnection != null)
                                                        {
                                                            if (failedConnection.Count() > 0)
                                                            {
                                                                neverTriedConnectionSuccess = false;
                                                                GRD_Loading.Visibility = Visibility.Collapsed;
                                                                String IP_Address_Connect = failedConnection.FirstOrDefault().IpAddressToConnect;
                                                                ShowErrorPopup(CollaborateShare.Unable_To_Connect, CollaborateShare.Do_You_Want_Forget_network, true, IP_Address_Connect);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Reached when no request is resubmitted: the request
                                            // array is cleared, the prompt dialog closed, the
                                            // grids collapsed, and the selected-item container
                                            // shown again.
                                            CleanRxConnectionRequestInstance(ref Array_RxConnectionRequest);
                                            ClosePromptDialog(PopDialog.None);
                                            GRD_Loading.Visibility = Visibility.Collapsed;
                                            if (neverTriedConnectionSuccess)
                                            {
                                                ShowErrorMessageWindow(CollaborateShare.Unable_To_Establish_Connection, string.Empty);
                                            }
                                            CollapseAllGrid();
                                            GRD_SelectedItemContainer.Visibility = Visibility.Visible;
                                            Log.Info("kPP_PPCast_Error_Connection Ends");
                                            break;
                                        }
                                    #endregion


                                    #region kPP_PPCast_Error_Disconnection
                                    // Same shutdown path as disconnectionSuccess while Deinit is
                                    // true. Otherwise the disconnect is treated as a logout. The
                                    // in-progress flag is cleared, scanning resumes, and
                                    // OpenApplication runs with LogoutFlag already set.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_Disconnection:
                                        {
                                            Log.Info("kPP_PPCast_Error_Disconnection Begins");
                                            if (Deinit)
                                            {
                                                FinalCleanUp();
                                                return;
                                            }
                                            else
                                            {
                                                GRD_Loading.Visibility = Visibility.Collapsed;
                                                LogoutFlag = true;
                                                IsDisconnectionInProcess = false;
                                                ResumeScanning();
                                                OpenApplication();

                                            }
                                            Log.Info("kPP_PPCast_Error_Disconnection Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_StreamInvalidOperation
                                    // OpenApplication runs first. No error window is shown while
                                    // LogoutFlag is true. In that case the pointer's 32-bit code
                                    // is not read, but the pointer is still freed below.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_StreamInvalidOperation:
                                        {
                                            Log.Info("kPP_PPCast_Error_StreamInvalidOperation Begins");
                                            OpenApplication();

                                            if (!LogoutFlag)
                                            {
                                                UInt32 ErrorCode = (UInt32)Marshal.ReadInt32(GenericPtrInfo);
                                                var Line1 = string.Empty;
                                                var Line2 = string.Empty;
                                                // The pointer holds a 32-bit error code, compared
                                                // against the MaxStreamsLimitReached value of the
                                                // same enum. That limit brings this window forward
                                                // with its own two lines. Any other code drops the
                                                // pending auto-play request and the selected media
                                                // before the generic failure text is shown.
                                                if(ErrorCode == (UInt32)ePP_PPCast_Error.kPP_PPCast_Error_MaxStreamsLimitReached)
                                                {
                                                    Line1 = CShare.LanguageSupport.CollaborateShare.Maximum_Stream_Reached_Line1;
                                                    Line2 = CShare.LanguageSupport.CollaborateShare.Maximum_Stream_Reached_Line2;
                                                    Activate();
                                                }                                                
                                                else
                                                {
                                                    StreamAutoPlayProcessorObj = null;
                                                    MediaFilePath = null;
                                                    MediaFileType = SelectedMediaFileType.None;
                                                    Line1 = CShare.LanguageSupport.CollaborateShare.Operation_Failed;
                                                    Line2 = CShare.LanguageSupport.CollaborateShare.Stream_Invalid_Operation;
                                                }
                                                ShowErrorMessageWindow(Line1, Line2);
                                                EnableIncomingStreamKeyevents();
                                            }
                                            LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                            // StreamMoved is set by the streamMoved notification.
                                            // It is used once here to re-enable the display icons
                                            // and then cleared, whether or not it was set.
                                            if (StreamMoved)
                                            {
                                                EnableDisableDisplayIcons(true);
                                            }
                                            StreamMoved = false;
                                            GRD_Loading.Visibility = Visibility.Collapsed;
                                            Log.Info("kPP_PPCast_Error_StreamInvalidOperation Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_FlipCreatePartyFailed
                                    // A failed party creation drops the device connection unless a
                                    // disconnection is already in progress, then shows an error
                                    // and hides the loading overlay.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_FlipCreatePartyFailed:
                                        {
                                            Log.Info("kPP_PPCast_Error_FlipCreatePartyFailed Begins");
                                            if (!IsDisconnectionInProcess)
                                            {
                                                DisconnectDevice();
                                            }
                                            ShowErrorMessageWindow("Session Creation Failed", string.Empty);
                                            GRD_Loading.Visibility = Visibility.Collapsed;
                                            Log.Info("kPP_PPCast_Error_FlipCreatePartyFailed Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_StreamCannotPause
                                    // The pointer is freed without being read. The toast shows the
                                    // failure while an animation fades UC_ToastMsgUI from opacity
                                    // 1.0 to 0.0 over one second. When the animation completes,
                                    // the full-screen label is collapsed. The label text and the
                                    // please-wait grid are cleared at once, in the same call.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_StreamCannotPause:
                                        {
                                            Log.Info("kPP_PPCast_Error_StreamCannotPause Begins");
                                            LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                            GRD_Loading.Visibility = Visibility.Collapsed;
                                            SetToastMsg(CollaborateShare.Stream_pause_failed);
                                            FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Text = CollaborateShare.Stream_pause_failed;
                                            DoubleAnimation animation = new DoubleAnimation();
                                            animation.From = 1.0;
                                            animation.To = 0.0;
                                            animation.Duration = new Duration(TimeSpan.FromSeconds(1.0));
                                            animation.Completed += (s, e) => FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Visibility = Visibility.Collapsed;
                                            UC_ToastMsgUI.BeginAnimation(UIElement.OpacityProperty, animation);
                                            FullScreenWindow.GetFullScreenWindowInstance().GRD_Pleasewait.Visibility = Visibility.Collapsed;
                                            FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Text = "";
                                            Log.Info("kPP_PPCast_Error_StreamCannotPause Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_PeerResolve
                                    // Peer resolve failed. There are two request lists. If
                                    // AutomatedRxConnectionRequestObj exists, that path handles
                                    // the failure and ends with a return. Otherwise the manual
                                    // Array_RxConnectionRequest is handled just as the Connection
                                    // error case handles it.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_PeerResolve:
                                        {
                                            Log.Info("kPP_PPCast_Error_PeerResolve Begins...");
                                            if (AutomatedRxConnectionRequestObj != null)
                                            {
                                                String IP_Address_Connect = string.Empty;
                                                foreach (var rxRequest in AutomatedRxConnectionRequestObj)
                                                {
                                                    IP_Address_Connect = rxRequest.IpAddressToConnect;
                                                    if (rxRequest.IsRequestInProgress && !rxRequest.IsConnectionFailed)
                                                    {
                                                        rxRequest.IsRequestInProgress = false;
                                                        rxRequest.IsConnectionFailed = true;
                                                    }
                                                }
                                                var untriedRequests = from x in AutomatedRxConnectionRequestObj where !x.IsConnectionFailed && !x.IsRequestInProgress && x.NwConfigId != LornedexConstants.NOT_CONFIGURED select x;
                                                if (untriedRequests != null)
                                                {
                                                    if (untriedRequests.Count() > 0)
                                                    {
                                                        var nextRequest = untriedRequests.FirstOrDefault();
                                                        nextRequest.IsRequestInProgress = true;
                                                        PromptDialogSubmit(PopDialog.IpEntry, nextRequest.IpAddressToConnect, 1, nextRequest.NwConfigId);
                                                        return;
                                                    }
                                                    else
                                                    {
                                                        // With no automated request left to try, the static
                                                        // receiver whose IP matches that last request is
                                                        // marked with InvalidVersionSender. The automated
                                                        // requests are then cleared.
                                                        var StaticReceiverMatch = from x in _ReceiverItems where x.ReceiverTypeProperty == ReceiverType.STATIC && x.IpAddress.Equals(IP_Address_Connect) select x;
                                                        if (StaticReceiverMatch != null)
                                                        {
                                                            if (StaticReceiverMatch.Count() > 0)
                                                            {
                                                                StaticReceiverMatch.FirstOrDefault().VersionInfo = ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionSender;
                                                            }
                                                        }
                                                        CleanRxConnectionRequestInstance(ref AutomatedRxConnectionRequestObj);
                                                        // Releases whatever is waiting on
                                                        // ResetEvent_AutomatedRx, so the automated
                                                        // connection sequence can move to its next step. The
                                                        // return skips the manual-path handling below.
                                                        ResetEvent_AutomatedRx.Set();
                                                        return;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Manual path. The generic error window is shown
                                                // unless a failed STATIC request has already
                                                // produced the forget-network popup. Here the array
                                                // is cleared only when nothing untried remains, but
                                                // the prompt dialog is closed and the grids
                                                // collapsed in every case that reaches this point.
                                                var neverTriedConnectionSuccess = true;
                                                if (Array_RxConnectionRequest != null)
                                                {
                                                    foreach (var rxRequest in Array_RxConnectionRequest)
                                                    {
                                                        if (rxRequest.IsRequestInProgress && !rxRequest.IsConnectionFailed)
                                                        {
                                                            rxRequest.IsRequestInProgress = false;
                                                            rxRequest.IsConnectionFailed = true;
                                                        }
                                                    }
                                                    var untriedRequests = from x in Array_RxConnectionRequest where !x.IsConnectionFailed && !x.IsRequestInProgress && x.NwConfigId != LornedexConstants.NOT_CONFIGURED select x;
                                                    if (untriedRequests != null)
                                                    {
                                                        if (untriedRequests.Count() > 0)
                                                        {
                                                            var nextRequest = untriedRequests.FirstOrDefault();
                                                            nextRequest.IsRequestInProgress = true;
                                                            PromptDialogSubmit(PopDialog.IpEntry, nextRequest.IpAddressToConnect, 1, nextRequest.NwConfigId);
                                                            return;
                                                        }
                                                        else
                                                        {
                                                            var failedConnection = from x in Array_RxConnectionRequest where x.IsConnectionFailed && !x.IsRequestInProgress && x.eReceiverType == ReceiverType.STATIC select x;
                                                            if (failedConnection != null)
                                                            {
                                                                if (failedConnection.Count() > 0)
                                                                {
                                                                    neverTriedConnectionSuccess = false;
                                                                    GRD_Loading.Visibility = Visibility.Collapsed;
                                                                    String IP_Address_Connect = failedConnection.FirstOrDefault().IpAddressToConnect;
                                                                    ShowErrorPopup(CollaborateShare.Unable_To_Connect, CollaborateShare.Do_You_Want_Forget_network, true, IP_Address_Connect);
                                                                }
                                                            }
                                                            CleanRxConnectionRequestInstance(ref Array_RxConnectionRequest);
                                                        }
                                                    }
                                                }
                                                ClosePromptDialog(PopDialog.None);
                                                GRD_Loading.Visibility = Visibility.Collapsed;
                                                if (neverTriedConnectionSuccess)
                                                {
                                                    ShowErrorMessageWindow(CollaborateShare.Unable_To_Establish_Connection, string.Empty);
                                                }
                                                CollapseAllGrid();
                                                GRD_SelectedItemContainer.Visibility = Visibility.Visible;
                                            }
                                            Log.Info("kPP_PPCast_Error_PeerResolve Ends...");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_FlipDeviceNotConnectedToNetwork
                                    // Shows a modal message box from the WPF toolkit. The UI
                                    // thread waits in this call until the user closes the box.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_FlipDeviceNotConnectedToNetwork:
                                        {
                                            Log.Info("kPP_PPCast_Error_FlipDeviceNotConnectedToNetwork Begins");
                                            Xceed.Wpf.Toolkit.MessageBox.Show("No network", "Error!", MessageBoxButton.OK, MessageBoxImage.Hand);
                                            Log.Info("kPP_PPCast_Error_FlipDeviceNotConnectedToNetwork Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_PeerPoweredOff
                                    // A powered-off peer is treated as a logout: LogoutFlag is
                                    // set, scanning resumes, and the application view reopens.
                                    // IsDisconnectionInProcess is not changed here.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_PeerPoweredOff:
                                        {
                                            Log.Info("kPP_PPCast_Error_PeerPoweredOff Begins");
                                            LogoutFlag = true;
                                            ResumeScanning();
                                            OpenApplication();
                                            Log.Info("kPP_PPCast_Error_PeerPoweredOff Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_FlipHostRelinquishRoleFailed
                                    // The host role could not be given up, so host controls and
                                    // the logout button come back. The message depends on the
                                    // pending logout action, and any other action shows nothing.
                                    // LogoutAction is then reset, so a later result does not act
                                    // on the same logout.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_FlipHostRelinquishRoleFailed:
                                        {
                                            Log.Info("kPP_PPCast_Error_FlipHostRelinquishRoleFailed Begins");
                                            GRD_Loading.Visibility = Visibility.Collapsed;
                                            isHost = true;
                                            SpanelHostControlsVisibility = Visibility.Visible;
                                            UC_TitleBar.CMD_Logout.IsEnabled = true;
                                            switch (LogoutAction)
                                            {
                                                case PerformLogout.LOGOUT_AND_STAY:
                                                    {
                                                        ShowErrorMessageWindow(CollaborateShare.Host_relinquish_failed, String.Empty);
                                                        break;
                                                    }
                                                case PerformLogout.LOGOUT_AND_DISCONNECT:
                                                    {
                                                        ShowErrorMessageWindow(CollaborateShare.Host_relinquish_failed, CollaborateShare.Unable_to_disconnect);
                                                        break;
                                                    }
                                            }
                                            LogoutAction = PerformLogout.LOGOUT_NOT_CONFIGURED;
                                            Log.Info("kPP_PPCast_Error_FlipHostRelinquishRoleFailed Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_LowBandwidth
                                    // Low bandwidth, audio switch errors and the other log-only
                                    // cases below leave the window state as it is.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_LowBandwidth:
                                        {
                                            Log.Info("kPP_PPCast_Error_LowBandwidth Begins");
                                            Log.Info("kPP_PPCast_Error_LowBandwidth Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_StreamAutoMaximizeFailed
                                    // Shows the share-page popup about the minimised window, then
                                    // hides the loading overlay.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_StreamAutoMaximizeFailed:
                                        {
                                            Log.Info("kPP_PPCast_Error_StreamAutoMaximizeFailed Begins");
                                            ShowSharePagePopup(CollaborateShare.Window_has_been_minimized, CollaborateShare.Maximize_to_share);
                                            GRD_Loading.Visibility = Visibility.Collapsed;
                                            Log.Info("kPP_PPCast_Error_StreamAutoMaximizeFailed Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_WindowClosed
                                    case ePP_PPCast_Error.kPP_PPCast_Error_WindowClosed:
                                        {
                                            Log.Info("kPP_PPCast_Error_WindowClosed Begins");
                                            ShowErrorMessageWindow(CollaborateShare.Window_no_longer_available, string.Empty);
                                            GRD_Loading.Visibility = Visibility.Collapsed;
                                            Log.Info("kPP_PPCast_Error_WindowClosed Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_StreamingModeChangeFailed
                                    case ePP_PPCast_Error.kPP_PPCast_Error_StreamingModeChangeFailed:
                                        {
                                            Log.Info("kPP_PPCast_Error_StreamingModeChangeFailed Begins");
                                            StreamingModeInfo modeInfoError = (StreamingModeInfo)Marshal.PtrToStructure(GenericPtrInfo, typeof(StreamingModeInfo));
                                            LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                            Log.Info("kPP_PPCast_Error_StreamingModeChangeFailed Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_WindowsNone
                                    // Gives the same final state as a normal window list: the
                                    // loading label is hidden and MyAppsLoaded is set. A toast
                                    // then shows the Aero_Theme_disabled text instead of a list.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_WindowsNone:
                                        {
                                            Log.Info("kPP_PPCast_Error_WindowsNone Begins");
                                            lblMyAppsLoading.Visibility = Visibility.Collapsed;
                                            MyAppsLoaded = true;
                                            SetToastMsg(CollaborateShare.Aero_Theme_disabled);
                                            Log.Info("kPP_PPCast_Error_WindowsNone Ends");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_RemoveNetworkIfaceSession
                                    case ePP_PPCast_Error.kPP_PPCast_Error_RemoveNetworkIfaceSession:
                                        {
                                            Log.Fatal("kPP_PPCast_Error_RemoveNetworkIfaceSession");
                                            bool IsRemovedSignaled = false;
                                            // A failed interface removal signals the same
                                            // ResetEvent_NetworkConnectionRemoved as a successful one.
                                            // The waiting side is released either way and does not
                                            // hang on a failure.
                                            while (!IsRemovedSignaled)
                                            {
                                                IsRemovedSignaled = ResetEvent_NetworkConnectionRemoved.Set();
                                                Log.Info("Set - IsRemovedSignaled " + IsRemovedSignaled);
                                            }
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_AudioShareSwitch
                                    case ePP_PPCast_Error.kPP_PPCast_Error_AudioShareSwitch:
                                        {
                                            Log.Info("kPP_PPCast_Error_AudioShareSwitch");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_AudioPlaybackSwitch
                                    case ePP_PPCast_Error.kPP_PPCast_Error_AudioPlaybackSwitch:
                                        {
                                            Log.Info("kPP_PPCast_Error_AudioPlaybackSwitch");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_RemoteStreamCannotPause
                                    // The three remote pause, play and stop failures all bring the
                                    // streaming window back, with nothing else changed.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_RemoteStreamCannotPause:
                                        {
                                            Log.Info("kPP_PPCast_Error_RemoteStreamCannotPause Begins...");
                                            ShowStreamingWindow();
                                            Log.Info("kPP_PPCast_Error_RemoteStreamCannotPause Ends...");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_RemoteStreamCannotPlay
                                    case ePP_PPCast_Error.kPP_PPCast_Error_RemoteStreamCannotPlay:
                                        {
                                            Log.Info("kPP_PPCast_Error_RemoteStreamCannotPlay Begins...");
                                            ShowStreamingWindow();
                                            Log.Info("kPP_PPCast_Error_RemoteStreamCannotPlay Ends...");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_RemoteStreamCannotStop
                                    case ePP_PPCast_Error.kPP_PPCast_Error_RemoteStreamCannotStop:
                                        {
                                            Log.Info("kPP_PPCast_Error_RemoteStreamCannotStop Begins...");
                                            ShowStreamingWindow();
                                            Log.Info("kPP_PPCast_Error_RemoteStreamCannotStop Ends...");
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_PseudoSenderAddFailed
                                    // The error codes from here to the default are accepted with
                                    // no action, and no log line is written.
                                    case ePP_PPCast_Error.kPP_PPCast_Error_PseudoSenderAddFailed:
                                        {
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_InvalidSessionId
                                    case ePP_PPCast_Error.kPP_PPCast_Error_InvalidSessionId:
                                        {
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_FlipHostAuthorizationFailed
                                    case ePP_PPCast_Error.kPP_PPCast_Error_FlipHostAuthorizationFailed:
                                        {
                                            break;
                                        }
                                    #endregion    
    
                                    #region kPP_PPCast_Error_CancelConnection
                                    case ePP_PPCast_Error.kPP_PPCast_Error_CancelConnection:
                                        {
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_SetPreviewCaptureFailed
                                    case ePP_PPCast_Error.kPP_PPCast_Error_SetPreviewCaptureFailed:
                                        {
                                            break;
                                        }
                                    #endregion  

                                    #region kPP_PPCast_Error_GetPropFailed
                                    case ePP_PPCast_Error.kPP_PPCast_Error_GetPropFailed:
                                        {
                                            break;
                                        }
                                    #endregion

                                    #region kPP_PPCast_Error_FlipHostPartyConfigFailed
                                    case ePP_PPCast_Error.kPP_PPCast_Error_FlipHostPartyConfigFailed:
                                        {
                                            break;
                                        }
                                    #endregion      
                                    
                                    #region kPP_PPCast_Error_PlatformInfoChange
                                    case ePP_PPCast_Error.kPP_PPCast_Error_PlatformInfoChange:
                                        {
                                            break;
                                        }
                                    #endregion          
                                    
                                    #region kPP_PPCast_Error_MediaRestartFailed
                                    case ePP_PPCast_Error.kPP_PPCast_Error_MediaRestartFailed:
                                        {
                                            break;
                                        }
                                    #endregion   
                                    
                                    #region kPP_PPCast_Error_AeroDisabled
                                    case ePP_PPCast_Error.kPP_PPCast_Error_AeroDisabled:
                                        {
                                            break;
                                        }
                                    #endregion  
                                    
                                    #region kPP_PPCast_Error_MaxStreamsLimitReached
                                    case ePP_PPCast_Error.kPP_PPCast_Error_MaxStreamsLimitReached:
                                        {
                                            break;
                                        }
                                    #endregion   
                                    default:
                                        break;
                                }
                                Log.Info("kPP_PPCast_Notify_error ends..");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_flipHostChanged
                        // This client became host. The stored selections are dropped, host
                        // controls are shown, and the participant badge gets a fixed colour string
                        // converted to a brush. The End button and host toolbar controls appear.
                        // flipHostRelinquishRoleSuccess undoes this through
                        // ResetAttendeesCountBackground.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_flipHostChanged:
                            {
                                Log.Info("kPP_PPCast_Notify_flipHostChanged Begins");
                                isHost = true;
                                LastItemSelectedParticipantList = null;
                                LastItemSelectedLeavePopup = null;
                                SpanelHostControlsVisibility = Visibility.Visible;
                                MenuBar_Usercontrol.BD_ParticipantsCount.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#f58025");
                                MenuBar_Usercontrol.LBL_ParticipantCount.Foreground = Brushes.White;
                                UC_TitleBar.CMD_End.Visibility = Visibility.Visible;
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.SetViewPageToolbarControlsVisibility(Visibility.Visible);
                                ManipulateSharePageToolbarControls();
                                Log.Info("kPP_PPCast_Notify_flipHostChanged Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_flipRequestPeerAuthorization
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_flipRequestPeerAuthorization:
                            {
                                Log.Info("kPP_PPCast_Notify_flipRequestPeerAuthorization Begins");
                                // authReqInfo is a managed copy of the request struct. The native
                                // block is freed only after AuthorizeSenderRequest returns.
                                SenderReqInfo authReqInfo = (SenderReqInfo)Marshal.PtrToStructure(GenericPtrInfo, typeof(SenderReqInfo));
                                AuthorizeSenderRequest(authReqInfo);
                                LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                Log.Info("kPP_PPCast_Notify_flipRequestPeerAuthorization Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_updateVisibleDevices
                        // Merges a fresh receiver list into _ReceiverItems under ReceiverListLock,
                        // the lock peerResolved also takes. The temporary list is built from the
                        // pointer and the count. If no LIVE item exists yet, every device is
                        // loaded. Otherwise the lists are compared by trimmed IP. For example,
                        // items {A, B} and an update {B, C} give A to remove and C to add.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_updateVisibleDevices:
                            {
                                Log.Info("kPP_PPCast_Notify_updateVisibleDevices Begins");
                                lock (ReceiverListLock)
                                {
                                    List<C_DeviceInfo> TemporaryReceiverList = CreateTemporaryReceiverList(GenericPtrInfo, GenericIntValue);
                                    var LiveRxExist = from x in _ReceiverItems where x.ReceiverTypeProperty == ReceiverType.LIVE select x;
                                    if (LiveRxExist != null && LiveRxExist.Count() <= 0)
                                    {
                                        foreach (C_DeviceInfo device in TemporaryReceiverList)
                                        {
                                            LoadReceiverList(device);
                                        }
                                    }
                                    else
                                    {
                                        var ExistingItemsList = TemporaryReceiverList.Select(x => x.PcIP.Trim()).ToList();
                                        var CollectionList = _ReceiverItems.Where(y => y.ReceiverTypeProperty == ReceiverType.LIVE).Select(y1 => y1.IpAddress.Trim()).ToList();
                                        var ToBeRemovedItems = CollectionList.Except(ExistingItemsList);
                                        var ToBeAddedItems = ExistingItemsList.Except(CollectionList);
                                        if (ToBeRemovedItems.Count() > 0)
                                        {
                                            foreach (string toberemoved in ToBeRemovedItems)
                                            {
                                                var receiverToBeRemoved = from x in _ReceiverItems where x.ReceiverTypeProperty == ReceiverType.LIVE && x.IpAddress.Equals(toberemoved) select x;
                                                if (receiverToBeRemoved != null)
                                                {
                                                    if (receiverToBeRemoved.Count() > 0)
                                                    {
                                                        var receiverinfoObj = receiverToBeRemoved.FirstOrDefault();
                                                        // A missing receiver is not dropped at once. Each
                                                        // update that finds the list ready, or the item
                                                        // clicked, lowers DisplayTimeOut by 1, and the item
                                                        // goes only at 0 or below. For example, a timeout of
                                                        // 3 survives two updates that miss it and is removed
                                                        // on the third.
                                                        if (IsReceiverListReadyForUpdate() || receiverinfoObj.IsClicked)
                                                        {
                                                            receiverinfoObj.DisplayTimeOut = receiverinfoObj.DisplayTimeOut - 1;
                                                            if (receiverinfoObj.DisplayTimeOut <= 0)
                                                            {
                                                                // The item owns its native device block, so the
                                                                // block is freed before the item leaves
                                                                // _ReceiverItems. After Remove, nothing here refers to
                                                                // that pointer any more.
                                                                if (receiverinfoObj.PointerDevicesParam != IntPtr.Zero)
                                                                {
                                                                    LornedexWrapperAPI.PPCast_DeviceInfoFree(receiverinfoObj.PointerDevicesParam);
                                                                }
                                                                _ReceiverItems.Remove(receiverinfoObj);
                                                                if (receiverinfoObj.IsClicked)
                                                                {
                                                                    // If the removed receiver was the clicked one, its
                                                                    // popup is closed. A static entry for the same IP is
                                                                    // then offered in its place.
                                                                    ClosePopupOnConnectionSuccess();
                                                                }
                                                                ShowStaticReceiver(receiverinfoObj.IpAddress);
                                                            }                                                            
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Refreshes each LIVE item whose IP matches the update.
                                        // PartyCreated equal to 1 picks one status colour and any
                                        // other value picks the other. DisplayTimeOut goes back to
                                        // the full RX_LIST_DISPLAY_TIME_OUT, so a receiver that is
                                        // seen again starts its countdown over.
                                        foreach (LornedexStructure.C_DeviceInfo tobeupdated in TemporaryReceiverList)
                                        {
                                            var receiverObj = from x in _ReceiverItems where x.ReceiverTypeProperty == ReceiverType.LIVE && x.IpAddress.Equals(tobeupdated.PcIP) select x;
                                            if (receiverObj != null)
                                            {
                                                if (receiverObj.Count() > 0)
                                                {
                                                    ReceiverItem receiverinfoObj = receiverObj.FirstOrDefault();
                                                    receiverinfoObj.OnlineStatus = tobeupdated.PartyCreated == 1 ? (SolidColorBrush)new BrushConverter().ConvertFrom("#be8406") : (SolidColorBrush)new BrushConverter().ConvertFrom("#06be36");
                                                    receiverinfoObj.FlipAccessControlMode = tobeupdated.FlipAccessControlMode;
                                                    // The item keeps only the newest native device
                                                    // block. The old block is freed before the new
                                                    // pointer is stored, so exactly one block per item
                                                    // stays owned.
                                                    if (receiverinfoObj.PointerDevicesParam != IntPtr.Zero)
                                                    {
                                                        LornedexWrapperAPI.PPCast_DeviceInfoFree(receiverinfoObj.PointerDevicesParam);
                                                    }
                                                    receiverinfoObj.PointerDevicesParam = tobeupdated.pDevicesParam;
                                                    receiverinfoObj.DisplayTimeOut = LornedexConstants.RX_LIST_DISPLAY_TIME_OUT;
                                                    if (!receiverinfoObj.ReceiverName.Equals(tobeupdated.FriendlyName))
                                                    {
                                                        receiverinfoObj.ReceiverName = tobeupdated.FriendlyName;
                                                    }
                                                    receiverinfoObj.RxNameFirstChar = tobeupdated.FriendlyName.Substring(0, 1);
                                                    // When the version status changes, the update badge
                                                    // is redrawn. A clicked receiver has its popup
                                                    // closed and loses its clicked state, so that a new
                                                    // click uses the new version status.
                                                    ePP_PPCast_ConsolidatedVersionUpdate updatestatus = GetUpdateStatus(tobeupdated.nCurVersion, tobeupdated.nMinVersion, tobeupdated.isTxVersionUpdateNeeded);
                                                    if (receiverinfoObj.VersionInfo != updatestatus)
                                                    {
                                                        receiverinfoObj.VersionInfo = updatestatus;
                                                        receiverinfoObj.UpdateInfo = GetUpdateAvailableImage(GetUpdateStatus(tobeupdated.nCurVersion, tobeupdated.nMinVersion, tobeupdated.isTxVersionUpdateNeeded));
                                                        if (receiverinfoObj.IsClicked)
                                                        {
                                                            ClosePopupOnConnectionSuccess();
                                                            receiverinfoObj.IsClicked = false;
                                                        }
                                                    }
                                                    receiverinfoObj.IpAddress = tobeupdated.PcIP;
                                                    // Once a LIVE receiver exists for this IP, any
                                                    // STATIC entry with the same IP is removed, so the
                                                    // address shows up only once.
                                                    if (IsLiveRxExist(tobeupdated.PcIP))
                                                    {
                                                        RemoveStaticReceiverList(tobeupdated.PcIP);
                                                    }
                                                }
                                            }
                                        }
                                        // New receivers are loaded only while
                                        // IsReceiverListReadyForUpdate allows it. Each is looked
                                        // up in the temporary list by trimmed IP.
                                        if (IsReceiverListReadyForUpdate() && ToBeAddedItems.Count() > 0)
                                        {
                                            foreach (string tobeadded in ToBeAddedItems)
                                            {
                                                var itemToBeAdded = from x in TemporaryReceiverList where x.PcIP.Trim().Equals(tobeadded) select x;
                                                if (itemToBeAdded.Count() > 0)
                                                {
                                                    LoadReceiverList(itemToBeAdded.FirstOrDefault());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A new receiver not added now is not kept, so its native
                                            // device block is freed; the later update brings a new one.
                                            foreach (string tobeadded in ToBeAddedItems)
                                            {
                                                var itemNotAdded = from x in TemporaryReceiverList where x.PcIP.Trim().Equals(tobeadded) select x;
                                                if (itemNotAdded.Count() > 0 && itemNotAdded.FirstOrDefault().pDevicesParam != IntPtr.Zero)
                                                {
                                                    LornedexWrapperAPI.PPCast_DeviceInfoFree(itemNotAdded.FirstOrDefault().pDevicesParam);
                                                }
                                            }
                                        }
                                    }
                                    // Keeps the CONNECT_VIA_IP entry last in the list. For
                                    // example, with four items and that entry at index 1, Move
                                    // puts it at index 3. A list of one item is left alone.
                                    if (_ReceiverItems.Count > 1)
                                    {
                                        var ConnectViaIpUpdate = from x in _ReceiverItems where x.ReceiverTypeProperty == ReceiverType.CONNECT_VIA_IP select x;
                                        if (ConnectViaIpUpdate != null)
                                        {
                                            if (ConnectViaIpUpdate.Count() > 0)
                                            {
                                                int previousIndex = _ReceiverItems.IndexOf(ConnectViaIpUpdate.FirstOrDefault());
                                                if (previousIndex != _ReceiverItems.Count - 1)
                                                {
                                                    _ReceiverItems.Move(previousIndex, _ReceiverItems.Count - 1);
                                                }
                                            }
                                        }
                                    }
                                }
                                Log.Info("kPP_PPCast_Notify_updateVisibleDevices Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_updatedReceiverInfo
                        // Although named after receiver info, this case rebuilds the participant
                        // list. HostFlag sets isHost, and any nonzero value counts as true.
                        // GenericIntValue is the participant count: above 1 shows the Leave
                        // button, and 1 or less hides it. Either switch also closes the leave and
                        // end popups.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_updatedReceiverInfo:
                            {
                                Log.Info("kPP_PPCast_Notify_updatedReceiverInfo Begins");
                                lock (ParticipantListLock)
                                {
                                    isHost = Convert.ToBoolean(HostFlag);
                                    HostAndNonHostUIAttendeesListTitleProcessor(isHost);
                                    MenuBar_Usercontrol.LBL_ParticipantCount.Text = GenericIntValue.ToString();
                                    if (GenericIntValue > 1)
                                    {
                                        if (UC_TitleBar.CMD_Leave.Visibility == Visibility.Collapsed)
                                        {
                                            UC_TitleBar.CMD_Leave.Visibility = Visibility.Visible;
                                            Popup_LeaveMeeting.IsOpen = false;
                                            Popup_EndMeeting.IsOpen = false;
                                        }
                                    }
                                    else
                                    {
                                        if (UC_TitleBar.CMD_Leave.Visibility == Visibility.Visible)
                                        {
                                            UC_TitleBar.CMD_Leave.Visibility = Visibility.Collapsed;
                                            Popup_LeaveMeeting.IsOpen = false;
                                            Popup_EndMeeting.IsOpen = false;
                                        }
                                    }
                                    // Every existing participant's native sender block is freed
                                    // before the new list is built. Kept participants get the new
                                    // pSender from the update further down.
                                    foreach (ParticipantItem tobeclosed in ParticipantCollection)
                                    {
                                        if (tobeclosed.pSender != IntPtr.Zero)
                                        {
                                            LornedexWrapperAPI.PPCast_DeviceInfoFree(tobeclosed.pSender);
                                        }
                                    }
                                    List<C_ParticipantInfo> TemporaryParticipantList = CreateTemporaryParticipantList(GenericPtrInfo, GenericIntValue);
                                    if (ParticipantCollection.Count == 0)
                                    {
                                        foreach (C_ParticipantInfo newParticipant in TemporaryParticipantList)
                                        {
                                            SetParticipantData(newParticipant);
                                        }
                                    }
                                    else
                                    {
                                        // Participants are compared by PcIP as given, without
                                        // trimming. Removed ones leave the collection, and the
                                        // stream-control checkbox is checked again afterwards.
                                        var ExistingItemsList = TemporaryParticipantList.Select(x => x.PcIP).ToList();
                                        var CollectionList = ParticipantCollection.Select(y => y.PcIp).ToList();
                                        var ToBeRemovedItems = CollectionList.Except(ExistingItemsList);
                                        var ToBeAddedItems = ExistingItemsList.Except(CollectionList);
                                        if (ToBeRemovedItems.Count() > 0)
                                        {
                                            foreach (string toberemoved in ToBeRemovedItems)
                                            {
                                                var ParticipantToBeRemoved = from x in ParticipantCollection where x.PcIp.Equals(toberemoved) select x;
                                                if (ParticipantToBeRemoved != null)
                                                {
                                                    if (ParticipantToBeRemoved.Count() > 0)
                                                    {
                                                        ParticipantCollection.Remove(ParticipantToBeRemoved.FirstOrDefault());
                                                    }

                                                }
                                            }
                                            Participants_UserControl.VerifyStreamControlCheckBox();
                                        }
                                        foreach (C_ParticipantInfo tobeupdated in TemporaryParticipantList)
                                        {
                                            var ParticipantToBeUpdated = from x in ParticipantCollection where x.PcIp.Equals(tobeupdated.PcIP) select x;
                                            if (ParticipantToBeUpdated != null)
                                            {
                                                if (ParticipantToBeUpdated.Count() > 0)
                                                {
                                                    ParticipantItem UpdatedObj = ParticipantToBeUpdated.FirstOrDefault();
                                                    UpdatedObj.pSender = tobeupdated.pSender;
                                                    UpdatedObj.IsHost = tobeupdated.IsHost;
                                                    UpdatedObj.ItemUnderLineVisibility = Visibility.Visible;
                                                    UpdatedObj.AttendeesHostRowVisibility = Visibility.Visible;
                                                    UpdatedObj.IsSelfIP = tobeupdated.IsSelfIP;
                                                    String FirstAlphabet = tobeupdated.FriendlyName.Substring(0, 1);
                                                    // The host participant moves to index 0. If the host
                                                    // is this machine, its host row is collapsed. For a
                                                    // remote host, the initial gets a '*' suffix (a
                                                    // receiver named "Room" shows "R*") and its control
                                                    // buttons are shown. A non-host viewer sees those
                                                    // controls collapsed on everyone else.
                                                    if (UpdatedObj.IsHost == 1)
                                                    {
                                                        if (tobeupdated.IsSelfIP == 1)
                                                        {
                                                            UpdatedObj.AttendeesHostRowVisibility = Visibility.Collapsed;
                                                        }
                                                        else
                                                        {
                                                            FirstAlphabet = FirstAlphabet + "*";
                                                            UpdatedObj.StreamControlVisibility = Visibility.Visible;
                                                            UpdatedObj.AnnotateVisibility = Visibility.Visible;
                                                            UpdatedObj.ViewLayoutVisibility = Visibility.Visible;
                                                            UpdatedObj.SaveWhiteBoardVisibility = Visibility.Visible;
                                                        }
                                                        var IndexVariable = ParticipantCollection.IndexOf(UpdatedObj);
                                                        if (IndexVariable != 0)
                                                        {
                                                            ParticipantCollection.Move(IndexVariable, 0);
                                                        }
                                                    }
                                                    else if (!isHost && tobeupdated.IsSelfIP != 1)
                                                    {
                                                        UpdatedObj.StreamControlVisibility = Visibility.Collapsed;
                                                        UpdatedObj.AnnotateVisibility = Visibility.Collapsed;
                                                        UpdatedObj.ViewLayoutVisibility = Visibility.Collapsed;
                                                        UpdatedObj.SaveWhiteBoardVisibility = Visibility.Collapsed;
                                                    }
                                                    UpdatedObj.RxNameFirstChar = FirstAlphabet;
                                                }
                                            }
                                        }
                                        if (ToBeAddedItems.Count() > 0)
                                        {
                                            foreach (string tobeadded in ToBeAddedItems)
                                            {
                                                var itemToBeAdded = from x in TemporaryParticipantList where x.PcIP.Equals(tobeadded) select x;
                                                if (itemToBeAdded.Count() > 0)
                                                {
                                                    SetParticipantData(itemToBeAdded.FirstOrDefault());
                                                }
                                            }
                                        }
                                    }
                                    // After the merge, the selection is restored and the last
                                    // participant's underline is hidden, so only the gaps between
                                    // rows are drawn.
                                    SetSelectedItem();
                                    if (ParticipantCollection.Count > 0)
                                    {
                                        ParticipantCollection[ParticipantCollection.Count - 1].ItemUnderLineVisibility = Visibility.Collapsed;
                                    }
                                }
                                Log.Info("kPP_PPCast_Notify_updatedReceiverInfo Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_streamPreview
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_streamPreview:
                            {
                                // The preview image bytes are a separate native block. They are
                                // freed after LoadStreamPreview has used them, and the outer
                                // struct is freed last.
                                CapturePreview previewinfo = (CapturePreview)Marshal.PtrToStructure(GenericPtrInfo, typeof(CapturePreview));
                                LoadStreamPreview(previewinfo);
                                LornedexWrapperAPI.PPCast_FreeMemory(previewinfo.imageByte);
                                LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_windowList
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_windowList:
                            {
                                Log.Info("kPP_PPCast_Notify_windowList Begins");
                                // A count below 1 clears the window list. Otherwise windows are
                                // compared by handle. Desktop-sharing items are left out of the
                                // comparison, so they are never removed here. Windows that remain
                                // get a new thumbnail, and new ones are loaded.
                                if (GenericIntValue < 1)
                                {
                                    ClearWindowList();
                                }
                                else
                                {
                                    List<C_WindowInfo> TemporaryWindowList = CreateTemporaryWindowList(GenericPtrInfo, GenericIntValue);
                                    var ExistingItemsList = TemporaryWindowList.Select(x => x.Handle).ToList();
                                    var CollectionList = WindowItemCollections.Where(y => y.SharingDesktop == false).ToList().Select(y1 => y1.WindowHandle).ToList();
                                    var ToBeRemovedItems = CollectionList.Except(ExistingItemsList);
                                    var ToBeAddedItems = ExistingItemsList.Except(CollectionList);
                                    if (ToBeRemovedItems.Count() > 0)
                                    {
                                        foreach (uint toberemoved in ToBeRemovedItems)
                                        {
                                            var itemToBeRemoved = from x in WindowItemCollections where x.WindowHandle.Equals(toberemoved) select x;
                                            if (itemToBeRemoved != null)
                                            {
                                                if (itemToBeRemoved.Count() > 0)
                                                {
                                                    WindowItemCollections.Remove(itemToBeRemoved.FirstOrDefault());
                                                }
                                            }
                                        }
                                    }
                                    foreach (C_WindowInfo tobeupdated in TemporaryWindowList)
                                    {
                                        var windowItem = from x in WindowItemCollections where x.WindowHandle.Equals(tobeupdated.Handle) select x;
                                        if (windowItem != null)
                                        {
                                            if (windowItem.Count() > 0)
                                            {
                                                windowItem.FirstOrDefault().ImageThumbnail = tobeupdated.WindowThumbnail;
                                            }
                                        }
                                    }
                                    if (ToBeAddedItems.Count() > 0)
                                    {
                                        foreach (uint tobeadded in ToBeAddedItems)
                                        {
                                            var itemToBeAdded = from x in TemporaryWindowList where x.Handle.Equals(tobeadded) select x;
                                            if (itemToBeAdded.Count() > 0)
                                            {
                                                LoadWindowItem(itemToBeAdded.FirstOrDefault());
                                            }
                                        }
                                    }
                                }
                                // The no-items label follows the collection size. MyAppsLoaded is
                                // set, and the loading label is hidden either way.
                                if (WindowItemCollections.Count <= 0)
                                {
                                    lblMyAppsNoItem.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    lblMyAppsNoItem.Visibility = Visibility.Collapsed;
                                }
                                MyAppsLoaded = true;
                                lblMyAppsLoading.Visibility = Visibility.Collapsed;
                                Log.Info("kPP_PPCast_Notify_windowList Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_flipHostIsAuthenticating
                        // Shows the loading overlay with empty text while the host authenticates.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_flipHostIsAuthenticating:
                            {
                                Log.Info("kPP_PPCast_Notify_flipHostIsAuthenticating Begins");
                                GRD_Loading.Visibility = Visibility.Visible;
                                lblLoadingText.Text = "";
                                Log.Info("kPP_PPCast_Notify_flipHostIsAuthenticating Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_stackDeinitialized
                        // The stack is shut down. Deinit is set before the window closes, so
                        // handlers reached during Close already see it. Environment.Exit(0) then
                        // ends the process, so the break after it is never reached.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_stackDeinitialized:
                            {
                                Log.Info("kPP_PPCast_Notify_stackDeinitialized Begins");
                                Log.Info("kPP_PPCast_Notify_stackDeinitialized Ends");
                                CloseStatisticsWindow();
                                if (LaunchUpdates)
                                {
                                    LaunchUpdateInstaller();
                                }
                                Deinit = true;
                                GetInstance().Close();
                                FullScreenWindow.ShutDownInstance();
                                Environment.Exit(0);
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_streamMoved
                        // Marks the stream as moved for the StreamInvalidOperation case, enables
                        // the display icons, and shows the temporary display id as current for the
                        // active toolbar page.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_streamMoved:
                            {
                                Log.Info("kPP_PPCast_Notify_streamMoved Begins");
                                StreamMoved = true;
                                EnableDisableDisplayIcons(true);
                                UpdateDisplayStatus(DisplayProperties_Obj.TempDisplayId, ToolbarPage);
                                Log.Info("kPP_PPCast_Notify_streamMoved Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_streamingModeChanged
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_streamingModeChanged:
                            {
                                Log.Info("kPP_PPCast_Notify_streamingModeChanged Begins");
                                // The mode info is copied and the native block is released.
                                // Nothing else changes in the window.
                                StreamingModeInfo modeinfo = (StreamingModeInfo)Marshal.PtrToStructure(GenericPtrInfo, typeof(StreamingModeInfo));
                                LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                Log.Info("kPP_PPCast_Notify_streamingModeChanged Ends");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_statistics
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_statistics:
                            {
                                // The statistics window is created and shown once, on the first
                                // update while ToShowStatistics is true, and reused after that.
                                // The frame rate is stored and passed to SetNetworkStatus on every
                                // update. Both nested strings and the outer block are freed.
                                DeviceStatistics statistics = (DeviceStatistics)Marshal.PtrToStructure(GenericPtrInfo, typeof(DeviceStatistics));
                                if (ToShowStatistics)
                                {
                                    if (StatisticsWindow_Obj == null)
                                    {
                                        StatisticsWindow_Obj = new StatisticsWindow();
                                        StatisticsWindow_Obj.Show();
                                    }
                                    StatisticsWindow_Obj.LBL_CPUStatistics.Text = string.Copy(Marshal.PtrToStringAnsi(statistics.CpuStatistics));
                                    StatisticsWindow_Obj.LBL_StreamStatistics.Text = string.Copy(Marshal.PtrToStringAnsi(statistics.StreamStatistics));
                                }
                                dActualFrameRate = statistics.ActualFramerate;
                                SetNetworkStatus(dActualFrameRate);
                                LornedexWrapperAPI.PPCast_FreeMemory(statistics.CpuStatistics);
                                LornedexWrapperAPI.PPCast_FreeMemory(statistics.StreamStatistics);
                                LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_removedNetworkIfaceSession
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_removedNetworkIfaceSession:
                            {
                                Log.Info("kPP_PPCast_Notify_removedNetworkIfaceSession success");
                                // The map entry whose configuration id equals GenericIntValue is
                                // removed, and only the first match goes. Then
                                // ResetEvent_NetworkConnectionRemoved is set, and Set is retried
                                // until it returns true. The error case with the same event also
                                // retries, so a waiter is released on success or failure.
                                var currentItem = from x in _NetworkConfigurationManagerObj.IPAndConfigIdMap where x.Value == GenericIntValue select x;
                                if (currentItem != null)
                                {
                                    if (currentItem.Count() > 0)
                                    {
                                        _NetworkConfigurationManagerObj.IPAndConfigIdMap.Remove(currentItem.FirstOrDefault().Key);
                                    }
                                }
                                bool IsRemoved = false;
                                while (!IsRemoved)
                                {
                                    IsRemoved = ResetEvent_NetworkConnectionRemoved.Set();
                                    Log.Info("Set - IsRemoved " + IsRemoved);
                                }
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_audioShareSwitch
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_audioShareSwitch:
                            {
                                Log.Info("kPP_PPCast_Notify_audioShareSwitch Begins...");
                                // The stream audio button swaps its template according to
                                // ShareStreamAudio. Its Tag records which template is showing, and
                                // the aadDecision case reads that Tag.
                                if (DisplayProperties_Obj.ShareStreamAudio)
                                {
                                    CMD_StreamAudioStatus.Template = (ControlTemplate)this.Resources["CMD_UnMuteStreamAudio"];
                                    CMD_StreamAudioStatus.Tag = "UnMuteAudio";
                                }
                                else
                                {
                                    CMD_StreamAudioStatus.Template = (ControlTemplate)this.Resources["CMD_MuteStreamAudio"];
                                    CMD_StreamAudioStatus.Tag = "MuteAudio";
                                }
                                Log.Info("kPP_PPCast_Notify_audioShareSwitch Ends...");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_audioPlaybackSwitch
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_audioPlaybackSwitch:
                            {
                                Log.Info("kPP_PPCast_Notify_audioPlaybackSwitch Begins...");
                                // Applies the selected receiver audio and its on/off status from
                                // DisplayProperties_Obj.
                                UpdateRxAudioStatus(DisplayProperties_Obj.SelectedRxAudio, DisplayProperties_Obj.AudioSwitchOnOffStatus);
                                Log.Info("kPP_PPCast_Notify_audioPlaybackSwitch Ends...");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_remoteStreamPauseSuccess
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_remoteStreamPauseSuccess:
                            {
                                Log.Info("kPP_PPCast_Notify_remoteStreamPauseSuccess Begins...");
                                Log.Info("Paused Remote StreamId:" + GenericIntValue);
                                // Remote pause and play successes update the incoming play/pause
                                // status and show the streaming window again.
                                UpdateIncomingStreamPlayPauseStatus(ePP_PPCast_StreamStatus.kPP_PPCast_StreamStatus_Paused);
                                ShowStreamingWindow();
                                Log.Info("kPP_PPCast_Notify_remoteStreamPauseSuccess Ends...");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_remoteStreamPlaySuccess
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_remoteStreamPlaySuccess:
                            {
                                Log.Info("kPP_PPCast_Notify_remoteStreamPlaySuccess Begins...");
                                Log.Info("Playing Remote StreamId:" + GenericIntValue);
                                UpdateIncomingStreamPlayPauseStatus(ePP_PPCast_StreamStatus.kPP_PPCast_StreamStatus_Playing);
                                ShowStreamingWindow();
                                Log.Info("kPP_PPCast_Notify_remoteStreamPlaySuccess Ends...");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_remoteStreamStopSuccess
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_remoteStreamStopSuccess:
                            {
                                Log.Info("kPP_PPCast_Notify_remoteStreamStopSuccess Begins...");
                                Log.Info("Stopped Remote StreamId:" + GenericIntValue);
                                GRD_Loading.Visibility = Visibility.Collapsed;
                                // The stop is handled by the extra stream id check. When that id
                                // is above -1, its resources are reset. Otherwise the view page
                                // elements and streaming window come back on the streams grid, and
                                // a visible full-screen window is hidden while this window is
                                // activated.
                                if (AirPlayStreamId > -1)
                                {
                                    ResetAirPlayStreamResources();
                                }
                                else
                                {
                                    if (GRD_Streams.Visibility == Visibility.Visible)
                                    {
                                        if (GRD_IncomeStreams.Visibility == Visibility.Collapsed)
                                        {
                                            SetViewPageUIElementsVisibilityStatus(Visibility.Visible);
                                        }
                                        ShowStreamingWindow();
                                    }
                                    if (FullScreenWindow.GetFullScreenWindowInstance().IsVisible)
                                    {
                                        FullScreenWindow.GetFullScreenWindowInstance().Hide();
                                        Activate();
                                    }
                                }
                                ResetAppWindowState_ViewPageNormalScreen();
                                Log.Info("kPP_PPCast_Notify_remoteStreamStopSuccess Ends...");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_currentSpotlightStream
                        // Spotlight and layout changes are only logged.
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_currentSpotlightStream:
                            {
                                Log.Info("kPP_PPCast_Notify_currentSpotlightStream");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_layoutChanged
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_layoutChanged:
                            {
                                Log.Info("kPP_PPCast_Notify_layoutChanged");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_canApplicationBeGrabbed
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_canApplicationBeGrabbed:
                            {
                                Log.Info("kPP_PPCast_Notify_canApplicationBeGrabbed=" + GenericIntValue);
                                // A value of 0 marks the toolbar border red, and 1 clears it. Any
                                // other value leaves the border as it is.
                                switch (GenericIntValue)
                                {
                                    case 0:
                                        {
                                            SetToolbarBorderColor(Brushes.Red);
                                            break;
                                        }
                                    case 1:
                                        {
                                            SetToolbarBorderColor(Brushes.Transparent);
                                            break;
                                        }
                                }
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_peerResolved
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_peerResolved:
                            {
                                Log.Info("kPP_PPCast_Notify_peerResolved Begins...");
                                // The resolved peer's IP and configuration id are read before PcIP
                                // is freed at the end. The version status is worked out from the
                                // current version, the minimum version and the update flag.
                                ResolverPeerInfo info = (ResolverPeerInfo)Marshal.PtrToStructure(GenericPtrInfo, typeof(ResolverPeerInfo));
                                ePP_PPCast_ConsolidatedVersionUpdate updatestatus = GetUpdateStatus(info.nCurVersion, info.nMinVersion, info.isTxVersionUpdateNeeded);
                                String IpAddress = string.Empty;
                                UInt32 nNwConfigId = LornedexConstants.NOT_CONFIGURED;
                                IpAddress = string.Copy(Marshal.PtrToStringAnsi(info.PcIP));
                                nNwConfigId = info.nNwCfgId;
                                // An automated request only refreshes the status colour and update
                                // badge of the matching static receiver and releases
                                // ResetEvent_AutomatedRx. No connection is submitted and the
                                // version switch below is not consulted.
                                if (AutomatedRxConnectionRequestObj != null)
                                {
                                    lock (ReceiverListLock)
                                    {
                                        var StaticReceiverMatch = from x in _ReceiverItems where x.ReceiverTypeProperty == ReceiverType.STATIC && x.IpAddress.Equals(IpAddress) select x;
                                        if (StaticReceiverMatch != null)
                                        {
                                            if (StaticReceiverMatch.Count() > 0)
                                            {
                                                StaticReceiverMatch.FirstOrDefault().OnlineStatus = info.PartyCreated == 1 ? (SolidColorBrush)new BrushConverter().ConvertFrom("#be8406") : (SolidColorBrush)new BrushConverter().ConvertFrom("#06be36");
                                                StaticReceiverMatch.FirstOrDefault().UpdateInfo = GetUpdateAvailableImage(GetUpdateStatus(info.nCurVersion, info.nMinVersion, info.isTxVersionUpdateNeeded));
                                            }
                                        }
                                    }
                                    CleanRxConnectionRequestInstance(ref AutomatedRxConnectionRequestObj);
                                    ResetEvent_AutomatedRx.Set();
                                }
                                else
                                {
                                    bool RequestPending = false;
                                    // Manual path. NotRequired submits the IP connection. Possible
                                    // and Required queue the static connection and show the update
                                    // popup, with Required passing true. These three set
                                    // RequestPending only when the request array exists. Every
                                    // other status, or a missing array, closes the prompt dialog
                                    // and clears the request array.
                                    switch (updatestatus)
                                    {
                                        case ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_NotRequired:
                                            {
                                                if (Array_RxConnectionRequest != null)
                                                {
                                                    PromptDialogSubmit(PopDialog.IpEntry, IpAddress, 0, nNwConfigId);
                                                    RequestPending = true;
                                                }
                                                break;
                                            }
                                        case ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_Possible:
                                            {
                                                if (Array_RxConnectionRequest != null)
                                                {
                                                    StaticReceiverConnectionRequestOnPeerResolved(IpAddress, nNwConfigId);
                                                    ShowUpdateAvailablePopup(false, IpAddress);
                                                    RequestPending = true;
                                                }
                                                break;
                                            }
                                        case ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_Required:
                                            {
                                                if (Array_RxConnectionRequest != null)
                                                {
                                                    StaticReceiverConnectionRequestOnPeerResolved(IpAddress, nNwConfigId);
                                                    ShowUpdateAvailablePopup(true, IpAddress);
                                                    RequestPending = true;
                                                }
                                                break;
                                            }
                                        case ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionReceiver:
                                            {
                                                GRD_Loading.Visibility = Visibility.Collapsed;
                                                SetToastMsg(CollaborateShare.InvalidVersionNumberReceiver);
                                                ShowShadowForRx(eRxPopup.None);
                                                IsLookingForConnection = false;
                                                ResetConnectViaIP_Popup(false);
                                                break;
                                            }
                                        case ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionSender:
                                            {
                                                GRD_Loading.Visibility = Visibility.Collapsed;
                                                SetToastMsg(CollaborateShare.InvalidVersionNumberSender);
                                                IsLookingForConnection = false;
                                                ShowShadowForRx(eRxPopup.None);
                                                break;
                                            }
                                        case ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_NotConfigured:
                                            {
                                                GRD_Loading.Visibility = Visibility.Collapsed;
                                                IsLookingForConnection = false;
                                                ShowShadowForRx(eRxPopup.None);
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                    if (!RequestPending)
                                    {
                                        ClosePromptDialog(PopDialog.None);
                                        CleanRxConnectionRequestInstance(ref Array_RxConnectionRequest);
                                    }
                                }
                                // Both the nested IP string and the struct block are freed on the
                                // automated and the manual path.
                                LornedexWrapperAPI.PPCast_FreeMemory(info.PcIP);
                                LornedexWrapperAPI.PPCast_FreeMemory(GenericPtrInfo);
                                Log.Info("kPP_PPCast_Notify_peerResolved Ends..");
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_CustomDataChannel
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_CustomDataChannel:
                            {
                                // Status 0 means the custom data channel is up, and the host then
                                // asks for default settings. Any other value is logged as a
                                // failure.
                                if (GenericIntValue == 0)
                                {
                                    Log.Info("Custom Data Channal Status: SUCCESS");
                                    if (HostFlag == 1)
                                    {
                                        RequestDefaultSettings();
                                    }
                                }
                                else
                                {
                                    Log.Fatal("Custom Data Channal Status: FAILURE");
                                }
                                break;
                            }
                        #endregion

                        #region kPP_PPCast_Notify_aadDecision
                        case ePP_PPCast_NotifyAppId.kPP_PPCast_Notify_aadDecision:
                            {
                                Log.Info("kPP_PPCast_Notify_aadDecision=" + GenericIntValue);
                                // A value of 0 hides the audio control only while the button Tag
                                // is "UnMuteAudio", as set by audioShareSwitch. A value of 1
                                // always shows it. Other values change nothing.
                                switch (GenericIntValue)
                                {
                                    case 0:
                                        {
                                            if (CMD_StreamAudioStatus.Tag.ToString() == "UnMuteAudio")
                                            {
                                                AudioStreamVisibility = Visibility.Collapsed;
                                            }
                                            break;
                                        }
                                    case 1:
                                        {
                                            AudioStreamVisibility = Visibility.Visible;
                                            break;
                                        }
                                }
                                break;
                            }
                        #endregion

                        // Notification ids with no case are logged with their name, and their
                        // arguments are not used.
                        default:
                            {
                                Log.Info("Unprocessed notification :" + apID);
                                break;
                            }
                    }

                }
                catch (Exception ex)
                {
                    // Exceptions from any case end up here on the UI thread and are only logged.
                    // The rest of that case's steps are not run.
                    Log.Fatal("Method:AppNotifier() Exception: ", ex);
                }
            }));
        }
        #endregion
    }
}
