/*
 * Holds the data behind one bindable entry for a window: a handle, a stream status and id, a
 * thumbnail, title text and a set of display sizes, margins and flags. Every property except
 * WindowHandle keeps a private backing field, and its setter raises PropertyChanged through
 * OnPropertyChanged only when the new value differs from the stored one. The string passed with
 * each notification is the public property's name, which is what a bound view matches against. The
 * members share no state beyond their own fields, and there is no required order for setting them.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;

namespace CShare.Model
{
    class WindowItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Plain auto-property: assigning it raises no PropertyChanged, so a bound view keeps
        /// showing the old handle until something else refreshes it.
        /// </summary>
        public uint WindowHandle { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local before the null check, so a subscriber removed on
            // another thread between the check and the call cannot leave a null delegate to
            // invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        LornedexConstants.StreamStatusEnum streamStatus;
        public LornedexConstants.StreamStatusEnum StreamStatus
        {
            get { return streamStatus; }
            set
            {
                // Assigning the value already held is ignored, so setting the same status twice in
                // a row raises one notification, not two.
                if (value != this.streamStatus)
                {
                    this.streamStatus = value;
                    // This string must match the property name exactly; if the property is renamed
                    // and the literal is not, bindings stop updating with no compile error.
                    OnPropertyChanged("StreamStatus");
                }
            }
        }

        int streamID;
        public int StreamID
        {
            get { return streamID; }
            set
            {
                if (value != this.streamID)
                {
                    this.streamID = value;
                    OnPropertyChanged("StreamID");
                }
            }
        }

        System.Windows.Media.Imaging.BitmapImage imageThumbnail;
        public System.Windows.Media.Imaging.BitmapImage ImageThumbnail
        {
            get { return imageThumbnail; }
            set
            {
                // BitmapImage is compared by reference here, so a new instance with identical
                // pixels still counts as a change and notifies.
                if (value != this.imageThumbnail)
                {
                    this.imageThumbnail = value;
                    OnPropertyChanged("ImageThumbnail");
                }
            }
        }

        string windowTitle;
        public string WindowTitle
        {
            get { return windowTitle; }
            set
            {
                // String inequality compares content, so a different string instance with the same
                // text, or null replacing null, raises nothing.
                if (value != this.windowTitle)
                {
                    this.windowTitle = value;
                    OnPropertyChanged("WindowTitle");
                }
            }
        }

        string windowTitleToolTip;
        public string WindowTitleToolTip
        {
            get { return windowTitleToolTip; }
            set
            {
                if (value != this.windowTitleToolTip)
                {
                    this.windowTitleToolTip = value;
                    OnPropertyChanged("WindowTitleToolTip");
                }
            }
        }

        BitmapImage Icon_Border;
        public BitmapImage IconBorder
        {
            get { return Icon_Border; }
            set
            {
                if (value != this.Icon_Border)
                {
                    this.Icon_Border = value;
                    OnPropertyChanged("IconBorder");
                }
            }
        }

        Visibility HoverImage_Visibility;
        public Visibility HoverImageVisibility
        {
            get { return HoverImage_Visibility; }
            set
            {
                if (value != this.HoverImage_Visibility)
                {
                    this.HoverImage_Visibility = value;
                    OnPropertyChanged("HoverImageVisibility");
                }
            }
        }

        double Opacity;
        /// <summary>
        /// The field is capitalised and the public property is lowercase, so bindings and the
        /// notification both use the lowercase name "opacity".
        /// </summary>
        public double opacity
        {
            get { return Opacity; }
            set
            {
                // For doubles, NaN is never equal to itself, so assigning NaN over NaN passes this
                // check and notifies every time.
                if (value != this.Opacity)
                {
                    this.Opacity = value;
                    OnPropertyChanged("opacity");
                }
            }
        }

        bool enableStatus;
        public bool EnableStatus
        {
            get { return enableStatus; }
            set
            {
                if (value != this.enableStatus)
                {
                    this.enableStatus = value;
                    OnPropertyChanged("EnableStatus");
                }
            }
        }

        /// <summary>
        /// Same pattern as the title: a new status string with equal text does not notify.
        /// </summary>
        string Sharestatus;
        public string ShareStatus
        {
            get { return Sharestatus; }
            set
            {
                if (value != this.Sharestatus)
                {
                    this.Sharestatus = value;
                    OnPropertyChanged("ShareStatus");
                }
            }
        }

        bool _SharingDesktop;
        public bool SharingDesktop
        {
            get { return _SharingDesktop; }
            set
            {
                if (value != this._SharingDesktop)
                {
                    this._SharingDesktop = value;
                    OnPropertyChanged("SharingDesktop");
                }
            }
        }

        double wrapPanelWidth;
        public double WrapPanelWidth
        {
            get { return wrapPanelWidth; }
            set
            {
                // Width and height notify separately, so a listener sees two events when both
                // change, with the height still old after the first.
                if (value != this.wrapPanelWidth)
                {
                    this.wrapPanelWidth = value;
                    OnPropertyChanged("WrapPanelWidth");
                }
            }
        }

        double wrapPanelHeight;
        public double WrapPanelHeight
        {
            get { return wrapPanelHeight; }
            set
            {
                if (value != this.wrapPanelHeight)
                {
                    this.wrapPanelHeight = value;
                    OnPropertyChanged("WrapPanelHeight");
                }
            }
        }


        Thickness wrapPanelMargin;
        public Thickness WrapPanelMargin
        {
            get { return wrapPanelMargin; }
            set
            {
                // Thickness is compared side by side, so a new Thickness with the same four values
                // is treated as unchanged.
                if (value != this.wrapPanelMargin)
                {
                    this.wrapPanelMargin = value;
                    OnPropertyChanged("WrapPanelMargin");
                }
            }
        }

        double ImgThumbnailWidth;
        /// <summary>
        /// Field and property differ only in letter case; the notification uses the property's
        /// spelling, "IMGThumbnailWidth".
        /// </summary>
        public double IMGThumbnailWidth
        {
            get { return ImgThumbnailWidth; }
            set
            {
                if (value != this.ImgThumbnailWidth)
                {
                    this.ImgThumbnailWidth = value;
                    OnPropertyChanged("IMGThumbnailWidth");
                }
            }
        }

        double ImgThumbnailHeight;
        public double IMGThumbnailHeight
        {
            get { return ImgThumbnailHeight; }
            set
            {
                // Same rule as the width: only a different height value reaches OnPropertyChanged.
                if (value != this.ImgThumbnailHeight)
                {
                    this.ImgThumbnailHeight = value;
                    OnPropertyChanged("IMGThumbnailHeight");
                }
            }
        }

        double windowTitleFontsize;
        public double WindowTitleFontsize
        {
            get { return windowTitleFontsize; }
            set
            {
                // A font size set again to its current value raises nothing; any other double,
                // including zero, notifies.
                if (value != this.windowTitleFontsize)
                {
                    this.windowTitleFontsize = value;
                    OnPropertyChanged("WindowTitleFontsize");
                }
            }
        }
    }
}
