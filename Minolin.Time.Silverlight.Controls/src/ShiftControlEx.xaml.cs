/*
 * Lays out a list of shifts as stacked rows of 24-hour days and turns edits on those rows back
 * into shift data. Adding an InternalShiftItem to ShiftItems makes the collection handler cut it
 * into one LShiftItem segment per day row it touches, with its work items and traffics cut at
 * midnight and placed on the matching segment. Segments and shifts are chained through Pre and
 * Next in insertion order, so shifts are expected to be added in start order. A change to a work
 * item re-cuts only that item, while a change to a shift rebuilds every row after
 * RefreshShiftItems has realigned its neighbours, with prvSupressChange blocking re-entry while
 * that happens. GetShiftItems rebuilds shift data from the row segments, and selection events from
 * any segment are passed on through SelectionChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Solmevel.Silverlight;
using System.Linq;
using System.Collections.Specialized;
using Solmevel.Silverlight.Markup;
using System.Windows.Media;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.General;

namespace Minolin.Time.Silverlight.Controls
{
	public partial class ShiftControlEx
	{
		#region Members
		/// <summary>
		/// Rows bound to uxItemsControl; each Day holds the segments drawn in it and a Start that
		/// is 24 hours after the previous row's Start.
		/// </summary>
		private ObservableCollection<Day> prvDays = new ObservableCollection<Day>();
		private List<NameIDPair> prvWeekDays;
		/// <summary>
		/// While true, sub-property changes are ignored; it is set during full rebuilds, in the
		/// ShiftTypeID setter and by ItemsControlEx_ShiftItemChanged.
		/// </summary>
		private bool prvSupressChange;
		private byte prvShiftTypeID;
		private NotifyCollection<InternalShiftItem> prvShiftItems = new NotifyCollection<InternalShiftItem>();
		/// <summary>
		/// Static, so it is shared by every instance; each segment, work item and traffic is built
		/// with the value stored here, so shifts should be loaded after the Loaded event has set
		/// it.
		/// </summary>
		public static double ControlAcutalWidth;
		#endregion

		#region Events
		public event EventHandler<ShiftSelectionChangedEventArgs> SelectionChanged;
		public event EventHandler ControlLoaded;
		#endregion

		#region Ctor
		public ShiftControlEx()
		{
			InitializeComponent();
			// Only a value of 0 marks segments as weekly and keeps their anchors visible, so this
			// start value gives neither.
			prvShiftTypeID = byte.MaxValue;

			prvShiftItems.CollectionChanged += new NotifyCollectionChangedEventHandler(PrvShiftItems_CollectionChanged);
			prvShiftItems.SubPropertyChanged += new SubPropertyChangedEventHandler(PrvShiftItems_SubPropertyChanged);

			// WeekName labels index this list by row number, so it needs one entry per row.
			prvWeekDays = ResourceUtility.CreateNameIDPair(this, "WeekDays", '/');
			uxItemsControl.ItemsSource = prvDays;
		}
		#endregion

		/// <summary>
		/// Only the first entry of NewItems or OldItems is handled, and x below is the number of
		/// day rows the shift spans.
		/// </summary>
		void PrvShiftItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{

			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				var t = new TimeSpan(24, 0, 0);
				var item = e.NewItems[0] as InternalShiftItem;
				// Links the new shift to the one added just before it, so list order decides the
				// Pre and Next chain.
				if (e.NewStartingIndex > 0)
				{
					var p = prvShiftItems[e.NewStartingIndex - 1];
					item.Pre = p;
					p.Next = item;
				}
				item.WorkItems.CollectionChanged += new NotifyCollectionChangedEventHandler(WorkItems_CollectionChanged);
				TimeSpan r1, r2;
				r1 = r2 = TimeSpan.Zero;
				var ls1 = SplitWorkItems(item.WorkItems, item.Start);
				var ls2 = SplitTraffics(item.Traffics, item.Start);
				// Whole days up to the shift's end; for example Start 22:00 and Length 4h end at
				// 26h, so x starts at 1.
				var x = (item.Start + item.Length).Days;
				bool needNewRow = true;
				// With no rows yet, a shift that ends before 24h or not on a midnight needs one
				// more row, so 22:00 plus 4h gives x = 2, while 0:00 plus 24h stays at x = 1.
				if (prvDays.Count == 0)
				{
					if (item.Start + item.Length < t || (item.Start + item.Length).TotalMinutes % 1440 != 0)
						x++;
				}
				else
				{
					// A shift that starts mid-day continues the last existing row, so its first
					// segment is not given a new row.
					if (item.Start.TotalMinutes % 1440 != 0)//Not starts at midnight
					{
						needNewRow = false;
						if ((item.Start + item.Length).TotalMinutes % 1440 != 0)//Not ends at midnight
							x++;
					}
					else if ((item.Start + item.Length).TotalMinutes % 1440 != 0)//Not ends at midnight
						x++;

					// Rows are counted from the start day; for example Start 30h and Length 20h
					// end at 50h, giving 2 + 1 - 1 = 2 segments, the first on the existing last
					// row.
					x -= item.Start.Days;

					// A zero-length shift that starts at midnight would otherwise get no segment
					// at all.
					if (x == 0)//Start midnight and end at midnight next day
						x++;

					var ch = prvDays.Last().ShiftItems.Last();
				}

				
				// r2 to r1 is the shift-relative time window covered by the current segment, and
				// it is used below to pick the work items and traffics for that segment.
				for (int i = 0; i < x; i++)
				{
					Day c;

					// Only the first segment can reuse the last row, because needNewRow is set
					// back to true after it is placed.
					if (needNewRow == false)
						c = prvDays.Last();
					else
					{
						c = new Day();
						c.ShiftItems = new ObservableCollection<LShiftItem>();
						if (LabelType == LabelType.WeekName)
						{
							c.TextOne = prvWeekDays[prvDays.Count].Name;
						}
						else if (LabelType == LabelType.Numerical)
						{
							if (GlobalData.UICulture == "en")
								c.TextOne = GlobalClass.GenerateEnglishDigitWord(prvDays.Count + 1);
							else
								c.TextOne = LetterdNumber.Generate(prvDays.Count + 1, LetteredNumberFormat.MaleGrammerGender);
						}
						else if (LabelType == LabelType.Date)
						{
							// Each new row's date label reads StartDateTime plus the row index.
							var rowDate = StartDateTime.AddDays(prvDays.Count);
							if (GlobalData.UICulture == "en")
							{
								c.TextOne = rowDate.ToString("yyyy/MM/dd");
								c.TextTwo = rowDate.DayOfWeek.ToString();
							}
							else
							{
								c.TextOne = ShamsiDate.FromGregorian(rowDate).ToString();
								c.TextTwo = ShamsiDate.FromGregorian(rowDate).DayOfWeekName;
							}
							c.RowHeight = 40;
							c.TextTwoVisibility = Visibility.Visible;
						}
						var dd = prvDays.LastOrDefault();

						// The first row keeps the Day's default Start; each later row begins 24
						// hours after the previous row.
						if (dd != null)
							c.Start = dd.Start + t;
					}

					var q = new LShiftItem(ControlAcutalWidth, c, item.IsGap);
					if (item.BackgroundColor != null)
						q.BackgroundColor = item.BackgroundColor;
					q.ShiftItemChangedEventHandler += 
						new EventHandler<ShiftSelectionChangedEventArgs>(Sh_ShiftItemChangedEventHandler);
					q.ShiftItem = item;
					q.IsWeekly = ShiftTypeID == 0;

					if (ShiftTypeID != 0)
					{
						q.AnchorLeftVisibility = Visibility.Collapsed;
						q.AnchorRightVisibility = Visibility.Collapsed;
					}
					// The first segment in a row links back to the last segment of the previous
					// row, so the Pre and Next chain runs across rows.
					if (c.ShiftItems.Count == 0)
					{
						var il = prvDays.LastOrDefault();
						if (il != null)
						{
							q.Pre = il.ShiftItems.Last();
							il.ShiftItems.Last().Next = q;
						}
					}
					else
					{
						q.Pre = c.ShiftItems.Last();
						c.ShiftItems.Last().Next = q;
					}
					// The first segment starts at the shift's offset within its row; if it is also
					// the only one it is Full, otherwise it is Right-open and runs to midnight, so
					// 22:00 gives a 2h segment and r1 = 2h.
					if (i == 0)
					{
						q.Start = item.Start - c.Start;
						if (x == 1)
						{
							q.BorderThickness = new Thickness(2, 0, 2, 0);
							q.Type = LimitType.Full;
							r1 = item.Length;
							q.Length = r1;
						}
						else
						{
							q.BorderThickness = new Thickness(2, 0, 0, 0);
							q.Type = LimitType.Right;
							r1 = t - q.Start;
							q.Length = r1;
						}
					}
					else if (i == x - 1)
					{
						q.Type = LimitType.Left;
						q.BorderThickness = new Thickness(0, 0, 2, 0);
						q.Length = item.Length - r1;
						r2 = r1;
						r1 += q.Length;
					}
					else
					{
						q.Start = new TimeSpan(0, 0, 0);
						r2 = r1;
						r1 += t;
						q.Type = LimitType.NoLimit;
						q.Length = new TimeSpan(24, 0, 0);
					}

					if (item.Traffics != null)
					{
						var rs3 = ls2.OrderBy(n => n.Start);
						// Arrows are set from the neighbouring traffic pieces by start time: a gap
						// of 6 minutes or less to the previous end or the next start turns that
						// arrow into a half arrow.
						foreach (var k1 in rs3.Where(n => n.Start >= r2 && n.Start < r1))
						{
							var r4 = rs3.LastOrDefault(n => n.Start < k1.Start);
							var r5 = rs3.FirstOrDefault(n => n.Start > k1.Start);

							var t1 = ArrowType.FullDownArrow;
							var t2 = ArrowType.FullUpArrow;
							if (r4 != null && (k1.Start - (r4.Start + r4.Length)).TotalMinutes <= 6)
								t1 = ArrowType.HalfDownArrow;
							if (r5 != null && (r5.Start - (k1.Start + k1.Length)).TotalMinutes <= 6)
								t2 = ArrowType.HalfUpArrow;

							// Pieces that continue from or into another day lose the arrow on that
							// open side, and middle pieces lose both.
							if (k1.Type == LimitType.NoLimit)
							{
								t1 = ArrowType.None;
								t2 = ArrowType.None;
							}
							else if (k1.Type == LimitType.Left)
								t1 = ArrowType.None;
							else if (k1.Type == LimitType.Right)
								t2 = ArrowType.None;

							// A zero-length traffic is drawn as a transparent 25-minute marker
							// with only a red first arrow.
							if (k1.Length == TimeSpan.Zero)
							{
								var tj = new LTraffic(ControlAcutalWidth, q)
								{
									Color = new SolidColorBrush(Colors.Transparent),
									Start = r2 == TimeSpan.Zero ? k1.Start : k1.Start - r2,
									Length = TimeSpan.FromMinutes(25),
									Type = k1.Type,
									Height = 20,
									FirstArrowType = t1,
									SecondArrowType = ArrowType.None,
									FirstArrowColor = new SolidColorBrush(Colors.Red)
								};
								q.Traffics.Add(tj);
							}
							else
							{
								var th = new LTraffic(ControlAcutalWidth, q)
								{
									Color = k1.Color,
									Start = r2 == TimeSpan.Zero ? k1.Start : k1.Start - r2,
									Length = k1.Length,
									Type = k1.Type,
									Height = 20,
									FirstArrowType = t1,
									SecondArrowType = t2
								};
								q.Traffics.Add(th);
							}
						}
					}
					// Starts are made relative to the segment by subtracting r2; for example a
					// work item at 3h in the 22:00 shift lands in the second segment at 1h.
					foreach (var v1 in ls1.Where(n => n.Start >= r2 && n.Start < r1))
					{
						var v3 = new LWorkItem(ControlAcutalWidth, q)
						{
							Color = v1.Color,
							Start = r2 == TimeSpan.Zero ? v1.Start : v1.Start - r2,
							Length = v1.Length,
							Type = v1.Type,
							WorkItem = v1.WorkItem,
							Height = LabelType == LabelType.Date ? 20 : 25,
							Top = LabelType == LabelType.Date ? 20 : 0
						};

						v3.WorkItemChangedEventHandler += new EventHandler<ShiftSelectionChangedEventArgs>(W_WorkItemChangedEventHandler);
						q.WorkItems.Add(v3);
					}
					// Stores the segment's offset from the shift start, which SetWorkItem and
					// GetShiftItems use to convert between segment-relative and shift-relative
					// times.
					q.TempLength = r2;
					c.ShiftItems.Add(q);
					if (needNewRow == false)
						needNewRow = true;
					else
						prvDays.Add(c);
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				// Rows whose only segment belongs to the removed shift are removed whole, while
				// other rows just lose that shift's segments.
				var rs = prvDays.Where(n => n.ShiftItems.Any(m => m.ShiftItem == e.OldItems[0])).ToList();
				(e.OldItems[0] as InternalShiftItem).WorkItems.CollectionChanged -= WorkItems_CollectionChanged;

				foreach (var r in rs)
				{
					if (r.ShiftItems.Count == 1)
						prvDays.Remove(r);
					else
						r.ShiftItems.RemoveBy(n => n.ShiftItem == e.OldItems[0]);
				}	
			}
			UpdateSize();
		}
		
		void W_WorkItemChangedEventHandler(object sender, ShiftSelectionChangedEventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}

		void Sh_ShiftItemChangedEventHandler(object sender, ShiftSelectionChangedEventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}

		/// <summary>
		/// An added work item is cut and placed on its own, and a removed one loses its pieces in
		/// every row.
		/// </summary>
		void WorkItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				var w = e.NewItems[0] as InternalWorkItem;
				SetWorkItem(w);
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				prvDays.ForEach(n => n.ShiftItems.ForEach(m => m.WorkItems.RemoveBy(k => k.WorkItem == e.OldItems[0])));
			}
		}

		/// <summary>
		/// Each piece's absolute time, which is its start plus the parent shift's start, selects
		/// the last row starting at or before it, and that row is expected to hold a segment of the
		/// parent shift.
		/// </summary>
		private void SetWorkItem(InternalWorkItem w)
		{
			var items = SplitWorkItem(w, w.Parent.Start);

			foreach (var item in items)
			{
				var day = prvDays.LastOrDefault(n => n.Start <= item.Start + w.Parent.Start);
				if (day != null)
				{
					var shift = day.ShiftItems.First(n => n.ShiftItem == w.Parent);
					var wi = new LWorkItem(ControlAcutalWidth, shift)
					{
						Color = item.Color,
						Start = shift.TempLength == TimeSpan.Zero ? item.Start : item.Start - shift.TempLength,
						Length = item.Length,
						Type = item.Type,
						WorkItem = item.WorkItem,
						Height = LabelType == LabelType.Date ? 20 : 25,
						Top = LabelType == LabelType.Date ? 20 : 0
					};

					wi.WorkItemChangedEventHandler += new EventHandler<ShiftSelectionChangedEventArgs>(W_WorkItemChangedEventHandler);
					shift.WorkItems.Add(wi);
				}
			}


		}

		private List<LWorkItem> SplitWorkItems(NotifyCollection<InternalWorkItem> items, TimeSpan start)
		{
			var l = new List<LWorkItem>();
			if (items.Count > 0)
			{
				foreach (var item in items.OrderBy(n => n.Start))
				{
					l.AddRange(SplitWorkItem(item, item.Parent.Start));
				}
			}
			return l;
		}

		/// <summary>
		/// Works in minutes, with rs as the time of day of the shift start, ignoring days and
		/// seconds. If the first and last minute fall in the same day, it returns one Full piece.
		/// Otherwise it returns a Right piece up to midnight, then NoLimit days, then a Left
		/// remainder. For example, with a shift at 20:00 (rs 1200) and a work item at Start 180 and
		/// Length 120, the first ceilings are 1 and 2, so it returns a Right piece of 60 minutes at
		/// 180, then a Left piece of 60 minutes at 240. These pieces carry only times and types,
		/// and the callers build the displayed items from them.
		/// </summary>
		private List<LWorkItem> SplitWorkItem(InternalWorkItem item, TimeSpan start)
		{
			var rd = 1440;
			var rl = new List<LWorkItem>();
			var rs = start.Hours * 60 + start.Minutes;
			var r1 = item.Start.TotalMinutes;
			var r2 = item.Length.TotalMinutes;
			var r3 = 0.0;
			var r4 = 0.0;
			LimitType type;
			bool needReturn = true;

			bool loopFlag = false;
			while (!loopFlag)
			{
				if (needReturn && Math.Ceiling((r1 + rs + 1) / rd) == Math.Ceiling((r1 + rs + r2) / rd))
				{
					rl.Add(new LWorkItem(1)
					{
						Color = item.Color,
						Start = TimeSpan.FromMinutes(r1),
						Length = TimeSpan.FromMinutes(r2),
						Type = LimitType.Full,
						WorkItem = item
					});
					loopFlag = true;
				}
				else
				{
					r4 = r1;
					if (needReturn)
					{
						// Minutes left until the next midnight.
						r3 = rd - (rs + r1) % rd;
						type = LimitType.Right;
					}
					else if (r2 <= rd)
					{
						type = LimitType.Left;
						r3 = r2;
						loopFlag = true;
					}
					else
					{
						type = LimitType.NoLimit;
						r3 = rd;
					}
					r1 += r3;
					r2 -= r3;

					rl.Add(new LWorkItem(1)
					{
						Color = item.Color,
						Start = TimeSpan.FromMinutes(r4),
						Length = TimeSpan.FromMinutes(r3),
						Type = type,
						WorkItem = item
					});
				}
				needReturn = false;
			}
			return rl;
		}

		private List<LTraffic> SplitTraffics(ObservableCollection<InternalTraffic> items, TimeSpan start)
		{
			var l = new List<LTraffic>();
			if (items.Count > 0)
			{
				foreach (var item in items.OrderBy(n => n.Start))
				{
					l.AddRange(SplitTraffic(item, item.Parent.Start));
				}
			}
			return l;
		}

		/// <summary>
		/// Uses the same cutting as SplitWorkItem, except that a zero-length traffic is always
		/// returned as one Full piece.
		/// </summary>
		private List<LTraffic> SplitTraffic(InternalTraffic item, TimeSpan start)
		{
			var rd = 1440;
			var rl = new List<LTraffic>();
			var rs = start.Hours * 60 + start.Minutes;
			var r1 = item.Start.TotalMinutes;
			var r2 = item.Length.TotalMinutes;
			var r3 = 0.0;
			var r4 = 0.0;
			LimitType type;
			bool needReturn = true;

			bool loopFlag = false;
			while (!loopFlag)
			{
				if (needReturn && (r2 == 0 || Math.Ceiling((r1 + rs + 1) / rd) == Math.Ceiling((r1 + rs + r2) / rd)))
				{
					rl.Add(new LTraffic(1, null)
					{
						Color = new SolidColorBrush(item.Color),
						Start = TimeSpan.FromMinutes(r1),
						Length = TimeSpan.FromMinutes(r2),
						Type = LimitType.Full,
					});
					loopFlag = true;
				}
				else
				{
					r4 = r1;
					if (needReturn)
					{
						r3 = rd - (rs + r1) % rd;
						type = LimitType.Right;
					}
					else if (r2 <= rd)
					{
						type = LimitType.Left;
						r3 = r2;
						loopFlag = true;
					}
					else
					{
						type = LimitType.NoLimit;
						r3 = rd;
					}
					r1 += r3;
					r2 -= r3;

					rl.Add(new LTraffic(1, null)
					{
						Color = new SolidColorBrush(item.Color),
					    Start = TimeSpan.FromMinutes(r4),
						Length = TimeSpan.FromMinutes(r3),
						Type = type,
					});
				}
				needReturn = false;
			}
			return rl;
		}

		void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			ControlAcutalWidth = this.ActualWidth;
			if (ControlLoaded != null)
				ControlLoaded(sender, null);
		}

		/// <summary>
		/// A work item change re-cuts only that item. A shift change first realigns neighbouring
		/// shifts, then unhooks the work item handlers and re-adds every shift so that the Add path
		/// rebuilds all rows. The collection handler acts only on Add and Remove, so the rows are
		/// cleared directly.
		/// </summary>
		void PrvShiftItems_SubPropertyChanged(object sender, SubPropertyChangedEventArgs e)
		{
			if (prvSupressChange == false)
			{
				var item = e[0];
				if (item.Parent is InternalWorkItem)
				{
					prvDays.ForEach(n => n.ShiftItems.ForEach(m => m.WorkItems.RemoveBy(k => k.WorkItem == item.Parent)));
					SetWorkItem(item.Parent as InternalWorkItem);
				}
				else if (item.Parent is InternalShiftItem)
				{
					prvSupressChange = true;
					RefreshShiftItems();
					prvShiftItems.ForEach(n => n.WorkItems.CollectionChanged -= WorkItems_CollectionChanged);
					var list = prvShiftItems.ToList();
					prvDays.Clear();
					prvShiftItems.Clear();
					foreach (var it in list)
					{
						prvShiftItems.Add(it);
					}
					prvSupressChange = false;
				}
			}
		}

		/// <summary>
		/// Clears selection in every row and then selects all segments of the given shift,
		/// including each piece of a shift that spans several rows.
		/// </summary>
		public void SelectShiftItem(InternalShiftItem sh)
		{
			foreach (var item in prvDays)
			{
				item.ShiftItems.ForEach(n => n.IsSelected = false);
				foreach (var item2 in item.ShiftItems)
				{
					if (sh == item2.ShiftItem)
					{
						item2.IsSelected = true;
					}
				}
			}
		}

		/// <summary>
		/// Only sets selection and does not clear work items selected earlier.
		/// </summary>
		public void SelectWorkItem(InternalWorkItem w)
		{
			foreach (var item in prvDays)
			{
				foreach (var item2 in item.ShiftItems)
				{
					foreach (var item3 in item2.WorkItems)
					{
						if (w == item3.WorkItem)
						{
							item3.IsSelected = true;
						}
					}
				}
			}
		}

		#region Methods
		public void SetScrollPosition(double value)
		{
			uxScrollViewer.ScrollToVerticalOffset(value);
		}

		public double GetScrollPosition()
		{
			return uxScrollViewer.VerticalOffset;
		}
		#endregion

		/// <summary>
		/// Compares the shifts rebuilt from the rows, which still reflect the old layout, with the
		/// edited list index by index. If a start moved, the shift's work items move the opposite
		/// way so they keep their absolute times, the previous shift's length is changed to meet
		/// the new start, and the next shift is moved to the new end. For example, moving shift i
		/// from 08:00 to 09:00 gives a delta of -1h, so a work item at 2h becomes 1h and shift i-1
		/// grows by 1h. A change only in length moves the next shift. Because each later shift is
		/// then compared in turn, the change passes down the list.
		/// </summary>
		private void RefreshShiftItems()
		{
			var oldItems = GetShiftItems();
			for (int i = 0; i < prvShiftItems.Count; i++)
			{
				var delta = oldItems[i].Start - prvShiftItems[i].Start;
				if (delta != TimeSpan.Zero)
				{
					foreach (var item in prvShiftItems[i].WorkItems)
					{
						item.Start = item.Start.Add(delta);
					}
					if (i < prvShiftItems.Count - 1)
					{
						prvShiftItems[i + 1].Start = prvShiftItems[i].Start + prvShiftItems[i].Length;
					}

					if (i > 0)
					{
						prvShiftItems[i - 1].Length = prvShiftItems[i].Start - prvShiftItems[i - 1].Start;
					}
				}
				else
				{
					delta = oldItems[i].Length - prvShiftItems[i].Length;
					if (delta != TimeSpan.Zero)
					{
						if (i < prvShiftItems.Count - 1)
						{
							prvShiftItems[i + 1].Start = prvShiftItems[i].Start + prvShiftItems[i].Length;
						}
					}
				}
			}
		}

		/// <summary>
		/// Border heights follow 26 per row, so 10 rows give 260, and they are applied only while
		/// that value does not exceed the stored control width.
		/// </summary>
		private void UpdateSize()
		{
			var temp = prvDays.Count * 26;

			if(temp <= ControlAcutalWidth)
			{
			var l = uxMainGrid.Children.Cast<UIElement>().Where(n=> n.GetType() == typeof(Border)).ToList();

			l.RemoveAt(0);//Dont touch first one
			l.ForEach(n => ((Border)n).Height = temp);
			}
		}

		#region Props and Methods
		public NotifyCollection<InternalShiftItem> ShiftItems
		{
			get { return prvShiftItems; }
		}

		/// <summary>
		/// Walks the rows in order and rebuilds each shift from its segments: a Full segment gives
		/// a whole shift, a Right segment opens one, a NoLimit segment extends it and a Left
		/// segment closes and adds it. Work item starts are made shift-relative again with
		/// TempLength.
		/// </summary>
		public List<InternalShiftItem> GetShiftItems()
		{
			var l = new List<InternalShiftItem>();
			InternalShiftItem item = null;
			foreach (var day in prvDays)
			{
				for (int i = 0; i < day.ShiftItems.Count; i++)
				{
					var shift = day.ShiftItems[i];
					if (shift.Type == LimitType.Full)
					{
						item = new InternalShiftItem();
						item.Start = shift.Start + day.Start;
						item.Length = shift.Length;
						item.WorkItems = shift.WorkItems
							.Select(n => new InternalWorkItem { Color = n.Color, Length = n.Length, Start = n.Start })
							.ToNotifyCollection();
						l.Add(item);
					}
					else if (shift.Type == LimitType.Right)//Start
					{
						item = new InternalShiftItem();
						item.Start = shift.Start + day.Start;
						item.Length = shift.Length;
						item.WorkItems.AddRange(shift.WorkItems.Where(n => n.Type == LimitType.Full).Select(n => new InternalWorkItem { Color = n.Color, Length = n.Length, Start = n.Start + shift.TempLength })
							.ToNotifyCollection());
					}
					else if (shift.Type == LimitType.NoLimit)// Middle
					{
						item.WorkItems.AddRange(shift.WorkItems.Where(n => n.Type == LimitType.Full).Select(n => new InternalWorkItem { Color = n.Color, Length = n.Length, Start = n.Start + shift.TempLength })
							.ToNotifyCollection());
						item.Length += shift.Length;
					}
					else//Last
					{
						item.WorkItems.AddRange(shift.WorkItems.Where(n => n.Type == LimitType.Full).Select(n => new InternalWorkItem { Color = n.Color, Length = n.Length, Start = n.Start + shift.TempLength })
							.ToNotifyCollection());
						item.Length += shift.Length;
						l.Add(item);
					}
					// A work item cut at midnight is merged back by following Next segments and
					// adding the Left piece that ends it, or the first piece of each segment in
					// between.
					var rt = shift.WorkItems.FirstOrDefault(n => n.Type == LimitType.Right);
					if (rt != null)
					{
						var rl = rt.Length;
						var next = shift.Next;
						while (next != null)
						{
							var t = next.WorkItems.FirstOrDefault(n => n.Type == LimitType.Left);
							if (t == null)
							{
								t = next.WorkItems.First();
								next = next.Next;
							}
							else
								next = null;
							rl += t.Length;
						}
						item.WorkItems.Add(new InternalWorkItem { Color = rt.Color, Start = rt.Start + shift.TempLength, Length = rl });
					}
				}
			}
			return l;
		}

		/// <summary>
		/// Setting this discards all rows and shifts, so it has to be set before loading.
		/// </summary>
		public byte ShiftTypeID
		{
			get { return prvShiftTypeID; }
			set
			{
				prvShiftTypeID = value;
				prvSupressChange = true;
				prvDays.Clear();
				prvShiftItems.Clear();
				prvSupressChange = false;
			}
		}

		public int RowsCount
		{
			get { return prvDays.Count; }
		}

		/// <summary>
		/// Read only when a row is created, so a change affects only rows built afterwards.
		/// </summary>
		public LabelType LabelType
		{
			get;
			set;
		}

		/// <summary>
		/// Date rows show this date plus their row index.
		/// </summary>
		public DateTime StartDateTime
		{
			get;
			set;
		}
		#endregion

		void ItemsControlEx_ShiftItemChanged(object sender, ShiftItemChangedEcentargs e)
		{
			prvSupressChange = e.State;
		}

		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			ContentControlEx.Dispose();
		}

		#region Clear, Load
		/// <summary>
		/// Removes shifts one at a time from a copy, so each removal goes through the Remove path
		/// and its rows and handlers are removed.
		/// </summary>
		public void Clear()
		{
			foreach (var item in ShiftItems.ToList())
			{
				prvShiftItems.Remove(item);
			}
		}

		/// <summary>
		/// Shifts are added in the given order, which decides row placement and Pre and Next links.
		/// </summary>
		public void LoadShiftItems(IEnumerable<InternalShiftItem> shiftItems)
		{
			Clear();

			foreach (var item in shiftItems)
			{
				prvShiftItems.Add(item);
			}
		}

		public void LoadDateShiftItems(IEnumerable<InternalDateShiftItem> shiftItems)
		{
			foreach (var item in shiftItems.OrderBy(n => n.Start))
			{
			}
		}

		#endregion
	}
}
