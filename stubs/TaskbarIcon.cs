// Stand-in for the tray-icon package Hardcodet.Wpf.TaskbarNotification (not served by any
// registry here): only the members the code and the XAML use, with the real work handed on
// to System.Windows.Forms.NotifyIcon. The icon shows in the tray while Visibility is Visible.
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Hardcodet.Wpf.TaskbarNotification
{
    /// <summary>
    /// A tray icon that can be declared as an element in XAML.
    /// </summary>
    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        #region Variables

        // Ignored by Windows Vista and later, which use the system's notification time.
        private const int BalloonTimeout = 10000;

        public static readonly DependencyProperty IconSourceProperty =
            DependencyProperty.Register("IconSource", typeof(ImageSource), typeof(TaskbarIcon), new FrameworkPropertyMetadata(null, OnIconSourceChanged));

        private readonly NotifyIcon notifyIcon = new NotifyIcon();

        // The icon made from IconSource, owned here; null while the default icon is shown.
        private Icon ownIcon;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the balloon tip closes without a click.
        /// </summary>
        public event RoutedEventHandler TrayBalloonTipClosed;

        /// <summary>
        /// Raised when the balloon tip is clicked.
        /// </summary>
        public event RoutedEventHandler TrayBalloonTipClicked;

        #endregion

        #region Constructor

        public TaskbarIcon()
        {
            notifyIcon.Icon = SystemIcons.Application;
            notifyIcon.Visible = Visibility == Visibility.Visible;
            notifyIcon.BalloonTipClosed += (sender, e) => TrayBalloonTipClosed?.Invoke(this, new RoutedEventArgs());
            notifyIcon.BalloonTipClicked += (sender, e) => TrayBalloonTipClicked?.Invoke(this, new RoutedEventArgs());
            // Take the icon out of the tray when the program ends, so none is left behind.
            Dispatcher.ShutdownStarted += OnShutdownStarted;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The image the tray shows; the application's default icon while none is set.
        /// </summary>
        public ImageSource IconSource
        {
            get { return (ImageSource)GetValue(IconSourceProperty); }
            set { SetValue(IconSourceProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows a balloon tip with the given title and text at the tray icon.
        /// </summary>
        public void ShowBalloonTip(string title, string message, BalloonIcon symbol)
        {
            notifyIcon.ShowBalloonTip(BalloonTimeout, title, message, (ToolTipIcon)symbol);
        }

        /// <summary>
        /// Removes the icon from the tray and frees it.
        /// </summary>
        public void Dispose()
        {
            Dispatcher.ShutdownStarted -= OnShutdownStarted;
            notifyIcon.Dispose();
            ownIcon?.Dispose();
            ownIcon = null;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty)
            {
                notifyIcon.Visible = (Visibility)e.NewValue == Visibility.Visible;
            }
        }

        private void OnShutdownStarted(object sender, EventArgs e)
        {
            Dispose();
        }

        private static void OnIconSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TaskbarIcon taskbarIcon = (TaskbarIcon)d;
            Icon oldIcon = taskbarIcon.ownIcon;
            taskbarIcon.ownIcon = ToIcon(e.NewValue as BitmapSource);
            taskbarIcon.notifyIcon.Icon = taskbarIcon.ownIcon ?? SystemIcons.Application;
            oldIcon?.Dispose();
        }

        // Makes an icon of the bitmap (any format WPF decodes), or returns null without one.
        private static Icon ToIcon(BitmapSource bitmapSource)
        {
            if (bitmapSource == null)
            {
                return null;
            }
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Save(stream);
                using (Bitmap bitmap = new Bitmap(stream))
                {
                    IntPtr handle = bitmap.GetHicon();
                    try
                    {
                        // The clone owns a copy of the handle, so the original can be freed.
                        return (Icon)Icon.FromHandle(handle).Clone();
                    }
                    finally
                    {
                        DestroyIcon(handle);
                    }
                }
            }
        }

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

        #endregion
    }
}
