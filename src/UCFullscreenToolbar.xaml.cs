/*
 * Code-behind for a toolbar control hosted in the FullScreenWindow. It sizes its buttons, shows or
 * hides the share-page and view-page button groups, and passes most clicks on to the MainMenu
 * singleton. A display button opens a pop-up menu of modes for that display, or an audio menu. It
 * records that display in MainMenu.DisplayProperties_Obj.TempDisplayId and starts a one-second
 * DispatcherTimer, which closes the menu after several ticks without the mouse over it. All menus
 * share that timer, its TimerTick handler and TimerCount, so StopTimer runs before a menu opens
 * and after most button actions. Dragging the control moves the whole FullScreenWindow.
 */
using CShare.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CShare
{
    public partial class UCFullscreenToolbar : UserControl
    {
        private Storyboard storyboard_Obj = new Storyboard();

        public UCFullscreenToolbar()
        {
            InitializeComponent();
            // The timer must exist before the two visibility calls below, because they can call
            // StopTimer. While the constructor runs the control is not yet displayed, so
            // GRD_MainDisplayModes.IsVisible is false and StopTimer does not actually run here.
            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            SetViewPageToolbarControlsVisibility(Visibility.Collapsed);
            SetSharePageToolbarControlsVisibility(Visibility.Collapsed);
        }

        /// <summary>
        /// Counts consecutive ticks during which the open menu has not been under the mouse. It is
        /// reset to 0 when the mouse is over the menu, when the menu closes, and in StopTimer.
        /// </summary>
        int TimerCount;
        /// <summary>
        /// One timer instance serves every pop-up menu. With its one-second Interval, TimerCount
        /// counts roughly seconds.
        /// </summary>
        public System.Windows.Threading.DispatcherTimer timer;
        /// <summary>
        /// The handler currently attached to timer.Tick. Keeping it in a field lets StopTimer and
        /// the handler itself detach it, so it has to be detached before a new handler is stored
        /// here.
        /// </summary>
        EventHandler TimerTick;

        /// <summary>
        /// How far the window moved during the last drag from the network-status button, as old
        /// position minus new. Both are set to -1 on press, until a move finishes.
        /// </summary>
        double DiffLeft;
        double DiffTop;
        /// <summary>
        /// The main window's WindowState, captured just before the view page is maximized to
        /// fullscreen.
        /// </summary>
        internal WindowState TempWindowState;

        /// <summary>
        /// Filled by SetFullScreenToolbarMeasurements and reused for most round buttons. They stay
        /// 0 until that method runs.
        /// </summary>
        double GenericBorderWidth;
        double GenericButtonWidth;
        Thickness GenericMargin;

        #region Measurements

        /// <summary>
        /// Every size comes from MainMenu.CalculateWidth or CalculateHeight, and each call
        /// recomputes all of them. Most round buttons follow one pattern: a square Border of
        /// GenericBorderWidth, an inner button of GenericButtonWidth, and a parent Grid with
        /// GenericMargin, which has a left margin only.
        /// </summary>
        internal void SetFullScreenToolbarMeasurements()
        {
            //Denerica_Border_And_Button;
            GenericBorderWidth = MainMenu.GetInstance().CalculateWidth(52.0);
            GenericButtonWidth = MainMenu.GetInstance().CalculateWidth(26.0);
            GenericMargin = new Thickness(MainMenu.GetInstance().CalculateWidth(7.0), 0, 0, 0);

            //Network Status;
            BD_NetworkStatus.Width = BD_NetworkStatus.Height = MainMenu.GetInstance().CalculateWidth(68.0);
            // The corner radius equals the full width. WPF scales radii that exceed a border's
            // size down to fit, so a square border with this radius draws as a circle; the other
            // round borders below use the same approach.
            BD_NetworkStatus.CornerRadius = new CornerRadius(MainMenu.GetInstance().CalculateWidth(68.0));
            CMD_NetworkStatus.Width = CMD_NetworkStatus.Height = MainMenu.GetInstance().CalculateWidth(68.0);

            //DisplayMode_Mosaic/Fullscreen;
            BD_DisplayOneMosaic.Width = BD_DisplayOneFullscreen.Width = BD_DisplayOnePreview.Width = BD_DisplayTwoMosaic.Width = BD_DisplayTwoFullscreen.Width = GenericBorderWidth;
            BD_DisplayOneMosaic.Height = BD_DisplayOneFullscreen.Height = BD_DisplayOnePreview.Height = BD_DisplayTwoMosaic.Height = BD_DisplayTwoFullscreen.Height = GenericBorderWidth;
            BD_DisplayOneMosaic.CornerRadius = BD_DisplayOneFullscreen.CornerRadius = BD_DisplayOnePreview.CornerRadius = BD_DisplayTwoMosaic.CornerRadius = BD_DisplayTwoFullscreen.CornerRadius = new CornerRadius(GenericBorderWidth);

            CMD_Mosaic.Width = CMD_Fullscreen.Width = CMD_Preview.Width = CMD_DisplayTwo_Mosaic.Width = CMD_DisplayTwo_Fullscreen.Width = GenericButtonWidth;
            CMD_Mosaic.Height = CMD_Fullscreen.Height = CMD_Preview.Height = CMD_DisplayTwo_Mosaic.Height = CMD_DisplayTwo_Fullscreen.Height = GenericButtonWidth;
            GRD_DisplayOneMosaic.Margin = GRD_DisplayOneFullscreen.Margin = GRD_DisplayTwoFullscreen.Margin = GenericMargin;
            // The display-one line gets its notch at the X computed from 136. The display-two line
            // uses fixed positions inside PolygonPoints_DisplayTwo.
            PolygonPoints_DisplayOne(MainMenu.GetInstance().CalculateWidth(136.0));
            PolygonPoints_DisplayTwo();

            //StraemControls;
            BD_PauseOrPlay.Width = BD_Stop.Width = BD_ScreenViewMode.Width = BD_Spotlight.Width = BD_DisplayOne.Width = BD_DisplyTwo.Width = GenericBorderWidth;
            BD_PauseOrPlay.Height = BD_Stop.Height = BD_ScreenViewMode.Height = BD_Spotlight.Height = BD_DisplayOne.Height = BD_DisplyTwo.Height = GenericBorderWidth;
            BD_PauseOrPlay.CornerRadius = BD_Stop.CornerRadius = BD_ScreenViewMode.CornerRadius = BD_Spotlight.CornerRadius = BD_DisplayOne.CornerRadius = BD_DisplyTwo.CornerRadius = new CornerRadius(GenericBorderWidth);

            CMD_PauseOrPlayStream.Width = CMD_StopStream.Width = CMD_NormalScreenMode.Width = CMD_SpotLight.Width = CMD_Fullscreen_DisplayOne.Width = CMD_Fullscreen_DisplayTwo.Width = GenericButtonWidth;
            CMD_PauseOrPlayStream.Height = CMD_StopStream.Height = CMD_NormalScreenMode.Height = CMD_SpotLight.Height = CMD_Fullscreen_DisplayOne.Height = CMD_Fullscreen_DisplayTwo.Height = GenericButtonWidth;
            GRD_PauseOrPlay.Margin = GRD_Stop.Margin = GRD_NormalScreen.Margin = GRD_Spotlight.Margin = GRD_DisplayOneMain.Margin = GRD_DisplyTwoMain.Margin = GenericMargin;

            //ReceiveingAudioMute/Unmute;
            BD_DisplayOneRxAudio.Width = BD_DisplayTwoRxAudio.Width = GenericBorderWidth;
            BD_DisplayOneRxAudio.Height = BD_DisplayTwoRxAudio.Height = GenericBorderWidth;
            BD_DisplayOneRxAudio.CornerRadius = BD_DisplayTwoRxAudio.CornerRadius = new CornerRadius(GenericBorderWidth);

            CMD_DisplayOneRxAudio.Width = CMD_DisplayTwoRxAudio.Width = GenericButtonWidth;
            CMD_DisplayOneRxAudio.Height = CMD_DisplayTwoRxAudio.Height = GenericButtonWidth;
            GRD_DisplayTwoRxAudio.Margin = GenericMargin;

            //IncomingStreamControls;
            BD_RxDisplayOneAudio.Width = BD_PlayPauseIncomingStream.Width = BD_StopIncomingStream.Width = BD_ViewPageModes.Width = BD_ViewPageSpotlight.Width = BD_IncomingStreamDisplayOne.Width = BD_IncomingStreamDisplayTwo.Width = GenericBorderWidth;
            BD_RxDisplayOneAudio.Height = BD_PlayPauseIncomingStream.Height = BD_StopIncomingStream.Height = BD_ViewPageModes.Height = BD_ViewPageSpotlight.Height = BD_IncomingStreamDisplayOne.Height = BD_IncomingStreamDisplayTwo.Height = GenericBorderWidth;
            BD_RxDisplayOneAudio.CornerRadius = BD_PlayPauseIncomingStream.CornerRadius = BD_StopIncomingStream.CornerRadius = BD_ViewPageModes.CornerRadius = BD_ViewPageSpotlight.CornerRadius = BD_IncomingStreamDisplayOne.CornerRadius = BD_IncomingStreamDisplayTwo.CornerRadius = new CornerRadius(GenericBorderWidth);

            CMD_ControlDisplayOneRxAudio.Width = CMD_PlayPauseIncomingStream.Width = CMD_StopIncomingStream.Width = CMD_ViewPageModes.Width = CMD_MoveSpotlight.Width = CMD_ViewPageDisplayOne.Width = CMD_ViewPageDisplayTwo.Width = GenericButtonWidth;
            CMD_ControlDisplayOneRxAudio.Height = CMD_PlayPauseIncomingStream.Height = CMD_StopIncomingStream.Height = CMD_ViewPageModes.Height = CMD_MoveSpotlight.Height = CMD_ViewPageDisplayOne.Height = CMD_ViewPageDisplayTwo.Height = GenericButtonWidth;
            GRD_IncomingStreamPauseOrPlay.Margin = GRD_IncomingStreamStop.Margin = GRD_ViewPageModes.Margin = GRD_IncomingStreamSpotlight.Margin = GRD_DisplayOneViewPage.Margin
                = GRD_DisplayTwoViewPage.Margin = GenericMargin;

            //MoreStreams;
            Ellipse_FullScreenDisplyOne.Margin = Ellipse_FullScreenDisplyTwo.Margin = Ellipse_DisplayOneViewPage.Margin = Ellipse_DisplayTwoViewPage.Margin = new Thickness(0, 0, MainMenu.GetInstance().CalculateWidth(3.0), 2);
            IMG_MoreStreamsDisplyOne.Width = IMG_MoreStreamsDisplyTwo.Width = IMG_MoreStreamsViewPageDisplyOne.Width = IMG_MoreStreamsViewPageDisplyTwo.Width = MainMenu.GetInstance().CalculateWidth(10.0);
            IMG_MoreStreamsDisplyOne.Height = IMG_MoreStreamsDisplyTwo.Height = IMG_MoreStreamsViewPageDisplyOne.Height = IMG_MoreStreamsViewPageDisplyTwo.Height = MainMenu.GetInstance().CalculateHeight(6.0);
            IMG_MoreStreamsDisplyOne.Margin = IMG_MoreStreamsDisplyTwo.Margin = IMG_MoreStreamsViewPageDisplyOne.Margin = IMG_MoreStreamsViewPageDisplyTwo.Margin = new Thickness(0, MainMenu.GetInstance().CalculateHeight(5), 0, 0);

        }

        /// <summary>
        /// Builds a five-point line that is flat at y = CalculateWidth(10), with a V-shaped notch
        /// whose left edge sits at CalculateWidth(76). The same PointCollection object goes to both
        /// Polyline_DisplayTwo and Polyline_RxAudio, so the two polylines share one set of points.
        /// </summary>
        private void PolygonPoints_DisplayTwo()
        {
            GRD_DisplyTwoModes.Margin = new Thickness(0, 0, 0, 0);
            var PolygonRepeatPosition = new System.Windows.Point(0, 0);
            PolygonRepeatPosition.X = MainMenu.GetInstance().CalculateWidth(76.0);
            PointCollection myPointCollection = new PointCollection() {
                                  new System.Windows.Point(0, MainMenu.GetInstance().CalculateWidth(10.0)),
                                  new System.Windows.Point(PolygonRepeatPosition.X, MainMenu.GetInstance().CalculateWidth(10.0)),
                                  new System.Windows.Point(PolygonRepeatPosition.X + 10.0, MainMenu.GetInstance().CalculateWidth(20.0)),
                                  new System.Windows.Point(PolygonRepeatPosition.X + 20.0, MainMenu.GetInstance().CalculateWidth(10.0)),
                                  new System.Windows.Point(MainMenu.GetInstance().CalculateWidth(111.0), MainMenu.GetInstance().CalculateWidth(10.0))};
            Polyline_DisplayTwo.Points = myPointCollection;
            Polyline_RxAudio.Points = myPointCollection;
        }

        /// <summary>
        /// Same shape as the display-two line, except the notch position comes from Xpoint and the
        /// line ends at CalculateWidth(170). Example: with X = CalculateWidth(136), h =
        /// CalculateWidth(10) and d = CalculateWidth(20), the points run (0,h), (X,h), (X+10,d),
        /// (X+20,h), (CalculateWidth(170),h).
        /// </summary>
        internal void PolygonPoints_DisplayOne(double Xpoint)
        {
            var PolygonRepeatPosition = new System.Windows.Point(0, 0);
            PolygonRepeatPosition.X = Xpoint;
            PointCollection myPointCollection = new PointCollection() {
                                  new System.Windows.Point(0, MainMenu.GetInstance().CalculateWidth(10.0)),
                                  new System.Windows.Point(PolygonRepeatPosition.X, MainMenu.GetInstance().CalculateWidth(10.0)),
                                  new System.Windows.Point(PolygonRepeatPosition.X + 10.0, MainMenu.GetInstance().CalculateWidth(20.0)),
                                  new System.Windows.Point(PolygonRepeatPosition.X + 20.0, MainMenu.GetInstance().CalculateWidth(10.0)),
                                  new System.Windows.Point(MainMenu.GetInstance().CalculateWidth(170.0), MainMenu.GetInstance().CalculateWidth(10.0))};
            Polyline_DisplayOne.Points = myPointCollection;
        }
        #endregion

        #region SetVisibility
        /// <summary>
        /// The first four grids simply follow the argument. The display-two grid is hidden whenever
        /// the group is hidden. On show, it appears only when there is more than one receiver
        /// display and MainMenu.isHost is true; otherwise it keeps its current visibility.
        /// </summary>
        internal void SetViewPageToolbarControlsVisibility(Visibility visibility)
        {
            GRD_IncomingStreamPauseOrPlay.Visibility = visibility;
            GRD_IncomingStreamStop.Visibility = visibility;
            GRD_IncomingStreamSpotlight.Visibility = visibility;
            GRD_DisplayOneViewPage.Visibility = visibility;
            if (visibility == Visibility.Collapsed)
            {
                GRD_DisplayTwoViewPage.Visibility = visibility;
                // Hiding the group also closes any open modes menu, which stops the shared timer
                // along with it.
                if (GRD_MainDisplayModes.IsVisible)
                    StopTimer();
            }
            else
            {
                if (MainMenu.GetInstance().DisplayProperties_Obj.ReceiverDisplayCount > 1 && MainMenu.GetInstance().isHost)
                {
                    GRD_DisplayTwoViewPage.Visibility = visibility;
                }
            }
        }

        /// <summary>
        /// Share-page counterpart. The display-two button appears only with more than one receiver
        /// display.
        /// </summary>
        internal void SetSharePageToolbarControlsVisibility(Visibility visibility)
        {
            GRD_Spotlight.Visibility = visibility;
            GRD_DisplayOneMain.Visibility = visibility;
            if (visibility == Visibility.Collapsed)
            {
                GRD_DisplyTwoMain.Visibility = Visibility.Collapsed;
                if (GRD_MainDisplayModes.IsVisible)
                    StopTimer();
            }
            else
            {
                if (MainMenu.GetInstance().DisplayProperties_Obj.ReceiverDisplayCount > 1)
                {
                    // WPF's IsVisible also requires every parent to be visible and the element to
                    // be displayed. While the toolbar itself is hidden, this test fails and the
                    // display-two button keeps its previous state.
                    if (GRD_DisplayOneMain.IsVisible)
                        GRD_DisplyTwoMain.Visibility = Visibility.Visible;
                }
            }
        }
        #endregion

        #region Events

        #region Fullscreen_DisplyOne        
        /// <summary>
        /// Toggles the display-one modes menu. Opening first closes the display-two menu and resets
        /// its border brush, because both menus share the timer and TempDisplayId. The menu opens
        /// only when display 0 has more than one stream. The MoveReceiverStream check runs whether
        /// or not the menu opened. SharedWindowItemCollection must contain an element at index 0.
        /// </summary>
        private void CMD_Fullscreen_DisplayOne_Click(object sender, RoutedEventArgs e)
        {
            if (GRD_DisplyOneModes.IsVisible)
            {
                GRD_DisplyOneModes.Visibility = Visibility.Collapsed;
                StopTimer();
            }
            else
            {
                GRD_DisplyTwoModes.Visibility = Visibility.Collapsed;
                BD_DisplyTwo.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#455560"));
                if (MainMenu.GetInstance().DisplayProperties_Obj.StreamsOnEachDisplay[0] > 1)
                {
                    // The window is moved up before the menu is shown, in case it sits near the
                    // bottom of the primary screen.
                    SetToolbarPosition();
                    ShowDisplayOneModes();
                }
                if (MainMenu.GetInstance().SharedWindowItemCollection[0].DisplayId != 0)
                {
                    MainMenu.GetInstance().MoveReceiverStream();
                }
            }
        }
        #endregion

        #region ViewPageFullScreen
        private void CMD_ViewPageDisplayOne_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().ViewPageDisplayOne();
        }
        #endregion
        private void ShowDisplayOneModes()
        {
            // The menu's Mosaic, Fullscreen and Preview buttons act on TempDisplayId. Setting it
            // here makes them target display 0.
            MainMenu.GetInstance().DisplayProperties_Obj.TempDisplayId = 0;
            // StopTimer detaches any earlier handler and closes other menus. StartTimer's modes
            // branch relies on this, since it does not do so itself. The border is highlighted
            // here, and the tick handler restores the default brush when the menu closes.
            StopTimer();
            GRD_DisplyOneModes.Visibility = Visibility.Visible;
            BD_DisplayOne.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#f58025"));
            StartTimer(ref BD_DisplayOne);
        }


        #region Fullscreen_DisplayTwo

        private void CMD_ViewPageDisplayTwo_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().ViewPageDisplayTwo();
        }

        /// <summary>
        /// Mirror of the display-one handler for display 1. It checks StreamsOnEachDisplay[1] and
        /// DisplayId != 1, but still reads SharedWindowItemCollection[0].
        /// </summary>
        private void CMD_Fullscreen_DisplayTwo_Click(object sender, RoutedEventArgs e)
        {
            if (GRD_DisplyTwoModes.IsVisible)
            {
                GRD_DisplyTwoModes.Visibility = Visibility.Collapsed;
                StopTimer();
            }
            else
            {
                GRD_DisplyOneModes.Visibility = Visibility.Collapsed;
                BD_DisplayOne.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#455560"));
                if (MainMenu.GetInstance().DisplayProperties_Obj.StreamsOnEachDisplay[1] > 1)
                {
                    SetToolbarPosition();
                    ShowDisplayTwoModes();
                }
                if (MainMenu.GetInstance().SharedWindowItemCollection[0].DisplayId != 1)
                {
                    MainMenu.GetInstance().MoveReceiverStream();
                }
            }
        }

        /// <summary>
        /// Measures the room from the window's Top to the bottom of the primary screen's working
        /// area only. Example: with a working height of 1040 and Top at 980, 60 remains. If
        /// CalculateHeight(100) is 100, Top becomes 880. The window moves once by that fixed
        /// amount, not to an exact fit.
        /// </summary>
        internal void SetToolbarPosition()
        {
            double DesktopAvailableHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size.Height - FullScreenWindow.GetFullScreenWindowInstance().Top;
            if (DesktopAvailableHeight < MainMenu.GetInstance().CalculateHeight(100.0))
            {
                FullScreenWindow.GetFullScreenWindowInstance().Top = FullScreenWindow.GetFullScreenWindowInstance().Top - MainMenu.GetInstance().CalculateHeight(100.0);
            }
        }

        private void ShowDisplayTwoModes()
        {
            // With TempDisplayId set to 1, the Mosaic, Fullscreen and Preview buttons act on
            // display 1.
            MainMenu.GetInstance().DisplayProperties_Obj.TempDisplayId = 1;
            StopTimer();
            GRD_DisplyTwoModes.Visibility = Visibility.Visible;
            BD_DisplyTwo.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#f58025"));
            StartTimer(ref BD_DisplyTwo);
        }
        #endregion

        #region TimerMethods
        /// <summary>
        /// Picks the menu by the border's Name: only "BD_RxDisplayOneAudio" opens the audio menu,
        /// and any other border opens GRD_MainDisplayModes. The ref parameter is only read. The
        /// lambdas capture the local BD, so brush changes apply to whichever border was passed.
        /// </summary>
        public void StartTimer(ref Border GenericBorder)
        {
            var BD = GenericBorder;
            if (BD.Name == "BD_RxDisplayOneAudio")
            {
                // The audio branch calls StopTimer itself, closing any modes menu and detaching
                // the previous handler before subscribing its own.
                StopTimer();
                GRD_RxAudio.Visibility = Visibility.Visible;
                GRD_RxAudio.Focus();
                TimerTick = (sender, e) =>
                {
                    if (GRD_RxAudio.IsMouseOver)
                    {
                        TimerCount = 0;
                        GRD_RxAudio.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // Worked count: with the mouse away, TimerCount goes 0 to 5 over five
                        // ticks. On the sixth tick, 5 > 4 and the menu closes, about six seconds
                        // after the mouse left or after opening. Any tick with the mouse over the
                        // menu resets the count to 0.
                        if (TimerCount > 4)
                        {
                            // The handler detaches itself before stopping, so the next StartTimer
                            // subscribes to a timer with no leftover handler.
                            timer.Tick -= TimerTick;
                            timer.Stop();
                            TimerCount = 0;
                            GRD_RxAudio.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            TimerCount++;
                        }
                    }
                };
                timer.Tick += TimerTick;
                timer.Start();
            }
            else
            {
                // This branch does not call StopTimer. In this file, its callers
                // ShowDisplayOneModes and ShowDisplayTwoModes call it just before.
                GRD_MainDisplayModes.Visibility = Visibility.Visible;
                GRD_MainDisplayModes.Focus();
                TimerTick = (sender, e) =>
                {
                    if (GRD_MainDisplayModes.IsMouseOver)
                    {
                        TimerCount = 0;
                        GRD_MainDisplayModes.Visibility = Visibility.Visible;
                        // While the mouse stays over the menu, the border's highlight brush is
                        // reapplied on every tick.
                        BD.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#f58025"));
                    }
                    else
                    {
                        if (TimerCount > 4)
                        {
                            timer.Tick -= TimerTick;
                            timer.Stop();
                            TimerCount = 0;
                            GRD_MainDisplayModes.Visibility = Visibility.Collapsed;
                            BD.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#455560"));
                        }
                        else
                        {
                            TimerCount++;
                        }
                    }
                };
                timer.Tick += TimerTick;
                timer.Start();
            }
        }
        /// <summary>
        /// Closes whichever menu is open and resets the timer state. It also works when nothing is
        /// open, because every step is guarded or leaves things unchanged. All four display borders
        /// get the default brush, not just the one that was highlighted.
        /// </summary>
        public void StopTimer()
        {
            // Removing a handler that is not subscribed has no effect on a .NET event, so repeated
            // calls leave Tick as it is.
            if (TimerTick != null)
                timer.Tick -= TimerTick;
            if (timer != null)
                timer.Stop();
            TimerCount = 0;
            if (GRD_MainDisplayModes.IsVisible)
            {
                GRD_MainDisplayModes.Visibility = Visibility.Collapsed;
                BD_DisplayOne.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#455560"));
                BD_DisplyTwo.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#455560"));
                BD_IncomingStreamDisplayOne.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#455560"));
                BD_IncomingStreamDisplayTwo.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#455560"));
            }
            if (GRD_RxAudio.IsVisible)
            {
                GRD_RxAudio.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        /// <summary>
        /// The three mode buttons act on the display stored in TempDisplayId by ShowDisplayOneModes
        /// or ShowDisplayTwoModes, then StopTimer closes the menu.
        /// </summary>
        private void CMD_Mosaic_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetMosaicMode(MainMenu.GetInstance().DisplayProperties_Obj.TempDisplayId);
            StopTimer();
        }

        private void CMD_Fullscreen_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetProjectionMode(MainMenu.GetInstance().DisplayProperties_Obj.TempDisplayId);
            StopTimer();
        }

        private void CMD_ProjectionPreview_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetProjectionPreviewMode(MainMenu.GetInstance().DisplayProperties_Obj.TempDisplayId);
            StopTimer();
        }

        /// <summary>
        /// Any open menu closes before the drag. DragMove throws InvalidOperationException unless
        /// the left button is down, hence the check, and it returns once the button is released.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            StopTimer();
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                FullScreenWindow.GetFullScreenWindowInstance().DragMove();
            }
        }

        /// <summary>
        /// The stream buttons react on PreviewMouseLeftButtonUp rather than Click. Each runs its
        /// MainMenu action, then closes any open menu.
        /// </summary>
        private void CMD_PauseOrPlayStream_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MainMenu.GetInstance().PauseOrPlayStream();
            StopTimer();
        }

        private void CMD_StopStream_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MainMenu.GetInstance().StopStream();
            StopTimer();
        }

        /// <summary>
        /// On the share page, this toggles between the full main window and compact view, where the
        /// main window is hidden and only the FullScreenWindow with this toolbar stays. On the view
        /// page it acts on CMD_ViewPageModes.Tag. Any exception is logged as Fatal and swallowed,
        /// so a failure midway leaves the steps already run in effect.
        /// </summary>
        private void CMD_NormalScreenMode_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainMenu.Log.Info("CMD_NormalScreenMode_PreviewMouseLeftButtonUp Begins...");
                StopTimer();
                if (MainMenu.GetInstance().ToolbarPage == LornedexConstants.Page.Share)
                { 
                    // Leaving compact view: the main window is shown, focused and brought forward
                    // through the native call with its handle. The fullscreen window then leaves
                    // the taskbar, and the flag is cleared before SetCompactViewTemplate runs.
                    if (MainMenu.GetInstance().IsAppInCompactView)
                    {
                        MainMenu.Log.Info("Share page Full view Method Begins...");
                        MainMenu.GetInstance().Show();
                        MainMenu.GetInstance().Focus();
                        MainMenu.GetInstance().Activate();
                        LornedexWrapperAPI.PPCast_ShowForeGround((uint)App.MainMenuWindowHandle);
                        FullScreenWindow.GetFullScreenWindowInstance().GRD_Pleasewait.Visibility = Visibility.Collapsed;
                        FullScreenWindow.GetFullScreenWindowInstance().ShowInTaskbar = false;
                        MainMenu.GetInstance().IsAppInCompactView = false;
                        MainMenu.GetInstance().SetCompactViewTemplate();
                        // If the pointer is still over the button, its template is replaced right
                        // away with the CMD_CompactViewEnter resource from this control's
                        // Resources.
                        if (GRD_NormalScreen.IsMouseOver)
                            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.CMD_NormalScreenMode.Template = (ControlTemplate)(Resources["CMD_CompactViewEnter"]);
                        MainMenu.Log.Info("Share page Full view Method Ends...");
                    }
                    else
                    {
                        MainMenu.Log.Info("Share page Compact view Method Begins...");
                        MainMenu.GetInstance().HideToolbarGrids();
                        // Inside this branch ToolbarPage equals Share, so the Share case runs. It
                        // shows the shared-stream controls and, when the first shared window has a
                        // handle greater than 0, brings that window forward.
                        switch (MainMenu.GetInstance().ToolbarPage)
                        {
                            case LornedexConstants.Page.View:
                                GRD_IncomingStreamControls.Visibility = Visibility.Visible;
                                break;
                            case LornedexConstants.Page.Share:
                                GRD_SharedStreamControls.Visibility = Visibility.Visible;
                                if (MainMenu.GetInstance().SharedWindowItemCollection[0].WindowHandle > 0)
                                {
                                    LornedexWrapperAPI.PPCast_ShowForeGround(MainMenu.GetInstance().SharedWindowItemCollection[0].WindowHandle);
                                }
                                break;
                            case LornedexConstants.Page.WhiteBoard:
                                break;
                            case LornedexConstants.Page.Attendees:
                                break;
                        }
                        // The fullscreen window is shown and put in the taskbar before the main
                        // window is hidden, so the application keeps a visible window and a
                        // taskbar entry.
                        if (!FullScreenWindow.GetFullScreenWindowInstance().IsVisible)
                        { FullScreenWindow.GetFullScreenWindowInstance().Show(); }
                        MainMenu.GetInstance().Hide();
                        FullScreenWindow.GetFullScreenWindowInstance().ShowInTaskbar = true;
                        FullScreenWindow.GetFullScreenWindowInstance().Activate();
                        MainMenu.GetInstance().IsAppInCompactView = true;
                        MainMenu.GetInstance().SetFullViewModeTemplate();
                        MainMenu.Log.Info("Share page Compact view Method Ends...");
                    }
                }
                else if (MainMenu.GetInstance().ToolbarPage == LornedexConstants.Page.View)
                {
                    // Tag decides the action, and only the two named tags do anything. The XAML
                    // starts it as CMD_ViewPageFullScreen.
                    if (CMD_ViewPageModes.Tag.Equals("CMD_ViewPageFullScreen"))
                    {
                        MainMenu.GetInstance().SetViewPageUIElementsVisibilityStatus(Visibility.Collapsed);
                        MainMenu.GetInstance().HideFullScreenElements_ViewPage();
                        MainMenu.GetInstance().SetViewPageToolbarAnimationMain();
                        // The state is captured before MaximizeApp_ViewPageFullScreen changes the
                        // main window. A null Tag would make Equals throw, which the catch below
                        // logs.
                        TempWindowState = MainMenu.GetInstance().WindowState;
                        MainMenu.GetInstance().MaximizeApp_ViewPageFullScreen();
                    }
                    else if (CMD_ViewPageModes.Tag.Equals("CMD_ViewPageNormalScreen"))
                    {
                        MainMenu.GetInstance().SetViewPageNormalView();
                    }
                }
                MainMenu.Log.Info("CMD_NormalScreenMode_PreviewMouseLeftButtonUp Ends...");
            }
            catch (Exception ex)
            {
                MainMenu.Log.Fatal("CMD_NormalScreenMode_PreviewMouseLeftButtonUp Exception:" + ex.Message.ToString());
            }
        }

        private void CMD_SpotLight_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MainMenu.GetInstance().SetSpotLight();
            StopTimer();
        }

        /// <summary>
        /// Setting both differences to -1 marks the window as not yet measured until a
        /// PreviewMouseMove drag completes.
        /// </summary>
        private void GRD_NetworkStatus_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DiffLeft = -1;
            DiffTop = -1;
        }

        /// <summary>
        /// DragMove blocks until the button is released, so the before and after positions cover
        /// the whole drag. Open menus are closed first.
        /// </summary>
        private void GRD_NetworkStatus_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                StopTimer();
                var temp_Left = FullScreenWindow.GetFullScreenWindowInstance().Left;
                var temp_Top = FullScreenWindow.GetFullScreenWindowInstance().Top;
                FullScreenWindow.GetFullScreenWindowInstance().DragMove();
                var moved_Left = FullScreenWindow.GetFullScreenWindowInstance().Left;
                var moved_Top = FullScreenWindow.GetFullScreenWindowInstance().Top;
                DiffLeft = temp_Left - moved_Left;
                DiffTop = temp_Top - moved_Top;
                // If neither axis moved, the press counts as a click and toggles the stream
                // controls. A drag along one axis only is a drag.
                if (DiffTop == 0 && DiffLeft == 0)
                    HideOrShowStreamControls();
            }
        }
        /// <summary>
        /// Switches between Visible and Collapsed. A Hidden grid counts as not Visible and becomes
        /// Visible.
        /// </summary>
        private void HideOrShowStreamControls()
        {
            if (GRD_StreamControls.Visibility == Visibility.Visible)
            {
                GRD_StreamControls.Visibility = Visibility.Collapsed;
            }
            else
            {
                GRD_StreamControls.Visibility = Visibility.Visible;
            }
        }

        #region Audio Streaming
        private void CMD_ControlDisplyTwoRxAudio_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// With more than one receiver display, the press opens the audio menu through StartTimer
        /// with BD_RxDisplayOneAudio instead of muting, and is ignored while that menu is open.
        /// With one display, it toggles display-one audio directly.
        /// </summary>
        private void CMD_ControlDisplayOneRxAudio_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MainMenu.GetInstance().DisplayProperties_Obj.ReceiverDisplayCount > 1)
            {
                if (!GRD_RxAudio.IsVisible)
                    StartTimer(ref BD_RxDisplayOneAudio);
            }
            else
            {
                MainMenu.GetInstance().MuteUnmuteRxDisplayOneAudio();
            }
        }

        /// <summary>
        /// The audio menu entries toggle a display's audio, then StopTimer closes the audio menu.
        /// </summary>
        private void CMD_DisplayOneRxAudio_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().MuteUnmuteRxDisplayOneAudio();
            StopTimer();
        }

        private void CMD_DisplayTwoRxAudio_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().MuteUnmuteRxDisplayTwoAudio();
            StopTimer();
        }
        #endregion

        #region MouseEnter_Leave

        #region MouseEnter_Leave
        /// <summary>
        /// Hover effects are handed to MainMenu with the same sender and event args.
        /// </summary>
        private void GenericMouseEnterImageProcesser(object sender, MouseEventArgs e)
        {
            MainMenu.GetInstance().GenericMouseEnterProcesser(sender, e);
        }

        private void GenericMouseLeaveImageProcesser(object sender, MouseEventArgs e)
        {
            MainMenu.GetInstance().GenericMouseLeaveProcesser(sender, e);
        }

        #endregion MouseEnter_Leave
        #endregion
        #region White_Bord
        private void CMD_StartWhiteboard_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #region Connect_IP
        /// <summary>
        /// Hides the connect grid if it is shown, then relabels CMD_StartWhiteboard as "Stop" with
        /// Tag "CMD_Stop".
        /// </summary>
        private void CMD_Connect_Click(object sender, RoutedEventArgs e)
        {
            if (GRD_Connect.IsVisible)
                GRD_Connect.Visibility = Visibility.Collapsed;
            CMD_StartWhiteboard.Content = "Stop";
            CMD_StartWhiteboard.Tag = "CMD_Stop";
        }

        /// <summary>
        /// Checking hides the manual IP box and clears its text, so unchecking later shows an empty
        /// box.
        /// </summary>
        private void CB_ReceiverIP_Checked(object sender, RoutedEventArgs e)
        {
            TXT_ManualIP.Visibility = Visibility.Collapsed;
            TXT_ManualIP.Text = null;
        }

        private void CB_ReceiverIP_Unchecked(object sender, RoutedEventArgs e)
        {
            TXT_ManualIP.Visibility = Visibility.Visible;
        }
        #endregion
        #endregion
        #region KeyDown
        /// <summary>
        /// Only Escape is acted on. e.Handled is never set, so the key still routes on to other
        /// handlers.
        /// </summary>
        private void FullscreenToolbar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                MainMenu.GetInstance().ResetViewPageMode();
            }
        }
        #endregion KeyDown
    }
}
