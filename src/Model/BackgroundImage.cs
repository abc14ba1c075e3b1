/*
 * An internal bindable record of one background choice: the loaded image, the path it came from
 * and the brush that highlights it when selected. Each setter raises PropertyChanged only when the
 * new value differs. The name it raises is a string literal, so renaming a property without its
 * string stops bindings from updating.
 */
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CShare.Model
{
    class BackgroundImage : INotifyPropertyChanged
    {




        private BitmapImage background_Image;
        private string filePath;
        private System.Windows.Media.SolidColorBrush selectedItemColour;

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public BitmapImage Background_Image
        {
            get { return background_Image; }
            set
            {
                if (value != background_Image)
                {
                    background_Image = value;
                    this.OnPropertyChanged("Background_Image");
                }
            }
        }

        public string FilePath
        {
            get { return filePath; }
            set
            {
                // Strings compare by content, so an equal path built elsewhere raises nothing,
                // while null to text or back does raise.
                if (value != filePath)
                {
                    filePath = value;
                    this.OnPropertyChanged("FilePath");
                }
            }
        }

        public SolidColorBrush SelectedItemColour
        {
            get { return selectedItemColour; }
            set
            {
                // Brushes compare by reference: a fresh brush of the same colour raises a change,
                // while editing the stored brush's colour raises none here.
                if (value != selectedItemColour)
                {
                    selectedItemColour = value;
                    this.OnPropertyChanged("SelectedItemColour");
                }
            }
        }
    }
}
