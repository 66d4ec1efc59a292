/*
 * Holds the attachment viewer's state: the bitmap, which raises change notification, and plain
 * drag and zoom values that the window reads and writes directly.
 */
using Solmevel.Silverlight;
using System.Windows.Media.Imaging;

namespace Minolin.Time.Silverlight.Request
{
    public class AttachmentViewModel:NotifyPropertyChanged
    {

        public AttachmentViewModel(BitmapImage image)
        {
            Image = image;
           
        }
        public BitmapImage Image
        {
            get
            {
                return GetValue<BitmapImage>("Image");
            }
            set
            {
                SetValue<BitmapImage>("Image", value);
            }
        }
        /// <summary>
        /// Where the current drag started. It is null while no drag is in progress.
        /// </summary>
        public System.Windows.Point? Point { get; set; }
        public System.Windows.Point DefaultPoint { get; set; }

        public double VOffset { get; set; }

        public double HOffset { get; set; }
     
    }
}
