using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CShare.Model
{
    /// <summary>
    /// The shared-stream slot of the share page (SharedWindowItemCollection, one item). StreamId 0 and
    /// WindowHandle 0 mean nothing is shared. Each setter raises PropertyChanged only when the value
    /// really changes.
    /// </summary>
    public class SharedItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Handlers run synchronously inside the setter, on the assigning thread, after the field
        /// is updated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The string must match the property name exactly, or bindings to that property silently
        /// stop updating.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy protects against the last handler being removed between the null
            // check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// NaN compares unequal to itself and so raises on every set. Sizes are not range-checked.
        /// </summary>
        private double _IconWidth;
        public double IconWidth
        {
            get { return _IconWidth; }
            set
            {
                if (value != _IconWidth)
                {
                    _IconWidth = value;
                    OnPropertyChanged("IconWidth");
                }
            }
        }

        private double _IconHeight;
        public double IconHeight
        {
            get { return _IconHeight; }
            set
            {
                if (value != _IconHeight)
                {
                    _IconHeight = value;
                    OnPropertyChanged("IconHeight");
                }
            }
        }

        private double _GRDPlayPauseHeight;
        public double GRDPlayPauseHeight
        {
            get { return _GRDPlayPauseHeight; }
            set
            {
                if (value != _GRDPlayPauseHeight)
                {
                    _GRDPlayPauseHeight = value;
                    OnPropertyChanged("GRDPlayPauseHeight");
                }
            }
        }

        private double _ThumbHeight;
        public double ThumbHeight
        {
            get { return _ThumbHeight; }
            set
            {
                if (value != _ThumbHeight)
                {
                    _ThumbHeight = value;
                    OnPropertyChanged("ThumbHeight");
                }
            }
        }

        private double _ThumbWidth;
        public double ThumbWidth
        {
            get { return _ThumbWidth; }
            set
            {
                if (value != _ThumbWidth)
                {
                    _ThumbWidth = value;
                    OnPropertyChanged("ThumbWidth");
                }
            }
        }

        private double _WrapPanelHeight;
        public double WrapPanelHeight
        {
            get { return _WrapPanelHeight; }
            set
            {
                if (value != _WrapPanelHeight)
                {
                    _WrapPanelHeight = value;
                    OnPropertyChanged("WrapPanelHeight");
                }
            }
        }

        private double _WrapPanelWidth;
        public double WrapPanelWidth
        {
            get { return _WrapPanelWidth; }
            set
            {
                if (value != _WrapPanelWidth)
                {
                    _WrapPanelWidth = value;
                    OnPropertyChanged("WrapPanelWidth");
                }
            }
        }

        private double _LBLNothingSharedFontsize;
        public double LBLNothingSharedFontsize
        {
            get { return _LBLNothingSharedFontsize; }
            set
            {
                if (value != _LBLNothingSharedFontsize)
                {
                    _LBLNothingSharedFontsize = value;
                    OnPropertyChanged("LBLNothingSharedFontsize");
                }
            }
        }

        /// <summary>
        /// String content is compared, so an equal string raises nothing, while null and an empty
        /// string count as different.
        /// </summary>
        private string _NothingShared;
        public string NothingShared
        {
            get { return _NothingShared; }
            set
            {
                if (value != _NothingShared)
                {
                    _NothingShared = value;
                    OnPropertyChanged("NothingShared");
                }
            }
        }

        /// <summary>
        /// Images are compared by reference. A new instance of the same picture raises a change,
        /// but the same instance re-assigned does not.
        /// </summary>
        private BitmapImage _IconBorder;
        public BitmapImage IconBorder
        {
            get { return _IconBorder; }
            set
            {
                if (value != _IconBorder)
                {
                    _IconBorder = value;
                    OnPropertyChanged("IconBorder");
                }
            }
        }

        private BitmapImage _WindowThumbnail;
        public BitmapImage WindowThumbnail
        {
            get { return _WindowThumbnail; }
            set
            {
                if (value != _WindowThumbnail)
                {
                    _WindowThumbnail = value;
                    OnPropertyChanged("WindowThumbnail");
                }
            }
        }

        private BitmapImage _Img_SharedItem;
        public BitmapImage Img_SharedItem
        {
            get { return _Img_SharedItem; }
            set
            {
                if (value != _Img_SharedItem)
                {
                    _Img_SharedItem = value;
                    OnPropertyChanged("Img_SharedItem");
                }
            }
        }

        /// <summary>
        /// A new item starts at 0. There is no range check, so negative ids are stored as given.
        /// </summary>
        private int _StreamId;
        public int StreamId
        {
            get { return _StreamId; }
            set
            {
                if (value != _StreamId)
                {
                    _StreamId = value;
                    OnPropertyChanged("StreamId");
                }
            }
        }

        /// <summary>
        /// Until set, this holds the StreamStatusEnum member with underlying value 0.
        /// </summary>
        private LornedexConstants.StreamStatusEnum _StreamStatus;
        public LornedexConstants.StreamStatusEnum StreamStatus
        {
            get { return _StreamStatus; }
            set
            {
                if (value != _StreamStatus)
                {
                    _StreamStatus = value;
                    OnPropertyChanged("StreamStatus");
                }
            }
        }

        /// <summary>
        /// The handle is held as an unsigned 32-bit value, so a wider native handle has to be
        /// narrowed by the caller before it is stored here.
        /// </summary>
        private uint _WindowHandle;
        public uint WindowHandle
        {
            get { return _WindowHandle; }
            set
            {
                if (value != _WindowHandle)
                {
                    _WindowHandle = value;
                    OnPropertyChanged("WindowHandle");
                }
            }
        }

        private int _DisplayId;
        public int DisplayId
        {
            get { return _DisplayId; }
            set
            {
                if (value != _DisplayId)
                {
                    _DisplayId = value;
                    OnPropertyChanged("DisplayId");
                }
            }
        }

        /// <summary>
        /// The value starts at Visible, the enum's zero value, so the hover image shows until a
        /// caller collapses it.
        /// </summary>
        private Visibility _HoverImageVisibility;
        public Visibility HoverImageVisibility
        {
            get { return _HoverImageVisibility; }
            set
            {
                if (value != _HoverImageVisibility)
                {
                    _HoverImageVisibility = value;
                    OnPropertyChanged("HoverImageVisibility");
                }
            }
        }

        private string _SharedItemTooltip;
        public string SharedItemTooltip
        {
            get { return _SharedItemTooltip; }
            set
            {
                if (value != _SharedItemTooltip)
                {
                    _SharedItemTooltip = value;
                    OnPropertyChanged("SharedItemTooltip");
                }
            }
        }

        private string _SharedItemStatus;
        public string SharedItemStatus
        {
            get { return _SharedItemStatus; }
            set
            {
                if (value != _SharedItemStatus)
                {
                    _SharedItemStatus = value;
                    OnPropertyChanged("SharedItemStatus");
                }
            }
        }

        /// <summary>
        /// Brushes compare by reference. A new brush of the same colour raises a change, while
        /// changing the current brush's Color raises nothing through this event.
        /// </summary>
        private SolidColorBrush _SharedItemBackground;
        public SolidColorBrush SharedItemBackground
        {
            get { return _SharedItemBackground; }
            set
            {
                if (value != _SharedItemBackground)
                {
                    _SharedItemBackground = value;
                    OnPropertyChanged("SharedItemBackground");
                }
            }
        }

        private SolidColorBrush _SharedItemBorderBrush;
        public SolidColorBrush SharedItemBorderBrush
        {
            get { return _SharedItemBorderBrush; }
            set
            {
                if (value != _SharedItemBorderBrush)
                {
                    _SharedItemBorderBrush = value;
                    OnPropertyChanged("SharedItemBorderBrush");
                }
            }
        }

        private Thickness _SharedItemBorderThickness;
        public Thickness SharedItemBorderThickness
        {
            get { return _SharedItemBorderThickness; }
            set
            {
                if (value != _SharedItemBorderThickness)
                {
                    _SharedItemBorderThickness = value;
                    OnPropertyChanged("SharedItemBorderThickness");
                }
            }
        }

        /// <summary>
        /// This is a single double, unlike the CornerRadius used by the other items, so only one
        /// value is carried for all four corners.
        /// </summary>
        private double _SharedItemCornerRadius;
        public double SharedItemCornerRadius
        {
            get { return _SharedItemCornerRadius; }
            set
            {
                if (value != _SharedItemCornerRadius)
                {
                    _SharedItemCornerRadius = value;
                    OnPropertyChanged("SharedItemCornerRadius");
                }
            }
        }
    }
}
