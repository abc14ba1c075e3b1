/*
 * Runs part of the main window: it positions the menu-bar indicator polyline, opens modal dialogs,
 * draws on the whiteboard, and starts or stops the native sender library. Resize and move events
 * recompute the indicator and re-anchor the incoming-sender info window. Whiteboard tools share
 * one Annotation_Obj, whose tool mode, mouseup_event flag, anchor point and in-progress stroke
 * carry state from mouse down through move to mouse up. Native startup copies three structures
 * into unmanaged memory, calls the init entry point, registers a data-channel callback and then
 * frees the buffers.
 */
namespace CShare
{
    using System;
    using System.Linq;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Runtime.InteropServices;

    using CShare.Utils;
    using CShare.Model;
    using CShare.Model.WhiteBoard;
    using CShare.LanguageSupport;
    using MessageBox = Xceed.Wpf.Toolkit.MessageBox;
    using static LornedexHeader;

    #pragma warning disable 1591

    public partial class MainMenu : Window, INotifyPropertyChanged
    {
       
        //TO SET THE POLY LINE POSITION AS PER EVERY ACTION
        private void SetPolylinePosition(ref Grid Grid_MenuBar)
        {
            // Forces a layout pass so that TranslatePoint below reads the tab positions after a
            // resize or window-state change rather than stale values.
            GRD_MenuBar.UpdateLayout(); 
            System.Windows.Point CenterPoint = new System.Windows.Point(0, 0);
            // Only the Name of the passed grid is used, and the ref parameter is never reassigned.
            // A name outside these four cases leaves CenterPoint at (0,0) and keeps whatever
            // half-width the previous call stored.
            switch (Grid_MenuBar.Name)
            {
                case "GRD_View":
                    // Each tab has its own half-width for the maximized and normal states. In any
                    // other state, such as minimized, the stored half-width is not updated and the
                    // previous value is reused.
                    if (WindowState == System.Windows.WindowState.Maximized) 
                    {
                        SetQuickMenuIconWidthHalf(23);
                    }
                    else if (WindowState == WindowState.Normal)
                    {
                        SetQuickMenuIconWidthHalf(29);
                    }

                    // Gives the tab's top-left corner in this window's coordinates, which is the
                    // horizontal origin for the notch.
                    CenterPoint = MenuBar_Usercontrol.GRD_View.TranslatePoint(new System.Windows.Point(0, 0), this);
                    break;
                case "GRD_Share":
                    if (WindowState == WindowState.Maximized)
                    {
                        SetQuickMenuIconWidthHalf(21);
                    }
                    else if (WindowState == WindowState.Normal)
                    {
                        SetQuickMenuIconWidthHalf(27);
                    }
                    CenterPoint = MenuBar_Usercontrol.GRD_Share.TranslatePoint(new System.Windows.Point(0, 0), this);
                    break;
                case "GRD_Whiteboard":
                    if (WindowState == WindowState.Maximized)
                    {
                        SetQuickMenuIconWidthHalf(21);
                    }
                    else if (WindowState == WindowState.Normal)
                    {
                        SetQuickMenuIconWidthHalf(27);
                    }
                    CenterPoint = MenuBar_Usercontrol.GRD_Whiteboard.TranslatePoint(new System.Windows.Point(0, 0), this);
                    break;
                case "GRD_Participants":
                    if (WindowState == WindowState.Maximized)
                    {
                        SetQuickMenuIconWidthHalf(25);
                    }
                    else if (WindowState == WindowState.Normal)
                    {
                        SetQuickMenuIconWidthHalf(30);
                    }
                    CenterPoint = MenuBar_Usercontrol.GRD_Participants.TranslatePoint(new System.Windows.Point(0, 0), this);
                    break;
            }
            // Moves the notch from the tab's left edge to its middle. For example, a tab at X=300
            // with a half-width of 23 puts the notch start at 323.
            CenterPoint.X = CenterPoint.X + QuickMenu_Icon_GRD_Width_Half;

            // Builds five points. A flat line runs from the left edge at height CalculateWidth(20)
            // to the notch start. It rises to a peak at CalculateWidth(10), 10 px further right
            // (smaller Y is higher in WPF), drops back at +20, and runs flat to the right edge.
            // ScreenWidth is used when maximized because Width keeps the normal-state size then.
            PointCollection polygonPoints = new PointCollection
            {
                new System.Windows.Point(0, CalculateWidth(20)), 
                new System.Windows.Point(CenterPoint.X, CalculateWidth(20)),  
                new System.Windows.Point(CenterPoint.X + 10, CalculateWidth(10)),
                new System.Windows.Point(CenterPoint.X + 20, CalculateWidth(20)),
                new System.Windows.Point(WindowState == WindowState.Maximized ? ScreenWidth : this.Width, CalculateWidth(20))
            };
            polyline.Points = polygonPoints;
            polygonPoints = null;
        }


        //HELPS TO SET THE POLYLINE INDICATION
        private void SetQuickMenuIconWidthHalf(double width)
        {
            // Stores the scaled value in the shared field that SetPolylinePosition adds to the
            // tab's X right after this call.
            QuickMenu_Icon_GRD_Width_Half = CalculateWidth(width);
        }


        //HANDLE PROCESS ON RESIZE
        //EVENT - WINDOW SIZE CHANGED
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The indicator depends only on horizontal positions, so a height-only change skips
            // recomputing it. The floating windows are still re-anchored for every size change.
            if (e.WidthChanged)
            {
                SetPolyLinePosition_MenubarGrid();
            }

            SetIncomingPlayingSenderInfoWindowLeftandTop();
            SetErrorMessageWindowPosition();
        }


        //FUNCTION TO CHANGE THE POLYLINE POSTION BASED ON FLOW
        private void SetPolyLinePosition_MenubarGrid()
        {
            // The first visible content grid decides which tab gets the indicator, in the order
            // Share, View, Whiteboard, Participants. If none is visible, or the menu bar is
            // hidden, the polyline keeps its current points.
            if (GRD_MenuBar.IsVisible)
            {
                if (GRD_MyAppsView.IsVisible)
                {
                    SetPolylinePosition(ref MenuBar_Usercontrol.GRD_Share);
                }
                else if (GRD_Streams.IsVisible)
                {
                    SetPolylinePosition(ref MenuBar_Usercontrol.GRD_View);
                }
                else if (GRD_AvailableSoon.IsVisible)
                {
                    SetPolylinePosition(ref MenuBar_Usercontrol.GRD_Whiteboard);
                }
                else if (ParticipantsList_GRD.IsVisible)
                {
                    SetPolylinePosition(ref MenuBar_Usercontrol.GRD_Participants);
                }
            }
        }


        //FUNCTION TO CHANGE THE  INDICATION BASED ON POSTION IN THE SCREEN
        private void SetIncomingPlayingSenderInfoWindowLeftandTop()
        {
            // Nothing to move when the info window has not been created.
            if (IncomingPlayingSenderInfoObj != null)
            {
                // Anchors the info window to the screen position of the streaming area's top-left
                // corner. When AirPlayStreamId is above -1, it anchors to the advertisement grid
                // instead.
                System.Windows.Point point = GRD_StreamingWindow.PointToScreen(new System.Windows.Point(0, 0));
                if (AirPlayStreamId > -1)
                {
                    point = GRD_AirPlayStreamAdvertisement.PointToScreen(new System.Windows.Point(0, 0));
                }
                IncomingPlayingSenderInfoObj.Left = point.X;
                IncomingPlayingSenderInfoObj.Top = point.Y;
            }
        }


        //HANDLE PROCESS ON RESIZE
        // EVENT - WINDOW POSTION CHANGED
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Moving the window does not change the layout inside it, so only the floating windows
            // are re-anchored here, not the polyline.
            SetIncomingPlayingSenderInfoWindowLeftandTop();
            SetErrorMessageWindowPosition();
        }


        //HELPS TO SHOW LOGOUT POPUP
        public void ShowLogoutWindow()
        {
            // Uses the shared logout dialog instance. The IsVisible check stops ShowDialog from
            // being called on a window that is already open, which WPF rejects.
            LogoutWindow LogoutWindow_Obj = LogoutWindow.GetInstance();
            if (LogoutWindow_Obj.IsVisible == false)
            {
                // The dialog style depends on whether this user is host, so it is set before the
                // dialog is shown.
                LogoutWindow_Obj.DecideLogoutWindowStyle(isHost);

                LogoutWindow_Obj.Owner = this;
                LogoutWindow_Obj.CMD_Logout_Confirm.Focus();
                // Shows the loading grid with empty text as a mask behind the modal dialog.
                lblLoadingText.Text = "";
                GRD_Loading.Visibility = Visibility.Visible;
                // A count above one means other participants are present. The list is filled only
                // with participants whose IsHost is 0, and the first is preselected when the list
                // is not empty.
                if (ParticipantCollection.Count > 1)
                {
                    LogoutWindow_Obj.SetDefaultRadioSelected(isHost, true);
                    LogoutWindow_Obj.RBTN_Logout.IsChecked = true;
                    LogoutWindow_Obj.Lst_LogoutParticipant.Visibility = Visibility.Visible;
                    LogoutWindow_Obj.Lst_LogoutParticipant.ItemsSource = ParticipantCollection.Where(x => x.IsHost == 0).ToList();
                    if (LogoutWindow_Obj.Lst_LogoutParticipant.Items.Count > 0)
                    {
                        LogoutWindow_Obj.Lst_LogoutParticipant.SelectedIndex = 0;
                    }
                }
                // Blocks until the dialog closes.
                LogoutWindow_Obj.ShowDialog();
            }
        }


        //HELPS TO SHOW ABOUT POPUP
        public void Show_AboutWindow()
        {
            try
            {
                GRD_LoadingMasked.Visibility = Visibility.Visible;
                // A new About window is created on every call. Its build version and date are
                // copied from the main window's own labels.
                AboutLornedexObj = new AboutLornedex();
                AboutLornedexObj.Owner = this;
                AboutLornedexObj.lblBuildVersion.Text = lblBuildVersion.Text;
                AboutLornedexObj.lblBuildDate.Text = lblBuildDate.Text;
                AboutLornedexObj.ShowDialog();
                // The mask is hidden only after ShowDialog returns, that is, after the user closes
                // the dialog.
                GRD_LoadingMasked.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                Log.Fatal("Method:Show_AboutWindow() Exception", ex);
                MessageBox.Show(ex.ToString());
            }

        }

        //HELPS TO SHOW USER SETTINGS POPUP
        private void ShowUserInfoWindow()
        {
            try
            {
                // A fresh settings window is created on each call, owned by the main window so it
                // stays on top of it.
                UserInfoWindow_Obj = new UserInfoWindow();
                UserInfoWindow_Obj.Owner = this;
                GRD_Loading.Visibility = Visibility.Visible;
                lblLoadingText.Text = "";
                UserInfoWindow_Obj.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Fatal("Method:ShowUserInfoWindow() Exception", ex);
                // Shows the inner exception when there is one, since a wrapping exception from
                // window construction usually hides the real cause.
                MessageBox.Show((ex.InnerException ?? ex).ToString());
            }
        }

        //HELPS TO SHOW ALERT MESSAGE
        private CustomMessageBoxResult ShowAlertMessage(Window WinOwner, string Title1, string Title2, CustomMessageBoxButton ButtonType = CustomMessageBoxButton.OK, bool ReturnResult = false)
        {
            // This value is returned if anything throws before the user's choice is read.
            CustomMessageBoxResult clickedresult = CustomMessageBoxResult.NOT_CONFIGURED;
            try
            {
                // Activates the owner first so the prompt opens over it.
                WinOwner.Activate();
                GRD_LoadingMasked.Visibility = Visibility.Visible;
                CommonUserPromptDialog userPromptWindow = CommonUserPromptDialog.GetInstance();
                userPromptWindow.SetBoxText(Title1, Title2, ButtonType);
                userPromptWindow.Owner = WinOwner;
                // ShowDialog blocks, so the result read next is the button the user pressed.
                userPromptWindow.ShowDialog();
                GRD_LoadingMasked.Visibility = Visibility.Hidden;
                // The result must be read before ShutDownCommonUserPromptDialog closes and
                // releases the shared instance.
                clickedresult = userPromptWindow._CustomMessageBoxResult;
                ShutDownCommonUserPromptDialog();
                //FOR REMOTE
                if (ToolbarPage == LornedexConstants.Page.View)
                {
                    // After the prompt closes, the full-screen window is restored if a stream was
                    // showing on the View page (an id above -1).
                    if (IncomingPlayingStreamId > -1 || AirPlayStreamId > -1)
                    {
                        ShowFullscreenWindow();
                    }
                }
                else if (ToolbarPage == LornedexConstants.Page.Share)
                {
                    // Assumes SharedWindowItemCollection has at least one item. If it is empty,
                    // the exception is caught below, but clickedresult is already set, so the
                    // user's choice is still returned.
                    if (SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Playing || SharedWindowItemCollection[0].StreamStatus == LornedexConstants.StreamStatusEnum.Paused)
                    {
                        ShowFullscreenWindow();
                        SetCompactViewTemplate();
                    }
                }
            }
            catch (Exception ex)
            {
                // Hides the mask here as well, so a failure does not leave the window covered.
                Log.Fatal(ex.ToString());
                GRD_LoadingMasked.Visibility = Visibility.Hidden;
            }
            return clickedresult;
        }

        //FUNCTION TO CLOSE STATISTICS POPUP
        private void CloseStatisticsWindow()
        {
            // Only a visible window is closed. The reference is cleared so the next use creates a
            // new window.
            if (StatisticsWindow_Obj != null && StatisticsWindow_Obj.IsVisible)
            {
                StatisticsWindow_Obj.Close();
                StatisticsWindow_Obj = null;
            }
        }


        //GENERIC METHOD  TO  DISCONNECT DEVICE - WHEN LOGOUT IS SELECTED
        //PRESS CONFIRMATION
        public void LogoutNormalConfirm()
        {
            // Shows the wait mask with text before the disconnect starts.
            GRD_Loading.Visibility = Visibility.Visible;
            lblLoadingText.Text = CollaborateShare.Please_Wait;
            // The flag is set even if a disconnect is already running. DisconnectDevice is started
            // only when IsDisconnectionInProcess is false, so a second disconnect is not launched.
            LogoutFlag = true;
            if (!IsDisconnectionInProcess)
            {
                DisconnectDevice();
            }
        }


        //HANDLES ABOUT CLICK
        private void CMD_About_Clicked(Object sender, EventArgs e)
        {
            Show_AboutWindow();
        }


        //MENU ICON SETTINGS PROCESSING 
        private void ShowHostSettingsGRD(object sender, EventArgs e)
        {
            // Same action as showHostSettingsGRD below; the two handlers differ only in their
            // event argument type.
            ShowUserInfoWindow();
        }


        //MENU ICON SETTINGS PROCESSING - WITH MOUSE EVENT
        private void showHostSettingsGRD(object sender, MouseButtonEventArgs e)
        {
            ShowUserInfoWindow();
        }

        //TO SHUT DOWN THE COMMON USER PROMPT
        private void ShutDownCommonUserPromptDialog()
        {
            // Closes the shared dialog window, then releases the shared instance so the next
            // GetInstance call creates a new one.
            CommonUserPromptDialog.GetInstance().Close();
            CommonUserPromptDialog.ShutDownInstance();
        }
      
        //WHITE BOARD - PROCESSING
        private void MenuBar_Usercontrol_EntMyWhiteBoard(object sender, EventArgs e)
        {
            Log.Info("MenuBar_Usercontrol_EntMyWhiteBoard Begins...");
            // Switches the UI to the whiteboard page. It hides the sender info window and
            // full-screen window, moves the indicator, and highlights only the whiteboard menu
            // icon.
            Annotationbar_notLiveScreen();
            GRD_AvailableSoon.Visibility = Visibility.Visible;
            SetPolylinePosition(ref MenuBar_Usercontrol.GRD_Whiteboard);
            HideIncomingPlayingSenderInfoWindow();
            // ToolbarPage is what ShowAlertMessage checks to decide whether to restore full screen
            // after a prompt.
            ToolbarPage = CShare.Model.LornedexConstants.Page.WhiteBoard;
            ResetQuickMenuIconsOpacity();
            MenuBar_Usercontrol.GRD_WhiteBoardOpacity.Opacity = LornedexConstants.HomePage_SharePlus_Clickedopacity;
            MenuBar_Usercontrol.Ln_Whiteboard.Visibility = Visibility.Visible;
            HideFullscreenWindow();
            Log.Info("MenuBar_Usercontrol_EntMyWhiteBoard Ends...");
        }


        //WHITE BOARD - HELPS TO HIDE THE INFORMATION WHEN WHITEBOARD IS IN FOCUS
        private void HideIncomingPlayingSenderInfoWindow()
        {
            try
            {
                // Hide the Controler Window
                if (IncomingPlayingSenderInfoObj != null && IncomingPlayingSenderInfoObj.IsVisible)
                {
                    // An opacity below 1 is treated as the faded full-screen state, so the view
                    // page's full-screen elements are restored before the window is hidden.
                    if (IncomingPlayingSenderInfoObj.Opacity < 1)
                    {
                        ShowFullScreenElements_ViewPage();
                    }
                    IncomingPlayingSenderInfoObj.Hide();
                }
            }
            catch (Exception ex)
            {
                Log.Info("HideIncomingPlayingSenderInfoWindow Exception:" + ex.ToString());
            }
        }


        //WHITE BOARD - HELPS TO RESET THE WHITEBOARD BASE
        private void ResetWhiteBoardContent()
        {
            // Returns the whiteboard to its starting look. It clears ink strokes and child
            // elements, such as leftover text boxes, sets a grey border and a white background,
            // puts back the play template on the share button and hides the stop button.
            GRD_WhiteBoard.BorderThickness = new Thickness(3);
            BrushConverter brushConverter = new BrushConverter();
            GRD_WhiteBoard.Ink_Canvas.Strokes.Clear();
            GRD_WhiteBoard.Ink_Canvas.Children.Clear();
            GRD_WhiteBoard.BorderBrush = (Brush)brushConverter.ConvertFrom("#7b7b7b");
            GRD_WhiteBoard.CMD_Share.Template = (ControlTemplate)Resources["CMD_Play_Stream"];
            GRD_WhiteBoard.CMD_StopStream.Visibility = Visibility.Collapsed;
            GRD_WhiteBoard.Ink_Canvas.Background = Brushes.White;

        }

        //WHITE BOARD - PROCESS - TO CLEAR WRITING AREA & MOUSE EVENT BASED DRAWInG
        private void Ellipse_Clicked(Object sender, EventArgs e)
        {
            // Each shape tool sets EditingMode to None so the InkCanvas does not collect freehand
            // ink; the preview mouse handlers draw the shape instead. Removing the handlers before
            // enabling them keeps exactly one subscription of each. mouseup_event 1 tells the
            // mouse-up handler to commit the dragged shape.
            GRD_WhiteBoard.Ink_Canvas.UseCustomCursor = true;
            GRD_WhiteBoard.Ink_Canvas.Cursor = Cursors.Pen;
            GRD_WhiteBoard.Ink_Canvas.EditingMode = System.Windows.Controls.InkCanvasEditingMode.None;
            RemoveMouseEventHandlers();
            Annotation_Obj._ToolSelectionMode = CShare.Model.WhiteBoard.Annotation.ToolSelected.Ellipse;
            Annotation_Obj.mouseup_event = 1;
            EnableMouseEventHandlers();
        }
        /// <summary>
        /// Same steps as Ellipse_Clicked. The tool mode is set after the handlers are attached,
        /// which makes no difference because they only run on later input.
        /// </summary>
        private void Rectangle_Clicked(Object sender, EventArgs e)
        {
            GRD_WhiteBoard.Ink_Canvas.UseCustomCursor = true;
            GRD_WhiteBoard.Ink_Canvas.Cursor = Cursors.Pen;
            GRD_WhiteBoard.Ink_Canvas.EditingMode = System.Windows.Controls.InkCanvasEditingMode.None;
            RemoveMouseEventHandlers();
            EnableMouseEventHandlers();
            Annotation_Obj._ToolSelectionMode = CShare.Model.WhiteBoard.Annotation.ToolSelected.Rectangle;
            Annotation_Obj.mouseup_event = 1;
        }
        /// <summary>
        /// Same steps as Rectangle_Clicked, selecting the line tool.
        /// </summary>
        private void Line_Clicked(object sender, EventArgs e)
        {
            GRD_WhiteBoard.Ink_Canvas.UseCustomCursor = true;
            GRD_WhiteBoard.Ink_Canvas.Cursor = Cursors.Pen;
            GRD_WhiteBoard.Ink_Canvas.EditingMode = System.Windows.Controls.InkCanvasEditingMode.None;
            RemoveMouseEventHandlers();
            EnableMouseEventHandlers();
            Annotation_Obj._ToolSelectionMode = CShare.Model.WhiteBoard.Annotation.ToolSelected.Line;
            Annotation_Obj.mouseup_event = 1;
        }
        /// <summary>
        /// mouseup_event 0 makes mouse-up create a text box instead of committing a shape. Clearing
        /// IsDrawing stops any drag left over from another tool.
        /// </summary>
        private void TextBox_Clicked(object sender, EventArgs e)
        {
            GRD_WhiteBoard.Ink_Canvas.UseCustomCursor = true;
            GRD_WhiteBoard.Ink_Canvas.Cursor = Cursors.Pen;
            RemoveMouseEventHandlers();
            Annotation_Obj._ToolSelectionMode = CShare.Model.WhiteBoard.Annotation.ToolSelected.TextBox;
            Annotation_Obj.mouseup_event = 0;
            EnableMouseEventHandlers();
            Annotation_Obj.IsDrawing = false;
            GRD_WhiteBoard.Ink_Canvas.EditingMode = System.Windows.Controls.InkCanvasEditingMode.None;
        }


        //TEXT BOX AREA- HELPS TO WRITE IN THE WHITEBOARD
        private void _TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Marks that the next PreviewMouseDown must re-attach the move and up handlers, which
            // GotFocus removed.
            Annotation_Obj.TextBoxToBeDeleted = true;

            // The text stroke needs a stylus point collection. Both points are the anchor where
            // the drag began, so the text is placed at that spot.
            StylusPointCollection collection = new StylusPointCollection();
            collection.Add(new StylusPoint(Annotation_Obj.mouseLeftDownPoint.X, Annotation_Obj.mouseLeftDownPoint.Y));
            collection.Add(new StylusPoint(Annotation_Obj.mouseLeftDownPoint.X, Annotation_Obj.mouseLeftDownPoint.Y));

            Annotation_Obj._stroke = new DrawCustomText(collection, Annotation_Obj._TextBox.Text);
            // Empty text is dropped, so nothing is added to the canvas or to the container.
            if (Annotation_Obj._stroke != null && Annotation_Obj._TextBox.Text.Length > 0)
            {
                // The canvas gets one clone and LstStrokeContainer gets a separate clone, so the
                // two collections do not share a stroke object.
                GRD_WhiteBoard.Ink_Canvas.Strokes.Remove(Annotation_Obj._stroke);
                GRD_WhiteBoard.Ink_Canvas.Strokes.Add(Annotation_Obj._stroke.Clone());
                GRD_WhiteBoard.LstStrokeContainer.Add(Annotation_Obj._stroke.Clone());
            }
            Annotation_Obj._stroke = null;
              
            // Unhooks the box's focus handlers and removes it from the canvas. Only
            // PreviewMouseDown is re-attached here; move and up follow on the next mouse down
            // because TextBoxToBeDeleted is true.
            Annotation_Obj._TextBox.GotFocus -= _TextBox_GotFocus;
            Annotation_Obj._TextBox.LostFocus -= _TextBox_LostFocus;
            GRD_WhiteBoard.Ink_Canvas.Children.Remove(Annotation_Obj._TextBox);
            GRD_WhiteBoard.Ink_Canvas.PreviewMouseDown += new MouseButtonEventHandler(inkcanvas_PreviewMouseDown);
        }

        private void _TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // While the box has focus, the canvas mouse handlers are detached so clicks inside it
            // do not start a new shape.
            RemoveMouseEventHandlers();
            Annotation_Obj.TextBoxToBeDeleted = true;
        }


        private void inkcanvas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            #region preview mouse down  
            // Starts a drag. The anchor point is taken relative to the canvas that raised the
            // event.
            Annotation_Obj.IsDrawing = true;
            Annotation_Obj.mouseLeftDownPoint = e.GetPosition(sender as IInputElement);

            // After a text box has been used, move and up are detached and then re-attached. The
            // -= before += keeps exactly one subscription even if they were still attached.
            if (Annotation_Obj.TextBoxToBeDeleted)
            {
                GRD_WhiteBoard.Ink_Canvas.PreviewMouseMove -= inkcanvas_PreviewMouseMove;
                GRD_WhiteBoard.Ink_Canvas.PreviewMouseUp -= inkcanvas_PreviewMouseUp;
                GRD_WhiteBoard.Ink_Canvas.PreviewMouseMove += inkcanvas_PreviewMouseMove;
                GRD_WhiteBoard.Ink_Canvas.PreviewMouseUp += inkcanvas_PreviewMouseUp;
            }
            #endregion
        }

        private void inkcanvas_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            #region preview mouse up
            // 0 is the text tool and 1 is the shape tools; any other value does nothing on mouse
            // up.
            switch (Annotation_Obj.mouseup_event)
            {
                case 0:
                    {
                        // Removes the highlighter preview rectangle drawn during the drag before
                        // the real text box replaces it.
                        if (Annotation_Obj._stroke != null)
                        {
                            GRD_WhiteBoard.Ink_Canvas.Strokes.Remove(Annotation_Obj._stroke);
                        }
                        Annotation_Obj.IsDrawing = false;
                        #region Text box transparent
                        Annotation_Obj._TextBox = new TextBox();
                        Annotation_Obj._TextBox.IsUndoEnabled = true;
                        Annotation_Obj._TextBox.AcceptsReturn = true; //for line break
                        Annotation_Obj._TextBox.SpellCheck.IsEnabled = true;
                        Annotation_Obj._TextBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

                        Annotation_Obj._TextBox.TextWrapping = TextWrapping.Wrap;
                        Annotation_Obj._TextBox.GotFocus += new RoutedEventHandler(_TextBox_GotFocus);
                        Annotation_Obj._TextBox.LostFocus += new RoutedEventHandler(_TextBox_LostFocus);

                        Point point = e.GetPosition(GRD_WhiteBoard.Ink_Canvas);
                        // The box is placed at the drag's start and sized by the drag's extent.
                        // For example, down at (50,40) and up at (150,100) gives Left 50, Top 40,
                        // Width 100, Height 60. Dragging up-left to (10,10) keeps the box at
                        // (50,40) with size 40 by 30.
                        double left = Math.Abs(Annotation_Obj.mouseLeftDownPoint.X);
                        double top = Math.Abs(Annotation_Obj.mouseLeftDownPoint.Y);
                        Annotation_Obj._TextBox.Width = Math.Abs(Annotation_Obj.mouseLeftDownPoint.X - point.X);
                        Annotation_Obj._TextBox.Height = Math.Abs(Annotation_Obj.mouseLeftDownPoint.Y - point.Y);

                        InkCanvas.SetLeft(Annotation_Obj._TextBox, left);
                        InkCanvas.SetTop(Annotation_Obj._TextBox, top);
                        GRD_WhiteBoard.Ink_Canvas.Children.Add(Annotation_Obj._TextBox);
                        // Focusing raises _TextBox_GotFocus, which detaches the canvas mouse
                        // handlers while the user types.
                        Annotation_Obj._TextBox.Focus();
                        #endregion
                        break;
                    }
                case 1:
                    {
                        // The preview stroke is replaced by a clone on the canvas and in the
                        // container. _stroke is cleared so the next drag starts a new preview
                        // instead of removing the committed shape.
                        if (Annotation_Obj._stroke != null)
                        {
                            GRD_WhiteBoard.Ink_Canvas.Strokes.Remove(Annotation_Obj._stroke);
                            GRD_WhiteBoard.Ink_Canvas.Strokes.Add(Annotation_Obj._stroke.Clone());
                            GRD_WhiteBoard.LstStrokeContainer.Add(Annotation_Obj._stroke.Clone());
                            Annotation_Obj._stroke = null;
                        }
                        Annotation_Obj.IsDrawing = false;
                        break;
                    }
            }
            #endregion
        }

        private void inkcanvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Only acts between mouse down and mouse up, so plain hovering draws nothing.
            if (Annotation_Obj.IsDrawing)
            {
                #region preview mouse move
                Annotation_Obj.currentPoint = e.GetPosition(sender as IInputElement);

                // The shape is defined by two points: the anchor from mouse down and the current
                // pointer position.
                StylusPointCollection collection = new StylusPointCollection();
                collection.Add(new StylusPoint(Annotation_Obj.mouseLeftDownPoint.X, Annotation_Obj.mouseLeftDownPoint.Y));
                collection.Add(new StylusPoint(Annotation_Obj.currentPoint.X, Annotation_Obj.currentPoint.Y));

                // REMOVE THE PREV STROKE 
                if (Annotation_Obj._stroke != null)
                {
                    // Removing the previous preview before adding a new one gives a rubber-band
                    // effect, with one shape shown for the current drag.
                    GRD_WhiteBoard.Ink_Canvas.Strokes.Remove(Annotation_Obj._stroke);
                }
                switch (Annotation_Obj._ToolSelectionMode)
                {
                    case CShare.Model.WhiteBoard.Annotation.ToolSelected.Ellipse:
                        Annotation_Obj._stroke = new CustomStrokeEllipse(collection);
                        break;
                    case CShare.Model.WhiteBoard.Annotation.ToolSelected.Line:
                        Annotation_Obj._stroke = new CustomStrokeLine(collection);
                        break;
                    case CShare.Model.WhiteBoard.Annotation.ToolSelected.Rectangle:
                        Annotation_Obj._stroke = new CustomStrokeRectangle(collection);
                        break;
                    case CShare.Model.WhiteBoard.Annotation.ToolSelected.TextBox:
                        {
                            Annotation_Obj._stroke = new CustomStrokeText(collection);
                            // The text tool's preview is drawn as a highlighter, marking the area
                            // the text box will take.
                            Annotation_Obj._stroke.DrawingAttributes.IsHighlighter = true;
                            break;
                        }
                }
                GRD_WhiteBoard.Ink_Canvas.Strokes.Add(Annotation_Obj._stroke);
                #endregion
            }
        }

        /// <summary>
        /// Attaches all three canvas handlers. Callers run RemoveMouseEventHandlers first, since
        /// two calls in a row would subscribe each handler twice.
        /// </summary>
        private void EnableMouseEventHandlers()
        {
            GRD_WhiteBoard.Ink_Canvas.PreviewMouseMove += new MouseEventHandler(inkcanvas_PreviewMouseMove);
            GRD_WhiteBoard.Ink_Canvas.PreviewMouseUp += new MouseButtonEventHandler(inkcanvas_PreviewMouseUp);
            GRD_WhiteBoard.Ink_Canvas.PreviewMouseDown += new MouseButtonEventHandler(inkcanvas_PreviewMouseDown);

        }
        /// <summary>
        /// Detaching a handler that is not attached does nothing, so this can be called in any
        /// state.
        /// </summary>
        public void RemoveMouseEventHandlers()
        {
            GRD_WhiteBoard.Ink_Canvas.PreviewMouseMove -= inkcanvas_PreviewMouseMove;
            GRD_WhiteBoard.Ink_Canvas.PreviewMouseUp -= inkcanvas_PreviewMouseUp;
            GRD_WhiteBoard.Ink_Canvas.PreviewMouseDown -= inkcanvas_PreviewMouseDown;
        }
        
        /// <summary>
        /// Sets a white canvas and keeps the two background menu check marks mutually exclusive.
        /// </summary>
        private void MenuItem_White_clicked(object sender, EventArgs e)
        {
            GRD_WhiteBoard.Ink_Canvas.Background = Brushes.White;
            GRD_WhiteBoard.Black_Menuitem.IsChecked = false;
            GRD_WhiteBoard.White_Menuitem.IsChecked = true;
        }

        /// <summary>
        /// Sets a black canvas, mirroring MenuItem_White_clicked.
        /// </summary>
        private void MenuItem_Black_clicked(object sender, EventArgs e)
        {
            GRD_WhiteBoard.Ink_Canvas.Background = Brushes.Black;
            GRD_WhiteBoard.Black_Menuitem.IsChecked = true;
            GRD_WhiteBoard.White_Menuitem.IsChecked = false;
        }

        private void ChangeColorPicker_Color(object sender, RoutedPropertyChangedEventArgs<Color> e)
        {
        }

        //MESSAGEBOX QUESTION TO AUTHORIZE A REQUESTING SENDER

        private void AuthorizeSenderRequest(LornedexStructure.SenderReqInfo sender)
        {
            // The style relabels the Yes and No buttons as Accept and Reject and centres the box.
            Style acceptRejectButtonStyle = new Style();
            acceptRejectButtonStyle.Setters.Add(new Setter(MessageBox.YesButtonContentProperty, "Accept"));
            acceptRejectButtonStyle.Setters.Add(new Setter(MessageBox.NoButtonContentProperty, "Reject"));
            acceptRejectButtonStyle.Setters.Add(new Setter(HorizontalAlignmentProperty, HorizontalAlignment.Center));
            acceptRejectButtonStyle.Setters.Add(new Setter(VerticalAlignmentProperty, VerticalAlignment.Center));


            // Cancel is the default result. Any answer other than Yes or No, such as closing the
            // box, makes no authorize call. Yes passes 1 and No passes 0, together with the
            // sender's native pointer.
            MessageBoxResult result = MessageBox.Show(this, "Do you accept " + sender.FriendlyName + " @ " + sender.PcIP, "Authorize", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Cancel, acceptRejectButtonStyle);
            if (result == MessageBoxResult.Yes)
            {
                LornedexWrapperAPI.PPCast_Sender_PeerAuthorize(1, sender.pSenderIn);
            }
            else if (result == MessageBoxResult.No)
            {
                LornedexWrapperAPI.PPCast_Sender_PeerAuthorize(0, sender.pSenderIn);
            }
        }


        //FUNCTION TO FREE UP CSHARE RESOURCES WHEN EXIT 
        private void FreeUpResources()
        {
            // Marks shutdown before disconnecting. The disconnect is skipped if one is already in
            // progress.
            Deinit = true;
            if (!IsDisconnectionInProcess)
            {
                Log.Info("FreeUpResources Calling Disconnect Device");
                DisconnectDevice();
            }
        }


        //FUNCTION TO GET A INFORMATION FROM WRAPPER LIBRARY
        private String CoreSenderWrapperInfo()
        {
            try
            {
                Log.Info("Method:CoreSenderWrapperInfo() Begins...");
                // The native call returns a pointer to an ANSI string. It is converted to a
                // managed string before PPCast_FreeMemory releases the native buffer, so the
                // result does not depend on that memory.
                IntPtr WrapperDLLInfo = LornedexWrapperAPI.DLLInfo();
                string returnStr = String.Copy(Marshal.PtrToStringAnsi(WrapperDLLInfo));
                LornedexWrapperAPI.PPCast_FreeMemory(WrapperDLLInfo);
                Log.Info("Method:CoreSenderWrapperInfo() Ends...");
                return returnStr;
            }catch(Exception ex)
            {
                Log.Fatal("Method:CoreSenderWrapperInfo() Exception: ", ex);
                MessageBox.Show(ex.ToString());
                // Any failure ends the process after showing the error.
                Environment.Exit(0);
                return ex.ToString();
            }
        }


       
		//TO START INITIALIZATION FUNCTIONS OF CSHARE
        public void InitializePPCast()
        {
            try
            {
                Log.Info("Method:InitializePPCast() Begins...");

                //GET THE RECENT CONFIGURATION THROUGH XML PARSER 
                UtilXMLParser parserObj = new UtilXMLParser();
                // Reads the statistics and debug-log settings from the XML configuration before
                // the native library starts.
                ToShowStatistics = parserObj.ShowStatistics();
                LornedexWrapperAPI.PPCast_Sender_EnableDisableLog(Convert.ToInt16(parserObj.DebugConfigFromXML()));
                parserObj = null;
                // SET INITIALIZE VALUES _ SIZE OF RENDER SCREEN
                LornedexStructure.pcDevInfo pstDevInfo = new LornedexStructure.pcDevInfo();
                pstDevInfo.x = 0;
                pstDevInfo.y = 0;
                // Gives the native side the size and window handle of the streaming area it
                // renders into.
                pstDevInfo.nWidth = StreamingAreaWidth;
                pstDevInfo.nHeight = StreamingAreaHeight;
                pstDevInfo.Handle = StreamingAreaHandle;
                Log.Info("InitializePPCast window Handle:" + pstDevInfo.Handle + " Width" + pstDevInfo.nWidth + " Height" + pstDevInfo.nHeight);
                //OWN DEVICE NAME
                pstDevInfo.pcDevName = Properties.Settings.Default.UserName;
                // Allocates unmanaged memory sized to the structure and copies it in. fDeleteOld
                // is false because the memory is new and holds no earlier structure to free.
                IntPtr pstDevInfocs = Marshal.AllocHGlobal(Marshal.SizeOf(pstDevInfo));
                Marshal.StructureToPtr(pstDevInfo, pstDevInfocs, false);

                //PLATFORM INFORMATION
                SystemInfo platformInfo = new SystemInfo();
                // Fills processor, architecture, OS version and culture details for the native
                // library.
                LornedexStructure.PlatformInfo platform = new LornedexStructure.PlatformInfo();
                platform.ProcessorNameInfo = platformInfo.ProcessorName;
                platform.ProcessorFamilyInfo = platformInfo.ProcessorFamily;
                platform.ArchInfo = platformInfo.ProcessorArch;
                platform.OSVersionInfo = platformInfo.OS_Version;
                platform.LanguageInfo = platformInfo.CurrentCulture;
                IntPtr platforminfoInfocs = Marshal.AllocHGlobal(Marshal.SizeOf(platform));
                Marshal.StructureToPtr(platform, platforminfoInfocs, false);
                platformInfo = null;

                //CONFIG FILE INFO
                LornedexStructure.ConfigFileLocation configurationFileInfo = new LornedexStructure.ConfigFileLocation();
                // The path is built by plain concatenation, so BaseDirectory must end with a
                // directory separator.
                string configFileLocation = LornedexConstants.BaseDirectory + "config.json";
                Log.Info("Config file location::" + configFileLocation);
                configurationFileInfo.FileLocation = configFileLocation;
                IntPtr configFileLocationInfocs = Marshal.AllocHGlobal(Marshal.SizeOf(configurationFileInfo));
                Marshal.StructureToPtr(configurationFileInfo, configFileLocationInfocs, false);

                // INITIALIZATION FUNCTION THAT TAKES INFORMATION  AND START THE BASE MODULE FOR DISPLAY
                LornedexWrapperAPI.PPCast_Sender_Init(_Notifier, pstDevInfocs, _StreamNotifier, _DisplayNotifier, platforminfoInfocs, configFileLocationInfocs);

                //REGISTER FUNCTION FOR THE CSHARE LIB TO COMMUNICATE
                LornedexWrapperAPI.PPCast_RegisterCallBackForCustomDataChannel(_CustomDataChannelNotifier);
                // The three buffers are freed only after both Init and the callback registration
                // have returned, so they stay valid during Init but not after it.
                Marshal.FreeHGlobal(platforminfoInfocs);
                Marshal.FreeHGlobal(pstDevInfocs);
                Marshal.FreeHGlobal(configFileLocationInfocs);
                // Paints the streaming host and its WinForms container black before any stream is
                // drawn.
                GRD_StreamingArea.Background = Brushes.Black;
                WFH_StreamingArea.Background = Brushes.Black;
                Log.Info("Method:InitializePPCast() Ends...");
            }
			catch (Exception ex)
            {
                Log.Fatal("Method:InitializePPCast() Exception: ", ex);
                // As in CoreSenderWrapperInfo, the program cannot run without the library.
                MessageBox.Show(ex.ToString());
                Environment.Exit(0);
            }
        }
    }
}
