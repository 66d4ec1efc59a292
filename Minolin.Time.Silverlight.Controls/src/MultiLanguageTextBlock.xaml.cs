/*
 * Resolves text that may hold several translations, each an <rs> block with one child element per
 * language code, to one language, and shows it in the inner uxTextBlock. Setting Text runs
 * OnTextPropertyChanged, which passes the value through GetString and also uses the result as the
 * tooltip. The language comes from the static UICulture and Default properties, which every
 * instance shares and which are read only at that moment. The trimming, wrapping and alignment
 * properties are passed straight on to uxTextBlock, and each of them also resets the tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace Minolin.Time.Silverlight.Controls
{
    public partial class MultiLanguageTextBlock : UserControl
    {
        private static Regex Reg = new Regex(@"<rs>[\r\n\s]*(<\w{2}>[\w\s\.\?\(\)\:\,\،\%\#\@\*\؟\-\/]*</\w{2}>[\r\n\s]*)*[\r\n\s]*</rs>");
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(MultiLanguageTextBlock), new PropertyMetadata(string.Empty, OnTextPropertyChanged));
        public static readonly DependencyProperty TextTrimmingProperty = DependencyProperty.Register("TextTrimming", typeof(TextTrimming), typeof(MultiLanguageTextBlock), new PropertyMetadata(TextTrimming.None, OnTextTrimmingPropertyChanged));
        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(MultiLanguageTextBlock), new PropertyMetadata(TextWrapping.Wrap, OnTextWrappingPropertyChanged));
        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(MultiLanguageTextBlock), new PropertyMetadata(TextAlignment.Left, OnTextAlignmentPropertyChanged));


        /// <summary>
        /// Returns the text of every &lt;rs&gt; block in turn, joined by single spaces. For
        /// example, with UICulture "en",
        /// "&lt;rs&gt;&lt;fa&gt;A&lt;/fa&gt;&lt;en&gt;B&lt;/en&gt;&lt;/rs&gt;&lt;rs&gt;&lt;fa&gt;C&lt;/fa&gt;&lt;/rs&gt;"
        /// gives "B C": the second block has no en element, so Default or else its first child is
        /// used. Text outside the blocks is dropped once any block yields text. Input without
        /// blocks comes back trimmed.
        /// </summary>
        private static string GetString(string value)
        {
            if (value == null)
                return value;

            // Value Should be Like : <rs><fa>SolmevelText es</fa><en>SolmevelText en</en></rs>

            // LanguageID Should be : fa,en
            #region Validation

            string _value = value.ToString();
            string _return = string.Empty;
            bool first = true;
            // Each pass handles the first "<rs>" and the first "</rs>" still left, then removes
            // that block, so the loop ends once no complete pair remains.
            while (true)
            {
                _value = _value.Trim();
                int startOfText = _value.IndexOf("<rs>");
                int endOfText = _value.IndexOf("</rs>");

                // If "</rs>" comes before "<rs>", the length passed to Substring is negative.
                // Substring then throws, and the catch ends the loop.
                if (startOfText >= 0 && endOfText >= 0)
                {
                    // Include </rs>
                    endOfText += 5;

                    try
                    {
                        // Extract XML from Data, Like : <rs><fa>SolmevelText es</fa><en>SolmevelText en</en></rs>
                        string xml = _value.Substring(startOfText, endOfText - startOfText);

                        // Gather All translated texts
                        IEnumerable<XElement> children = XElement.Parse(xml).Elements();

                        // Find Text Based on LanguageID
                        XElement child = children.FirstOrDefault(n => n.Name == UICulture);

                        // if UI Content was not founded, pick default
                        if (child == null)
                        {
                            // Falls back to the shared Default language when the block has no
                            // element named after UICulture.
                            child = children.FirstOrDefault(n => n.Name == MultiLanguageTextBlock.Default);

                            // if default content was not founded
                            if (child == null)
                            {
                                // if there is any one
                                if (children.FirstOrDefault() == null)
                                {
                                    // Return null
                                    child = new XElement("fa", "null");

                                }
                                // Pick Forst language
                                else
                                {
                                    // With neither language present, the first translation in
                                    // document order is shown.
                                    child = children.First();
                                }
                            }
                        }

                        // Add Item to Result set
                        if (first)
                        {
                            // The first block sets the result without a leading separator, and
                            // later blocks are appended after a space.
                            _return = child.Value;
                            first = false;
                        }
                        else
                        {
                            _return = _return + " " + child.Value;
                        }

                        // Remove Item from original tag
                        _value = _value.Remove(startOfText, endOfText - startOfText);
                    }
                    catch
                    {
                        // Malformed XML or a bad range stops the parse. The text already gathered
                        // is kept; if there is none, the trimmed remaining input is returned,
                        // including the failed block.
                        break;
                    }
                }
                else
                    break;

                // Input that is now empty has no further blocks to look for.
                if (_value.Length == 0)
                    break;
            }

            // No block gave text, either because none was found or because each one resolved to
            // empty. In that case the trimmed leftover input is shown as it stands.
            if (string.IsNullOrEmpty(_return))
                _return = _value;
            #endregion

            return _return;

        }


        private static void OnTextPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            MultiLanguageTextBlock mlt = (MultiLanguageTextBlock)obj;

            string value = (string)arg.NewValue;
            // Translation happens only here, so a later change to UICulture or Default has no
            // effect on the text shown until Text is set again.
            mlt.uxTextBlock.Text = MultiLanguageTextBlock.GetString(value);
            // The tooltip repeats the resolved text, so text that is trimmed or wrapped away can
            // still be read in full.
            ToolTipService.SetToolTip(mlt.uxTextBlock, mlt.uxTextBlock.Text);
        }


        private static void OnTextTrimmingPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            MultiLanguageTextBlock mlt = (MultiLanguageTextBlock)obj;

            TextTrimming value = (TextTrimming)arg.NewValue;
            mlt.uxTextBlock.TextTrimming = value;
            // Re-sets the tooltip from the text shown now, the same step each layout callback
            // takes.
            ToolTipService.SetToolTip(mlt.uxTextBlock, mlt.uxTextBlock.Text);
        }

        private static void OnTextWrappingPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            MultiLanguageTextBlock mlt = (MultiLanguageTextBlock)obj;

            TextWrapping value = (TextWrapping)arg.NewValue;
            mlt.uxTextBlock.TextWrapping = value;
            ToolTipService.SetToolTip(mlt.uxTextBlock, mlt.uxTextBlock.Text);
        }

        private static void OnTextAlignmentPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            MultiLanguageTextBlock mlt = (MultiLanguageTextBlock)obj;

            TextAlignment value = (TextAlignment)arg.NewValue;
            mlt.uxTextBlock.TextAlignment = value;
            ToolTipService.SetToolTip(mlt.uxTextBlock, mlt.uxTextBlock.Text);
        }

        /// <summary>
        /// Name of the language element to choose, compared against each child's element name, such
        /// as "fa" or "en". It is static, so it applies to every instance.
        /// </summary>
        public static string UICulture
        {
            get;
            set;
        }

        /// <summary>
        /// Language used when a block has no element for UICulture. Like UICulture, it is shared by
        /// all instances.
        /// </summary>
        public static string Default
        {
            get;
            set;
        }

        /// <summary>
        /// InitializeComponent creates uxTextBlock, which the property-changed callbacks write to.
        /// </summary>
        public MultiLanguageTextBlock()
        {
            InitializeComponent();
        }


        public TextTrimming TextTrimming
        {
            get { return (TextTrimming)GetValue(TextTrimmingProperty); }
            set { SetValue(TextTrimmingProperty, value); }
        }
        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }
        /// <summary>
        /// May be plain text or one or more &lt;rs&gt; blocks. Only the resolved form reaches
        /// uxTextBlock; this getter returns the raw value.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
