// Stand-in for the FluxJpeg.Core encoder (FJ.Core) that the Silverlight client used to turn a
// captured image into JPEG bytes: an image is its colour model and one [x, y] byte plane per
// channel, and the encoder writes it to a stream at a quality from 0 to 100. The encoding itself
// is WPF's JpegBitmapEncoder.
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FluxJpeg.Core
{
    public enum ColorSpace
    {
        Gray,
        YCbCr,
        RGB
    }

    public class ColorModel
    {
        public ColorSpace colorspace;
    }

    public class Image
    {
        public Image(ColorModel cm, byte[][,] raster)
        {
            ColorModel = cm;
            Raster = raster;
        }

        public ColorModel ColorModel { get; private set; }

        public byte[][,] Raster { get; private set; }

        public int Width
        {
            get { return Raster[0].GetLength(0); }
        }

        public int Height
        {
            get { return Raster[0].GetLength(1); }
        }
    }
}

namespace FluxJpeg.Core.Encoder
{
    public class JpegEncoder
    {
        private readonly Image image;
        private readonly int quality;
        private readonly Stream output;

        public JpegEncoder(Image image, int quality, Stream outStream)
        {
            this.image = image;
            this.quality = quality;
            this.output = outStream;
        }

        public void Encode()
        {
            int w = image.Width, h = image.Height;
            bool gray = image.Raster.Length == 1;
            int channels = gray ? 1 : 3;
            byte[] pixels = new byte[w * h * channels];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    for (int c = 0; c < channels; c++)
                        pixels[(y * w + x) * channels + c] = image.Raster[c][x, y];
            BitmapSource source = BitmapSource.Create(w, h, 96, 96, gray ? PixelFormats.Gray8 : PixelFormats.Rgb24, null, pixels, w * channels);
            JpegBitmapEncoder encoder = new JpegBitmapEncoder { QualityLevel = System.Math.Max(1, System.Math.Min(100, quality)) };
            encoder.Frames.Add(BitmapFrame.Create(source));
            encoder.Save(output);
        }
    }
}
