/*
 * Implements a search box with a drop-down grid: Enter with at least 3 characters raises
 * DataRequest, the host answers by calling DataReceived, and the rows, sorted by C1, are shown in
 * a popup that typing then filters by substring. Rows are built by reflection from the paths in
 * the declaration half of the class into RowItem objects held in an observable collection behind a
 * PagedCollectionView. Choosing a row by Enter or click writes Text and Value, and the Value
 * callback raises SelectedValueChanged. Focus moves between the inner text box and the grid would
 * fire focus and text events that close or reopen the popup, so one-shot counters suppress the
 * next such event. A thread-pool timer hides the short-input error mark after 300 ms via the
 * dispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Resources;
using System.Windows.Input;
using System.Threading;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Reflection;

namespace Solmevel.Silverlight.Controls
{
    [TemplatePart(Name = ElementNameWaterMark, Type = typeof(Border))]
    [TemplatePart(Name = ElementNameErrorMark, Type = typeof(Border))]
    [TemplatePart(Name = ElementNameInnerTextBox, Type = typeof(TextBox))]
    [TemplatePart(Name = ElementNameDropDown, Type = typeof(Popup))]
    [TemplatePart(Name = ElementNameDropListView, Type = typeof(DataGrid))]
    [TemplatePart(Name = ElementNameFirstColumn, Type = typeof(DataGridTextColumn))]
    [TemplatePart(Name = ElementNameSecondColumn, Type = typeof(DataGridTextColumn))]
    public partial class SearchBox : Control
    {
        /// <summary>
        /// Template part names resolved in OnApplyTemplate; the casts there use as, so a part of
        /// the wrong type yields null.
        /// </summary>
        public const string ElementNameWaterMark = "WaterMark";
        public const string ElementNameErrorMark = "ErrorMark";
        public const string ElementNameInnerTextBox = "InnerTextBox";
        public const string ElementNameDropDown = "DropDown";
        public const string ElementNameDropListView = "DropListView";
        public const string ElementNameFirstColumn = "FirstColumn";
        public const string ElementNameSecondColumn = "SecondColumn";
        #region Privates..
        private Border prvWaterMark, prvErrorMark;
        private TextBox prvInnerTextBox;
        private Popup prvDropDown;
        private MyDataGrid prvDropListView;
        /// <summary>
        /// The view wraps prvItemSource, so rows added to the collection appear in the grid, sorted
        /// and filtered by the view.
        /// </summary>
        private PagedCollectionView prvCollectionView;
        private ObservableCollection<RowItem> prvItemSource;
        private DataGridTextColumn prvFirstColumn, prvSecondColumn;
        /// <summary>
        /// One-shot suppression counters: a Disable method sets one, and the matching Check call
        /// consumes a unit and reports false until it reaches zero.
        /// </summary>
        private int prvTextChangedDisabled = 0, prvLostFocusDisabled = 0, prvGotFocusDisabled = 0, prvDataGridLostFocusDisabled = 0;
        /// <summary>
        /// Created stopped and armed only by Change(300, -1), so it fires once per short-input
        /// Enter.
        /// </summary>
        private Timer prvTimer;
        #endregion
        #region Constructors..
        public SearchBox()
        {
            prvItemSource = new ObservableCollection<RowItem>();
            prvCollectionView = new PagedCollectionView(prvItemSource);
            // Sorts rows by RowItem.C1 ascending; the name must match the RowItem property.
            prvCollectionView.SortDescriptions.Add(new SortDescription("C1", ListSortDirection.Ascending));
            this.DefaultStyleKey = typeof(SearchBox);
            // Due time and period of -1 keep the timer from starting.
            prvTimer = new Timer(new TimerCallback(TimerCallBack), null, -1, -1);
            SizeChanged += new SizeChangedEventHandler(SearchBox_SizeChanged);
        }
        #endregion
        #region Override..
        /// <summary>
        /// Reopens the drop-down on focus when rows exist, unless a selection just returned focus
        /// here and suppressed it.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Because of the short-circuit, the suppression counter is consumed only when rows
            // exist.
            if (prvItemSource.Count > 0 && CheckDisableGotFocus())
            {
                prvDropDown.IsOpen = true;
            }
            base.OnGotFocus(e);
        }
        /// <summary>
        /// Abandoned edits are discarded: the inner box is reset to the committed Text, unless
        /// focus is moving into the grid on purpose.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            if (CheckDisableLostFocus())
            {
                prvInnerTextBox.Text = this.Text;
                prvDropDown.IsOpen = false;
            }
            base.OnLostFocus(e);
        }
        /// <summary>
        /// Resolves the template parts and wires their events; the header and visibility callbacks
        /// skip while the columns are null, so their current values are copied here.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            #region Load Template Parts
            prvDropDown = this.GetTemplateChild(ElementNameDropDown) as Popup;
            prvDropListView = this.GetTemplateChild(ElementNameDropListView) as MyDataGrid;
            prvInnerTextBox = this.GetTemplateChild(ElementNameInnerTextBox) as TextBox;
            prvWaterMark = this.GetTemplateChild(ElementNameWaterMark) as Border;
            prvErrorMark = this.GetTemplateChild(ElementNameErrorMark) as Border;
            prvFirstColumn = this.GetTemplateChild(ElementNameFirstColumn) as DataGridTextColumn;
            prvFirstColumn.Header = FirstColumnHeader;
            prvSecondColumn = this.GetTemplateChild(ElementNameSecondColumn) as DataGridTextColumn;
            prvSecondColumn.Header = SecondColumnHeader;
            prvSecondColumn.Visibility = SecondColumnVisibility;
            #endregion
            #region Events

            prvInnerTextBox.KeyDown += new KeyEventHandler(prvInnerTextBox_KeyDown);
            prvInnerTextBox.TextChanged += new TextChangedEventHandler(prvInnerTextBox_TextChanged);
            prvInnerTextBox.MouseLeftButtonDown += new MouseButtonEventHandler(prvInnerTextBox_MouseLeftButtonDown);

            // Binding the grid to the view, not the raw collection, is what makes SetFilter and
            // the C1 sort take effect.
            prvDropListView.ItemsSource = prvCollectionView;
            // MyKeyDown carries the grid's key presses that the handler below acts on.
            prvDropListView.MyKeyDown += new KeyEventHandler(prvDropListView_MyKeyDown);
            prvDropListView.MouseLeftButtonUp += new MouseButtonEventHandler(prvDropListView_MouseLeftButtonUp);
            prvDropListView.LostFocus += new RoutedEventHandler(prvDropListView_LostFocus);

            #endregion
        }

        #endregion
        #region Events..
        /// <summary>
        /// A double click opens the drop-down and, when rows exist, selects the first row if none
        /// is selected and moves focus into the grid.
        /// </summary>
        void prvInnerTextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                prvDropDown.IsOpen = true;
                if (prvItemSource.Count > 0)
                {
                    if (prvDropListView.SelectedItem == null)
                    {
                        prvDropListView.SelectedIndex = 0;
                    }
                    // Set before Focus so the control's lost-focus handling does not revert the
                    // text and close the popup as focus enters the grid.
                    DisableLostFocus(1);
                    prvDropListView.Focus();
                }
            }
        }
        /// <summary>
        /// Handles keys in the inner text box; while it is read-only (error mark showing) every key
        /// is ignored.
        /// </summary>
        void prvInnerTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (prvInnerTextBox.IsReadOnly)
            {

            }
            else if (e.Key == Key.Enter)
            {
                string searchExpr = prvInnerTextBox.Text;
                // Example: "ab" shows the error mark, locks the box and arms the timer; "abc"
                // raises DataRequest.
                if (searchExpr == null || searchExpr.Length < 3)
                {
                    prvErrorMark.Visibility = Visibility.Visible;
                    prvInnerTextBox.IsReadOnly = true;
                    prvTimer.Change(300, -1);
                }
                else
                {
                    OnDataRequest(searchExpr);
                }
            }
            else if (e.Key == Key.Down)
            {
                // Down arrow behaves like a double click: open, preselect the first row, focus the
                // grid.
                prvDropDown.IsOpen = true;
                if (prvItemSource.Count > 0)
                {
                    if (prvDropListView.SelectedItem == null)
                    {
                        prvDropListView.SelectedIndex = 0;
                    }
                    DisableLostFocus(1);
                    prvDropListView.Focus();
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Suppresses the TextChanged caused by resetting the text, so the reset does not
                // reapply a filter or reopen the popup; the filter is then cleared explicitly.
                DisableTextChanged(1);
                prvInnerTextBox.Text = Text;
                SetFilter(true);
                prvDropDown.IsOpen = false;
            }
        }
        /// <summary>
        /// Closes the popup when the grid loses focus, unless a deliberate move back to the text
        /// box suppressed it.
        /// </summary>
        void prvDropListView_LostFocus(object sender, RoutedEventArgs e)
        {
            if (CheckDisableDataGridLostFocus())
            {
                prvDropDown.IsOpen = false;
            }
        }
        /// <summary>
        /// Handles grid keys: Up on the first row returns to the text box, Enter commits the
        /// selected row, Escape abandons the edit.
        /// </summary>
        void prvDropListView_MyKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                if (prvDropListView.SelectedIndex == 0)
                {
                    // Queued on the dispatcher so the focus change runs after the current key
                    // event is done.
                    this.Dispatcher.BeginInvoke(delegate()
                    {
                        DisableDataGridLostFocus(1);
                        prvInnerTextBox.Focus();
                    });

                }
            }
            else if (e.Key == Key.Enter)
            {
                // Enter with no selected row is ignored.
                RowItem row = prvDropListView.SelectedItem as RowItem;
                if (row == null)
                {
                    return;
                }
                // Text is written before Value; ValueChanged then looks the ID up and writes that
                // row's C1 into Text again.
                DisableTextChanged(1);
                Text = row.C1;
                Value = row.ID;
                SetFilter(true);
                // Suppresses the reopening that focusing the text box would trigger, and the
                // grid's lost-focus close, since the popup is closed explicitly below.
                DisableGotFocus(1);
                DisableDataGridLostFocus(1);
                prvInnerTextBox.Focus();
                prvDropDown.IsOpen = false;
            }
            else if (e.Key == Key.Escape)
            {
                // Escape restores the committed text and clears the filter; the grid's own
                // lost-focus handler is not suppressed here.
                DisableTextChanged(1);
                prvInnerTextBox.Text = Text;
                SetFilter(true);
                DisableGotFocus(1);
                prvInnerTextBox.Focus();
                prvDropDown.IsOpen = false;
            }
        }

        /// <summary>
        /// A mouse release on the grid commits the selected row exactly as Enter does.
        /// </summary>
        void prvDropListView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (prvDropListView.SelectedItem != null)
            {
                RowItem row = prvDropListView.SelectedItem as RowItem;
                DisableTextChanged(1);
                Text = row.C1;
                Value = row.ID;
                SetFilter(true);
                DisableGotFocus(1);
                DisableDataGridLostFocus(1);
                prvInnerTextBox.Focus();
                prvDropDown.IsOpen = false;
            }
        }

        /// <summary>
        /// When rows exist and the change was not suppressed, opens the popup and filters by the
        /// typed text, or clears the filter when it is empty.
        /// </summary>
        void prvInnerTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (prvItemSource.Count > 0 && CheckDisableTextChanged())
            {
                prvDropDown.IsOpen = true;
                string s = prvInnerTextBox.Text;
                if (s == null || s.Length == 0)
                {
                    SetFilter(true);
                }
                else
                {
                    SetFilter(false);
                }
            }
            // Typed text becomes Text only while no Value is chosen; after a selection, typing
            // leaves Text unchanged, so losing focus restores the selected row's text.
            if (Value == null)
            {
                SetValue(TextProperty, prvInnerTextBox.Text);
            }
            
        }
        /// <summary>
        /// When DropDownWidth is NaN the drop-down follows the control's new width, falling back to
        /// ActualWidth when that width is NaN.
        /// </summary>
        void SearchBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (double.IsNaN(DropDownWidth))
            {
                if (double.IsNaN(e.NewSize.Width))
                {
                    DropDownWidthInternal = this.ActualWidth;
                }
                else
                {
                    DropDownWidthInternal = e.NewSize.Width;
                }
            }
            else
            {
                DropDownWidthInternal = DropDownWidth;
            }
        }
        /// <summary>
        /// Raises DataRequest only when there are subscribers; with none, Enter does nothing
        /// visible.
        /// </summary>
        protected virtual void OnDataRequest(string searchExpr)
        {
            if (DataRequest != null)
            {
                var arg = new DataRequestEventArgs(searchExpr);
                DataRequest(this, arg);
                // IsHandled signals an asynchronous answer: the popup closes and the watermark
                // shows until DataReceived collapses it.
                if (arg.IsHandled)
                {
                    prvDropDown.IsOpen = false;
                    prvWaterMark.Visibility = Visibility.Visible;
                }
            }
        }

        protected virtual void OnSelectedValueChanged()
        {
            if (SelectedValueChanged != null)
            {
                SelectedValueChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Loads the host's answer: finds the item type, reads the three path properties by
        /// reflection into RowItem objects and, when any rows result, opens the popup with the
        /// first row selected and focused.
        /// </summary>
        public void DataReceived(IEnumerable data)
        {
            if (data != null)
            {
                // Example: string[] gives string; List<Customer> gives Customer through its single
                // generic argument; other collections use the first element's runtime type.
                Type t = data.GetType();
                if (t.IsArray)
                {
                    t = t.GetElementType();
                }
                else
                {
                    var gs = t.GetGenericArguments();
                    if (gs.Length == 1)
                    {
                        t = gs[0];
                    }
                    else
                    {
                        var e = data.GetEnumerator();
                        if (e.MoveNext())
                        {
                            if (e.Current != null)
                            {
                                t = e.Current.GetType();
                            }
                            else
                            {
                                // A null first element leaves the type unknown.
                                throw new ArgumentNullException("Enum has should not have null items.");
                            }
                        }
                        else
                        {
                            // An empty sequence with no array or single-argument generic type
                            // cannot reveal its item type.
                            throw new InvalidOperationException("Can not recognize list items type.");
                        }
                    }
                }
                // Property lookup is by exact name, so ValuePath and FirstColumnPath must name
                // public properties of the item type.
                PropertyInfo id_property = t.GetProperty(ValuePath);
                PropertyInfo c1_property = t.GetProperty(FirstColumnPath);
                PropertyInfo c2_property = null;
                // SecondColumnPath defaults to "", not null, so this lookup still runs by default.
                if (SecondColumnPath != null)
                {
                    c2_property = t.GetProperty(SecondColumnPath);
                }
                // Rows and filter are reset before loading, so each call replaces the previous
                // result rather than appending.
                prvItemSource.Clear();
                SetFilter(true);
                foreach (object row in data)
                {
                    // C1 is cast, so the first-column property must be string-typed; C2 goes
                    // through ToString and reads the property twice.
                    prvItemSource.Add(new RowItem()
                    {
                        ID = id_property.GetValue(row, null),
                        C1 = (string)c1_property.GetValue(row, null),
                        C2 = c2_property != null && c2_property.GetValue(row, null) != null ? c2_property.GetValue(row, null).ToString() : ""
                    });
                }
                // Rows arrive with focus in the grid; the lost-focus suppression keeps that move
                // from reverting the text and closing the popup.
                if (prvItemSource.Count > 0)
                {
                    prvDropDown.IsOpen = true;
                    prvDropListView.SelectedIndex = 0;
                    DisableLostFocus(1);
                    prvDropListView.Focus();
                }
            }
            // Runs even for null data, ending the waiting state, but then leaves the old rows in
            // place.
            prvWaterMark.Visibility = Visibility.Collapsed;
        }
        #endregion
        #region Event Delegations..
        /// <summary>
        /// Example: DisableGotFocus(1), then focusing the text box: CheckDisableGotFocus sees 1,
        /// decrements to 0 and returns false, so only that one reopen is skipped.
        /// </summary>
        private void DisableGotFocus(int turn)
        {
            prvGotFocusDisabled = turn;
        }
        private bool CheckDisableGotFocus()
        {
            bool flag = prvGotFocusDisabled == 0;
            if (!flag)
            {
                prvGotFocusDisabled--;
            }
            return flag;
        }
        /// <summary>
        /// Calling again overwrites the count rather than adding to it.
        /// </summary>
        private void DisableLostFocus(int turn)
        {
            prvLostFocusDisabled = turn;
        }
        private bool CheckDisableLostFocus()
        {
            bool flag = prvLostFocusDisabled == 0;
            if (!flag)
            {
                prvLostFocusDisabled--;
            }
            return flag;
        }
        /// <summary>
        /// Used when the grid gives focus back to the text box on purpose, so its lost-focus
        /// handler does not close the popup.
        /// </summary>
        private void DisableDataGridLostFocus(int turn)
        {
            prvDataGridLostFocusDisabled = turn;
        }
        private bool CheckDisableDataGridLostFocus()
        {
            bool flag = prvDataGridLostFocusDisabled == 0;
            if (!flag)
            {
                prvDataGridLostFocusDisabled--;
            }
            return flag;
        }
        /// <summary>
        /// Only TextChanged consumes this count, and only when rows exist, so a suppression set
        /// with no rows loaded waits for a later change.
        /// </summary>
        private void DisableTextChanged(int turn)
        {
            prvTextChangedDisabled = turn;
        }
        private bool CheckDisableTextChanged()
        {
            bool flag = prvTextChangedDisabled == 0;
            if (!flag)
            {
                prvTextChangedDisabled--;
            }
            return flag;
        }
        #endregion
        #region DependencyPropertyCallBacks..
        /// <summary>
        /// The static callbacks forward to same-named instance methods on the SearchBox whose
        /// property changed.
        /// </summary>
        private static void DropDownWithChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            SearchBox sb = o as SearchBox;
            sb.DropDownWithChanged(e);
        }
        private static void ValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            SearchBox sb = o as SearchBox;
            sb.ValueChanged(e);
        }
        private static void SecondColumnVisibilityChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            SearchBox sb = o as SearchBox;
            sb.SecondColumnVisibilityChanged(e);
        }
        private static void SecondColumnHeaderChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            SearchBox sb = o as SearchBox;
            sb.SecondColumnHeaderChanged(e);
        }
        private static void FirstColumnHeaderChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            SearchBox sb = o as SearchBox;
            sb.FirstColumnHeaderChanged(e);
        }
        #endregion
        #region Dependency Property CLR Delegations..
        /// <summary>
        /// Value changes affect Text only once rows exist; before that, Text is untouched and
        /// SelectedValueChanged is not raised.
        /// </summary>
        private void ValueChanged(DependencyPropertyChangedEventArgs e)
        {
            if (prvItemSource.Count > 0)
            {
                // The first row whose ID equals the new value wins; with duplicate IDs, later rows
                // are never matched.
                RowItem row = prvItemSource.FirstOrDefault(n => n.ID.Equals(e.NewValue));
                if (row != null)
                {
                    this.Text = row.C1;
                }
                else
                {
                    // A value with no matching row blanks Text.
                    this.Text = "";
                }
                OnSelectedValueChanged();
            }
        }

        /// <summary>
        /// The null checks cover changes made before the template is applied; OnApplyTemplate
        /// copies the values at that point.
        /// </summary>
        private void SecondColumnVisibilityChanged(DependencyPropertyChangedEventArgs e)
        {
            if (prvSecondColumn != null)
            {
                prvSecondColumn.Visibility = (Visibility)e.NewValue;
            }
        }

        private void SecondColumnHeaderChanged(DependencyPropertyChangedEventArgs e)
        {
            if (prvSecondColumn != null)
            {
                prvSecondColumn.Header = e.NewValue;
            }
        }

        private void FirstColumnHeaderChanged(DependencyPropertyChangedEventArgs e)
        {
            if (prvFirstColumn != null)
            {
                prvFirstColumn.Header = e.NewValue;
            }
        }

        /// <summary>
        /// A NaN width falls back to the control's Width, and to ActualWidth when Width is also
        /// NaN; any other value is used as given.
        /// </summary>
        private void DropDownWithChanged(DependencyPropertyChangedEventArgs e)
        {

            if (double.IsNaN((double)e.NewValue))
            {
                if (double.IsNaN(this.Width))
                {
                    DropDownWidthInternal = this.ActualWidth;
                }
                else
                {
                    DropDownWidthInternal = this.Width;
                }
            }
            else
            {
                DropDownWidthInternal = (double)e.NewValue;
            }
        }
        #endregion
        /// <summary>
        /// A true argument removes filtering; false filters on the inner box's current text,
        /// captured at this moment.
        /// </summary>
        void SetFilter(bool clear)
        {
            if (clear)
            {
                prvCollectionView.Filter = null;
            }
            else
            {
                string s = prvInnerTextBox.Text;
                // Escaping makes the text match literally, so this is a case-sensitive contains
                // test: "an" matches "Daniel" but not "ANNA", and "a.b" matches only a literal
                // dot.
                var reg = new Regex(".*" + Regex.Escape(s) + ".*");
                prvCollectionView.Filter = delegate(object n)
                {
                    return reg.IsMatch(((RowItem)n).C1);
                };
            }
        }
        #region TimerCallback for disable Validation error mark delay..
        /// <summary>
        /// The timer fires on a thread-pool thread, so the UI changes are marshalled through the
        /// Dispatcher before the error mark is hidden and the box is unlocked and focused again.
        /// </summary>
        private void TimerCallBack(object state)
        {
            this.Dispatcher.BeginInvoke(delegate()
            {
                prvErrorMark.Visibility = Visibility.Collapsed;
                prvInnerTextBox.IsReadOnly = false;
                prvInnerTextBox.Focus();
            });
        }
        #endregion
        #region Internal Dependency Properties for propagating..
        /// <summary>
        /// Registered without metadata; holds the computed drop-down width written by the size and
        /// DropDownWidth callbacks.
        /// </summary>
        internal static readonly DependencyProperty DropDownWidthInternalProperty =
         DependencyProperty.Register("DropDownWidthInternal", typeof(double), typeof(SearchBox), null);
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        internal double DropDownWidthInternal { get { return (double)GetValue(DropDownWidthInternalProperty); } set { SetValue(DropDownWidthInternalProperty, value); } }
        #endregion

        /// <summary>
        /// One drop-down row: ID comes from ValuePath, C1 from FirstColumnPath, and C2 is the
        /// ToString value read from SecondColumnPath.
        /// </summary>
        public class RowItem
        {
            public object ID { get; set; }
            public string C1 { get; set; }
            public string C2 { get; set; }
        }
    }
}
