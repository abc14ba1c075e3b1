/*
 * Holds an annotation preview image and its index so a bound view refreshes when either is
 * replaced. Each setter stores a new value and raises PropertyChanged with the property's name
 * only when it differs, so reassigning the same image or index raises nothing.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;


namespace CShare.Model
{
    public class AnnotationThumbnail : INotifyPropertyChanged
    {


        private BitmapImage imageAnnotationThumbnail;
        private int annotationThumbnailIndexID;


        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public BitmapImage ImageAnnotationThumbnail
        {
            get { return imageAnnotationThumbnail; }
            set
            {
                // The image is compared by reference, so a different BitmapImage object showing
                // the same picture still counts as a change.
                if (value != imageAnnotationThumbnail)
                {
                    imageAnnotationThumbnail = value;
                    OnPropertyChanged("ImageAnnotationThumbnail");
                }
            }
        }

        public int AnnotationThumbnailIndexID
        {
            get { return annotationThumbnailIndexID; }
            set
            {
                if (value != annotationThumbnailIndexID)
                {
                    annotationThumbnailIndexID = value;
                    OnPropertyChanged("AnnotationThumbnailIndexID");
                }
            }
        }


    }
}
