/*
 * Drives the main window's Share page: showing it, polling the native wrapper for open windows,
 * turning the returned unmanaged array into list items, and starting, pausing, stopping and
 * spotlighting a stream. RequestWindowList asks the wrapper for the window list.
 * CreateTemporaryWindowList copies each native entry into a managed C_WindowInfo, skipping the
 * application's own windows and the window already being shared. AddDesktopItem and LoadWindowItem
 * build the WindowItem rows the user picks from. A click records the pick in ShareWindowItem, and
 * AutoPlayStream either starts it through ShareStream or first stops the active stream. Slot 0 of
 * SharedWindowItemCollection is the single shared-item tile that SetSharedItemStatus,
 * NothingSharedItem_Status and the stop and spotlight paths read and overwrite.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;
using CShare.Model;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows;
using System.ComponentModel;
using System.IO;

namespace CShare
{
    public partial class MainMenu : Window, INotifyPropertyChanged
    {

        #region Changed buttons whether desktop or compact view to full screen view.
        /// <summary>
        /// Menu bar handler for the MyApps entry; it only logs around GotoSharePage, which does the
        /// work of switching pages.
        /// </summary>
        private void MenuBar_Usercontrol_EntMyApps(object sender, EventArgs e)
        {
            Log.Info("Method MyApps Begins.");

            //Goto MyApps Page			
            GotoSharePage();

            Log.Info("Method MyApps Ends.");

        }

        /// <summary>
        /// Each tick re-requests the window list; RequestWindowList decides whether a request is
        /// actually sent.
        /// </summary>
        private void Timer_RefreshApps_Tick(object sender, EventArgs e)
        {
            RequestWindowList();
        }

        /// <summary>
        /// Sends a window-list request only while the MyApps grid is visible and MyAppsLoaded is
        /// true, so hidden pages and overlapping requests cost nothing. The list itself is not
        /// returned here; the wrapper call only reports whether the request was accepted.
        /// </summary>
        private void RequestWindowList()
        {
            if (GRD_MyAppsView.Visibility == Visibility.Visible)
            {
                if (MyAppsLoaded)
                {
                    if (LornedexWrapperAPI.PPCast_GetWindowList() == LornedexConstants.LORNEDEX_JSON_SUCCESS)
                    {
                        // Cleared only on a successful request, so a failed call is retried on the
                        // next tick, and no further request is sent until MyAppsLoaded is true
                        // again.
                        MyAppsLoaded = false;
                    }
                }
            }
        }

        private void ShowSharePage()
        {
            // While a media file is shared (SharedMediaFileId above zero) the preview captures
            // only the shared stream; otherwise it captures all applications.
            if (SharedMediaFileId > 0)
            {
                LornedexWrapperAPI.PPCast_SetPreviewCapture(LornedexConstants.SetPreviewCapture.OnlySharedStream);
            }
            else
            {
                LornedexWrapperAPI.PPCast_SetPreviewCapture(LornedexConstants.SetPreviewCapture.AllApplications);
            }
            GRD_MyAppsView.Visibility = Visibility.Visible;
            lblMyAppsLoading.Visibility = Visibility.Visible;

            // Requests the list immediately instead of waiting a full timer interval, then lets
            // the timer keep it fresh.
            RequestWindowList();
            Timer_RefreshApps.Start();

            SetPolylinePosition(ref MenuBar_Usercontrol.GRD_Share);

            // Opacities of all quick-menu icons are reset first, so that only the Share icon below
            // ends up highlighted.
            ResetQuickMenuIconsOpacity();

            MenuBar_Usercontrol.GRD_ShareOpacity.Opacity = LornedexConstants.HomePage_SharePlus_Clickedopacity;
            MenuBar_Usercontrol.Ln_Share.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Returns true only for an entry flagged as the local stream (IsOwnStream equal to
        /// VALUE_TRUE); for any other entry nothing is changed and false comes back.
        /// UpdateDisplayStatus runs for every own stream, but the own stream id, the slot-0 display
        /// id and the spotlight check are updated only when slot 0 already holds a stream id above
        /// STR_ZERO.
        /// </summary>
        private bool UpdateSharedStreamProperties(LornedexStructure.C_AvailStreamInfo AvStreams)
        {
            bool ShareStreamAdded = false;
            if (AvStreams.IsOwnStream == LornedexConstants.VALUE_TRUE)
            {
                if (SharedWindowItemCollection[0].StreamId > LornedexConstants.STR_ZERO)
                {
                    DisplayProperties_Obj.OwnStreamId = AvStreams.nStreamId;
                    SharedWindowItemCollection[0].DisplayId = AvStreams.nDisplayId;
                    SetSharePageSpotlightStatus(DisplayProperties_Obj.OwnStreamId);
                }
                UpdateDisplayStatus(AvStreams.nDisplayId, LornedexConstants.Page.Share);
                ShareStreamAdded = true;
            }
            return ShareStreamAdded;
        }

        /// <summary>
        /// When IsSharedStreamSpotlighted is false, the first call only sets it back to true and
        /// leaves the button alone. Later calls scan each receiver display. A display spotlighting
        /// our stream disables the button and ends the scan. A non-matching display enables it when
        /// more than one stream is incoming. Example: ReceiverDisplayCount 2, SpotLightedStreamId
        /// {5, 7}, OwnStreamId 7, IncomingStreamCount 3: index 0 enables the button, then index 1
        /// matches, disables it and returns. With no match and one incoming stream the button keeps
        /// its current state.
        /// </summary>
        private void SetSharePageSpotlightStatus(int OwnStreamId)
        {
            if (!IsSharedStreamSpotlighted)
            {
                IsSharedStreamSpotlighted = true;
                return;
            }
            if (DisplayProperties_Obj.ReceiverDisplayCount > LornedexConstants.STR_ZERO)
            {
                for (int DisplayIndex = LornedexConstants.STR_ZERO; DisplayIndex < DisplayProperties_Obj.ReceiverDisplayCount; DisplayIndex++)
                {
                    if (OwnStreamId == DisplayProperties_Obj.SpotLightedStreamId[DisplayIndex])
                    {


                        EnableSharePageSpotLightGRD(false);
                        return;
                    }
                    else if (DisplayProperties_Obj.IncomingStreamCount > LornedexConstants.VALUE_ONE)
                    {
                        EnableSharePageSpotLightGRD(true);
                    }
                }
            }
        }
        #endregion

        #region Add MyApps Page items : window list

        /// <summary>
        /// Removes every window row but keeps the desktop row. Matches are first copied with ToList
        /// so the removals do not change the sequence being enumerated.
        /// </summary>
        private void ClearWindowList()
        {
            List<WindowItem> tempWindowItem = WindowItemCollections.Where(x => x.SharingDesktop != true).ToList();
            foreach (WindowItem item in tempWindowItem)
            {
                WindowItemCollections.Remove(item);
            }
        }

        /// <summary>
        /// Reads ArraySize consecutive native WindowInfo records starting at pWindowInfo. Each
        /// entry is found by adding index times the marshalled struct size; if SizeOf returned 32,
        /// entry 3 would be read at the base address plus 96. Every entry's name and image buffers,
        /// and finally the array itself, are released through the wrapper. The returned list
        /// therefore holds only managed copies.
        /// </summary>
        private List<LornedexStructure.C_WindowInfo> CreateTemporaryWindowList(IntPtr pWindowInfo, int ArraySize)
        {
            // Size of the marshalled layout, not the managed one, because the offsets walk
            // unmanaged memory.
            long WindowInfoSize = Marshal.SizeOf(typeof(LornedexStructure.WindowInfo));
            List<LornedexStructure.C_WindowInfo> TemporaryWindowList = new List<LornedexStructure.C_WindowInfo>();
            for (int WindowIndex = 0; WindowIndex < ArraySize; WindowIndex++)
            {
                LornedexStructure.WindowInfo windowInfo = (LornedexStructure.WindowInfo)Marshal.PtrToStructure(new IntPtr(pWindowInfo.ToInt64() + (WindowInfoSize * WindowIndex)),
                            typeof(LornedexStructure.WindowInfo));
                #region Exclude List of Application Windows

                //Note:Exclude Items Should Be Add in This Order,When ever addding New Window to this List Make Sure it is in That Order.
                List<uint> ExcludeWindowsHList = new List<uint>();

                // Handles are narrowed to uint so they compare directly with windowInfo.Handle in
                // the Contains check below. The list is rebuilt for every entry, so dialogs opened
                // or closed in the meantime are taken into account.
                ExcludeWindowsHList.Add((uint)FullScreenWindow.GetFullScreenWindowInstance().FullScreenWindowHandle);

                if (StatisticsWindow_Obj != null)
                {
                    ExcludeWindowsHList.Add((uint)StatisticsWindow_Obj.StatisticsWindowHandle);
                }

                if (PromptDialogWindow_Obj != null)
                {
                    ExcludeWindowsHList.Add((uint)PromptDialogWindow_Obj.PromptDialogWindowHandle);
                }
                if (LogoutWindow.GetInstance() != null)
                {
                    ExcludeWindowsHList.Add((uint)LogoutWindow.GetInstance().LogoutWindowHandle);
                }
                if (AboutLornedexObj != null)
                {
                    ExcludeWindowsHList.Add((uint)AboutLornedexObj.AboutWindowHandle);
                }

                ExcludeWindowsHList.Add((uint)CommonUserPromptDialog.GetInstance().CommonUserPromptDialogHandle);

                ExcludeWindowsHList.Add((uint)App.MainMenuWindowHandle);

                // The window currently being shared is excluded, because it is shown in the
                // shared-item tile rather than in the pick list.
                ExcludeWindowsHList.Add(SharedWindowItemCollection[0].WindowHandle);

                // While that window is playing, its entry is still used to refresh the tile's
                // thumbnail even though it is left out of the list.
                if (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Playing && SharedWindowItemCollection[0].WindowHandle == windowInfo.Handle)
                {
                    SharedWindowItemCollection[0].WindowThumbnail = GetBitmapFromByteArray(windowInfo.imgbyte, windowInfo.length);
                }
                #endregion

                if (!ExcludeWindowsHList.Contains(windowInfo.Handle))
                {
                    // The name is converted from the ANSI pointer and the image bytes are decoded
                    // into a managed bitmap here, before both native buffers are freed below.
                    // Moving the frees above this block would read released memory.
                    TemporaryWindowList.Add(new LornedexStructure.C_WindowInfo()
                    {
                        Handle = windowInfo.Handle,
                        WindowName = string.Copy(Marshal.PtrToStringAnsi(windowInfo.WindowName)),
                        WindowThumbnail = GetBitmapFromByteArray(windowInfo.imgbyte, windowInfo.length)
                    });
                }
                // Freed for every entry, included or excluded, since the native side allocated
                // each one.
                LornedexWrapperAPI.PPCast_FreeMemory(windowInfo.WindowName);
                LornedexWrapperAPI.PPCast_FreeMemory(windowInfo.imgbyte);
            }
            // The array block is freed only after the loop has finished reading all ArraySize
            // records from it.
            LornedexWrapperAPI.PPCast_FreeMemory(pWindowInfo);
            return TemporaryWindowList;
        }

        /// <summary>
        /// Does nothing if a desktop row already exists, so repeated refreshes never duplicate it.
        /// Otherwise the row is inserted at index 0, ahead of the window rows that LoadWindowItem
        /// appends. Its WindowHandle is 0 and SharingDesktop is true; later code tells the desktop
        /// apart from windows by that flag.
        /// </summary>
        private void AddDesktopItem(BitmapImage StreamBorderIdentifier)      //Add Desktop Item to Ui List
        {
            IEnumerable<WindowItem> desktop = WindowItemCollections.Where(x => x.SharingDesktop);
            if (desktop != null && desktop.Count() > LornedexConstants.STR_ZERO)
            {
                return;
            }
            WindowItemCollections.Insert(LornedexConstants.STR_ZERO, new WindowItem()
            {
                WindowTitleFontsize = MyAppsWindowTitleFontsize,
                IMGThumbnailHeight = MyAppsIMGThumbnailHeight,
                IMGThumbnailWidth = CalculateWidth(LornedexConstants.MYAPPS_THUMBNAILWIDTH),
                WrapPanelMargin = MyAppsWrapPanelMargin,
                WrapPanelHeight = MyAppsWrapPanelHeight,
                WrapPanelWidth = MyAppsWrapPanelWidth,
                HoverImageVisibility = Visibility.Collapsed,
                opacity = LornedexConstants.MYAPPS_OPACITY,
                EnableStatus = true,
                ShareStatus = "Share",
                SharingDesktop = true,
                WindowTitle = LanguageSupport.CollaborateShare.Desktop,
                WindowHandle = 0,
                ImageThumbnail = DesktopImage,
                StreamID = LornedexConstants.STR_ZERO,
                StreamStatus = LornedexConstants.StreamStatusEnum.NotPlaying,
                WindowTitleToolTip = LanguageSupport.CollaborateShare.Desktop,
                IconBorder = StreamBorderIdentifier

            });
        }

        /// <summary>
        /// Returns slot 0 to the empty "nothing shared" state. Stream id and window handle go to
        /// zero, the thumbnail and background are cleared and the status is NotPlaying.
        /// StopSharedStream and AutoPlayStream both test that status, so after this reset neither
        /// treats anything as shared.
        /// </summary>
        private void NothingSharedItem_Status()
        {
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamId = LornedexConstants.STR_ZERO;
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].NothingShared = LanguageSupport.CollaborateShare.Nothing_Shared;
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].WindowThumbnail = null;
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].WindowHandle = 0;
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamStatus = LornedexConstants.StreamStatusEnum.NotPlaying;
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].LBLNothingSharedFontsize = Font_Size(LornedexConstants.SHAREPAGE_SHARED_ITEM_LBLNOTHING_SHARED_FONTSIZE);
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].IconBorder = (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused
                 || SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamStatus == LornedexConstants.StreamStatusEnum.Playing) ? null : IconBorder;
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemBorderBrush = null;
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemTooltip = string.Empty;
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemBackground = null;
        }

        /// <summary>
        /// Copies length bytes from native memory into a managed array and decodes them.
        /// CacheOption.OnLoad makes EndInit read the whole stream, so the using block may dispose
        /// the MemoryStream right afterwards. Freeze makes the bitmap immutable so it can be shared
        /// by bindings. A length of zero or below returns the shared ImgNoPreview instance instead,
        /// and the BitmapImage created above is discarded.
        /// </summary>
        private BitmapImage GetBitmapFromByteArray(IntPtr pImgBytes, int length)
        {
            BitmapImage FrameSource = new BitmapImage();
            if (length > LornedexConstants.STR_ZERO)
            {
                byte[] ImgBytes = new byte[length];
                Marshal.Copy(pImgBytes, ImgBytes, LornedexConstants.STR_ZERO, length);
                using (MemoryStream imagesource = new MemoryStream(ImgBytes))
                {
                    imagesource.Position = 0;
                    FrameSource.BeginInit();
                    FrameSource.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    FrameSource.CacheOption = BitmapCacheOption.OnLoad;
                    FrameSource.UriSource = null;
                    FrameSource.StreamSource = imagesource;
                    FrameSource.EndInit();
                }
                FrameSource.Freeze();
            }
            else
            {
                FrameSource = ImgNoPreview;
            }
            return FrameSource;

        }

        /// <summary>
        /// Appends one window row to the pick list. A title longer than STR_TEN characters is cut
        /// to that many characters plus "..", while the tooltip keeps the full name. If STR_TEN
        /// were 10, "Document Editor" would show as "Document E..". The row starts with a stream id
        /// of zero, NotPlaying status and the BeforeSharingStream_Border icon border.
        /// </summary>
        private void LoadWindowItem(LornedexStructure.C_WindowInfo _WindowInfo)       //Add WindowItem to Ui List
        {
            string WindowName = _WindowInfo.WindowName;
            String TempWindowName = WindowName;
            if (WindowName.Length > LornedexConstants.STR_TEN)
            {
                WindowName = WindowName.Substring(LornedexConstants.STR_ZERO, LornedexConstants.STR_TEN);
                WindowName = WindowName + "..";
            }
            WindowItemCollections.Add(new WindowItem()
            {
                WindowTitleFontsize = MyAppsWindowTitleFontsize,
                IMGThumbnailHeight = MyAppsIMGThumbnailHeight,
                IMGThumbnailWidth = MyAppsIMGThumbnailWidth,
                WrapPanelMargin = MyAppsWrapPanelMargin,
                WrapPanelHeight = MyAppsWrapPanelHeight,
                WrapPanelWidth = MyAppsWrapPanelWidth,
                HoverImageVisibility = Visibility.Collapsed,
                opacity = LornedexConstants.MYAPPS_OPACITY,
                EnableStatus = true,
                ShareStatus = "Share",
                SharingDesktop = false,
                WindowTitle = WindowName,
                WindowHandle = _WindowInfo.Handle,
                ImageThumbnail = _WindowInfo.WindowThumbnail,
                StreamID = LornedexConstants.STR_ZERO,
                StreamStatus = LornedexConstants.StreamStatusEnum.NotPlaying,
                WindowTitleToolTip = TempWindowName,
                IconBorder = BeforeSharingStream_Border

            });
        }

        /// <summary>
        /// Applies a stream status to the shared-item tile in slot 0. The Playing and Paused blocks
        /// are separate ifs, so any other status skips both and only the common styling at the end
        /// runs. In the Playing case, a file share (MediaFilePath set) or a freshly picked window
        /// or desktop (ShareWindowItem set) is moved into slot 0. Each source is consumed and reset
        /// to null, so a later Playing update only refreshes the buttons.
        /// </summary>
        private void SetSharedItemStatus(int streamid, LornedexConstants.StreamStatusEnum Status, BitmapImage ButtonImage)
        { 
            if (Status == LornedexConstants.StreamStatusEnum.Playing)
            {
                // A file share is recognised by MediaFilePath being set. Both MediaFileType and
                // MediaFilePath are reset at the end of this block, so it runs once per file
                // share. The Image or Video check must stay above the reset of MediaFileType.
                if (MediaFilePath != null)
                {
                    // For a content file, the tile takes SharedContentWindowHandle. If that window
                    // is in the pick list, its thumbnail is moved into the tile and its row is
                    // removed, so it is not offered twice.
                    if (MediaFileType == LornedexConstants.SelectedMediaFileType.ContentFile)
                    {
                        SharedWindowItemCollection[LornedexConstants.STR_ZERO].WindowHandle = SharedContentWindowHandle;
                        IEnumerable<WindowItem> TemporaryWindowItem = WindowItemCollections.Where(x => x.WindowHandle.Equals(SharedContentWindowHandle));
                        if (TemporaryWindowItem != null && TemporaryWindowItem.Count() > LornedexConstants.STR_ZERO)
                        {
                            SharedWindowItemCollection[0].WindowThumbnail = TemporaryWindowItem.FirstOrDefault().ImageThumbnail;

                            WindowItemCollections.Remove(TemporaryWindowItem.FirstOrDefault());
                        }
                    }
                    SharedWindowItemCollection[LornedexConstants.STR_ZERO].IconBorder = null;
                    SharedWindowItemCollection[LornedexConstants.STR_ZERO].NothingShared = String.Empty;
                    SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamId = streamid;
                    SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemBackground = System.Windows.Media.Brushes.Black;
                    SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemTooltip = null;
                    if (MediaFileType == LornedexConstants.SelectedMediaFileType.Image || MediaFileType == LornedexConstants.SelectedMediaFileType.Video)
                    {
                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_PauseOrPlay.Visibility = Visibility.Collapsed;

                    }
                    MediaFileType = LornedexConstants.SelectedMediaFileType.None;
                    HideToolbarGrids();
                    // The toolbar is rearranged before the fullscreen window is shown and
                    // activated, so it appears with the shared-stream controls already in place.
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_SharedStreamControls.Visibility = Visibility.Visible;
                    ManipulateSharePageToolbarControls();
                    SetToolbarPosition();
                    SetCompactViewTemplate();
                    ShowFullscreenWindow();
                    FullScreenWindow.GetFullScreenWindowInstance().Activate();
                    MediaFilePath = null;
                }

                // The picked row leaves the pick list and is copied into the tile. The desktop
                // gets DesktopImage on a transparent background, and a window gets its own
                // thumbnail on black. Clearing ShareWindowItem afterwards keeps this block from
                // running again on a later status update.
                if (ShareWindowItem != null)
                {
                    WindowItemCollections.Remove(ShareWindowItem);
                    SharedWindowItemCollection[LornedexConstants.STR_ZERO].NothingShared = String.Empty;
                    SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamId = streamid;
                    SharedWindowItemCollection[LornedexConstants.STR_ZERO].WindowHandle = ShareWindowItem.WindowHandle;
                    SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemTooltip = LanguageSupport.CollaborateShare.Double_Click_For_Compact_View;
                    if (ShareWindowItem.SharingDesktop)
                    {
                        SharedWindowItemCollection[0].WindowThumbnail = DesktopImage;
                        SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemBackground = System.Windows.Media.Brushes.Transparent;
                    }
                    else
                    {
                        SharedWindowItemCollection[LornedexConstants.STR_ZERO].WindowThumbnail = ShareWindowItem.ImageThumbnail;
                        SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemBackground = System.Windows.Media.Brushes.Black;
                    }
                    ManipulateSharePageToolbarControls();
                    SetToolbarPosition();
                    SharedWindowItemCollection[LornedexConstants.STR_ZERO].IconBorder = null;
                    ShareWindowItem = null;
                    // Tag and template are switched together; other handlers read the Tag to know
                    // which state the audio button is in.
                    CMD_StreamAudioStatus.Tag = "UnMuteAudio";
                    CMD_StreamAudioStatus.Template = (ControlTemplate)this.Resources["CMD_UnMuteStreamAudio"];
                }
                // Switches to compact view only for window or desktop shares; media-file shares
                // (SharedMediaFileId above zero) stay in the current view.
                if (SharedMediaFileId <= LornedexConstants.STR_ZERO)
                {
                    ShowApplicationInCompactView();
                }

                // The toolbar button now offers Pause. Its Tag "CMD_PauseItem" is the value
                // PauseOrPlayStream compares against on the View page.
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PauseOrPlayStream.Template = (ControlTemplate)this.Resources["CMD_PauseItem"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PauseOrPlayStream.ToolTip = LanguageSupport.CollaborateShare.Pause_Share;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PauseOrPlayStream.Tag = "CMD_PauseItem";
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PauseOrPlayStream.Margin = new Thickness(LornedexConstants.STR_ZERO, LornedexConstants.STR_ZERO, LornedexConstants.STR_ZERO, LornedexConstants.STR_ZERO);
                SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemStatus = "Pause";
            }
            if (Status == LornedexConstants.StreamStatusEnum.Paused)
            {
                // Paused state: the button offers Resume with a scaled left margin, and the tile
                // status text becomes "Play".
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PauseOrPlayStream.Template = (ControlTemplate)this.Resources["CMD_ResumeItem"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PauseOrPlayStream.ToolTip = LanguageSupport.CollaborateShare.Resume_Share;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PauseOrPlayStream.Tag = "CMD_ResumeItem";
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PauseOrPlayStream.Margin = new Thickness(CalculateWidth(LornedexConstants.SHAREPAGE_SHARED_ITEM_MARGIN_THICKNESS), LornedexConstants.STR_ZERO, LornedexConstants.STR_ZERO, LornedexConstants.STR_ZERO);
                SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemStatus = "Play";
            }

            SharedWindowItemCollection[LornedexConstants.STR_ZERO].Img_SharedItem = ButtonImage;
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamStatus = Status;
            // Common to every status: button image, stored status and the highlighted border. The
            // please-wait overlay is hidden here because a status update means the native side has
            // answered.
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemBorderBrush = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom(LornedexConstants.SharedStreamBorderColor);
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemBorderThickness = new Thickness(CalculateWidth(LornedexConstants.SHAREPAGE_SHARED_ITEM_BORDER_THICKNESS));
            SharedWindowItemCollection[LornedexConstants.STR_ZERO].SharedItemCornerRadius = CalculateWidth(LornedexConstants.SHAREPAGE_SHARED_ITEM_BORDER_CORNERRADIUS);
            FullScreenWindow.GetFullScreenWindowInstance().GRD_Pleasewait.Visibility = Visibility.Collapsed;
            FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Text = "";
        }

        /// <summary>
        /// The host always sees the share toolbar controls. Other participants see them only when
        /// IsStreamControlPermissionEnabled is above VALUE_ZERO.
        /// </summary>
        internal void ManipulateSharePageToolbarControls()
        {
            if (GetInstance().isHost)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.SetSharePageToolbarControlsVisibility(Visibility.Visible);
            }
            else
            {
                if (IsStreamControlPermissionEnabled > LornedexConstants.VALUE_ZERO)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.SetSharePageToolbarControlsVisibility(Visibility.Visible);
                }
                else
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.SetSharePageToolbarControlsVisibility(Visibility.Collapsed);
                }
            }
        }

        /// <summary>
        /// Puts the fullscreen toolbar window at ScreenTop plus a fixed offset, with its right edge
        /// on the work area's right edge. Example: a work area right edge of 1920 and a
        /// ToolbarWidth of 400 give Left = 1520.
        /// </summary>
        private void SetToolbarPosition()
        {
            FullScreenWindow.GetFullScreenWindowInstance().Top = ScreenTop + LornedexConstants.WINDOW_SCREEN_TOP;
            FullScreenWindow.GetFullScreenWindowInstance().Left = SystemParameters.WorkArea.Right - ToolbarWidth;

        }

        #endregion

        #region "Play,Pause and Stop Shared Item"

        /// <summary>
        /// Remembers both the clicked button and the WindowItem bound to it; AutoPlayStream and
        /// SetSharedItemStatus read ShareWindowItem later.
        /// </summary>
        private void CMD_ShareItem_Click(object sender, RoutedEventArgs e)
        {
            IdentifySharePageSelectedItemButton = sender as Button;
            ShareWindowItem = ((sender as Button).DataContext as WindowItem);
            AutoPlayStream();
        }

        /// <summary>
        /// A pending media file takes priority over a picked window. If slot 0 is Playing or
        /// Paused, the new share cannot start at once. A StreamAutoPlayProcessor records the stream
        /// to stop (and, for a window, what to play next), and then the current stream is stopped.
        /// With nothing active, ShareStream is called directly. With neither a file nor a pick,
        /// nothing happens.
        /// </summary>
        private void AutoPlayStream()
        {
            if (MediaFilePath != null)
            {
                if (SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamStatus == LornedexConstants.StreamStatusEnum.Playing
               || SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused)
                {
                    StreamAutoPlayProcessorObj = new StreamAutoPlayProcessor();
                    StreamAutoPlayProcessorObj.StreamId_To_Stop = SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamId;
                    StopStream(SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamId);
                }
                else
                {
                    // FilePath is not null here, so ShareStream takes its file branch and ignores
                    // the desktop flag and handle.
                    ShareStream(MediaFilePath, false, 0, LornedexConstants.STR_ZERO, LornedexConstants.BROADCAST_DEFAULT_FRAMERATE);
                }
            }
            else if (ShareWindowItem != null)
            {
                if (SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamStatus == LornedexConstants.StreamStatusEnum.Playing
                || SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused)
                {
                    StreamAutoPlayProcessorObj = new StreamAutoPlayProcessor();

                    StreamAutoPlayProcessorObj.StreamId_To_Stop = SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamId;
                    StreamAutoPlayProcessorObj.IsDesktopSharing = ShareWindowItem.SharingDesktop;
                    StreamAutoPlayProcessorObj.WindowHandle_To_Play = ShareWindowItem.WindowHandle;

                    StopStream(SharedWindowItemCollection[LornedexConstants.STR_ZERO].StreamId);
                }
                else
                {
                    // MediaFilePath is null on this branch, so ShareStream chooses between desktop
                    // capture and the window handle.
                    ShareStream(MediaFilePath, ShareWindowItem.SharingDesktop, ShareWindowItem.WindowHandle, LornedexConstants.STR_ZERO, LornedexConstants.BROADCAST_DEFAULT_FRAMERATE);
                }
            }
        }

        /// <summary>
        /// Picks the wrapper call by source: a file path goes to the content-file or media-file API
        /// depending on MediaFileType. Otherwise desktop sharing adds a display stream, and
        /// anything else streams the given window handle. All use HQ streaming mode. Only a success
        /// code shows the loading overlay; a failed call leaves the UI unchanged.
        /// </summary>
        private void ShareStream(string FilePath, bool IsDesktopSharing, uint WindowHandle = 0, int DisplayId = 0, int FrameRate = LornedexConstants.BROADCAST_DEFAULT_FRAMERATE)
        {
            if (FilePath != null)
            {
                if (MediaFileType == LornedexConstants.SelectedMediaFileType.ContentFile)
                {
                    if (LornedexWrapperAPI.PPCast_ShareContentFile(FilePath, DisplayId, FrameRate, LornedexHeader.ePP_PPCast_StreamingMode.kPP_PPCast_StreamingMode_HQ) == LornedexConstants.LORNEDEX_JSON_SUCCESS)
                    {
                        GRD_Loading.Visibility = Visibility.Visible;
                        lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                    }
                }
                else
                {
                    if (LornedexWrapperAPI.PPCast_ShareMediaFile(FilePath, DisplayId, FrameRate, LornedexHeader.ePP_PPCast_StreamingMode.kPP_PPCast_StreamingMode_HQ) == LornedexConstants.LORNEDEX_JSON_SUCCESS)
                    {
                        GRD_Loading.Visibility = Visibility.Visible;
                        lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                    }
                }

            }
            else if (IsDesktopSharing)
            {
                if (LornedexWrapperAPI.PPCast_AddStream(DisplayId, FrameRate, LornedexHeader.ePP_PPCast_StreamingMode.kPP_PPCast_StreamingMode_HQ) == LornedexConstants.LORNEDEX_JSON_SUCCESS)
                {
                    GRD_Loading.Visibility = Visibility.Visible;
                    lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                }
            }
            else
            {
                if (LornedexWrapperAPI.PPCast_StreamWindow(WindowHandle, DisplayId, FrameRate, LornedexHeader.ePP_PPCast_StreamingMode.kPP_PPCast_StreamingMode_HQ) == LornedexConstants.LORNEDEX_JSON_SUCCESS)
                {
                    GRD_Loading.Visibility = Visibility.Visible;
                    lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                }

            }

        }

        private void CMD_PauseSharedItem_Click(object sender, RoutedEventArgs e)
        {
            PauseOrPlayStream();
        }

        private void CMD_StopSharedItem_Click(object sender, RoutedEventArgs e)
        {
            StopStream();
        }

        /// <summary>
        /// In compact view the button always acts on the share-page stream. Otherwise ToolbarPage
        /// decides. On the View page the incoming stream's button Tag tells the direction:
        /// "CMD_PauseItem" means it is playing, so it is paused, and any other Tag resumes it. This
        /// happens only when IncomingPlayingStreamId is above -1.
        /// </summary>
        public void PauseOrPlayStream()
        {
            if (IsAppInCompactView)
            {
                PlayPauseSharePage();
            }
            else
            {
                switch (ToolbarPage)
                {
                    case LornedexConstants.Page.View:
                        if (IncomingPlayingStreamId > -1)
                        {

                            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.Tag.ToString() == "CMD_PauseItem")
                            {
                                LornedexWrapperAPI.PPCast_RemoteStreamPause(IncomingPlayingStreamId);
                                HideStreamingWindow();
                            }
                            else
                            {
                                LornedexWrapperAPI.PPCast_RemoteStreamPlay(IncomingPlayingStreamId);
                                HideStreamingWindow();

                            }
                        }
                        break;
                    case LornedexConstants.Page.Share:
                        PlayPauseSharePage();
                        break;
                    case LornedexConstants.Page.WhiteBoard:
                        break;
                    case LornedexConstants.Page.Attendees:
                        break;
                    default:

                        Log.Info("Play or Pause Stream");
                        break;


                }
            }
        }







        /// <summary>
        /// Same dispatch as PauseOrPlayStream. On the View page an AirPlay or Chromecast stream id,
        /// when present, is stopped in preference to the ordinary incoming stream.
        /// </summary>
        public void StopStream()
        {
            if (IsAppInCompactView)
            {
                StopSharedStream();
            }
            else
            {
                switch (ToolbarPage)
                {
                    case LornedexConstants.Page.View:
                        if (AirPlayStreamId > -1) // AIRPLAY, CHROME CAST STREAM
                        {
                            RemoteStreamStop(AirPlayStreamId);
                        }
                        else if (IncomingPlayingStreamId > -1)
                        {
                            RemoteStreamStop(IncomingPlayingStreamId);
                        }
                        break;
                    case LornedexConstants.Page.Share:
                        StopSharedStream();
                        break;
                    case LornedexConstants.Page.WhiteBoard:
                        break;
                    case LornedexConstants.Page.Attendees:
                        break;
                    default:

                        Log.Info("StopStream");
                        break;

                }
            }
        }

        /// <summary>
        /// Stops a remote stream and hides the streaming window, but only for ids IsValidStreamId
        /// accepts; other ids are ignored.
        /// </summary>
        private void RemoteStreamStop(int StreamId)
        {
            if (IsValidStreamId(StreamId))
            {
                LornedexWrapperAPI.PPCast_RemoteStreamStop(StreamId);
                HideStreamingWindow();
            }
        }

        /// <summary>
        /// Same dispatch as StopStream, but asks the wrapper to spotlight the chosen stream instead
        /// of stopping it.
        /// </summary>
        public void SetSpotLight()
        {
            if (IsAppInCompactView)
            {
                SetSharedStreamSpotlight();
            }
            else
            {
                switch (ToolbarPage)
                {
                    case LornedexConstants.Page.View:
                        if (AirPlayStreamId > -1) // AIRPLAY, CHROME CAST STREAM
                        {
                            SetIncomingStreamSpotlight(AirPlayStreamId);
                        }
                        else if (IncomingPlayingStreamId > -1)
                        {
                            SetIncomingStreamSpotlight(IncomingPlayingStreamId);
                        }
                        break;
                    case LornedexConstants.Page.Share:
                        SetSharedStreamSpotlight();
                        break;
                    case LornedexConstants.Page.WhiteBoard:
                        break;
                    case LornedexConstants.Page.Attendees:
                        break;
                    default:

                        Log.Info("SetSpotLight");
                        break;

                }
            }
        }

        /// <summary>
        /// On success the view-page spotlight button is disabled, since the stream is already
        /// spotlighted; a failed call leaves the button as it was.
        /// </summary>
        private void SetIncomingStreamSpotlight(int StreamId)
        {
            if (IsValidStreamId(StreamId))
            {
                if (LornedexWrapperAPI.PPCast_SetSpotLightStream(StreamId) == LornedexConstants.LORNEDEX_JSON_SUCCESS)
                {
                    IsIncomingStreamSpotlighted = false;
                    EnableViewPageSpotLightButton(false);
                }
            }
        }

        /// <summary>
        /// Needs an own stream id above -1, which UpdateSharedStreamProperties records. On success
        /// IsSharedStreamSpotlighted goes false, so the next SetSharePageSpotlightStatus call only
        /// sets it back to true without touching the button.
        /// </summary>
        private void SetSharedStreamSpotlight()
        {
            if (DisplayProperties_Obj.OwnStreamId > -1)
            {
                if (LornedexWrapperAPI.PPCast_SetSpotLightStream(DisplayProperties_Obj.OwnStreamId) == LornedexConstants.LORNEDEX_JSON_SUCCESS)
                {
                    IsSharedStreamSpotlighted = false;
                    EnableSharePageSpotLightGRD(false);
                }
            }
        }

        /// <summary>
        /// Stops the shared stream only if slot 0 is Playing or Paused and holds a stream id other
        /// than NEW_BTNSEARCH_ZERO; otherwise the call does nothing.
        /// </summary>
        private void StopSharedStream()
        {
            if (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Playing
             || SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused)
            {
                if (SharedWindowItemCollection[0].StreamId != LornedexConstants.NEW_BTNSEARCH_ZERO)
                {
                    StopStream(SharedWindowItemCollection[0].StreamId);
                }

            }
        }
        #endregion
        /// <summary>
        /// A borderless (WindowStyle None) main window gets its border back, and its state is
        /// restored from the toolbar's TempWindowState. After the Share page is shown, the
        /// fullscreen toolbar stays visible with the shared-stream controls while a stream is
        /// Playing or Paused, and is hidden otherwise.
        /// </summary>
        private void GotoSharePage()
        {
            CollapseAllGrid();
            if (this.WindowStyle == System.Windows.WindowStyle.None)
            {
                this.WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
                this.WindowState = FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.TempWindowState;
            }
            HideIncomingPlayingSenderInfoWindow();

            ToolbarPage = LornedexConstants.Page.Share;

            ShowSharePage();

            if (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Playing
              || SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused)
            {
                if (!(FullScreenWindow.GetFullScreenWindowInstance().IsVisible))
                {
                    FullScreenWindow.GetFullScreenWindowInstance().Show();
                }
                HideToolbarGrids();
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_SharedStreamControls.Visibility = System.Windows.Visibility.Visible;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_NormalScreen.ToolTip = LanguageSupport.CollaborateShare.Compact_View;
            }
            else
            {
                HideFullscreenWindow();
            }
        }

        /// <summary>
        /// Sets IsEnabled and opacity together. When enabling, the template is chosen from the
        /// current hover state, so a pointer already over the button sees the hover look at once.
        /// The Tag always records the non-hover template name.
        /// </summary>
        private void EnableSharePageSpotLightGRD(bool EnableDisableStatus)
        {
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_SpotLight.IsEnabled = EnableDisableStatus;
            if (EnableDisableStatus)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_SpotLight.Opacity = LornedexConstants.Spotlight_Enabled_Opacity;
                if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_SpotLight.IsMouseOver)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_SpotLight.Template = (ControlTemplate)this.Resources["CMD_StreamSpotlightedEnter"];
                }
                else
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_SpotLight.Template = (ControlTemplate)this.Resources["CMD_StreamSpotlighted"];
                }
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_SpotLight.Tag = "CMD_StreamSpotlighted";

            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_SpotLight.Opacity = LornedexConstants.Spotlight_Disabled_Opacity;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_SpotLight.Template = (ControlTemplate)this.Resources["CMD_StreamNotSpotlighted"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_SpotLight.Tag = "CMD_StreamNotSpotlighted";
            }
        }

        /// <summary>
        /// Clears the tile to "nothing shared" and removes the please-wait text. If a media file id
        /// is still set and the Share page is the current toolbar page, the fullscreen window is
        /// shown again. Audio controls are hidden, the statistics window is closed, and the own
        /// stream id and network strength are reset.
        /// </summary>
        private void ResetSharedStreamUI()
        {
            NothingSharedItem_Status();
            FullScreenWindow.GetFullScreenWindowInstance().LBL_PLeaseWait.Text = "";
            FullScreenWindow.GetFullScreenWindowInstance().GRD_Pleasewait.Visibility = Visibility.Collapsed;
            OpenApplication();
            if (SharedMediaFileId > 0)
            {
                if (ToolbarPage == LornedexConstants.Page.Share)
                {
                    ShowFullscreenWindow();
                }
            }
            AudioStreamVisibility = System.Windows.Visibility.Collapsed;
            CloseStatisticsWindow();
            DisplayProperties_Obj.OwnStreamId = LornedexConstants.STR_NEGATIVE_ONE;
            NetworkStrength = LornedexConstants.NEW_BTNSEARCH_ZERO;
        }
    }
}
