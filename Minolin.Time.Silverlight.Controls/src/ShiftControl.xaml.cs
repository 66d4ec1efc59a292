/*
 * Draws one horizontal row per day in a Silverlight user control: a header, then a 24-hour area
 * showing shift bars, optional timeline segments with arrow markers, dashed boundary lines and a
 * caret. Each element is placed by scaling minutes since midnight to pixels. ShiftControl holds
 * the rows, layout properties and three context menus. Each nested ShiftRow builds its own
 * visuals, joins the control's row container and list, and owns its ShiftBar, ShiftTimeLineItem
 * and Boundary children, which reach back through parent references. Property changes pass through
 * static callbacks to instance handlers, and these handlers are skipped between BeginInit and
 * EndInit.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Minolin.Time.Silverlight.Controls
{
    using Time = Solmevel.Silverlight.Time;

    public partial class ShiftControl : UserControl, ISupportInitialize
    {
        /// <summary>
        /// Registers the control's layout and color properties. Each has a default value and a
        /// static changed callback that forwards to an instance handler, which then refreshes
        /// width, heights, layout or row colors.
        /// </summary>
        public static readonly DependencyProperty RowHeaderWidthProperty = DependencyProperty.Register("RowHeaderWidthProperty", typeof(double), typeof(ShiftControl), new PropertyMetadata(60.0, RowHeaderWidthChangedCallback));
        /// <summary>
        /// Zoom multiplies the control's actual width to size the main container. At 1.0 the
        /// container matches the view; at 2.0 it is twice as wide. See CalculateWidth.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register("ZoomProperty", typeof(double), typeof(ShiftControl), new PropertyMetadata(1.0, ZoomChangedCallback));
        /// <summary>
        /// TimelineHeight and ShiftBarHeight size each row's timeline and bar canvases. They also
        /// set the caret and boundary line lengths.
        /// </summary>
        public static readonly DependencyProperty TimelineHeightProperty = DependencyProperty.Register("TimelineHeightProperty", typeof(double), typeof(ShiftControl), new PropertyMetadata(20.0, TimelineHeightChangedCallback));
        public static readonly DependencyProperty ShiftBarHeightProperty = DependencyProperty.Register("ShiftBarHeightProperty", typeof(double), typeof(ShiftControl), new PropertyMetadata(10.0, ShiftBarHeightChangedCallback));
        public static readonly DependencyProperty RowHeaderSeperatorWidthProperty = DependencyProperty.Register("RowHeaderSeperatorWidthProperty", typeof(double), typeof(ShiftControl), new PropertyMetadata(10.0, RowHeaderSeperatorWidthChangedCallback));
        /// <summary>
        /// The three color properties are read by ShiftRow.UpdateColors for every row whenever any
        /// one of them changes.
        /// </summary>
        public static readonly DependencyProperty RowHeaderBackColorProperty = DependencyProperty.Register("RowHeaderBackColorProperty", typeof(Color), typeof(ShiftControl), new PropertyMetadata(Colors.Gray, RowHeaderBackColorChangedCallback));
        public static readonly DependencyProperty RowHeaderForeColorProperty = DependencyProperty.Register("RowHeaderForeColorProperty", typeof(Color), typeof(ShiftControl), new PropertyMetadata(Colors.White, RowHeaderForeColorChangedCallback));
        public static readonly DependencyProperty CaretColorProperty = DependencyProperty.Register("CaretColorProperty", typeof(Color), typeof(ShiftControl), new PropertyMetadata(Colors.Orange, CaretColorChangedCallback));
        /// <summary>
        /// Defaults to Collapsed. That hides each row's timeline and arrow canvases and lets a
        /// right-click on a shift bar open the shift menu; while Visible, bars leave that click
        /// unhandled.
        /// </summary>
        public static readonly DependencyProperty TimelineVisibilityProperty = DependencyProperty.Register("TimelineVisibilityProperty", typeof(Visibility), typeof(ShiftControl), new PropertyMetadata(Visibility.Collapsed, TimelineVisibilityChangedCallback));


        /// <summary>
        /// Fixed height of each row's arrow canvas and arrow polygons. When the timeline is
        /// visible, it is added together with TimelineHeight to the caret and boundary line
        /// lengths.
        /// </summary>
        private const double HeaderSeperator = 10;
        /// <summary>
        /// All rows in display order. ShiftRow.Add and ShiftRow.Remove change this list directly,
        /// and AddShiftBarAndRow relies on its order to find the following day's row.
        /// </summary>
        private List<ShiftRow> prvRows;
        /// <summary>
        /// Set between BeginInit and EndInit. While true, CalculateWidth, PerformLayout and
        /// UpdateHeights return at once.
        /// </summary>
        private bool prvInitializing;
        /// <summary>
        /// One context menu per kind of target. Right-click handlers store the clicked row,
        /// timeline item or shift bar in the menu's Tag, and item_Click reports that Tag as the
        /// owner.
        /// </summary>
        private ContextMenu prvRowContextMenu;
        private ContextMenu prvTimeContecxtMenu;
        private ContextMenu prvShiftContextMenu;


        /// <summary>
        /// Builds the XAML tree first, then creates the menus and the three item collections. Each
        /// collection's CollectionChanged handler mirrors its contents into the matching menu, so
        /// items added later appear in that menu.
        /// </summary>
        public ShiftControl()
        {
            prvRows = new List<ShiftRow>();
            InitializeComponent();
            prvTimeContecxtMenu = new ContextMenu();
            prvRowContextMenu = new ContextMenu();
            prvShiftContextMenu = new ContextMenu();
            this.TimeMenuItems = new System.Collections.ObjectModel.ObservableCollection<MenuItem>();
            this.TimeMenuItems.CollectionChanged += TimeMenuItems_CollectionChanged;
            this.ShiftMenuItems = new System.Collections.ObjectModel.ObservableCollection<MenuItem>();
            this.ShiftMenuItems.CollectionChanged += ShiftMenuItems_CollectionChanged;
            this.RowMenuItems = new System.Collections.ObjectModel.ObservableCollection<MenuItem>();
            this.RowMenuItems.CollectionChanged += RowMenuItems_CollectionChanged;
        }

        /// <summary>
        /// Raised when an item in any of the three menus is clicked. The args carry the item and
        /// the object stored in its menu's Tag.
        /// </summary>
        public event MenuItemClickEventHandler MenuItemClick;

        /// <summary>
        /// Keeps prvRowContextMenu.Items equal to RowMenuItems by reference, whatever kind of
        /// change was raised. Items no longer in the collection are removed and unhooked; then
        /// items not yet in the menu are added and hooked to item_Click.
        /// </summary>
        void RowMenuItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Materialised with ToList because the loop below removes from the same Items
            // collection the list was computed from.
            List<MenuItem> removeList = prvRowContextMenu.Items.Cast<MenuItem>().Where(n => !RowMenuItems.Any(m => m == n)).ToList();
            foreach (MenuItem removed in removeList)
            {
                prvRowContextMenu.Items.Remove(removed);
                removed.Click -= item_Click;
            }

            // This query stays lazy, so the Items check runs again after each add. A MenuItem
            // listed twice in RowMenuItems is therefore added and hooked only once.
            IEnumerable<MenuItem> addedMenuItems = RowMenuItems.Where(n => !prvRowContextMenu.Items.Cast<object>().Any(m => n == m));
            foreach (MenuItem added in addedMenuItems)
            {
                prvRowContextMenu.Items.Add(added);
                added.Click += item_Click;
            }
        }

        /// <summary>
        /// Same two-pass sync as RowMenuItems_CollectionChanged, here for ShiftMenuItems and the
        /// shift menu.
        /// </summary>
        void ShiftMenuItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            List<MenuItem> removeList = prvShiftContextMenu.Items.Cast<MenuItem>().Where(n => !ShiftMenuItems.Any(m => m == n)).ToList();
            foreach (MenuItem removed in removeList)
            {
                prvShiftContextMenu.Items.Remove(removed);
                removed.Click -= item_Click;
            }

            IEnumerable<MenuItem> addedMenuItems = ShiftMenuItems.Where(n => !prvShiftContextMenu.Items.Cast<object>().Any(m => n == m));
            foreach (MenuItem added in addedMenuItems)
            {
                prvShiftContextMenu.Items.Add(added);
                added.Click += item_Click;
            }
        }

        /// <summary>
        /// Same two-pass sync, here for TimeMenuItems and the timeline menu.
        /// </summary>
        void TimeMenuItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            List<MenuItem> removeList = prvTimeContecxtMenu.Items.Cast<MenuItem>().Where(n => !TimeMenuItems.Any(m => m == n)).ToList();
            foreach (MenuItem removed in removeList)
            {
                prvTimeContecxtMenu.Items.Remove(removed);
                removed.Click -= item_Click;
            }

            IEnumerable<MenuItem> addedMenuItems = TimeMenuItems.Where(n => !prvTimeContecxtMenu.Items.Cast<object>().Any(m => n == m));
            foreach (MenuItem added in addedMenuItems)
            {
                prvTimeContecxtMenu.Items.Add(added);
                added.Click += item_Click;
            }
        }

        /// <summary>
        /// Shared Click handler for items of all three menus. It does nothing when there are no
        /// subscribers. Otherwise the owner comes from the Tag of the menu holding the item, which
        /// the last right-click handler set to a ShiftRow, ShiftTimeLineItem or ShiftBar.
        /// </summary>
        void item_Click(object sender, RoutedEventArgs e)
        {
            if (this.MenuItemClick != null)
            {
                MenuItem mi = (sender as MenuItem);
                object menuOwner = ((ContextMenu)mi.Parent).Tag;
                MenuItemClickEventArgs args = new MenuItemClickEventArgs(mi, menuOwner);
                this.MenuItemClick(this, args);
            }
        }

        /// <summary>
        /// Items shown when a timeline segment is right-clicked. The setter is private, so callers
        /// change the collection's contents, and the constructor's handler mirrors them into the
        /// menu.
        /// </summary>
        [Browsable(true)]
        [Category("MenuItems")]
        public System.Collections.ObjectModel.ObservableCollection<MenuItem> TimeMenuItems { get; private set; }

        /// <summary>
        /// Items for right-clicks on shift bars. That menu opens only while TimelineVisibility is
        /// Collapsed.
        /// </summary>
        [Browsable(true)]
        [Category("MenuItems")]
        public System.Collections.ObjectModel.ObservableCollection<MenuItem> ShiftMenuItems { get; private set; }

        /// <summary>
        /// Items for right-clicks anywhere on a row where no child has handled the click first.
        /// </summary>
        [Browsable(true)]
        [Category("MenuItems")]
        public System.Collections.ObjectModel.ObservableCollection<MenuItem> RowMenuItems { get; private set; }

        #region Zoom

        [Browsable(true)]
        [Category("XAppearance")]
        [DefaultValue(1.0)]
        public double Zoom
        {
            get
            {
                return (double)GetValue(ZoomProperty);
            }
            set
            {
                SetValue(ZoomProperty, value);
            }
        }

        /// <summary>
        /// A zoom change only resizes the main container, through CalculateWidth.
        /// </summary>
        protected void OnZoomChanged(DependencyPropertyChangedEventArgs e)
        {
            CalculateWidth();
        }

        #endregion

        #region RowHeaderWidth

        [Browsable(true)]
        [Category("XAppearance")]
        [DefaultValue(60.0)]
        public double RowHeaderWidth
        {
            get
            {
                return (double)GetValue(RowHeaderWidthProperty);
            }
            set
            {
                SetValue(RowHeaderWidthProperty, value);
            }
        }

        protected void OnRowHeaderWidthChanged(DependencyPropertyChangedEventArgs e)
        {
            PerformLayout();
        }

        #endregion

        #region TimelineHeight

        [Browsable(true)]
        [Category("XAppearance")]
        [DefaultValue(20.0)]
        public double TimelineHeight
        {
            get
            {
                return (double)GetValue(TimelineHeightProperty);
            }
            set
            {
                SetValue(TimelineHeightProperty, value);
            }
        }

        /// <summary>
        /// Height changes reach every row through UpdateHeights, which resizes the canvases, the
        /// caret and the boundary lines.
        /// </summary>
        protected void OnTimelineHeightChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateHeights();
        }

        #endregion

        #region ShiftBarHeight

        [Browsable(true)]
        [Category("XAppearance")]
        [DefaultValue(10.0)]
        public double ShiftBarHeight
        {
            get
            {
                return (double)GetValue(ShiftBarHeightProperty);
            }
            set
            {
                SetValue(ShiftBarHeightProperty, value);
            }
        }

        /// <summary>
        /// Same path as a timeline height change: every row recomputes its canvas, caret and
        /// boundary heights.
        /// </summary>
        protected void OnShiftBarHeightChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateHeights();
        }

        #endregion

        #region RowheaderSpace

        [Browsable(true)]
        [Category("XAppearance")]
        [DefaultValue(10.0)]
        public double RowHeaderSeperatorWidth
        {
            get
            {
                return (double)GetValue(RowHeaderSeperatorWidthProperty);
            }
            set
            {
                SetValue(RowHeaderSeperatorWidthProperty, value);
            }
        }

        protected void OnRowHeaderSeperatorWidthChanged(DependencyPropertyChangedEventArgs e)
        {
            PerformLayout();
        }

        #endregion

        #region RowHeaderBackColor

        [Browsable(true)]
        [Category("XAppearance")]
        [DefaultValue("Gray")]
        public Color RowHeaderBackColor
        {
            get
            {
                return (Color)GetValue(RowHeaderBackColorProperty);
            }
            set
            {
                SetValue(RowHeaderBackColorProperty, value);
            }
        }

        /// <summary>
        /// Each row rebuilds all three brushes from the current property values, so one loop serves
        /// every color property. This handler does not check prvInitializing and runs on however
        /// many rows exist, including none.
        /// </summary>
        protected void OnRowHeaderBackColorChanged(DependencyPropertyChangedEventArgs e)
        {
            foreach(ShiftRow row in prvRows)
            {
                row.UpdateColors();
            }
        }

        #endregion

        #region RowHeaderForeColor

        [Browsable(true)]
        [Category("XAppearance")]
        [DefaultValue("White")]
        public Color RowHeaderForeColor
        {
            get
            {
                return (Color)GetValue(RowHeaderForeColorProperty);
            }
            set
            {
                SetValue(RowHeaderForeColorProperty, value);
            }
        }

        protected void OnRowHeaderForeColorChanged(DependencyPropertyChangedEventArgs e)
        {
            foreach (ShiftRow row in prvRows)
            {
                row.UpdateColors();
            }
        }

        #endregion

        #region CaretColor

        [Browsable(true)]
        [Category("XAppearance")]
        [DefaultValue("Orange")]
        public Color CaretColor
        {
            get
            {
                return (Color)GetValue(CaretColorProperty);
            }
            set
            {
                SetValue(CaretColorProperty, value);
            }
        }

        protected void OnCaretColorChanged(DependencyPropertyChangedEventArgs e)
        {
            foreach (ShiftRow row in prvRows)
            {
                row.UpdateColors();
            }
        }

        #endregion

        #region TimeLineVisibility

        [Browsable(true)]
        [Category("XAppearance")]
        [DefaultValue(Visibility.Collapsed)]
        public Visibility TimelineVisibility
        {
            get
            {
                return (Visibility)GetValue(TimelineVisibilityProperty);
            }
            set
            {
                SetValue(TimelineVisibilityProperty, value);
            }
        }

        #endregion

        [Browsable(false)]
        public int RowsCount
        {
            get
            {
                return prvRows.Count;
            }
        }

        /// <summary>
        /// Returns the first row whose Tag equals key by object.Equals, or null when none matches.
        /// A null key matches the first row whose Tag is null.
        /// </summary>
        public IShiftDay this[object key]
        {
            get
            {
                return prvRows.Cast<IShiftDay>().FirstOrDefault(n => object.Equals(n.Tag, key));
            }
        }

        /// <summary>
        /// A visibility change goes through UpdateHeights, which also shows or hides each row's
        /// timeline and arrow canvases.
        /// </summary>
        protected void OnTimelineVisibilityChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateHeights();
        }

        /// <summary>
        /// Creates a row sized to the row container's current width and forwards its header
        /// double-click. ShiftRow.Add then appends it to prvRows and the container, so the new row
        /// is last in order.
        /// </summary>
        public IShiftDay AddRow()
        {
            ShiftRow s = new ShiftRow(this);
            s.RowHeaderDoubleClick += S_RowHeaderDoubleClick;
            s.Add();
            return s;
        }

        /// <summary>
        /// Re-raised from any row's header. The sender is the header TextBlock, not the row, and
        /// the args carry that row's Tag.
        /// </summary>
        public event EventHandler<RowHeaderEventArgs> RowHeaderDoubleClick;
        private void S_RowHeaderDoubleClick(object sender, RowHeaderEventArgs e)
        {
            if (this.RowHeaderDoubleClick != null)
            {
                this.RowHeaderDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// Returns a new list, so adding to it or clearing it leaves the control's rows untouched.
        /// </summary>
        public IList<IShiftDay> GetShiftDays()
        {
            return prvRows.Cast<IShiftDay>().ToList();
        }

        /// <summary>
        /// Only ShiftRow instances can be removed. Any other IShiftDay returns false and nothing
        /// changes.
        /// </summary>
        public bool RemoveRow(IShiftDay shiftDay)
        {
            if (shiftDay is ShiftRow)
            {
                ((ShiftRow)shiftDay).Remove();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Removes only the first row with a matching ID; returns false when none matches.
        /// </summary>
        public bool RemoveRowByID(int id)
        {
            ShiftRow row = prvRows.FirstOrDefault(n => ((IShiftDay)n).ID == id);
            if (row == null)
            {
                return false;
            }
            else
            {
                row.Remove();
                return true;
            }
        }
        /// <summary>
        /// Matches on DayIndex, not on position in prvRows, and again removes only the first match.
        /// </summary>
        public bool RemoveRowByIndex(int dayIndex)
        {
            ShiftRow row = prvRows.FirstOrDefault(n => ((IShiftDay)n).DayIndex == dayIndex);
            if (row == null)
            {
                return false;
            }
            else
            {
                row.Remove();
                return true;
            }
        }

        /// <summary>
        /// Works on a copy because each ShiftRow.Remove takes the row out of prvRows.
        /// </summary>
        public void RemoveAll()
        {
            List<ShiftRow> rowes = prvRows.ToList();
            foreach (ShiftRow row in rowes)
            {
                row.Remove();
            }
        }

        /// <summary>
        /// Shared SizeChanged handler; the sender's type picks the work. On a width change, a Grid
        /// runs PerformLayout, the control itself resizes the main container, and a StackPanel
        /// stretches the first line and every row, with their item containers, to the panel's
        /// width. On a height change, only the control itself acts, setting the vertical scroll
        /// viewer to 38 less than the control's height.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Width != e.PreviousSize.Width)
            {
                if (sender is Grid)
                {
                    PerformLayout();
                }
                else if (sender is ShiftControl)
                {
                    CalculateWidth();
                }
                else if (sender is StackPanel)
                {
                    uxFirstLine.X2 = ((StackPanel)sender).ActualWidth;
                    foreach (ShiftRow shiftRow in prvRows)
                    {
                        shiftRow.SetItemContainer(((StackPanel)sender).ActualWidth);
                        shiftRow.Width = ((StackPanel)sender).ActualWidth;
                    }
                }
            }
            if (e.NewSize.Height != e.PreviousSize.Height)
            {
                if (sender is ShiftControl)
                {
                    uxVerticalScrollViewer.Height = this.ActualHeight - 38;
                }
                else if (sender is StackPanel)
                {

                }
            }
        }

        /// <summary>
        /// Sets the main container to the control width times Zoom, less 2 when that product
        /// exceeds 2. A width of 800 at Zoom 1.5 gives 1200, so the container gets 1198; a product
        /// of 1.5 is used as is.
        /// </summary>
        private void CalculateWidth()
        {
            if (prvInitializing)
            {
                return;
            }

            double width = this.ActualWidth * this.Zoom;
            uxMainContainer.Width = width > 2 ? width - 2 : width;
        }

        private void PerformLayout()
        {
            if (prvInitializing)
            {
                return;
            }

            double containerWidth = uxMainContainer.ActualWidth;

            double z = (containerWidth - RowHeaderWidth - HeaderSeperator - 20) / 6;
            if (z <= 0)
            {
                return;
            }
        }

        /// <summary>
        /// Lets every row recompute its canvas heights, caret length and boundary lines from the
        /// current property values.
        /// </summary>
        private void UpdateHeights()
        {
            if (prvInitializing)
            {
                return;
            }

            foreach (ShiftRow row in prvRows)
            {
                row.UpdateHeights();
            }
        }

        /// <summary>
        /// ISupportInitialize. While the flag is set, the width, height and layout passes are
        /// skipped, so several properties can be set without repeated work.
        /// </summary>
        public void BeginInit()
        {
            prvInitializing = true;
        }

        /// <summary>
        /// Clears the flag, then runs each skipped pass once: container width first, then row
        /// heights, then layout.
        /// </summary>
        public void EndInit()
        {
            prvInitializing = false;
            CalculateWidth();
            UpdateHeights();
            PerformLayout();
        }

        #region ShiftRow

        /// <summary>
        /// One day's row: a horizontal StackPanel holding a header, a separator border and a
        /// vertical item container. The item container has three stacked canvases, for arrows,
        /// timeline segments and shift bars. GetScaleFactor maps times to x positions in the item
        /// container. The row owns lists of its bars, timeline items and boundaries, which those
        /// children add themselves to and remove themselves from.
        /// </summary>
        private class ShiftRow : StackPanel, IShiftDay
        {
            /// <summary>
            /// Minutes in a day. The whole item container width stands for 00:00 to 24:00.
            /// </summary>
            private const double DayMinutes = 24 * 60;
            private List<ShiftTimeLineItem> prvShiftItems;
            private List<ShiftBar> prvShiftBars;
            private List<Boundary> prvBoundaries;
            /// <summary>
            /// Records that layout was requested while prvLayoutSuspended was set, so ResumeLayout
            /// knows whether to run a pass.
            /// </summary>
            private bool prvLayoutChanged;
            private bool prvLayoutSuspended;
            private Border uxRowHeader;
            private TextBlock uxRowHeaderText;
            private Border uxRowHeaderSeperator;
            private Canvas uxArrowCanvas;
            private Canvas uxTimeLineCanvas;
            private Canvas uxShiftBarsCanvas;
            private StackPanel uxItemContainer;
            private Line uxCaret;
            private ShiftControl prvParent;
            /// <summary>
            /// The time the caret marks. PerformLayout re-applies it so the caret follows width
            /// changes.
            /// </summary>
            private Time prvCaretPosition;
            /// <summary>
            /// Horizontal line placed under the row in the parent's container. It is created in Add
            /// and removed with the row.
            /// </summary>
            private Line prvRowSeperator;

            #region Constructor

            /// <summary>
            /// Takes its initial width from the parent's row container, builds the header and item
            /// container, and applies colors, heights and layout from the parent's properties. It
            /// does not join the parent yet; Add does that.
            /// </summary>
            public ShiftRow(ShiftControl parent)
            {
                this.Width = parent.uxShiftRowContainer.ActualWidth;
                this.prvParent = parent;
                this.SizeChanged += new SizeChangedEventHandler(ShiftRow_SizeChanged);
                this.Orientation = Orientation.Horizontal;

                uxRowHeader = new Border();
                uxRowHeaderText = new TextBlock();
                uxRowHeaderText.TextAlignment = System.Windows.TextAlignment.Center;
                uxRowHeaderText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                uxRowHeaderText.TextWrapping = System.Windows.TextWrapping.Wrap;
                uxRowHeader.Child = uxRowHeaderText;
                uxRowHeaderText.MouseLeftButtonDown += UxRowHeaderText_MouseLeftButtonDown;
                uxRowHeaderSeperator = new Border();

                // The arrow canvas is HeaderSeperator tall and also holds the caret, drawn above
                // its other children.
                uxArrowCanvas = new Canvas();
                uxArrowCanvas.Height = HeaderSeperator;

                // The caret is a vertical line starting at the top of the arrow canvas.
                // UpdateHeights sets its length; the caret position setter and PerformLayout set
                // its x.
                uxCaret = new Line();
                Canvas.SetZIndex(uxCaret, 65535);
                uxCaret.Visibility = System.Windows.Visibility.Collapsed;
                uxCaret.StrokeThickness = 4;
                uxCaret.Width = 2;
                uxCaret.X1 = 0;
                uxCaret.Y1 = 0;
                uxCaret.X2 = 0;
                uxArrowCanvas.Children.Add(uxCaret);

                uxTimeLineCanvas = new Canvas();

                uxShiftBarsCanvas = new Canvas();

                uxItemContainer = new StackPanel();
                uxItemContainer.Orientation = System.Windows.Controls.Orientation.Vertical;
                uxItemContainer.Background = new System.Windows.Media.SolidColorBrush(Colors.White);
                uxItemContainer.Opacity = .8;

                // Stacked top to bottom: arrows, timeline segments, shift bars. Boundary lines sit
                // in the bottom canvas and are shifted upward to span the canvases above.
                uxItemContainer.Children.Add(uxArrowCanvas);
                uxItemContainer.Children.Add(uxTimeLineCanvas);
                uxItemContainer.Children.Add(uxShiftBarsCanvas);

                this.Children.Add(uxRowHeader);
                this.Children.Add(uxRowHeaderSeperator);
                this.Children.Add(uxItemContainer);

                prvShiftItems = new List<ShiftTimeLineItem>();
                prvShiftBars = new List<ShiftBar>();
                prvBoundaries = new List<Boundary>();

                UpdateColors();
                UpdateHeights();
                PerformLayout();
            }

            /// <summary>
            /// A ClickCount of 2 is a double click. The event carries the row's Tag, with the
            /// TextBlock as sender.
            /// </summary>
            private void UxRowHeaderText_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                if (e.ClickCount == 2)
                {
                    if (this.RowHeaderDoubleClick != null)
                    {
                        this.RowHeaderDoubleClick(sender, new RowHeaderEventArgs(((IShiftDay)this).Tag));
                    }
                }
            }

            public event EventHandler<RowHeaderEventArgs> RowHeaderDoubleClick;

            /// <summary>
            /// Builds new brushes from the parent's colors each time. Called by the constructor and
            /// by the parent whenever any of the three colors changes.
            /// </summary>
            public void UpdateColors()
            {
                uxRowHeader.Background = new SolidColorBrush(prvParent.RowHeaderBackColor);
                uxRowHeaderText.Foreground = new SolidColorBrush(prvParent.RowHeaderForeColor);
                uxCaret.Stroke = new SolidColorBrush(prvParent.CaretColor);
            }

            /// <summary>
            /// The caret spans the shift bar canvas, plus the timeline and arrow canvases when the
            /// timeline is visible. With the defaults (bars 10, timeline 20, arrows 10) that is 40
            /// when visible and 10 when collapsed.
            /// </summary>
            public void UpdateHeights()
            {
                uxTimeLineCanvas.Visibility = prvParent.TimelineVisibility;
                uxArrowCanvas.Visibility = prvParent.TimelineVisibility;
                uxCaret.Y2 = prvParent.ShiftBarHeight + ((prvParent.TimelineVisibility == Visibility.Visible) ? prvParent.TimelineHeight + HeaderSeperator : 0);
                uxCaret.Height = prvParent.ShiftBarHeight + ((prvParent.TimelineVisibility == Visibility.Visible) ? prvParent.TimelineHeight + HeaderSeperator : 0);
                uxTimeLineCanvas.Height = prvParent.TimelineHeight;
                uxShiftBarsCanvas.Height = prvParent.ShiftBarHeight;
                foreach (Boundary b in prvBoundaries)
                {
                    b.UpdateHeight();
                }
            }

            /// <summary>
            /// Creates the row separator line from a XAML string at the row's current width. Then
            /// appends the row and its separator to the parent's container and list, and hooks the
            /// right-click handler.
            /// </summary>
            public void Add()
            {
                prvRowSeperator = (Line)System.Windows.Markup.XamlReader.Parse(@"<Line xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""  X1=""0"" Y1=""0"" X2=""" + this.ActualWidth.ToString() + @""" Y2=""0"" StrokeThickness=""2"" Stroke=""LightGray""/>");

                prvParent.prvRows.Add(this);
                prvParent.uxShiftRowContainer.Children.Add(this);
                prvParent.uxShiftRowContainer.Children.Add(prvRowSeperator);
                this.MouseRightButtonDown += ShiftRow_MouseRightButtonDown;
            }

            /// <summary>
            /// Marked handled so the click goes no further. Tag is set to this row, which
            /// item_Click reports as the owner.
            /// </summary>
            void ShiftRow_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                e.Handled = true;
                prvParent.prvRowContextMenu.IsOpen = true;
                prvParent.prvRowContextMenu.Tag = this;
            }

            /// <summary>
            /// Reverses Add: leaves prvRows, removes the separator and the row from the container,
            /// and unhooks the right-click handler. Its bars, timeline items and boundaries stay
            /// attached to the row object.
            /// </summary>
            public void Remove()
            {
                prvParent.prvRows.Remove(this);
                prvParent.uxShiftRowContainer.Children.Remove(prvRowSeperator);
                prvParent.uxShiftRowContainer.Children.Remove(this);
                this.MouseRightButtonDown -= ShiftRow_MouseRightButtonDown;
            }

            /// <summary>
            /// Only width changes matter here, since every x position depends on the row width.
            /// </summary>
            private void ShiftRow_SizeChanged(object sender, SizeChangedEventArgs e)
            {
                if (e.NewSize.Width != e.PreviousSize.Width)
                {
                    PerformLayout();
                }
            }

            /// <summary>
            /// Pixels per minute in the item container: the row width, less the header and
            /// separator widths, divided by 1440. A 1510-wide row with a 60 header and a 10
            /// separator gives 1440 / 1440 = 1, so 08:30 lands at x 510. Before the first layout
            /// all widths are zero and the factor is 0.
            /// </summary>
            private double GetScaleFactor()
            {
                return ((this.ActualWidth - uxRowHeader.ActualWidth - uxRowHeaderSeperator.ActualWidth) / (DayMinutes));
            }

            /// <summary>
            /// SuspendLayout and ResumeLayout bracket batches of additions. While suspended,
            /// PerformLayout and the child constructors only set prvLayoutChanged.
            /// </summary>
            public void SuspendLayout()
            {
                this.prvLayoutSuspended = true;
            }

            /// <summary>
            /// Runs a single pass if anything asked for layout while suspended.
            /// </summary>
            public void ResumeLayout()
            {
                this.prvLayoutSuspended = false;
                if (this.prvLayoutChanged)
                {
                    this.PerformLayout();
                }
            }

            /// <summary>
            /// Resizes the separator line, header, separator border and item container from the
            /// current widths, and moves the caret. Then it repositions each timeline item, shift
            /// bar and boundary with the new scale factor, and finally clears prvLayoutChanged.
            /// </summary>
            public void PerformLayout()
            {
                if (this.prvLayoutSuspended)
                {
                    this.prvLayoutChanged = true;
                    return;
                }

                if (prvRowSeperator != null)
                {
                    prvRowSeperator.X2 = this.ActualWidth;
                }
                uxRowHeaderSeperator.Width = prvParent.RowHeaderSeperatorWidth;
                uxRowHeader.Width = prvParent.RowHeaderWidth;
                uxItemContainer.Width = this.ActualWidth - uxRowHeader.ActualWidth - uxRowHeaderSeperator.ActualWidth;
                Canvas.SetLeft(uxCaret, (prvCaretPosition.TotalMinutes * GetScaleFactor()));

                // If two timeline items overlap, PerformPsitioning throws. That ends this pass
                // before bars and boundaries move and before prvLayoutChanged is cleared.
                foreach (ShiftTimeLineItem sitem in prvShiftItems)
                {
                    sitem.PerformPsitioning();
                }

                foreach (ShiftBar sbar in prvShiftBars)
                {
                    sbar.PerformPsitioning();
                }

                foreach (Boundary boundary in prvBoundaries)
                {
                    boundary.PerformLayout();
                }

                this.prvLayoutChanged = false;
            }

            /// <summary>
            /// Used when the parent's row panel changes width, sizing the item container from the
            /// given width rather than from this row's own width.
            /// </summary>
            public void SetItemContainer(double w)
            {
                uxItemContainer.Width = w - uxRowHeader.ActualWidth - uxRowHeaderSeperator.ActualWidth;
            }

            #endregion

            #region ShiftTimeLineItem

            /// <summary>
            /// A segment on the timeline canvas, with a start arrow and an end arrow on the arrow
            /// canvas above it. Items on one row may touch but not overlap. Placing one item also
            /// reshapes the neighbouring arrows, so close neighbours share the space.
            /// </summary>
            private class ShiftTimeLineItem : ITimeline
            {
                /// <summary>
                /// Full arrows are 6 wide and centred on their time. Half arrows are 3 wide, so two
                /// can sit side by side at a shared edge.
                /// </summary>
                private enum ArrowType
                {
                    FullUpArrow,
                    FullDownArrow,
                    HalfUpArrow,
                    HalfDownArrow
                }

                /// <summary>
                /// Throws when start is after end; equal times are allowed. Both arrows start black
                /// and get tooltips showing two-digit hours and minutes, a line break, then the
                /// type text, e.g. 08:05 then the start type. The segment is placed now unless the
                /// row is suspended, which happens before Add puts it into the row's list.
                /// </summary>
                public ShiftTimeLineItem(Time start, String startType, Time end, String endType, ShiftRow parent)
                {
                    if (start > end)
                    {
                        throw new InvalidOperationException("Start must be before End.");
                    }
                    prvParent = parent;

                    prvFirstArrow = new Polygon();
                    prvFirstArrow.Height = HeaderSeperator;
                    prvFirstArrow.StrokeThickness = 0;
                    prvFirstArrow.Fill = new SolidColorBrush(Colors.Black);
                    prvFirstArrowColor = Colors.Black;

                    prvSecondArrow = new Polygon();
                    prvSecondArrow.Height = HeaderSeperator;
                    prvSecondArrow.StrokeThickness = 0;
                    prvSecondArrow.Fill = new SolidColorBrush(Colors.Black);
                    prvSecondArrowColor = Colors.Black;

                    prvTimeLine = new Border();
                    prvTimeLine.VerticalAlignment = VerticalAlignment.Center;
                    prvTimeLine.BorderThickness = new Thickness(0);
                    prvTimeLine.Height = prvParent.uxTimeLineCanvas.ActualHeight;
                    prvText = new TextBlock();
                    prvText.TextAlignment = System.Windows.TextAlignment.Center;
                    prvText.Foreground = new SolidColorBrush(Colors.White);
                    prvTimeLine.Child = prvText;

                    prvStart = start;
                    prvEnd = end;

                    prvTimeLine.Height = prvParent.uxTimeLineCanvas.ActualHeight;

                    // Keeps the segment as tall as the timeline canvas. The canvas height may
                    // still be zero here, before the first layout.
                    prvParent.uxTimeLineCanvas.SizeChanged += uxTimeLineCanvas_SizeChanged;

                    ToolTipService.SetToolTip(prvFirstArrow, string.Format("{0}:{1}", start.Hours.ToString("D2"), start.Minutes.ToString("D2")) + "\r\n" + startType);
                    ToolTipService.SetToolTip(prvSecondArrow, string.Format("{0}:{1}", end.Hours.ToString("D2"), end.Minutes.ToString("D2")) + "\r\n" + endType);

                    if (parent.prvLayoutSuspended)
                    {
                        parent.prvLayoutChanged = true;
                    }
                    else
                    {
                        PerformPsitioning();
                    }
                }

                /// <summary>
                /// Marked handled so the row's own right-click menu does not open too. Tag is set
                /// before the menu opens.
                /// </summary>
                void prvTimeLine_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
                {
                    e.Handled = true;
                    prvParent.prvParent.prvTimeContecxtMenu.Tag = this;
                    prvParent.prvParent.prvTimeContecxtMenu.IsOpen = true;
                }

                void uxTimeLineCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
                {
                    if (e.NewSize.Height != e.PreviousSize.Height)
                    {
                        prvTimeLine.Height = prvParent.uxTimeLineCanvas.ActualHeight;
                    }
                }

                /// <summary>
                /// The color fields hold the last values set through ITimeline so the getters can
                /// return them. ForeColor and BackColor stay at their default until set.
                /// </summary>
                private Time prvStart;
                private Time prvEnd;
                private Polygon prvFirstArrow;
                private Polygon prvSecondArrow;
                private Border prvTimeLine;
                private ShiftRow prvParent;
                private TextBlock prvText;
                private Color prvFirstArrowColor;
                private Color prvSecondArrowColor;
                private Color prvForeColor;
                private Color prvBackColor;

                /// <summary>
                /// Adds the visuals to the row's canvases and the item to prvShiftItems. Until
                /// then, other items' overlap checks do not see this item.
                /// </summary>
                public void Add()
                {
                    prvParent.uxArrowCanvas.Children.Add(prvFirstArrow);
                    prvParent.uxArrowCanvas.Children.Add(prvSecondArrow);
                    prvParent.uxTimeLineCanvas.Children.Add(prvTimeLine);
                    prvParent.prvShiftItems.Add(this);
                    prvTimeLine.MouseRightButtonDown += prvTimeLine_MouseRightButtonDown;
                }

                /// <summary>
                /// Takes the visuals back off both canvases, removes the item from the row's list
                /// and unhooks the right-click handler.
                /// </summary>
                public void Remove()
                {
                    prvParent.uxArrowCanvas.Children.Remove(prvFirstArrow);
                    prvParent.uxArrowCanvas.Children.Remove(prvSecondArrow);
                    prvParent.uxTimeLineCanvas.Children.Remove(prvTimeLine);
                    prvParent.prvShiftItems.Remove(this);
                    prvTimeLine.MouseRightButtonDown -= prvTimeLine_MouseRightButtonDown;
                }

                /// <summary>
                /// Skips placement while the scale factor is zero. Otherwise it throws if any other
                /// item on the row overlaps; touching ends, where one item ends exactly where the
                /// next starts, do not count as overlap. The segment spans start to end in pixels,
                /// and the nearest other items starting before and after this one decide the arrow
                /// shapes.
                /// </summary>
                public void PerformPsitioning()
                {
                    double scaleFactor = prvParent.GetScaleFactor();

                    if (scaleFactor == 0)
                    {
                        return;
                    }

                    if (prvParent.prvShiftItems.Where(n => n != this).All(n => n.prvStart >= prvEnd || n.prvEnd <= prvStart))
                    {
                        double start = prvStart.TotalMinutes * scaleFactor;
                        double end = prvEnd.TotalMinutes * scaleFactor;

                        // The other items sorted by start, with pixel positions. The query is
                        // lazy, so each of the two lookups below enumerates it again.
                        var items = prvParent.prvShiftItems.Where(n => n != this).OrderBy(n => n.prvStart).Select(n => new { Item = n, Start = scaleFactor * n.prvStart.TotalMinutes, End = scaleFactor * n.prvEnd.TotalMinutes });
                        // before is the last item starting earlier and after is the first starting
                        // later; either is null at the ends of the row.
                        var before = items.LastOrDefault(n => n.Start < start);
                        var after = items.FirstOrDefault(n => n.Start > start);
                        prvTimeLine.Width = end - start;

                        #region Set Arrows

                        // With a gap of 6 pixels or more, both arrows at this edge are full and
                        // centred by shifting them left 3. At 1 pixel per minute, a previous item
                        // ending at 540 and this one starting at 600 leave a gap of 60, so this
                        // down arrow goes at 597 and the previous up arrow at 537.
                        if (before == null || start - before.End >= 6)
                        {
                            SetArrow(ArrowType.FullDownArrow, prvFirstArrow);
                            if (before != null)
                            {
                                SetArrow(ArrowType.FullUpArrow, before.Item.prvSecondArrow);
                                Canvas.SetLeft(before.Item.prvSecondArrow, before.End - 3);
                            }
                            Canvas.SetLeft(prvFirstArrow, start - 3);
                        }
                        else
                        {
                            // A narrower gap swaps in half arrows, one on each side of the gap.
                            // With the previous end at 600 and this start at 603, the previous up
                            // half goes at 596 and this down half at 604.
                            SetArrow(ArrowType.HalfDownArrow, prvFirstArrow);
                            SetArrow(ArrowType.HalfUpArrow, before.Item.prvSecondArrow);
                            Canvas.SetLeft(prvFirstArrow, start + 1);
                            Canvas.SetLeft(before.Item.prvSecondArrow, before.End - 4);
                        }

                        // Same choice at the end edge, measured from this item's end to the next
                        // item's start.
                        if (after == null || after.Start - end >= 6)
                        {
                            SetArrow(ArrowType.FullUpArrow, prvSecondArrow);
                            if (after != null)
                            {
                                SetArrow(ArrowType.FullDownArrow, after.Item.prvFirstArrow);
                                Canvas.SetLeft(after.Item.prvFirstArrow, after.Start - 3);
                            }
                            Canvas.SetLeft(prvSecondArrow, end - 3);
                        }
                        else
                        {
                            SetArrow(ArrowType.HalfUpArrow, prvSecondArrow);
                            SetArrow(ArrowType.HalfDownArrow, after.Item.prvFirstArrow);
                            Canvas.SetLeft(prvSecondArrow, end - 4);
                            Canvas.SetLeft(after.Item.prvFirstArrow, after.Start + 1);
                        }
                        #endregion

                        Canvas.SetLeft(prvTimeLine, start);
                    }
                    else
                    {
                        throw new InvalidOperationException("Timeline overlapped.");
                    }
                }

                /// <summary>
                /// Rebuilds the polygon's points in a box HeaderSeperator tall. Up arrows have a
                /// 1-pixel shaft from the bottom to y 6 and a head with its tip at y 0; down arrows
                /// have a shaft from the top to y 4 and a head reaching the bottom. The half shapes
                /// keep one side of the head and are 3 wide.
                /// </summary>
                private static void SetArrow(ArrowType arrowType, Polygon polygon)
                {
                    polygon.Points.Clear();
                    switch (arrowType)
                    {
                        case ArrowType.FullUpArrow:
                            polygon.Points.Add(new System.Windows.Point(2.5, HeaderSeperator));
                            polygon.Points.Add(new System.Windows.Point(2.5, 6));
                            polygon.Points.Add(new System.Windows.Point(0, 6));
                            polygon.Points.Add(new System.Windows.Point(3, 0));
                            polygon.Points.Add(new System.Windows.Point(6, 6));
                            polygon.Points.Add(new System.Windows.Point(3.5, 6));
                            polygon.Points.Add(new System.Windows.Point(3.5, HeaderSeperator));
                            polygon.Width = 6;
                            break;
                        case ArrowType.FullDownArrow:
                            polygon.Points.Add(new System.Windows.Point(2.5, 0));
                            polygon.Points.Add(new System.Windows.Point(2.5, 4));
                            polygon.Points.Add(new System.Windows.Point(0, 4));
                            polygon.Points.Add(new System.Windows.Point(3, HeaderSeperator));
                            polygon.Points.Add(new System.Windows.Point(6, 4));
                            polygon.Points.Add(new System.Windows.Point(3.5, 4));
                            polygon.Points.Add(new System.Windows.Point(3.5, 0));
                            polygon.Width = 6;
                            break;
                        case ArrowType.HalfUpArrow:
                            polygon.Points.Add(new System.Windows.Point(2.5, HeaderSeperator));
                            polygon.Points.Add(new System.Windows.Point(2.5, 6));
                            polygon.Points.Add(new System.Windows.Point(0, 6));
                            polygon.Points.Add(new System.Windows.Point(3, 0));
                            polygon.Points.Add(new System.Windows.Point(3, HeaderSeperator));
                            polygon.Width = 3;
                            break;
                        case ArrowType.HalfDownArrow:
                            polygon.Points.Add(new System.Windows.Point(.5, 0));
                            polygon.Points.Add(new System.Windows.Point(.5, 4));
                            polygon.Points.Add(new System.Windows.Point(3, 4));
                            polygon.Points.Add(new System.Windows.Point(0, HeaderSeperator));
                            polygon.Points.Add(new System.Windows.Point(0, 0));
                            polygon.Width = 3;
                            break;
                    }
                }

                #region ITimeline

                /// <summary>
                /// Setting an arrow color replaces the fill brush; the getter returns the stored
                /// value.
                /// </summary>
                Color ITimeline.FirstArrowColor
                {
                    get
                    {
                        return prvFirstArrowColor;
                    }
                    set
                    {
                        prvFirstArrowColor = value;
                        prvFirstArrow.Fill = new SolidColorBrush(value);
                    }
                }

                Color ITimeline.SecondArrowColor
                {
                    get
                    {
                        return prvSecondArrowColor;
                    }
                    set
                    {
                        prvSecondArrowColor = value;
                        prvSecondArrow.Fill = new SolidColorBrush(value);
                    }
                }

                /// <summary>
                /// Changing Start or End re-places the segment at once, even while the row's layout
                /// is suspended, and throws if the new range overlaps another item.
                /// </summary>
                Time ITimeline.Start
                {
                    get
                    {
                        return prvStart;
                    }
                    set
                    {
                        if (prvStart != value)
                        {
                            prvStart = value;
                            PerformPsitioning();
                        }
                    }
                }

                Time ITimeline.End
                {
                    get
                    {
                        return prvEnd;
                    }
                    set
                    {
                        if (prvEnd != value)
                        {
                            prvEnd = value;
                            PerformPsitioning();
                        }
                    }
                }

                /// <summary>
                /// Arrow visibility is separate from placement; hidden arrows are still positioned
                /// and reshaped.
                /// </summary>
                System.Windows.Visibility ITimeline.FirstArrowVisible
                {
                    get
                    {
                        return prvFirstArrow.Visibility;
                    }
                    set
                    {
                        prvFirstArrow.Visibility = value;
                    }
                }

                System.Windows.Visibility ITimeline.SecondArrowVisible
                {
                    get
                    {
                        return prvSecondArrow.Visibility;
                    }
                    set
                    {
                        prvSecondArrow.Visibility = value;
                    }
                }

                Color ITimeline.ForeColor
                {
                    get
                    {
                        return prvForeColor;
                    }
                    set
                    {
                        prvForeColor = value;
                        prvText.Foreground = new SolidColorBrush(value);
                    }
                }

                Color ITimeline.BackColor
                {
                    get
                    {
                        return prvBackColor;
                    }
                    set
                    {
                        prvBackColor = value;
                        prvTimeLine.Background = new SolidColorBrush(value);
                    }
                }

                string ITimeline.Text
                {
                    get
                    {
                        return prvText.Text;
                    }
                    set
                    {
                        prvText.Text = value;
                    }
                }

                /// <summary>
                /// Holds caller data; the control never reads it.
                /// </summary>
                object ITimeline.Tag { get; set; }

                #endregion

            }

            #endregion

            #region ShiftBar

            /// <summary>
            /// A box on the shift bar canvas spanning start to end. Unlike timeline items, bars are
            /// not checked for overlap or for a zero scale factor.
            /// </summary>
            private class ShiftBar : IWorkItem
            {
                private Time prvStart;
                private Time prvEnd;
                private Color prvForeColor;
                private Color prvBackColor;
                private Border prvBox;
                private ShiftRow prvParent;
                private TextBlock prvText;

                /// <summary>
                /// Rejects start after end. The box takes the canvas height, follows later canvas
                /// height changes through the SizeChanged handler, and is placed now unless the
                /// row's layout is suspended.
                /// </summary>
                public ShiftBar(Time start, Time end, ShiftRow parent)
                {
                    if (start > end)
                    {
                        throw new InvalidOperationException("Start must be before End.");
                    }

                    prvStart = start;
                    prvEnd = end;
                    prvParent = parent;

                    prvBox = new Border();
                    prvBox.VerticalAlignment = VerticalAlignment.Center;
                    prvBox.BorderThickness = new Thickness(0);
                    prvBox.Height = prvParent.uxShiftBarsCanvas.ActualHeight;
                    prvBox.BorderThickness = new Thickness(1.2);
                    prvText = new TextBlock();
                    prvText.TextAlignment = System.Windows.TextAlignment.Center;
                    prvText.Foreground = new SolidColorBrush(Colors.White);
                    prvBox.Child = prvText;

                    prvBox.Height = prvParent.uxShiftBarsCanvas.ActualHeight;
                    prvParent.uxShiftBarsCanvas.SizeChanged += uxShiftBarsCanvas_SizeChanged;

                    if (parent.prvLayoutSuspended)
                    {
                        parent.prvLayoutChanged = true;
                    }
                    else
                    {
                        PerformPsitioning();
                    }
                }

                void uxShiftBarsCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
                {
                    if (e.NewSize.Height != e.PreviousSize.Height)
                    {
                        prvBox.Height = prvParent.uxShiftBarsCanvas.ActualHeight;
                    }
                }

                /// <summary>
                /// Puts the box on the canvas, the bar into the row's list, and hooks the
                /// right-click handler.
                /// </summary>
                public void Add()
                {
                    prvParent.uxShiftBarsCanvas.Children.Add(prvBox);
                    prvParent.prvShiftBars.Add(this);
                    prvBox.MouseRightButtonDown += prvBox_MouseRightButtonDown;
                }

                /// <summary>
                /// Opens the shift menu only while the timeline is collapsed. Otherwise the click
                /// stays unhandled and can bubble up to the row, whose handler opens the row menu.
                /// </summary>
                void prvBox_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
                {
                    if (prvParent.prvParent.TimelineVisibility == Visibility.Collapsed)
                    {
                        e.Handled = true;
                        prvParent.prvParent.prvShiftContextMenu.Tag = this;
                        prvParent.prvParent.prvShiftContextMenu.IsOpen = true;
                    }
                }

                /// <summary>
                /// Takes the box off the canvas and the bar out of the row's list, and unhooks the
                /// right-click handler.
                /// </summary>
                public void Remove()
                {
                    prvParent.uxShiftBarsCanvas.Children.Remove(prvBox);
                    prvParent.prvShiftBars.Remove(this);
                    prvBox.MouseRightButtonDown -= prvBox_MouseRightButtonDown;
                }

                /// <summary>
                /// The width is the pixel span of the range and the left edge is its start. At 1
                /// pixel per minute, 08:00 to 16:00 gives a box 480 wide at x 480; with a zero
                /// factor, both are 0.
                /// </summary>
                public void PerformPsitioning()
                {
                    double scaleFactor = prvParent.GetScaleFactor();

                    double start = prvStart.TotalMinutes * scaleFactor;
                    double end = prvEnd.TotalMinutes * scaleFactor;
                    prvBox.Width = end - start;
                    Canvas.SetLeft(prvBox, start);
                }

                #region IWorkItem

                /// <summary>
                /// Read only by RemoveShiftBar(int), which removes the first bar on the row with
                /// that ID.
                /// </summary>
                int IWorkItem.WorkItemID { get; set; }

                /// <summary>
                /// Changing Start or End re-places the box at once, even while layout is suspended.
                /// </summary>
                Time IWorkItem.Start
                {
                    get
                    {
                        return prvStart;
                    }
                    set
                    {
                        if (prvStart != value)
                        {
                            prvStart = value;
                            PerformPsitioning();
                        }
                    }
                }

                Time IWorkItem.End
                {
                    get
                    {
                        return prvEnd;
                    }
                    set
                    {
                        if (prvEnd != value)
                        {
                            prvEnd = value;
                            PerformPsitioning();
                        }
                    }
                }

                Color IWorkItem.ForeColor
                {
                    get
                    {
                        return prvForeColor;
                    }
                    set
                    {
                        prvForeColor = value;
                        prvText.Foreground = new SolidColorBrush(value);
                    }
                }

                /// <summary>
                /// Builds a vertical gradient fill with the color at the top and bottom and white
                /// at 0.355. Also builds a border brush fading from white to the color at the
                /// middle and back to white. The getter returns the stored color.
                /// </summary>
                Color IWorkItem.BackColor
                {
                    get
                    {
                        return prvBackColor;
                    }
                    set
                    {
                        prvBackColor = value;

                        LinearGradientBrush background = new LinearGradientBrush();
                        background.StartPoint = new System.Windows.Point(.5, 0);
                        background.EndPoint = new System.Windows.Point(.5, 1);
                        background.GradientStops.Add(new GradientStop() { Color = Colors.White, Offset = 0.355 });
                        background.GradientStops.Add(new GradientStop() { Color = value, Offset = 1 });
                        background.GradientStops.Add(new GradientStop() { Color = value, Offset = 0 });
                        prvBox.Background = background;

                        background = new LinearGradientBrush();
                        background.StartPoint = new System.Windows.Point(.5, 0);
                        background.EndPoint = new System.Windows.Point(.5, 1);
                        background.GradientStops.Add(new GradientStop() { Color = Colors.White, Offset = 0 });
                        background.GradientStops.Add(new GradientStop() { Color = value, Offset = .5 });
                        background.GradientStops.Add(new GradientStop() { Color = Colors.White, Offset = 1 });
                        prvBox.BorderBrush = background;
                    }
                }

                string IWorkItem.Text
                {
                    get
                    {
                        return prvText.Text;
                    }
                    set
                    {
                        prvText.Text = value;
                    }
                }

                /// <summary>
                /// Holds caller data; the control never reads it.
                /// </summary>
                object IWorkItem.Tag { get; set; }

                #endregion

            }

            #endregion

            #region Boundary

            /// <summary>
            /// A dashed vertical marker at one time of day. It is drawn in the shift bar canvas but
            /// stretched upward over the timeline and arrow canvases when those are visible.
            /// </summary>
            private class Boundary : IBoundary
            {
                private Line prvLine;
                private ShiftRow prvParent;
                private Time prvPosition;

                /// <summary>
                /// Sets up a 4-wide dashed black line above the other children of its canvas and
                /// sizes it, but neither places it nor joins the row; Add does both.
                /// </summary>
                public Boundary(Time position, ShiftRow parent)
                {
                    prvPosition = position;
                    prvParent = parent;

                    prvLine = new Line();
                    Canvas.SetZIndex(prvLine, 65534);
                    prvLine.StrokeThickness = 4;
                    prvLine.Width = 2;
                    prvLine.X1 = 0;
                    prvLine.X2 = 0;
                    prvLine.Y1 = 0;
                    prvLine.Opacity = .8;
                    prvLine.Stroke = new SolidColorBrush(Colors.Black);
                    DoubleCollection dashes = new DoubleCollection();
                    dashes.Add(1.5);
                    dashes.Add(.6);
                    prvLine.StrokeDashArray = dashes;

                    UpdateHeight();
                }

                /// <summary>
                /// When the timeline is visible, moves the line's top above the bar canvas by the
                /// timeline and arrow heights and lengthens it to reach the bottom of the bars.
                /// With the defaults that is top -30 and length 40; when collapsed, top 0 and
                /// length 10.
                /// </summary>
                public void UpdateHeight()
                {
                    Canvas.SetTop(prvLine, -((prvParent.prvParent.TimelineVisibility == Visibility.Visible) ? prvParent.prvParent.TimelineHeight + HeaderSeperator : 0));
                    prvLine.Height = prvParent.prvParent.ShiftBarHeight + ((prvParent.prvParent.TimelineVisibility == Visibility.Visible) ? prvParent.prvParent.TimelineHeight + HeaderSeperator : 0);
                    prvLine.Y2 = prvParent.prvParent.ShiftBarHeight + ((prvParent.prvParent.TimelineVisibility == Visibility.Visible) ? prvParent.prvParent.TimelineHeight + HeaderSeperator : 0);
                }

                /// <summary>
                /// Registers the boundary with the row, adds the line to the canvas, then places
                /// it.
                /// </summary>
                public void Add()
                {
                    prvParent.prvBoundaries.Add(this);
                    prvParent.uxShiftBarsCanvas.Children.Add(prvLine);
                    PerformLayout();
                }

                public void Remove()
                {
                    prvParent.prvBoundaries.Remove(this);
                    prvParent.uxShiftBarsCanvas.Children.Remove(prvLine);
                }

                /// <summary>
                /// Sets x from the position only while the scale factor is positive. Otherwise the
                /// line keeps its last x, which is 0 for a new line.
                /// </summary>
                public void PerformLayout()
                {
                    double scaleFactor = prvParent.GetScaleFactor();

                    if (scaleFactor > 0)
                    {
                        Canvas.SetLeft(prvLine, scaleFactor * prvPosition.TotalMinutes);
                    }
                }

                #region IBoundary

                /// <summary>
                /// Write-only: the color is not stored, so there is no getter.
                /// </summary>
                Color IBoundary.LineColor
                {
                    set
                    {
                        prvLine.Stroke = new SolidColorBrush(value);
                    }
                }

                /// <summary>
                /// Setting a position re-places the line at once.
                /// </summary>
                Time IBoundary.Position
                {
                    get
                    {
                        return prvPosition;
                    }
                    set
                    {
                        prvPosition = value;
                        PerformLayout();
                    }
                }

                int IBoundary.ID { get; set; }

                object IBoundary.Tag { get; set; }

                #endregion

            }

            #endregion

            /// <summary>
            /// ID and DayIndex are plain values matched by the control's RemoveRowByID and
            /// RemoveRowByIndex. Tag is what the indexer matches and what the header double-click
            /// reports.
            /// </summary>
            int IShiftDay.ID { get; set; }

            int IShiftDay.DayIndex { get; set; }

            object IShiftDay.Tag { get; set; }

            #region ShiftDay

            /// <summary>
            /// Text shown, wrapped and centred, in the row header.
            /// </summary>
            string IShiftDay.Text
            {
                get
                {
                    return uxRowHeaderText.Text;
                }
                set
                {
                    uxRowHeaderText.Text = value;
                }
            }

            /// <summary>
            /// Public setters outside IShiftDay. The stroke set here is replaced the next time the
            /// parent's CaretColor changes and UpdateColors runs.
            /// </summary>
            public Color CarretColor
            {
                set
                {
                    uxCaret.Stroke = new SolidColorBrush(value);
                }
            }

            public Visibility CarretVisible
            {
                set
                {
                    uxCaret.Visibility = value;
                }
            }

            /// <summary>
            /// Stores the time and moves the caret at once; at 1 pixel per minute, 12:00 gives x
            /// 720. Each PerformLayout re-applies the stored value.
            /// </summary>
            Time IShiftDay.CaretPosition
            {
                get
                {
                    return prvCaretPosition;
                }
                set
                {
                    prvCaretPosition = value;
                    Canvas.SetLeft(uxCaret, (value.TotalMinutes * GetScaleFactor()));
                }
            }

            Visibility IShiftDay.CaretVisible
            {
                get
                {
                    return uxCaret.Visibility;
                }
                set
                {
                    uxCaret.Visibility = value;
                }
            }

            /// <summary>
            /// Creates and attaches a bar. When start is after end, the constructor throws before
            /// anything is added.
            /// </summary>
            IWorkItem IShiftDay.AddShiftBar(Time start, Time end)
            {
                ShiftBar shiftBar = new ShiftBar(start, end, this);
                shiftBar.Add();
                return shiftBar;
            }

            /// <summary>
            /// Only the hour, minute and second components are kept, so a TimeSpan's day part is
            /// dropped: 1.02:30 becomes 02:30.
            /// </summary>
            IWorkItem IShiftDay.AddShiftBar(TimeSpan start, TimeSpan end)
            {
                Time s = new Time((byte)start.Hours, (byte)start.Minutes, (byte)start.Seconds);
                Time e = new Time((byte)end.Hours, (byte)end.Minutes, (byte)end.Seconds);
                return ((IShiftDay)this).AddShiftBar(s, e);
            }

            /// <summary>
            /// Treats end as a length added to start (after dropping start's days) and spreads the
            /// result over this row and the following rows. Rows are reused in prvRows order, and
            /// new rows are added when none are left. Returns the created bars in time order.
            /// </summary>
            List<IWorkItem> IShiftDay.AddShiftBarAndRow(TimeSpan start, TimeSpan end)
            {
                // A total ending exactly on midnight is cut by one minute, so it ends at 23:59
                // rather than continuing to the next day. Start 08:00 with end 40:00 gives 48:00,
                // which becomes 47:59.
                TimeSpan total = (start.Add(new TimeSpan(-start.Days, 0, 0, 0)) + end);
                if (total.Hours == 0 && total.Minutes == 0)
                {
                    total = total.Add(new TimeSpan(0, -1, 0));
                }

                List<IWorkItem> work = new List<IWorkItem>();

                // Start 22:00 with end 04:00 gives 26:00. This row gets 22:00 to 23:59, 02:00
                // remains with no whole days, and the next row gets 00:00 to 02:00.
                if (total.Days > 0)
                {
                    ShiftControl parent = prvParent;
                    work.Add(((IShiftDay)this).AddShiftBar(start, new TimeSpan(23, 59, 0)));
                    total = total.Add(-new TimeSpan(24, 0, 0));
                    int index = parent.prvRows.IndexOf(this);
                    // Each whole day left fills the next row from 00:00 to 23:59. In the 47:59
                    // example, subtracting 24 hours leaves 23:59 with no whole days, so this loop
                    // is skipped.
                    for (int i = 1, days = total.Days; i <= days; i++)
                    {
                        IShiftDay day;
                        if (parent.prvRows.Count <= index + 1)
                        {
                            day = parent.AddRow();
                        }
                        else
                        {
                            day = parent.prvRows[index + 1];
                        }
                        work.Add(day.AddShiftBar(new Time(0, 0, 0), new Time(23, 59, 0)));
                        total = total.Add(new TimeSpan(-1, 0, 0, 0));
                        index++;
                    }

                    // What is left, 23:59 in that example, goes on the row after the last one
                    // used, starting at 00:00.
                    if (total.TotalMinutes > 0)
                    {
                        IShiftDay next;
                        if (parent.prvRows.Count <= index + 1)
                        {
                            next = parent.AddRow();
                        }
                        else
                        {
                            next = parent.prvRows[index + 1];
                        }
                        work.Add(next.AddShiftBar(new TimeSpan(0, 0, 0), new TimeSpan(total.Hours, total.Minutes, 0)));
                    }
                }
                else
                {
                    // The total fits within the day, so one bar runs from start to the total;
                    // 08:00 plus 08:00 gives 08:00 to 16:00 on this row.
                    work.Add(((IShiftDay)this).AddShiftBar(start, total));
                }

                return work;
            }

            /// <summary>
            /// Only ShiftBar instances are removed. The bar leaves the row it was created on,
            /// whichever row this call is made on.
            /// </summary>
            bool IShiftDay.RemoveShiftBar(IWorkItem item)
            {
                if (item is ShiftBar)
                {
                    ((ShiftBar)item).Remove();
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Searches this row only and removes the first bar with that WorkItemID.
            /// </summary>
            bool IShiftDay.RemoveShiftBar(int workItemID)
            {
                ShiftBar result = prvShiftBars.FirstOrDefault(n => ((IWorkItem)n).WorkItemID == workItemID);
                if (result == null)
                {
                    return false;
                }
                else
                {
                    result.Remove();
                    return true;
                }
            }

            /// <summary>
            /// Creates and attaches a timeline item. The constructor throws when start is after
            /// end, or on overlap when it places the item.
            /// </summary>
            ITimeline IShiftDay.AddTimeLine(Time start, String startType, Time end, String endType)
            {
                ShiftTimeLineItem stli = new ShiftTimeLineItem(start, startType, end, endType, this);
                stli.Add();
                return stli;
            }

            /// <summary>
            /// Day components of the TimeSpans are dropped, as in AddShiftBar.
            /// </summary>
            ITimeline IShiftDay.AddTimeLine(TimeSpan start, String startType, TimeSpan end, String endType)
            {
                Time s = new Time((byte)start.Hours, (byte)start.Minutes, (byte)start.Seconds);
                Time e = new Time((byte)end.Hours, (byte)end.Minutes, (byte)end.Seconds);
                return ((IShiftDay)this).AddTimeLine(s, startType, e, endType);
            }

            /// <summary>
            /// Only ShiftTimeLineItem instances are removed, from the row they were created on.
            /// </summary>
            bool IShiftDay.RemoveTimeline(ITimeline item)
            {
                if (item is ShiftTimeLineItem)
                {
                    ((ShiftTimeLineItem)item).Remove();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            /// <summary>
            /// index counts timeline items in the order they were added; values at or past the
            /// count return false.
            /// </summary>
            bool IShiftDay.RemoveTimeline(int index)
            {
                if (index < prvShiftItems.Count)
                {
                    prvShiftItems[index].Remove();
                    return true;
                }
                else
                {
                    return false;
                }
            }

            void IShiftDay.ClearShiftBars()
            {
                // Copied first because Remove takes each item out of prvShiftBars.
                foreach (ShiftBar bar in prvShiftBars.ToList())
                {
                    bar.Remove();
                }
            }

            void IShiftDay.ClearTimeLines()
            {
                // Copied first because Remove takes each item out of prvShiftItems.
                foreach (ShiftTimeLineItem item in prvShiftItems.ToList())
                {
                    item.Remove();
                }
            }

            /// <summary>
            /// At most one boundary per time: an existing boundary at the same position is returned
            /// instead of adding another.
            /// </summary>
            IBoundary IShiftDay.AddBoundary(Time position)
            {
                Boundary boundary = prvBoundaries.FirstOrDefault(n => ((IBoundary)n).Position == position);
                if (boundary == null)
                {
                    boundary = new Boundary(position, this);
                    boundary.Add();
                }
                return boundary;
            }

            /// <summary>
            /// Removes only boundaries of this row; a boundary from another row returns false.
            /// </summary>
            bool IShiftDay.RemoveBoundary(IBoundary boundary)
            {
                bool result = false;
                if (boundary is Boundary)
                {
                    if (this.prvBoundaries.Contains(((Boundary)boundary)))
                    {
                        ((Boundary)boundary).Remove();
                        result = true;
                    }
                }

                return result;
            }

            /// <summary>
            /// Removes the first boundary at exactly this time.
            /// </summary>
            bool IShiftDay.RemoveBoundary(Time position)
            {
                Boundary bound = prvBoundaries.FirstOrDefault(n => ((IBoundary)n).Position == position);
                if (bound != null)
                {
                    bound.Remove();
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Works on a copy because each Remove takes the boundary out of prvBoundaries.
            /// </summary>
            void IShiftDay.RemoveAllBoundaries()
            {
                List<Boundary> rowes = prvBoundaries.ToList();
                foreach (Boundary row in rowes)
                {
                    row.Remove();
                }
            }

            /// <summary>
            /// The Get methods return new lists, so changing them does not change the row.
            /// </summary>
            IList<IBoundary> IShiftDay.GetBoundaries()
            {
                return prvBoundaries.Cast<IBoundary>().ToList();
            }

            IList<IWorkItem> IShiftDay.GetWorkItems()
            {
                return prvShiftBars.Cast<IWorkItem>().ToList();
            }

            IList<ITimeline> IShiftDay.GetTimeLines()
            {
                return prvShiftItems.Cast<ITimeline>().ToList();
            }

            /// <summary>
            /// Shows the list as a four-column grid in the header's tooltip, binding the columns to
            /// FieldOne through FieldFour of each entry. A later call replaces the grid. The column
            /// headers are fixed strings.
            /// </summary>
            void IShiftDay.SetToolTip(List<ToolTip> list)
            {
                var dataGrid = new System.Windows.Controls.DataGrid { ItemsSource = list, AutoGenerateColumns = false };
                DataGridTextColumn column = new DataGridTextColumn();
                column.Header = "نوع درخواست";
                column.Binding = new System.Windows.Data.Binding("FieldOne");
                dataGrid.Columns.Add(column);

                column = new DataGridTextColumn();
                column.Header = "زیر نوع درخواست";
                column.Binding = new System.Windows.Data.Binding("FieldTwo");
                dataGrid.Columns.Add(column);

                column = new DataGridTextColumn();
                column.Header = "شروع";
                column.Binding = new System.Windows.Data.Binding("FieldThree");
                dataGrid.Columns.Add(column);

                column = new DataGridTextColumn();
                column.Header = "پایان";
                column.Binding = new System.Windows.Data.Binding("FieldFour");
                dataGrid.Columns.Add(column);

                ToolTipService.SetToolTip(this.uxRowHeaderText, dataGrid);
            }

            #endregion
        }

        #endregion

        #region Dependency Properties Callbacks

        /// <summary>
        /// Each static callback casts the owning object back to ShiftControl and forwards the
        /// change to its instance handler.
        /// </summary>
        private static void RowHeaderWidthChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShiftControl s = (ShiftControl)d;
            s.OnRowHeaderWidthChanged(e);
        }

        private static void ZoomChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShiftControl s = (ShiftControl)d;
            s.OnZoomChanged(e);
        }

        private static void TimelineHeightChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShiftControl s = (ShiftControl)d;
            s.OnTimelineHeightChanged(e);
        }

        private static void ShiftBarHeightChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShiftControl s = (ShiftControl)d;
            s.OnShiftBarHeightChanged(e);
        }

        private static void RowHeaderSeperatorWidthChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShiftControl s = (ShiftControl)d;
            s.OnRowHeaderSeperatorWidthChanged(e);
        }

        private static void RowHeaderBackColorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShiftControl s = (ShiftControl)d;
            s.OnRowHeaderBackColorChanged(e);
        }

        private static void RowHeaderForeColorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShiftControl s = (ShiftControl)d;
            s.OnRowHeaderForeColorChanged(e);
        }

        private static void CaretColorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShiftControl s = (ShiftControl)d;
            s.OnCaretColorChanged(e);
        }

        private static void TimelineVisibilityChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShiftControl s = (ShiftControl)d;
            s.OnTimelineVisibilityChanged(e);
        }

        #endregion

    }
}
