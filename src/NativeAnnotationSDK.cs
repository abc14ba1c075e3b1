using System;
using System.Runtime.InteropServices;

namespace CShare
{
    /// <summary>
    /// P/Invoke declarations of the native annotation engine, a native Windows library that this
    /// repository does not contain. Its strings are ANSI, as with the streaming engine.
    /// </summary>
    public static class NativeAnnotationSDK
    {
        private const string AnnotationDll = "LornedexAnnotation.dll";

        #region Notification enums
        /// <summary>
        /// The first argument of the callback: which of the two enums below apID belongs to.
        /// </summary>
        public enum NotificationType
        {
            AnnotationManagerNotification = 0,
            ClientNotification = 1
        }

        public enum TAnnotationManagerNotification
        {
            EAnnotationManagerNotificationProxyConnectionStatus = 0,
            EAnnotationManagerNotificationAnnotationStarted = 1,
            EAnnotationManagerNotificationAnnotationDestroyed = 2
        }

        /// <summary>
        /// Carried in GenericIntValue of a ProxyConnectionStatus notification.
        /// </summary>
        public enum TAnnotationManagerProxyConnectionStatus
        {
            KAnnotationManagerProxyConnecting = 0,
            KAnnotationManagerProxyConnected = 1,
            KAnnotationManagerProxyDisconnected = 2
        }

        public enum TClientNotification
        {
            EAnnotationClientThumbnails = 0
        }
        #endregion

        #region Callback delegate
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallBackAnnotationNotifier(int CallBackNotificationType, int apID, IntPtr GenericPtrInfo, int GenericIntValue);
        #endregion

        #region Annotation manager
        [DllImport(AnnotationDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPCast_InitAnnotation(IntPtr WindowHandle, CallBackAnnotationNotifier AnnotationNotifier);

        [DllImport(AnnotationDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPCast_InitAnnotationManager();

        [DllImport(AnnotationDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPCast_SetAnnotationUserName([MarshalAs(UnmanagedType.LPStr)] string UserName);

        [DllImport(AnnotationDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPCast_AnnotationConnect([MarshalAs(UnmanagedType.LPStr)] string IpAddress);

        [DllImport(AnnotationDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPCast_AnnotationDisconnect();
        #endregion

        #region Annotation client
        [DllImport(AnnotationDll, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool PPCast_CreateAnnotationClient();

        [DllImport(AnnotationDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPCast_DestroyAnnotationClient();

        [DllImport(AnnotationDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPCast_CreateNewPublicAnnotation();

        [DllImport(AnnotationDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PPCast_ChangeAnnotationPage(int AnnotationThumbnailIndexID);
        #endregion
    }
}
