/*
 * Turns image bytes from a binding source into a BitmapImage for display; ConvertBack always
 * yields null, so the converter only suits one-way bindings. EmptyImage, set in markup, is copied
 * onto the Binding's FallbackValue and TargetNullValue when the extension is provided, so a null
 * source or a failed binding shows that image instead.
 */
using System;
using System.IO;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace Solmevel.Silverlight.Markup
{
    /// <summary>
    /// Convert a byte array to an ImageSource and vice versa
    /// </summary>
    public class ImageConverter : ConverterExtension<Byte[], ImageSource>
    {
        #region Overrides

        public ImageSource EmptyImage { get; set; }


        protected override ImageSource Convert(byte[] value, object[] parameters, System.Globalization.CultureInfo culture)
        {
            BitmapImage result = null;
            if (value != null)
            {
                result = new BitmapImage();
                // The whole array is wrapped from index 0, and the stream is disposed once
                // SetSource returns.
                using (var stream = new MemoryStream(value, 0, value.Length))
                {
                    result.SetSource(stream);
                }
            }
            return result;
        }


        protected override void Initialize()
        {
            // TargetObject is only a Binding when the extension is written as that Binding's
            // Converter; in any other place nothing is changed.
            if (TargetObject != null)
            {
                var binding = TargetObject;
                binding.FallbackValue = EmptyImage;
                binding.TargetNullValue = EmptyImage;
            }
        }

        protected override byte[] ConvertBack(ImageSource value, object[] parameters, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion Overrides
    }
}
