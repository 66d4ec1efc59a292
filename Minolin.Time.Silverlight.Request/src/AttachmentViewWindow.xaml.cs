/*
 * Shows an attachment image in a dialog where the user drags to scroll and uses buttons to zoom in
 * 10% steps. Mouse-down stores a start point in the view model, and mouse-move scrolls by the
 * distance from that point. Mouse-up or leave clears the point and saves the scroll offsets so the
 * next drag continues from there. The bitmap's pixel size is kept as the zoom-in limit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Solmevel.Silverlight;
using System.Windows.Media.Imaging;
using System.Windows.Data;

namespace Minolin.Time.Silverlight.Request
{
    public partial class AttachmentViewWindow : ChildWindow
    {
        private AttachmentViewModel prvViewModel;
        private IValueConverter prvImageConverter;

        public AttachmentViewWindow(byte[] image)
        {
            InitializeComponent();

            prvImageConverter = Resources["ImageConverter"] as IValueConverter;
            // The resource converter turns the byte array into an image, and the cast expects a
            // BitmapImage back.
            BitmapImage bitmap = (BitmapImage)prvImageConverter.Convert(image, typeof(ImageSource), null, null);
            uxImage.Height = bitmap.PixelHeight;
            uxImage.Width = bitmap.PixelWidth;
            prvViewModel = new AttachmentViewModel(bitmap);
            this.DataContext = prvViewModel;
            // The original pixel size serves as the upper bound for zooming in.
            prvViewModel.DefaultPoint  = new Point((double)bitmap.PixelWidth , (double)bitmap.PixelHeight );

            

        }

        private void uxBackButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void uxImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (prvViewModel.Point.HasValue)
            {
                Point newPoint = e.GetPosition(this);
                // The new offset is the stored offset minus the pointer's travel. With HOffset
                // 100, start X 200 and current X 250, the view scrolls to 50, so the image follows
                // the pointer.
                uxScrollViewer.ScrollToHorizontalOffset(-(
                    (newPoint.X - prvViewModel.Point.Value.X) + (-prvViewModel.HOffset)));
                uxScrollViewer.ScrollToVerticalOffset(-(
                    (newPoint.Y - prvViewModel.Point.Value.Y) + (-prvViewModel.VOffset)));
            }
        }

        private void uxImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            prvViewModel.Point = e.GetPosition(this);
        }

        private void uxImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            prvViewModel.Point = default(Point?);
            // Without these saved offsets, the next drag would jump back to the previous starting
            // offset.
            prvViewModel.HOffset = uxScrollViewer.HorizontalOffset;
            prvViewModel.VOffset = uxScrollViewer.VerticalOffset;
        }

        private void uxImage_MouseLeave(object sender, MouseEventArgs e)
        {
            prvViewModel.Point = default(Point?);
            prvViewModel.HOffset = uxScrollViewer.HorizontalOffset;
            prvViewModel.VOffset = uxScrollViewer.VerticalOffset;
        }

        //Scale Down to 90%
        private void uxZoomOutButton_Click(object sender, RoutedEventArgs e)
        {
            // The image shrinks only while either side is above its floor. For example, 800 by 500
            // becomes 720 by 450.
            if (uxImage.Height > 400 || uxImage.Width > 600)
            {
                uxImage.Width = uxImage.Width * 0.9;
                uxImage.Height = uxImage.Height * 0.9;
            }
        }

        //Scale Up to 110%
        private void uxZoomInButton_Click(object sender, RoutedEventArgs e)
        {
            // The image grows only while both sides are below the pixel size, and one step can
            // pass it: a width of 950 against 1000 becomes 1045.
            if (prvViewModel.DefaultPoint.X > uxImage.Width && prvViewModel.DefaultPoint.Y > uxImage.Height )
            {
                uxImage.Width = uxImage.Width * 1.1;
                uxImage.Height = uxImage.Height * 1.1;
            }
        }
    }
}
