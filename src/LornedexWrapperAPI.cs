/*
 * Declares the engine's entry points and four Win32 calls as static extern methods of one static
 * class. Each engine import binds to the single library name in PPCastDll with the cdecl
 * convention. The engine reports events back by calling the four delegate types below, which the
 * app hands over at init or through registration. Pointer arguments and results are raw IntPtr
 * values, so callers build, read and release the native data behind them themselves.
 */
using System;
using System.Runtime.InteropServices;

namespace CShare
{
    /// <summary>
    /// P/Invoke declarations of the native streaming engine and of the Win32 calls the app makes.
    /// The engine is a native Windows library that this repository does not contain. Its strings
    /// are ANSI (the app reads them back with Marshal.PtrToStringAnsi), and an int result of 0
    /// means success.
    /// </summary>
    public static class LornedexWrapperAPI
    {
        /// <summary>
        /// A bare file name, so Windows finds the library through its normal DLL search, which
        /// includes the app's own folder. Every engine import below uses this constant.
        /// </summary>
        private const string PPCastDll = "LornedexPPCast.dll";

        #region Callback delegates
        /// <summary>
        /// Native code calls a pointer that the marshaler makes for the delegate instance. The
        /// instance passed to PPCast_Sender_Init must stay referenced from managed code for as long
        /// as the engine may call it, or the garbage collector can reclaim it and a later callback
        /// fails. The cdecl attribute must match the engine's convention, as the imports do.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallBackNotifier(LornedexHeader.ePP_PPCast_NotifyAppId apID, IntPtr GenericPtrInfo, int GenericIntValue, int HostFlag);

        /// <summary>
        /// Gets a native array as a pointer plus an element count. The handler reads ArraySize
        /// entries starting at pAvailStreamInfo, and a count of 0 leaves nothing to read.
        /// CallBackDisplayNotifier below has the same shape.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallBackStreamNotifier(IntPtr pAvailStreamInfo, int ArraySize);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallBackDisplayNotifier(IntPtr pDisplayProperty, int ArraySize);

        /// <summary>
        /// Handed over later through PPCast_RegisterCallBackForCustomDataChannel rather than at
        /// init. It has the same keep-alive rule as CallBackNotifier.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallBackCustomDataChannelNotifier(IntPtr pPermissionSetting, LornedexHeader.ePP_PPCast_CustomDataChannelMessageType MessageType);
        #endregion

        #region Sender
        /// <summary>
        /// The marshaler passes each IntPtr as a plain address and neither copies nor frees what it
        /// points to. The memory behind pstDevInfo, pPlatformInfo and pConfigFileLocation must
        /// therefore stay valid for as long as the engine needs it.
        /// </summary>
        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_Sender_Init(CallBackNotifier Notifier, IntPtr pstDevInfo, CallBackStreamNotifier StreamNotifier, CallBackDisplayNotifier DisplayNotifier, IntPtr pPlatformInfo, IntPtr pConfigFileLocation);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_Sender_Deinit();

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_Sender_StartScan(uint NetworkConfigId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_Sender_StopScan(uint NetworkConfigId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_Sender_ConnectToDevice(IntPtr pDevicesParam);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_Sender_DisconnectDevice();

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_Sender_PeerAuthorize(byte IsAuthorized, IntPtr pSenderIn);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_Sender_FlipCancelConnection();

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_Sender_EnableDisableLog(short EnableLog);

        /// <summary>
        /// Each LPStr string is turned into a null-terminated copy in the system ANSI code page,
        /// and that copy lasts only for the call. Characters the code page lacks cannot reach the
        /// engine unchanged, which also applies to the file paths of the share calls below.
        /// </summary>
        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_ConnectByIP([MarshalAs(UnmanagedType.LPStr)] string IpAddress, uint nNwConfigID, byte IsResolvePeer);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_Notify_FlipRequestPINAuthentication([MarshalAs(UnmanagedType.LPStr)] string PIN, uint NetworkConfigId);

        /// <summary>
        /// Declared as IntPtr rather than string. With a string return type the marshaler would
        /// free the native buffer after copying it. Here the pointer is left alone, and the caller
        /// converts it.
        /// </summary>
        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DLLInfo();
        #endregion

        #region Streams
        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_StreamWindow(uint WindowHandle, int DisplayId, int FrameRate, LornedexHeader.ePP_PPCast_StreamingMode StreamingMode);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_ShareMediaFile([MarshalAs(UnmanagedType.LPStr)] string FilePath, int DisplayId, int FrameRate, LornedexHeader.ePP_PPCast_StreamingMode StreamingMode);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_ShareContentFile([MarshalAs(UnmanagedType.LPStr)] string FilePath, int DisplayId, int FrameRate, LornedexHeader.ePP_PPCast_StreamingMode StreamingMode);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_AddStream(int DisplayId, int FrameRate, LornedexHeader.ePP_PPCast_StreamingMode StreamingMode);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_PlayStream(int StreamId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_PauseStream(int StreamId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_StopStream(int StreamId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_RemoteStreamPlay(int StreamId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_RemoteStreamPause(int StreamId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_RemoteStreamStop(int StreamId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_SetSpotLightStream(int StreamId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_MoveReceiverStream(int StreamId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_SetStreamLayoutMode(LornedexHeader.ePP_PPCast_LayoutType LayoutType, int DisplayId);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_SetPreviewCapture(int PreviewCapture);
        #endregion

        #region Windows and audio
        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_ShowForeGround(uint WindowHandle);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_GetWindowList();

        /// <summary>
        /// U1 sends the bool as a single byte of 0 or 1. Without it the marshaler would send a
        /// four-byte Win32 BOOL, which does not match a one-byte native parameter.
        /// </summary>
        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_AudioShareSwitch([MarshalAs(UnmanagedType.U1)] bool ShareStreamAudio);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_AudioPlaybackSwitch(uint DisplayId, [MarshalAs(UnmanagedType.U1)] bool AudioPlayBack);
        #endregion

        #region Party and network interfaces
        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_DestroyParty();

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_RelinguishHostRole(IntPtr pSender);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_AddNetworkIface(IntPtr pNetworkIface);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_RemoveNetworkIface(uint ConfigurationId);
        #endregion

        #region Custom data channel
        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_CreateCustomChannel([MarshalAs(UnmanagedType.LPStr)] string RxIPAddress, [MarshalAs(UnmanagedType.LPStr)] string SelfIPAddress);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_DestroyCustomChannel([MarshalAs(UnmanagedType.LPStr)] string RxIPAddress);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_RegisterCallBackForCustomDataChannel(CallBackCustomDataChannelNotifier CustomDataChannelNotifier);

        /// <summary>
        /// Length is a byte, so it can only express 0 to 255. DestType is also a byte.
        /// </summary>
        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PPCast_SendCustomData([MarshalAs(UnmanagedType.LPStr)] string DestIPAddress, LornedexHeader.ePP_CShare_Permission Permission, byte DestType, byte Length, [MarshalAs(UnmanagedType.LPStr)] string SelfIPAddress);
        #endregion

        #region Native memory
        /// <summary>
        /// The marshaler never frees memory behind an IntPtr, so engine-allocated blocks stay
        /// allocated until code passes them back to these calls. Each pointer should be freed once
        /// and not read afterwards.
        /// </summary>
        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPCast_FreeMemory(IntPtr pMemory);

        [DllImport(PPCastDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPCast_DeviceInfoFree(IntPtr pDevicesParam);
        #endregion

        #region Win32
        /// <summary>
        /// Returns the previous execution state, or 0 when the call fails.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern LornedexHeader.EXECUTION_STATE SetThreadExecutionState(LornedexHeader.EXECUTION_STATE esFlags);

        /// <summary>
        /// With bRevert false, returns the window menu's handle so it can be changed. With bRevert
        /// true, it restores the default menu and returns NULL.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// CharSet.Unicode makes the runtime bind InsertMenuW and pass lpNewItem as UTF-16. The
        /// result is false on failure.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool InsertMenu(IntPtr hMenu, uint uPosition, uint uFlags, uint uIDNewItem, string lpNewItem);

        /// <summary>
        /// Win32 requires the struct's size field to be set before the call. The ref parameter
        /// passes the struct by address, so the last-input tick count is written back into the
        /// caller's copy.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool GetLastInputInfo(ref LornedexStructure.LASTINPUTINFO plii);
        #endregion
    }
}
