/*
 * Holds one user's editable employment values for data binding, mostly kept in the base class's
 * named property store through GetValue and SetValue. The Old dates copy themselves into the
 * current dates. HasStartDate, HasEndDate and EmployementEnabled are derived from the action ID,
 * the old end date and the expiry flag. Setting the action ID raises notifications for those three
 * flags so that bound controls re-read them.
 */
using System; using System.Globalization; using Minolin.Time.Silverlight.Controls; using System.Collections.Generic; using Solmevel.Silverlight.Markup; using Minolin.Time.Silverlight.General.GeneralServiceReference; using Minolin.Time.TextResource;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General.UserServiceReference;

namespace Minolin.Time.Silverlight.User
{
	public class EmploymentExtended : Solmevel.Silverlight.NotifyPropertyChangedBase
	{
		/// <summary>
		/// Plain auto property, so changing it raises no notification; WorkGroupProfileStartDate
		/// behaves the same way.
		/// </summary>
		public int UserID { get; set; }

		/// <summary>
		/// A null ID makes EmployementEnabled, HasStartDate and HasEndDate all false.
		/// </summary>
		public int? EmploymentActionID
		{
			get { return GetValue<int?>("EmploymentActionID"); }
			set
			{
				SetValue("EmploymentActionID", value);
				OnNotifyPropertyChanged("HasStartDate");
				OnNotifyPropertyChanged("HasEndDate");
				OnNotifyPropertyChanged("EmployementEnabled");
			}
		}

		public byte? EmploymentTypeID
		{
			get { return GetValue<byte?>("EmploymentTypeID"); }
			set { SetValue("EmploymentTypeID", value); }
		}

		public DateTime? StartDate
		{
			get { return GetValue<DateTime?>("StartDate"); }
			set { SetValue("StartDate", value); }
		}

		public DateTime? EndDate
		{
			get { return GetValue<DateTime?>("EndDate"); }
			set { SetValue("EndDate", value); }
		}

		public DateTime? ExpireDate
		{
			get { return GetValue<DateTime?>("ExpireDate"); }
			set { SetValue("ExpireDate", value); }
		}

		/// <summary>
		/// Setting this also overwrites StartDate with the same value, so loading an old date
		/// resets any edit; OldEndDate does the same for EndDate.
		/// </summary>
		public DateTime? OldStartDate
		{
			get { return GetValue<DateTime?>("OldStartDate"); }
			set
			{
				SetValue("OldStartDate", value);
				StartDate = value;
			}
		}

		public DateTime? OldEndDate
		{
			get { return GetValue<DateTime?>("OldEndDate"); }
			set
			{
				SetValue("OldEndDate", value);
				EndDate = value;
			}
		}

		public DateTime WorkGroupProfileStartDate { get; set; }

		public bool IsExpired
		{
			get { return GetValue<bool>("IsExpired"); }
			set { SetValue("IsExpired", value); }
		}

		public List<NameIDPair> FilteredActions
		{
			get { return GetValue<List<NameIDPair>>("FilteredActions"); }
			set { SetValue("FilteredActions", value); }
		}

		public bool HasStartDate
		{
			get
			{
				// A null ID fails the lifted comparison, and a null OldEndDate makes its term
				// false. For example, ID 2 gives true whatever the old end date, while ID 3 gives
				// true only when OldEndDate is before today.
				return (EmploymentActionID > 0 && (EmploymentActionID == 2 || OldEndDate < DateTime.Today || EmploymentActionID == 1));
			}
		}

		public bool HasEndDate
		{
			get
			{
				// When IsExpired is set, only ID 3 yields true. Otherwise ID 1, 3 or 4 yields
				// true, as does an OldEndDate before today. For example, ID 2 with yesterday's
				// OldEndDate and no expiry gives true.
				return (EmploymentActionID > 0 && (IsExpired ? EmploymentActionID == 3 : 
					OldEndDate < DateTime.Today || EmploymentActionID == 1 || EmploymentActionID == 3 || EmploymentActionID == 4));				
			}
		}

		public bool EmployementEnabled
		{
			get { return EmploymentActionID.HasValue; }
		}

		public ObservableCollection<EmploymentHistory> EmploymentHistories
		{
			get { return GetValue<ObservableCollection<EmploymentHistory>>("EmploymentHistories"); }
			set { SetValue("EmploymentHistories", value); }
		}

		public void Clear()
		{
			UserID = 0;
			OldEndDate = null;
			OldStartDate = null;
			StartDate = null;
			EndDate = null;
			FilteredActions = null;
			EmploymentTypeID = null;
			EmploymentHistories = null;
		}
	}
}
