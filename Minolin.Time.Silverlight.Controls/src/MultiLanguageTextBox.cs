/*
 * Edits one text per culture while exposing all of them as a single string in Text. A
 * CultureTextList holds the entries, and the template's inner TextBox is bound two-way to the
 * entry for the default culture. Any property change on the list writes the list's ToString back
 * into Text and raises TextChanged. Setting Text from outside hands the string and the default
 * culture to the list's SetString. With more than one entry, a toggle button and a dropdown popup
 * listing each culture's text are shown, and a transparent canvas over the whole root visual
 * closes the dropdown when clicked.
 */
using System;
using Minolin.Time.TextResource;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;

namespace Minolin.Time.Silverlight.Controls
{
    [TemplatePart(Name = TextContentConst, Type = typeof(TextBlock))]
    [TemplatePart(Name = ContentCultureTexts, Type = typeof(ItemsControl))]
    [TemplatePart(Name = ContentPopup, Type = typeof(Popup))]
    [TemplatePart(Name = ToggleButtonPopup, Type = typeof(ToggleButton))]
    public class MultiLanguageTextBox : Control
    {
        /// <summary>
        /// Process-wide culture name used for editing; read when a template is applied and when
        /// Text changes, with CultureUnKnown used if it is null or empty.
        /// </summary>
        public static string Default { get; set; }
        /// <summary>
        /// Comma-separated culture names, read once per instance in the constructor; empty entries
        /// are dropped, so "en,,fa," yields two names.
        /// </summary>
        public static string Cultures { get; set; }

        /// <summary>
        /// Fallback culture name for when Default is null or empty.
        /// </summary>
        private const string CultureUnKnown = "fa";
        /// <summary>
        /// Defaults to 255, since default(int) is 0.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(MultiLanguageTextBox), new PropertyMetadata(default(int) + 255));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(MultiLanguageTextBox), new PropertyMetadata(string.Empty, MultiLanguageTextBox_TextChange));


        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(MultiLanguageTextBox), new PropertyMetadata(default(bool), MultiLanguageTextBox_IsDropDownOpen));


        public static readonly DependencyProperty OpacityExProperty =
            DependencyProperty.Register("OpacityEx", typeof(double), typeof(MultiLanguageTextBox), new PropertyMetadata(1d));


        public static readonly DependencyProperty VisibilityExProperty =
            DependencyProperty.Register("VisibilityEx", typeof(Visibility), typeof(MultiLanguageTextBox), new PropertyMetadata(default(Visibility)));



        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }


        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        public double OpacityEx
        {
            get { return (double)GetValue(OpacityExProperty); }
            set { SetValue(OpacityExProperty, value); }
        }


        public Visibility VisibilityEx
        {
            get { return (Visibility)GetValue(VisibilityExProperty); }
            set { SetValue(VisibilityExProperty, value); }
        }



        private const string TextContentConst = "PART_TextBox";
        private const string ContentCultureTexts = "CultureTexts";
        private const string ContentPopup = "Popup";
        private const string ToggleButtonPopup = "ToggleButton";
        private ItemsControl prvCultureTexts;
        private TextBox prvTextBox;
        private Popup prvPopup;
        private ToggleButton prvButton;
         
        /// <summary>
        /// The popup's original template child, kept so it can be re-hosted inside prvPageCanvas
        /// above the outside canvas.
        /// </summary>
        private FrameworkElement prvElementPopupChild;

        /// <summary>
        /// prvPageCanvas becomes the popup's child; prvOutSideCanvas is a transparent layer inside
        /// it that SetSize sizes and shifts to cover the root visual.
        /// </summary>
        private Canvas prvPageCanvas, prvOutSideCanvas;

        /// <summary>
        /// Last string this control wrote to Text itself; the Text change callback compares against
        /// it to skip its own writes.
        /// </summary>
        private string prvText;

        private CultureTextList prvCultureTextList;
        private CultureText prvCurentCultureText;

        /// <summary>
        /// Null until a style is applied, then true for the dropdown look and false for the plain
        /// box, so each Set*Style method acts on its first call and on switches only.
        /// </summary>
        private bool? prvMultiTextStyle;

        /// <summary>
        /// Raised with null event args, so handlers must not read them.
        /// </summary>
        public event TextChangedEventHandler TextChanged;

        /// <summary>
        /// Set by a collection change and cleared after the next PropertyChanged, so that
        /// notification does not raise TextChanged.
        /// </summary>
        private bool prvIsSupressChanged;
        public MultiLanguageTextBox()
        {
            this.VisibilityEx = Visibility.Visible;
            this.OpacityEx = 1;
            this.DefaultStyleKey = typeof(MultiLanguageTextBox);
            this.prvCultureTextList = new CultureTextList();
            this.prvCultureTextList.CollectionChanged += PrvCultureTextList_CollectionChanged;
            try
            {
                // If Cultures is null, Split throws and the catch leaves the list's Cultures
                // unassigned.
                prvCultureTextList.Cultures = Cultures.Split(',').Where(n => !string.IsNullOrEmpty(n)).ToArray();
            }
            catch (Exception)
            { }
            this.prvCultureTextList.PropertyChanged += new PropertyChangedEventHandler(prvCultureTextList_PropertyChanged);

        }
        private static void MultiLanguageTextBox_TextChange(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {

            var mltbx = obj as MultiLanguageTextBox;
            if (mltbx != null)
            {
                // prvCultureTextList_PropertyChanged sets prvText before writing Text, so that
                // echo arrives here equal to prvText and is ignored; only outside values reach
                // SetString, which avoids a parse and serialize loop.
                if (e.OldValue != e.NewValue && mltbx.prvText != (e.NewValue as string))
                {
                    var culture = MultiLanguageTextBox.Default;
                    if (string.IsNullOrEmpty(culture))
                    {
                        culture = MultiLanguageTextBox.CultureUnKnown;
                    }
                    mltbx.prvCultureTextList.SetString(e.NewValue as string, culture);
                    // More than one entry after SetString switches to the dropdown look; a single
                    // entry keeps the plain box with the toggle button hidden.
                    if (mltbx.prvCultureTextList.Count > 1)
                    {
                        mltbx.SetMultiBoxStyle();
                    }
                    else
                    {
                        mltbx.SetTextBoxStyle();
                    }
                }
            }
        }
        private static void MultiLanguageTextBox_IsDropDownOpen(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var mltbx = obj as MultiLanguageTextBox;
            if (mltbx != null)
            {
                if (Convert.ToBoolean(e.NewValue))
                { }

            }
        }


        void prvCultureTextList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // prvText is assigned before Text so the Text change callback recognises the value as
            // its own and does not pass it back to the list.
            this.prvText = this.prvCultureTextList.ToString();
            this.Text = this.prvText;

            // After a collection change this one TextChanged is swallowed; the flag is reset
            // either way, so the next property change notifies again.
            if (!this.prvIsSupressChanged)
            {
                if (this.TextChanged != null)
                {
                    this.TextChanged(this, null);
                }
            }
            this.prvIsSupressChanged = false;
        }

        void PrvCultureTextList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.prvIsSupressChanged = true;
        }



        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must provide PART_TextBox and a Popup with a FrameworkElement child, as
            // they are used below without checks; CultureTexts and ToggleButton are checked for
            // null where used.
            this.prvTextBox = (TextBox)this.GetTemplateChild(TextContentConst);
            this.prvCultureTexts = (ItemsControl)this.GetTemplateChild(ContentCultureTexts);
            this.prvPopup = (Popup)this.GetTemplateChild(ContentPopup);
            this.prvButton = (ToggleButton)this.GetTemplateChild(ToggleButtonPopup);

            this.SizeChanged += MultiLanguageTextBox_SizeChanged;

            var cultureName = MultiLanguageTextBox.Default;
            if (string.IsNullOrEmpty(cultureName))
            {
                cultureName = MultiLanguageTextBox.CultureUnKnown;
            }

            // The indexer gives null when the list has no entry for the name; then Cultures is set
            // to an array of just that name and the entry is looked up again.
            this.prvCurentCultureText = this.prvCultureTextList[cultureName];

            if (this.prvCurentCultureText == null)
            {
                prvCultureTextList.Cultures = new string[] { cultureName };
                this.prvCurentCultureText = this.prvCultureTextList[cultureName];
            }

            // A fresh binding object is created on each template application, since a binding in
            // use cannot have its source replaced.
            Binding bindingText = new Binding()
            {
                Source = this.prvCurentCultureText,
                Path = new PropertyPath("Text"),
                Mode = BindingMode.TwoWay
            };
            // Typing in the inner box updates the bound entry's Text, and changes to the entry's
            // Text show in the box.
            this.prvTextBox.SetBinding(TextBox.TextProperty, bindingText);

            this.prvPageCanvas = new Canvas() { Background = new SolidColorBrush(Colors.Transparent) };
            this.prvOutSideCanvas = new Canvas() { Background = new SolidColorBrush(Colors.Transparent) };

            // The popup content is moved into a canvas with the outside canvas added first, so it
            // is drawn beneath: clicks on the dropdown content reach that content, while clicks
            // elsewhere hit the outside canvas.
            this.prvElementPopupChild = this.prvPopup.Child as FrameworkElement;
            this.prvPopup.Child = this.prvPageCanvas;
            this.prvPageCanvas.Children.Add(this.prvOutSideCanvas);
            this.prvPageCanvas.Children.Add(this.prvElementPopupChild);

            this.prvOutSideCanvas.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(PrvOutSideCanvas_MouseLeftButtonDown);
            this.prvPopup.Opened += PrvPopup_Opened;
            // Applies the style now, because style calls made before the template existed were
            // skipped for lack of prvButton.
            if (this.prvCultureTextList.Count > 1)
            {
                this.SetMultiBoxStyle();
            }
            else
            {
                this.SetTextBoxStyle();
            }

        }

        void PrvPopup_Opened(object sender, EventArgs e)
        {
            if (this.prvCultureTexts != null)
            {
                // The list is attached on the first opening; later openings find the same
                // reference and leave ItemsSource alone.
                if (this.prvCultureTexts.ItemsSource != this.prvCultureTextList)
                {
                    this.prvCultureTexts.ItemsSource = this.prvCultureTextList;
                }
            }
            // Recomputed on each opening, since the control may have moved within the root visual
            // since the last sizing.
            this.SetSize();
        }

        void PrvOutSideCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsDropDownOpen)
                IsDropDownOpen = false;
        }

        void MultiLanguageTextBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Pins the popup and its content to the control's width with 1 pixel of slack; for
            // example, a control 200 wide gives a range of 200 to 201.
            this.prvPopup.MinWidth = e.NewSize.Width;
            this.prvPopup.MaxWidth = e.NewSize.Width + 1;

            this.prvElementPopupChild.MinWidth = e.NewSize.Width;
            this.prvElementPopupChild.MaxWidth = e.NewSize.Width + 1;

            this.SetSize();
        }

        private void SetTextBoxStyle()
        {
            // null ?? true makes the first call apply; after that it runs only when switching back
            // from the dropdown look. The flag is recorded only once prvButton exists, so calls
            // made before the template is applied leave it null.
            if (this.prvMultiTextStyle ?? true)
            {
                if (this.prvButton != null)
                {
                    this.prvMultiTextStyle = false;
                    this.prvButton.Visibility = Visibility.Collapsed;
                    // The plain box takes the full width and carries the control's own border.
                    this.prvTextBox.Margin = new Thickness(0);
                    this.prvPopup.Visibility = Visibility.Collapsed;
                    this.prvTextBox.BorderThickness = this.BorderThickness;
                    this.prvTextBox.BorderBrush = this.BorderBrush;
                }
            }
        }
        private void SetMultiBoxStyle()
        {
            // null ?? false is negated to true, so the first call applies, as in SetTextBoxStyle.
            if (!(this.prvMultiTextStyle ?? false))
            {
                if (this.prvButton != null)
                {
                    this.prvMultiTextStyle = true;
                    this.prvButton.Visibility = Visibility.Visible;
                    // A 23-pixel right margin leaves room for the toggle button, and the inner
                    // border is cleared.
                    this.prvTextBox.Margin = new Thickness(0, 0, 23, 0);
                    this.prvPopup.Visibility = Visibility.Visible;
                    this.prvTextBox.BorderThickness = new Thickness(0);
                    this.prvTextBox.BorderBrush = null;
                }
            }
        }

        private void SetSize()
        {
            // The control's top-left corner in root-visual coordinates, for example (120, 40).
            GeneralTransform gt = this.TransformToVisual(System.Windows.Application.Current.RootVisual);
            Point offset = gt.Transform(new Point(0, 0));


            this.prvElementPopupChild.HorizontalAlignment = HorizontalAlignment.Left;
            this.prvElementPopupChild.VerticalAlignment = VerticalAlignment.Top;

            this.prvOutSideCanvas.Width = Application.Current.RootVisual.RenderSize.Width;
            this.prvOutSideCanvas.Height = Application.Current.RootVisual.RenderSize.Height;

            // Shifting by the negated offset, here (-120, -40), moves the outside canvas from the
            // popup's origin back to the root visual's origin, so it covers the whole application
            // area.
            this.prvOutSideCanvas.RenderTransform = new TranslateTransform() { X = -offset.X, Y = -offset.Y };


            // Zero offsets leave the popup at its layout origin, which the negated-offset shift
            // above relies on.
            this.prvPopup.VerticalOffset = 0;
            this.prvPopup.HorizontalOffset = 0;
        }




    }
}
