/*
 * Handles the native notifications about receiver displays and available incoming streams, and
 * keeps the main menu, the full-screen toolbar and the incoming-stream list in step with them.
 * DisplayNotifier and StreamNotifier are called with unmanaged arrays and do all their work later
 * on the UI thread through Dispatcher.BeginInvoke at Render priority. DisplayNotifier stores
 * per-display stream counts, spotlight IDs and ReceiverDisplayCount in DisplayProperties_Obj.
 * StreamNotifier and SetRenderedIncomingStreamStatus later read that count to decide whether
 * display-two controls appear. StreamNotifier brings _IncomeStreamItems in line with the latest
 * stream array, then sets the view-page button by role or permission and may auto-select the first
 * stream. SetRenderedIncomingStreamStatus highlights the playing stream and shows the sender
 * overlay, and ResetAirPlayStreamResources clears that highlight for the stream in
 * AirPlayStreamId.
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
using System.Windows.Media.Imaging;
using System.Windows.Threading;



namespace CShare
{
    /// <summary>
    /// Interaction logic for MainMenu.xaml
    /// </summary>
    public partial class MainMenu : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Marks the stream with this ID as the one being rendered. It spotlights the stream,
        /// colours its list item, and fills the sender overlay with the item's tooltip text and
        /// that text's first character. It then sets the toolbar controls for the current display
        /// count and host role, and shows the overlay and full-screen window only while the toolbar
        /// is on the streaming page.
        /// </summary>
        private void SetRenderedIncomingStreamStatus(int StreamId)
        {
            // The overlay window is created on first use and reused on every later call; setting
            // Owner ties it to this window.
            if (IncomingPlayingSenderInfoObj == null)
            {
                IncomingPlayingSenderInfoObj = new IncomingPlayingSenderInfo();
            }
            IncomingPlayingSenderInfoObj.Owner = this;
            SetIncomingPlayingSenderInfoWindowLeftandTop();            
            SetViewPageSpotlightStatus(StreamId);
            // Where is deferred, so Count() and First() each run the filter again over
            // _IncomeStreamItems. If no item has this ID, the highlight and overlay text are left
            // as they were.
            IEnumerable<IncomingStreamItem> itemFound = _IncomeStreamItems.Where(x => x.StreamID.Equals(StreamId));
            if (itemFound != null && itemFound.Count() > 0)
            {
                itemFound.First().StatusHighlight = (SolidColorBrush)(new BrushConverter().ConvertFromString("#f58025"));
                IncomingPlayingSenderInfoObj.LBL_SenderInfo.Text = itemFound.First().WindowTitleTooltip;
                IncomingPlayingSenderInfoObj.LBL_SenderInfoFirstChar.Text = IncomingPlayingSenderInfoObj.LBL_SenderInfo.Text.Substring(0, 1);
            }
            // The display-two view-page grid appears only for the host and only with more than one
            // receiver display; with one display it is collapsed for every role.
            if (DisplayProperties_Obj.ReceiverDisplayCount > 1)
            {

                if (isHost)
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwoViewPage.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwoViewPage.Visibility = System.Windows.Visibility.Collapsed;
            }
            EnableIncomingStreamKeyevents();
            // Outside the streaming page the state above is still updated, but neither window is
            // shown.
            if (ToolbarPage == LornedexConstants.Page.STREAMING)
            {
                IncomingPlayingSenderInfoObj.Opacity = 1;
                if (!IncomingPlayingSenderInfoObj.IsVisible)
                {
                    IncomingPlayingSenderInfoObj.Show();
                }
                // When the full-screen window is hidden, HideToolbarGrids runs first, so only the
                // incoming-stream controls grid is visible once it appears.
                if (!FullScreenWindow.GetFullScreenWindowInstance().IsVisible)
                {
                    HideToolbarGrids();
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_IncomingStreamControls.Visibility = Visibility.Visible;
                    FullScreenWindow.GetFullScreenWindowInstance().Opacity = 1;
                    FullScreenWindow.GetFullScreenWindowInstance().Show();
                }
            }
           
            // The view-page toolbar controls follow the host role again on each call, whatever
            // page is active.
            if (isHost)
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.SetViewPageToolbarControlsVisibility(Visibility.Visible);
            else
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.SetViewPageToolbarControlsVisibility(Visibility.Collapsed);
            // The Show calls above can activate other windows, and this puts focus back on the
            // main menu.
            this.Focus();
        }

        /// <summary>
        /// AirPlayStreamId is -1 when no such stream is active, so this does nothing then.
        /// Otherwise it clears that item's highlight, resets the ID and hides the advertisement
        /// grid, so a second call is a no-op.
        /// </summary>
        private void ResetAirPlayStreamResources()
        {
            if (AirPlayStreamId > -1)
            {
                IEnumerable<IncomingStreamItem> itemFound = _IncomeStreamItems.Where(x => x.StreamID.Equals(AirPlayStreamId));
                if (itemFound != null && itemFound.Count() > 0)
                {
                    // Clears the highlight that SetRenderedIncomingStreamStatus gives the playing
                    // item.
                    itemFound.First().StatusHighlight = new SolidColorBrush() { Color = Colors.Transparent };
                }
                AirPlayStreamId = -1;
                GRD_AirPlayStreamAdvertisement.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows the shared full-screen window instance only if it is not already visible.
        /// </summary>
        private void ShowFullscreenWindow()
        {
            if (!FullScreenWindow.GetFullScreenWindowInstance().IsVisible)
            {
                FullScreenWindow.GetFullScreenWindowInstance().Show();
            }
        }

        /// <summary>
        /// Auto-selects the first list entry, but never while AirPlayStreamId holds a stream.
        /// </summary>
        private void SelectFirstIncomingStreamItem()
        {
            if (AirPlayStreamId > -1) { return; };

            // Selection happens only when nothing is playing or queued (both IDs are -1), the
            // window is not shutting down or logging out, no stream operation is running, and the
            // list has at least one entry.
            if (IncomingPlayingStreamId == -1 && IncomingToPlayStreamId==-1 && !Deinit && !LogoutFlag && !IncomingStreamOperationInprogress && Lst_Stream.Items.Count > 0)
            {
                Lst_Stream.SelectedIndex = 0;
                IncomingStreamItem itemchoosen = Lst_Stream.SelectedItem as IncomingStreamItem;
                // The loading overlay is shown only for a real item, meaning IsPseudoType below 1.
                // A pseudo item is selected without the wait message.
                if (itemchoosen != null && itemchoosen.IsPseudoType < 1)
                {
                    lblLoadingText.Text = CollaborateShare.Please_Wait;
                    GRD_Loading.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Puts the participant-count badge back to its plain white background with black text.
        /// </summary>
        private void ResetAttendeesCountBackground()
        {
            MenuBar_Usercontrol.BD_ParticipantsCount.Background = Brushes.White;
            MenuBar_Usercontrol.LBL_ParticipantCount.Foreground = Brushes.Black;
        }

        /// <summary>
        /// Both texts are always written, but the popup opens only when
        /// IdentifySharePageSelectedItemButton is set, because that button is its placement target.
        /// </summary>
        private void ShowSharePagePopup(string Message1, string Message2)
        {
            lblSharePagePopupFirstContent.Text = Message1;
            lblSharePagePopupSecondContent.Text = Message2;
            if (IdentifySharePageSelectedItemButton != null)
            {
                Popup_SharePage.PlacementTarget = IdentifySharePageSelectedItemButton;
                Popup_SharePage.IsOpen = true;
            }
        }

        /// <summary>
        /// pDisplayProperty points to ArraySize DisplayProperties structs laid out one after
        /// another. The lambda runs later on the UI thread, so the native memory must stay valid
        /// until then; the lambda itself frees it with PPCast_FreeMemory.
        /// </summary>
        private void DisplayNotifier(IntPtr pDisplayProperty, int ArraySize)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                try
                {
                    // The marshalled struct size is the stride between elements: element i is read
                    // at base + stlength * i. If the size were 24 bytes, index 2 would be read at
                    // base + 48.
                    long stlength = Marshal.SizeOf(typeof(LornedexStructure.DisplayProperties));
                    for (int index = 0; index < ArraySize; index++)
                    {
                        LornedexStructure.DisplayProperties stTemp = (LornedexStructure.DisplayProperties)Marshal.PtrToStructure(new IntPtr(pDisplayProperty.ToInt64() + (stlength * index)), typeof(LornedexStructure.DisplayProperties));
                        Log.Info("display id=" + stTemp.nDisplayId + " stream count=" + stTemp.nStreams + " Spot Stream ID=" + stTemp.nSpotlightedStreamId + " layout type=" + stTemp.layout.ToString());
                        // StreamsOnEachDisplay and SpotLightedStreamId are indexed by array
                        // position. UpdateLayoutType and UpdateRxAudioStatus receive nDisplayId
                        // instead.
                        DisplayProperties_Obj.StreamsOnEachDisplay[index] = stTemp.nStreams;
                        UpdateLayoutType(stTemp.layout,stTemp.nDisplayId);
                        DisplayProperties_Obj.SpotLightedStreamId[index] = (int)stTemp.nSpotlightedStreamId;
                        UpdateRxAudioStatus((int)stTemp.nDisplayId, stTemp.bAudioPlayBackSwitch);
                    }
                    // The count is stored after the loop, so the switch below and later calls see
                    // the size of this callback.
                    DisplayProperties_Obj.ReceiverDisplayCount = ArraySize;
                    // Only one and two displays are handled. With any other count, including zero,
                    // the toolbar is left as it was and the memory is still freed.
                    switch (DisplayProperties_Obj.ReceiverDisplayCount)
                    {
                        // With a single display, both display-two grids are hidden and the
                        // display-one buttons get the OnlyOneDisplay templates.
                        case 1:
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyTwoMain.Visibility = System.Windows.Visibility.Collapsed;
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwoViewPage.Visibility = System.Windows.Visibility.Collapsed;
                            // The more-streams images on display one are shown only when more than
                            // one stream is on it; both branches apply the same templates.
                            if (DisplayProperties_Obj.StreamsOnEachDisplay[0] > 1)
                            {                               
                                UpdateTemplateTag_OnlyOneDisp();
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsDisplyOne.Visibility = System.Windows.Visibility.Visible;
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsViewPageDisplyOne.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                UpdateTemplateTag_OnlyOneDisp();
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsDisplyOne.Visibility = System.Windows.Visibility.Collapsed;
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsViewPageDisplyOne.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.ToolTip = CollaborateShare.Display;
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.ToolTip = CollaborateShare.Display;
                            // The display-one polygon is sized from width 134 here and from 75 in
                            // the two-display case, where it shares space with display two.
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.PolygonPoints_DisplayOne(GetInstance().CalculateWidth(134));
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyOneModes.Margin = new Thickness(0, 0, 0, 0);
                            break;
                        case 2:
                            // The display-two view-page grid is host-only. The main display-two
                            // grid is shown to the host or when IsStreamControlPermissionEnabled
                            // is above zero, and hidden otherwise.
                            if (isHost)
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwoViewPage.Visibility = System.Windows.Visibility.Visible;
                            if (GetInstance().isHost)
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyTwoMain.Visibility = System.Windows.Visibility.Visible;
                            else if (IsStreamControlPermissionEnabled > 0)
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyTwoMain.Visibility = System.Windows.Visibility.Visible;
                            else
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyTwoMain.Visibility = System.Windows.Visibility.Collapsed;

                            // Display one and display two each show their more-streams images only
                            // when their own stream count (index 0 or 1) is above one.
                            if (DisplayProperties_Obj.StreamsOnEachDisplay[0] > 1)
                            {
                                UpdateTemplateTag_DisplayOne();
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsDisplyOne.Visibility = System.Windows.Visibility.Visible;
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsViewPageDisplyOne.Visibility = System.Windows.Visibility.Visible;

                            }
                            else
                            {
                                UpdateTemplateTag_DisplayOne();
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsDisplyOne.Visibility = System.Windows.Visibility.Collapsed;
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsViewPageDisplyOne.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            if (DisplayProperties_Obj.StreamsOnEachDisplay[1] > 1)
                            {
                                UpdateTemplateTag_DisplayTwo();
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsDisplyTwo.Visibility = System.Windows.Visibility.Visible;
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsViewPageDisplyTwo.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                UpdateTemplateTag_DisplayTwo();
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsDisplyTwo.Visibility = System.Windows.Visibility.Collapsed;
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.IMG_MoreStreamsViewPageDisplyTwo.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            // Display-one tooltips switch to the numbered Display1 text once a
                            // second display exists.
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.ToolTip = CollaborateShare.Display1;
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.ToolTip = CollaborateShare.Display1;
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.PolygonPoints_DisplayOne(CalculateWidth(75));
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplyOneModes.Margin = new Thickness(0, 0, 0, 0);
                            break;
                    }

                    // The free sits inside the try, after every update above, so it runs only when
                    // they all completed.
                    LornedexWrapperAPI.PPCast_FreeMemory(pDisplayProperty);
                }
                catch (Exception ex)
                {
                    Log.Fatal("Method:DisplayNotifier() Exception: ", ex);
                }
            }));
        }

        /// <summary>
        /// Gives both display-two buttons (full-screen and view-page) their WithoutArrow template.
        /// The Enter variant is picked when the mouse is over the button, so the hover look
        /// survives the swap.
        /// </summary>
        private void UpdateTemplateTag_DisplayTwo()
        {
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayTwo.IsMouseOver)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayTwo.Template = (ControlTemplate)this.Resources["CMD_DisplayTwoWithoutArrowEnter"];
                // Tag mirrors the resource key of the template in use, the same convention
                // SetStreamingWindowMargin relies on when it compares a Tag with a key name.
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayTwo.Tag = "CMD_DisplayTwoWithoutArrowEnter";
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayTwo.Template = (ControlTemplate)this.Resources["CMD_DisplayTwoWithoutArrow"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayTwo.Tag = "CMD_DisplayTwoWithoutArrow";
            }
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayTwo.IsMouseOver)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayTwo.Template = (ControlTemplate)this.Resources["CMD_DisplayTwoWithoutArrowEnter"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayTwo.Tag = "CMD_DisplayTwoWithoutArrowEnter";
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayTwo.Template = (ControlTemplate)this.Resources["CMD_DisplayTwoWithoutArrow"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayTwo.Tag = "CMD_DisplayTwoWithoutArrow";
            }
        }

        /// <summary>
        /// Does the same for the display-one buttons with the DisplayOneWithoutArrow templates,
        /// which DisplayNotifier uses when two displays exist.
        /// </summary>
        private void UpdateTemplateTag_DisplayOne()
        {
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.IsMouseOver)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.Template = (ControlTemplate)this.Resources["CMD_DisplayOneWithoutArrowEnter"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.Tag = "CMD_DisplayOneWithoutArrowEnter";
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.Template = (ControlTemplate)this.Resources["CMD_DisplayOneWithoutArrow"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.Tag = "CMD_DisplayOneWithoutArrow";
            }
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.IsMouseOver)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.Template = (ControlTemplate)this.Resources["CMD_DisplayOneWithoutArrowEnter"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.Tag = "CMD_DisplayOneWithoutArrowEnter";
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.Template = (ControlTemplate)this.Resources["CMD_DisplayOneWithoutArrow"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.Tag = "CMD_DisplayOneWithoutArrow";
            }
        }

        /// <summary>
        /// Applies the OnlyOneDisplay templates to the display-one buttons, keeping the hover
        /// variant under the mouse, for the single-display case.
        /// </summary>
        private void UpdateTemplateTag_OnlyOneDisp()
        {
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.IsMouseOver)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.Template = (ControlTemplate)this.Resources["CMD_OnlyOneDisplayEnter"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.Tag = "CMD_OnlyOneDisplayEnter";
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.Template = (ControlTemplate)this.Resources["CMD_OnlyOneDisplay"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_Fullscreen_DisplayOne.Tag = "CMD_OnlyOneDisplay";
            }
            if (FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.IsMouseOver)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.Template = (ControlTemplate)this.Resources["CMD_OnlyOneDisplayEnter"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.Tag = "CMD_OnlyOneDisplayEnter";
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.Template = (ControlTemplate)this.Resources["CMD_OnlyOneDisplay"];
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageDisplayOne.Tag = "CMD_OnlyOneDisplay";
            }
        }

        /// <summary>
        /// pAvailStreamInfo points to ArraySize stream descriptions and is read on the UI thread. A
        /// size of zero empties the list, resets the playing ID and hides the streaming window.
        /// Otherwise the local list is reconciled with the incoming one, and afterwards the
        /// view-page button and first-item selection are updated.
        /// </summary>
        private void StreamNotifier(IntPtr pAvailStreamInfo, int ArraySize)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                try
                {
                    Log.Info("StreamNotifier Begins...");
                    DisplayProperties_Obj.IncomingStreamCount = ArraySize;
                    if (ArraySize == 0)
                    {
                        _IncomeStreamItems.Clear();
                        IncomingPlayingStreamId = -1;
                        GRD_StreamingWindow.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // The native entries are copied into a managed list first, so every later
                        // step works on that copy.
                        List<LornedexStructure.C_AvailStreamInfo> incomingStreamList = CreateTempIncomingStreamList(pAvailStreamInfo, ArraySize);
                        // With an empty local list, each entry either merges into an existing
                        // shared stream, when UpdateSharedStreamProperties returns true, or
                        // becomes a new item through LoadIncomingStreamList.
                        if (_IncomeStreamItems.Count < 1)
                        {
                            foreach (LornedexStructure.C_AvailStreamInfo tobeAdded in incomingStreamList)
                            {
                                if (!UpdateSharedStreamProperties(tobeAdded))
                                {
                                    LoadIncomingStreamList(tobeAdded);
                                }
                            }
                        }
                        else
                        {
                            //step 01: Find items in OurList which are not in the latest server's list, remove those items
                            List<int> incomingStreamLists = incomingStreamList.Select(x => x.nStreamId).ToList();
                            // Both ID lists are snapshots, so removing or adding items below does
                            // not change them. Ours {1,2,3} and incoming {2,3,4} give remove {1}
                            // and add {4}, while 2 and 3 are updated in step 2. Except also drops
                            // duplicate IDs.
                            List<int> ourStreamIdLists = _IncomeStreamItems.Select(y => y.StreamID).ToList();
                            IEnumerable<int> tobeRemovedStreams = ourStreamIdLists.Except(incomingStreamLists);
                            IEnumerable<int> tobeAddedStreams = incomingStreamLists.Except(ourStreamIdLists);
                            if (tobeRemovedStreams.Count() > 0)
                            {
                                foreach (int toberemoved in tobeRemovedStreams)
                                {
                                    IEnumerable<IncomingStreamItem> itemFound = _IncomeStreamItems.Where(x => x.StreamID.Equals(toberemoved));
                                    if (itemFound != null && itemFound.Count() > 0)
                                    {
                                        // Only the first item with a removed ID is taken out of
                                        // the list.
                                        _IncomeStreamItems.Remove(itemFound.FirstOrDefault());
                                    }
                                }                                
                            }

                            //step 02: Now check the Properties like thumbnail, windowtitle etc changed
                            foreach (LornedexStructure.C_AvailStreamInfo tobeupdated in incomingStreamList)
                            {
                                // Entries that are new in this update find no match here and are
                                // skipped; step 3 adds them.
                                IEnumerable<IncomingStreamItem> itemFound = _IncomeStreamItems.Where(x => x.StreamID.Equals(tobeupdated.nStreamId));
                                if (itemFound != null && itemFound.Count() > 0)
                                {
                                    IncomingStreamItem tmpItem = itemFound.FirstOrDefault();
                                    tmpItem.DisplayID = tobeupdated.nDisplayId;
                                    tmpItem.StreamStatus = tobeupdated.streamStatus;
                                    // Display ID 0 gets the display-one thumbnail, and every other
                                    // ID gets the display-two thumbnail.
                                    tmpItem.DisplayThumbnail = tobeupdated.nDisplayId == 0 ? new BitmapImage(new Uri("ImageAssets/display1_onthumbnail_small.png", UriKind.Relative)) : new BitmapImage(new Uri("ImageAssets/display2_onthumbnail_small.png", UriKind.Relative));
                                    // The merge result is ignored here, because the item already
                                    // exists.
                                    UpdateSharedStreamProperties(tobeupdated);
                                    UpdatePlayingIncomingStreamProperties(tobeupdated);
                                }
                            }
                            //step 03: Now check  the items in latest server's list which are not there in our list, add those items to CShare List
                            if (tobeAddedStreams.Count() > 0)
                            {
                                foreach (int tobeadded in tobeAddedStreams)
                                {
                                    // Each added ID comes from the incoming list, so a match is
                                    // expected. Its first entry is merged into a shared stream or
                                    // loaded as a new item, as in the empty-list case.
                                    IEnumerable<LornedexStructure.C_AvailStreamInfo> itemFound = incomingStreamList.Where(x => x.nStreamId.Equals(tobeadded));
                                    if (itemFound.Count() > 0)
                                    {
                                        if (!UpdateSharedStreamProperties(itemFound.FirstOrDefault()))
                                        {
                                            LoadIncomingStreamList(itemFound.FirstOrDefault());
                                        }
                                    }

                                }

                            }
                        }
                        // The display-two audio control is enabled only when the last display
                        // notification reported more than one display. The display-one control is
                        // enabled whenever streams exist.
                        if (DisplayProperties_Obj.ReceiverDisplayCount > 1)
                        {
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplyTwoRxAudio.Opacity = 1;
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplyTwoRxAudio.IsEnabled = true;
                        }
                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.Opacity = 1;
                        FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ControlDisplayOneRxAudio.IsEnabled = true;
                    }
                    // The host always gets the view-page button. Others get it only if the session
                    // permission has the ViewLayout bit set; when no session permission entry
                    // exists, the button is left as it was.
                    if (_IncomeStreamItems.Count > 0)
                    {
                        if (isHost)
                            EnableDisableViewPageButton(true);
                        else
                        {                            
                            if (Dic_Permission.ContainsKey(CollaborateShare.SessionPermissionKey))
                            {                                
                                LornedexHeader.ePP_CShare_Permission SessionPermission = Dic_Permission[CollaborateShare.SessionPermissionKey];
                                // Masking keeps only the ViewLayout bit, so any other permission
                                // bits have no effect on the result.
                                LornedexHeader.ePP_CShare_Permission ViewLayoutFlag = (SessionPermission & LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_ViewLayout);

                                if (ViewLayoutFlag > 0)
                                    EnableDisableViewPageButton(true);
                                else
                                    EnableDisableViewPageButton(false);
                            }
                        }
                        // First-item auto-selection is only attempted while the streaming page is
                        // active.
                        if (ToolbarPage == LornedexConstants.Page.STREAMING)
                        {
                            SelectFirstIncomingStreamItem();
                        }
                        SetStreamingWindowMargin();
                    }
                    else
                    {                       
                        // With no items, the view-page button is disabled for every role.
                        EnableDisableViewPageButton(false);
                    }
                }
                catch (Exception ex)
                {
                    Log.Fatal("Method:StreamNotifier() Exception: ", ex);
                }
                // The end message is logged outside the try, so it appears even after an
                // exception.
                Log.Info("StreamNotifier Ends...");
            }));
        }

        /// <summary>
        /// Sets margins by item count. With zero items nothing changes, and the first branch
        /// applies only while the stream list grid is visible.
        /// </summary>
        private void SetStreamingWindowMargin()
        {
            if (_IncomeStreamItems.Count > 1 && GRD_Streams.Visibility == Visibility.Visible)
            {
                // The Tag of CMD_ViewPageModes starts as CMD_ViewPageFullScreen in the toolbar's
                // XAML.
                if ((FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_ViewPageModes.Tag).Equals("CMD_ViewPageFullScreen"))
                {
                    SetViewPageUIElementsVisibilityStatus(System.Windows.Visibility.Visible);
                }
                // The 12 and 24 values are scaled by CalculateHeight and CalculateWidth, leaving
                // room on the right for the stream list.
                GRD_StreamingWindow.Margin = new Thickness(0, CalculateHeight(12), CalculateWidth(24), CalculateHeight(12));
                GRD_AirPlayStreamAdvertisement.Margin = new Thickness(0, CalculateHeight(12), CalculateWidth(24), CalculateHeight(12));
            }
            // With one item the list grid is hidden and the active surface fills the area. The
            // playing stream is checked first, then AirPlayStreamId; if neither is set, nothing
            // changes.
            if (_IncomeStreamItems.Count == 1)
            {
                if (IncomingPlayingStreamId > -1)
                {
                    GRD_IncomeStreams.Visibility = Visibility.Collapsed;
                    GRD_StreamingWindow.Margin = new Thickness(0, 0, 0, 0);
                }
                else if (AirPlayStreamId > -1)
                {
                    GRD_IncomeStreams.Visibility = Visibility.Collapsed;
                    GRD_AirPlayStreamAdvertisement.Margin = new Thickness(0, 0, 0, 0);
                }
            }
        }

    }
}
