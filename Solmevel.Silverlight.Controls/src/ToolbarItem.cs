/*
 * Implements a templated toolbar button that tracks focus, hover, press and enabled flags from its
 * own mouse and focus events. It maps those flags onto the CommonStates and FocusStates visual
 * groups declared above. Each handler updates a flag and then calls ChangeVisualState, which works
 * out both groups again from the current flags, so no earlier state carries over. A Click event is
 * raised on left button release only when the press began on the item and the pointer has not left
 * it since. Its layout size comes from the primary image size, padding and text height, not from
 * the space offered.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.ComponentModel;

namespace Solmevel.Silverlight.Controls
{
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Pressed", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
    [TemplatePart(Name = "uxSelectBorder", Type = typeof(Border))]
    [DefaultEvent("Click")]
    public class ToolbarItem : Control
    {
        // Events

        public event EventHandler Click;

        // Dependency Property

        public static readonly  DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(UIElement), typeof(ToolbarItem), null);
        public static readonly DependencyProperty PrimaryImageSourceProperty = DependencyProperty.Register("PrimaryImageSource", typeof(ImageSource), typeof(ToolbarItem), null);
        public static readonly DependencyProperty SecondaryImageSourceProperty = DependencyProperty.Register("SecondaryImageSource", typeof(ImageSource), typeof(ToolbarItem), null);
        /// <summary>
        /// Holds the value for bindings and templates; the SecondaryImagePosition setter also
        /// writes SecondaryImageMargin from it.
        /// </summary>
        public static readonly DependencyProperty SecondaryImagePositionProperty = DependencyProperty.Register("SecondaryImagePosition", typeof(double), typeof(ToolbarItem), null);
        public static readonly DependencyProperty SecondaryImageMarginProperty = DependencyProperty.Register("SecondaryImageMargin", typeof(Thickness), typeof(ToolbarItem), null);
        public static readonly DependencyProperty SecondaryImageSizeProperty = DependencyProperty.Register("SecondaryImageSize", typeof(double), typeof(ToolbarItem), new PropertyMetadata(16.0d));
        /// <summary>
        /// Together with PrimaryImageWidth, TextHeight and Padding, these defaults set the item's
        /// layout size: with zero padding that is 64+2 = 66 wide by 64+20+2 = 86 high.
        /// </summary>
        public static readonly DependencyProperty PrimaryImageHeightProperty = DependencyProperty.Register("PrimaryImageHeight", typeof(double), typeof(ToolbarItem), new PropertyMetadata(64.0d));
        public static readonly DependencyProperty PrimaryImageWidthProperty = DependencyProperty.Register("PrimaryImageWidth", typeof(double), typeof(ToolbarItem), new PropertyMetadata(64.0d));
        /// <summary>
        /// The default "text" is what the item shows until Text is set.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ToolbarItem), new PropertyMetadata("text"));
        public static readonly DependencyProperty TextHeightProperty = DependencyProperty.Register("TextHeight", typeof(double), typeof(ToolbarItem), new PropertyMetadata(20.0d));

        // Members

        private bool prvHasFocus = false;
        /// <summary>
        /// Besides IsEnabled, these three flags are the only inputs ChangeVisualState reads.
        /// </summary>
        private bool prvIsMouseOver = false;
        private bool prvIsMouseDown = false;
        /// <summary>
        /// Assigned in OnApplyTemplate; MeasureOverride and ArrangeOverride call it directly, so
        /// the template must supply the uxSelectBorder part before layout runs.
        /// </summary>
        private Border prvMainBorder;
        private Toolbar prvParent;

        // Constructor

        public ToolbarItem()
        {
            this.DefaultStyleKey = typeof(ToolbarItem);
            Loaded += new RoutedEventHandler(ToolbarItem_Loaded);
            MouseEnter += new MouseEventHandler(ToolBarItem_MouseEnter);
            MouseLeave += new MouseEventHandler(ToolBarItem_MouseLeave);
            MouseLeftButtonDown += new MouseButtonEventHandler(ToolBarItem_MouseLeftButtonDown);
            MouseLeftButtonUp += new MouseButtonEventHandler(ToolBarItem_MouseLeftButtonUp);
            IsEnabledChanged += new DependencyPropertyChangedEventHandler(ToolBarItem_IsEnabledChanged);
        }

        private void ToolbarItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Stays null when the direct parent is not a Toolbar, for example when the item sits
            // inside some other panel.
            this.prvParent = this.Parent as Toolbar;
        }

        public override void OnApplyTemplate()
        {
            // Retrieve TemplateParts
            prvMainBorder = this.GetTemplateChild("uxSelectBorder") as Border;

            base.OnApplyTemplate();

            // Applies the current flags to the newly built template, because GoToState calls made
            // before a template existed had nothing to act on.
            ChangeVisualState();
        }

        private void ToolBarItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Clearing every flag on disable means that re-enabling starts at Normal and Unfocused
            // until new mouse or focus events arrive.
            if (!IsEnabled)
            {
                prvHasFocus = false;
                prvIsMouseDown = false;
                prvIsMouseOver = false;
            }

            ChangeVisualState();
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            prvHasFocus = true;
            ChangeVisualState();
            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            prvHasFocus = false;
            ChangeVisualState();
            base.OnLostFocus(e);
        }

        private void ToolBarItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Click needs a press recorded on this item; MouseLeave clears that record, so a press
            // that drags out and is released elsewhere never clicks.
            if (prvIsMouseDown && Click != null)
                Click(this, EventArgs.Empty);

            // Reset after the check, so a release with no matching press on this item never raises
            // Click.
            prvIsMouseDown = false;
            ChangeVisualState();
        }

        private void ToolBarItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            prvIsMouseDown = true;
            ChangeVisualState();
        }
        
        private void ToolBarItem_MouseLeave(object sender, MouseEventArgs e)
        {
            prvIsMouseOver = false;
            // Leaving also cancels the pending press: re-entering with the button still held shows
            // MouseOver rather than Pressed.
            prvIsMouseDown = false;
            ChangeVisualState();
        }

        private void ToolBarItem_MouseEnter(object sender, MouseEventArgs e)
        {
            prvIsMouseOver = true;
            ChangeVisualState();
        }

        /// <summary>
        /// Pressed requires both hover and press. When the item is disabled, only Disabled is
        /// entered, and the FocusStates group keeps whatever state it last had.
        /// </summary>
        private void ChangeVisualState()
        {
            if (IsEnabled)
            {
                if (prvIsMouseOver)
                {
                    if (prvIsMouseDown)
                    {
                        VisualStateManager.GoToState(this, "Pressed", true);
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, "MouseOver", true);
                    }
                }
                else
                {
                    VisualStateManager.GoToState(this, "Normal", true);
                }

                if (prvHasFocus)
                {
                    VisualStateManager.GoToState(this, "Focused", true);
                }
                else
                {
                    VisualStateManager.GoToState(this, "Unfocused", true);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, "Disabled", true);
            }
        }

        // Properties

        public ImageSource PrimaryImageSource
        {
            get { return (ImageSource)GetValue(PrimaryImageSourceProperty); }
            set { SetValue(PrimaryImageSourceProperty, value); }
        }
        public ImageSource SecondaryImageSource
        {
            get { return (ImageSource)GetValue(SecondaryImageSourceProperty); }
            set { SetValue(SecondaryImageSourceProperty, value); }
        }
        public double SecondaryImageSize
        {
            get { return (double)GetValue(SecondaryImageSizeProperty); }
            set { SetValue(SecondaryImageSizeProperty, value); }
        }

        /// <summary>
        /// Has no setter; its value comes only from the SecondaryImagePosition setter.
        /// </summary>
        internal Thickness SecondaryImageMargin
        {
            get { return (Thickness)GetValue(SecondaryImageMarginProperty); }
        }

        public double SecondaryImagePosition
        {
            get { return (double)GetValue(SecondaryImagePositionProperty); }
            set 
            { 
                SetValue(SecondaryImagePositionProperty, value);
                // A position of 4 gives a margin of 0,0,4,4 (right and bottom). This runs only
                // through the CLR setter, so setting the dependency property directly, as a
                // binding or style does, leaves the margin unchanged.
                SetValue(SecondaryImageMarginProperty, new Thickness(0, 0, value, value));
            }
        }

        public double PrimaryImageHeight
        {
            get { return (double)GetValue(PrimaryImageHeightProperty); }
            set { SetValue(PrimaryImageHeightProperty, value); }
        }
        public double PrimaryImageWidth
        {
            get { return (double)GetValue(PrimaryImageWidthProperty); }
            set { SetValue(PrimaryImageWidthProperty, value); }
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }	
		    set { SetValue(TextProperty, value); }	
        }

        public double TextHeight
        {
            get { return (double)GetValue(TextHeightProperty); }	
		    set { SetValue(TextHeightProperty, value); }	
        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
        {
            // availableSize is ignored. Width adds 2 to the image width and horizontal padding,
            // and height stacks image, text and vertical padding plus 2. With default sizes and
            // Padding 5 on every side: 64+5+5+2 = 76 by 64+5+5+20+2 = 96.
            var prefferedSize = new Size(
                PrimaryImageWidth + Padding.Left + Padding.Right + 2,
                PrimaryImageHeight + Padding.Top + Padding.Bottom + TextHeight + 2
                );

            prvMainBorder.Measure(prefferedSize);

            return prefferedSize;
        }

        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            // finalSize is ignored; the item keeps the same size that MeasureOverride computed and
            // places the border at its top-left corner.
            var arrangeSize = new Size(
                PrimaryImageWidth + Padding.Left + Padding.Right + 2,
                PrimaryImageHeight + Padding.Top + Padding.Bottom + TextHeight + 2
                );

            prvMainBorder.Arrange(new Rect(0, 0, arrangeSize.Width, arrangeSize.Height));

            return arrangeSize;
        }

    }
}
