// Stand-in for the Silverlight BitmapImage.SetSource(Stream); WPF loads a BitmapImage from a
// stream between BeginInit and EndInit.
using System.IO;

namespace System.Windows.Media.Imaging
{
    public static class SilverlightBitmapImageExtensions
    {
        public static void SetSource(this BitmapImage image, Stream streamSource)
        {
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = streamSource;
            image.EndInit();
        }
    }
}
