/*
 * Keeps, for each participant, identity values (name, address, engine pointer, host and self
 * flags) alongside the look values its item template binds to: circle size, radius and border,
 * font sizes, brushes and a set of Visibility switches. Every property follows one pattern: a
 * private backing field, a getter, and a setter that compares, stores and then raises
 * PropertyChanged under the property's name as a literal string. Binding refreshes come only from
 * these setters, so writing a backing field directly leaves the view stale.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace CShare.Model
{
    /// <summary>
    /// One participant row of the attendee and leave-session lists (ParticipantCollection). IsHost and
    /// IsSelfIP use 1 for true, as the engine sends them. Each setter raises PropertyChanged only when
    /// the value really changes. The make-host option starts collapsed, so only the row the host selects
    /// shows it.
    /// </summary>
    public class ParticipantItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until something subscribes, such as a WPF binding, which is why
        /// OnPropertyChanged checks it first.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first. A handler removed on another thread between
            // the check and the call then cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // The name must match the property name exactly. A misspelt name raises no error,
                // but the bound value is never refreshed.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string _ParticipantName;
        public string ParticipantName
        {
            get { return _ParticipantName; }
            set
            {
                // Strings compare by value, so assigning an equal string raises nothing. Going
                // from null to empty, or back, still counts as a change.
                if (value != _ParticipantName)
                {
                    _ParticipantName = value;
                    OnPropertyChanged("ParticipantName");
                }
            }
        }

        /// <summary>
        /// Kept only as an address; equality is by that address. This class does not free what the
        /// pointer refers to.
        /// </summary>
        private IntPtr _pSender;
        public IntPtr pSender
        {
            get { return _pSender; }
            set
            {
                if (value != _pSender)
                {
                    _pSender = value;
                    OnPropertyChanged("pSender");
                }
            }
        }

        private string _PcIp;
        public string PcIp
        {
            get { return _PcIp; }
            set
            {
                if (value != _PcIp)
                {
                    _PcIp = value;
                    OnPropertyChanged("PcIp");
                }
            }
        }

        /// <summary>
        /// Any byte is stored as given; the setter does not clamp it to 0 or 1. IsSelfIP behaves
        /// the same way.
        /// </summary>
        private byte _IsHost;
        public byte IsHost
        {
            get { return _IsHost; }
            set
            {
                if (value != _IsHost)
                {
                    _IsHost = value;
                    OnPropertyChanged("IsHost");
                }
            }
        }

        private byte _IsSelfIP;
        public byte IsSelfIP
        {
            get { return _IsSelfIP; }
            set
            {
                if (value != _IsSelfIP)
                {
                    _IsSelfIP = value;
                    OnPropertyChanged("IsSelfIP");
                }
            }
        }

        private string _MeText;
        public string MeText
        {
            get { return _MeText; }
            set
            {
                if (value != _MeText)
                {
                    _MeText = value;
                    OnPropertyChanged("MeText");
                }
            }
        }

        /// <summary>
        /// CornerRadius and Thickness are structs compared field by field through their ==
        /// operators. A new value with equal sides therefore raises nothing.
        /// </summary>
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

        /// <summary>
        /// Doubles compare exactly. Because NaN never equals itself, assigning NaN raises
        /// PropertyChanged every time, even when NaN is already stored.
        /// </summary>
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
        /// Takes any string, null and empty included, and does not cut it down to one character.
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

        private double _RxNameFirstCharFontSizeLeavePopup;
        public double RxNameFirstCharFontSizeLeavePopup
        {
            get { return _RxNameFirstCharFontSizeLeavePopup; }
            set
            {
                if (value != _RxNameFirstCharFontSizeLeavePopup)
                {
                    _RxNameFirstCharFontSizeLeavePopup = value;
                    OnPropertyChanged("RxNameFirstCharFontSizeLeavePopup");
                }
            }
        }

        private double _RxParticipantNameFontSizeLeavePopup;
        public double RxParticipantNameFontSizeLeavePopup
        {
            get { return _RxParticipantNameFontSizeLeavePopup; }
            set
            {
                if (value != _RxParticipantNameFontSizeLeavePopup)
                {
                    _RxParticipantNameFontSizeLeavePopup = value;
                    OnPropertyChanged("RxParticipantNameFontSizeLeavePopup");
                }
            }
        }

        /// <summary>
        /// Visible is the Visibility enum's zero value, so each switch without an initializer reads
        /// Visible until it is set.
        /// </summary>
        private Visibility _AttendeesHostRowVisibility;
        public Visibility AttendeesHostRowVisibility
        {
            get { return _AttendeesHostRowVisibility; }
            set
            {
                if (value != _AttendeesHostRowVisibility)
                {
                    _AttendeesHostRowVisibility = value;
                    OnPropertyChanged("AttendeesHostRowVisibility");
                }
            }
        }

        private Visibility _StreamControlVisibility;
        public Visibility StreamControlVisibility
        {
            get { return _StreamControlVisibility; }
            set
            {
                if (value != _StreamControlVisibility)
                {
                    _StreamControlVisibility = value;
                    OnPropertyChanged("StreamControlVisibility");
                }
            }
        }

        private Visibility _AnnotateVisibility;
        public Visibility AnnotateVisibility
        {
            get { return _AnnotateVisibility; }
            set
            {
                if (value != _AnnotateVisibility)
                {
                    _AnnotateVisibility = value;
                    OnPropertyChanged("AnnotateVisibility");
                }
            }
        }

        private Visibility _ViewLayoutVisibility;
        public Visibility ViewLayoutVisibility
        {
            get { return _ViewLayoutVisibility; }
            set
            {
                if (value != _ViewLayoutVisibility)
                {
                    _ViewLayoutVisibility = value;
                    OnPropertyChanged("ViewLayoutVisibility");
                }
            }
        }

        private Visibility _SaveWhiteBoardVisibility;
        public Visibility SaveWhiteBoardVisibility
        {
            get { return _SaveWhiteBoardVisibility; }
            set
            {
                if (value != _SaveWhiteBoardVisibility)
                {
                    _SaveWhiteBoardVisibility = value;
                    OnPropertyChanged("SaveWhiteBoardVisibility");
                }
            }
        }

        /// <summary>
        /// The Normal and Checked switches for the host stream-control checkbox are independent
        /// fields. Nothing here keeps them opposite, so both can be Visible at once if a caller
        /// sets them so.
        /// </summary>
        private Visibility _HostStreamControlCheckboxNormalVisibility;
        public Visibility HostStreamControlCheckboxNormalVisibility
        {
            get { return _HostStreamControlCheckboxNormalVisibility; }
            set
            {
                if (value != _HostStreamControlCheckboxNormalVisibility)
                {
                    _HostStreamControlCheckboxNormalVisibility = value;
                    OnPropertyChanged("HostStreamControlCheckboxNormalVisibility");
                }
            }
        }

        private Visibility _HostStreamControlCheckboxCheckedVisibility;
        public Visibility HostStreamControlCheckboxCheckedVisibility
        {
            get { return _HostStreamControlCheckboxCheckedVisibility; }
            set
            {
                if (value != _HostStreamControlCheckboxCheckedVisibility)
                {
                    _HostStreamControlCheckboxCheckedVisibility = value;
                    OnPropertyChanged("HostStreamControlCheckboxCheckedVisibility");
                }
            }
        }

        private Visibility _ItemUnderLineVisibility;
        public Visibility ItemUnderLineVisibility
        {
            get { return _ItemUnderLineVisibility; }
            set
            {
                if (value != _ItemUnderLineVisibility)
                {
                    _ItemUnderLineVisibility = value;
                    OnPropertyChanged("ItemUnderLineVisibility");
                }
            }
        }

        /// <summary>
        /// Set by the field initializer, so a new item already reads Collapsed before any binding
        /// asks for it.
        /// </summary>
        private Visibility _MakeHostVisibility = Visibility.Collapsed;
        public Visibility MakeHostVisibility
        {
            get { return _MakeHostVisibility; }
            set
            {
                if (value != _MakeHostVisibility)
                {
                    _MakeHostVisibility = value;
                    OnPropertyChanged("MakeHostVisibility");
                }
            }
        }

        /// <summary>
        /// Brushes compare by reference. A different SolidColorBrush object of the same color still
        /// counts as a change and raises PropertyChanged. SelectedItemLeavePopup works the same
        /// way.
        /// </summary>
        private SolidColorBrush _SelectedItemParticipantList;
        public SolidColorBrush SelectedItemParticipantList
        {
            get { return _SelectedItemParticipantList; }
            set
            {
                if (value != _SelectedItemParticipantList)
                {
                    _SelectedItemParticipantList = value;
                    OnPropertyChanged("SelectedItemParticipantList");
                }
            }
        }

        private SolidColorBrush _SelectedItemLeavePopup;
        public SolidColorBrush SelectedItemLeavePopup
        {
            get { return _SelectedItemLeavePopup; }
            set
            {
                if (value != _SelectedItemLeavePopup)
                {
                    _SelectedItemLeavePopup = value;
                    OnPropertyChanged("SelectedItemLeavePopup");
                }
            }
        }
    }
}
