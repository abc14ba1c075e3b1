/*
 * Code-behind for the main window's popups and participant list. It places the small pointer
 * triangles that link a popup to the button that opened it, dims and restores receiver shadows
 * while a popup is open, and handles the connect-by-IP and PIN entry fields. It also builds and
 * selects participant rows and handles the end and leave confirmations and the software update
 * details toggle. The connect-by-IP flow depends on shared flags: ConnectViaIP_Submit sets
 * IsLookingForConnection and closes the popup, so the Closed handler keeps the popup's state and
 * the next Opened focuses the PIN box instead of the IP box.
 */
using CShare.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace CShare
{
    public partial class MainMenu : System.Windows.Window, System.ComponentModel.INotifyPropertyChanged, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {

        /// <summary>
        /// Shows at most one of four triangles for the end and leave popups, using fixed pixel
        /// bands of the screen distance between the title bar button and the popup container. The
        /// bands depend on the button's text. For EndSession, a height gap of 20 shows the top
        /// triangle and 120 shows the inverse one, while a width gap of 50 with a height gap of 60
        /// shows the right triangle. A gap outside every band leaves all four hidden. A null button
        /// closes the owning popup instead.
        /// </summary>
        private void FinalizeTrianglePositionCloseMeeting(string _EquilateralTriangle, string _InverseEquilateralTriangle, string _RightTriangle, string _LeftTriangle, string _ParentContainer, ref System.Windows.Controls.Primitives.Popup _OwnerPopup, ref System.Windows.Controls.Button Parent)
        {
            if ((Parent != null))
            {
                // All names are resolved through Popup_ConnectViaIP's FindName, even for the end
                // and leave popups, so each name must be reachable from that scope or the casts
                // below get null.
                System.Windows.Shapes.Polygon _Polygon = ((System.Windows.Shapes.Polygon)(this.Popup_ConnectViaIP.FindName(_EquilateralTriangle)));
                System.Windows.Shapes.Polygon _InvPolygon = ((System.Windows.Shapes.Polygon)(this.Popup_ConnectViaIP.FindName(_InverseEquilateralTriangle)));
                System.Windows.Shapes.Polygon _RightPoly = ((System.Windows.Shapes.Polygon)(this.Popup_ConnectViaIP.FindName(_RightTriangle)));
                System.Windows.Shapes.Polygon _LeftPoly = ((System.Windows.Shapes.Polygon)(this.Popup_ConnectViaIP.FindName(_LeftTriangle)));
                // The top and bottom triangles are Hidden, so they keep their layout space, while
                // the side ones are Collapsed. Every triangle starts out off and at most one
                // branch below turns one back on.
                _Polygon.Visibility = System.Windows.Visibility.Hidden;
                _InvPolygon.Visibility = System.Windows.Visibility.Hidden;
                _RightPoly.Visibility = System.Windows.Visibility.Collapsed;
                _LeftPoly.Visibility = System.Windows.Visibility.Collapsed;
                System.Windows.Controls.StackPanel _Container = ((System.Windows.Controls.StackPanel)(this.Popup_ConnectViaIP.FindName(_ParentContainer)));
                System.Windows.Point _ParentPoint = Parent.PointToScreen(new System.Windows.Point(0, 0));
                System.Windows.Point _PopupPoint = _Container.PointToScreen(new System.Windows.Point(0, 0));
                // Absolute values make the bands ignore whether the button lies left or right of,
                // or above or below, the container.
                System.Double _WidthDifference = System.Math.Abs((_ParentPoint.X - _PopupPoint.X));
                System.Double _HeightDifference = System.Math.Abs((_ParentPoint.Y - _PopupPoint.Y));
                if (Parent.Content.Equals(LanguageSupport.CollaborateShare.EndSession))
                {
                    if ((_HeightDifference <= 30))
                    {
                        _Polygon.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if (((_HeightDifference <= 190)
                                && (_HeightDifference >= 90)))
                    {
                        _InvPolygon.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if (((_WidthDifference > 20)
                                && ((_WidthDifference < 90)
                                && ((_HeightDifference > 30)
                                && (_HeightDifference < 90)))))
                    {
                        _RightPoly.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if (((_WidthDifference > 170)
                                && ((_WidthDifference < 370)
                                && ((_HeightDifference > 30)
                                && (_HeightDifference < 90)))))
                    {
                        _LeftPoly.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else if (Parent.Content.Equals(LanguageSupport.CollaborateShare.LeaveSession))
                {
                    if ((_HeightDifference <= 30))
                    {
                        _Polygon.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if (((_HeightDifference <= 310)
                                && (_HeightDifference >= 150)))
                    {
                        _InvPolygon.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if (((_WidthDifference > 20)
                                && ((_WidthDifference < 90)
                                && ((_HeightDifference > 100)
                                && (_HeightDifference < 150)))))
                    {
                        _LeftPoly.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if (((_WidthDifference > 200)
                                && ((_WidthDifference < 400)
                                && ((_HeightDifference > 100)
                                && (_HeightDifference < 150)))))
                    {
                        _RightPoly.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
            else
            {
                // No button means nothing to point at, so the popup is closed rather than shown
                // without an anchor.
                _OwnerPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Picks the triangle for a receiver-anchored popup. It estimates the popup's left edge as
        /// the button's screen X minus half the width difference between the container and the
        /// button. If the estimate lands left or right of the real edge and the button is within
        /// 150 vertically, a side triangle is shown. Otherwise the triangle above or below is
        /// shown, depending on whether the button is above or below the container. A null button
        /// closes the popup.
        /// </summary>
        private void FinalizeTrianglePosition(string _EquilateralTriangle, string _InverseEquilateralTriangle, string _RightTriangle, string _LeftTriangle, string _ParentContainer, ref System.Windows.Controls.Primitives.Popup _OwnerPopup, ref System.Windows.Controls.Button Parent)
        {
            if ((Parent != null))
            {
                try
                {
                    // Each triangle is hidden before anything is measured, so a failed measurement
                    // leaves none showing rather than a stale one.
                    System.Windows.Shapes.Polygon _Polygon = ((System.Windows.Shapes.Polygon)(this.Popup_ConnectViaIP.FindName(_EquilateralTriangle)));
                    System.Windows.Shapes.Polygon _InvPolygon = ((System.Windows.Shapes.Polygon)(this.Popup_ConnectViaIP.FindName(_InverseEquilateralTriangle)));
                    System.Windows.Shapes.Polygon _RightPoly = ((System.Windows.Shapes.Polygon)(this.Popup_ConnectViaIP.FindName(_RightTriangle)));
                    System.Windows.Shapes.Polygon _LeftPoly = ((System.Windows.Shapes.Polygon)(this.Popup_ConnectViaIP.FindName(_LeftTriangle)));
                    _Polygon.Visibility = System.Windows.Visibility.Hidden;
                    _InvPolygon.Visibility = System.Windows.Visibility.Hidden;
                    _RightPoly.Visibility = System.Windows.Visibility.Collapsed;
                    _LeftPoly.Visibility = System.Windows.Visibility.Collapsed;
                    System.Windows.Controls.StackPanel _Container = ((System.Windows.Controls.StackPanel)(this.Popup_ConnectViaIP.FindName(_ParentContainer)));
                    // PointToScreen throws InvalidOperationException when a visual is not
                    // connected to a presentation source. The catch below swallows that and leaves
                    // the triangles hidden.
                    System.Windows.Point _ParentPoint = Parent.PointToScreen(new System.Windows.Point(0, 0));
                    System.Windows.Point _PopupPoint = _Container.PointToScreen(new System.Windows.Point(0, 0));
                    System.Double _DifferenceMargin = (_Container.ActualWidth - Parent.ActualWidth);
                    System.Double _HalfMargin = (_DifferenceMargin / 2);
                    // Example: a container of 300 and a button of 100 give a half margin of 100.
                    // With the button at screen X 500, PosX is 400. A real popup X of 350 is 50
                    // away, outside the 30 tolerance, and 400 > 350 selects the right triangle if
                    // the height gap is at most 150.
                    System.Double _PosX = System.Math.Truncate((_ParentPoint.X - _HalfMargin));
                    System.Double _MarginDifference = System.Math.Abs((_PosX - _PopupPoint.X));
                    // An estimate within 30 of the popup's real X, on either side, is treated as
                    // centred: PosX becomes _PopupPoint.X, so neither side triangle is chosen and
                    // the vertical tests below decide.
                    if ((_MarginDifference <= 30))
                    {
                        _PosX = _PopupPoint.X;
                    }
                    System.Double _Height = System.Math.Abs((_ParentPoint.Y - _PopupPoint.Y));
                    // Right
                    if (((_PosX > _PopupPoint.X)
                                && (_Height <= 150)))
                    {
                        _RightPoly.Visibility = System.Windows.Visibility.Visible;
                    }
                        // Left
                    else if ((((_PosX < _PopupPoint.X)
                                && (_Height <= 150))))
                    {
                        _LeftPoly.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if ((_ParentPoint.Y < _PopupPoint.Y))
                    {
                        _Polygon.Visibility = System.Windows.Visibility.Visible;
                        if ((_OwnerPopup.Name.Equals("Popup_SoftwareUpdate")))
                        {
                            // Only the software update popup moves its triangle under the button's
                            // centre. Example: button X 600, popup X 500, button width 80 and
                            // triangle width 20 give a left margin of 100 + 40 - 10 = 130.
                            System.Double _DifferenceX = (_ParentPoint.X - _PopupPoint.X);
                            System.Double _HalfButtonWidth = (Parent.ActualWidth / 2);
                            System.Double _FixX = ((_DifferenceX + _HalfButtonWidth) - (_Polygon.ActualWidth / 2));
                            _Polygon.Margin = new System.Windows.Thickness(_FixX, 0, 0, -10);
                        }
                    }
                    else if ((_ParentPoint.Y > _PopupPoint.Y))
                    {
                        _InvPolygon.Visibility = System.Windows.Visibility.Visible;
                        if ((_OwnerPopup.Name.Equals("Popup_SoftwareUpdate")))
                        {
                            System.Double _DifferenceX = (_ParentPoint.X - _PopupPoint.X);
                            System.Double _HalfButtonWidth = (Parent.ActualWidth / 2);
                            System.Double _FixX = ((_DifferenceX + _HalfButtonWidth) - (_InvPolygon.ActualWidth / 2));
                            // Same centring as above for the inverse triangle, with the -10 on the
                            // top so it overlaps the container's top edge instead of the bottom.
                            _InvPolygon.Margin = new System.Windows.Thickness(_FixX, -10, 0, 0);
                        }
                    }
                }
                catch (System.InvalidOperationException) { }
            }
            else
            {
                _OwnerPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// The four PinSubmit handlers swap the submit button's template between the focused and
        /// enabled looks, and they do nothing while the button is disabled. A disabled button keeps
        /// whatever template the KeyUp validators last gave it.
        /// </summary>
        private void CMD_PinSubmit_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (sender as System.Windows.Controls.Button);
            if (btn.IsEnabled)
            {
                btn.Template = ((System.Windows.Controls.ControlTemplate)(this.Resources["Template_CMD_SubmitFocused"]));
            }
        }

        private void CMD_PinSubmit_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (sender as System.Windows.Controls.Button);
            if (btn.IsEnabled)
            {
                btn.Template = ((System.Windows.Controls.ControlTemplate)(this.Resources["Template_CMD_SubmitEnable"]));
            }
        }

        private void CMD_PinSubmit_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.Controls.Button btn = (sender as System.Windows.Controls.Button);
            if (btn.IsEnabled)
            {
                btn.Template = ((System.Windows.Controls.ControlTemplate)(this.Resources["Template_CMD_SubmitFocused"]));
            }
        }

        private void CMD_PinSubmit_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.Controls.Button btn = (sender as System.Windows.Controls.Button);
            // The button keeps the focused look when the mouse leaves while it still has keyboard
            // focus. LostFocus restores the enabled look later.
            if (((btn.IsEnabled == true)
                        && (btn.IsFocused == false)))
            {
                btn.Template = ((System.Windows.Controls.ControlTemplate)(this.Resources["Template_CMD_SubmitEnable"]));
            }
        }

        private void TXT_Ip_ConnectViaIp_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The pattern matches text that starts with a digit or ends in one or more dots. Any
            // other typed text is marked handled, so it never reaches the box. Full address
            // validation happens on KeyUp.
            if (!System.Text.RegularExpressions.Regex.IsMatch(e.Text, @"^[0-9]|\.+$"))
            {
                e.Handled = true;
            }
            else
            {
                // The box is still empty when its first accepted character arrives, so this raises
                // the floating label as typing begins.
                if ((TXT_Ip_ConnectViaIp.Text.Trim().Count() == 0))
                {
                    this.AnimateLabelControlUp(ref this.LBL_IP_ConnectViaIp);
                }
            }
        }

        private void TXT_Ip_ConnectViaIp_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return submits only while the submit button is enabled, that is, after the last
            // KeyUp found a valid address. It returns early, so the label and button state stay as
            // they are.
            if (((e.Key == System.Windows.Input.Key.Return)
                        && (this.CMD_IP_Submit_ConnectViaIp.IsEnabled == true)))
            {
                this.ConnectViaIP_Submit();
                return;
            }
            // An empty box lowers the label back over the field. A Margin.Top of 15 is taken as
            // the lowered position, and the label is raised only from there.
            if ((this.TXT_Ip_ConnectViaIp.Text.Trim().Count() <= 0))
            {
                this.AnimateLabelControlDown(ref this.LBL_IP_ConnectViaIp, ref this.TXT_Ip_ConnectViaIp);
            }
            else if ((this.LBL_IP_ConnectViaIp.Margin.Top == 15))
            {
                this.AnimateLabelControlUp(ref this.LBL_IP_ConnectViaIp);
            }
            // The submit button's enabled state and template are recomputed on every key release,
            // so pasting or deleting text updates them too.
            if (ValidateIpAddress(this.TXT_Ip_ConnectViaIp.Text.Trim()))
            {
                this.CMD_IP_Submit_ConnectViaIp.IsEnabled = true;
                this.CMD_IP_Submit_ConnectViaIp.Template = ((System.Windows.Controls.ControlTemplate)(this.Resources["Template_CMD_SubmitEnable"]));
            }
            else
            {
                this.CMD_IP_Submit_ConnectViaIp.IsEnabled = false;
                this.CMD_IP_Submit_ConnectViaIp.Template = ((System.Windows.Controls.ControlTemplate)(this.Resources["Template_CMD_SubmitDisable"]));
            }
        }
        /// <summary>
        /// Only the receiver bound to RxIdentifyButton is changed. The call does nothing when there
        /// is no button or its DataContext is not a ReceiverItem.
        /// </summary>
        private void RemoveShadowForRx(LornedexHeader.eRxPopup PopupType)
        {
            if ((this.RxIdentifyButton != null))
            {
                // Records which popup dimmed the shadow so that ShowShadowForRx only restores it
                // for that same popup.
                ReceiverItem _RxObj = (this.RxIdentifyButton.DataContext as ReceiverItem);
                if ((_RxObj != null))
                {
                    _RxObj.PopupInAction = PopupType;
                    // An opacity of 0 hides the receiver's drop shadow while its popup is open.
                    // ShowShadowForRx puts back 0.4.
                    _RxObj.DropShadowEffectOpacity = 0;
                }
            }
        }

        /// <summary>
        /// Sets every receiver back to 0.4, the same opacity ShowShadowForRx restores.
        /// </summary>
        private void RemoveAllShadows()
        {
            foreach (ReceiverItem _RxObj in _ReceiverItems)
            {
                _RxObj.DropShadowEffectOpacity = 0.4;
            }
        }

        private void ResetClickedRx()
        {
            // _Rx is a lazy query. Each FirstOrDefault re-runs the filter and returns the first
            // item still clicked, so each pass clears one item and the loop ends with none
            // clicked. _ReceiverItems itself is not modified, so the enumeration keeps running.
            IEnumerable<ReceiverItem> _Rx = _ReceiverItems.Where(x => x.IsClicked);
            // Count() runs the filter once to skip the loop when nothing is clicked. The query is
            // never null, since Where returns an object even for an empty source.
            if ((_Rx != null)
                        && (_Rx.Count() > 0))
            {
                foreach (ReceiverItem _RxObj in _Rx)
                {
                    _Rx.FirstOrDefault().IsClicked = false;
                }
            }
        }

        /// <summary>
        /// Restores the 0.4 shadow opacity, but only for the popup that dimmed it, as recorded in
        /// PopupInAction. Dummy bypasses that check and always restores it.
        /// </summary>
        private void ShowShadowForRx(LornedexHeader.eRxPopup PopupType)
        {
            if ((this.RxIdentifyButton != null))
            {
                ReceiverItem _RxObj = (this.RxIdentifyButton.DataContext as ReceiverItem);
                if ((_RxObj != null))
                {
                    if ((_RxObj.PopupInAction == PopupType)
                                || (PopupType == LornedexHeader.eRxPopup.Dummy))
                    {
                        _RxObj.DropShadowEffectOpacity = 0.4;
                    }
                }
            }
        }

        #region  UC_ConnectViaIp Popup's Event
        private void Popup_ConnectViaIP_Opened(object sender, System.EventArgs e)
        {
            // Opening the popup clears the loading overlay and the performing flag left by an
            // earlier submit.
            this.GRD_Loading.Visibility = System.Windows.Visibility.Collapsed;
            this.IsConnectViaIpPopupPerforming = false;
            this.RemoveShadowForRx(LornedexHeader.eRxPopup.ConnectViaIp);
            // IsLookingForConnection is set by ConnectViaIP_Submit, so a reopen after an IP submit
            // goes straight to the PIN box. The flag is cleared here, so the next ordinary open
            // focuses the IP box again.
            if (this.IsLookingForConnection == true)
            {
                this.TXT_PIN_ConnectViaIp.Focus();
                this.IsLookingForConnection = false;
            }
            else
            {
                this.TXT_Ip_ConnectViaIp.Focus();
            }
            // Runs after focus is set, when the popup and its parts are open and can be measured
            // on screen.
            this.FinalizeTrianglePosition("ConnectViaIp_Popup_PolyTriangle", "ConnectViaIp_Popup_PolyInverseTriangle", "ConnectViaIp_Popup_RightPolyTriangle", "ConnectViaIp_Popup_LeftPolyTriangle", "ST_ConnectViaIp_Popup_ParentContainer", ref this.Popup_ConnectViaIP, ref this.RxIdentifyButton);
        }

        private void Popup_ConnectViaIP_Closed(object sender, System.EventArgs e)
        {
            // IsShadowToBeShown decides whether the receiver's shadow comes back at all.
            // ShowShadowForRx then restores it only if this popup dimmed it.
            if (this.IsShadowToBeShown())
            {
                this.ShowShadowForRx(LornedexHeader.eRxPopup.ConnectViaIp);
            }
            // While a connection is pending, the popup's fields and PIN area are left as they are,
            // so the reopen for the PIN step still has them.
            if (this.IsLookingForConnection == false)
            {
                this.ResetConnectViaIP_Popup(false);
            }
        }

        private void CMD_IP_Submit_ConnectViaIp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ConnectViaIP_Submit();
        }
        private void TXT_Ip_ConnectViaIp_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            System.String _IpAddress = TXT_Ip_ConnectViaIp.Text.Trim();
            // Focusing the IP box while it already holds a valid address abandons any pending
            // connection. The popup is reset with true and the PIN area is hidden, so the user
            // goes back to the IP step.
            if (ValidateIpAddress(_IpAddress))
            {
                this.CancelConnection();
                this.ResetConnectViaIP_Popup(true);
                this.Hide_GRD_Pin_ConnectViaIp();
            }
        }
        #endregion  UC_ConnectViaIp Popup's Event

        #region End Ongoing Session Popup's Event

        private void CMD_EndMeetingConfirmYes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The popup is closed before DestroyParty runs.
            this.Popup_EndMeeting.IsOpen = false;
            this.DestroyParty();
        }

        #endregion End Ongoing Session Popup's Event

        #region  Leave Ongoing Session Popup's Event

        private void CMD_LeaveMeetingConfirmYes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // With no selection, SelectedIndex is -1. Both the outer and the inner failure paths
            // show the same Select_new_host error.
            if (this.Participants_ListView.SelectedIndex > -1)
            {
                lock (this.ParticipantListLock)
                {
                    // Checked again once ParticipantListLock is held, since the selection may
                    // change while waiting for the lock.
                    if (this.Participants_ListView.SelectedIndex > -1)
                    {
                        _LogoutAction = LornedexHeader.PerformLogout.LOGOUT_AND_DISCONNECT;
                        // The chosen participant and LOGOUT_AND_DISCONNECT are passed to
                        // RelinquishRole. _LogoutAction is a field, so the choice stays set after
                        // this handler.
                        this.RelinquishRole(this.Participants_ListView.SelectedItem as ParticipantItem, _LogoutAction);
                        this.Popup_LeaveMeeting.IsOpen = false;
                    }
                    else
                    {
                        this.ShowErrorMessageWindow(LanguageSupport.CollaborateShare.Select_new_host, String.Empty);
                    }
                }
            }
            else
            {
                this.ShowErrorMessageWindow(LanguageSupport.CollaborateShare.Select_new_host, String.Empty);
            }
        }

        #endregion  Leave Ongoing Session Popup's Event

        #region Attendees Participant List Setter
        /// <summary>
        /// Builds one ParticipantItem from native participant info and appends it to
        /// ParticipantCollection, then asks the participants control to re-check its stream control
        /// checkbox. Any exception is logged and that participant is not added. For example, an
        /// empty FriendlyName makes Substring throw before anything is added.
        /// </summary>
        private void SetParticipantData(LornedexStructure.C_ParticipantInfo _ParticipantInfo)
        {
            try
            {
                // Defaults: the host row is shown and every permission control and checkbox is
                // collapsed. The branches below only switch them on.
                System.Windows.Visibility _AttendeesHostRowVisibility = System.Windows.Visibility.Visible;
                System.Windows.Visibility _StreamControlVisibility = System.Windows.Visibility.Collapsed;
                System.Windows.Visibility _StreamControlCheckboxNormalVisibility = System.Windows.Visibility.Collapsed;
                System.Windows.Visibility _StreamControlCheckboxCheckedVisibility = System.Windows.Visibility.Collapsed;
                System.Windows.Visibility _AnnotateVisibility = System.Windows.Visibility.Collapsed;
                System.Windows.Visibility _ViewLayoutVisibility = System.Windows.Visibility.Collapsed;
                System.Windows.Visibility _SaveWhiteBoardVisibility = System.Windows.Visibility.Collapsed;
                System.String _Char = _ParticipantInfo.FriendlyName.Substring(0, 1);
                System.String _ParticipantName = _ParticipantInfo.FriendlyName;
                if ((_ParticipantInfo.IsHost == 1))
                {
                    // A host's initial gets an asterisk, so a name starting with R shows "R*".
                    _Char = _Char + "*";
                    if ((_ParticipantInfo.IsSelfIP == 1))
                    {
                        // The local machine's own host row is collapsed. A remote host gets all
                        // four permission controls visible.
                        _AttendeesHostRowVisibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        _StreamControlVisibility = System.Windows.Visibility.Visible;
                        _AnnotateVisibility = System.Windows.Visibility.Visible;
                        _ViewLayoutVisibility = System.Windows.Visibility.Visible;
                        _SaveWhiteBoardVisibility = System.Windows.Visibility.Visible;
                    }
                }
                else if ((_ParticipantInfo.IsSelfIP == 1))
                {
                    // For the local non-host participant, each control follows its own permission
                    // flag from DeterminePermissionEnabled.
                    _StreamControlVisibility = (DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl) == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    _AnnotateVisibility = (DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_Annotate) == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    _ViewLayoutVisibility = (DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_ViewLayout) == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    _SaveWhiteBoardVisibility = (DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_SaveWhiteBoard) == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                // When this machine is host, the permission-driven values override the earlier
                // ones for every row, including rows for the host itself. Exactly one of the two
                // stream control checkbox visibilities is made visible.
                if (this.isHost)
                {
                    if (DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_StreamControl))
                    {
                        _StreamControlCheckboxCheckedVisibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        _StreamControlCheckboxNormalVisibility = System.Windows.Visibility.Visible;
                    }
                    _AnnotateVisibility = (DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_Annotate) == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    _ViewLayoutVisibility = (DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_ViewLayout) == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    _SaveWhiteBoardVisibility = (DeterminePermissionEnabled(LornedexHeader.ePP_CShare_Permission.kPP_CShare_Permission_SaveWhiteBoard) == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                this.ParticipantCollection.Add(new ParticipantItem
                {
                    ParticipantName = _ParticipantName
                    ,
                        pSender = _ParticipantInfo.pSender
                    ,
                        PcIp = _ParticipantInfo.PcIP
                    ,
                        IsHost = _ParticipantInfo.IsHost
                    ,
                        CircleRadius = this.ParticipantListCircleRadius
                    ,
                        CircleThickness = this.ParticipantListCircleThickness
                    ,
                        CircleWidthAndHeight = this.ParticipantListCircleWidthAndHeight
                    ,
                        RxNameFirstChar = _Char
                    ,
                        RxNameFirstCharFontSizeLeavePopup = this.RxNameFirstCharFontSizeLeavePopup
                    ,
                        RxParticipantNameFontSizeLeavePopup = this.RxParticipantNameFontSizeLeavePopup
                    ,
                        AttendeesHostRowVisibility = _AttendeesHostRowVisibility
                    ,
                        StreamControlVisibility = _StreamControlVisibility
                    ,
                        AnnotateVisibility = _AnnotateVisibility
                    ,
                        ViewLayoutVisibility = _ViewLayoutVisibility
                    ,
                        SaveWhiteBoardVisibility = _SaveWhiteBoardVisibility
                    ,
                        IsSelfIP = _ParticipantInfo.IsSelfIP
                    ,
                        MeText = (_ParticipantInfo.IsSelfIP == 1) ? LanguageSupport.CollaborateShare.Participant_List_Me : ""
                    ,
                        HostStreamControlCheckboxNormalVisibility = _StreamControlCheckboxNormalVisibility
                    ,
                        HostStreamControlCheckboxCheckedVisibility = _StreamControlCheckboxCheckedVisibility
                });
                // Called after each add, so the checkbox reflects the list that now includes this
                // participant.
                Participants_UserControl.VerifyStreamControlCheckBox();
            }
            catch (System.Exception e)
            {
                // Any exception in this method is logged as fatal here and not rethrown.
                Log.Fatal("Method:LaodParticipantList() Exception: ", e);
            }
        }

        /// <summary>
        /// Only on the host, this restores the highlight and selection in two lists, the
        /// participants control and the leave popup. Each list uses its last selected item, matched
        /// by PcIp, so a rebuilt collection with new item objects can still be re-selected. When
        /// there is no match it falls back to index 1, the second entry, which needs at least two
        /// entries.
        /// </summary>
        public void SetSelectedItem()
        {
            if (GetInstance().isHost)
            {

                #region ParticipantsList
                if ((this.LastItemSelectedParticipantList != null))
                {
                    IEnumerable<ParticipantItem> _ParticipantListMatch = ParticipantCollection.Where(x => x.PcIp.Equals(this.LastItemSelectedParticipantList.PcIp));
                    if ((_ParticipantListMatch != null)
                                && (_ParticipantListMatch.Count() > 0))
                    {
                        // The first item whose PcIp matches gets the make-host control and the
                        // grey #C9C9C9 highlight. Its index in ParticipantCollection becomes the
                        // list's selected index.
                        _ParticipantListMatch.FirstOrDefault().MakeHostVisibility = System.Windows.Visibility.Visible;
                        _ParticipantListMatch.FirstOrDefault().SelectedItemParticipantList = (SolidColorBrush)new BrushConverter().ConvertFrom("#C9C9C9");
                        Int32 _Position = ParticipantCollection.IndexOf(_ParticipantListMatch.FirstOrDefault());
                        this.Participants_UserControl.Participants_ListView.SelectedIndex = _Position;
                    }
                    else if ((ParticipantCollection.Count > 1))
                    {
                        ParticipantCollection[1].MakeHostVisibility = System.Windows.Visibility.Visible;
                        ParticipantCollection[1].SelectedItemParticipantList = (SolidColorBrush)new BrushConverter().ConvertFrom("#C9C9C9");
                        this.Participants_UserControl.Participants_ListView.SelectedIndex = 1;
                    }
                }
                else if ((ParticipantCollection.Count > 1))
                {
                    // With no earlier choice, index 1 becomes the remembered participants-list
                    // selection. The leave-popup path below does not store its fallback.
                    this.LastItemSelectedParticipantList = ParticipantCollection[1];
                    ParticipantCollection[1].SelectedItemParticipantList = (SolidColorBrush)new BrushConverter().ConvertFrom("#C9C9C9");
                    ParticipantCollection[1].MakeHostVisibility = System.Windows.Visibility.Visible;
                    this.Participants_UserControl.Participants_ListView.SelectedIndex = 1;
                }
                // The query is lazy, so its lambda reads LastItemSelectedLeavePopup.PcIp only when
                // Count() runs, which is after the null check below.
                IEnumerable<ParticipantItem> _LeavePopupMatch = ParticipantCollection.Where(x => x.PcIp.Equals(this.LastItemSelectedLeavePopup.PcIp));
                if ((this.LastItemSelectedLeavePopup != null))
                {
                    if ((_LeavePopupMatch != null)
                                && (_LeavePopupMatch.Count() > 0))
                    {
                        _LeavePopupMatch.FirstOrDefault().SelectedItemLeavePopup = (SolidColorBrush)new BrushConverter().ConvertFrom("#C9C9C9");
                        Int32 _Position = ParticipantCollection.IndexOf(_LeavePopupMatch.FirstOrDefault());
                        this.Participants_ListView.SelectedIndex = _Position;
                    }
                    else if ((ParticipantCollection.Count > 1))
                    {
                        ParticipantCollection[1].SelectedItemLeavePopup = (SolidColorBrush)new BrushConverter().ConvertFrom("#C9C9C9");
                        this.Participants_ListView.SelectedIndex = 1;
                    }
                }
                else if ((ParticipantCollection.Count > 1))
                {
                    ParticipantCollection[1].SelectedItemLeavePopup = (SolidColorBrush)new BrushConverter().ConvertFrom("#C9C9C9");
                    this.Participants_ListView.SelectedIndex = 1;
                }
                #endregion ParticipantsList
            }
        }

        #endregion Attendees Participant List Setter

        #region Popup_EndMeeting Events

        private void Popup_EndMeeting_Opened(object sender, System.EventArgs e)
        {
            // Runs the shared band test first, then overrides the margins of both vertical
            // triangles. Example: a CMD_End width of 60 and a triangle width of 20 give a right
            // margin of 30 - 10 + 9 = 29 for the top triangle and 24 for the inverse one.
            this.FinalizeTrianglePositionCloseMeeting("Popup_EndMeeting_PolyTriangle", "Popup_EndMeeting_PolyInverseTriangle", "EndMeetingPopup_LeftPolyTriangle", "EndMeetingPopup_RightPolyTriangle", "ST_PopupEndMeetingParentContainer", ref this.Popup_EndMeeting, ref this.UC_TitleBar.CMD_End);
            System.Double _WidthCenter = ((this.UC_TitleBar.CMD_End.Width / 2) - (this.Popup_EndMeeting_PolyTriangle.ActualWidth / 2) + 9);
            this.Popup_EndMeeting_PolyTriangle.Margin = new System.Windows.Thickness(0, 0, _WidthCenter, -10);
            this.Popup_EndMeeting_PolyInverseTriangle.Margin = new System.Windows.Thickness(0, -10, (_WidthCenter - 5), 0);
            // Focus goes to the Yes button, so Enter confirms at once.
            this.CMD_EndMeeting_ConfirmYes.Focus();
        }

        private void Popup_EndMeeting_Closed(object sender, System.EventArgs e)
        {
        }

        #endregion Popup_EndMeeting Events

        #region Popup_LeaveMeeting Events

        private void Popup_LeaveMeeting_Opened(object sender, System.EventArgs e)
        {
            // Same layout as the end popup, measured against CMD_Leave and the leave popup's
            // triangles and container.
            this.FinalizeTrianglePositionCloseMeeting("Popup_LeaveMeeting_PolyTriangle", "Popup_LeaveMeeting_PolyInverseTriangle", "LeaveMeetingPopup_RightPolyTriangle", "LeaveMeetingPopup_LeftPolyTriangle", "ST_PopupLeaveParentContainer", ref this.Popup_LeaveMeeting, ref this.UC_TitleBar.CMD_Leave);
            System.Double _WidthCenter = ((this.UC_TitleBar.CMD_Leave.Width / 2) - (this.Popup_LeaveMeeting_PolyTriangle.ActualWidth / 2) + 9);
            this.Popup_LeaveMeeting_PolyTriangle.Margin = new System.Windows.Thickness(0, 0, _WidthCenter, -10);
            this.Popup_LeaveMeeting_PolyInverseTriangle.Margin = new System.Windows.Thickness(0, -10, (_WidthCenter - 5), 0);
            this.CMD_LeaveMeetingConfirmYes.Focus();
        }

        private void Popup_LeaveMeeting_Closed(object sender, System.EventArgs e)
        {
        }

        private void Participants_ListView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Selecting the first row (index 0) or clearing the selection (-1) is ignored, so
            // index 0 is never stored as the leave-popup choice.
            if (this.isHost && this.Participants_ListView.SelectedIndex > 0)
            {
                this.LastItemSelectedLeavePopup = (Participants_ListView.SelectedItem as ParticipantItem);
                // Every row is reset to transparent before the new choice is painted grey, so only
                // one row stays highlighted.
                foreach (ParticipantItem _Model in ParticipantCollection)
                {
                    _Model.SelectedItemLeavePopup = System.Windows.Media.Brushes.Transparent;
                }
                this.LastItemSelectedLeavePopup.SelectedItemLeavePopup = (SolidColorBrush)new BrushConverter().ConvertFrom("#C9C9C9");
            }
        }
        #endregion Popup_LeaveMeeting Events
        #region PIN Events
        private void TXT_PIN_ConnectViaIp_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Only strings made entirely of digits reach the PIN box. Anything else is marked
            // handled.
            if (!System.Text.RegularExpressions.Regex.IsMatch(e.Text, "^[0-9]+$"))
            {
                e.Handled = true;
            }
            else
            {
                // The box is empty when the first digit arrives, so the floating label is raised
                // then.
                if ((TXT_PIN_ConnectViaIp.Text.Trim().Count() <= 0))
                {
                    this.AnimateLabelControlUp(ref this.LBL_Pin_ConnectViaIp);
                }
            }
        }

        #endregion PIN Events

        #region Software Update Click Events
        private void CMD_ShowDetails_Click(object sender, RoutedEventArgs e)
        {
            // The button text is the toggle state. Showing details grows the container by 100 and
            // hiding shrinks it by 100. Text matching neither string leaves the height alone.
            if (CMD_ShowDetails.Content.Equals(LanguageSupport.CollaborateShare.Software_Update_Show_details))
            {
                this.CMD_ShowDetails.Content = LanguageSupport.CollaborateShare.Software_Update_Hide_details;
                this.ST_Details.Visibility = System.Windows.Visibility.Visible;
                GRD_SoftwareUpdate_Popup_Container.Height = GRD_SoftwareUpdate_Popup_Container.Height + 100;
            }
            else if (CMD_ShowDetails.Content.Equals(LanguageSupport.CollaborateShare.Software_Update_Hide_details))
            {
                this.CMD_ShowDetails.Content = LanguageSupport.CollaborateShare.Software_Update_Show_details;
                this.ST_Details.Visibility = System.Windows.Visibility.Collapsed;
                GRD_SoftwareUpdate_Popup_Container.Height = GRD_SoftwareUpdate_Popup_Container.Height - 100;
            }
            // The triangle is re-placed after one 0.1 second tick, once the new height can take
            // effect. The handler stops the timer, so it runs only once.
            DispatcherTimer timer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(0.1) };
            timer.Start();
            timer.Tick += (_sender, args) =>
            {
                this.FinalizeTrianglePosition("Popup_SoftwareUpdate_PolyTriangle", "Popup_SoftwareUpdate_PolyInverseTriangle", "SoftwareUpdatePopup_RightPolyTriangle", "SoftwareUpdatePopup_LeftPolyTriangle", "ST_SoftwareUpdateParentContainer", ref this.Popup_SoftwareUpdate, ref this.RxIdentifyButton);
                timer.Stop();
                timer = null;
            };
        }
        #endregion Software Update Click Events

        #region PIN Submit Events
        private void TXT_PIN_ConnectViaIp_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return with an enabled submit button sends the PIN exactly like the Submit click.
            // IsConnectViaIpPopupPerforming is set before the popup is closed.
            if (((e.Key == System.Windows.Input.Key.Return)
                        && (this.CMD_PIN_Submit_ConnectViaIp.IsEnabled == true)))
            {
                this.IsConnectViaIpPopupPerforming = true;
                this.Popup_ConnectViaIP.IsOpen = false;
                this.FlipRequestPINAuthentication(this.TXT_PIN_ConnectViaIp.Text.Trim(), this._NetworkConfigurationManagerObj.ConnectedNetworkConfigId);
                return;
            }
            if ((this.TXT_PIN_ConnectViaIp.Text.Trim().Count() <= 0))
            {
                this.AnimateLabelControlDown(ref this.LBL_Pin_ConnectViaIp, ref this.TXT_PIN_ConnectViaIp);
            }
            else if ((this.LBL_Pin_ConnectViaIp.Margin.Top == 15))
            {
                this.AnimateLabelControlUp(ref this.LBL_Pin_ConnectViaIp);
            }
            // Submit is enabled only for a trimmed PIN longer than 3 characters: "1234" enables it
            // and "123" disables it.
            if ((this.TXT_PIN_ConnectViaIp.Text.Trim().Count() > 3))
            {
                this.CMD_PIN_Submit_ConnectViaIp.IsEnabled = true;
                this.CMD_PIN_Submit_ConnectViaIp.Template = ((System.Windows.Controls.ControlTemplate)(this.Resources["Template_CMD_SubmitEnable"]));
            }
            else
            {
                this.CMD_PIN_Submit_ConnectViaIp.IsEnabled = false;
                this.CMD_PIN_Submit_ConnectViaIp.Template = ((System.Windows.Controls.ControlTemplate)(this.Resources["Template_CMD_SubmitDisable"]));
            }
        }

        private void CMD_PIN_Submit_ConnectViaIp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.IsConnectViaIpPopupPerforming = true;
            this.Popup_ConnectViaIP.IsOpen = false;
            // The trimmed PIN is sent with the ConnectedNetworkConfigId from
            // _NetworkConfigurationManagerObj.
            this.FlipRequestPINAuthentication(this.TXT_PIN_ConnectViaIp.Text.Trim(), this._NetworkConfigurationManagerObj.ConnectedNetworkConfigId);
        }

        /// <summary>
        /// Does nothing unless the trimmed text passes ValidateIpAddress. It fills a fresh
        /// connection request array with the address and the CONNECT_VIA_IP type, picks the network
        /// config ID from it, and then asks the native API to connect.
        /// </summary>
        private void ConnectViaIP_Submit()
        {
            System.String _IpAddress = this.TXT_Ip_ConnectViaIp.Text.Trim();
            if (ValidateIpAddress(_IpAddress))
            {
                this.Array_RxConnectionRequest = this.CreateRxConnectionRequestInstance();
                foreach (RxConnectionRequest _Request in this.Array_RxConnectionRequest)
                {
                    _Request.IpAddressToConnect = _IpAddress;
                    _Request.eReceiverType = LornedexHeader.ReceiverType.CONNECT_VIA_IP;
                }
                System.UInt32 _NwConfigId = this.GetDefaultNwConfigID_ConnectionRequestObj(ref this.Array_RxConnectionRequest);
                // A nonzero return is treated as failure. The method logs and returns with the
                // popup still open and the flags unchanged.
                if ((LornedexWrapperAPI.PPCast_ConnectByIP(_IpAddress, _NwConfigId, 1) != 0))
                {
                    Log.Fatal("Method:PPCast_ConnectByIP() Method Failed");
                    return;
                }
                // The flags are set before the popup closes, so the Closed handler sees
                // IsLookingForConnection and keeps the popup's state, and the next Opened focuses
                // the PIN box.
                this.IsConnectViaIpPopupPerforming = true;
                this.IsLookingForConnection = true;
                this.GRD_Loading.Visibility = System.Windows.Visibility.Visible;
                this.lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
                this.Popup_ConnectViaIP.IsOpen = false;
            }
        }
        #endregion PIN Submit Events


    }
}
