/*
 * Declares SearchBox's public events and its bindable settings as dependency properties, each with
 * a plain CLR wrapper. A few register change callbacks, implemented in the other half of the
 * class, which push the new value into the drop-down's template columns or recompute the drop-down
 * width. The path properties name item properties that DataReceived reads by reflection to build
 * rows. Value and Text hold the committed selection; the inner text box is reverted to Text when
 * editing is abandoned.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Solmevel.Silverlight.Controls
{
    public partial class SearchBox
    {
        /// <summary>
        /// Raised by OnDataRequest when Enter is pressed with at least 3 characters; a handler that
        /// sets IsHandled gets the watermark shown until DataReceived is called.
        /// </summary>
        public event DataRequestEventHandler DataRequest;
        /// <summary>
        /// Raised after Value changes, but only once items have been loaded.
        /// </summary>
        public event EventHandler SelectedValueChanged;
        /// <summary>
        /// NaN means the drop-down follows the control's own width; the callback and SizeChanged
        /// both write the result to DropDownWidthInternal.
        /// </summary>
        public static readonly DependencyProperty DropDownWidthProperty = DependencyProperty.Register("DropDownWidth",
            typeof(double), typeof(SearchBox), new PropertyMetadata(double.NaN, DropDownWithChanged));
        [Category("Layout")]
        public double DropDownWidth { get { return (double)GetValue(DropDownWidthProperty); } set { SetValue(DropDownWidthProperty, value); } }
        /// <summary>
        /// Default drop-down height is 80.
        /// </summary>
        public static readonly DependencyProperty DropDownHeightProperty = DependencyProperty.Register("DropDownHeight", typeof(double), typeof(SearchBox), new PropertyMetadata(80.0));
        [Category("Layout")]
        public double DropDownHeight { get { return (double)GetValue(DropDownHeightProperty); } set { SetValue(DropDownHeightProperty, value); } }
        /// <summary>
        /// Default watermark text; the watermark border is shown while a handled data request is
        /// waiting and collapsed by DataReceived.
        /// </summary>
        public static readonly DependencyProperty WaterMarkTextProperty = DependencyProperty.Register("WaterMarkText", typeof(string), typeof(SearchBox), new PropertyMetadata("Loading..."));
        [Category("Text")]
        public string WaterMarkText { get { return (string)GetValue(WaterMarkTextProperty); } set { SetValue(WaterMarkTextProperty, value); } }

        /// <summary>
        /// The change callback copies the header into the first template column once it exists;
        /// OnApplyTemplate copies the value current at that time.
        /// </summary>
        public static readonly DependencyProperty FirstColumnHeaderProperty = DependencyProperty.Register("FirstColumnHeader", typeof(string), typeof(SearchBox), new PropertyMetadata("", FirstColumnHeaderChanged));
        [Category("Data")]
        public string FirstColumnHeader { get { return (string)GetValue(FirstColumnHeaderProperty); } set { SetValue(FirstColumnHeaderProperty, value); } }
        /// <summary>
        /// Names the item property read into RowItem.C1, which is the sort key, the filter target
        /// and the text committed on selection; it must be a string-typed property.
        /// </summary>
        public static readonly DependencyProperty FirstColumnPathProperty = DependencyProperty.Register("FirstColumnPath", typeof(string), typeof(SearchBox), new PropertyMetadata(""));
        [Category("Data")]
        public string FirstColumnPath { get { return (string)GetValue(FirstColumnPathProperty); } set { SetValue(FirstColumnPathProperty, value); } }

        /// <summary>
        /// Same handling as FirstColumnHeader, applied to the second column.
        /// </summary>
        public static readonly DependencyProperty SecondColumnHeaderProperty = DependencyProperty.Register("SecondColumnHeader", typeof(string), typeof(SearchBox), new PropertyMetadata("", SecondColumnHeaderChanged));
        [Category("Data")]
        public string SecondColumnHeader { get { return (string)GetValue(SecondColumnHeaderProperty); } set { SetValue(SecondColumnHeaderProperty, value); } }
        /// <summary>
        /// Names the item property read into RowItem.C2; its value is converted with ToString, and
        /// null becomes an empty string.
        /// </summary>
        public static readonly DependencyProperty SecondColumnPathProperty = DependencyProperty.Register("SecondColumnPath", typeof(string), typeof(SearchBox), new PropertyMetadata(""));
        [Category("Data")]
        public string SecondColumnPath { get { return (string)GetValue(SecondColumnPathProperty); } set { SetValue(SecondColumnPathProperty, value); } }
        /// <summary>
        /// Collapsed by default, so only the first column shows unless this is changed.
        /// </summary>
        public static readonly DependencyProperty SecondColumnVisibilityProperty = DependencyProperty.Register("SecondColumnVisibility", typeof(Visibility), typeof(SearchBox), new PropertyMetadata(Visibility.Collapsed, SecondColumnVisibilityChanged));
        [Category("Layout")]
        public Visibility SecondColumnVisibility { get { return (Visibility)GetValue(SecondColumnVisibilityProperty); } set { SetValue(SecondColumnVisibilityProperty, value); } }
        /// <summary>
        /// Defaults to None, so the grid shows no column or row headers.
        /// </summary>
        public static readonly DependencyProperty HeaderVisibilityProperty =
            DependencyProperty.Register("HeaderVisibility", typeof(DataGridHeadersVisibility), typeof(SearchBox), new PropertyMetadata(DataGridHeadersVisibility.None));
        [Category("Layout")]
        public DataGridHeadersVisibility HeaderVisibility { get { return (DataGridHeadersVisibility)GetValue(HeaderVisibilityProperty); } set { SetValue(HeaderVisibilityProperty, value); } }

        /// <summary>
        /// The cast picks the PropertyMetadata constructor that takes a callback, so the default
        /// value stays null; ValueChanged is overloaded, hence the explicit delegate type.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(SearchBox), new PropertyMetadata((PropertyChangedCallback)ValueChanged));
        /// <summary>
        /// Names the item property read into RowItem.ID; Value is matched against these IDs with
        /// Equals.
        /// </summary>
        public static readonly DependencyProperty ValuePathProperty = DependencyProperty.Register("ValuePath", typeof(string), typeof(SearchBox), new PropertyMetadata(""));
        [Browsable(false)]
        public string ValuePath { get { return (string)GetValue(ValuePathProperty); } set { SetValue(ValuePathProperty, value); } }
        [Browsable(false)]
        public object Value { get { return GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        /// <summary>
        /// Text for the error mark shown for 300 ms when Enter is pressed with fewer than 3
        /// characters.
        /// </summary>
        public static readonly DependencyProperty ErrorMarkTextProperty = DependencyProperty.Register("ErrorMarkText", typeof(string), typeof(SearchBox), new PropertyMetadata("At least 3 chars"));
        [Category("Other")]
        public string ErrorMarkText { get { return (string)GetValue(ErrorMarkTextProperty); } set { SetValue(ErrorMarkTextProperty, value); } }

        /// <summary>
        /// Committed display text: set from the chosen row's C1, and mirrored from typing only
        /// while Value is null.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SearchBox), new PropertyMetadata(""));
        [Category("Other")]
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
    }
}
