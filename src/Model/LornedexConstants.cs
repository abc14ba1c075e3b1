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
            public const double AUTOMATED_RX_STATUS_QUERY_INTERVEL = 60000;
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
            public const int RX_LIST_SEARCH_MAX_CHARCTERS = 16;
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
            /// shifts the number of every member after it.
            /// </summary>
            public enum Page
            {
                View = 0,
                Share,
                WhiteBoard,
                Attendees,
                None,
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
                AppSteam,
                FullStream,
                MediaFile
            }
            #endregion
            #endregion

        #endregion
    }
}
