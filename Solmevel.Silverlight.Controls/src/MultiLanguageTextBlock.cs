using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// Shows text stored in several languages, as &lt;rs&gt;&lt;fa&gt;…&lt;/fa&gt;&lt;en&gt;…&lt;/en&gt;&lt;/rs&gt;
    /// blocks, in the current UI language (or the first language a block has). Plain text is shown
    /// as it is.
    /// </summary>
    public class MultiLanguageTextBlock : ContentControl
    {
        /// <summary>
        /// The lazy match ends each block at its first &lt;/rs&gt;, so
        /// "a&lt;rs&gt;…&lt;/rs&gt;b&lt;rs&gt;…&lt;/rs&gt;" yields two blocks. Singleline lets a
        /// block span lines.
        /// </summary>
        private static readonly Regex Block = new Regex(@"<rs>.*?</rs>", RegexOptions.Singleline);

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(MultiLanguageTextBlock),
            new PropertyMetadata(null, (o, e) => ((MultiLanguageTextBlock)o).prvTextBlock.Text = Translate((string)e.NewValue)));

        private readonly TextBlock prvTextBlock = new TextBlock();

        public MultiLanguageTextBlock()
        {
            Content = prvTextBlock;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public TextWrapping TextWrapping
        {
            get { return prvTextBlock.TextWrapping; }
            set { prvTextBlock.TextWrapping = value; }
        }

        private static string Translate(string value)
        {
            if (value == null)
                return null;
            // Languages are matched by two-letter code: for example "fa" picks the <fa> element.
            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return Block.Replace(value, n =>
            {
                // Each block must be well-formed XML, or XElement.Parse throws. For example, an
                // unescaped & in a block throws.
                var texts = XElement.Parse(n.Value).Elements().ToList();
                var text = texts.FirstOrDefault(m => m.Name.LocalName == language) ?? texts.FirstOrDefault();
                // A block with no child elements is replaced by empty text.
                return text == null ? string.Empty : text.Value;
            });
        }
    }
}
