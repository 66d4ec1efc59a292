/*
 * Turns a report DOM into one XAML string by overriding MarkupRenderer's hooks. PrepareBuffer
 * opens an outer Border, sized from the report's centimetre dimensions, with the embedded fonts as
 * resources and a vertical StackPanel. The header/footer, body and body-row hooks each open a
 * container that their Finalize partner closes. GetBlock writes each block as a positioned Border
 * holding a TextBlock and an optional image. ContentImage, FontResource and FontSourceBinding are
 * the types the markup names through the rp prefix, and ImageResource is a BitmapSource built from
 * Base64 text.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows;
using Solmevel.Silverlight.ReportGenerator.DOM;
using System.Windows.Markup;
using System.IO;
using System.Globalization;

namespace Solmevel.Silverlight.ReportGenerator
{
    /// <summary>
    /// A class for converting data to report.
    /// </summary>
    public class XamlRenderer : MarkupRenderer
    {
        public XamlRenderer()
        {
            // Sets 96 pixels per inch, the scale that every centimetre and millimetre conversion
            // below multiplies by.
            DPI = 96;
        }

        protected override void PrepareBuffer(StringBuilder buffer, Report reportDOM)
        {
            // The rp prefix maps to this assembly so the markup can name FontResource,
            // FontSourceBinding and ContentImage; whatever parses this XAML must be able to load
            // those types from it.
            buffer.Append("<Border xmlns:rp=\"clr-namespace:Solmevel.Silverlight.ReportGenerator;assembly=Solmevel.Silverlight.ReportGenerator\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" HorizontalAlignment=\"Left\" VerticalAlignment=\"Top\"");
            if (reportDOM.BackColor != null)
            {
                // A # is prepended to the stored colour, so hex digits such as FF0000 are written
                // as #FF0000.
                buffer.Append(" Background=\"#").Append(reportDOM.BackColor.Escape()).Append("\"");
            }
            if (reportDOM.Border != null)
            {
                // Only the border's general Thickness and Color are read here, not its per-side
                // values. Dividing by 25.4 treats the thickness as millimetres: 0.5 gives 0.5 × 96
                // / 25.4 ≈ 1.89 pixels on all four sides.
                if (reportDOM.Border.Thickness != null)
                {
                    buffer.Append(" BorderThickness=\"").Append(Convert.ToString(reportDOM.Border.Thickness * DPI / 25.4, CultureInfo.InvariantCulture)).Append("\"");
                }
                if (reportDOM.Border.Color != null)
                {
                    buffer.Append(" BorderBrush=\"#").Append(reportDOM.Border.Color.Escape()).Append("\"");
                }
            }
            // Width and Height are in centimetres: a 21 cm wide report becomes 96 × 21 / 2.54 ≈
            // 793.7 pixels. InvariantCulture keeps the dot as the decimal separator whatever the
            // machine's culture.
            buffer.Append(" Width=\"").Append(Convert.ToString(DPI * reportDOM.Width / 2.54f, CultureInfo.InvariantCulture)).Append("\" Height=\"").Append(Convert.ToString(DPI * reportDOM.Height / 2.54f, CultureInfo.InvariantCulture)).Append("\">");
            buffer.Append("<Border.Resources>");
            // Each embedded font becomes a FontResource keyed f plus its ID, with its bytes as
            // Base64 content. GetBlock refers to the same key through StaticResource using the
            // font's SourceID, so the prefix and the IDs must match in both places.
            foreach (ReportEmbededFont font in reportDOM.EmbededFonts)
            {
                buffer.Append("<rp:FontResource x:Key=\"f").Append(font.ID).Append("\">").Append(Convert.ToBase64String(font.Content)).Append("</rp:FontResource>");
            }
            buffer.Append("</Border.Resources>");
            // Content written after this point stacks vertically in this panel. FinalizeBuffer
            // closes the panel together with the outer Border.
            buffer.Append("<StackPanel Orientation=\"Vertical\">");
        }

        protected override void FinalizeBuffer(StringBuilder buffer, Report reportDOM)
        {
            // Must close exactly the StackPanel and Border that PrepareBuffer leaves open, in
            // reverse order.
            buffer.Append("</StackPanel></Border>");
        }

        protected override void GetBlock(StringBuilder buffer, int index, ReportBlock block)
        {
            // Canvas.Left and Canvas.Top place the block inside the Canvas opened by
            // PrepareHeaderFooter or PrepareBodyRow. For example, a Left of 1 cm puts the block 96
            // / 2.54 ≈ 37.8 pixels from the canvas edge.
            buffer.Append("<Border Canvas.Left=\"").Append(Convert.ToString(block.Left * DPI / 2.54f, CultureInfo.InvariantCulture)).Append("\" Canvas.Top=\"").Append(Convert.ToString(block.Top * DPI / 2.54f, CultureInfo.InvariantCulture)).Append("\" Width=\"").Append(Convert.ToString(block.Width * DPI / 2.54f, CultureInfo.InvariantCulture)).Append("\" Height=\"").Append(Convert.ToString(block.Height * DPI / 2.54f, CultureInfo.InvariantCulture)).Append("\"");
            if (block.BackColor != null)
            {
                buffer.Append(" Background=\"#").Append(block.BackColor.Escape()).Append("\"");
            }
            // Only the block's own Border is read here, not the inherited result of GetBorder, and
            // only its general thickness and colour, which use the same millimetre scale as the
            // outer border.
            if (block.Border != null)
            {
                if (block.Border.Thickness != null)
                {
                    buffer.Append(" BorderThickness=\"").Append(Convert.ToString(block.Border.Thickness * DPI / 25.4, CultureInfo.InvariantCulture)).Append("\"");
                }
                if (block.Border.Color != null)
                {
                    buffer.Append(" BorderBrush=\"#").Append(block.Border.Color.Escape()).Append("\"");
                }                
            }
            buffer.Append(">");
            // The Grid puts the text and the image in one cell so they overlap; the image comes
            // later in the markup and so is drawn above the text.
            buffer.Append("<Grid>");
            if (block.Content != null)
            {
                // Rotates the whole grid about the block's centre, which is half its pixel size: a
                // 4 cm wide block gives CenterX = 96 × 4 / 2.54 / 2 ≈ 75.6. The angle is written
                // as stored and read by RotateTransform in degrees.
                if (block.Content.Orientation.HasValue)
                {
                    // The rotation centre uses block.Width and block.Height with the same
                    // centimetre-to-pixel scale that is applied to the block's own size above.
                    buffer.Append("<Grid.RenderTransform><RotateTransform CenterX=\"").Append(Convert.ToString(block.Width * DPI / 2.54f / 2, CultureInfo.InvariantCulture)).Append("\" CenterY=\"").Append(Convert.ToString(block.Height * DPI / 2.54f / 2, CultureInfo.InvariantCulture)).Append("\" Angle=\"").Append(block.Content.Orientation).Append("\"/></Grid.RenderTransform>");
                }
                
                buffer.Append("<TextBlock");
                // Colour and font are resolved up the parent chain, so a block without its own
                // values inherits them. The nearest set ForeColor wins, and GetFont merges font
                // attributes one by one, with the nearer layer taking precedence.
                string foreColor = block.GetForeColor();
                if (foreColor != null)
                {
                    buffer.Append(" Foreground=\"#").Append(foreColor.Escape()).Append("\"");
                }
                ReportFont font = block.GetFont();
                if (font != null)
                {
                    if (!string.IsNullOrEmpty(font.Name))
                    {
                        buffer.Append(" FontFamily=\"").Append(font.Name.Escape()).Append("\"");
                    }
                    if (font.Size != null)
                    {
                        buffer.Append(" FontSize=\"").Append(Convert.ToString(font.Size, CultureInfo.InvariantCulture)).Append("\"");
                    }
                    // Only an explicit true adds Bold or Italic; false and null both leave the
                    // default weight and style.
                    if (font.Bold == true)
                    {
                        buffer.Append(" FontWeight=\"Bold\"");
                    }
                    if (font.Italic == true)
                    {
                        buffer.Append(" FontStyle=\"Italic\"");
                    }
                    // A Remote font adds no attribute. An Embeded font gets a FontSourceBinding
                    // pointing at the f-keyed FontResource that PrepareBuffer wrote; other source
                    // types add nothing.
                    switch (font.SourceType)
                    {
                        case SourceType.Remote:
                            break;
                        case SourceType.Embeded:
                            buffer.Append(" FontSource=\"{rp:FontSourceBinding Resource={StaticResource f").Append(font.SourceID).Append("}}\"");
                            break;
                    }
                }
                // Any alignment value not listed below adds no attribute, so the TextBlock keeps
                // its default alignment.
                if (block.Content.HorizontalAlign != null)
                {
                    switch (block.Content.HorizontalAlign)
                    {
                        case HorizontalAlign.Left:
                            buffer.Append(" HorizontalAlignment=\"Left\"");
                            break;
                        case HorizontalAlign.Center:
                            buffer.Append(" HorizontalAlignment=\"Center\"");
                            break;
                        case HorizontalAlign.Right:
                            buffer.Append(" HorizontalAlignment=\"Right\"");
                            break;
                    }
                }
                // VerticalAlign.Middle is written as Center, the XAML name for that position.
                if (block.Content.VerticalAlign != null)
                {
                    switch (block.Content.VerticalAlign)
                    {
                        case VerticalAlign.Top:
                            buffer.Append(" VerticalAlignment=\"Top\"");
                            break;
                        case VerticalAlign.Middle:
                            buffer.Append(" VerticalAlignment=\"Center\"");
                            break;
                        case VerticalAlign.Bottom:
                            buffer.Append(" VerticalAlignment=\"Bottom\"");
                            break;
                    }
                }
                // An explicit Formatting string wins. Without one, the Date, Time and DateTime
                // functions get the patterns below; any other function leaves format null, which
                // makes IFormattable fall back to its general format.
                string format = null;
                object value = GetFunctionValue(block);
                if (block.Content.Formatting == null)
                {
                    if (block.Content.Function!=null)
                    {
                        switch(block.Content.Function.Value)
                        {
                            case FunctionType.Date:
                                format = "yyyy/MM/dd";
                                break;
                            case FunctionType.Time:
                                format = "HH:mm:ss";
                                break;
                            case FunctionType.DateTime:
                                format = "yyyy/MM/dd HH:mm:ss";
                                break;
                        }
                    }
                } 
                else 
                {
                    format = block.Content.Formatting;
                }
                buffer.Append(" Text=\"");
                // Without a FormatterID, the value is formatted with the chosen pattern and a null
                // provider, which means the current culture. With one, the ICustomFormatter
                // registered under that ID in Formatters builds the text from the same pattern.
                // Either way the result is then cast to string and written into the Text
                // attribute.
                if (block.Content.FormatterID == null)
                {
                    if (value is IFormattable)
                    {
                        value = ((IFormattable)value).ToString(format, null);
                    }
                    else if (value != null)
                    {
                        value = value.ToString();
                    }
                }
                else
                {
                    ICustomFormatter formatter = Formatters[block.Content.FormatterID.Value];    
                    value = formatter.Format(format, value, null);
                }
                buffer.Append(((string)value).Escape());
                buffer.Append("\"/>");
            }
            
            // The image goes in as the ContentImage element's content, which its ContentProperty
            // maps to ImageContent, so the text written here has to be Base64 image data for
            // anything to show.
            if (block.BackgroundImage != null)
            {
                buffer.Append("<rp:ContentImage");
                if (block.BackgroundImage.Style != null)
                {
                    // The Stretch style maps to Fill and None maps to None; any other style
                    // becomes Uniform. Each branch also closes the start tag. With no style the
                    // attribute is left out and the inner Image keeps its own default.
                    switch (block.BackgroundImage.Style.Value)
                    {
                        case ImageDrawStyle.None:
                            buffer.Append(" Stretch=\"None\">"); 
                            break;
                        case ImageDrawStyle.Stretch:
                            buffer.Append(" Stretch=\"Fill\">");
                            break;
                        default:
                            buffer.Append(" Stretch=\"Uniform\">"); 
                            break;
                    }
                }
                else
                {
                    buffer.Append(">");
                }
                
                string value = null;
                // Embeded images carry raw bytes that are Base64-encoded here. DataBound and
                // Parameter images are cast to string and written as they are, so they have to
                // hold Base64 already. Function is rejected with an exception.
                switch (block.BackgroundImage.ContentType)
                {
                    case ContentType.Embeded:
                        value = Convert.ToBase64String(block.BackgroundImage.Content);
                        break;
                    case ContentType.DataBound:
                        value = (string)GetRowFieldValue(block.BackgroundImage.TargetID.Value);
                        break;
                    case ContentType.Function:
                        throw new InvalidOperationException("The function enumeration is not valid for this element.");
                    case ContentType.Parameter:
                        value = (string)Parameters[block.BackgroundImage.TargetID.Value];
                        break;
                }
                // A null value leaves the ContentImage without content, so it shows no image.
                if (value != null)
                {
                    buffer.Append(value.Escape());
                }
                buffer.Append("</rp:ContentImage>");
            }

            buffer.Append("</Grid></Border>");
        }

        /// <summary>
        /// Headers and footers stretch across the report's width and get a fixed height from their
        /// centimetre Height. Their blocks are placed in the Canvas opened here, which
        /// FinalizeHeaderFooter closes.
        /// </summary>
        protected override void PrepareHeaderFooter(StringBuilder buffer, ReportSection headerFooter)
        {
            buffer.Append("<Border HorizontalAlignment=\"Stretch\"");
            if (headerFooter.BackColor != null)
            {
                buffer.Append(" Background=\"#").Append(headerFooter.BackColor.Escape()).Append("\"");
            }
            if (headerFooter.Border != null)
            {
                if (headerFooter.Border.Thickness != null)
                {
                    buffer.Append(" BorderThickness=\"").Append(Convert.ToString(headerFooter.Border.Thickness * DPI / 25.4, CultureInfo.InvariantCulture)).Append("\"");
                }
                if (headerFooter.Border.Color != null)
                {
                    buffer.Append(" BorderBrush=\"#").Append(headerFooter.Border.Color.Escape()).Append("\"");
                }
            }
            buffer.Append(" Height=\"").Append(Convert.ToString(headerFooter.Height * DPI / 2.54f, CultureInfo.InvariantCulture)).Append("\">");
            buffer.Append("<Canvas>");
        }

        protected override void FinalizeHeaderFooter(StringBuilder buffer, ReportSection headerFooter)
        {
            buffer.Append("</Canvas></Border>");
        }

        protected override void PrepareBodyRow(StringBuilder buffer, int index, ReportSimpleBody body)
        {
            // A Canvas does not size itself to its children, so this explicit height is what gives
            // each row its space in a vertical stack; a 1 cm body height gives about 37.8 pixels
            // per row.
            buffer.Append("<Canvas Height=\"").Append(Convert.ToString(body.Height * DPI / 2.54f, CultureInfo.InvariantCulture)).Append("\">");
        }

        protected override void FinalizeBodyRow(StringBuilder buffer, int index, ReportSimpleBody body)
        {
            buffer.Append("</Canvas>");
        }

        /// <summary>
        /// Unlike a header, the body Border has no fixed height; it grows with whatever is placed
        /// in its StackPanel, which FinalizeBody closes.
        /// </summary>
        protected override void PrepareBody(StringBuilder buffer, ReportSimpleBody body)
        {
            buffer.Append("<Border HorizontalAlignment=\"Stretch\"");
            if (body.BackColor != null)
            {
                buffer.Append(" Background=\"#").Append(body.BackColor.Escape()).Append("\"");
            }
            if (body.Border != null)
            {
                if (body.Border.Thickness != null)
                {
                    buffer.Append(" BorderThickness=\"").Append(Convert.ToString(body.Border.Thickness * DPI / 25.4, CultureInfo.InvariantCulture)).Append("\"");
                }
                if (body.Border.Color != null)
                {
                    buffer.Append(" BorderBrush=\"#").Append(body.Border.Color.Escape()).Append("\"");
                }
            }
            buffer.Append(">");
            buffer.Append("<StackPanel Orientation=\"Vertical\">");
        }

        protected override void FinalizeBody(StringBuilder buffer, ReportSimpleBody body)
        {
            buffer.Append("</StackPanel></Border>");
        }
    }

    /// <summary>
    /// A resource class for Bitmap image.
    /// </summary>
    [ContentProperty("Content")]
    public class ImageResource : BitmapSource
    {
        /// <summary>
        /// Holds the text exactly as it was set, even when that text fails to decode.
        /// </summary>
        private string _content;
        // WPF form: the decoded image that this source shows; Silverlight set it through SetSource.
        private BitmapSource _frame;

        private void SetSource(Stream stream)
        {
            // BitmapCacheOption.OnLoad reads the whole image during Create, so the caller can
            // dispose the stream right afterwards. A null stream clears the frame.
            _frame = stream == null ? null : BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }

        /// <summary>
        /// Freezable needs this override to make new instances of this type when it clones.
        /// </summary>
        protected override Freezable CreateInstanceCore() { return new ImageResource(); }
        /// <summary>
        /// Without a frame, the source reports 0×0 pixels, 96 DPI, the default pixel format and no
        /// palette.
        /// </summary>
        public override int PixelWidth { get { return _frame == null ? 0 : _frame.PixelWidth; } }
        public override int PixelHeight { get { return _frame == null ? 0 : _frame.PixelHeight; } }
        public override double DpiX { get { return _frame == null ? 96 : _frame.DpiX; } }
        public override double DpiY { get { return _frame == null ? 96 : _frame.DpiY; } }
        public override PixelFormat Format { get { return _frame == null ? PixelFormats.Default : _frame.Format; } }
        public override BitmapPalette Palette { get { return _frame == null ? null : _frame.Palette; } }
        public override void CopyPixels(Int32Rect sourceRect, Array pixels, int stride, int offset) { _frame.CopyPixels(sourceRect, pixels, stride, offset); }

        /// <summary>
        /// Gets or sets the image content.
        /// </summary>
        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
                byte[] data = null;
                // Invalid Base64 is ignored and clears the frame. A failure inside SetSource is
                // ignored too, and because the assignment never runs, the previous frame stays in
                // place.
                try
                {
                    data = Convert.FromBase64String(_content);
                }
                catch
                {
                }
                if (data == null)
                {
                    SetSource(null);
                }
                else
                {
                    try
                    {
                        using (MemoryStream ms = new MemoryStream(data))
                        {
                            SetSource(ms);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }

    /// <summary>
    /// An image control for Base64 encoded images.
    /// </summary>
    [ContentProperty("ImageContent")]
    public class ContentImage : ContentPresenter
    {
        private string _content;
        private Image _imgControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentImage"/> class.
        /// </summary>
        public ContentImage()
        {
            _imgControl = new Image() 
            { 
                VerticalAlignment = VerticalAlignment.Stretch, 
                HorizontalAlignment = HorizontalAlignment.Stretch
            };
            // The Image is installed once as the presenter's content; the hidden Content property
            // below keeps it from being replaced.
            base.Content = _imgControl;
        }

        /// <summary>
        /// Gets or sets the source of the image as Base64 encoded string.
        /// </summary>
        public string ImageContent
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
                byte[] data = null;
                BitmapImage imageSource = null;
                // Invalid Base64 leaves imageSource null, which clears any earlier image. Valid
                // data is loaded into a new BitmapImage on every set.
                try
                {
                    data = Convert.FromBase64String(_content);
                }
                catch
                {
                }
                if (data != null)
                {
                    imageSource = new BitmapImage();
                    using (MemoryStream ms = new MemoryStream(data))
                    {
                        imageSource.SetSource(ms);
                    }
                }
                _imgControl.Source = imageSource;
            }
        }

        /// <summary>
        /// Gets or sets a value defining the resizing behavior of the image.
        /// </summary>
        [System.ComponentModel.DefaultValue(Stretch.Uniform)]
        public Stretch Stretch
        {
            get
            {
                // Forwards to the inner Image; this is what the Stretch attribute written by
                // GetBlock ends up setting.
                return _imgControl.Stretch;
            }
            set
            {
                _imgControl.Stretch = value;
            }
        }

        /// <summary>
        /// Hides the presenter's Content so that nothing can swap out the inner Image: reads return
        /// null and writes throw NotSupportedException.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public new object Content
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// A resource class to wrap a font resource type.
    /// </summary>
    [ContentProperty("Content")]
    public class FontResource
    {
        private FontSource _fontSource;
        /// <summary>
        /// The stream stays open for as long as the FontSource built on it is in use. It is
        /// disposed only when new valid data replaces it.
        /// </summary>
        private Stream _stream;
        private string _content;

        /// <summary>
        /// Gets or sets the content of the font resource.
        /// </summary>
        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                // Setting the same string again is ignored, so the font is not rebuilt.
                if (_content != value)
                {
                    _content = value;
                    byte[] data = null;
                    try
                    {
                        data = Convert.FromBase64String(_content);
                    }
                    catch
                    {
                    }
                    // Invalid Base64 clears the font but leaves the earlier stream as it is.
                    if (data == null)
                    {
                        _fontSource = null;
                    }
                    else
                {
                        if (_stream != null)
                        {
                            _stream.Dispose();
                        }
                        _stream = new MemoryStream(data);
                        _fontSource = new FontSource(_stream);
                    }
                }                
            }
        }

        /// <summary>
        /// Gets the underlying font resource.
        /// </summary>
        public FontSource Font
        {
            get
            { 
                return _fontSource; 
            }
        }
    }

    /// <summary>
    /// A binding class for FontResource.
    /// </summary>
    public class FontSourceBinding : System.Xaml.IMarkupExtension<FontSource>
    {
        private string _url;

        public FontSourceBinding()
        {
        }


        /// <summary>
        /// Gets or sets the font resource.
        /// </summary>
        public FontResource Resource
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the URL pointing to the desired font resource.
        /// </summary>
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        /// <summary>
        /// Returns the font resource instance.
        /// </summary>
        /// <param name="serviceProvider">Service provider.</param>
        public FontSource ProvideValue(IServiceProvider serviceProvider)
        {
            // Only Resource is read here. If the StaticResource lookup supplies no FontResource,
            // the result is null.
            if (Resource == null)
            {
                return null;
            }
            return Resource.Font;
        }
    }

}
