/*
 * Main window of the sharing client: the constructor sizes the layout, configures logging from
 * XML, logs build and system details, loads network interfaces, and sets up timers. It then wraps
 * four notifier methods in wrapper-library callback delegates before calling
 * CoreSenderWrapperInfo, and makes the window its own binding source. The fields hold layout
 * sizes, view state, open dialogs, timers and the observable lists shown in the UI. Lock objects
 * sit beside several of these lists and counters, because callbacks and timers can reach them from
 * outside the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CShare.Model;

namespace CShare
{
    public partial class MainMenu : Window, INotifyPropertyChanged
    {
        private const int TimeOutLimit = 20;

        /// <summary>
        /// Holding each callback delegate in a field keeps it reachable for as long as the window
        /// lives, not just until the constructor returns.
        /// </summary>
        private LornedexWrapperAPI.CallBackNotifier _Notifier;
        private LornedexWrapperAPI.CallBackStreamNotifier _StreamNotifier;
        private LornedexWrapperAPI.CallBackDisplayNotifier _DisplayNotifier;
        private LornedexWrapperAPI.CallBackCustomDataChannelNotifier _CustomDataChannelNotifier;

        /// <summary>
        /// Layout sizes and margins for the receiver list, My Apps panel, incoming-stream view and
        /// pin popup, kept as fields so they can be set once and reused when items are built.
        /// </summary>
        private double RxListWrapPanelWidth;
        private double RxListWrapPanelHeight;
        private double RxListImageWidth;
        private double RxListImageHeight;
        private double RxListStatusIconWidthAndHeight;
        private double RxListUpdateInfoWidthAndHeight;
        private double RxListNameFontsize;
        private double RxListIpAddressFontSize;
        private double RxListCircleWidthAndHeight;
        private double RxNameFirstCharFontSize;
        private double RxNameFirstCharFontSizeLeavePopup;
        private double RxParticipantNameFontSizeLeavePopup;
        private double MyAppsWindowTitleFontsize;
        private double MyAppsIMGThumbnailHeight;
        private double MyAppsIMGThumbnailWidth;
        private double MyAppsWrapPanelHeight;
        private double MyAppsWrapPanelWidth;
        private double IncomingStreamProfilePicWidth;
        private double IncomingStreamWindowTitleFontSize;
        private double IncomingstreamProfileHeight;
        private double IncomingStreamThumbnailWidth;
        private double IncomingStreamThumbnailHeight;
        private double IncomingStreamDisplayThumbnailWidth;
        private double IncomingStreamDisplayThumbnailHeight;
        private Thickness RxListWrapPanelMargin;
        private Thickness RxListGridMargin;
        private Thickness RxListLineMargin;
        private Thickness RxListUpdateInfoMargin;
        private Thickness RxListCircleThickness;
        private Thickness MyAppsWrapPanelMargin;
        private Thickness IncomingstreamMargin;
        private Thickness IncomingStreamWindowTitleMargin;
        private CornerRadius RxListCircleRadius;
        private double RxPinPopup_Lbl_Pin_Normal_FontSize;
        private double RxPinPopup_Lbl_Pin_Minimized_FontSize;
        private double RxPinPopup_txt_Pin_FontSize;
        private double ParticipantListCircleWidthAndHeight;
        private CornerRadius ParticipantListCircleRadius;
        private Thickness ParticipantListCircleThickness;
        private double dActualFrameRate;
        private double NetworkStrength;

        /// <summary>
        /// View and connection state flags; all start false, since no initializer is given.
        /// </summary>
        private bool IncomingStreamOperationInprogress;
        public bool isHost;
        public bool StreamMoved;
        private bool ToShowStatistics;
        private bool LogoutFlag;
        public bool Deinit;
        public bool LaunchUpdates;
        private bool IsDisconnectionInProcess;
        public bool IsAppInCompactView;

        public int FullStreamId;
        public int SharedMediaFileId;
        public int SharedContentFileId;

        private byte[] Byte_array;
        public RxConnectionRequest[] Array_RxConnectionRequest;
        private RxConnectionRequest[] AutomatedRxConnectionRequestObj;

        private AboutLornedex AboutLornedexObj;
        private PromptDialogWindow PromptDialogWindow_Obj;
        private UserInfoWindow UserInfoWindow_Obj;
        private StatisticsWindow StatisticsWindow_Obj;
        public NetworkConfigurationManager _NetworkConfigurationManagerObj;
        public DisplayProperties DisplayProperties_Obj;
        private StreamAutoPlayProcessor StreamAutoPlayProcessorObj;
        internal IncomingPlayingSenderInfo IncomingPlayingSenderInfoObj;
        internal GenericErrorMessageWindow GenericErrorMessageWindowObj;
        private Thread NetworkEventThread;
        private WindowItem ShareWindowItem;
        public ParticipantItem LastItemSelectedParticipantList;
        public ParticipantItem LastItemSelectedLeavePopup;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the dispatcher, so
        /// its handler runs alongside UI work.
        /// </summary>
        private System.Timers.Timer TM_AutomatedRxQuery;
        // 1 while a pass of AutomatedReceiverStatusQuery runs, so a tick never starts a second one.
        private int AutomatedRxQueryRunning;
        /// <summary>
        /// A DispatcherTimer ticks on the UI thread, so its tick handler may touch controls
        /// directly.
        /// </summary>
        private DispatcherTimer Timer_RefreshApps;

        private double ScreenHeight;
        private double ScreenLeft;
        internal double ScreenWidth;
        internal double TotalScreenHeight;
        public double ScreenTop;
        private double QuickMenu_Icon_GRD_Width_Half;
        internal LornedexConstants.Page ToolbarPage;
        internal double ToolbarWidth;
        private Button IdentifySharePageSelectedItemButton;
        private string MediaFilePath;
        /// <summary>
        /// Kept as a byte rather than a bool.
        /// </summary>
        internal byte IsStreamControlPermissionEnabled;
        private uint SharedContentWindowHandle;
        internal DispatcherTimer Timer_AnimateFullViewWindow;
        internal EventHandler TimerTick_AnimateFullViewWindow;
        private uint StreamingAreaWidth;
        private uint StreamingAreaHeight;
        private IntPtr StreamingAreaHandle;
        private bool IsPartyDestroying;

        public event PropertyChangedEventHandler PropertyChanged;

        private Thickness grd_SenderAudioMargin;
        private double img_SenderAudioBorderWidth;
        private double img_SenderAudioBorderHeight;
        private double cmd_SenderAudioIconWidth;
        private double cmd_SenderAudioIconHeight;
        private double genericIconWidth;
        private double genericIconHeight;
        private Visibility audioStreamVisibility;
        private CornerRadius borderCornerRadius;
        private Visibility spanelHostControlsVisibility;
        private Visibility viewPageProfileDetailsVisibility;
        private Thickness streamingControlAreaMargin;
        private Button RxIdentifyButton;
        private LornedexConstants.PopDialog DialogState;
        private bool IsLookingForConnection;

        /// <summary>
        /// Download state: the WebClient does the transfer, and the flags and counter record
        /// time-out, completion and cancellation for it.
        /// </summary>
        private System.Net.WebClient client;
        private DispatcherTimer _timer;
        private bool _IsTimedOut;
        private int _TimeOutCounter;
        private bool _IsDownloadCompleted;
        private bool _IsDownloadCancelled;
        private bool IsConnectViaIpPopupPerforming;
        private bool IsPinPopupPerforming;
        private bool IsSoftwareUpdatePerforming;
        private bool IsErrorPopupPerforming;
        private ResolvedPeerSoftwareUpdate _ResolvedPeerSoftwareUpdateObj;
        private NativeAnnotationSDK.CallBackAnnotationNotifier _AnnotationNotifier;
        private bool IsWhiteBoardAvailable;

        /// <summary>
        /// Returns the static Instance member as it stands; this method neither creates nor assigns
        /// it.
        /// </summary>
        public static MainMenu GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// Both stream ids start at -1, a value set before any stream id is assigned.
        /// </summary>
        private int IncomingPlayingStreamId = -1;
        private int IncomingToPlayStreamId = -1;
        private bool MyAppsLoaded = true;
        private LornedexHeader.PerformLogout LogoutAction = LornedexHeader.PerformLogout.LOGOUT_NOT_CONFIGURED;
        private CShare.Model.WhiteBoard.Annotation Annotation_Obj = new CShare.Model.WhiteBoard.Annotation();
        /// <summary>
        /// Separate lock objects for the participant and receiver lists, so work on one list does
        /// not block work on the other.
        /// </summary>
        private object ParticipantListLock = new object();
        private object ReceiverListLock = new object();
        /// <summary>
        /// ObservableCollection raises change notifications, so controls bound to these lists
        /// update when items are added or removed.
        /// </summary>
        private ObservableCollection<ReceiverItem> _ReceiverItems = new ObservableCollection<ReceiverItem>();
        private ObservableCollection<IncomingStreamItem> _IncomeStreamItems = new ObservableCollection<IncomingStreamItem>();
        private ObservableCollection<WindowItem> WindowItemCollections = new ObservableCollection<WindowItem>();
        private ObservableCollection<ParticipantItem> RelinguishSender = new ObservableCollection<ParticipantItem>();
        public ObservableCollection<SharedItem> SharedWindowItemCollection = new ObservableCollection<SharedItem>();

        /// <summary>
        /// Shared icons, each loaded once per window from a relative pack path and reused for every
        /// item that shows it.
        /// </summary>
        private BitmapImage ImgNoPreview = new BitmapImage(new Uri("Images/no_preview.png", UriKind.Relative));
        private BitmapImage IconBorder = new BitmapImage(new Uri("Images/app_border.png", UriKind.Relative));
        private BitmapImage BeforeSharingStream_Border = new BitmapImage(new Uri("Images/border_toggle.png", UriKind.Relative));
        private BitmapImage ReceiverImage = new BitmapImage(new Uri("Images/receiver_icon_default.png", UriKind.Relative));
        private BitmapImage ReceiverIP = new BitmapImage(new Uri("Images/icons_add_receiver.png", UriKind.Relative));
        private BitmapImage PauseSharedImage = new BitmapImage(new Uri("ImageAssets/pause.png", UriKind.Relative));
        private BitmapImage ResumeSharedImage = new BitmapImage(new Uri("Images/38px_play.png", UriKind.Relative));
        private BitmapImage DesktopImage = new BitmapImage(new Uri("Images/app_desktopicon.png", UriKind.Relative));
        private BitmapImage UpdateMandatory = new BitmapImage(new Uri("Images/update_err.png", UriKind.Relative));
        private BitmapImage UpdatePossible = new BitmapImage(new Uri("Images/update_1.png", UriKind.Relative));

        /// <summary>
        /// These flags start true, unlike the other bools in the class, which default to false.
        /// </summary>
        private bool IsWindowRestoringFirstTime = true;
        internal LornedexConstants.SelectedMediaFileType MediaFileType = LornedexConstants.SelectedMediaFileType.None;
        private int AirPlayStreamId = -1;
        private bool AssigningAppBoundaries = true;
        private bool IsSharedStreamSpotlighted = true;
        private bool IsIncomingStreamSpotlighted = true;
        /// <summary>
        /// Starts at the same not-configured value as LogoutAction above.
        /// </summary>
        private LornedexHeader.PerformLogout _LogoutAction = LornedexHeader.PerformLogout.LOGOUT_NOT_CONFIGURED;
        private Storyboard storyboard_Obj = new Storyboard();
        public Dictionary<string, LornedexHeader.ePP_CShare_Permission> Dic_Permission = new Dictionary<string, LornedexHeader.ePP_CShare_Permission>();
        /// <summary>
        /// Guards the time-out counter and download file, which can be reached from timer and
        /// download callbacks.
        /// </summary>
        private object LockTimerCounter = new object();
        private object LockDownloadFile = new object();
        public ObservableCollection<ParticipantItem> ParticipantCollection = new ObservableCollection<ParticipantItem>();
        private string IpAddressToDelete = string.Empty;
        private ObservableCollection<AnnotationThumbnail> OC_AnnotationThumbnail = new ObservableCollection<AnnotationThumbnail>();
        private object AnnotationThumbnailListLock = new object();

        /// <summary>
        /// The order of steps matters. InitializeComponent must run first so that named XAML
        /// elements such as GRD_Streams exist before anything touches them. Sizes are then set
        /// before the data context and item sources are assigned, and callbacks are wired before
        /// the Loaded handler is attached.
        /// </summary>
        public MainMenu()
        {
            // This line is written before log4net is configured below.
            Log.Info("Constructor Begins...");
            InitializeComponent();
            SetWindowBoundaryProperties();
            SetTitleBarIconsWidthAndHeight();
            QuickMenuMeasurements();
            SetMeasurements();

            // The application's base directory is stored in a shared constant before the XML
            // parser is created.
            LornedexConstants.BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            CShare.Utils.UtilXMLParser xmlParser = new CShare.Utils.UtilXMLParser();
            // log4net reads its setup from the application configuration, then TurnOnOffLogging
            // applies the debug setting read from XML.
            log4net.Config.XmlConfigurator.Configure();
            TurnOnOffLogging(xmlParser.DebugConfigFromXML());
            // The two entries logged below are the build date (index 0) and a second build string
            // (index 1); an array shorter than two entries would throw IndexOutOfRangeException
            // here.
            string[] buildInformation = xmlParser.GetBuildInformationFromXML();
            SystemInfo systemInfo = new SystemInfo();

            Log.Info("============================COLLABORATE SHARE==============================\n");
            Log.Info("Collaborate Share App Build Date " + buildInformation[0]);
            Log.Info("Collaborate Share App " + buildInformation[1]);
            Log.Info(systemInfo.CurrentCulture);
            Log.Info(systemInfo.OS_Version);
            Log.Info(systemInfo.ProcessorName + "\n");
            Log.Info("=============================================================================");

            // The field briefly holds a fresh manager, then is replaced by whatever
            // PopulateAvailableNetworkIfaces returns.
            _NetworkConfigurationManagerObj = new NetworkConfigurationManager();
            _NetworkConfigurationManagerObj = PopulateAvailableNetworkIfaces();
            DisplayProperties_Obj = new DisplayProperties();

            // One-second interval; no Tick handler is attached here.
            Timer_AnimateFullViewWindow = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(1) };
            // Every three seconds Timer_RefreshApps_Tick runs on the UI thread once the timer is
            // started; constructing a DispatcherTimer does not start it.
            Timer_RefreshApps = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(3) };
            Timer_RefreshApps.Tick += Timer_RefreshApps_Tick;

            // Each notifier method is wrapped in the delegate type the wrapper library expects,
            // and the wrapping happens before CoreSenderWrapperInfo is called.
            _Notifier = new LornedexWrapperAPI.CallBackNotifier(AppNotifier);
            _StreamNotifier = new LornedexWrapperAPI.CallBackStreamNotifier(StreamNotifier);
            _DisplayNotifier = new LornedexWrapperAPI.CallBackDisplayNotifier(DisplayNotifier);
            _CustomDataChannelNotifier = new LornedexWrapperAPI.CallBackCustomDataChannelNotifier(CustomDataNotifier);
            CoreSenderWrapperInfo();

            // Bindings in the XAML resolve against this window's own fields and properties; the
            // PropertyChanged event lets them refresh when values change.
            this.DataContext = this;
            GRD_Streams.Visibility = Visibility.Visible;
            // MainMenu_Loaded runs later, once the window has been laid out and shown, not during
            // this constructor.
            this.Loaded += MainMenu_Loaded;
            // Item sources are bound after the data context is set and the collections above are
            // created.
            InitializeCollectionsItemSources();
            Log.Info("Constructor Ends...");
        }
    }
}
