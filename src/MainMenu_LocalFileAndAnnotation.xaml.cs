/*
 * Handles several jobs of the main window: it sets per-participant control visibility from host
 * status and permissions, opens a local media or document file and classifies it before
 * auto-playing it, and shows a reusable error banner under the title bar. It also drives the
 * native annotation (whiteboard) SDK. AnnotationNotifier receives SDK callbacks, marshals them to
 * the UI thread, and keeps OC_AnnotationThumbnail in step with the thumbnail arrays the SDK hands
 * over. InitializeSptAnnotation must run before any other annotation call, because it registers
 * that callback and the host window handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using CShare.LanguageSupport;
using CShare.Model;
using System.Windows.Controls;
using CShare.Properties;
using Path = System.IO.Path;

namespace CShare
{
    /// <summary>
    /// Interaction logic for MainMenu.xaml
    /// </summary>
    public partial class MainMenu : Window, System.ComponentModel.INotifyPropertyChanged
    {
        #region Private Functions
        /// <summary>
        /// Rebuilds the visibility flags of every entry in ParticipantCollection, so it should be
        /// re-run whenever host status or permissions change. Each pass first collapses both host
        /// stream-control checkbox visuals. Then the local participant (IsSelfIP == 1), remote
        /// hosts and remote non-hosts are handled in three different ways.
        /// </summary>
        private void HostAndNonHostUIAttendeesListContentProcessor()
        {
            foreach (var participant in ParticipantCollection)
            {
                participant.HostStreamControlCheckboxCheckedVisibility = Visibility.Collapsed;
                participant.HostStreamControlCheckboxNormalVisibility = Visibility.Collapsed;
                // The local participant's controls follow the permissions this client holds. Other
                // participants are judged only by their IsHost flag.
                if (participant.IsSelfIP != 1)
                {
                    // A remote host always shows all four controls, and its permissions are left
                    // untouched.
                    if (participant.IsHost == 1)
                    {
                        participant.StreamControlVisibility = Visibility.Visible;
                        participant.AnnotateVisibility = Visibility.Visible;
                        participant.ViewLayoutVisibility = Visibility.Visible;
                        participant.SaveWhiteBoardVisibility = Visibility.Visible;
                    }
                    else
                    {
                        // A remote non-host has its stream, annotate, view-layout and
                        // save-whiteboard permissions set to 0 through Participants_UserControl.
                        // That helper decides the resulting visibility.
                        Participants_UserControl.SetStreamPermission(participant, 0, 0);
                        Participants_UserControl.SetAnnotatePermission(participant, 0);
                        Participants_UserControl.SetViewLayoutPermission(participant, 0);
                        Participants_UserControl.SetSaveWhiteBoardPermission(participant, 0);
                    }
                }
                else
                {
                    // Each of the four controls is shown only when DeterminePermissionEnabled
                    // reports the matching permission as enabled for this client.
                    participant.StreamControlVisibility = DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl)
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    participant.AnnotateVisibility = DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_Annotate)
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    participant.ViewLayoutVisibility = DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_ViewLayout)
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    participant.SaveWhiteBoardVisibility = DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_SaveWhiteBoard)
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                }
            }
        }

        #endregion
        #region Event Functions
        /// <summary>
        /// Lets the user pick a local file, records its path in MediaFilePath and its category in
        /// MediaFileType, then calls AutoPlayStream. Only the first entry of
        /// SharedWindowItemCollection is checked for a running stream. If that collection is empty,
        /// the indexer throws, and the catch block shows the message in a message box.
        /// </summary>
        private void CMD_LocalFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // While the first shared window is Playing or Paused, the full-screen window is
                // hidden so it does not cover the modal dialog. It is made visible again after the
                // dialog closes.
                if (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Playing
                    || SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().Visibility = Visibility.Hidden;
                }
                // The filter has one entry, so images, audio, video, Office files and PDFs are all
                // listed together.
                Microsoft.Win32.OpenFileDialog DialogWindow = new Microsoft.Win32.OpenFileDialog
                {
                    Title = CollaborateShare.SelectFile,
                    Filter = "Image, Audio, Video, Office and Pdf Files (*.jpg, *.png, *.gif, *.tiff, *.jpeg, " +
                            "*.mkv, *.flv, *.avi, *.mov, *.wmv, *.wma, *.MP4, *.webm, *.ts,*.aac, *.mp3, " +
                            "*.doc, *.docx, *.docm, *.dotx, *.docb, *.xls, *.xlx, *.xlsx, *.xlsm, *.xlsb, " +
                            "*.ppt, *.pptx, *.ppsx, *.pps, *.pdf)" +
                            "|*.jpg;*.png;*.gif; *.tiff;*.jpeg;" +
                            "*.mkv;*.flv;*.avi;*.mov;*.wmv; *.wma; *.MP4;*.webm;*.ts;*.aac;*.mp3;" +
                            " *.doc; *.docx; *.docm; *.dotx; *.docb; *.xls; *.xlx; *.xlsx; *.xlsm; *.xlsb; *.ppt; *.pptx; *.ppsx; *.pps*; *.pdf;"
                };
                // ShowDialog returns a nullable bool, so Cancel (false) and null both skip the
                // path, the type and AutoPlayStream, and the previous MediaFilePath is kept.
                if (DialogWindow.ShowDialog() == true)
                {
                    // Backslashes become forward slashes before the path is stored. For example,
                    // C:\Media\Clip.MP4 is stored as C:/Media/Clip.MP4.
                    MediaFilePath = DialogWindow.FileName.Replace(@"\", "/");
                    // The extension is lower-cased so that matching ignores case. For example,
                    // ".MP4" becomes ".mp4" and falls into the Video branch. A file with no
                    // extension gives an empty string and ends in the None branch.
                    string SelectedFileExtension = Path.GetExtension(MediaFilePath).ToLowerInvariant();
                    if (SelectedFileExtension == ".jpg" || SelectedFileExtension == ".png"
                        || SelectedFileExtension == ".gif" || SelectedFileExtension == ".tiff"
                        || SelectedFileExtension == ".jpeg")
                    {
                        MediaFileType = LornedexConstants.SelectedMediaFileType.Image;
                    }
                    else if (SelectedFileExtension == ".mkv" || SelectedFileExtension == ".flv"
                            || SelectedFileExtension == ".avi" || SelectedFileExtension == ".mov"
                            || SelectedFileExtension == ".wmv" || SelectedFileExtension == ".wma"
                            || SelectedFileExtension == ".mp4"
                            || SelectedFileExtension == ".webm"
                            || SelectedFileExtension == ".ts" || SelectedFileExtension == ".aac"
                            || SelectedFileExtension == ".mp3")
                    {
                        // Audio-only extensions (.wma, .aac, .mp3) share the Video category with
                        // real video formats, so they take the same playback path.
                        MediaFileType = LornedexConstants.SelectedMediaFileType.Video;
                    }
                    else if (SelectedFileExtension == ".doc" || SelectedFileExtension == ".docx"
                            || SelectedFileExtension == ".docm" || SelectedFileExtension == ".dotx"
                            || SelectedFileExtension == ".docb" || SelectedFileExtension == ".xls"
                            || SelectedFileExtension == ".xlx" || SelectedFileExtension == ".xlsx"
                            || SelectedFileExtension == ".xlsm" || SelectedFileExtension == ".xlsb"
                            || SelectedFileExtension == ".ppt" || SelectedFileExtension == ".pptx"
                            || SelectedFileExtension == ".ppsx" || SelectedFileExtension == ".pps"
                            || SelectedFileExtension == ".pdf")
                    {
                        // Word, Excel, PowerPoint and PDF extensions are all grouped as
                        // ContentFile.
                        MediaFileType = LornedexConstants.SelectedMediaFileType.ContentFile;
                    }
                    else
                    {
                        // An extension outside these lists is shared with no known type, never
                        // with the previous pick's.
                        MediaFileType = LornedexConstants.SelectedMediaFileType.None;
                    }
                    // AutoPlayStream runs only after a file was accepted, and it reads the
                    // MediaFilePath and MediaFileType set just above.
                    AutoPlayStream();
                }
                // The stream status is checked again here rather than reused, because
                // AutoPlayStream may have started or changed the stream while the dialog was
                // handled.
                if (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Playing
                    || SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                // Any failure in this handler, including one from AutoPlayStream, is reported to
                // the user with its message text and is not logged.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// To Show the Cursor is
        /// Busy, while Streaming is 
        /// Getting Started/Going to be
        /// Stop.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>


        private void GRD_Loading_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // OverrideCursor applies to the whole application, so the wait cursor shows over every
            // window until GRD_Loading is hidden again. Setting it to null restores each element's
            // own cursor.
            if (GRD_Loading.IsVisible)
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            }
            else
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Shows up to two lines of error text in a single GenericErrorMessageWindow that is
        /// created on first use and then reused. Later calls while it exists only replace the text
        /// and restart its timer, so each new error gets a full display interval.
        /// </summary>
        private void ShowErrorMessageWindow(string ErrorMessage1, string ErrorMessage2)
        {
            try
            {
                if (GenericErrorMessageWindowObj == null)
                {
                    // The banner is owned by this window, is as tall as the title bar, and is
                    // placed just below it by SetErrorMessageWindowPosition.
                    GenericErrorMessageWindowObj = new GenericErrorMessageWindow
                    {
                        Owner = this,
                        Height = GRD_TitlebarMain.ActualHeight
                    };
                    SetErrorMessageWindowPosition();

                    GenericErrorMessageWindowObj.lblErrorMsg.FontSize = Font_Size((25));
                    GenericErrorMessageWindowObj.lblErrorMsg2.FontSize = Font_Size((25));

                    GenericErrorMessageWindowObj.Show();
#pragma warning disable CA1416 // Validate platform compatibility
                    // Showing the banner takes focus, so focus is handed back to the main window
                    // right away.
                    Focus();
#pragma warning restore CA1416 // Validate platform compatibility
                }
                else
                {
                    ResetErrorMessageTimer();
                }
                GenericErrorMessageWindowObj.lblErrorMsg.Text = ErrorMessage1;
                // An empty second message collapses the second label, so only one line is shown. A
                // null second message throws on Length, and the catch block logs it.
                if (ErrorMessage2.Length <= 0)
                {
                    GenericErrorMessageWindowObj.lblErrorMsg2.Visibility = Visibility.Collapsed;
                }
                else
                {
                    GenericErrorMessageWindowObj.lblErrorMsg2.Visibility = Visibility.Visible;
                    GenericErrorMessageWindowObj.lblErrorMsg2.Text = ErrorMessage2;
                }
            }
            catch (Exception ex)
            {
                Log.Fatal("ShowErrorMessageWindow exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Restarts the banner's auto-hide timer. Removing the handler before adding it keeps
        /// exactly one Tick subscription, because delegates with the same target and method compare
        /// equal. Stop followed by Start begins a fresh interval.
        /// </summary>
        private void ResetErrorMessageTimer()
        {
            GenericErrorMessageWindowObj.Timer_ErrorMsg.Tick -= new EventHandler(GenericErrorMessageWindowObj.Timer_ErrorMsg_Tick);
            GenericErrorMessageWindowObj.Timer_ErrorMsg.Stop();
            GenericErrorMessageWindowObj.Timer_ErrorMsg.Tick += new EventHandler(GenericErrorMessageWindowObj.Timer_ErrorMsg_Tick);
            GenericErrorMessageWindowObj.Timer_ErrorMsg.Start();
        }

        /// <summary>
        /// Stretches the banner across the window and docks it under the title bar in screen
        /// coordinates. For example, a window 1280 wide gives a banner width of 1264. If the title
        /// bar's top-left corner is at screen (100, 50) and the bar is 40 high, the banner is
        /// placed at Left 100, Top 90. This does nothing while no banner exists.
        /// </summary>
        private void SetErrorMessageWindowPosition()
        {
            if (GenericErrorMessageWindowObj != null)
            {
                GenericErrorMessageWindowObj.Width = this.ActualWidth - 16;
                System.Windows.Point relativePoint = GRD_TitlebarMain.PointToScreen(new System.Windows.Point(0d, 0d));
                GenericErrorMessageWindowObj.Top = relativePoint.Y + GRD_TitlebarMain.ActualHeight;
                GenericErrorMessageWindowObj.Left = relativePoint.X;
            }
        }
        #endregion



        #region Annotation

        /// <summary>
        /// Sets up the native annotation SDK in a fixed order: first the renderer with the host
        /// window handle and callback, then the manager, then the user name from settings. Any
        /// exception is shown in full in a message box.
        /// </summary>
        private void InitializeSptAnnotation()
        {
            try
            {
                // The delegate is stored in a field before it goes to native code, so it stays
                // referenced while the SDK may still call it. A delegate that has been
                // garbage-collected cannot be called back safely.
                _AnnotationNotifier = AnnotationNotifier;
                NativeAnnotationSDK.PPCast_InitAnnotation(WFH_AnnotationArea.Handle, _AnnotationNotifier);
                NativeAnnotationSDK.PPCast_InitAnnotationManager();
                NativeAnnotationSDK.PPCast_SetAnnotationUserName(Settings.Default.UserName);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }
        }

        private void PN_AnnotationRendererChild_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Binds the thumbnail list to OC_AnnotationThumbnail and fills it with ten placeholder
        /// entries. Every entry has index ID 1 and no image.
        /// </summary>
        private void SimulateAnnotationThumbnail()
        {
            Lst_AnnotationThumbnail.ItemsSource = OC_AnnotationThumbnail;
            for (int i = 0; i < 10; i++)
            {
                OC_AnnotationThumbnail.Add(new AnnotationThumbnail()
                {
                    AnnotationThumbnailIndexID = 1,
                    ImageAnnotationThumbnail = null
                });
            }
        }

        /// <summary>
        /// Copies ArraySize native CapturePreview structures, laid out one after another from
        /// pThumbnailInfo, into managed C_CapturePreview objects. This method takes ownership of
        /// the native memory.
        /// </summary>
        private List<LornedexStructure.C_CapturePreview> CreateTemporaryThumbnailList(IntPtr pThumbnailInfo, int ArraySize)
        {
            // The stride is the marshalled size of one structure. For example, with a size of 24
            // bytes, element 2 is read at pThumbnailInfo plus 48.
            long lObjSize = Marshal.SizeOf(typeof(LornedexStructure.CapturePreview));
            List<LornedexStructure.C_CapturePreview> ThumbnailInfo = new List<LornedexStructure.C_CapturePreview>();

            for (int i = 0; i < ArraySize; i++)
            {
                LornedexStructure.CapturePreview TempThumbnailInfo = (LornedexStructure.CapturePreview)Marshal.PtrToStructure(new IntPtr(pThumbnailInfo.ToInt64()
                    + (lObjSize * i)), typeof(LornedexStructure.CapturePreview));
                ThumbnailInfo.Add(new LornedexStructure.C_CapturePreview()
                {
                    ThumbnailId = TempThumbnailInfo.streamId,
                    Image = GetBitmapFromByteArray(TempThumbnailInfo.imageByte, TempThumbnailInfo.length)
                });
                // Each image buffer is freed right after GetBitmapFromByteArray returns, so the
                // conversion must be done with the native bytes by then.
                LornedexWrapperAPI.PPCast_FreeMemory(TempThumbnailInfo.imageByte);
            }
            // The array itself is freed only after every element has been read. An ArraySize of 0
            // reads nothing and still frees the pointer.
            LornedexWrapperAPI.PPCast_FreeMemory(pThumbnailInfo);
            return ThumbnailInfo;
        }
        /// <summary>
        /// Appends one thumbnail to the bound collection. Exceptions are logged so that one bad
        /// entry does not stop the caller's loop.
        /// </summary>
        private void SetThumbnailData(LornedexStructure.C_CapturePreview _ThumbnailInfo)
        {
            try
            {
                OC_AnnotationThumbnail.Add(new AnnotationThumbnail()
                {
                    AnnotationThumbnailIndexID = _ThumbnailInfo.ThumbnailId,
                    ImageAnnotationThumbnail = _ThumbnailInfo.Image
                });
            }
            catch (Exception ex)
            {
                Log.Fatal("Method:LaodParticipantList() Exception: ", ex);
            }
        }
        /// <summary>
        /// Native callback for both annotation-manager and annotation-client events. It may arrive
        /// on a non-UI thread, so all work is queued to the dispatcher at Render priority and runs
        /// asynchronously after this method returns. Notification types other than the two handled
        /// here are ignored without logging.
        /// </summary>
        private void AnnotationNotifier(int CallBackNotificationType, int apID, IntPtr GenericPtrInfo, int GenericIntValue)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                try
                {
                    // The lock makes the thumbnail update below run without interruption from any
                    // other code that takes AnnotationThumbnailListLock.
                    lock (AnnotationThumbnailListLock)
                    {
                        switch ((NativeAnnotationSDK.NotificationType)CallBackNotificationType)
                        {
                            case NativeAnnotationSDK.NotificationType.AnnotationManagerNotification:
                                {
                                    switch ((NativeAnnotationSDK.TAnnotationManagerNotification)apID)
                                    {
                                        case NativeAnnotationSDK.TAnnotationManagerNotification.EAnnotationManagerNotificationProxyConnectionStatus:
                                            {
                                                // Connecting and Connected both hide the connect
                                                // panel and mark the whiteboard unavailable. The
                                                // whiteboard becomes available only once an
                                                // annotation actually starts.
                                                if (GenericIntValue == (int)NativeAnnotationSDK.TAnnotationManagerProxyConnectionStatus.KAnnotationManagerProxyConnecting)
                                                {
                                                    GRD_AnnotationConnectControl.Visibility = Visibility.Collapsed;
                                                    IsWhiteBoardAvailable = false;
                                                }
                                                else if (GenericIntValue == (int)NativeAnnotationSDK.TAnnotationManagerProxyConnectionStatus.KAnnotationManagerProxyConnected)
                                                {
                                                    GRD_AnnotationConnectControl.Visibility = Visibility.Collapsed;
                                                    IsWhiteBoardAvailable = false;
                                                }
                                                else if (GenericIntValue == (int)NativeAnnotationSDK.TAnnotationManagerProxyConnectionStatus.KAnnotationManagerProxyDisconnected)
                                                {
                                                    // On disconnect, the connect panel comes back and
                                                    // the renderer is hidden. IsWhiteBoardAvailable is
                                                    // left as it was.
                                                    GRD_AnnotationConnectControl.Visibility = Visibility.Visible;
                                                    GRD_AnnotationRenderer.Visibility = Visibility.Collapsed;

                                                }
                                                break;
                                            }
                                        case NativeAnnotationSDK.TAnnotationManagerNotification.EAnnotationManagerNotificationAnnotationStarted:
                                            {
                                                // The renderer is shown and the whiteboard marked
                                                // available only if creating the native client
                                                // succeeds. On failure, the event is only logged.
                                                if (NativeAnnotationSDK.PPCast_CreateAnnotationClient())
                                                {
                                                    GRD_AnnotationRenderer.Visibility = Visibility.Visible;
                                                    IsWhiteBoardAvailable = true;
                                                }
                                                else
                                                {
                                                    Log.Fatal("Method:PPCast_CreateAnnotationClient() Failed");
                                                }
                                                break;
                                            }
                                        case NativeAnnotationSDK.TAnnotationManagerNotification.EAnnotationManagerNotificationAnnotationDestroyed:
                                            {
                                                // On destroy, the native client is released, the
                                                // whiteboard is marked unavailable and all
                                                // thumbnails are dropped. Clearing the list also
                                                // clears the list box selection.
                                                NativeAnnotationSDK.PPCast_DestroyAnnotationClient();
                                                IsWhiteBoardAvailable = false;
                                                OC_AnnotationThumbnail.Clear();
                                                GRD_AnnotationRenderer.Visibility = Visibility.Collapsed;


                                                break;
                                            }

                                        default:
                                            {
                                                Log.Fatal("Annotation manager unHandled notification=" + (NativeAnnotationSDK.TAnnotationManagerNotification)apID);
                                                break;
                                            }
                                    }
                                    break;
                                }
                            case NativeAnnotationSDK.NotificationType.ClientNotification:
                                {
                                    // For a thumbnail update, GenericPtrInfo points to an array of
                                    // CapturePreview structures and GenericIntValue is its length.
                                    // CreateTemporaryThumbnailList frees that array.
                                    if ((NativeAnnotationSDK.TClientNotification)apID == NativeAnnotationSDK.TClientNotification.EAnnotationClientThumbnails)
                                    {
                                        List<LornedexStructure.C_CapturePreview> ThumbnailInfo = CreateTemporaryThumbnailList(GenericPtrInfo, GenericIntValue);
                                        // When the collection is empty, every received thumbnail
                                        // is appended in the order the SDK sent it.
                                        if (OC_AnnotationThumbnail.Count == 0)
                                        {
                                            foreach (var item in ThumbnailInfo)
                                            {
                                                SetThumbnailData(item);
                                            }
                                        }
                                        else
                                        {
                                            // Find elements present in ThumbnailInfo but not present in OC_AnnotationThumbnail.
                                            // These indexes need to add to oc_annotationThumbnail from ThumpnailInfo
                                            List<int> ThumbnailInfoIndex = ThumbnailInfo.Select(x => x.ThumbnailId).ToList();
                                            // The update is a three-way merge by ID. Example:
                                            // existing {1,2,3} and received {2,3,4} give
                                            // tobedeleted {1} and tobeadded {4}, while 2 and 3
                                            // keep their entries and only get new images. Except
                                            // also removes duplicate IDs from its result.
                                            List<int> OC_AnnotationThumbnailIndex = OC_AnnotationThumbnail.Select(y => y.AnnotationThumbnailIndexID).ToList();


                                            List<int> tobedeleted = OC_AnnotationThumbnailIndex.Except(ThumbnailInfoIndex).ToList();
                                            List<int> tobeadded = ThumbnailInfoIndex.Except(OC_AnnotationThumbnailIndex).ToList();

                                            if (tobedeleted.Count() > 0)
                                            {
                                                foreach (var toberemoved in tobedeleted)
                                                {
                                                    var result = OC_AnnotationThumbnail.Where(x => x.AnnotationThumbnailIndexID.Equals(toberemoved));
                                                    if (result != null && result.Count() > 0)
                                                    {
                                                        // Only the first entry with a given ID is removed.
                                                        OC_AnnotationThumbnail.Remove(result.FirstOrDefault());
                                                    }
                                                }
                                            }

                                            // Existing entries are updated in place, so their
                                            // position and the list selection are kept. Only the
                                            // first entry with each ID gets the new image.
                                            foreach (var tobeupdated in ThumbnailInfo)
                                            {
                                                var result = OC_AnnotationThumbnail.Where(x => x.AnnotationThumbnailIndexID.Equals(tobeupdated.ThumbnailId));
                                                if (result != null && result.Count() > 0)
                                                {
                                                    var value = result.FirstOrDefault();
                                                    value.ImageAnnotationThumbnail = tobeupdated.Image;
                                                }
                                            }
                                            if (tobeadded.Count() > 0)
                                            {
                                                // New IDs are appended at the end in the order
                                                // received, after the entries that were kept.
                                                foreach (var tobeadded1 in tobeadded)
                                                {
                                                    var result = ThumbnailInfo.Where(x => x.ThumbnailId.Equals(tobeadded1));
                                                    if (result.Count() > 0)
                                                    {
                                                        SetThumbnailData(result.FirstOrDefault());
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Log.Fatal("Method:Client Notification Unhandled:=" + (NativeAnnotationSDK.TClientNotification)apID);
                                    }
                                    break;
                                }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Fatal("Method:AnnotationNotifier() Exception: " + ex);
                }
            }));
        }

        /// <summary>
        /// Sends the selected thumbnail's ID to the SDK to switch pages. An index of -1, as after
        /// Clear, means nothing is selected and nothing is sent.
        /// </summary>
        private void Lst_AnnotationThumbnail_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Lst_AnnotationThumbnail.SelectedIndex > -1)
            {
                NativeAnnotationSDK.PPCast_ChangeAnnotationPage((Lst_AnnotationThumbnail.SelectedItem as AnnotationThumbnail).AnnotationThumbnailIndexID);
            }
        }

        private void AnnotationDisconnect()
        {
            Log.Info("AnnotationDisConnect Begins...");
            NativeAnnotationSDK.PPCast_AnnotationDisconnect();
            Log.Info("AnnotationDisConnect Ends...");
        }
        private void CMD_Connect_Click(object sender, RoutedEventArgs e)
        {
            // The text box content goes to the SDK as typed, without any parsing or checks here.
            NativeAnnotationSDK.PPCast_AnnotationConnect(txtIPAddressAnnotation.Text);
        }

        /// <summary>
        /// A new public annotation is requested only while no whiteboard is available, so this does
        /// nothing during an active annotation session.
        /// </summary>
        private void CreatePublicWhiteBoard()
        {
            if (IsWhiteBoardAvailable == false)
            {
                NativeAnnotationSDK.PPCast_CreateNewPublicAnnotation();
            }
        }
        #endregion

    }
}
