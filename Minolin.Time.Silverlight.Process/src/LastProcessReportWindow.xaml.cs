/*
 * Provides a dialog whose OK and Cancel buttons report true or false through DialogResult, and a
 * view model that keeps organization, work group and date range choices in the base class's
 * name-keyed store. When a SelectedOrganization notification arrives, the override rebuilds
 * FilteredWorkGroups from the globally authorized work groups of that organization. The setter
 * also raises HasOrgan, which has no storage of its own.
 */
using System;
using System.Linq;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.Process
{
	public partial class LastProcessReportWindow
	{
		public LastProcessReportWindow() { InitializeComponent(); }
		/// <summary>
		/// Setting DialogResult is all either button does; the caller reads true for OK and false
		/// for Cancel.
		/// </summary>
		private void uxOKButton_Click(object sender, System.Windows.RoutedEventArgs e) { DialogResult = true; }
		private void uxCancelButton_Click(object sender, System.Windows.RoutedEventArgs e) { DialogResult = false; }
	}
	public class ViewModel : NotifyPropertyChangedBase
	{
		#region Constructors

		#endregion

		#region Base Class Override
		protected override void OnNotifyPropertyChanged(string propertyName)
		{
			base.OnNotifyPropertyChanged(propertyName);
			switch (propertyName)
			{
				case "SelectedOrganization":
					// Reruns on every organization change and reads
					// SelectedOrganization.OrganizationID; a null organization yields
					// an empty list.
					FilteredWorkGroups = Silverlight.General.GlobalData.AuthorizedWorkGroups.Where(n => SelectedOrganization != null && n.OrganizationID == SelectedOrganization.OrganizationID).ToList();
					break;
			}
		}
		#endregion  Base Class Override

		#region Properties

		#region Public
		/// <summary>
		/// HasOrgan is computed from this property, so its change notice is raised here by hand
		/// after the value is stored.
		/// </summary>
		public Silverlight.General.OrganizationServiceReference.Organization SelectedOrganization { get { return GetValue<Silverlight.General.OrganizationServiceReference.Organization>("SelectedOrganization"); } set { SetValue("SelectedOrganization", value); OnNotifyPropertyChanged("HasOrgan"); } }
		public Silverlight.General.WorkGroupServiceReference.WorkGroupInfo SelectedWorkGroup { get { return GetValue<Silverlight.General.WorkGroupServiceReference.WorkGroupInfo>("SelectedWorkGroup"); } set { SetValue("SelectedWorkGroup", value); } }
		public System.Collections.Generic.List<Silverlight.General.WorkGroupServiceReference.WorkGroupInfo> FilteredWorkGroups { get { return GetValue<System.Collections.Generic.List<Silverlight.General.WorkGroupServiceReference.WorkGroupInfo>>("FilteredWorkGroups"); } set { SetValue("FilteredWorkGroups", value); } }
		public DateTime? StartDate { get { return GetValue<DateTime?>("StartDate"); } set { SetValue("StartDate", value); } }
		public DateTime? EndDate { get { return GetValue<DateTime?>("EndDate"); } set { SetValue("EndDate", value); } }
		/// <summary>
		/// Read fresh on each get; true exactly when an organization is selected.
		/// </summary>
		public bool HasOrgan { get { return (SelectedOrganization != null); } }
		#endregion  Public

		#region Private

		#endregion  Private

		#endregion  Properties
	}
}
