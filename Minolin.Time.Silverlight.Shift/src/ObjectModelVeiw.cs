/*
 * Holds the state for a monthly shift grid: the work turns, the full personnel list, and a
 * fixed-size window of placeholder personnel rows that the grid shows. As the scroll value moves,
 * the window is refilled from the full list. Setting the date or the turn list rebuilds that
 * window, whose row count is 11 divided by the number of turns, and builds one column per day of
 * the month. Each placeholder personnel holds one Row per turn, each Row holds one CheckBoxStatus
 * per day, and a Row updates its day counters when its check boxes change. A helper adds months to
 * a ShamsiDate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using System.Windows.Media;

namespace Minolin.Time.Silverlight.Shift
{
	/// <summary>
	/// Scroll-related properties here are computed on read from TurnWork, Personnels and
	/// ValueScroll rather than stored, so they only refresh when their names are raised from
	/// OnNotifyPropertyChanged.
	/// </summary>
	public class ObjectModelVeiw : NotifyPropertyChangedBase
	{
		/// <summary>
		/// Last ValueScroll that caused a window refresh, so an unchanged value does not refill the
		/// rows again.
		/// </summary>
		int prvValueScroll;
		/// <summary>
		/// Placeholder rows shown by the grid; they are reused and overwritten through
		/// Personnel.put rather than replaced on each scroll.
		/// </summary>
		ObservableCollection<Personnel> prvShowPersonnels;
		/// <summary>
		/// Starts with four empty turns, so the window built for a date holds 11 / 4 = 2 personnel
		/// rows.
		/// </summary>
		public ObjectModelVeiw()
		{
			TurnWork = new ObservableCollection<TurnWork>();
			TurnWork.Add(new TurnWork());
			TurnWork.Add(new TurnWork());
			TurnWork.Add(new TurnWork());
			TurnWork.Add(new TurnWork());
		}
		public ObservableCollection<WorkGroupInfo> Groups { get { return GetValue<ObservableCollection<WorkGroupInfo>>("Groups"); } set { SetValue<ObservableCollection<WorkGroupInfo>>("Groups", value); } }
		public WorkGroupInfo GroupSeleted { get { return GetValue<WorkGroupInfo>("GroupSeleted"); } set { SetValue<WorkGroupInfo>("GroupSeleted", value); } }
		public ObservableCollection<TurnWork> TurnWork { get { return GetValue<ObservableCollection<TurnWork>>("TurnWork"); } set { SetValue<ObservableCollection<TurnWork>>("TurnWork", value); } }
		public ObservableCollection<Personnel> Personnels { get { return GetValue<ObservableCollection<Personnel>>("Personnels"); } set { SetValue<ObservableCollection<Personnel>>("Personnels", value); } }
		/// <summary>
		/// Copies Personnels[ValueScroll] onward into the placeholder rows, one source row per
		/// slot, and returns the same collection each time. It returns null until a window has been
		/// built.
		/// </summary>
		public ObservableCollection<Personnel> ShowPersonels
		{
			get
			{
				if(Personnels != null && prvShowPersonnels != null)
				{
					int lenshow = prvShowPersonnels.Count;
					int valueScroll = ValueScroll;
					int maxcountScroll = valueScroll + lenshow;
					// Clamps the start so the window stays full at the end of the list. For
					// example, with 10 personnel, 2 slots and ValueScroll 9, the end would be 11,
					// so the start becomes 8 and rows 8 and 9 are shown. With fewer personnel than
					// slots, no clamp happens, and slots past the list end are not written and
					// keep their previous contents.
					if(maxcountScroll >= Personnels.Count && Personnels.Count > prvShowPersonnels.Count)
					{
						valueScroll = Personnels.Count - lenshow;
						maxcountScroll = Personnels.Count;
					}
					for(int i = valueScroll, j = 0; i < maxcountScroll && i < Personnels.Count; ++i, ++j)
					{
						prvShowPersonnels[j].put(Personnels[i]);
					}
					return prvShowPersonnels;
				}
				else if(prvShowPersonnels != null)
					return prvShowPersonnels;
				return null;
			}
		}
		public string PersonnelCode { get { return GetValue<string>("PersonnelCode"); } set { SetValue<string>("PersonnelCode", value); } }
		public string ResultSearch { get { return GetValue<string>("ResultSearch"); } set { SetValue<string>("ResultSearch", value); } }
		public ShamsiDate Date { get { return GetValue<ShamsiDate>("Date"); } set { SetValue<ShamsiDate>("Date", value); } }
		public ObservableCollection<Column> Columns { get { return GetValue<ObservableCollection<Column>>("Columns"); } set { SetValue<ObservableCollection<Column>>("Columns", value); } }
		public int ValueScroll { get { return GetValue<int>("ValueScroll"); } set { SetValue<int>("ValueScroll", value); } }
		/// <summary>
		/// Highest scroll start that still fills the window, for example 10 personnel and 4 turns
		/// give 10 - 11 / 4 = 8. If the list fits in the window, it returns 0.
		/// </summary>
		public int MaxValueScroll
		{
			get
			{
				if(Personnels == null || TurnWork == null)
					return 0;
				var len = 0;
				if(TurnWork.Count > 0)
					len = 11 / TurnWork.Count;
				if(Personnels.Count - len > 0)
					return Personnels.Count - len;
				return 0;
			}
		}
		/// <summary>
		/// Height for the rows that fit: whole windows of 11 / count rows times count turns, at 22
		/// each, plus one unit per personnel slot. Four turns give 8 * 22 + 2 = 178; three turns
		/// give 9 * 22 + 3 = 201.
		/// </summary>
		public double HeightScroll
		{
			get
			{
				if(TurnWork != null && TurnWork.Count > 0)
				{
					int len = (11 / TurnWork.Count) * TurnWork.Count;

					return len * 22 + (11 / TurnWork.Count);
				}
				return 0;
			}
		}
		/// <summary>
		/// The scroll bar is shown only when there are more personnel than fit in the window of 11
		/// / TurnWork.Count rows.
		/// </summary>
		public Visibility ScrollVisible
		{
			get
			{
				if(TurnWork != null && Personnels != null && TurnWork.Count > 0)
				{
					var len = 11 / TurnWork.Count;
					if(Personnels.Count > len)
						return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}
		public string TextAndUsernumber { get { return GetValue<string>("TextAndUsernumber"); } set { SetValue<string>("TextAndUsernumber", value); } }
		/// <summary>
		/// The getter returns the inverse of the stored value, so setting true reads back false.
		/// </summary>
		public bool InProcessing { get { return !GetValue<bool>("InProcessing"); } set { SetValue<bool>("InProcessing", value); } }
		public double HeightOfCheckBox { get { return GetValue<double>("HeightOfCheckBox"); } set { SetValue<double>("HeightOfCheckBox", value); } }
		public ObservableCollection<int> TotalSumTurnWorkPersonnel { get { return GetValue<ObservableCollection<int>>("TotalSumTurnWorkPersonnel"); } set { SetValue<ObservableCollection<int>>("TotalSumTurnWorkPersonnel", value); } }

		/// <summary>
		/// Rebuilds the placeholder window with lenshow rows. Each row gets one Row per turn and
		/// one check box per day of the current month. Date must already be set when turns exist.
		/// With no turns, the window is dropped and ShowPersonels returns null.
		/// </summary>
		public void ChangeNumberShow(int lenshow)
		{
			if(TurnWork != null && TurnWork.Count > 0)
			{
				int dayofmonth = ShamsiDate.DaysInMonth(Date.Month, Date.Year);
				prvShowPersonnels = new ObservableCollection<Personnel>();
				dayofmonth = ShamsiDate.DaysInMonth(Date.Month, Date.Year);
				for(int i = 0; i < lenshow; i++)
				{
					Personnel p = new Personnel();
					p.RowTurnWork = new ObservableCollection<Row>();
					for(int j = 0; j < TurnWork.Count; j++)
					{
						p.RowTurnWork.Add(new Row((byte)dayofmonth, (ushort)i, (byte)TurnWork.Count));
						p.RowTurnWork[j].SumDaysPersonnel = 0;
					}
					prvShowPersonnels.Add(p);
				}
			}
			else if(prvShowPersonnels != null)
			{
				prvShowPersonnels.Clear();
				prvShowPersonnels = null;
			}
		}
		/// <summary>
		/// Handles derived work for each changed name, then passes the name to the base class. Some
		/// branches re-enter this method for dependent names, so those names also reach the base.
		/// </summary>
		protected override void OnNotifyPropertyChanged(string propertyName)
		{
			if(propertyName == "Date")
			{
				ShamsiDateFormatter shamsiDateFormatter = new ShamsiDateFormatter();
				if(TurnWork != null && TurnWork.Count > 0)
				{
					// Date must be non-null here whenever turns exist.
					int dayofmonth = ShamsiDate.DaysInMonth(Date.Month, Date.Year);
					prvShowPersonnels = new ObservableCollection<Personnel>();
					int len = 11 / TurnWork.Count;
					dayofmonth = ShamsiDate.DaysInMonth(Date.Month, Date.Year);
					for(int i = 0; i < len; i++)
					{
						Personnel p = new Personnel();
						// Each Row takes the LawID of the turn at the same position, so the row
						// order in a personnel follows the TurnWork order.
						p.RowTurnWork = new ObservableCollection<Row>(TurnWork.Select(n => new Row((byte)dayofmonth, (ushort)i, (byte)TurnWork.Count) { SumDaysPersonnel = 0, LawID = n.LawID }));
						prvShowPersonnels.Add(p);
					}

					ShamsiDate date = Date;
					if(Columns != null)
						Columns.Clear();
					// One column per day, labelled with the date that is i days after Date, so a
					// 30-day month gives 30 columns starting at Date.
					for(int i = 0; i < dayofmonth; i++)
					{
						if(Columns == null)
							Columns = new ObservableCollection<Column>();
						Columns.Add(new Column()
						{
							Date = (date + (i)).ToString("yyyy/mm/dd", shamsiDateFormatter)
						});
					}
				}
				else if(prvShowPersonnels != null)
				{
					prvShowPersonnels.Clear();
					prvShowPersonnels = null;
				}
			}
			if(propertyName == "TurnWork")
			{
				// Replacing the turn list changes the window size, so the date branch is rerun to
				// rebuild the rows, and every computed scroll property is raised.
				OnNotifyPropertyChanged("Date");
				OnNotifyPropertyChanged("HeightSumTurnDay");
				OnNotifyPropertyChanged("HeightScroll");
				OnNotifyPropertyChanged("ScrollVisible");
				OnNotifyPropertyChanged("MaxValueScroll");
				OnNotifyPropertyChanged("ShowPersonels");
				// Starts one zero total per turn; without turns, the collection is left empty.
				TotalSumTurnWorkPersonnel = new ObservableCollection<int>();
				if(TurnWork != null)
				{
					for(int i = 0; i < TurnWork.Count; i++)
						TotalSumTurnWorkPersonnel.Add(0);
				}
			}

			if(propertyName == "Personnels")
			{
				OnNotifyPropertyChanged("ShowPersonels");
				OnNotifyPropertyChanged("HeightScroll");
				OnNotifyPropertyChanged("ScrollVisible");
				OnNotifyPropertyChanged("HeightSumTurnDay");
				OnNotifyPropertyChanged("MaxValueScroll");
			}

			if(propertyName == "ValueScroll")
			{
				// Refills the window only when the scroll value actually differs from the last one
				// handled.
				if(prvValueScroll != ValueScroll)
				{
					prvValueScroll = ValueScroll;
					OnNotifyPropertyChanged("ShowPersonels");
				}
			}

			base.OnNotifyPropertyChanged(propertyName);
		}
		/// <summary>
		/// Lets outside code raise a name through the same derived handling. This is needed after
		/// changing Personnels contents in place, because only assigning a new list triggers a
		/// refresh.
		/// </summary>
		public void NotifyPropertyChanged(string propertyName)
		{
			OnNotifyPropertyChanged(propertyName);
		}
	}
	public class Column : NotifyPropertyChangedBase
	{
		public string Date { get { return GetValue<string>("Date"); } set { SetValue<string>("Date", value); } }
		public Brush ColumnBrush { get { return GetValue<Brush>("ColumnBrush"); } set { SetValue<Brush>("ColumnBrush", value); } }
		public ObservableCollection<SumPersonnelDayTurnWork> SumPersonnelTurnWork { get { return GetValue<ObservableCollection<SumPersonnelDayTurnWork>>("SumPersonnelTurnWork"); } set { SetValue<ObservableCollection<SumPersonnelDayTurnWork>>("SumPersonnelTurnWork", value); } }
	}
	public class Personnel : NotifyPropertyChangedBase
	{
		public int ID { get; set; }
		public string PersonnelCode;
		public string Name { get { return GetValue<string>("Name"); } set { SetValue<string>("Name", value); } }
		public ObservableCollection<Row> RowTurnWork { get { return GetValue<ObservableCollection<Row>>("RowTurnWork"); } set { SetValue<ObservableCollection<Row>>("RowTurnWork", value); } }
		/// <summary>
		/// Copies the display state of another Personnel into this placeholder. This covers the
		/// name and, for each row, the acronym, tooltip, check box states and sums, position by
		/// position up to the shorter length. ID and PersonnelCode are not copied. ShowPersonels
		/// ignores the returned value.
		/// </summary>
		public bool put(object obj)
		{
			Personnel pr = obj as Personnel;
			if(pr != null)
				Name = pr.Name;
			if(pr != null && pr.RowTurnWork != null && RowTurnWork != null)
			{
				for(int i1 = 0; i1 < RowTurnWork.Count && i1 < pr.RowTurnWork.Count; i1++)
				{
					RowTurnWork[i1].AcronymName = pr.RowTurnWork[i1].AcronymName;
					RowTurnWork[i1].TurnWorkToolTip = pr.RowTurnWork[i1].TurnWorkToolTip;
					for(int i2 = 0; i2 < RowTurnWork[i1].IsCheckeds.Count && i2 < pr.RowTurnWork[i1].IsCheckeds.Count; i2++)
					{
						CheckBoxStatus chs1 = RowTurnWork[i1].IsCheckeds[i2];
						CheckBoxStatus chs2 = pr.RowTurnWork[i1].IsCheckeds[i2];
						chs1.Status = chs2.Status;
						chs1.IsEnable = chs2.IsEnable;
						chs1.Turn = chs2.Turn;
						chs1.Column = chs2.Column;
						chs1.row = chs2.row;
					}
					// The sums are copied after the check boxes because setting Status runs
					// Row_PropertyChanged, which changes this row's counters. Copying the sums
					// last leaves them equal to the source row's sums.
					RowTurnWork[i1].SumDaysPersonnel = pr.RowTurnWork[i1].SumDaysPersonnel;
					RowTurnWork[i1].SumDaysOnCall = pr.RowTurnWork[i1].SumDaysOnCall;
				}
			}
			return base.Equals(obj);
		}
	}
	public class Row : NotifyPropertyChangedBase
	{
		public int LawID;

		/// <summary>
		/// Builds one unchecked box per day, numbering the Column fields 0 to DayOfMonth - 1 and
		/// setting each Turn to the turn count passed in.
		/// </summary>
		public Row(byte DayOfMonth, ushort Row, byte TurnWork)
		{
			if(IsCheckeds != null)
				IsCheckeds.Clear();
			else
				IsCheckeds = new ObservableCollection<CheckBoxStatus>();

			while(DayOfMonth > 0)
			{
				IsCheckeds.Add(new CheckBoxStatus() { Column = (ushort)IsCheckeds.Count, Turn = TurnWork, Status = false });
				IsCheckeds[IsCheckeds.Count - 1].PropertyChanged += Row_PropertyChanged;
				DayOfMonth--;
			}
		}
		/// <summary>
		/// Builds one box per entry in status, taking each enabled flag from the same index of
		/// Enables. For that reason, Enables must be at least as long as status.
		/// </summary>
		public Row(List<bool> status, List<bool> Enables, List<bool> Halidays, string NameTurnWork, ushort Row, byte TurnWork)
		{
			if(IsCheckeds != null)
				IsCheckeds.Clear();
			else
				IsCheckeds = new ObservableCollection<CheckBoxStatus>();
			if(NameTurnWork != null)
				TurnWorkToolTip = NameTurnWork;
			for(ushort i = 0; i < status.Count; i++)
			{
				IsCheckeds.Add(new CheckBoxStatus() { Status = status[i], IsEnable = Enables[i], Column = i, Turn = TurnWork, row = Row });
				IsCheckeds[IsCheckeds.Count - 1].PropertyChanged += Row_PropertyChanged;
			}
		}
		/// <summary>
		/// Builds one unchecked box per entry in Enables.
		/// </summary>
		public Row(List<bool> Enables, List<bool> Halidays, string NameTurnWork, ushort Row, byte TurnWork)
		{
			if(IsCheckeds != null)
				IsCheckeds.Clear();
			else
				IsCheckeds = new ObservableCollection<CheckBoxStatus>();
			if(NameTurnWork != null)
			{
				// The acronym is the first character of the name, for example "Night" gives "N".
				AcronymName = NameTurnWork.FirstOrDefault().ToString();
				TurnWorkToolTip = NameTurnWork;
			}

			for(ushort i = 0; i < Enables.Count; i++)
			{
				IsCheckeds.Add(new CheckBoxStatus() { Status = false, IsEnable = Enables[i], Column = i, Turn = TurnWork, row = Row });
				IsCheckeds[i].PropertyChanged += Row_PropertyChanged;
			}
		}
		public bool Initialize { get; set; }
		public int SumDaysPersonnel { get { return GetValue<int>("SumDaysPersonnel"); } set { SetValue<int>("SumDaysPersonnel", value); } }
		public int SumDaysOnCall { get { return GetValue<int>("SumDaysOnCall"); } set { SetValue<int>("SumDaysOnCall", value); } }
		public string TurnWorkToolTip { get { return GetValue<string>("TurnWorkToolTip"); } set { SetValue<string>("TurnWorkToolTip", value); } }
		public string AcronymName { get { return GetValue<string>("AcronymName"); } set { SetValue<string>("AcronymName", value); } }

		public ObservableCollection<CheckBoxStatus> IsCheckeds { get { return GetValue<ObservableCollection<CheckBoxStatus>>("IsCheckeds"); } set { SetValue<ObservableCollection<CheckBoxStatus>>("IsCheckeds", value); } }
		public Brush MouseOverBrush { get { return GetValue<Brush>("MouseOverBrush"); } set { SetValue<Brush>("MouseOverBrush", value); } }

		/// <summary>
		/// Keeps the counters in step with a three-state box. True adds one to SumDaysPersonnel,
		/// null moves one from SumDaysPersonnel to SumDaysOnCall, and false takes one from
		/// SumDaysOnCall. Cycling a box true, then null, then false from 0/0 gives 1/0, then 0/1,
		/// then 0/0. The sender must be a CheckBoxStatus.
		/// </summary>
		void Row_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "Status")
			{
				CheckBoxStatus chb = sender as CheckBoxStatus;
				if(chb.Status.HasValue && chb.Status.Value)
					SumDaysPersonnel++;
				else if(chb.Status.HasValue)
					SumDaysOnCall--;
				else
				{
					// When Initialize is set, a null state only adds an on-call day and does not
					// subtract from SumDaysPersonnel.
					if(!Initialize)
						SumDaysPersonnel--;
					SumDaysOnCall++;
				}
			}
		}
	}
	public class CheckBoxStatus : NotifyPropertyChangedBase
	{
		public int? IrreglarID;
		public ushort Column;
		public ushort Turn;
		public ushort row;
		public bool IsEnable { get { return GetValue<bool>("IsEnable"); } set { SetValue<bool>("IsEnable", value); } }
		/// <summary>
		/// The border shows for disabled boxes and hides for enabled ones.
		/// </summary>
		public Visibility VisibleBorder { get { return IsEnable ? Visibility.Collapsed : Visibility.Visible; } }
		public bool? Status { get { return GetValue<bool?>("Status"); } set { SetValue<bool?>("Status", value); } }

		protected override void OnNotifyPropertyChanged(string propertyName)
		{
			// VisibleBorder is computed from IsEnable, so its change is raised alongside every
			// IsEnable change.
			if(propertyName == "IsEnable")
				OnNotifyPropertyChanged("VisibleBorder");
			base.OnNotifyPropertyChanged(propertyName);
		}
	}
	public class SumPersonnelDayTurnWork : NotifyPropertyChangedBase
	{
		public TurnWork SumDayTurn { get { return GetValue<TurnWork>("SumDayTurn"); } set { SetValue<TurnWork>("SumDayTurn", value); } }
		public Brush ForegroundBrush { get { return GetValue<Brush>("ForegroundBrush"); } set { SetValue<Brush>("ForegroundBrush", value); } }
	}

	public class TurnWork : NotifyPropertyChangedBase
	{
		public int LawID { get; set; }
		public string TurnWorkName { get { return GetValue<string>("TurnWorkName"); } set { SetValue<string>("TurnWorkName", value); } }
		public int InWork { get { return GetValue<int>("InWork"); } set { SetValue<int>("InWork", value); } }
		public int OnCall { get { return GetValue<int>("OnCall"); } set { SetValue<int>("OnCall", value); } }
		public Brush BrushTotalSum { get { return GetValue<Brush>("BrushTotalSum"); } set { SetValue<Brush>("BrushTotalSum", value); } }
		public string Time { get { return GetValue<string>("Time"); } set { SetValue<string>("Time", value); } }
	}
	public static class Helper
	{
		/// <summary>
		/// Copies the sequence into a new observable collection.
		/// </summary>
		public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> In)
		{
			return new ObservableCollection<T>(In);
		}
		/// <summary>
		/// Shifts the month by any positive or negative amount and carries whole years; the day is
		/// kept unchanged.
		/// </summary>
		public static ShamsiDate AddMonth(this ShamsiDate shamisDate, int month)
		{
			// Converts to a zero-based month count. For example, month 11 plus 3 gives 13, which
			// becomes year + 1 and month 1, and is stored as month 2.
			month = month + shamisDate.Month - 1;
			int y = month / 12;
			month = month % 12;
			// C# division truncates toward zero, so negative counts need this step. For example,
			// month 2 minus 3 gives -2, which becomes month 10 of the previous year and is stored
			// as month 11.
			if(month < 0)
			{
				month += 12;
				y--;
			}
			shamisDate = new ShamsiDate(shamisDate.Day, (byte)(month + 1), (ushort)(shamisDate.Year + y));
			return shamisDate;
		}
	}
}
