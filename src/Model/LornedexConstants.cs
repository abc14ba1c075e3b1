using System;

namespace CShare.Model
{
    /// <summary>
    /// Contains the Constant Values used by Lornedex.
    /// </summary>
    public class LornedexConstants
    {

        #region Constant variable

            /// <summary>
            /// Not const, so it can be assigned at run time; it starts as an empty string.
            /// </summary>
            public static string BaseDirectory = String.Empty;
            public const short RX_LIST_DISPLAY_TIME_OUT = 3;
            // Network 
            public const int NOT_CONFIGURED = 404;
            public const int MAXIMUM_INTERFACE_LIMIT = 2;
            // Windows App Size Constants
            public const double MIN_APP_WIDTH_PERCENTAGE = 0.6;
            /// <summary>
            /// These are fractions, not percents: 0.6 of a 1920-pixel width gives a minimum of
            /// 1152.
            /// </summary>
            public const double MIN_APP_HEIGHT_PERCENTAGE = 0.6;
            //time out periods
            public const double AUTOMATED_RX_STATUS_QUERY_INTERVAL = 60000;
            //Customer Connection via
            public const int CONNECTION_REQUEST = 0;
            public const int PEER_RESOLVE_REQUEST = 1;
            //Maximum Receiver frame rate
            public const double MAX_TARGET_FRAMERATE = 30;
            //preffered base height for windows
            public const double BASE_HEIGHT = 1153;
            public const double BASE_WIDTH = 1920;
            //Share Initial mode configuration
            public const Boolean EnableAudio = true;
            //Incoming stream playback
            public const Boolean ENABLE_AUTOPLAY_INCOMINGSTREAM = true;
            //Pp Cast player Opacity
            public const double RX_SELECTED_ITEM_OPACITY = 0.000;
            //Unselected Rx opacity
            public const double RX_UNSELECTEDITEM_OPACITY = 0.400;
            //Rx/Share search box max character suppoted at a time
            public const int RX_LIST_SEARCH_MAX_CHARACTERS = 16;
            // ClearSipPPCast default
            public const int EXP_PP_PPCAST_FLIP_MAX_SENDERS = 25;
            //Win32 window message
            public const int WM_SYSCOMMAND = 0x0112;
            /// <summary>
            /// Standard Win32 menu flags. MF_STRING is zero, so OR-ing it into other flags changes
            /// nothing.
            /// </summary>
            public const int MF_SEPARATOR = 0x800;
            public const int MF_BYPOSITION = 0x400;
            public const int MF_STRING = 0x0;
            /// <summary>
            /// Custom system-menu item ids. Keep them distinct from each other and below the SC_
            /// command range (0xF000 and up), so a WM_SYSCOMMAND handler can tell them apart.
            /// </summary>
            public const int ABOUT_MENU_ID = 1000;
            public const int SETTINGS_MENU_ID = 1001; 
            //Share stream frame rate (30 fps is full network strength)
            public const int BROADCAST_DEFAULT_FRAMERATE = 30;
            //Engine call result for success
            public const int LORNEDEX_JSON_SUCCESS = 0;
            //Generic numeric values
            public const int STR_ZERO = 0;
            public const int STR_TEN = 10;
            public const int STR_NEGATIVE_ONE = -1;
            public const int NEW_BTNSEARCH_ZERO = 0;
            public const int VALUE_ZERO = 0;
            public const int VALUE_ONE = 1;
            public const int VALUE_TRUE = 1;
            //MyApps page
            public const double MYAPPS_THUMBNAILWIDTH = 195;
            public const double MYAPPS_OPACITY = 1.0;
            //Share page shared item
            public const double SHAREPAGE_SHARED_ITEM_LBLNOTHING_SHARED_FONTSIZE = 27;
            public const double SHAREPAGE_SHARED_ITEM_MARGIN_THICKNESS = 5;
            public const double SHAREPAGE_SHARED_ITEM_BORDER_THICKNESS = 3;
            public const double SHAREPAGE_SHARED_ITEM_BORDER_CORNERRADIUS = 12;
            public const string SharedStreamBorderColor = "#f58025";
            //Spotlight button opacity
            public const double Spotlight_Enabled_Opacity = 1.0;
            public const double Spotlight_Disabled_Opacity = 0.4;
            //Quick menu icon opacity when selected
            public const double HomePage_SharePlus_Clickedopacity = 0.1;
            //Fullscreen toolbar offset from the top of the screen
            public const double WINDOW_SCREEN_TOP = 5;

            #region ENUMS
            /// <summary>
            /// Values are explicit, so they stay fixed if members are reordered.
            /// </summary>
            public enum SelectedMediaFileType
            {
                Image = 0,
                Video = 1,
                Audio = 2,
                ContentFile = 3,
                None = 4
            };

            public enum PopDialog
            {
                None = 0,
                CreateParty = 1,
                PinEntry = 2,
                IpEntry = 3,
                HostAuthEntry = 4,
                CancelCreateParty = 5
            }

            #region Page
            /// <summary>
            /// This enum and the two below use implicit values counted from 0. Inserting a member
            /// shifts the number of every member after it. Default and STREAMING are other names
            /// of View: the streaming page, which ToolbarPage holds before any other is chosen.
            /// </summary>
            public enum Page
            {
                View = 0,
                Share,
                WhiteBoard,
                Attendees,
                None,
                Default = View,
                STREAMING = View,
            };
            #endregion
            #region StreamStatus
            public enum StreamStatusEnum
            {
                NotPlaying = 0,
                Playing,
                Paused,
                Stopped,
            }
            #endregion
            #region StreamType
            public enum StreamType
            {
                IncomingStream = 0,
                AppStream,
                FullStream,
                MediaFile
            }
            #endregion
            #region DisplaysArrayIndex
            /// <summary>
            /// Index of a receiver display in the per-display arrays and the engine's display id.
            /// </summary>
            public enum DisplaysArrayIndex
            {
                DisplayOne = 0,
                DisplayTwo = 1
            }
            #endregion
            #region AudioOnOffStatus
            /// <summary>
            /// Compared by name with the Tag strings of the receiver audio buttons.
            /// </summary>
            public enum AudioOnOffStatus
            {
                UnMuteRxAudio,
                UnMuteDisplayOneRxAudio,
                UnMuteDisplayTwoRxAudio
            }
            #endregion
            #region StreamOnOffStatus
            /// <summary>
            /// Compared by name with the Tag string of the shared stream audio button.
            /// </summary>
            public enum StreamOnOffStatus
            {
                UnMuteAudio
            }
            #endregion
            #endregion

            #region SetPreviewCapture
            /// <summary>
            /// Preview capture modes passed to PPCast_SetPreviewCapture, which the code also calls
            /// with the plain numbers 0 (off) and 1, so these are int constants, not an enum.
            /// </summary>
            public static class SetPreviewCapture
            {
                public const int OnlySharedStream = 1;
                public const int AllApplications = 2;
            }
            #endregion

        #endregion
    }

    /// <summary>
    /// Receiver display ids as the engine sends them (nDisplayId 0 is the first display).
    /// </summary>
    public enum DisplayType
    {
        DisplayOne = 0,
        DisplayTwo = 1
    }
}
