/*
 * An ItemsControl whose items must themselves be ToolbarItem objects, to which it pushes a shared
 * set of layout settings: primary image size, secondary image size and position, text height and
 * padding. Each setting is a dependency property whose change callback copies the new value onto
 * every current item and invalidates that item's layout. PrepareContainerForItemOverride copies
 * all of them when an item is prepared, so items added later also get the current values. Measure
 * and arrange fix the size across the bar from the primary image, the item padding and the text
 * height, and pass the size along the bar through unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Solmevel.Silverlight.Controls
{
    public class Toolbar : ItemsControl
    {
        /// <summary>
        /// Defaults: secondary position 0, secondary size 16, primary image 48 by 48, text height
        /// 20, and item padding 3 on each side.
        /// </summary>
        public static readonly DependencyProperty SecondaryImagePositionProperty =
            DependencyProperty.Register("SecondaryImagePosition", typeof(double), typeof(Toolbar), new PropertyMetadata(0.0, OnSecondaryImagePositionPropertyChanged));

        public static readonly DependencyProperty SecondaryImageSizeProperty =
            DependencyProperty.Register("SecondaryImageSize", typeof(double), typeof(Toolbar), new PropertyMetadata(16.0, OnSecondaryImageSizeChanged));

        public static readonly DependencyProperty PrimaryImageHeightProperty =
            DependencyProperty.Register("PrimaryImageHeight", typeof(double), typeof(Toolbar), new PropertyMetadata(48.0, OnPrimaryImageHeightPropertyChanged));

        public static readonly DependencyProperty PrimaryImageWidthProperty =
            DependencyProperty.Register("PrimaryImageWidth", typeof(double), typeof(Toolbar), new PropertyMetadata(48.0, OnPrimaryImageWidthPropertyChanged));

        public static readonly DependencyProperty TextHeightProperty =
            DependencyProperty.Register("TextHeight", typeof(double), typeof(Toolbar), new PropertyMetadata(20.0, OnTextHeightPropertyChanged));

        /// <summary>
        /// Has no change callback, so nothing here re-lays out the toolbar when it changes.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(Toolbar), null);

        public static readonly DependencyProperty ItemPaddingProperty =
            DependencyProperty.Register("ItemPadding", typeof(Thickness), typeof(Toolbar), new PropertyMetadata(new Thickness(3), OnItemPaddingPropertyChanged));

        /// <summary>
        /// Every change callback follows this pattern: it reads the value back from the toolbar
        /// property, writes it to each item, and invalidates the item's measure and arrange so the
        /// item lays itself out again with the new value. The cast throws if an item is not a
        /// ToolbarItem.
        /// </summary>
        private static void OnSecondaryImagePositionPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            Toolbar tb = obj as Toolbar;

            foreach (var item in tb.Items)
            {
                ToolbarItem tbItem = (ToolbarItem)item;

                tbItem.SecondaryImagePosition = tb.SecondaryImagePosition;

                tbItem.InvalidateMeasure();
                tbItem.InvalidateArrange();
            }
        }

        /// <summary>
        /// Same pattern for the size of the secondary image.
        /// </summary>
        private static void OnSecondaryImageSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            Toolbar tb = obj as Toolbar;

            foreach (var item in tb.Items)
            {
                ToolbarItem tbItem = (ToolbarItem)item;

                tbItem.SecondaryImageSize = tb.SecondaryImageSize;

                tbItem.InvalidateMeasure();
                tbItem.InvalidateArrange();
            }
        }

        /// <summary>
        /// Same pattern for the height reserved for item text, which also enters the toolbar's
        /// measured height.
        /// </summary>
        private static void OnTextHeightPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            Toolbar tb = obj as Toolbar;

            foreach (var item in tb.Items)
            {
                ToolbarItem tbItem = (ToolbarItem)item;

                tbItem.TextHeight = tb.TextHeight;

                tbItem.InvalidateMeasure();
                tbItem.InvalidateArrange();
            }
        }

        /// <summary>
        /// ItemPadding becomes each item's Padding. The toolbar's own Padding, copied to Margin in
        /// PrepareContainerForItemOverride, has no callback, so later changes to it reach only
        /// items prepared afterwards.
        /// </summary>
        private static void OnItemPaddingPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            Toolbar tb = obj as Toolbar;

            foreach (var item in tb.Items)
            {
                ToolbarItem tbItem = (ToolbarItem)item;

                tbItem.Padding = tb.ItemPadding;

                tbItem.InvalidateMeasure();
                tbItem.InvalidateArrange();
            }
        }

        /// <summary>
        /// Same pattern for the primary image height, which also sets the toolbar's measured height
        /// when horizontal.
        /// </summary>
        private static void OnPrimaryImageHeightPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            Toolbar tb = obj as Toolbar;

            foreach (var item in tb.Items)
            {
                ToolbarItem tbItem = (ToolbarItem)item;

                tbItem.PrimaryImageHeight = tb.PrimaryImageHeight;

                tbItem.InvalidateMeasure();
                tbItem.InvalidateArrange();
            }
        }

        /// <summary>
        /// Same pattern for the primary image width, which also sets the toolbar's measured width
        /// when vertical.
        /// </summary>
        private static void OnPrimaryImageWidthPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            Toolbar tb = obj as Toolbar;

            foreach (var item in tb.Items)
            {
                ToolbarItem tbItem = (ToolbarItem)item;

                tbItem.PrimaryImageWidth = tb.PrimaryImageWidth;

                tbItem.InvalidateMeasure();
                tbItem.InvalidateArrange();
            }
        }

        public Toolbar()
            : base()
        {
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // The settings are written to the item object, not to element; any other item type
            // throws when its container is prepared.
            ToolbarItem itm = item as ToolbarItem;
            if (itm == null)
                throw new InvalidOperationException("Object type not supported.");

            base.PrepareContainerForItemOverride(element, item);

            itm.SecondaryImagePosition = SecondaryImagePosition;
            itm.SecondaryImageSize = SecondaryImageSize;
            itm.PrimaryImageHeight = PrimaryImageHeight;
            itm.PrimaryImageWidth = PrimaryImageWidth;
            itm.TextHeight = TextHeight;
            // The toolbar's Padding becomes each item's Margin, while ItemPadding becomes the
            // item's Padding.
            itm.Margin = Padding;
            itm.Padding = ItemPadding;

            // Items are pinned to the top-left corner of their slot instead of stretching.
            itm.VerticalAlignment = VerticalAlignment.Top;
            itm.HorizontalAlignment = HorizontalAlignment.Left;
        }

        /// <summary>
        /// Horizontal: the height is PrimaryImageHeight + ItemPadding.Top + ItemPadding.Bottom +
        /// TextHeight + 2, which is 48 + 3 + 3 + 20 + 2 = 76 with the defaults. Vertical: the width
        /// is PrimaryImageWidth + ItemPadding.Left + ItemPadding.Right + 2, which is 56 with the
        /// defaults. TextHeight is left out when vertical, and item margins are not counted.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (Orientation == Orientation.Horizontal)
                return base.MeasureOverride(new Size(availableSize.Width, PrimaryImageHeight + ItemPadding.Top + ItemPadding.Bottom + TextHeight + 2));
            else
                return base.MeasureOverride(new Size(PrimaryImageWidth + ItemPadding.Left + ItemPadding.Right + 2, availableSize.Height));
        }

        /// <summary>
        /// Uses the same sizes as MeasureOverride, so arrange matches measure.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (Orientation == Orientation.Horizontal)
                return base.ArrangeOverride(new Size(finalSize.Width, PrimaryImageHeight + ItemPadding.Top + ItemPadding.Bottom + TextHeight + 2));
            else
                return base.ArrangeOverride(new Size(PrimaryImageWidth + ItemPadding.Left + ItemPadding.Right + 2, finalSize.Height));
        }

        /// <summary>
        /// Read only by MeasureOverride and ArrangeOverride to pick the fixed axis; it does not set
        /// how the items are stacked.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)GetValue(OrientationProperty);
            }
            set
            {
                SetValue(OrientationProperty, value);
            }
        }

        public double SecondaryImageSize
        {
            get
            {
                return (double)GetValue(SecondaryImageSizeProperty);
            }
            set
            {
                SetValue(SecondaryImageSizeProperty, value);
            }
        }

        public double SecondaryImagePosition
        {
            get
            {
                return (double)GetValue(SecondaryImagePositionProperty);
            }
            set
            {
                SetValue(SecondaryImagePositionProperty, value);
            }
        }

        public double PrimaryImageHeight
        {
            get
            {
                return (double)GetValue(PrimaryImageHeightProperty);
            }
            set
            {
                SetValue(PrimaryImageHeightProperty, value);
            }
        }

        public double PrimaryImageWidth
        {
            get
            {
                return (double)GetValue(PrimaryImageWidthProperty);
            }
            set
            {
                SetValue(PrimaryImageWidthProperty, value);
            }
        }

        public double TextHeight
        {
            get
            {
                return (double)GetValue(TextHeightProperty);
            }
            set
            {
                SetValue(TextHeightProperty, value);
            }
        }

        public Thickness ItemPadding
        {
            get
            {
                return (Thickness)GetValue(ItemPaddingProperty);
            }
            set
            {
                SetValue(ItemPaddingProperty, value);
            }
        }
    }
}
