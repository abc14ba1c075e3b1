/*
 * Defines the fixed numbers and record shapes that the program passes between its UI and its
 * casting layer; it has no methods or state of its own. LornedexHeader groups the enums: plain
 * choice sets for dialogs, logout, updates, receivers and popups, and protocol codes for errors,
 * notifications, session and stream status. Many of these codes are powers of two that can be
 * combined. LornedexStructure groups the records: most are a struct with IntPtr fields, paired
 * with a C_ class that holds strings or images in place of those fields. Every explicit number is
 * part of a contract, so renumbering a member changes what stored or received values mean.
 */
using System;
using System.Windows.Media.Imaging;

namespace CShare
{
    /// <summary>
    /// Only a container: it holds nested enum types and no fields or methods, so each enum is named
    /// as LornedexHeader plus the enum name.
    /// </summary>
    public class LornedexHeader
    {
        /// <summary>
        /// The values equal the Win32 flags of the same names. The uint base is needed because
        /// ES_CONTINUOUS, 0x80000000, is above int.MaxValue. With [Flags] the members combine:
        /// ES_CONTINUOUS | ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED is 0x80000003, and ToString
        /// prints the member names rather than the number.
        /// </summary>
        [Flags]
        public enum EXECUTION_STATE : uint
        {
            ES_AWAYMODE_REQUIRED = 0x00000040,
            /// <summary>
            /// Under the Win32 rule, a state set together with ES_CONTINUOUS stays in force until
            /// the next call that passes ES_CONTINUOUS; a call without it only resets the idle
            /// timers once.
            /// </summary>
            ES_CONTINUOUS = 0x80000000,
            ES_DISPLAY_REQUIRED = 0x00000002,
            ES_SYSTEM_REQUIRED = 0x00000001
        }

        /// <summary>
        /// Button sets and results are numbered separately and do not line up: OKCANCEL is 1 and
        /// CANCEL is also 1, so casting one enum to the other by number gives an unrelated member.
        /// </summary>
        public enum CustomMessageBoxButton
        {
            OK = 0,
            OKCANCEL = 1,
            YESNO = 2,
            YESNOCANCEL = 3
        }
        public enum CustomMessageBoxResult
        {
            OK = 0,
            CANCEL = 1,
            YES = 2,
            NO = 3,
            /// <summary>
            /// NOT_CONFIGURED is 4, not 0, so default(CustomMessageBoxResult) is OK; a result field
            /// left unset reads as OK rather than as not configured.
            /// </summary>
            NOT_CONFIGURED = 4
        }
        /// <summary>
        /// Members take implicit numbers from 0 in written order, so LOGOUT_AND_STAY is 0 and also
        /// the default value, while LOGOUT_NOT_CONFIGURED is 4. Inserting a member renumbers every
        /// member after it.
        /// </summary>
        public enum PerformLogout
        {
            LOGOUT_AND_STAY,
            LOGOUT_AND_DISCONNECT,
            LOGOUT_DESTROY_PARTY,
            LOGOUT_NON_HOST,
            LOGOUT_NOT_CONFIGURED
        }
        /// <summary>
        /// NOT_CONFIGURED comes first here and so is 0, the value of an unset field, unlike in
        /// PerformLogout where 0 is a real choice.
        /// </summary>
        public enum PerformUpdateOperation
        {
            NOT_CONFIGURED,
            SKIP_NOW,
            UPDATE_NOW
        }
        /// <summary>
        /// NOT_CONFIGURED is 0 and the default; the others follow as 1 to 4 in written order, so
        /// adding a kind anywhere but the end shifts the numbers of those after it.
        /// </summary>
        public enum ReceiverType
        {
            NOT_CONFIGURED,
            STATIC,
            LIVE,
            CONNECT_VIA_IP,
            AUTOMATED_STATUS_QUERY
        }
        /// <summary>
        /// Passed as the IsResolvePeer byte of PPCast_ConnectByIP by the automated status query:
        /// CONN_DIRECT is 1 (LornedexConstants.PEER_RESOLVE_REQUEST), a peer resolve that asks the
        /// receiver directly for its status and connects to nothing; 0
        /// (LornedexConstants.CONNECTION_REQUEST) would connect.
        /// </summary>
        public enum eCONNECTION_TYPE
        {
            CONN_DIRECT = 1
        }
        /// <summary>
        /// None is 0, so an unset popup field means no popup; the rest are numbered 1 to 7 in
        /// written order, with Dummy as 7.
        /// </summary>
        public enum eRxPopup
        {
            None,
            Pin,
            ConnectViaIp,
            Error,
            LeaveMeeting,
            EndMeeting,
            SoftwareUpdate,
            Dummy
        }

        /// <summary>
        /// Each member is one bit from 0x0001 to 0x0080, so a set of permissions fits in one value:
        /// StreamControl | Annotate | SaveWhiteBoard is 0x000B, and (value &amp;
        /// kPP_CShare_Permission_Annotate) != 0 tests for one of them. The enum lacks [Flags], so
        /// ToString on that combined value prints the number 11.
        /// </summary>
        public enum ePP_CShare_Permission
        {
            kPP_CShare_Permission_StreamControl = 0x0001,
            kPP_CShare_Permission_Annotate = 0x0002,
            kPP_CShare_Permission_ViewLayout = 0x0004,
            kPP_CShare_Permission_SaveWhiteBoard = 0x0008,
            kPP_CShare_Permission_SessionPermission = 0x0010,
            kPP_CShare_Permission_AllSenderPermissions = 0X0020,
            kPP_CShare_Permission_KnowMyPermission = 0x0040,
            kPP_CShare_Permission_AdditionalStreamControl = 0x0080
        }
        /// <summary>
        /// This scale starts at NotConfigured = 0 and sits one above ePP_PPCast_VersionUpdate for
        /// the three names they share: NotRequired is 1 here and 0 there, Possible is 2 and 1,
        /// Required is 3 and 2. Converting between the two by number gives the wrong member; a raw
        /// 2 means Possible here but Required there.
        /// </summary>
        public enum ePP_PPCast_ConsolidatedVersionUpdate
        {
            /// <summary>
            /// Zero is the not-configured state, so default(ePP_PPCast_ConsolidatedVersionUpdate)
            /// reads as not configured, not as no upgrade needed.
            /// </summary>
            kPP_PPCast_VersionUpdate_NotConfigured = 0,

            // no upgrade required
            kPP_PPCast_VersionUpdate_NotRequired = 1,

            // prompt user to confirm upgrade
            kPP_PPCast_VersionUpdate_Possible = 2,

            // no option to choose, user should upgrade
            kPP_PPCast_VersionUpdate_Required = 3,

            // reset connection
            kPP_PPCast_VersionUpdate_InvalidVersionSender = 4,

            // reset connection
            kPP_PPCast_VersionUpdate_InvalidVersionReceiver = 5
        }
        /// <summary>
        /// Tested against CustomDataTransmitterToUI.nAdditionalFeature, which carries the bits of
        /// ePP_PPCast_CustomDataChannel_AdditionalFeature, so BroadcastUserPermission is the
        /// Broadcast bit 0x0004 there.
        /// </summary>
        public enum ePP_CShare_AdditionalFeatures
        {
            kPP_CShare_AdditionalFeatures_BroadcastUserPermission = 0x0004
        }
        public enum ePP_PPCast_CustomDataChannelMessageType
        {
            /// <summary>
            /// ACK_Error is 0 and has no bit set, so a test of the form (type &amp; member) != 0
            /// never detects it; it can only be recognised by comparing the value with 0.
            /// </summary>
            kPP_PPCast_CustomDataChannelMessageType_ACK_Error = 0,
            kPP_PPCast_CustomDataChannelMessageType_ACK_Success = 1,
            kPP_PPCast_CustomDataChannelMessageType_OriginalMessage = 2,

            // CustomDataNotifier tests these as bits: an acknowledged message is ACK_Success, an
            // arrived message to process is OriginalMessage.
            eMessageTransmit = kPP_PPCast_CustomDataChannelMessageType_OriginalMessage,
            eMessageAcknowledge = kPP_PPCast_CustomDataChannelMessageType_ACK_Success
        }

        /// <summary>
        /// Distinct bits that can be combined: Feedback | Broadcast is 0x0005, and all three
        /// together are 0x0007.
        /// </summary>
        public enum ePP_PPCast_CustomDataChannel_AdditionalFeature
        {
            kPP_PPCast_CustomDataChannel_AdditionalFeature_Feedback = 0x0001,
            kPP_PPCast_CustomDataChannel_AdditionalFeature_TapAtRx = 0x0002,
            kPP_PPCast_CustomDataChannel_AdditionalFeature_Broadcast = 0x0004
        }

        /// <summary>
        /// Codes 0 to 58 are consecutive. The MPI group starts far above them at 0x9800, so a range
        /// check on the consecutive block, such as value &lt;= kPP_PPCast_Error_RemovePseudoSender,
        /// excludes every MPI code.
        /// </summary>
        public enum ePP_PPCast_Error
        {
            kPP_PPCast_Error_BootStrapFailed = 0,
            kPP_PPCast_Error_DeviceDiscovery = 1,
            kPP_PPCast_Error_Connection = 2,
            kPP_PPCast_Error_Disconnection = 3,
            kPP_PPCast_Error_VideoFormatNotSupported = 4,
            kPP_PPCast_Error_AudioFormatNotSupported = 5,
            kPP_PPCast_Error_ReceivedTeardown = 6,
            kPP_PPCast_Error_StreamUnknownAtRx = 7,
            kPP_PPCast_Error_StreamNotSupported = 8,
            kPP_PPCast_Error_StreamInvalidProperties = 9,
            kPP_PPCast_Error_StreamCannotPause = 10,
            kPP_PPCast_Error_StreamInvalidSeekTarget = 11,
            kPP_PPCast_Error_StreamInvalidOperation = 12,
            kPP_PPCast_Error_InvalidSurface = 13,
            kPP_PPCast_Error_ProtocolNotSupported = 14,
            kPP_PPCast_Error_RoleNotSupported = 15,
            kPP_PPCast_Error_StreamModificationFailed = 16,
            kPP_PPCast_Error_ReceiverDisplaySetFailed = 17,
            kPP_PPCast_Error_ProfileSetFailed = 18,
            kPP_PPCast_Error_FlipPINAuthenticationFailed = 19,
            kPP_PPCast_Error_FlipCreatePartyFailed = 20,
            kPP_PPCast_Error_FlipHostPropertySetFailed = 21,
            kPP_PPCast_Error_FlipAccessControlInfoSetFailed = 22,
            kPP_PPCast_Error_FlipHostRelinquishRoleFailed = 23,
            kPP_PPCast_Error_FlipWaitingForPartyCreation = 24,
            kPP_PPCast_Error_FlipNetworkEngineFailure = 25,
            kPP_PPCast_Error_FlipDeviceNotConnectedToNetwork = 26,
            kPP_PPCast_Error_FlipMaxSendersToConnectLimitReached = 27,
            kPP_PPCast_Error_StreamIncomingNone = 28,
            kPP_PPCast_Error_StreamOutgoingNone = 29,
            kPP_PPCast_Error_WindowsNone = 30,
            kPP_PPCast_Error_PeerPoweredOff = 31,
            kPP_PPCast_Error_PseudoSenderAddFailed = 32,
            kPP_PPCast_Error_InvalidSessionId = 33,
            kPP_PPCast_Error_FlipHostAuthorizationFailed = 34,
            kPP_PPCast_Error_LowBandwidth = 35,
            kPP_PPCast_Error_CancelConnection = 36,
            kPP_PPCast_Error_SetPreviewCaptureFailed = 37,
            kPP_PPCast_Error_StreamAutoMaximizeFailed = 38,
            kPP_PPCast_Error_GetPropFailed = 39,
            kPP_PPCast_Error_WindowClosed = 40,
            kPP_PPCast_Error_FlipHostPartyConfigFailed = 41,
            kPP_PPCast_Error_PlatformInfoChange = 42,
            kPP_PPCast_Error_MediaRestartFailed = 43,
            kPP_PPCast_Error_StreamingModeChangeFailed = 44,
            kPP_PPCast_Error_AeroDisabled = 45,
            kPP_PPCast_Error_RemoveNetworkIfaceSession = 46,
            kPP_PPCast_Error_AudioShareSwitch = 47,
            kPP_PPCast_Error_AudioPlaybackSwitch = 48,
            kPP_PPCast_Error_RemoteStreamCannotPause = 49,
            kPP_PPCast_Error_RemoteStreamCannotPlay = 50,
            kPP_PPCast_Error_RemoteStreamCannotStop = 51,
            kPP_PPCast_Error_MaxStreamsLimitReached = 52,
            kPP_PPCast_Error_PeerResolve = 53,
            kPP_PPCast_Error_IncompatableClientVersion = 54,
            kPP_PPCast_Error_ReconnectStreamLink = 55,
            kPP_PPCast_Error_UnSupportedFile = 56,
            kPP_PPCast_Error_FileOpenFail = 57,
            kPP_PPCast_Error_RemovePseudoSender = 58,

            // MPI notifications
            kPP_PPCast_Error_MPI_Start = 0x9800,
            /// <summary>
            /// MPI codes count up by one from the MPI_Start base: coreServiceDown is 0x9801 and
            /// coreServiceBusy is 0x9802.
            /// </summary>
            kPP_PPCast_Error_MPI_coreServiceDown = 0x9801,
            kPP_PPCast_Error_MPI_coreServiceBusy = 0x9802
        }
        /// <summary>
        /// Apart from the invalid 0, the values are single bits, 1, 2 and 4, with 3 unused, so each
        /// mode can be tested with &amp; as well as with ==.
        /// </summary>
        public enum ePP_PPCast_FlipAccessControlMode
        {
            kPP_PPCast_FlipInvalidAccessControlMode = 0,

            // prompt user to confirm stream
            kPP_PPCast_FlipHostAuthorization = 1,

            // blindly accepts sender stream if sender has valid pin
            kPP_PPCast_FlipHostAuthorizationPassThrough = 2,
            kPP_PPCast_FlipPINAuthentication = 4
        }

        /// <summary>
        /// PlaceHolder is 0 and holds no bit; the others are 1, 2 and 4, so Versioning | Audio |
        /// RedBorder is 7, and a single feature is tested with &amp;.
        /// </summary>
        public enum ePP_PPCast_FlipFeatureSupport
        {
            kPP_PPCast_FlipFeatureSupport_PlaceHolder = 0,
            kPP_PPCast_FlipFeatureSupport_Versioning = 1,
            kPP_PPCast_FlipFeatureSupport_Audio = 2,
            kPP_PPCast_FlipFeatureSupport_RedBorder = 4
        }
        /// <summary>
        /// Sender, receiver and host are separate bits, 1, 2 and 4, so one value can hold more than
        /// one role; a test with == matches only a value that holds exactly that one role.
        /// </summary>
        public enum ePP_PPCast_FlipMode
        {
            kPP_PPCast_FlipSender = 1,
            kPP_PPCast_FlipReceiver = 2,
            kPP_PPCast_FlipHost = 4
        }

        /// <summary>
        /// Plain numbers 0 to 2, not bits, so a value names exactly one layout.
        /// </summary>
        public enum ePP_PPCast_LayoutType
        {
            kPP_PPCast_Layout_Projection = 0,
            kPP_PPCast_Layout_ProjectionPreview = 1,
            kPP_PPCast_Layout_Mosaic = 2
        }
        /// <summary>
        /// Codes run without a gap from 0 to 77, and the MPI group starts at 0x2800, which is
        /// 10240. A check on a received code therefore has to cover two separate ranges.
        /// </summary>
        public enum ePP_PPCast_NotifyAppId
        {

            // generic notifications
            kPP_PPCast_Notify_bootStrapDone = 0,
            kPP_PPCast_Notify_deviceName = 1,
            kPP_PPCast_Notify_switchMode = 2,

            // flip notifications
            kPP_PPCast_Notify_updateVisibleDevices = 3,
            kPP_PPCast_Notify_connectionSuccess = 4,
            kPP_PPCast_Notify_disconnectionSuccess = 5,
            kPP_PPCast_Notify_error = 6,
            kPP_PPCast_Notify_statistics = 7,
            kPP_PPCast_Notify_sessionStatus = 8,
            kPP_PPCast_Notify_wpsInfo = 9,
            kPP_PPCast_Notify_supportedProtocolsAndRoles = 10,
            kPP_PPCast_Notify_currentProtocolsAndRoles = 11,
            kPP_PPCast_Notify_flipRequestPINAuthentication = 12,
            kPP_PPCast_Notify_flipRequestPeerAuthorization = 13,
            kPP_PPCast_Notify_flipPINAuthenticationSuccess = 14,
            kPP_PPCast_Notify_streamAdded = 15,
            kPP_PPCast_Notify_streamPaused = 16,
            kPP_PPCast_Notify_streamResumed = 17,
            kPP_PPCast_Notify_streamStopped = 18,
            kPP_PPCast_Notify_streamSeekSuccess = 19,
            kPP_PPCast_Notify_outgoingStreams = 20,
            kPP_PPCast_Notify_receiverDisplays = 21,
            kPP_PPCast_Notify_flipPartyCreated = 22,
            kPP_PPCast_Notify_flipPartyInfo = 23,
            kPP_PPCast_Notify_flipRequestStreamAuthorization = 24,
            kPP_PPCast_Notify_flipHostRejectedStream = 25,
            kPP_PPCast_Notify_flipHostRemovedStream = 26,
            kPP_PPCast_Notify_flipHostRelinquishRoleSuccess = 27,
            kPP_PPCast_Notify_surfaceInfo = 28,
            kPP_PPCast_Notify_surfaceAssigned = 29,
            kPP_PPCast_Notify_discoverable = 30,
            kPP_PPCast_Notify_streamModified = 31,
            kPP_PPCast_Notify_flipPartyDestroyed = 32,
            kpp_PPCast_Notify_FlipPartyDestroyFail = 33,
            kPP_PPCast_Notify_flipHostProperty = 34,
            kPP_PPCast_Notify_flipHostPropertySetSuccess = 35,
            kPP_PPCast_Notify_flipHostAuthorizedStream = 36,
            kPP_PPCast_Notify_flipAccessControlInfo = 37,
            kPP_PPCast_Notify_flipAccessControlInfoSetSuccess = 38,
            kPP_PPCast_Notify_profileInfo = 39,
            kPP_PPCast_Notify_profileSetSuccess = 40,
            kPP_PPCast_Notify_updatedReceiverInfo = 41,
            kPP_PPCast_Notify_ReceiverConnectionHash = 42,
            kPP_PPCast_Notify_ReceiverConnectionHashStatus = 43,
            kPP_PPCast_Notify_receiverDisplayUpdated = 44,
            kPP_PPCast_Notify_pseudoSenderAdded = 45,
            kPP_PPCast_Notify_incomingStreams = 46,
            kPP_PPCast_Notify_windowList = 47,
            kPP_PPCast_Notify_authentificationpin = 48,
            kPP_PPCast_Notify_authentificationFail = 49,
            kPP_PPCast_Notify_flipHostChanged = 50,
            kPP_PPCast_Notify_getprop = 51,
            kPP_PPCast_Notify_partyStreams = 52,
            kPP_PPCast_Notify_stackDeinitialized = 53,
            kPP_PPCast_Notify_streamPlaying = 54,
            kPP_PPCast_Notify_DisplayProps = 55,
            kPP_PPCast_Notify_streamPreview = 56,
            kPP_PPCast_Notify_streamMoved = 57,
            kPP_PPCast_Notify_flipHostIsAuthenticating = 58,
            kPP_PPCast_Notify_partyParticipants = 59,
            kPP_PPCast_Notify_flipHostPartyConfigured = 60,
            kPP_PPCast_Notify_platformInfoChangeSuccess = 61,
            kPP_PPCast_Notify_layoutChanged = 62,
            kPP_PPCast_Notify_streamingModeChanged = 63,
            kPP_PPCast_Notify_removedNetworkIfaceSession = 64,
            kPP_PPCast_Notify_audioShareSwitch = 65,
            kPP_PPCast_Notify_audioPlaybackSwitch = 66,
            kPP_PPCast_Notify_currentSpotlightStream = 67,
            kPP_PPCast_Notify_remoteStreamPlaySuccess = 68,
            kPP_PPCast_Notify_remoteStreamPauseSuccess = 69,
            kPP_PPCast_Notify_remoteStreamStopSuccess = 70,
            kPP_PPCast_Notify_canApplicationBeGrabbed = 71,
            kPP_PPCast_Notify_peerResolved = 72,
            kPP_PPCast_Notify_reconnectingStreamLink = 73,
            kPP_PPCast_Notify_reconnectedStreamLink = 74,
            kPP_PPCast_Notify_CustomDataChannel = 75,
            kPP_PPCast_Notify_RemovePseudoSenderSuccess = 76,
            kPP_PPCast_Notify_aadDecision = 77,

            // MPI notifications
            kPP_PPCast_Notify_MPI_Start = 0x2800,
            kPP_PPCast_Notify_MPI_connectionDetached = 0x2801,
            kPP_PPCast_Notify_MPI_flipRxSessionInfo = 0x2802
        }

        public enum ePP_PPCast_SessionStatus
        {
            kPP_PPCast_SessionStat_SessionCreated = 0,
            kPP_PPCast_SessionStat_SessionStarted = 1,
            kPP_PPCast_SessionStat_ConnectionStart = 2,
            kPP_PPCast_SessionStat_ConnectingToPrimarySink = 3,
            kPP_PPCast_SessionStat_ConnectingToSecondarySink = 4,
            kPP_PPCast_SessionStat_ConnectingToSource = 5,
            kPP_PPCast_SessionStat_ConnectingToFlipSender = 6,
            kPP_PPCast_SessionStat_AuthenticatingFlipSender = 7,
            kPP_PPCast_SessionStat_ConnectingToFlipReceiver = 8,
            kPP_PPCast_SessionStat_ConnectionSuccess = 9,
            kPP_PPCast_SessionStat_MediaStarting = 10,
            kPP_PPCast_SessionStat_SessionClosed = 11
        }
        /// <summary>
        /// Apart from Invalid, each status is its own bit from 0x0001 to 0x0040, so several can be
        /// set at once; for example Added | Playing is 0x0005.
        /// </summary>
        public enum ePP_PPCast_StreamStatus
        {
            /// <summary>
            /// Invalid is 0, so a bit test against it is always false; compare with == to detect
            /// it. It is also the value of an unset streamStatus field.
            /// </summary>
            kPP_PPCast_StreamStatus_Invalid = 0x0000,
            kPP_PPCast_StreamStatus_Added = 0x0001,
            kPP_PPCast_StreamStatus_RequestedToPlay = 0x0002,
            kPP_PPCast_StreamStatus_Playing = 0x0004,
            kPP_PPCast_StreamStatus_Pausing = 0x0008,
            kPP_PPCast_StreamStatus_Paused = 0x0010,
            kPP_PPCast_StreamStatus_RequestedToStop = 0x0020,
            kPP_PPCast_StreamStatus_Stopped = 0x0040,

            // The play/pause button tests these bits: Show (the stream plays, offer Pause) is the
            // Playing bit, Hide (the stream is paused, offer Resume) is the Paused bit.
            e_PPCast_StreamStatus_Show = kPP_PPCast_StreamStatus_Playing,
            e_PPCast_StreamStatus_Hide = kPP_PPCast_StreamStatus_Paused
        }

        /// <summary>
        /// The bits fall in groups: 0x0001 to 0x0010 for the kind of content, 0x0020 to 0x0080 for
        /// what the stream carries, 0x0100 to 0x8000 for how it is run and shown, and 0x10000 and
        /// above for preview and image. A full-screen cast with video and audio is 0x0001 | 0x0020
        /// | 0x0040 | 0x0100 = 0x0161.
        /// </summary>
        public enum ePP_PPCast_StreamType
        {
            kPP_PPCast_Stream_FullScreen = 0x0001,
            kPP_PPCast_Stream_AppScreen = 0x0002,
            kPP_PPCast_Stream_ContentFile = 0x0004,
            kPP_PPCast_Stream_MediaFile = 0x0008,
            kPP_PPCast_Stream_Whiteboard = 0x0010,

            kPP_PPCast_Stream_WithVideo = 0x0020,
            kPP_PPCast_Stream_WithAudio = 0x0040,
            kPP_PPCast_Stream_WithAnnotation = 0x0080,

            kPP_PPCast_Stream_Cast = 0x0100,
            kPP_PPCast_Stream_Play = 0x0200,
            kPP_PPCast_Stream_Local = 0x0400,
            kPP_PPCast_Stream_PseudoSender = 0x0800,
            kPP_PPCast_Stream_Display = 0x1000,
            kPP_PPCast_Stream_Mosaic = 0x2000,
            kPP_PPCast_Stream_Overlay = 0x4000,
            kPP_PPCast_Stream_RxStream = 0x8000,

            /// <summary>
            /// These two use the 17th and 18th bits, beyond the lower 16; the int base still holds
            /// them.
            /// </summary>
            kPP_PPCast_Stream_Preview = 0x10000,
            kPP_PPCast_Stream_WithImage = 0x20000
        }

        /// <summary>
        /// Invalid is 0 and is the default; the valid modes are 1 to 3 and are not bits.
        /// </summary>
        public enum ePP_PPCast_StreamingMode
        {
            kPP_PPCast_StreamingMode_Invalid = 0,
            kPP_PPCast_StreamingMode_Presentation = 1,
            kPP_PPCast_StreamingMode_Video = 2,
            kPP_PPCast_StreamingMode_HQ = 3
        }
        /// <summary>
        /// Starts at 0 with no not-configured member, so an unset field of this type reads as
        /// NotRequired.
        /// </summary>
        public enum ePP_PPCast_VersionUpdate
        {
            kPP_PPCast_VersionUpdate_NotRequired = 0,
            kPP_PPCast_VersionUpdate_Possible = 1,
            kPP_PPCast_VersionUpdate_Required = 2
        }
    }
    /// <summary>
    /// Holds the record types. Most come as a struct with IntPtr fields, paired with a C_ class of
    /// the same name that repeats the fields with strings or images in place of some pointers. C#
    /// structs lay out their fields in declared order by default, so reordering or retyping a
    /// struct field changes its memory layout wherever it is marshalled.
    /// </summary>
    public class LornedexStructure
    {
        /// <summary>
        /// SenderInfo and PcIP are raw pointers here; C_AvailStreamInfo repeats every field, with
        /// these two as strings and the rest unchanged.
        /// </summary>
        public struct AvailStreamInfo
        {
            public int nStreamId;
            public IntPtr SenderInfo;
            public IntPtr PcIP;
            public int nDisplayId;
            public LornedexHeader.ePP_PPCast_StreamStatus streamStatus;
            /// <summary>
            /// Byte keeps each of these flags one byte wide; a C# bool field would by default
            /// marshal as a four-byte value and shift the fields after it.
            /// </summary>
            public byte IsOwnStream;
            public byte IsPseudoType;
        }
        public class C_AvailStreamInfo
        {
            public int nStreamId;
            public string SenderInfo;
            public string PcIP;
            public int nDisplayId;
            public LornedexHeader.ePP_PPCast_StreamStatus streamStatus;
            public byte IsOwnStream;
            public byte IsPseudoType;
        }
        public struct ConfigFileLocation
        {
            public string FileLocation;
        }
        /// <summary>
        /// The byte count and the image pointer sit side by side as plain values; C_CapturePreview
        /// holds a BitmapImage instead and names its id ThumbnailId rather than streamId.
        /// </summary>
        public struct CapturePreview
        {
            public int length;
            public IntPtr imageByte;
            public int streamId;
        }
        public class C_CapturePreview
        {
            /// <summary>
            /// BitmapImage is a WPF DispatcherObject, so an instance stored here can be used from a
            /// thread other than the one that created it only after it has been frozen.
            /// </summary>
            public BitmapImage Image;
            public int ThumbnailId;
        }
        public struct ConnectionSuccesProperty
        {
            public uint nNwConfigId;
            public uint nSessionId;
            public IntPtr PcIp;
            public IntPtr RxName;
            public IntPtr RxIpAddress;
        }
        /// <summary>
        /// Each enum-typed field takes its width from the enum's int base, four bytes, while
        /// IsPermissionEnabled is one byte. PermissionType and nAdditionalFeature can carry several
        /// bits at once, because their enums are bit sets.
        /// </summary>
        public struct CustomDataTransmitterToUI
        {
            public LornedexHeader.ePP_PPCast_FlipMode SenderMode;
            public LornedexHeader.ePP_CShare_Permission PermissionType;
            public byte IsPermissionEnabled;
            public LornedexHeader.ePP_PPCast_CustomDataChannel_AdditionalFeature nAdditionalFeature;
            public int SendersCount;
            public IntPtr aSenderPermissionUI;
            public int AnnotationPortNumber;
        }
        /// <summary>
        /// The struct form of C_DeviceInfo: FriendlyName and PcIP are pointers here and strings
        /// there, pDevicesParam stays an IntPtr in both, and uint here is the same type as UInt32
        /// there.
        /// </summary>
        public struct DeviceInfo
        {
            public IntPtr FriendlyName;
            public LornedexHeader.ePP_PPCast_FlipMode Mode;
            public IntPtr PcIP;
            public LornedexHeader.ePP_PPCast_FlipAccessControlMode FlipAccessControlMode;
            public byte PartyCreated;
            public IntPtr pDevicesParam;
            public uint nCurVersion;
            public uint nMinVersion;
            public LornedexHeader.ePP_PPCast_FlipFeatureSupport featureSupport;
            public LornedexHeader.ePP_PPCast_VersionUpdate isTxVersionUpdateNeeded;
        }
        public class C_DeviceInfo
        {
            public string FriendlyName;
            public LornedexHeader.ePP_PPCast_FlipMode Mode;
            public string PcIP;
            public LornedexHeader.ePP_PPCast_FlipAccessControlMode FlipAccessControlMode;
            public byte PartyCreated;
            public IntPtr pDevicesParam;
            public UInt32 nCurVersion;
            public UInt32 nMinVersion;
            public LornedexHeader.ePP_PPCast_FlipFeatureSupport featureSupport;
            public LornedexHeader.ePP_PPCast_VersionUpdate isTxVersionUpdateNeeded;

        }
        public struct DeviceStatistics
        {
            public IntPtr CpuStatistics;
            public IntPtr StreamStatistics;
            public uint ActualFramerate;
        }
        /// <summary>
        /// nDisplayId and the two stream fields are uint. layout holds one of the three
        /// ePP_PPCast_LayoutType numbers, and bAudioPlayBackSwitch is a one-byte flag.
        /// </summary>
        public struct DisplayProperties
        {
            public uint nDisplayId;
            public uint nStreams;
            public uint nSpotlightedStreamId;
            public LornedexHeader.ePP_PPCast_LayoutType layout;
            public byte bAudioPlayBackSwitch;
        }
        /// <summary>
        /// Matches the Win32 LASTINPUTINFO layout used with GetLastInputInfo: two 32-bit unsigned
        /// fields, eight bytes in all. It is internal, so only code in the same assembly can use
        /// it.
        /// </summary>
        internal struct LASTINPUTINFO
        {
            /// <summary>
            /// Win32 requires cbSize to hold the struct size, 8, before GetLastInputInfo is called,
            /// for example via (uint)Marshal.SizeOf(typeof(LASTINPUTINFO)); otherwise the call
            /// fails.
            /// </summary>
            public uint cbSize;
            /// <summary>
            /// The tick count, in milliseconds since start-up, of the last input event. Idle time
            /// is (uint)Environment.TickCount minus this value, done in unsigned arithmetic so that
            /// it stays right after the 32-bit counter wraps, about every 49.7 days.
            /// </summary>
            public uint dwTime;
        }
        public struct NetworkConfiguration
        {
            public IntPtr pcIP;
            public uint ConfigurationId;
        }
        /// <summary>
        /// Unlike most records here, both addresses are already managed strings, and there is no C_
        /// counterpart.
        /// </summary>
        public struct NetworkIface
        {
            public string IPAddress;
            public string MacAddress;
        }
        /// <summary>
        /// IsHost and IsSelfIP are one-byte flags. C_ParticipantInfo repeats the fields with
        /// FriendlyName and PcIP as strings, and keeps pSender as a pointer.
        /// </summary>
        public struct ParticipantInfo
        {
            public IntPtr FriendlyName;
            public IntPtr pSender;
            public IntPtr PcIP;
            public byte IsHost;
            public byte IsSelfIP;
        }
        public class C_ParticipantInfo
        {
            public String FriendlyName;
            public IntPtr pSender;
            public String PcIP;
            public byte IsHost;
            public byte IsSelfIP;
        }
        /// <summary>
        /// The three text fields are managed strings, and the two numeric fields are 16-bit
        /// unsigned.
        /// </summary>
        public struct PlatformInfo
        {
            public string LanguageInfo;
            public string OSVersionInfo;
            public ushort ArchInfo;
            public ushort ProcessorFamilyInfo;
            public string ProcessorNameInfo;
        }
        /// <summary>
        /// The version and feature fields have the same types as DeviceInfo's nCurVersion,
        /// nMinVersion, featureSupport and isTxVersionUpdateNeeded, so they map across field by
        /// field.
        /// </summary>
        public struct ResolverPeerInfo
        {
            public uint nCurVersion;
            public uint nMinVersion;
            public LornedexHeader.ePP_PPCast_FlipFeatureSupport featureSupport;
            public LornedexHeader.ePP_PPCast_VersionUpdate isTxVersionUpdateNeeded;
            public IntPtr PcIP;
            public uint nNwCfgId;
            public byte PartyCreated;
        }
        /// <summary>
        /// PermissionType can carry several ePP_CShare_Permission bits at once; pcSenderIP is a
        /// pointer, not a string.
        /// </summary>
        public struct SenderPermissionUI
        {
            public LornedexHeader.ePP_CShare_Permission PermissionType;
            public IntPtr pcSenderIP;
        }
        /// <summary>
        /// Mixes two managed strings with the pSenderIn pointer, and has no C_ counterpart.
        /// </summary>
        public struct SenderReqInfo
        {
            public string FriendlyName;
            public string PcIP;
            public IntPtr pSenderIn;
        }
        public struct StreamingModeInfo
        {
            public int Size;
            public int StreamID;
            public LornedexHeader.ePP_PPCast_StreamingMode streamingMode;
        }
        /// <summary>
        /// C_WindowInfo keeps WindowName as a string and Handle as the same uint, and holds one
        /// BitmapImage in place of imgbyte and length.
        /// </summary>
        public struct WindowInfo
        {
            public IntPtr WindowName;
            public uint Handle;
            public IntPtr imgbyte;
            public int length;
        }
        public class C_WindowInfo
        {
            public string WindowName;
            public uint Handle;
            public BitmapImage WindowThumbnail;
        }
        /// <summary>
        /// Position and size are unsigned, so x and y cannot hold negative coordinates; the device
        /// name is a managed string beside the Handle pointer.
        /// </summary>
        public struct pcDevInfo
        {
            public IntPtr Handle;
            public uint x;
            public uint y;
            public uint nWidth;
            public uint nHeight;
            public String pcDevName;
        }
    }
}
