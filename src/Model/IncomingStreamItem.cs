/*
 * Bindable state for one incoming stream tile: the stream's id and status, its window title text
 * and thumbnails, and the sizes, margins and corner radius the view lays it out with, plus the id
 * and thumbnail of a pop-out display. Every property follows one pattern: the getter returns a
 * private field, and the setter stores a new value and raises PropertyChanged with the property's
 * name only when it differs. Nothing here derives one property from another, so
 * WindowTitleFirstChar, WindowTitleTooltip and the layout values stay as last set until a caller
 * updates them.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CShare.Model
{
    public class IncomingStreamItem : INotifyPropertyChanged
    {





        /// <summary>
        /// Fields start at type defaults (null, 0, 0.0, zero Thickness and CornerRadius). Setting a
        /// property to its default on a new item therefore raises no event: StreamID = 0 stays
        /// silent, while StreamID = 5 raises once.
        /// </summary>
        private string windowTitle;
        private string windowTitleFirstChar;
        private BitmapImage imageThumbnail;
        private int streamID;
        /// <summary>
        /// Declared without an access modifier, so it is private like its neighbours.
        /// </summary>
        LornedexHeader.ePP_PPCast_StreamStatus streamStatus;
        private SolidColorBrush statusHighlight;

        private Thickness incomingStreamMargin;
        /// <summary>
        /// Capitalised unlike the other fields; it backs GRD_IncomingstreamProfileHeight, and the
        /// raised name is the property's, not this field's.
        /// </summary>
        private double Grd_IncomingstreamProfileHeight;
        private double firstCharBorderWidth;
        private CornerRadius firstCharBorderCornerRadius;
        private double windowTitleFontSize;
        private Thickness windowTitleMargin;
        private int displayID;
        private BitmapImage displayThumbnail;
        private double incomingStreamThumbnailWidth;
        private double incomingStreamThumbnailHeight;
        private string windowTitleTooltip;
        private double senderNameFontSize;
        private byte isPseudoType;
        private double displayThumbnailWidth;
        private double displayThumbnailHeight;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name when anyone listens. Each setter passes a
        /// literal equal to its property name, so renaming a property without its string leaves
        /// bound views stale.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public string WindowTitle
        {
            get { return windowTitle; }
            set
            {
                if (value != windowTitle)
                {
                    windowTitle = value;
                    OnPropertyChanged("WindowTitle");
                }
            }
        }


        public string WindowTitleFirstChar
        {
            get { return windowTitleFirstChar; }
            set
            {
                if (value != windowTitleFirstChar)
                {
                    windowTitleFirstChar = value;
                    OnPropertyChanged("WindowTitleFirstChar");
                }
            }
        }

        public BitmapImage ImageThumbnail
        {
            get { return imageThumbnail; }
            set
            {
                if (value != imageThumbnail)
                {
                    imageThumbnail = value;
                    OnPropertyChanged("ImageThumbnail");
                }
            }
        }

        public int StreamID
        {
            get { return streamID; }
            set
            {
                if (value != streamID)
                {
                    streamID = value;
                    OnPropertyChanged("StreamID");
                }
            }
        }
        public LornedexHeader.ePP_PPCast_StreamStatus StreamStatus
        {
            get { return streamStatus; }
            set
            {
                // Reassigning the current status raises nothing; only a different status notifies
                // the view.
                if (value != streamStatus)
                {
                    streamStatus = value;
                    OnPropertyChanged("StreamStatus");
                }
            }
        }

        public SolidColorBrush StatusHighlight
        {
            get { return statusHighlight; }
            set
            {
                // Brushes compare by reference: a new SolidColorBrush of the same colour still
                // raises a change, and changing Color on the stored brush raises nothing here.
                if (value != statusHighlight)
                {
                    statusHighlight = value;
                    OnPropertyChanged("StatusHighlight");
                }
            }
        }


        public Thickness IncomingStreamMargin
        {
            get { return incomingStreamMargin; }
            set
            {
                // Thickness compares its four sides by value, so a new Thickness with the same
                // sides counts as no change.
                if (value != incomingStreamMargin)
                {
                    incomingStreamMargin = value;
                    OnPropertyChanged("IncomingStreamMargin");
                }
            }
        }

        public double GRD_IncomingstreamProfileHeight
        {
            get { return Grd_IncomingstreamProfileHeight; }
            set
            {
                // NaN never equals itself, so assigning double.NaN raises a change every time,
                // even when NaN is already stored; the other double properties behave the same.
                if (value != Grd_IncomingstreamProfileHeight)
                {
                    Grd_IncomingstreamProfileHeight = value;
                    OnPropertyChanged("GRD_IncomingstreamProfileHeight");
                }
            }
        }

        public double FirstCharBorderWidth
        {
            get { return firstCharBorderWidth; }
            set
            {
                if (value != firstCharBorderWidth)
                {
                    firstCharBorderWidth = value;
                    OnPropertyChanged("FirstCharBorderWidth");
                }
            }
        }

        public CornerRadius FirstCharBorderCornerRadius
        {
            get { return firstCharBorderCornerRadius; }
            set
            {
                // CornerRadius also compares its four corners by value, so rebuilding an equal
                // radius raises nothing.
                if (value != firstCharBorderCornerRadius)
                {
                    firstCharBorderCornerRadius = value;
                    OnPropertyChanged("FirstCharBorderCornerRadius");
                }
            }
        }

        public double WindowTitleFontSize
        {
            get { return windowTitleFontSize; }
            set
            {
                if (value != windowTitleFontSize)
                {
                    windowTitleFontSize = value;
                    OnPropertyChanged("WindowTitleFontSize");
                }
            }
        }

        public Thickness WindowTitleMargin
        {
            get { return windowTitleMargin; }
            set
            {
                if (value != windowTitleMargin)
                {
                    windowTitleMargin = value;
                    OnPropertyChanged("WindowTitleMargin");
                }
            }
        }

        //popout display
        public int DisplayID
        {
            get { return displayID; }
            set
            {
                // Zero is the default, so assigning display 0 to a new item raises nothing until
                // another id has been set.
                if (value != displayID)
                {
                    displayID = value;
                    OnPropertyChanged("DisplayID");
                }
            }
        }

        public BitmapImage DisplayThumbnail
        {
            get { return displayThumbnail; }
            set
            {
                // Compared by reference like the other images, so swapping in a new BitmapImage
                // notifies even if it holds the same pixels.
                if (value != displayThumbnail)
                {
                    displayThumbnail = value;
                    OnPropertyChanged("DisplayThumbnail");
                }
            }
        }



        /// <summary>
        /// Width and height are separate properties, so a resize raises two notifications, and a
        /// bound view can briefly see the new width with the old height.
        /// </summary>
        public double IncomingStreamThumbnailWidth
        {
            get { return incomingStreamThumbnailWidth; }
            set
            {
                if (value != incomingStreamThumbnailWidth)
                {
                    incomingStreamThumbnailWidth = value;
                    OnPropertyChanged("IncomingStreamThumbnailWidth");
                }
            }
        }

        public double IncomingStreamThumbnailHeight
        {
            get { return incomingStreamThumbnailHeight; }
            set
            {
                if (value != incomingStreamThumbnailHeight)
                {
                    incomingStreamThumbnailHeight = value;
                    OnPropertyChanged("IncomingStreamThumbnailHeight");
                }
            }
        }

        public string WindowTitleTooltip
        {
            get { return windowTitleTooltip; }
            set
            {
                // A null tooltip and an empty one differ, so switching between them raises a
                // change.
                if (value != windowTitleTooltip)
                {
                    windowTitleTooltip = value;
                    OnPropertyChanged("WindowTitleTooltip");
                }
            }
        }

        public double SenderNameFontSize
        {
            get { return senderNameFontSize; }
            set
            {
                if (value != senderNameFontSize)
                {
                    senderNameFontSize = value;
                    OnPropertyChanged("SenderNameFontSize");
                }
            }
        }


        public byte IsPseudoType
        {
            get { return isPseudoType; }
            set
            {
                // Stored as a byte, not a bool; any value from 0 to 255 is kept, and each
                // different one raises a change.
                if (value != isPseudoType)
                {
                    isPseudoType = value;
                    OnPropertyChanged("IsPseudoType");
                }
            }
        }

        /// <summary>
        /// Kept apart from the IncomingStreamThumbnail sizes; setting one pair leaves the other
        /// unchanged.
        /// </summary>
        public double DisplayThumbnailWidth
        {
            get { return displayThumbnailWidth; }
            set
            {
                if (value != displayThumbnailWidth)
                {
                    displayThumbnailWidth = value;
                    OnPropertyChanged("DisplayThumbnailWidth");
                }
            }
        }

        public double DisplayThumbnailHeight
        {
            get { return displayThumbnailHeight; }
            set
            {
                if (value != displayThumbnailHeight)
                {
                    displayThumbnailHeight = value;
                    OnPropertyChanged("DisplayThumbnailHeight");
                }
            }
        }



    }
}
