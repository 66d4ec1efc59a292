/*
 * Holds the state behind the periodic process window: authorized organizations, the offices and
 * work groups of the chosen organization, the fetched users with their row flags, the start date
 * and the running flag. The constructor picks the organization when only one is authorized and
 * sets the start date to yesterday. A SelectedOrganization notification clears the office and work
 * group choices and rebuilds their lists. SetUserSummeries turns service summaries into selectable
 * rows.
 */
using System.Collections.Generic;
using System.Linq;
using Solmevel.Silverlight;

using OrganizationService = Minolin.Time.Silverlight.General.OrganizationServiceReference;
using WorkGroupService = Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using UserService = Minolin.Time.Silverlight.General.UserServiceReference;
using GlobalData = Minolin.Time.Silverlight.General.GlobalData;
using System.Windows;

namespace Minolin.Time.Silverlight.Process
{
	public class ProcessViewModel : NotifyPropertyChangedBase
	{
		public ProcessViewModel()
		{
			Organizations = GlobalData.AuthorizedOrganizations.ToList();
			// With several organizations none is preselected, so the user must choose one first.
			if (Organizations.Count == 1)
			{
				SelectedOrganization = Organizations[0];
			}
			ProcessStartDate = System.DateTime.Today.AddDays(-1);
		}
		
		/// <summary>
		/// Replaces Users wholesale. A row is enabled when employment ends after ProcessStartDate,
		/// and it is preselected only if FromDate is also set. For example, with the start date set
		/// to yesterday, a user whose employment ended last week is neither enabled nor selected,
		/// and one ending next month without a FromDate is enabled but unselected. Each summary
		/// needs an EmploymentEndDate, since .Value throws on null.
		/// </summary>
		public void SetUserSummeries(System.Collections.ObjectModel.ObservableCollection<UserService.UserSummary> summaries)
		{
			Users = summaries.Select(n => new UserItem
			{
				UserID = n.UserID,
				FirstName = GlobalData.XmlConverter.Convert(n.FirstName),
				LastName = GlobalData.XmlConverter.Convert(n.LastName),
				PersonelCode = n.PersonelCode,
				Select = ((ProcessStartDate < n.EmploymentEndDate) && (n.FromDate != null)),
				IsEnabled = ProcessStartDate < n.EmploymentEndDate,
				FromDate = n.FromDate,
				EmploymentEndDate = n.EmploymentEndDate.Value,
				DoneVisibility = Visibility.Collapsed,
				InProgressVisibility = Visibility.Collapsed
				,
				UpdateHistoryVisibility = Visibility.Collapsed
			}).ToList();
		}

		#region Base class override
		protected override void OnNotifyPropertyChanged(string propertyName)
		{
			base.OnNotifyPropertyChanged(propertyName);
			switch (propertyName)
			{
				case "SelectedOrganization":
					// Old office and work group choices are cleared first, so none from the
					// previous organization stays selected.
					SelectedOffice = null;
					SelectedWorkGroup = null;
					if (SelectedOrganization == null)
					{
						Offices = null;
						WorkGroups = null;
					}
					else
					{
						// Offices are gathered through the organization's zones: each zone of the
						// organization contributes the authorized offices whose ZoneID matches it.
						Offices = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID)
							.SelectMany(n => GlobalData.AuthorizedOffices.Where(m => m.ZoneID == n.ZoneID)).ToList();
						WorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();
					}
					break;
			}
		}
		#endregion  Base class override
		#region Data Properties
		public List<OrganizationService.Organization> Organizations { get { return GetValue<List<OrganizationService.Organization>>("Organizations"); } set { SetValue("Organizations", value); } }
		public OrganizationService.Organization SelectedOrganization { get { return GetValue<OrganizationService.Organization>("SelectedOrganization"); } set { SetValue("SelectedOrganization", value); } }
		public List<OrganizationService.Office> Offices { get { return GetValue<List<OrganizationService.Office>>("Offices"); } set { SetValue("Offices", value); } }
		public OrganizationService.Office SelectedOffice { get { return GetValue<OrganizationService.Office>("SelectedOffice"); } set { SetValue("SelectedOffice", value); } }
		public List<WorkGroupService.WorkGroupInfo> WorkGroups { get { return GetValue<List<WorkGroupService.WorkGroupInfo>>("WorkGroups"); } set { SetValue("WorkGroups", value); } }
		public WorkGroupService.WorkGroupInfo SelectedWorkGroup { get { return GetValue<WorkGroupService.WorkGroupInfo>("SelectedWorkGroup"); } set { SetValue("SelectedWorkGroup", value); } }
		public List<UserItem> Users { get { return GetValue<List<UserItem>>("Users"); } set { SetValue("Users", value); } }
		public System.DateTime? ProcessStartDate { get { return GetValue<System.DateTime?>("ProcessStartDate"); } set { SetValue("ProcessStartDate", value); } }
		public bool InProgress { get { return GetValue<bool>("InProgress"); } set { SetValue("InProgress", value); } }
		#endregion
	}
}
