/*
 * Keeps the session permission flags of a screen-sharing connection in Dic_Permission and applies
 * them to the participant list and toolbar. It also runs the PIN entry popup and a software update
 * download that has an idle timeout. RequestDefaultSettings sends a permission request and shows
 * the loading grid. CustomDataNotifier later reads the native reply on the dispatcher, updates the
 * dictionary through BroadCastMsgProcessor, drives Participants_UserControl, frees the native
 * memory and hides the grid. DownloadUpdates pairs a WebClient with a one-second DispatcherTimer:
 * progress events reset an idle counter, ticks raise it and cancel the download at TimeOutLimit,
 * and the completion handler sets the text the Cancel button acts on.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using CShare.Model;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;


namespace CShare
{
    public partial class MainMenu : INotifyPropertyChanged
    {
        /// <summary>
        /// Asks the connected receiver for session permissions over the wrapper's custom data
        /// channel, passing the receiver's IP and our own. The loading grid is shown only when the
        /// call returns 0. It stays visible until CustomDataNotifier hides it, and while it shows,
        /// IsReceiverListReadyForUpdate returns false.
        /// </summary>
        private void RequestDefaultSettings()
        {
            if (LornedexWrapperAPI.PPCast_SendCustomData(_NetworkConfigurationManagerObj.ConnectedRXIPAddress, LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_SessionPermission, 0, 0, _NetworkConfigurationManagerObj.ConnectedSelfIPAddress) == 0)
            {
                GRD_Loading.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Merges one permission flag into the mask stored for Key. An IsEnabled of 1 sets the bits
        /// and any other value clears them. Example: stored 0b0101 with NewPermission 0b0010 and
        /// IsEnabled 1 gives 0b0111; stored 0b0110 with IsEnabled 0 gives 0b0100.
        /// </summary>
        private void AnalysePermission(string Key, LornedexHeader.ePP_CShare_Permission NewPermission, byte IsEnabled)
        {
            if (Dic_Permission.ContainsKey(Key))
            {
                LornedexHeader.ePP_CShare_Permission mType = Dic_Permission[Key];
                if (IsEnabled == 1)
                {
                    mType |= NewPermission;
                }
                else
                {
                    mType = mType & ~NewPermission;
                }

                Dic_Permission[Key] = mType;
            }
            else
            {
                // A new key stores NewPermission as given, even when IsEnabled is 0.
                Dic_Permission.Add(Key, NewPermission);
            }
        }

        /// <summary>
        /// To determine is specific permission enabled
        /// </summary>
        /// 

        public bool DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission Permission)
        {
            bool returnValue = false;
            // Returns true when any bit of Permission is set in the session mask, so a combined
            // mask needs only one matching bit. Example: stored 0b0110 & asked 0b0011 = 0b0010,
            // which is above 0, so true. With no session entry yet the result is false.
            if (Dic_Permission.ContainsKey(LanguageSupport.CollaborateShare.SessionPermissionKey))
            {
                LornedexHeader.ePP_CShare_Permission type = Dic_Permission[LanguageSupport.CollaborateShare.SessionPermissionKey];
                LornedexHeader.ePP_CShare_Permission result = type & Permission;
                if (result > 0)
                {
                    returnValue = true;
                }
                else
                {
                    returnValue = false;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Applies the current session mask to every participant row. It does nothing until a
        /// session entry exists.
        /// </summary>
        private void LoadAllBroadcastPermissions()
        {
            if (Dic_Permission.ContainsKey(LanguageSupport.CollaborateShare.SessionPermissionKey))
            {
                LornedexHeader.ePP_CShare_Permission type = Dic_Permission[LanguageSupport.CollaborateShare.SessionPermissionKey];
                foreach (ParticipantItem item in ParticipantCollection)
                {
                    Participants_UserControl.DetermineSessionPermission(type, item, 1);
                }
            }
        }
        /// <summary>
        /// Does the same set or clear as AnalysePermission, but only on the session key. When no
        /// entry exists it changes nothing rather than adding one.
        /// </summary>
        private void SaveMyPermission(LornedexHeader.ePP_CShare_Permission NewPermission, byte IsEnabled)
        {
            if (Dic_Permission.ContainsKey(LanguageSupport.CollaborateShare.SessionPermissionKey))
            {
                LornedexHeader.ePP_CShare_Permission type = Dic_Permission[LanguageSupport.CollaborateShare.SessionPermissionKey];
                if (IsEnabled == 1)
                {
                    type |= NewPermission;
                }
                else
                {
                    type = type & ~NewPermission;
                }

                Dic_Permission[LanguageSupport.CollaborateShare.SessionPermissionKey] = type;
            }
        }
        /// <summary>
        /// Updates the session mask differently depending on which side sent the message.
        /// </summary>
        private void BroadCastMsgProcessor(LornedexHeader.ePP_PPCast_FlipMode Type, LornedexHeader.ePP_CShare_Permission NewPermission, byte IsEnabled)
        {
            switch (Type)
            {
                // From a sender, a single flag is toggled into the existing mask. The message is
                // ignored when there is no entry yet.
                case LornedexHeader.ePP_PPCast_FlipMode.kPP_PPCast_FlipSender:
                    if (Dic_Permission.ContainsKey(LanguageSupport.CollaborateShare.SessionPermissionKey))
                    {
                        LornedexHeader.ePP_CShare_Permission mType = Dic_Permission[LanguageSupport.CollaborateShare.SessionPermissionKey];
                        if (IsEnabled == 1)
                        {
                            mType |= NewPermission;
                        }
                        else
                        {
                            mType = mType & ~NewPermission;
                        }

                        Dic_Permission[LanguageSupport.CollaborateShare.SessionPermissionKey] = mType;
                    }
                    break;
                // From a receiver, the whole mask is replaced or added and IsEnabled is ignored,
                // so the receiver's value overrides anything stored.
                case LornedexHeader.ePP_PPCast_FlipMode.kPP_PPCast_FlipReceiver:
                    if (Dic_Permission.ContainsKey(LanguageSupport.CollaborateShare.SessionPermissionKey))
                    {
                        Dic_Permission[LanguageSupport.CollaborateShare.SessionPermissionKey] = NewPermission;
                    }
                    else
                    {
                        Dic_Permission.Add(LanguageSupport.CollaborateShare.SessionPermissionKey, NewPermission);
                    }
                    break;
            }
        }

        /// <summary>
        /// Native callback. All work is queued to the Dispatcher at Render priority, and the native
        /// buffer behind pPermissionSetting is read and freed only inside that queued delegate.
        /// </summary>
        private void CustomDataNotifier(IntPtr pPermissionSetting, LornedexHeader.ePP_PPCast_CustomDataChannelMessageType MessageType)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(delegate()
            {
                Log.Info("Permission Received");
                //CustomData is acknowledged so we no longer require to transmit CustomData
                if ((MessageType & LornedexHeader.ePP_PPCast_CustomDataChannelMessageType.eMessageAcknowledge) > 0)
                {
                    Log.Info("Acknowledgement Success");
                }

                //CustomData has arrived so we process it 
                else if ((MessageType & LornedexHeader.ePP_PPCast_CustomDataChannelMessageType.eMessageTransmit) > 0)
                {
                    // ParticipantListLock is held across the struct read and all participant
                    // changes, so other holders of the same lock never see a partial update.
                    lock (ParticipantListLock)
                    {
                        Int64 iSize = Marshal.SizeOf(typeof(LornedexStructure.CustomDataTransmitterToUI));
                        // Copies the native struct into a managed value before any field is read.
                        LornedexStructure.CustomDataTransmitterToUI stCustomData = (LornedexStructure.CustomDataTransmitterToUI)Marshal.PtrToStructure(pPermissionSetting, typeof(LornedexStructure.CustomDataTransmitterToUI));
                        Log.Info("Permission Sent From =" + stCustomData.SenderMode + " Permission=" + stCustomData.PermissionType);
                        //Permission sent by Sender
                        if ((stCustomData.SenderMode == LornedexHeader.ePP_PPCast_FlipMode.kPP_PPCast_FlipSender))
                        {
                            // The feature bit is tested by casting the permission feature enum to
                            // the channel feature enum. When the bit is set, the session mask is
                            // also updated before the participant control analyses the flag; both
                            // branches still call AnalysePermissions.
                            if ((stCustomData.nAdditionalFeature & (LornedexHeader.ePP_PPCast_CustomDataChannel_AdditionalFeature)LornedexHeader.ePP_CShare_AdditionalFeatures.kPP_CShare_AdditionalFeatures_BroadcastUserPermission) > 0)
                            {
                                BroadCastMsgProcessor(stCustomData.SenderMode, stCustomData.PermissionType, stCustomData.IsPermissionEnabled);
                                Participants_UserControl.AnalysePermissions(stCustomData.PermissionType, stCustomData.IsPermissionEnabled);
                            }
                            else
                            {
                                Participants_UserControl.AnalysePermissions(stCustomData.PermissionType, stCustomData.IsPermissionEnabled);
                            }

                            // The toolbar is updated for every sender-mode message, whether or not
                            // the feature bit was set.
                            Participants_UserControl.SetToolbarControlsPermission(stCustomData.PermissionType, stCustomData.IsPermissionEnabled);
                        }
                        //Host Permission Received at receiver side
                        else if (stCustomData.SenderMode == LornedexHeader.ePP_PPCast_FlipMode.kPP_PPCast_FlipReceiver)
                        {
                            // A stream-control grant from the receiver replaces the session mask.
                            // Our own row's host and stream controls are then collapsed before
                            // DetermineSessionPermission is applied with the new mask.
                            if ((stCustomData.PermissionType & LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl) > 0)
                            {
                                BroadCastMsgProcessor(stCustomData.SenderMode, stCustomData.PermissionType, stCustomData.IsPermissionEnabled);

                                var myself = ParticipantCollection.Where(x => x.IsSelfIP == 1);
                                // Where never returns null, so the Count check alone decides. The
                                // own row is the first participant with IsSelfIP == 1.
                                if (myself != null && myself.Count() > 0)
                                {
                                    ParticipantItem senderMe = myself.FirstOrDefault();
                                    senderMe.HostStreamControlCheckboxCheckedVisibility = Visibility.Collapsed;
                                    senderMe.HostStreamControlCheckboxNormalVisibility = Visibility.Collapsed;
                                    senderMe.StreamControlVisibility = Visibility.Collapsed;
                                    senderMe.AnnotateVisibility = Visibility.Collapsed;
                                    senderMe.ViewLayoutVisibility = Visibility.Collapsed;
                                    senderMe.SaveWhiteBoardVisibility = Visibility.Collapsed;
                                    Participants_UserControl.DetermineSessionPermission(stCustomData.PermissionType, senderMe, 1);
                                }
                            }

                            // The session-permission bit marks this side as host. The message then
                            // carries SendersCount per-sender records.
                            if ((stCustomData.PermissionType & LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_SessionPermission) > 0)
                            {
                                isHost = true;

                                if (stCustomData.SendersCount > 0)
                                {
                                    // The records form one contiguous native block, and record i
                                    // starts at base + structSize * i. Example: with a structSize
                                    // of 16, record 2 starts at offset 32.
                                    Int64 structSize = Marshal.SizeOf(typeof(LornedexStructure.SenderPermissionUI));
                                    for (int iSenderLoop = 0; iSenderLoop < stCustomData.SendersCount; iSenderLoop++)
                                    {
                                        LornedexStructure.SenderPermissionUI StSenderUIInfo = (LornedexStructure.SenderPermissionUI)Marshal.PtrToStructure(new IntPtr(stCustomData.aSenderPermissionUI.ToInt64() + structSize * iSenderLoop), typeof(LornedexStructure.SenderPermissionUI));
                                        if (StSenderUIInfo.pcSenderIP != IntPtr.Zero)
                                        {
                                            // Copies the IP into a managed string so it stays
                                            // usable after the native string is freed below.
                                            string IP = string.Copy(Marshal.PtrToStringAnsi(StSenderUIInfo.pcSenderIP));
                                            // A record whose IP equals the session key carries the
                                            // session mask. Because this is receiver mode, the
                                            // mask is replaced, then pushed to all participants.
                                            if (IP.Equals(LanguageSupport.CollaborateShare.SessionPermissionKey))
                                            {
                                                BroadCastMsgProcessor(stCustomData.SenderMode, StSenderUIInfo.PermissionType, stCustomData.IsPermissionEnabled);
                                                LoadAllBroadcastPermissions();
                                            }
                                            else
                                            {
                                                // Any other record is matched to a participant by
                                                // PcIp, and only its stream-control bit is used.
                                                // That bit sets both the participant's stream
                                                // permission and the toolbar's stream control to 1
                                                // or 0.
                                                var item = ParticipantCollection.Where(x => x.PcIp.Equals(IP));
                                                if (item != null && item.Count() > 0)
                                                {
                                                    ParticipantItem participant = item.FirstOrDefault();
                                                    LornedexHeader.ePP_CShare_Permission streamControl = StSenderUIInfo.PermissionType & LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl;
                                                    participant.StreamControlVisibility = Visibility.Collapsed;
                                                    if (streamControl > 0)
                                                    {
                                                        Participants_UserControl.SetStreamPermission(participant, 1, 0);
                                                        Participants_UserControl.SetToolbarControlsPermission(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl, 1);
                                                    }
                                                    else
                                                    {
                                                        Participants_UserControl.SetStreamPermission(participant, 0, 0);
                                                        Participants_UserControl.SetToolbarControlsPermission(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl, 0);
                                                    }
                                                }
                                            }

                                            // Each non-null IP string is freed after use. Records
                                            // with a zero pointer are skipped and have nothing to
                                            // free.
                                            LornedexWrapperAPI.PPCast_FreeMemory(StSenderUIInfo.pcSenderIP);
                                        }
                                    }

                                    // The record array is freed after the loop, and only when
                                    // SendersCount was above 0.
                                    LornedexWrapperAPI.PPCast_FreeMemory(stCustomData.aSenderPermissionUI);
                                }
                            }

                            if ((stCustomData.PermissionType & LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_AdditionalStreamControl) > 0)
                            {
                            }
                        }
                        else
                        {
                            // Any other sender mode is only logged; the buffer is still freed just
                            // below.
                            Log.Fatal("Invalid sender mode, Permission Sent From =" + stCustomData.SenderMode + " Permission=" + stCustomData.PermissionType);
                        }
                        // Frees the reply buffer on all three sender-mode branches. This happens
                        // only for transmit messages, not acknowledges.
                        LornedexWrapperAPI.PPCast_FreeMemory(pPermissionSetting);
                    }
                    // Runs after the lock is released, once per transmit message.
                    Participants_UserControl.VerifyStreamControlCheckBox();
                }
                // Hidden for every message type, acknowledges included. This ends the wait that
                // RequestDefaultSettings started.
                GRD_Loading.Visibility = Visibility.Hidden;
            }));
        }

        private void HostRolePermissionProcessor(String _Key, LornedexHeader.ePP_CShare_Permission _PermissionType)
        {
        }

        #region Pin Popup Event Handler

        /// <summary>
        /// Rejects any typed text that is not all digits. Copy, cut and paste are blocked in
        /// TXT_Pin_PreviewExecuted, so typed digits are the only way in. The first digit typed into
        /// an empty box floats the label up.
        /// </summary>
        private void TXT_Pin_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex _Integer = new Regex("^[0-9]+$");
            if (!_Integer.IsMatch(e.Text))
            {
                e.Handled = true;
            }
            else if (TXT_Pin.Text.Trim().Count() <= 0)
            {
                AnimateLabelControlUp(ref lblPIN);
            }
        }

        private void TXT_Pin_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter submits only while the button is enabled, which needs four or more characters.
            // IsPinPopupPerforming must be set before the popup closes so that Popup_PIN_Closed
            // skips ResetPinPopup and the PIN is not cleared first.
            if (e.Key.Equals(Key.Return) && CMD_PinSubmit.IsEnabled) // For direct connection with Host
            {
                IsPinPopupPerforming = true;

                Popup_PIN.IsOpen = false;
                FlipRequestPINAuthentication(TXT_Pin.Text.Trim(), _NetworkConfigurationManagerObj.ConnectedNetworkConfigId);
                return;
            }
            else if (TXT_Pin.Text.Trim().Count() <= 0)
            {
                AnimateLabelControlDown(ref lblPIN, ref TXT_Pin);
            }
            else if (lblPIN.Margin.Top == 15)
            {
                AnimateLabelControlUp(ref lblPIN);
            }

            // Uses the trimmed length after the key is released, so backspace is counted too.
            // Example: "123" keeps the button disabled, while "1234" enables it and swaps in the
            // enabled template.
            if (TXT_Pin.Text.Trim().Count() > 3)
            {
                CMD_PinSubmit.IsEnabled = true;
                CMD_PinSubmit.Template = (ControlTemplate)Resources["Template_CMD_SubmitEnable"];
            }
            else
            {
                CMD_PinSubmit.IsEnabled = false;
                CMD_PinSubmit.Template = (ControlTemplate)Resources["Template_CMD_SubmitDisable"];
            }
        }

        /// <summary>
        /// Same path as pressing Enter. The flag is set before closing so the close handler leaves
        /// the PIN intact.
        /// </summary>
        private void CMD_PinSubmit_Click(object sender, RoutedEventArgs e)
        {
            IsPinPopupPerforming = true;

            Popup_PIN.IsOpen = false;
            FlipRequestPINAuthentication(TXT_Pin.Text.Trim(), _NetworkConfigurationManagerObj.ConnectedNetworkConfigId);
        }

        /// <summary>
        /// Clears the previous error and focuses the box. It then places the popup's arrow
        /// triangles relative to RxIdentifyButton.
        /// </summary>
        private void Popup_PIN_Opened(object sender, EventArgs e)
        {
            GRD_Loading.Visibility = Visibility.Hidden;
            LBL_PinPopup_ErrorText.Text = String.Empty;
            TXT_Pin.Focus();
            RemoveShadowForRx(LornedexHeader.eRxPopup.Pin);
            //Setting position of triangle
            FinalizeTrianglePosition("PinPopup_PolyTriangle", "PinPopup_PolyInverseTriangle", "PinPopup_RightPolyTriangle", "PinPopup_LeftPolyTriangle",
                "ST_PopupPinParentContainer", ref Popup_PIN, ref RxIdentifyButton);
        }

        /// <summary>
        /// Restores the shadow only when IsShadowToBeShown agrees. The PIN popup is reset only when
        /// it closed without a submit, for example by Escape.
        /// </summary>
        private void Popup_PIN_Closed(object sender, EventArgs e)
        {
            if (IsShadowToBeShown())
            {
                ShowShadowForRx(LornedexHeader.eRxPopup.Pin);
            }

            if (!IsPinPopupPerforming)
            {
                ResetPinPopup();
            }
        }

        /// <summary>
        /// Returns the popup to its initial state. The margin (15,15,0,10) is the resting position
        /// that AnimateLabelControlUp and TXT_Pin_KeyUp detect through Top == 15.
        /// </summary>
        private void ResetPinPopup()
        {
            CMD_PinSubmit.IsEnabled = false;
            lblPIN.Margin = new Thickness(15, 15, 0, 10);
            lblPIN.FontSize = RxPinPopup_Lbl_Pin_Normal_FontSize;
            TXT_Pin.Clear();
            TXT_Pin.Focus();
            CMD_PinSubmit.Template = (ControlTemplate)Resources["Template_CMD_SubmitDisable"];
        }

        private void ClosePopupOnConnectionSuccess()
        {
            // Flags are cleared first, so the Popup_PIN_Closed handler raised by ClosePinPopup
            // below runs ResetPinPopup.
            ResetPerformingFlags();

            ShowShadowForRx(LornedexHeader.eRxPopup.None);
            ResetAllPopup();
            CloseConnectViaIp();

            RxIdentifyButton = null;
            ClosePinPopup();
            Popup_SoftwareUpdate.IsOpen = false;
        }

        /// <summary>
        /// Clears every popup's submit-in-progress flag, so each popup's close handler resets it on
        /// the next close.
        /// </summary>
        private void ResetPerformingFlags()
        {
            IsConnectViaIpPopupPerforming = false;
            IsPinPopupPerforming = false;
            IsSoftwareUpdatePerforming = false;
            IsErrorPopupPerforming = false;
        }
        private void ClosePinPopup()
        {
            Popup_PIN.IsOpen = false;
        }

        #endregion Pin Popup Event Handler

        #region ConnectViaIp
        private void CloseConnectViaIp()
        {
            // Clearing IsLookingForConnection lets IsReceiverListReadyForUpdate return true again.
            IsLookingForConnection = false;
            Popup_ConnectViaIP.IsOpen = false;
        }
        #endregion

        private void CancelConnection()
        {
            // A nonzero return is treated as failure and is only logged.
            if (LornedexWrapperAPI.PPCast_Sender_FlipCancelConnection() != 0)
            {
                Log.Fatal("LornedexWrapperAPI.PPCast_Sender_FlipCancelConnection() failed");
            }
        }

        /// <summary>
        /// Shows ErrorString in the label and clears it after 3 seconds with a timer that stops on
        /// its first tick. Subscribing after Start works because the tick cannot run on the UI
        /// thread before this method returns.
        /// </summary>
        private void FadeInputErrorDialog(string ErrorString, ref TextBlock ErrorLabel)
        {
            TextBlock _textBlock = ErrorLabel;
            _textBlock.Text = ErrorString;
            var timer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(3.0) };
            timer.Start();
            timer.Tick += (_sender, args) =>
            {
                _textBlock.Text = "";
                timer.Stop();
            };
        }

        /// <summary>
        /// Blocks clipboard commands on the PIN box so only typed digits reach it.
        /// </summary>
        private void TXT_Pin_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Cut || e.Command == ApplicationCommands.Paste)
            {
                e.Handled = true; // this will disable the operation
            }
        }

        #region ForDualContent

        /// <summary>
        /// Holds back receiver list updates while any popup is open, a connection search is
        /// running, or the loading grid is visible.
        /// </summary>
        private bool IsReceiverListReadyForUpdate()
        {
            bool returnValue = true;
            if (Popup_PIN.IsOpen || Popup_ConnectViaIP.IsOpen || Popup_SoftwareUpdate.IsOpen
                || Popup_Error.IsOpen || IsLookingForConnection
                || GRD_Loading.Visibility == Visibility.Visible)
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the update popup to its starting state. It stops the timer, disposes the client,
        /// deletes the downloaded file and clears all flags, so the next DownloadUpdates starts
        /// fresh.
        /// </summary>
        private void ResetDownloadUI()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer = null;
            }
            if (client != null)
            {
                client.Dispose();
                client = null;
            }
            DeleteDownloadedFile();

            _IsTimedOut = false;
            _TimeOutCounter = 0;
            _IsDownloadCompleted = false;
            _IsDownloadCancelled = false;

            ST_DownloadInProgress.Visibility = Visibility.Visible;
            ST_DownloadCompleted.Visibility = Visibility.Hidden;
            txt_title.Text = LanguageSupport.CollaborateShare.Software_update_download;
            txt_DownloadCompletedText.Text = string.Empty;
            CMD_Cancel.Content = LanguageSupport.CollaborateShare.Cancel;
        }

        #region Timer

        /// <summary>
        /// Ticks once per second; each tick counts one second without download progress.
        /// </summary>
        private void InitializeTimer()
        {
            _timer = new DispatcherTimer();
            _timer.Interval = TimeSpan.FromSeconds(1);
            _timer.Tick += _timer_Tick;
            _timer.Start();
        }

        /// <summary>
        /// The counter rises by one per tick, and DownloadProgressChanged sets it back to 0. It
        /// therefore counts seconds since the last progress. A tick then checks for a timeout or a
        /// pending cancel.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            lock (LockTimerCounter)
            {
                _TimeOutCounter++;
                StopAndDestroyTimer();
            }
        }

        /// <summary>
        /// Deletes the file at the same path DownloadUpdates writes to. IO and access errors are
        /// logged rather than thrown. The timer is stopped here only when the file existed and was
        /// deleted.
        /// </summary>
        private void DeleteDownloadedFile()
        {
            string file_path = LornedexConstants.BaseDirectory + "LornedexCollaborateShareWin86_35.exe";
            if (File.Exists(file_path))
            {
                try
                {
                    File.Delete(file_path);
                    if (_timer != null)
                    {
                        _timer.Stop();
                        _timer.Tick -= _timer_Tick;
                        _timer = null;
                    }
                }
                catch (IOException exp)
                {
                    Log.Fatal("Exclude Process Exception" + exp.Message);
                }
                catch (UnauthorizedAccessException exp)
                {
                    Log.Fatal("Exclude Process Exception" + exp.Message);
                }
            }
        }

        private void StopAndDestroyTimer()
        {
            lock (LockDownloadFile)
            {
                // Once the idle counter reaches TimeOutLimit before completion, _IsTimedOut is set
                // before CancelAsync so the completion handler shows timeout text. The completed
                // flag stops a finished download from being cancelled.
                if (_TimeOutCounter >= TimeOutLimit && !_IsDownloadCompleted)
                {
                    _IsTimedOut = true;
                    if (client != null)
                    {
                        client.CancelAsync();
                    }
                }
                // After a cancel or an error, the next tick disposes the client and removes the
                // partial file.
                if (_IsDownloadCancelled)
                {
                    if (client != null)
                    {
                        client.Dispose();
                        client = null;
                    }
                    DeleteDownloadedFile();
                }
            }
        }

        #endregion

        private void CMD_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // After completion, the button reads Restart on success or Close otherwise, set by the
            // completion handler. Success flags the instance for update launch and shuts down; a
            // cancel or error resets the popup instead.
            if (_IsDownloadCompleted)
            {
                GRD_LoadingMasked.Visibility = Visibility.Hidden;
                BD_SoftwareUpdateProgress.Visibility = Visibility.Hidden;
                if (!_IsDownloadCancelled)
                {
                    GetInstance().Deinit = true;
                    GetInstance().LaunchUpdates = true;
                    GetInstance().InitiateEntireShutDown();
                }
                else
                {
                    ResetDownloadUI();
                }
            }
            else if (client != null)
            {
                client.CancelAsync();
            }
        }

        /// <summary>
        /// Escape after completion only hides and resets, even after a success, so it never starts
        /// the restart that the Cancel button would. Before completion it cancels the download.
        /// </summary>
        private void BD_SoftwareUpdateProgress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (_IsDownloadCompleted)
                {
                    GRD_LoadingMasked.Visibility = Visibility.Hidden;
                    BD_SoftwareUpdateProgress.Visibility = Visibility.Hidden;
                    ResetDownloadUI();
                }
                else if (client != null)
                {
                    client.CancelAsync();
                }
            }
        }

        private void DownloadUpdates(string _url)
        {
            // The timer starts before the download, so idle time is counted from the start of the
            // request.
            GRD_LoadingMasked.Visibility = Visibility.Visible;
            BD_SoftwareUpdateProgress.Visibility = Visibility.Visible;
            CMD_Cancel.Focus();
            InitializeTimer();
            client = new WebClient();
            // Runs for success, cancel and error alike. It always sets _IsDownloadCompleted, which
            // stops further timeout cancels and turns the Cancel button into Close or Restart.
            client.DownloadFileCompleted += delegate (object s, AsyncCompletedEventArgs e)
            {
                lock (LockDownloadFile)
                {
                    _IsDownloadCompleted = true;
                    ST_DownloadInProgress.Visibility = Visibility.Hidden;
                    ST_DownloadCompleted.Visibility = Visibility.Visible;
                    if (!e.Cancelled && e.Error == null)
                    {
                        txt_title.Text = LanguageSupport.CollaborateShare.DownloadCompletedLine1;
                        txt_DownloadCompletedText.Text = LanguageSupport.CollaborateShare.DownloadCompletedLine2;
                        CMD_Cancel.Content = LanguageSupport.CollaborateShare.CMD_Restart;
                    }
                    else if (e.Cancelled)
                    {
                        if (_IsTimedOut)
                        {
                            txt_title.Text = LanguageSupport.CollaborateShare.Software_Update_TimeoutTitle;
                            txt_DownloadCompletedText.Text = LanguageSupport.CollaborateShare.Software_Update_TimeoutContent;
                            CMD_Cancel.Content = LanguageSupport.CollaborateShare.Close;
                        }
                        else
                        {
                            txt_title.Text = LanguageSupport.CollaborateShare.Software_Update_DownloadCancelledTitle;
                            txt_DownloadCompletedText.Text = LanguageSupport.CollaborateShare.Software_Update_DownloadCancelled_Content;
                            CMD_Cancel.Content = LanguageSupport.CollaborateShare.Close;
                        }
                        _IsDownloadCancelled = true;
                    }
                    else if (e.Error != null && e.Error.Message != null)
                    {
                        _IsDownloadCancelled = true;
                        txt_title.Text = LanguageSupport.CollaborateShare.Error;
                        txt_DownloadCompletedText.Text = e.Error.Message;
                        if (e.Error.Message.ToLower().Equals(LanguageSupport.CollaborateShare.WebClient_FileAccess_Error))
                        {
                            txt_DownloadCompletedText.Text = LanguageSupport.CollaborateShare.Software_Update_WebclientError;
                        }
                        CMD_Cancel.Content = LanguageSupport.CollaborateShare.Close;
                    }
                    CMD_Cancel.Focus();
                }
            };
            // Every progress event updates the bar and resets the idle counter under both locks.
            client.DownloadProgressChanged += delegate (object s1, DownloadProgressChangedEventArgs e1)
            {
                lock (LockDownloadFile)
                {
                    PG_DownloadStatus.Value = e1.ProgressPercentage;
                    txt_Percentage.Text = e1.ProgressPercentage.ToString() + "%";
                    lock (LockTimerCounter)
                    {
                        _TimeOutCounter = 0;
                    }
                }
            };
            // Writes to the same path that DeleteDownloadedFile removes.
            client.DownloadFileAsync(new Uri(_url), LornedexConstants.BaseDirectory + "LornedexCollaborateShareWin86_35.exe");
        }
        #endregion

        #region Animation

        private void AnimateLabelControlUp(ref TextBlock ParamTxtBlock)
        {
            TextBlock Lbl_GenericControl = ParamTxtBlock;
            // Runs only from the resting top of 15, so repeated calls do not restart the
            // animation. FillBehavior.Stop releases the animated value at the end, so Completed
            // sets the local Margin to (15,-5,0,0). Without that the label would snap back, and
            // later Top checks would read 15.
            if (Lbl_GenericControl.Margin.Top == 15)
            {
                //Label_Animation
                Lbl_GenericControl.FontSize = RxPinPopup_Lbl_Pin_Minimized_FontSize;
                ThicknessAnimation animation = new ThicknessAnimation
                {
                    From = new Thickness(15, 15, 0, 10),
                    To = new Thickness(15, -5, 0, 0),
                    BeginTime = TimeSpan.FromSeconds(0.0),
                    Duration = TimeSpan.FromSeconds(0.05),
                    FillBehavior = FillBehavior.Stop,
                };
                animation.Completed += delegate (object s, EventArgs a)
                {
                    Lbl_GenericControl.Margin = new Thickness(15, -5, 0, 0);
                };
                Lbl_GenericControl.BeginAnimation(StackPanel.MarginProperty, animation);
            }
        }
        private void AnimateLabelControlDown(ref TextBlock ParamTxtBlock, ref TextBox ParamTxtBox)
        {
            TextBlock Lbl_GenericControl = ParamTxtBlock;
            TextBox Txt_GenericControl = ParamTxtBox;
            // Runs only when the label is floated at top -5 and the box is empty. It reverses the
            // float over 0.1 seconds and again stores the end margin on completion.
            if (Lbl_GenericControl.Margin.Top == -5 && String.IsNullOrEmpty(Txt_GenericControl.Text))
            {
                //LabelPin_Animation
                Lbl_GenericControl.FontSize = RxPinPopup_Lbl_Pin_Normal_FontSize;
                ThicknessAnimation animation = new ThicknessAnimation
                {
                    From = new Thickness(15, -5, 0, 0),
                    To = new Thickness(15, 15, 0, 10),
                    BeginTime = TimeSpan.FromSeconds(0.0),
                    Duration = TimeSpan.FromSeconds(0.1),
                    FillBehavior = FillBehavior.Stop,
                };
                animation.Completed += delegate (object s, EventArgs a)
                {
                    Lbl_GenericControl.Margin = new Thickness(15, 15, 0, 10);
                };
                Lbl_GenericControl.BeginAnimation(StackPanel.MarginProperty, animation);
            }
        }

        private void Popup_PIN_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting IsPinPopupPerforming, so Popup_PIN_Closed resets the
            // PIN popup.
            Popup _PopupPin = sender as Popup;
            if (e.Key == Key.Escape)
            {
                _PopupPin.IsOpen = false;
            }
        }
        #endregion Animation
    }
}
