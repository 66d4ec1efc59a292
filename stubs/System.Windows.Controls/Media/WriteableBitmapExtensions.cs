// Stand-in for the Silverlight WriteableBitmap members WPF lacks: Pixels (premultiplied ARGB, one
// int a pixel), Render(element, transform) and Invalidate.
using System.Windows.Media;

namespace System.Windows.Media.Imaging
{
    public static class SilverlightWriteableBitmapExtensions
    {
        extension(WriteableBitmap bitmap)
        {
            public int[] Pixels
            {
                get
                {
                    // Gives a copy, unlike Silverlight's Pixels: writes to it never reach the
                    // bitmap.
                    int[] pixels = new int[bitmap.PixelWidth * bitmap.PixelHeight];
                    bitmap.CopyPixels(pixels, bitmap.PixelWidth * 4, 0);
                    return pixels;
                }
            }

            public void Render(UIElement element, Transform transform)
            {
                RenderTargetBitmap target = new RenderTargetBitmap(bitmap.PixelWidth, bitmap.PixelHeight, 96, 96, PixelFormats.Pbgra32);
                DrawingVisual visual = new DrawingVisual();
                using (DrawingContext context = visual.RenderOpen())
                {
                    if (transform != null) context.PushTransform(transform);
                    context.DrawRectangle(new VisualBrush(element), null, new Rect(element.RenderSize));
                }
                target.Render(visual);
                int[] pixels = new int[bitmap.PixelWidth * bitmap.PixelHeight];
                target.CopyPixels(pixels, bitmap.PixelWidth * 4, 0);
                bitmap.WritePixels(new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight), pixels, bitmap.PixelWidth * 4, 0);
            }

            public void Invalidate()
            {
            }
        }
    }
}
