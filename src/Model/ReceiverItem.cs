/*
 * Holds one receiver's sizes, margins, font sizes, images and brushes, plus its name, address,
 * type, the engine's device pointer and its access-mode, version, timeout, click and popup values.
 * Each property uses the same setter pattern: compare with the stored value, store, then raise
 * PropertyChanged under a literal name that must match the property for a binding to refresh. The
 * class has no access modifier, so it is internal to this assembly. Values start at their type
 * defaults: 0, null, a zero Thickness or the enum's zero value.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CShare.Model
{
    /// <summary>
    /// One receiver tile of the receiver list (_ReceiverItems). Each setter raises PropertyChanged only
    /// when the value really changes, so the list's item template refreshes on real updates.
    /// </summary>
    class ReceiverItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a binding or other listener subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual, so a subclass can hook into the notification; every setter calls
        /// this method.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // The args carry only the name, so listeners read the new value back through the
                // getter on this item.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Doubles compare exactly. Setting 120.0 and then 120.0 again raises once, while 120.0
        /// followed by 120.0000001 raises twice.
        /// </summary>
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

        /// <summary>
        /// Thickness uses its == operator, which compares all four sides. Margins with equal sides
        /// raise nothing, even when they are built anew.
        /// </summary>
        private Thickness _WrapPanel_Margin;
        public Thickness WrapPanel_Margin
        {
            get { return _WrapPanel_Margin; }
            set
            {
                if (value != _WrapPanel_Margin)
                {
                    _WrapPanel_Margin = value;
                    OnPropertyChanged("WrapPanel_Margin");
                }
            }
        }

        private Thickness _GRD_Margin;
        public Thickness GRD_Margin
        {
            get { return _GRD_Margin; }
            set
            {
                if (value != _GRD_Margin)
                {
                    _GRD_Margin = value;
                    OnPropertyChanged("GRD_Margin");
                }
            }
        }

        private Thickness _Line_Margin;
        public Thickness Line_Margin
        {
            get { return _Line_Margin; }
            set
            {
                if (value != _Line_Margin)
                {
                    _Line_Margin = value;
                    OnPropertyChanged("Line_Margin");
                }
            }
        }

        private double _ReceiverImageWidth;
        public double ReceiverImageWidth
        {
            get { return _ReceiverImageWidth; }
            set
            {
                if (value != _ReceiverImageWidth)
                {
                    _ReceiverImageWidth = value;
                    OnPropertyChanged("ReceiverImageWidth");
                }
            }
        }

        private double _ReceiverImageHeight;
        public double ReceiverImageHeight
        {
            get { return _ReceiverImageHeight; }
            set
            {
                if (value != _ReceiverImageHeight)
                {
                    _ReceiverImageHeight = value;
                    OnPropertyChanged("ReceiverImageHeight");
                }
            }
        }

        private double _IPAddressFontsize;
        public double IPAddressFontsize
        {
            get { return _IPAddressFontsize; }
            set
            {
                if (value != _IPAddressFontsize)
                {
                    _IPAddressFontsize = value;
                    OnPropertyChanged("IPAddressFontsize");
                }
            }
        }

        private double _ReceiverItemFontSize;
        public double ReceiverItemFontSize
        {
            get { return _ReceiverItemFontSize; }
            set
            {
                if (value != _ReceiverItemFontSize)
                {
                    _ReceiverItemFontSize = value;
                    OnPropertyChanged("ReceiverItemFontSize");
                }
            }
        }

        private double _StatusIconWidthandHeight;
        public double StatusIconWidthandHeight
        {
            get { return _StatusIconWidthandHeight; }
            set
            {
                if (value != _StatusIconWidthandHeight)
                {
                    _StatusIconWidthandHeight = value;
                    OnPropertyChanged("StatusIconWidthandHeight");
                }
            }
        }

        /// <summary>
        /// BitmapImage compares by reference. Loading the same picture into a new BitmapImage
        /// raises a change, while reassigning the same instance does not.
        /// </summary>
        private BitmapImage _ReceiverImage;
        public BitmapImage ReceiverImage
        {
            get { return _ReceiverImage; }
            set
            {
                if (value != _ReceiverImage)
                {
                    _ReceiverImage = value;
                    OnPropertyChanged("ReceiverImage");
                }
            }
        }

        private BitmapImage _SecurityImage;
        public BitmapImage SecurityImage
        {
            get { return _SecurityImage; }
            set
            {
                if (value != _SecurityImage)
                {
                    _SecurityImage = value;
                    OnPropertyChanged("SecurityImage");
                }
            }
        }

        /// <summary>
        /// Null is accepted and clears the image. Assigning null when it is already null raises
        /// nothing.
        /// </summary>
        private BitmapImage _UpdateInfo;
        public BitmapImage UpdateInfo
        {
            get { return _UpdateInfo; }
            set
            {
                if (value != _UpdateInfo)
                {
                    _UpdateInfo = value;
                    OnPropertyChanged("UpdateInfo");
                }
            }
        }

        private Thickness _UpdateInfoMargin;
        public Thickness UpdateInfoMargin
        {
            get { return _UpdateInfoMargin; }
            set
            {
                if (value != _UpdateInfoMargin)
                {
                    _UpdateInfoMargin = value;
                    OnPropertyChanged("UpdateInfoMargin");
                }
            }
        }

        private double _UpdateInfoWidthAndHeight;
        public double UpdateInfoWidthAndHeight
        {
            get { return _UpdateInfoWidthAndHeight; }
            set
            {
                if (value != _UpdateInfoWidthAndHeight)
                {
                    _UpdateInfoWidthAndHeight = value;
                    OnPropertyChanged("UpdateInfoWidthAndHeight");
                }
            }
        }

        private CornerRadius _CircleRadius;
        public CornerRadius CircleRadius
        {
            get { return _CircleRadius; }
            set
            {
                if (value != _CircleRadius)
                {
                    _CircleRadius = value;
                    OnPropertyChanged("CircleRadius");
                }
            }
        }

        private Thickness _CircleThickness;
        public Thickness CircleThickness
        {
            get { return _CircleThickness; }
            set
            {
                if (value != _CircleThickness)
                {
                    _CircleThickness = value;
                    OnPropertyChanged("CircleThickness");
                }
            }
        }

        private double _CircleWidthAndHeight;
        public double CircleWidthAndHeight
        {
            get { return _CircleWidthAndHeight; }
            set
            {
                if (value != _CircleWidthAndHeight)
                {
                    _CircleWidthAndHeight = value;
                    OnPropertyChanged("CircleWidthAndHeight");
                }
            }
        }

        /// <summary>
        /// Takes any string, including null or empty, and does not cut it down to one character.
        /// </summary>
        private string _RxNameFirstChar;
        public string RxNameFirstChar
        {
            get { return _RxNameFirstChar; }
            set
            {
                if (value != _RxNameFirstChar)
                {
                    _RxNameFirstChar = value;
                    OnPropertyChanged("RxNameFirstChar");
                }
            }
        }

        private double _RxNameFirstCharFontSize;
        public double RxNameFirstCharFontSize
        {
            get { return _RxNameFirstCharFontSize; }
            set
            {
                if (value != _RxNameFirstCharFontSize)
                {
                    _RxNameFirstCharFontSize = value;
                    OnPropertyChanged("RxNameFirstCharFontSize");
                }
            }
        }

        /// <summary>
        /// Two independent switches for the normal grid and the connect-via-IP grid. Nothing here
        /// keeps them exclusive of each other.
        /// </summary>
        private Visibility _NormalRxGrdVisibility;
        public Visibility NormalRxGrdVisibility
        {
            get { return _NormalRxGrdVisibility; }
            set
            {
                if (value != _NormalRxGrdVisibility)
                {
                    _NormalRxGrdVisibility = value;
                    OnPropertyChanged("NormalRxGrdVisibility");
                }
            }
        }

        private Visibility _ConnectViaIpRxGrdVisibility;
        public Visibility ConnectViaIpRxGrdVisibility
        {
            get { return _ConnectViaIpRxGrdVisibility; }
            set
            {
                if (value != _ConnectViaIpRxGrdVisibility)
                {
                    _ConnectViaIpRxGrdVisibility = value;
                    OnPropertyChanged("ConnectViaIpRxGrdVisibility");
                }
            }
        }

        /// <summary>
        /// Stored without clamping to the 0 to 1 opacity range.
        /// </summary>
        private double _DropShadowEffectOpacity;
        public double DropShadowEffectOpacity
        {
            get { return _DropShadowEffectOpacity; }
            set
            {
                if (value != _DropShadowEffectOpacity)
                {
                    _DropShadowEffectOpacity = value;
                    OnPropertyChanged("DropShadowEffectOpacity");
                }
            }
        }

        /// <summary>
        /// Compared by reference, so a new brush of the same color still raises a change.
        /// </summary>
        private SolidColorBrush _OnlineStatus;
        public SolidColorBrush OnlineStatus
        {
            get { return _OnlineStatus; }
            set
            {
                if (value != _OnlineStatus)
                {
                    _OnlineStatus = value;
                    OnPropertyChanged("OnlineStatus");
                }
            }
        }

        private string _ReceiverName;
        public string ReceiverName
        {
            get { return _ReceiverName; }
            set
            {
                if (value != _ReceiverName)
                {
                    _ReceiverName = value;
                    OnPropertyChanged("ReceiverName");
                }
            }
        }

        private string _IpAddress;
        public string IpAddress
        {
            get { return _IpAddress; }
            set
            {
                if (value != _IpAddress)
                {
                    _IpAddress = value;
                    OnPropertyChanged("IpAddress");
                }
            }
        }

        /// <summary>
        /// Enums compare by their underlying number. A number cast to the enum without a named
        /// member is stored and announced like any other. FlipAccessControlMode, VersionInfo and
        /// PopupInAction behave the same way.
        /// </summary>
        private LornedexHeader.ReceiverType _ReceiverTypeProperty;
        public LornedexHeader.ReceiverType ReceiverTypeProperty
        {
            get { return _ReceiverTypeProperty; }
            set
            {
                if (value != _ReceiverTypeProperty)
                {
                    _ReceiverTypeProperty = value;
                    OnPropertyChanged("ReceiverTypeProperty");
                }
            }
        }

        private LornedexHeader.ePP_PPCast_FlipAccessControlMode _FlipAccessControlMode;
        public LornedexHeader.ePP_PPCast_FlipAccessControlMode FlipAccessControlMode
        {
            get { return _FlipAccessControlMode; }
            set
            {
                if (value != _FlipAccessControlMode)
                {
                    _FlipAccessControlMode = value;
                    OnPropertyChanged("FlipAccessControlMode");
                }
            }
        }

        /// <summary>
        /// Holds only the address. Replacing it does not free the block it pointed to, and neither
        /// does the item at any other time.
        /// </summary>
        private IntPtr _PointerDevicesParam;
        public IntPtr PointerDevicesParam
        {
            get { return _PointerDevicesParam; }
            set
            {
                if (value != _PointerDevicesParam)
                {
                    _PointerDevicesParam = value;
                    OnPropertyChanged("PointerDevicesParam");
                }
            }
        }

        private LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate _VersionInfo;
        public LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate VersionInfo
        {
            get { return _VersionInfo; }
            set
            {
                if (value != _VersionInfo)
                {
                    _VersionInfo = value;
                    OnPropertyChanged("VersionInfo");
                }
            }
        }

        /// <summary>
        /// Takes any int, 0 and negatives included, with no range check.
        /// </summary>
        private int _DisplayTimeOut;
        public int DisplayTimeOut
        {
            get { return _DisplayTimeOut; }
            set
            {
                if (value != _DisplayTimeOut)
                {
                    _DisplayTimeOut = value;
                    OnPropertyChanged("DisplayTimeOut");
                }
            }
        }

        /// <summary>
        /// A plain bool flag. Setting it to the value it already holds raises no notification, so a
        /// listener reacts only to real flips.
        /// </summary>
        private bool _IsClicked;
        public bool IsClicked
        {
            get { return _IsClicked; }
            set
            {
                if (value != _IsClicked)
                {
                    _IsClicked = value;
                    OnPropertyChanged("IsClicked");
                }
            }
        }

        private LornedexHeader.eRxPopup _PopupInAction;
        public LornedexHeader.eRxPopup PopupInAction
        {
            get { return _PopupInAction; }
            set
            {
                if (value != _PopupInAction)
                {
                    _PopupInAction = value;
                    OnPropertyChanged("PopupInAction");
                }
            }
        }
    }
}
