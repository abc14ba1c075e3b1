/*
 * Hosts a WPF participant list with four header permission buttons: stream control, annotate, view
 * layout and save whiteboard. Each button's Tag string mirrors the ControlTemplate last applied to
 * it; the mouse handlers switch between Normal and Hover forms, and the click handler reads that
 * Tag to decide whether to grant or revoke and sends the result through LornedexWrapperAPI.
 * Incoming changes arrive either as a flag set through DetermineSessionPermission or as a single
 * permission through AnalysePermissions and DeterminePermissionFlag, and both end in the
 * Set*Permission methods. Those methods update ParticipantItem visibilities and header templates,
 * and read the shared MainMenu singleton's isHost flag and ParticipantCollection.
 */
#region Namespace(s)

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CShare.Model;
#endregion Namespace(s)

namespace CShare
{
    /// <summary>
    /// Interaction logic for Participants_List_UserControl.xaml
    /// </summary>
    public partial class Participants_List_UserControl : UserControl
    {
        #region EventHandlers Declaration

        /// <summary>
        /// Raised by CMD_MakeHost_Click with this control as sender and the button's
        /// RoutedEventArgs passed through unchanged.
        /// </summary>
        public event EventHandler EntMakeHost;
        /// <summary>
        /// Raised whenever the list view's selection changes, forwarding the original
        /// SelectionChangedEventArgs so subscribers can read added and removed items.
        /// </summary>
        public event EventHandler EntParticipantSelectionChanged;
        public event EventHandler Mouse_Leave;

        #endregion EventHandlers Declaration

        #region Constructor

        public Participants_List_UserControl()
        {
            // Loads the XAML that defines the named header buttons and the Resources dictionary
            // whose templates every permission method below looks up by key, so it has to run
            // before any of them is used.
            InitializeComponent();
        }

        #endregion Constructor

        #region Event Handlers

        /// <summary>
        /// Mouse_Leave event of the GRD_Participants_List control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void GRD_Participants_List_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Click event of the CMD_MakeHost control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CMD_MakeHost_Click(object sender, RoutedEventArgs e)
        {
            // The sender passed on is this user control rather than the clicked button, so
            // subscribers cannot tell which row or button raised it from the sender alone.
            EntMakeHost(this, e);
        }

        /// <summary>
        /// SelectionChanged event of the Participants_ListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void Participants_ListView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Forwards the list view's selection change as this control's own event, again with
            // this control as the sender.
            EntParticipantSelectionChanged(this, e);
        }

        #endregion Event Handlers

        #region Public User Defined Functions

        /// <summary>
        /// Analyses the permissions.
        /// </summary>
        /// <param name="NewPermission">The new permission.</param>
        /// <param name="IsEnabled">The is enabled.</param>
        public void AnalysePermissions(LornedexHeader.ePP_CShare_Permission NewPermission, Byte IsEnabled)
        {
            // On the host a permission change applies to every remote attendee row; on an attendee
            // it applies only to the row for the local machine.
            if (MainMenu.GetInstance().isHost)
            {
                // IsSelfIP equal to 1 marks the local machine's row, so this keeps everyone else;
                // the query is deferred and is re-run by both Count() and the foreach below.
                var Items = from x in MainMenu.GetInstance().ParticipantCollection where x.IsSelfIP != 1 select x;

                if (Items != null && Items.Count() > 0)
                {
                    foreach (ParticipantItem item in Items)
                    {
                        DeterminePermissionFlag(item, NewPermission, IsEnabled);
                    }
                }
            }
            else
            {
                // Attendee path: selects the row or rows flagged as the local machine.
                var Items = from x in MainMenu.GetInstance().ParticipantCollection where x.IsSelfIP == 1 select x;

                if (Items != null && Items.Count() > 0)
                {
                    // If more than one row carries IsSelfIP == 1, only the first one found is
                    // updated.
                    var LocalItem = Items.FirstOrDefault();
                    DeterminePermissionFlag(LocalItem, NewPermission, IsEnabled);
                }
            }
        }

        /// <summary>
        /// Sets the stream permission.
        /// </summary>
        public void SetStreamPermission(ParticipantItem Item, Byte IsStreamControlEnabled, Byte IsBroadcastMsg)
        {
            // Collapsing this first means that on the host it stays collapsed whatever the flag
            // says; only the attendee branch below can make it visible again.
            Item.StreamControlVisibility = Visibility.Collapsed;

            if (IsStreamControlEnabled > 0)
            {
                // The host sees two per-row visibilities, checked and normal, that are set as
                // opposites here; VerifyStreamControlCheckBox and CMD_StreamControlListView_Click
                // both read them to work out each row's state.
                if (MainMenu.GetInstance().isHost)
                {
                    Item.HostStreamControlCheckboxCheckedVisibility = Visibility.Visible;
                    Item.HostStreamControlCheckboxNormalVisibility = Visibility.Collapsed;

                    // The shared header checkbox is restyled only for broadcast messages
                    // (IsBroadcastMsg == 1). Per-attendee updates leave it alone.
                    if (IsBroadcastMsg == 1)
                    {
                        // Tag is written with Template because the mouse and click handlers find
                        // the current state by comparing Tag strings, not by examining the
                        // template; setting only one would leave them out of step.
                        CMD_StreamControlChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal;
                        CMD_StreamControlChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal];
                    }
                }
                else
                {
                    // On an attendee the per-row stream control indicator is simply shown or
                    // hidden, and the header button is not touched.
                    Item.StreamControlVisibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                // Disabled path mirrors the enabled one, with normal shown, checked collapsed, and
                // the header restyled to empty only for a broadcast.
                if (MainMenu.GetInstance().isHost)
                {
                    Item.HostStreamControlCheckboxNormalVisibility = Visibility.Visible;
                    Item.HostStreamControlCheckboxCheckedVisibility = Visibility.Collapsed;

                    if (IsBroadcastMsg == 1)
                    {
                        CMD_StreamControlChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal;
                        CMD_StreamControlChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal];
                    }
                }
                else
                {
                    Item.StreamControlVisibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Sets the annotate permission.
        /// </summary>
        /// <param name="IsAnnotateEnabled">The is annotate enabled.</param>
        public void SetAnnotatePermission(ParticipantItem Item, Byte IsAnnotateEnabled)
        {
            // Any nonzero value counts as enabled. Unlike stream control, the header button is
            // restyled on every call, whether on host or attendee and whether or not the message
            // was a broadcast.
            if (IsAnnotateEnabled > 0)
            {
                CMD_AnnotateChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal;
                CMD_AnnotateChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal];

                // The row indicator and the header are set together, so the header always shows
                // the state of the row most recently passed in.
                Item.AnnotateVisibility = Visibility.Visible;
            }
            else
            {
                CMD_AnnotateChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal;
                CMD_AnnotateChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal];

                Item.AnnotateVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Sets the view layout permission.
        /// </summary>
        /// <param name="IsViewLayoutEnabled">The is view layout enabled.</param>
        public void SetViewLayoutPermission(ParticipantItem Item, Byte IsViewLayoutEnabled)
        {
            // Same pattern as annotate. When AnalysePermissions loops over several attendees on
            // the host, the header ends up showing the last row processed.
            if (IsViewLayoutEnabled > 0)
            {
                CMD_ViewRoomLayoutChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal;
                CMD_ViewRoomLayoutChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal];

                Item.ViewLayoutVisibility = Visibility.Visible;
            }
            else
            {
                CMD_ViewRoomLayoutChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal;
                CMD_ViewRoomLayoutChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal];

                Item.ViewLayoutVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Sets the save white board permission.
        /// </summary>
        /// <param name="IsSaveWhiteBoardEnabled">The is save white board enabled.</param>
        public void SetSaveWhiteBoardPermission(ParticipantItem Item, Byte IsSaveWhiteBoardEnabled)
        {
            // Same pattern again, for the save whiteboard permission, with the header and the row
            // visibility both following the flag.
            if (IsSaveWhiteBoardEnabled > 0)
            {
                CMD_SaveWhiteBoardLayoutChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal;
                CMD_SaveWhiteBoardLayoutChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal];

                Item.SaveWhiteBoardVisibility = Visibility.Visible;
            }
            else
            {
                CMD_SaveWhiteBoardLayoutChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal;
                CMD_SaveWhiteBoardLayoutChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal];

                Item.SaveWhiteBoardVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Uses this function to determine the permission falg and sets the permission accordingly
        /// </summary>
        /// <param name="NewPermission"></param>
        /// <param name="LocalItem"></param>
        /// <param name="IsBroadcastMsg"></param>
        public void DetermineSessionPermission(LornedexHeader.ePP_CShare_Permission NewPermission, ParticipantItem LocalItem, Byte IsBroadcastMsg)
        {
            // Each AND keeps only one permission's bit. A permission whose bit is missing from
            // NewPermission gives zero and is switched off below; for example, a value holding
            // only the Annotate and ViewLayout bits turns those two on and stream control and save
            // whiteboard off.
            var isAnnoPermissionEnable    = NewPermission & LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_Annotate;
            var isSavePermissionEnable    = NewPermission & LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_SaveWhiteBoard;
            var isStrmPermissionEnable    = NewPermission & LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl;
            var isViewLayoutPermissionEnable = NewPermission & LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_ViewLayout;

            // All four permissions are set on or off on every call, so NewPermission is treated as
            // the full set of rights rather than a change to one of them.
            if (isStrmPermissionEnable > 0)
            {
                SetStreamPermission(LocalItem, 1, IsBroadcastMsg);
                // Stream control and view layout also go to the MainMenu toolbar through
                // SetToolbarControlsPermission; annotate and save whiteboard only update this
                // control.
                SetToolbarControlsPermission(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl, 1);
            }
            else
            {
                SetStreamPermission(LocalItem, 0, IsBroadcastMsg);
                SetToolbarControlsPermission(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl, 0);
            }

            // Annotate affects only the row indicator and the header button.
            if (isAnnoPermissionEnable > 0)
            {
                SetAnnotatePermission(LocalItem, 1);
            }
            else
            {
                SetAnnotatePermission(LocalItem, 0);
            }

            if (isViewLayoutPermissionEnable > 0)
            {
                SetViewLayoutPermission(LocalItem, 1);
                SetToolbarControlsPermission(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_ViewLayout, 1);
            }
            else
            {
                SetViewLayoutPermission(LocalItem, 0);
                SetToolbarControlsPermission(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_ViewLayout, 0);
            }

            // Save whiteboard likewise affects only the row indicator and the header button.
            if (isSavePermissionEnable > 0)
            {
                SetSaveWhiteBoardPermission(LocalItem, 1);
            }
            else
            {
                SetSaveWhiteBoardPermission(LocalItem, 0);
            }
        }

        #endregion Public User Defined Functions

        #region Internal User Defined Functions 

        /// <summary>
        /// Sets the toolbar controls permission.
        /// </summary>
        /// <param name="Permission">The permission.</param>
        /// <param name="IsPermissionEnabled">The is permission enabled.</param>
        internal void SetToolbarControlsPermission(LornedexHeader.ePP_CShare_Permission Permission, Byte IsPermissionEnabled)
        {
            //This is used to set the permission as per changes done in host side.

            switch (Permission)
            {
                // The new flag is stored on MainMenu before ManipulateSharePageToolbarControls is
                // called, so the toolbar refresh runs after the value has changed.
                case LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl:
                    
                    MainMenu.GetInstance().IsStreamControlPermissionEnabled = IsPermissionEnabled;
                    MainMenu.GetInstance().ManipulateSharePageToolbarControls();

                    break;

                case LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_Annotate:

                    break;

                case LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_ViewLayout:

                    // Only an attendee has its view page button enabled or disabled; on the host
                    // this case changes nothing.
                    if(!MainMenu.GetInstance().isHost)
                    {
                        if (IsPermissionEnabled > 0)
                        {
                            MainMenu.GetInstance().EnableDisableViewPageButton(true);                            
                        }
                        else
                        {
                            MainMenu.GetInstance().EnableDisableViewPageButton(false);
                        }

                    }

                    break;

                case LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_SaveWhiteBoard:

                    break;

                default:

                    break;
            }
        }

        /// <summary>
        /// Determines the permission flag.
        /// </summary>
        /// <param name="LocalItem">The local item.</param>
        /// <param name="NewPermission">The new permission.</param>
        /// <param name="IsEnabled">The is enabled.</param>
        private void DeterminePermissionFlag(ParticipantItem LocalItem, LornedexHeader.ePP_CShare_Permission NewPermission, Byte IsEnabled)
        {
            // The switch compares for exact equality, so a NewPermission that combines several
            // flags matches no case and reaches default, which does nothing;
            // DetermineSessionPermission is the path that handles combined flags.
            switch (NewPermission)
            {
                case LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl:

                    // IsBroadcastMsg is passed as 0, so a single-permission update changes the
                    // row's stream state but never restyles the host's header stream button.
                    SetStreamPermission(LocalItem, IsEnabled, 0);
                    break;

                case LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_Annotate:

                    SetAnnotatePermission(LocalItem, IsEnabled);
                    break;

                case LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_ViewLayout:

                    SetViewLayoutPermission(LocalItem, IsEnabled);
                    break;

                case LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_SaveWhiteBoard:

                    SetSaveWhiteBoardPermission(LocalItem, IsEnabled);
                    break;

                default:

                    break;
            }
        }

        /// <summary>
        /// Resets all check box permission UI.
        /// </summary>
        public void ResetAllCheckBoxPermissionUI()
        {
            // Chained assignment looks the resource up once and gives the same empty template to
            // all four header buttons.
            CMD_StreamControlChk.Template = CMD_AnnotateChk.Template = CMD_ViewRoomLayoutChk.Template = CMD_SaveWhiteBoardLayoutChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal];

            // The Tags are reset too, so the next MouseEnter or click finds every button in the
            // Empty Normal state and a click will grant.
            CMD_StreamControlChk.Tag = CMD_AnnotateChk.Tag = CMD_ViewRoomLayoutChk.Tag = CMD_SaveWhiteBoardLayoutChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal;
        }

        #endregion Internal User Defined Functions

        #region Button Click

        /// <summary>
        /// Used to handle the click event of Stream control checkbox
        /// Checks the host or client then changes the response value accordingly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CMD_StreamControlChk_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves the header buttons; which permission to send is decided from the
            // button's Name further down.
            var clickedCommand = sender as Button;
            int Status = 0;

            // Annotate is the starting value and stays in place if the Name matches none of the
            // four buttons.
            var ePermission = LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_Annotate;
            Byte DestType   = 0;
            Byte Length     = 1;

            // The click reads the hover tag set by MouseEnter, or the Normal tag when it comes
            // from the keyboard. Empty becomes checked hover and sends DestType 1. Checked or the
            // mixed "remove" becomes empty hover and keeps DestType 0, so clicking a mixed header
            // revokes the right for everyone.
            if (clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyHover) || clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal))
            {
                clickedCommand.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedHover];
                clickedCommand.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedHover;

                // DestType carries the new state to send, with 1 meaning grant; it stays 0,
                // meaning revoke, on the other branch.
                DestType = 1;
            }
            else if (clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedHover) || clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxRemoveHover)
                || clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal) || clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxRemoveNormal))
            {
                // If the Tag matches none of the listed states, the template is left unchanged and
                // DestType stays 0, so the click still sends a revoke.
                clickedCommand.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyHover];
                clickedCommand.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyHover;
            }

            // Name comparison maps each header button to its permission flag; the checks are
            // independent of the grant or revoke decision made above.
            if (clickedCommand.Name.Equals(CMD_ViewRoomLayoutChk.Name))
            {
                ePermission = LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_ViewLayout;
            }
            else if (clickedCommand.Name.Equals(CMD_AnnotateChk.Name))
            {
                ePermission = LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_Annotate;
            }
            else if (clickedCommand.Name.Equals(CMD_SaveWhiteBoardLayoutChk.Name))
            {
                ePermission = LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_SaveWhiteBoard;
            }
            else if (clickedCommand.Name.Equals(CMD_StreamControlChk.Name))
            {
                ePermission = LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl;
            }

            // Unlike the per-row click, no participant address is passed here and Length is 1, so
            // this is the header-wide form of the same call.
            Status = LornedexWrapperAPI.PPCast_SendCustomData(string.Empty, ePermission, DestType, Length, string.Empty);

            if (Status == LornedexConstants.LORNEDEX_JSON_SUCCESS)
            {
                // The loading overlay is shown only when the send returns LORNEDEX_JSON_SUCCESS.
                // On any other status the header keeps its new template and no overlay appears.
                MainMenu.GetInstance().GRD_Loading.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Used to handle mouse enter event
        /// Changes the Tag and Template based on current flag
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CMD_StreamControlChk_MouseEnter(object sender, MouseEventArgs e)
        {
            // Moves a Normal state to its Hover form for empty, checked and remove; a Tag already
            // in a Hover state is left unchanged.
            var clickedCommand = sender as Button;

            if (clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal))
            {
                // Tag is updated with the template so the click handler, which tests Hover tags
                // first, sees the state the user is pointing at.
                clickedCommand.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyHover];
                clickedCommand.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyHover;
            }
            else if (clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal))
            {
                clickedCommand.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedHover];
                clickedCommand.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedHover;
            }
            else if (clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxRemoveNormal))
            {
                clickedCommand.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxRemoveHover];
                clickedCommand.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxRemoveHover;
            }
        }

        /// <summary>
        /// Used to handle mouse leave event
        /// Changes the Tag and Template based on current flag
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CMD_StreamControlChk_MouseLeave(object sender, MouseEventArgs e)
        {
            // Reverses MouseEnter, returning each Hover state to its Normal form so the saved Tag
            // matches what is drawn when the pointer is away.
            var clickedCommand = sender as Button;

            if (clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyHover))
            {
                clickedCommand.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal];
                clickedCommand.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal;
            }
            else if (clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedHover))
            {
                clickedCommand.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal];
                clickedCommand.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal;
            }
            else if (clickedCommand.Tag.Equals(LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxRemoveHover))
            {
                clickedCommand.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxRemoveNormal];
                clickedCommand.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxRemoveNormal;
            }
        }

        /// <summary>
        /// Used to verify whether changed things in ListView control applies to checkbox in the top.
        /// </summary>
        public void VerifyStreamControlCheckBox()
        {
            // Counts only remote attendees, the same set the host path of AnalysePermissions
            // updates.
            var Items = from x in MainMenu.GetInstance().ParticipantCollection where x.IsSelfIP != 1 select x;

            // With no remote attendees the header button is left as it is.
            if (Items != null && Items.Count() > 0)
            {
                var ItemsCount = Items.Count();
                Int32 CheckedCount = 0, NormalCount = 0;

                // Each row adds to CheckedCount or NormalCount according to which of its two
                // stream visibilities is Visible; a row with both collapsed adds to neither.
                foreach (ParticipantItem item in Items)
                {
                    if (item.HostStreamControlCheckboxCheckedVisibility == System.Windows.Visibility.Visible)
                    {
                        CheckedCount++;
                    }

                    if (item.HostStreamControlCheckboxNormalVisibility == System.Windows.Visibility.Visible)
                    {
                        NormalCount++;
                    }
                }

                // With three remote attendees, two checked and one normal give CheckedCount = 2 and
                // NormalCount = 1. Neither count equals 3, so the header shows the mixed "remove"
                // template. All three checked gives the checked template, and all three normal
                // gives the empty one.
                if (CheckedCount == ItemsCount)
                {
                    CMD_StreamControlChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal];
                    CMD_StreamControlChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxCheckedNormal;
                }
                else if (NormalCount == ItemsCount)
                {
                    CMD_StreamControlChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal];
                    CMD_StreamControlChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxEmptyNormal;
                }
                else if (CheckedCount < ItemsCount || NormalCount < ItemsCount)
                {
                    CMD_StreamControlChk.Template = (ControlTemplate)this.Resources[LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxRemoveNormal];
                    CMD_StreamControlChk.Tag = LanguageSupport.CollaborateShare.Permission_Style_CMD_CheckBoxRemoveNormal;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the CMD_StreamControlListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CMD_StreamControlListView_Click(object sender, RoutedEventArgs e)
        {
            // The row's button has the ParticipantItem as its DataContext, so this is the attendee
            // whose stream right is being toggled.
            var clickedCommand = sender as Button;
            var participantItem = clickedCommand.DataContext as ParticipantItem;
            Byte DestType = 0;

            if (participantItem != null)
            {
                // Flips the row between checked and normal and sets DestType to the new state, 0
                // for revoke and 1 for grant; if neither visibility is Visible, nothing flips and
                // DestType stays 0.
                if (participantItem.HostStreamControlCheckboxCheckedVisibility == System.Windows.Visibility.Visible)
                {
                    participantItem.HostStreamControlCheckboxCheckedVisibility = System.Windows.Visibility.Collapsed;
                    participantItem.HostStreamControlCheckboxNormalVisibility  = System.Windows.Visibility.Visible;
                    DestType = 0;
                }
                else if (participantItem.HostStreamControlCheckboxNormalVisibility == System.Windows.Visibility.Visible)
                {
                    participantItem.HostStreamControlCheckboxNormalVisibility = System.Windows.Visibility.Collapsed;
                    participantItem.HostStreamControlCheckboxCheckedVisibility = System.Windows.Visibility.Visible;
                    DestType = 1;
                }

                // Sends the change only to this participant's PcIp with Length 0; the returned
                // status is not examined and no loading overlay is shown.
                LornedexWrapperAPI.PPCast_SendCustomData(participantItem.PcIp, LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl, DestType, 0, "");

                // Recomputes the header from all rows so it shows checked, empty or mixed to match
                // the row that just changed.
                VerifyStreamControlCheckBox();
            }
        }

        #endregion Button Click
    }
}
