/*
 * Runs the View page of the main window, which shows streams received from other senders. A native
 * stream list is copied into managed objects and freed, and a native preview frame is decoded into
 * a thumbnail for the incoming-stream list or the shared-window list. Keyboard and mouse handlers
 * move the selection in Lst_Stream, and the display buttons move the playing stream to display 0
 * or 1 and show that display's mode panel. Full-screen mode hides the title bar and the stream
 * list and makes the window borderless. In full screen, a timer fades the toolbar window and the
 * sender-info overlay out after idle time, and mouse movement fades them back in. The button Tag
 * strings, above all CMD_ViewPageModes.Tag, record the current state, and several methods branch
 * on them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using CShare.LanguageSupport;
using CShare.Model;
using Window = System.Windows.Window;
namespace CShare
{
    public partial class MainMenu : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Sets the spotlight button on the full-screen toolbar to enabled or disabled. It changes
        /// the button's opacity, its control template and its Tag string, so the Tag always matches
        /// the template shown.
        /// </summary>
        private void EnableViewPageSpotLightButton(bool EnableDisableState)
        {
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_MoveSpotlight.IsEnabled = EnableDisableState;
            if (EnableDisableState)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_MoveSpotlight.Opacity = LornedexConstants.Spotlight_Enabled_Opacity;
                // The "Enter" template is the hover look, so it is chosen when the pointer is
                // already over the button; otherwise the button would show its idle look until the
                // mouse moved.
                if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_MoveSpotlight.IsMouseOver)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_MoveSpotlight.Template = this.Resources["CMD_StreamSpotlightedEnter"] as ControlTemplate;
                }
                else
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_MoveSpotlight.Template = this.Resources["CMD_StreamSpotlighted"] as ControlTemplate;
                }
                
                // The Tag keeps the state as a plain string, so other code can read the state
                // without comparing templates.
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_MoveSpotlight.Tag = "CMD_StreamSpotlighted";
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_MoveSpotlight.Opacity = LornedexConstants.Spotlight_Disabled_Opacity;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_MoveSpotlight.Template = this.Resources["CMD_StreamNotSpotlighted"] as ControlTemplate;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_MoveSpotlight.Tag = "CMD_StreamNotSpotlighted";
            }
        }

        /// <summary>
        /// Copies ArraySize native AvailStreamInfo records, laid out back to back from
        /// pAvailStreamInfo, into a managed list. All native memory is then released: the two
        /// strings of each record and the array itself. The caller must not use pAvailStreamInfo
        /// after this returns. With ArraySize 0 the loop does nothing, but the array pointer is
        /// still freed.
        /// </summary>
        private List<LornedexStructure.C_AvailStreamInfo> CreateTempIncomingStreamList(IntPtr pAvailStreamInfo, int ArraySize)
        {
            // The size of the marshalled struct is the step between records. For example, if it
            // were 24 bytes, record 2 would start 48 bytes past pAvailStreamInfo.
            var SizeOfStruct = Marshal.SizeOf(typeof(LornedexStructure.AvailStreamInfo));
            List<LornedexStructure.C_AvailStreamInfo> TempStreamsLst = new List<LornedexStructure.C_AvailStreamInfo>();
            for (int StreamIndex = 0; StreamIndex < ArraySize; StreamIndex++)
            {
                // The address is computed as a 64-bit integer, so the offset is right in both 32-
                // and 64-bit processes.
                LornedexStructure.AvailStreamInfo IncomingStreams = (LornedexStructure.AvailStreamInfo)Marshal.PtrToStructure(new IntPtr((pAvailStreamInfo.ToInt64() + (SizeOfStruct * StreamIndex))), typeof(LornedexStructure.AvailStreamInfo));

                TempStreamsLst.Add(new LornedexStructure.C_AvailStreamInfo()
                {
                    nDisplayId = IncomingStreams.nDisplayId,
                    nStreamId = IncomingStreams.nStreamId,
                    PcIP = String.Copy(Marshal.PtrToStringAnsi(IncomingStreams.PcIP)),
                    SenderInfo = String.Copy(Marshal.PtrToStringAnsi(IncomingStreams.SenderInfo)),
                    streamStatus = IncomingStreams.streamStatus,
                    IsOwnStream = IncomingStreams.IsOwnStream,
                    IsPseudoType = IncomingStreams.IsPseudoType
                }
             );
                // Both native strings are freed only after their contents have been copied into
                // the managed record above.
                LornedexWrapperAPI.PPCast_FreeMemory(IncomingStreams.PcIP);
                LornedexWrapperAPI.PPCast_FreeMemory(IncomingStreams.SenderInfo);
            }
            // The array block is freed last, once every record in it has been read.
            LornedexWrapperAPI.PPCast_FreeMemory(pAvailStreamInfo);
            return TempStreamsLst;
        }

        /// <summary>
        /// Enables or dims the View entry on the menu bar. If the entry is disabled while the View
        /// page is showing, the page's normal UI is restored first and the app then moves to the
        /// Share page, so the user is not left on a page they can no longer select.
        /// </summary>
        internal void EnableDisableViewPageButton(bool IsEnable)
        {
            if (IsEnable)
            {
                MenuBar_Usercontrol.GRD_View.IsEnabled = true;
                MenuBar_Usercontrol.IMG_View.Opacity = 1.0;
            }
            else
            {
                MenuBar_Usercontrol.GRD_View.IsEnabled = false;
                MenuBar_Usercontrol.IMG_View.Opacity = 0.4;
                // When the entry is re-enabled, nothing else changes; only the disable path can
                // move the user off the page.
                if (ToolbarPage == LornedexConstants.Page.View)
                {
                    SetViewPageUIElementsVisibilityStatus(Visibility.Visible); //Set UI Visible
                    GotoSharePage();
                }
            }
        }

        /// <summary>
        /// Swaps the loading overlay for the streaming area. HideStreamingWindow does the reverse,
        /// and while the overlay is visible SelectNextItem and SelectPreviousItem do nothing.
        /// </summary>
        private void ShowStreamingWindow()
        {
            GRD_Loading.Visibility = Visibility.Collapsed;
            GRD_StreamingWindow.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Switches the View page between full screen (Collapsed) and normal (Visible). The toggle
        /// button shows the mode it would switch to, and its Tag is set to match. A Tag of
        /// "CMD_ViewPageNormalScreen" means full screen is active, and ResetViewPageMode,
        /// SetViewPageNormalView and the mouse-move handlers test for it.
        /// </summary>
        internal void SetViewPageUIElementsVisibilityStatus(Visibility visibility)
        {
            if (visibility == Visibility.Collapsed)
            {
                // In full screen the toggle offers the way back to normal view, so it gets the
                // normal-screen template, tooltip and Tag. The background turns black and the
                // stream list is hidden.
                if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.IsMouseOver)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Template = this.Resources["CMD_ViewPageNormalScreenEnter"] as ControlTemplate;
                }
                else
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Template = this.Resources["CMD_ViewPageNormalScreen"] as ControlTemplate;
                }
                
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.ToolTip = CollaborateShare.ViewPage_NormalScreen;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Tag = "CMD_ViewPageNormalScreen";
                GRD_Streams.Background = Brushes.Black;
                GRD_IncomeStreams.Visibility = Visibility.Collapsed;
            }
            else
            {
                // In normal view the toggle offers full screen again.
                if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.IsMouseOver)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Template = this.Resources["CMD_ViewPageFullScreenEnter"] as ControlTemplate;
                }
                else
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Template = this.Resources["CMD_ViewPageFullScreen"] as ControlTemplate;
                }
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.ToolTip = CollaborateShare.ViewPage_FullScreen;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Tag = "CMD_ViewPageFullScreen";
                GRD_Streams.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#ffffff"));
                // The incoming-stream list is shown only when more than one stream exists. With
                // one stream or none, its visibility is left as it was.
                if (_IncomeStreamItems.Count > 1)
                {
                    GRD_IncomeStreams.Visibility = Visibility.Visible;
                }
            }

            // The title bar simply follows the requested visibility in both modes.
            GRD_TitlebarMain.Visibility = visibility;
        }

        /// <summary>
        /// Disables and dims the whole spotlight grid on the toolbar, not only the spotlight button
        /// that EnableViewPageSpotLightButton changes.
        /// </summary>
        private void DisableViewPageSpotLightButton()
        {
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_IncomingStreamSpotlight.IsEnabled = false;
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_IncomingStreamSpotlight.Opacity = LornedexConstants.Spotlight_Disabled_Opacity;
        }

        /// <summary>
        /// Sends a native preview frame to the list that is on screen. On the View page it becomes
        /// the thumbnail of the incoming item whose StreamID matches, and only the first match is
        /// updated. On the Share page, while a media file is shared (SharedMediaFileId &gt; 0) and
        /// the frame belongs to this app's own stream, it becomes the thumbnail of the first
        /// shared-window item. Frames for any other page or stream are dropped.
        /// </summary>
        private void LoadStreamPreview(LornedexStructure.CapturePreview pCapturePreview)
        {
            if (ToolbarPage == LornedexConstants.Page.View)
            {
                int Index = 0;
                // Index counts along with the foreach, so the matching item can be updated by
                // position in the collection.
                foreach(IncomingStreamItem item in _IncomeStreamItems)
                {
                    if(item.StreamID == pCapturePreview.streamId)
                    {
                        _IncomeStreamItems[Index].ImageThumbnail = ConvertByteArrayToBitmap(pCapturePreview);
                        break;
                    }
                    Index++;
                }
            }

            // This is tested separately from the View branch; ToolbarPage holds one value, so at
            // most one branch runs.
            if (ToolbarPage == LornedexConstants.Page.Share && SharedMediaFileId > 0)
            {
                if (DisplayProperties_Obj.OwnStreamId == pCapturePreview.streamId)
                {
                    SharedWindowItemCollection[0].WindowThumbnail = ConvertByteArrayToBitmap(pCapturePreview);
                }
            }
        }

        /// <summary>
        /// Decodes pCapturePreview.length bytes at pCapturePreview.imageByte into a frozen
        /// BitmapImage. The pixel buffer is copied into a managed array first, so the native buffer
        /// is not read after this method returns.
        /// </summary>
        private BitmapImage ConvertByteArrayToBitmap(LornedexStructure.CapturePreview pCapturePreview)
        {
            BitmapImage image = new BitmapImage();
            byte[] ImageByte = new byte[pCapturePreview.length];
            Marshal.Copy(pCapturePreview.imageByte, ImageByte, 0, pCapturePreview.length);
            using (var mem = new MemoryStream(ImageByte))
            {
                mem.Position = 0;
                image.BeginInit();
                image.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                // OnLoad makes EndInit decode the whole image at once, which is what allows the
                // MemoryStream to be disposed when the using block ends.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = null;
                image.StreamSource = mem;
                image.EndInit();
            }
            // Freezing makes the bitmap read-only, so it can be assigned to a bound thumbnail
            // property whatever thread this runs on.
            image.Freeze();
            return image;
        }

        /// <summary>
        /// Clicking a row's grid selects the IncomingStreamItem bound to that row in Lst_Stream.
        /// Clicks whose DataContext is not an IncomingStreamItem are ignored.
        /// </summary>
        private void GRD_IncomingStreamItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IncomingStreamItem item = (sender as System.Windows.Controls.Grid).DataContext as IncomingStreamItem;
            if(item != null)
            {
                Lst_Stream.SelectedIndex = Lst_Stream.Items.IndexOf(item);
            }
        }

        /// <summary>
        /// Returns true when at least one item in _IncomeStreamItems has the given stream id.
        /// MoveIncomingStream uses it so that only streams still in the list are moved.
        /// </summary>
        private bool IsValidStreamId(int StreamId)
        {
            var Streams = _IncomeStreamItems.Where(x => x.StreamID == StreamId);
            if(Streams != null)
            {
                if(Streams.Count() > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the flag that Lst_Stream_KeyDown checks; while it is true, every key reaching the
        /// list is swallowed.
        /// </summary>
        private void DisableIncomingStreamKeyevents()
        {
            IncomingStreamOperationInprogress = true;
        }

        private void EnableIncomingStreamKeyevents()
        {
            IncomingStreamOperationInprogress = false;
        }

        /// <summary>
        /// Keyboard navigation for the incoming-stream list. Up, Down and NumPad 8/2 step one item;
        /// NumPad 8/2 act as arrows only when NumLock is off. PageUp and PageDown jump to the first
        /// and last item.
        /// </summary>
        private void Lst_Stream_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // While a stream operation is in progress, this block is skipped and the key is only
            // marked handled, so the selection cannot change.
            if (!IncomingStreamOperationInprogress)
            {
                // With one item or none, the first index is selected and the method returns
                // without marking the key handled, so default handling still runs.
                if (Lst_Stream.Items.Count > 1)
                {
                    // NumLock is read once per key press. With NumLock on, NumPad8 and NumPad2
                    // type digits instead of moving the selection.
                    bool IsNumLockEnabled = Keyboard.IsKeyToggled(Key.NumLock);
                    switch (e.Key)
                    {
                        case Key.Up:
                            SelectPreviousItem();
                            break;

                        case Key.Down:
                            SelectNextItem();
                            break;
                        case Key.NumPad8:
                            if (!IsNumLockEnabled) SelectPreviousItem();
                            break;

                        case Key.NumPad2:
                            if (!IsNumLockEnabled) SelectNextItem();
                            break;
                        // PageUp selects index 0 and scrolls it into view. Unlike the single-step
                        // keys, PageUp and PageDown do not check the loading overlay.
                        case Key.PageUp:
                            Lst_Stream.SelectedIndex = 0;
                            Lst_Stream.ScrollIntoView(Lst_Stream.Items[Lst_Stream.SelectedIndex]);
                            break;
                        case Key.PageDown:
                            Lst_Stream.SelectedIndex = Lst_Stream.Items.Count - 1;
                            Lst_Stream.ScrollIntoView(Lst_Stream.Items[Lst_Stream.SelectedIndex]);
                            break;
                    }
                }
                else
                {
                    Lst_Stream.SelectedIndex = 0;
                    return;
                }
            }
            // Every key that reaches this point is marked handled, including keys not listed in
            // the switch, so the ListBox's own key navigation never runs.
            e.Handled = true;
        }
        /// <summary>
        /// Moves the selection down one item, unless the last item is already selected or the
        /// loading overlay is visible. For example, with three items, index 1 becomes 2, while
        /// index 2 stays 2.
        /// </summary>
        private void SelectNextItem()
        {
            if (Lst_Stream.SelectedIndex < (Lst_Stream.Items.Count - 1) && !GRD_Loading.IsVisible)
            {
                int index = Lst_Stream.SelectedIndex;
                index++;
                if (Lst_Stream.SelectedIndex != index)
                {
                    Lst_Stream.SelectedIndex = index;
                    Lst_Stream.ScrollIntoView(Lst_Stream.Items[index]);
                }
            }
        }

        /// <summary>
        /// Moves the selection up one item, unless it is at index 0 or loading is shown. Index -1
        /// (nothing selected) also fails the test, so nothing happens then.
        /// </summary>
        private void SelectPreviousItem()
        {
            if (Lst_Stream.SelectedIndex > 0 && !GRD_Loading.IsVisible)
            {
                int index = Lst_Stream.SelectedIndex;
                index--;
                if (Lst_Stream.SelectedIndex != index)
                {
                    Lst_Stream.SelectedIndex = index;
                    Lst_Stream.ScrollIntoView(Lst_Stream.Items[index]);
                }
            }
        }
        /// <summary>
        /// Sizes the streaming host to the largest multiples of 16 that fit, then repositions the
        /// sender-info window.
        /// </summary>
        public void GRD_StreamingArea_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var width = e.NewSize.Width;
            var height = e.NewSize.Height;

            //Keep width and height as multiples of 16
            width = (width) - width % 16;
            height = (height) - height % 16;

            // For example, a new size of 1000.5 × 723 gives 1000.5 − 8.5 = 992 by 723 − 3 = 720.
            WFH_StreamingArea.Width = width;
            WFH_StreamingArea.Height = height;
            // The sender-info window is placed relative to the streaming area, so its position is
            // recomputed every time the area changes size.
            SetIncomingPlayingSenderInfoWindowLeftandTop();
        }

        /// <summary>
        /// Repositions the sender-info window when the AirPlay advertisement area changes size.
        /// </summary>
        private void GRD_AirPlayStreamAdvertisement_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetIncomingPlayingSenderInfoWindowLeftandTop();
        }

        internal void CMD_ViewPageFullScreenMode_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Hides the streaming area and shows the loading overlay with the localized "please wait"
        /// text.
        /// </summary>
        private void HideStreamingWindow()
        {
            //Show Loading
            GRD_StreamingWindow.Visibility = Visibility.Collapsed;
            lblLoadingText.Text = CollaborateShare.Please_Wait;
            GRD_Loading.Visibility = Visibility.Visible;
        }

        private void CMD_ViewPageDisplayOne_Click(object sender, RoutedEventArgs e)
        {
            ViewPageDisplayOne();
        }

        /// <summary>
        /// Asks for the playing stream to go to display 0. The AirPlay stream takes priority over
        /// the other incoming stream, and an id of -1 means that stream is absent. If neither
        /// exists, nothing happens.
        /// </summary>
        public void ViewPageDisplayOne()
        {
            if (AirPlayStreamId > -1)
            {
                MoveIncomingStream(AirPlayStreamId, 0);
            }
            else if (IncomingPlayingStreamId > -1)
            {
                MoveIncomingStream(IncomingPlayingStreamId, 0);
            }
        }

        /// <summary>
        /// Handles a display button (DisplayID 0 or 1); any other DisplayID does nothing. Each case
        /// first checks that the stream still exists. If that display's mode panel is already open,
        /// the click only closes the panel and stops the toolbar timer. Otherwise the other
        /// display's panel is closed and its border reset, this display's panel opens when it holds
        /// more than one stream, and the stream is moved only if it is not already on this display.
        /// </summary>
        private void MoveIncomingStream(int StreamId, int DisplayID)
        {
            switch (DisplayID)
            {
                case 0:
                    if (IsValidStreamId(StreamId))
                    {
                        // A second click on the same display button closes its mode panel, so the
                        // button works as a toggle.
                        if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyOneModes.IsVisible)
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyOneModes.Visibility = Visibility.Collapsed;
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.StopTimer();
                        }
                        else
                        {
                            // Only one display's mode panel is open at a time, so the other panel
                            // is closed and its border set back to the idle colour.
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyTwoModes.Visibility = Visibility.Collapsed;
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_IncomingStreamDisplayTwo.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#455560"));
                            // The mode panel is shown only when display 0 holds more than one
                            // stream. With a single stream there is nothing to arrange.
                            if (DisplayProperties_Obj.StreamsOnEachDisplay[0] > 1)
                            {
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.SetToolbarPosition();
                                ShowDisplayOneModes();
                            }
                            // No move is requested when the stream is already on display 0. After
                            // a move the display icons are disabled, and code elsewhere is left to
                            // enable them again.
                            if (DisplayProperties_Obj.DisplayId != 0)
                            {
                                LornedexWrapperAPI.PPCast_MoveReceiverStream(StreamId);
                                EnableDisableDisplayIcons(false);
                            }
                        }
                    }
                    break;
                // Mirror of case 0 for display 1, with the panels and borders swapped.
                case 1:

                    if (IsValidStreamId(StreamId))
                    {
                        if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyTwoModes.IsVisible)
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyTwoModes.Visibility = Visibility.Collapsed;
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.StopTimer();
                        }
                        else
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyOneModes.Visibility = Visibility.Collapsed;
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_IncomingStreamDisplayOne.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#455560"));

                            if (DisplayProperties_Obj.StreamsOnEachDisplay[1] > 1)
                            {
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.SetToolbarPosition();
                                ShowDisplayTwoModes();
                            }
                            if (DisplayProperties_Obj.DisplayId != 1) 
                            {
                                LornedexWrapperAPI.PPCast_MoveReceiverStream(StreamId);
                                EnableDisableDisplayIcons(false);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private void ShowDisplayOneModes()
        {
            // TempDisplayId records which display the mosaic, projection and preview buttons act
            // on; their click handlers pass it through.
            DisplayProperties_Obj.TempDisplayId = 0;
            // Any running toolbar timer is stopped before it is restarted for the display-one
            // border, so only one timer runs at a time.
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.StopTimer();
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyOneModes.Visibility = Visibility.Visible;
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_IncomingStreamDisplayOne.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#f58025"));
            // The display-one border is passed by reference so the toolbar timer can work on that
            // border.
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.StartTimer(ref FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_IncomingStreamDisplayOne);
        }

        private void CMD_ViewPageDisplayTwo_Click(object sender, RoutedEventArgs e)
        {
            ViewPageDisplayTwo();
        }

        /// <summary>
        /// Same choice as ViewPageDisplayOne, with the AirPlay stream first, but targets display 1.
        /// </summary>
        public void ViewPageDisplayTwo()
        {
            if (AirPlayStreamId > -1)
            {
                MoveIncomingStream(AirPlayStreamId, 1);
            }
            else if (IncomingPlayingStreamId > -1)
            {
                MoveIncomingStream(IncomingPlayingStreamId, 1);
            }
        }

        /// <summary>
        /// Opens the display-two mode panel and records display 1 as the target of the mosaic,
        /// projection and preview buttons. The timer is restarted on the display-two border with
        /// the same steps as for display one.
        /// </summary>
        private void ShowDisplayTwoModes()
        {
            DisplayProperties_Obj.TempDisplayId = 1;
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.StopTimer();
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyTwoModes.Visibility = Visibility.Visible;
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_IncomingStreamDisplayTwo.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#f58025"));
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.StartTimer(ref FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_IncomingStreamDisplayTwo);
        }

        /// <summary>
        /// The mosaic, projection and projection-preview buttons act on the display whose mode
        /// panel was opened last, through TempDisplayId.
        /// </summary>
        private void CMD_ViewPageMosaic_Click(object sender, RoutedEventArgs e)
        {
            SetMosaicMode(DisplayProperties_Obj.TempDisplayId);
        }

        private void CMD_ViewPageProjection_Click(object sender, RoutedEventArgs e)
        {
            SetProjectionMode(DisplayProperties_Obj.TempDisplayId);
        }

        private void CMD_ViewPageProjectionPreview_Click(object sender, RoutedEventArgs e)
        {
            SetProjectionPreviewMode(DisplayProperties_Obj.TempDisplayId);
        }

        /// <summary>
        /// Escape in the streams grid leaves full screen. ResetViewPageMode does nothing when full
        /// screen is not active.
        /// </summary>
        private void GRD_Streams_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                ResetViewPageMode();

            }
        }

        /// <summary>
        /// Leaves full screen only if the toggle's Tag says full screen is active, then fades the
        /// toolbar and sender info back in.
        /// </summary>
        internal void ResetViewPageMode()
        {
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Tag.Equals("CMD_ViewPageNormalScreen"))
            {
                SetViewPageNormalView();
                ShowFullScreenElements_ViewPage();
            }
        }

        /// <summary>
        /// Undoes full screen. It stops the auto-hide timer, restores the window border and state,
        /// and shows the page UI, which also switches the toggle Tag back. If the sender-info
        /// overlay is faded even partly, it is faded back in.
        /// </summary>
        internal void SetViewPageNormalView()
        {
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Tag.Equals("CMD_ViewPageNormalScreen"))
            {
                StopViewPageTimer();
                ResetAppWindowState_ViewPageNormalScreen();
                SetViewPageUIElementsVisibilityStatus(Visibility.Visible); //Set UI Visible
                if (IncomingPlayingSenderInfoObj.Opacity < 1)
                {
                    ShowFullScreenElements_ViewPage();
                }
            }
        }

        /// <summary>
        /// Restores the window only when it is borderless, which is how
        /// MaximizeApp_ViewPageFullScreen leaves it. The state returned to is the one kept in the
        /// toolbar's TempWindowState.
        /// </summary>
        internal void ResetAppWindowState_ViewPageNormalScreen()
        {
            if (WindowStyle == WindowStyle.None)
            {
                WindowStyle = WindowStyle.SingleBorderWindow;
                WindowState = FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.TempWindowState;
            }
        }

        /// <summary>
        /// Wakes the hidden toolbar when the mouse moves in the streams grid. All three conditions
        /// must hold: full screen is active, the idle time is 0 (input arrived in the current
        /// tick), and the toolbar window is fully transparent. It then fades the controls in and
        /// starts the auto-hide timer.
        /// </summary>
        private void GRD_Streams_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Tag.Equals("CMD_ViewPageNormalScreen") && GetIdleTime() <= 0 && FullScreenWindow.GetFullScreenWindowInstance().Opacity == 0)
            {
                ShowFullScreenElements_ViewPage();
                SetViewPageToolbarAnimationMain();
            }
        }
        /// <summary>
        /// Returns how long there has been no user input, as the current Environment.TickCount
        /// minus the last-input tick in dwTime. cbSize must be set to the struct size before the
        /// call. The subtraction is unsigned, so it still gives the right gap after TickCount wraps
        /// past its largest value.
        /// </summary>
        public static uint GetIdleTime()
        {
            LornedexStructure.LASTINPUTINFO lastInputInfo;
            lastInputInfo = new LornedexStructure.LASTINPUTINFO();
            lastInputInfo.cbSize = (uint)Marshal.SizeOf(lastInputInfo);
            LornedexWrapperAPI.GetLastInputInfo(ref lastInputInfo);

            // For example, a current tick of 105000 and a last input at 102000 give 3000, which is
            // the threshold the auto-hide timer tests.
            return ((uint)Environment.TickCount - lastInputInfo.dwTime);
        }

        /// <summary>
        /// Same wake-up check as GRD_Streams_MouseMove, for a Windows Forms mouse-move event.
        /// </summary>
        private void Panel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Tag.Equals("CMD_ViewPageNormalScreen") && GetIdleTime() <= 0 && FullScreenWindow.GetFullScreenWindowInstance().Opacity == 0)
            {
                ShowFullScreenElements_ViewPage();
                SetViewPageToolbarAnimationMain();
            }
        }

        /// <summary>
        /// Starts the auto-hide timer, but only in full screen. Each tick keeps the toolbar and
        /// sender info shown while the pointer is over the toolbar window. Otherwise, once input
        /// has been idle for more than 3000 ticks of Environment.TickCount (3 seconds), it fades
        /// them out and stops the timer.
        /// </summary>
        internal void SetViewPageToolbarAnimationMain()
        {
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Tag.Equals("CMD_ViewPageNormalScreen"))
            {
                // The delegate is kept in a field so StopViewPageTimer can unsubscribe this same
                // handler.
                TimerTick_AnimateFullViewWindow = delegate
                {
                    // Hovering the toolbar keeps it visible, and the idle check is skipped on that
                    // tick.
                    if (FullScreenWindow.GetFullScreenWindowInstance().IsMouseOver)
                    {
                        FullScreenWindow.GetFullScreenWindowInstance().Show();
                        IncomingPlayingSenderInfoObj.Show();
                        return;
                    }
                    else
                    {
                        if (GetIdleTime() > 3000)
                        {
                            HideFullScreenElements_ViewPage();
                            StopViewPageTimer();
                        }
                    }
                };

                // The handler is added to Tick before Start, so the first tick runs it.
                Timer_AnimateFullViewWindow.Tick += TimerTick_AnimateFullViewWindow;
                this.Timer_AnimateFullViewWindow.Start();
            }
        }

        /// <summary>
        /// Fades the toolbar window and the sender-info overlay from opacity 1 to 0 over half a
        /// second. MouseMove relies on this, since it wakes the toolbar only when the window's
        /// opacity is exactly 0.
        /// </summary>
        internal void HideFullScreenElements_ViewPage()
        {
            var doubleAnimHide = new DoubleAnimation();
            doubleAnimHide.From = 1;
            doubleAnimHide.To = 0;
            doubleAnimHide.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            // The storyboard is shared, so the previous fade is dropped before this one is added.
            storyboard_Obj.Children.Clear();
            storyboard_Obj.Children.Add(doubleAnimHide);

            // One storyboard holds the animation and is started twice, once per target, with the
            // target changed between the Begin calls.
            Storyboard.SetTarget(storyboard_Obj, FullScreenWindow.GetFullScreenWindowInstance());
            Storyboard.SetTargetProperty(storyboard_Obj, new PropertyPath(OpacityProperty));
            storyboard_Obj.Begin(FullScreenWindow.GetFullScreenWindowInstance(), isControllable: true);

            // Only the target changes for the second Begin; the Opacity property path set above is
            // kept.
            Storyboard.SetTarget(storyboard_Obj, IncomingPlayingSenderInfoObj);
            storyboard_Obj.Begin(IncomingPlayingSenderInfoObj, isControllable: true);

            // Activating the main window after the fade makes it the active window again, so its
            // keyboard handlers, such as Escape on GRD_Streams, receive input.
            this.Activate();
        }

        /// <summary>
        /// Reverse of HideFullScreenElements_ViewPage: it fades both elements from 0 to 1 over half
        /// a second, using the same shared storyboard and two-target steps.
        /// </summary>
        private void ShowFullScreenElements_ViewPage()
        {
            var doubleAnimShow = new DoubleAnimation();
            doubleAnimShow.From = 0;
            doubleAnimShow.To = 1;
            doubleAnimShow.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            // The storyboard is shared, so the previous fade is dropped before this one is added.
            storyboard_Obj.Children.Clear();
            storyboard_Obj.Children.Add(doubleAnimShow);

            Storyboard.SetTarget(storyboard_Obj, FullScreenWindow.GetFullScreenWindowInstance());
            Storyboard.SetTargetProperty(storyboard_Obj, new PropertyPath(OpacityProperty));
            storyboard_Obj.Begin(FullScreenWindow.GetFullScreenWindowInstance(), isControllable: true);

            Storyboard.SetTarget(storyboard_Obj, IncomingPlayingSenderInfoObj);
            storyboard_Obj.Begin(IncomingPlayingSenderInfoObj, isControllable: true);

            this.Activate();
        }

        /// <summary>
        /// Removes the tick handler saved by SetViewPageToolbarAnimationMain and stops the timer.
        /// </summary>
        private void StopViewPageTimer()
        {
            this.Timer_AnimateFullViewWindow.Tick -= TimerTick_AnimateFullViewWindow;
            this.Timer_AnimateFullViewWindow.Stop();
        }

        /// <summary>
        /// Enters full screen by making the window borderless and maximized.
        /// </summary>
        internal void MaximizeApp_ViewPageFullScreen()
        {
            // The window is hidden while its style changes to borderless and is shown again before
            // it is maximized.
            this.Visibility = System.Windows.Visibility.Collapsed;
            WindowStyle = WindowStyle.None;
            this.Visibility = Visibility.Visible;
            WindowState = WindowState.Maximized;
            // GRD_Streams is made focusable and given focus so its KeyDown handler receives
            // Escape, the key that leaves full screen.
            GRD_Streams.Focusable = true;
            GRD_Streams.Focus();
        }

        /// <summary>
        /// StreamStatus is a set of flags. If the Hide bit is set, the button offers Resume;
        /// otherwise, if the Show bit is set, it offers Pause. Hide is tested first, so it wins
        /// when both bits are set, and with neither bit the button is left as it was.
        /// </summary>
        private void UpdateIncomingStreamPlayPauseStatus(LornedexHeader.ePP_PPCast_StreamStatus StreamStatus)
        {
            if ((StreamStatus & LornedexHeader.ePP_PPCast_StreamStatus.e_PPCast_StreamStatus_Hide) > 0)
            {
                if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.IsMouseOver)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.Template = this.Resources["CMD_ResumeItemEnter"] as ControlTemplate;
                }
                else
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.Template = this.Resources["CMD_ResumeItem"] as ControlTemplate;
                }
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.Tag = "CMD_ResumeItem";
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.ToolTip = CollaborateShare.Resume_Share;
                // The resume button is pushed right by CalculateWidth(5.0), and the pause branch
                // sets the margin back to zero.
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.Margin = new Thickness(CalculateWidth(5.0), 0, 0, 0);

            }
            else if ((StreamStatus & LornedexHeader.ePP_PPCast_StreamStatus.e_PPCast_StreamStatus_Show) > 0)
            {
                if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.IsMouseOver)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.Template = this.Resources["CMD_PauseItemEnter"] as ControlTemplate;
                }
                else
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.Template = this.Resources["CMD_PauseItem"] as ControlTemplate;
                }
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.Tag = "CMD_PauseItem";
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.ToolTip = CollaborateShare.Pause_Share;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_PlayPauseIncomingStream.Margin = new Thickness(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Applies a stream's reported state only when it is the AirPlay stream or the other
        /// playing incoming stream. Both cases record the stream's display, refresh the display
        /// status for the View page, and update the play/pause and spotlight controls. Reports for
        /// any other stream are ignored.
        /// </summary>
        private void UpdatePlayingIncomingStreamProperties(LornedexStructure.C_AvailStreamInfo AvStreams)
        {
            if (AvStreams.nStreamId == AirPlayStreamId)
            {
                DisplayProperties_Obj.DisplayId = AvStreams.nDisplayId;
                UpdateDisplayStatus(DisplayProperties_Obj.DisplayId, LornedexConstants.Page.View);
                UpdateIncomingStreamPlayPauseStatus(AvStreams.streamStatus);
                SetViewPageSpotlightStatus(AvStreams.nStreamId);
            }
            else if (AvStreams.nStreamId == IncomingPlayingStreamId)
            {
                DisplayProperties_Obj.DisplayId = AvStreams.nDisplayId;
                UpdateDisplayStatus(DisplayProperties_Obj.DisplayId, LornedexConstants.Page.View);
                UpdateIncomingStreamPlayPauseStatus(AvStreams.streamStatus);
                SetViewPageSpotlightStatus(AvStreams.nStreamId);
            }
        }
    }
}
