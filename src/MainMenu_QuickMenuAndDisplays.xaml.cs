/*
 * Drives part of the main window during a sharing session: hover effects on application tiles, a
 * placeholder shared item, bringing the shared window forward on double-click, host-side
 * participant highlighting, the Attendees quick-menu button, and display indicators, layout
 * borders and enable states on the toolbar of the single full-screen window returned by
 * FullScreenWindow.GetFullScreenWindowInstance. State is shared through fields of the partial
 * MainMenu class, chiefly SharedWindowItemCollection, ParticipantCollection,
 * DisplayProperties_Obj, ToolbarPage and the incoming stream ids. Native calls go through
 * LornedexWrapperAPI; a return of 0 is treated as success, and native participant memory is copied
 * into managed objects and freed in the same pass. The indicator and layout methods first clear
 * every marker for a display or page and then set one, so at most one marker stays lit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using CShare.Model;

namespace CShare
{
    /// <summary>
    /// Interaction logic for MainMenu.xaml
    /// </summary>
    /// 
    public partial class MainMenu : System.Windows.Window,INotifyPropertyChanged
    {

        #region Public Functions

        /// <summary>
        /// Appends one placeholder SharedItem that has no thumbnail, StreamId 0, a hidden hover
        /// image and the localized nothing-shared text. Its sizes are scaled through
        /// CalculateWidth/CalculateHeight from fixed base values, for example a 195 by 160
        /// thumbnail. The collection is not cleared here, so each call adds another item.
        /// </summary>
        private void LoadsharedItems()
        {
            SharedWindowItemCollection.Add(
                                             new SharedItem
                                             {
                                                 IconWidth = CalculateWidth(38d), 
                                                 IconHeight = CalculateHeight(38d), 
                                                 GRDPlayPauseHeight = CalculateHeight(42d), 
                                                 ThumbHeight = CalculateHeight(160d), 
                                                 ThumbWidth = CalculateWidth(195d), 
                                                 WrapPanelHeight = CalculateHeight(202d), 
                                                 WrapPanelWidth = CalculateWidth(230d),
                                                 LBLNothingSharedFontsize = Font_Size(LornedexConstants.SHAREPAGE_SHARED_ITEM_LBLNOTHING_SHARED_FONTSIZE),
                                                 NothingShared = LanguageSupport.CollaborateShare.Nothing_Shared,
                                                 IconBorder = IconBorder,
                                                 WindowThumbnail = null,
                                                 StreamId = 0,
                                                 HoverImageVisibility = Visibility.Collapsed,
                                                 SharedItemTooltip = string.Empty
                                            });
        }

        private void WPanel_Apps_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The sender must be a WrapPanel, or the cast gives null and reading DataContext
            // throws; a DataContext that is not a WindowItem is ignored.
            WindowItem wi = (sender as WrapPanel).DataContext as WindowItem;
            if (wi != null)
            {   
                // Entering a tile shows its hover image, sets the shared opacity constant, enables
                // it and sets its status text to "Share".
                wi.HoverImageVisibility = Visibility.Visible;
                wi.opacity = LornedexConstants.MYAPPS_OPACITY;
                wi.EnableStatus = true;
                wi.ShareStatus = "Share";
            }
        }

        /// <summary>
        /// Only the hover image is reset on leave. Opacity, EnableStatus and ShareStatus keep the
        /// values set on enter.
        /// </summary>
        private void WPanel_Apps_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Same precondition as the enter handler: the sender must be a WrapPanel.
            WindowItem wi = (sender as WrapPanel).DataContext as WindowItem;
            if (wi != null)
            {
                wi.HoverImageVisibility = Visibility.Collapsed;               
            }           
        }

        private void WPanel_SharedItems_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
          
        }

        private void WPanel_SharedItems_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
           
        }

        private void ContentControl_SharedItemThumbnail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //Double click on the shared stream is not handled while a media file is shared
            if (SharedMediaFileId > 0)
            {
                return; //Break from the function call if a media file is shared
            }

            // Reads element 0, so at least one shared item must exist, such as the placeholder
            // added by LoadsharedItems. Only a Playing or Paused stream reacts; any other status
            // does nothing.
            if (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Playing|| SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused)
            {
                // The shared window is brought to the foreground by handle first, and then this
                // application switches to its compact view.
                LornedexWrapperAPI.PPCast_ShowForeGround(SharedWindowItemCollection[0].WindowHandle);
                ShowApplicationInCompactView();
            }
        }

        private void Participants_UserControl_EntParticipantSelectionChanged(object sender, EventArgs e)
        {
            // Only the host can pick a participant, and index 0 is excluded, so the first row of
            // the list is never selected this way.
            if (isHost && Participants_UserControl.Participants_ListView.SelectedIndex > 0)
            {
               this.LastItemSelectedParticipantList = Participants_UserControl.Participants_ListView.SelectedItem as ParticipantItem;
                // Every participant's make-host button and highlight are cleared before the new
                // selection is marked, so only one row shows them.
                foreach (ParticipantItem pItem in ParticipantCollection)
                {
                    pItem.MakeHostVisibility = Visibility.Collapsed;

                    pItem.SelectedItemParticipantList = Brushes.Transparent;
                }

                LastItemSelectedParticipantList.MakeHostVisibility = Visibility.Visible;

                // A new light gray brush is built from the hex string on each selection.
                LastItemSelectedParticipantList.SelectedItemParticipantList = (SolidColorBrush)new BrushConverter().ConvertFrom("#C9C9C9");
            }
        }
        #endregion

        #region QUICK ASSIST CLICK EVENTS

        /// <summary>
        /// Switches the toolbar to the Attendees page: the annotation bar is set to its not-live
        /// state, the participant grid is shown, and the pointer polyline moves under the
        /// Participants button.
        /// </summary>
        private void MenuBar_Usercontrol_EntParticipantList(object sender, EventArgs e)
        {
            Annotationbar_notLiveScreen();
            ParticipantsList_GRD.Visibility = Visibility.Visible;
            SetPolylinePosition(ref MenuBar_Usercontrol.GRD_Participants);
            ToolbarPage = LornedexConstants.Page.Attendees;

            HideIncomingPlayingSenderInfoWindow();

            // All quick-menu icons are reset before the Attendees icon is raised; in the reverse
            // order the reset would undo the highlight.
            ResetQuickMenuIconsOpacity();

            MenuBar_Usercontrol.GRD_AttendeesOpacity.Opacity = LornedexConstants.HomePage_SharePlus_Clickedopacity;
            MenuBar_Usercontrol.Ln_Attendees.Visibility = Visibility.Visible;
            HideFullscreenWindow();
        }

        /// <summary>
        /// Reads ArraySize consecutive native ParticipantInfo structs starting at pParticipantInfo
        /// and returns managed copies. The native strings and the array itself are freed here, so
        /// the pointer must not be used or freed again after the call. ArraySize 0 or less returns
        /// an empty list but still frees the array.
        /// </summary>
        List<LornedexStructure.C_ParticipantInfo> CreateTemporaryParticipantList(IntPtr pParticipantInfo, int ArraySize)
        {
            // The stride between elements is the marshaled struct size; for example, with a
            // 40-byte struct, element 2 starts at base plus 80.
            long SizeOfParticipantsInfo = Marshal.SizeOf(typeof(LornedexStructure.ParticipantInfo));
            List<LornedexStructure.C_ParticipantInfo> TempParticipantList = new List<LornedexStructure.C_ParticipantInfo>();

            for (int Count = 0; Count < ArraySize; Count++)
            {
               // The address is computed in 64-bit arithmetic from ToInt64, so pointers above the
               // 32-bit range keep their value.
               LornedexStructure.ParticipantInfo pInfo = (LornedexStructure.ParticipantInfo)Marshal.PtrToStructure(new IntPtr(pParticipantInfo.ToInt64() + (SizeOfParticipantsInfo * Count)), typeof(LornedexStructure.ParticipantInfo));

               //Here we need to directly copy the string and not refernce it as all these pointers will be freed
               string PcIP = string.Copy(Marshal.PtrToStringAnsi(pInfo.PcIP));
               // PtrToStringAnsi returns null for a zero pointer and string.Copy throws on null,
               // so both string fields must be non-zero.
               string FriendlyName = string.Copy(Marshal.PtrToStringAnsi(pInfo.FriendlyName));

               // pSender is copied as a raw pointer and is not freed here, so its memory stays
               // owned by the native side.
               TempParticipantList.Add(new LornedexStructure.C_ParticipantInfo 
               {
                                         FriendlyName = FriendlyName, 
                                         PcIP = PcIP, 
                                         pSender = pInfo.pSender,
                                         IsHost = pInfo.IsHost,
                                         IsSelfIP = pInfo.IsSelfIP
                                      }
                                     );
               // Each string is freed only after its copy has been made.
               LornedexWrapperAPI.PPCast_FreeMemory(pInfo.FriendlyName);
               LornedexWrapperAPI.PPCast_FreeMemory(pInfo.PcIP);
            }

            // The array is freed after the loop, because every iteration reads from it.
            LornedexWrapperAPI.PPCast_FreeMemory(pParticipantInfo);
            return TempParticipantList;
        }

        #endregion

        #region DISPLAY CLICK EVENTS

        //Disable Display Indicators that show which of the displays are active, also check which is the current toolbar page
        //and apply the appropiate indicator
        public void UpdateDisplayStatus(int DisplayId, LornedexConstants.Page ToolbarPage)
        {
               // The ToolbarPage parameter hides the ToolbarPage member set elsewhere in the
               // class, so the page passed in decides which indicators change. On View and Share,
               // both indicators for that page are collapsed and then the one for DisplayId 0 or 1
               // is shown; any other id leaves both hidden. WhiteBoard, Attendees and any other
               // page change nothing.
               switch (ToolbarPage)
               {
                   case LornedexConstants.Page.View:
                       {
                           CollapseAllViewPageDisplayIndicators();
                           switch (DisplayId)
                           {
                               case 0:
                                   FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.Ellipse_DisplayOneViewPage.Visibility = Visibility.Visible;
                                   break;
                               case 1:
                                   FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.Ellipse_DisplayTwoViewPage.Visibility = Visibility.Visible;
                                   break;
                           }
                           break;
                       }
                   case LornedexConstants.Page.Share:
                       {
                           CollapseAllSharePageDisplayIndicators();
                           switch (DisplayId)
                           {
                               case 0:
                                   FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.Ellipse_FullScreenDisplyOne.Visibility = Visibility.Visible;
                                   break;
                               case 1:
                                   FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.Ellipse_FullScreenDisplyTwo.Visibility = Visibility.Visible;
                                   break;
                           }
                           break;
                       }
                   case LornedexConstants.Page.WhiteBoard:
                   case LornedexConstants.Page.Attendees:
                       break;
               }
        }

        //Collapse our display status indicators on the Share Page
        private void CollapseAllSharePageDisplayIndicators()
        {
            // Both Share-page display ellipses are hidden; UpdateDisplayStatus then re-shows one.
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.Ellipse_FullScreenDisplyOne.Visibility = Visibility.Collapsed;
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.Ellipse_FullScreenDisplyTwo.Visibility = Visibility.Collapsed;
        }

        //Collapse our display status indicators on the View Page
        private void CollapseAllViewPageDisplayIndicators()
        {
            // Both View-page display ellipses are hidden; UpdateDisplayStatus then re-shows one.
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.Ellipse_DisplayOneViewPage.Visibility = Visibility.Collapsed;
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.Ellipse_DisplayTwoViewPage.Visibility = Visibility.Collapsed;
        }

        private void MakeAllLayoutBackgroundAsTransparent(uint DisplayId)
        {
            // Clears the Mosaic, Preview and Fullscreen borders of display 0 or 1; any other id
            // changes nothing.
            switch (DisplayId)
            {
                case 0:
                    //Mosaic
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayOneMosaic.BorderBrush = Brushes.Transparent;
                    //Preview
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayOnePreview.BorderBrush = Brushes.Transparent;                       
                    //FullScreen
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayOneFullscreen.BorderBrush = Brushes.Transparent;
                    break;
                case 1:
                    //Mosaic
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayTwoMosaic.BorderBrush = Brushes.Transparent;
                    //Preview
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayTwoPreview.BorderBrush = Brushes.Transparent;
                    //FullScreen
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayTwoFullscreen.BorderBrush = Brushes.Transparent;
                    break;
            }
        }

        private void UpdateLayoutType(LornedexHeader.ePP_PPCast_LayoutType ePP_PPCast_LayoutType, uint DisplayID)
        {
            // For display 0 or 1, the display's three layout borders are cleared and the one
            // matching the layout is drawn orange (#f58025). The layout is also stored as that
            // display's temporary layout type. Projection maps to the Fullscreen border and
            // ProjectionPreview to the Preview border; for example, display 1 with Projection
            // lights BD_DisplayTwoFullscreen. Any other display id or layout leaves borders and
            // stored values unchanged.
            switch (DisplayID)
            {
                case 0:
                    {
                        switch (ePP_PPCast_LayoutType)
                        {
                            case LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Mosaic:
                                // Clearing first means the previously chosen layout for this
                                // display loses its highlight.
                                MakeAllLayoutBackgroundAsTransparent(0);
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayOneMosaic.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#f58025");
                                DisplayProperties_Obj.TempDisplayOneLayoutType = ePP_PPCast_LayoutType;
                                break;
                            case LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Projection:
                                MakeAllLayoutBackgroundAsTransparent(0);
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayOneFullscreen.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#f58025");
                                DisplayProperties_Obj.TempDisplayOneLayoutType = ePP_PPCast_LayoutType;
                                break;
                            case LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_ProjectionPreview:
                                MakeAllLayoutBackgroundAsTransparent(0);
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayOnePreview.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#f58025");
                                DisplayProperties_Obj.TempDisplayOneLayoutType = ePP_PPCast_LayoutType;
                                break;
                        }
                        break;
                    }
                case 1:
                    {
                        switch (ePP_PPCast_LayoutType)
                        {
                            case LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Mosaic:
                                MakeAllLayoutBackgroundAsTransparent(1);
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayTwoMosaic.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#f58025");
                                DisplayProperties_Obj.TempDisplayTwoLayoutType = ePP_PPCast_LayoutType;
                                break;
                            case LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_Projection:
                                MakeAllLayoutBackgroundAsTransparent(1);
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayTwoFullscreen.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#f58025");
                                DisplayProperties_Obj.TempDisplayTwoLayoutType = ePP_PPCast_LayoutType;
                                break;
                            case LornedexHeader.ePP_PPCast_LayoutType.kPP_PPCast_Layout_ProjectionPreview:
                                MakeAllLayoutBackgroundAsTransparent(1);
                                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.BD_DisplayTwoPreview.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#f58025");
                                DisplayProperties_Obj.TempDisplayTwoLayoutType = ePP_PPCast_LayoutType;
                                break;
                        }
                        break;
                    }
            }
        }


        #endregion
        #region RECEIVER CLICK EVENTS
        private void CMD_MoveSpotlight_Click(object sender, RoutedEventArgs e)
        {
            // -1 means no incoming stream is playing, so nothing is sent.
            if (IncomingPlayingStreamId > -1)
            {
                // If the native call returns nonzero, the spotlight button stays enabled so the
                // user can try again.
                if (LornedexWrapperAPI.PPCast_SetSpotLightStream(IncomingPlayingStreamId) == 0)
                {
                    //Move SpotLight Button Disabled if successfully moved
                    EnableViewPageSpotLightButton(false);
                }
            }
        }

        private void CMD_MoveStream_Click(object sender, RoutedEventArgs e)
        {
            // Needs a selected row, whose item must be an IncomingStreamItem, or reading StreamID
            // throws.
            if (Lst_Stream.SelectedIndex > -1)
            {
                int streamId = (Lst_Stream.SelectedItem as IncomingStreamItem).StreamID;
                if (LornedexWrapperAPI.PPCast_MoveReceiverStream(streamId) == 0)
                {
                    // StreamMoved is only set to true here; it is never reset in this method.
                    StreamMoved = true;
                }
            }

        }

        #endregion

        /// <summary>
        /// Display-one controls on both the Share and View pages are always toggled: enabled at
        /// full opacity, or disabled and dimmed to 0.40. Display-two controls change only when
        /// ReceiverDisplayCount is above 1. With a single receiver display they keep whatever state
        /// they had before.
        /// </summary>
        public void EnableDisableDisplayIcons(bool Status)
        {
            if (Status)
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayOne.IsEnabled = true;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayOne.Opacity = 1.0;

                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayOneViewPage.IsEnabled = true;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayOneViewPage.Opacity = 1.0;
                if (DisplayProperties_Obj.ReceiverDisplayCount > 1)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwo.IsEnabled = true;
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwo.Opacity = 1.0;

                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwoViewPage.IsEnabled = true;
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwoViewPage.Opacity = 1.0;
                }
            }
            else
            {
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayOne.IsEnabled = false;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayOne.Opacity = 0.40;

                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayOneViewPage.IsEnabled = false;
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayOneViewPage.Opacity = 0.40;
                if (DisplayProperties_Obj.ReceiverDisplayCount > 1)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwo.IsEnabled = false;
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwo.Opacity = 0.40;

                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwoViewPage.IsEnabled = false;
                    FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_DisplayTwoViewPage.Opacity = 0.40;
                }
            }
        }
    }
}
