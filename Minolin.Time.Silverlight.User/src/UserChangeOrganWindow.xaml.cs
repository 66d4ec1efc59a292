/*
 * Dialog that moves a searched user to another organization, work group, zone, office and
 * position, with an effective date. The window binds its controls to a UserOrganizationExtended
 * instance and listens to its PropertyChanged event to cascade choices. Picking an organization
 * refills the position tree, work groups and zones from GlobalData's authorized lists, and picking
 * a zone refills offices. The search control supplies the target user, and OK sends the chosen
 * values through UserServiceClient. The completion handler copies them back into UserInfo, and
 * into GlobalData.CurrentUser when the changed user is the signed-in one, then closes with
 * DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.General;
using System.Linq;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.Controls;

namespace Minolin.Time.Silverlight.User
{
    public partial class UserChangeOrganWindow : ChildWindow
    {
        /// <summary>
        /// Single service client whose completion event is subscribed once in the constructor;
        /// every OK click reuses it.
        /// </summary>
        private UserServiceClient prvUserClient = new UserServiceClient();

        /// <summary>
        /// Holds the form's selections; as the DataContext it is read and written by the bindings,
        /// and its PropertyChanged drives the cascading lists.
        /// </summary>
        private UserOrganizationExtended prvUserOrganization = new UserOrganizationExtended();
        /// <summary>
        /// Target user accepted from the search control; OK dereferences it, so a user must first
        /// pass UserSearchControl_UserIDChanged.
        /// </summary>
        public UserInfo UserInfo { get; private set; }
        /// <summary>
        /// Organization and work group of the accepted user as they were at lookup, exposed to the
        /// caller.
        /// </summary>
        public byte OrganizationID { get; private set; }
        public int? WorkGroupID { get; private set; }
        /// <summary>
        /// Set only after a successful save, from the date the form submitted.
        /// </summary>
        public DateTime ExpireDate { get; private set; }

        public UserChangeOrganWindow()
        {
            InitializeComponent();
            prvUserClient.ChangeUserOrganizationCompleted += new EventHandler<ChangeUserOrganizationCompletedEventArgs>(prvUserClient_ChangeUserOrganizationCompleted);
            prvUserOrganization.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(prvUserOrganization_PropertyChanged);
            this.DataContext = prvUserOrganization;
            // Defaults the effective date to today; it is set after the DataContext so the bound
            // date control shows it.
            prvUserOrganization.ExpireDate = DateTime.Today;
        }

        /// <summary>
        /// Cascades dependent selections when one level changes, so the lists offered belong to the
        /// chosen organization and zone.
        /// </summary>
        private void prvUserOrganization_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UserOrganizationExtended u = sender as UserOrganizationExtended;

            if (e.PropertyName == "OrganizationID")
            {
                // Every dependent list is cleared and every dependent choice zeroed first, so
                // values picked under the previous organization cannot be submitted; offices stay
                // empty until a zone is picked.
                u.FilteredWorkGroups = null;
                u.FilteredZones = null;
                u.FilteredOffices = null;

                u.OfficeID = 0;
                u.PositionID = 0;
                u.WorkGroupID = 0;
                u.ZoneID = 0;

                // With no organization, the work group and zone lists stay null. Otherwise each
                // list is filtered by organization: for organization 2, only authorized work
                // groups and zones whose OrganizationID is 2 are kept.
                if (u.OrganizationID.HasValue)
                {
                    u.FilteredPositions = PositionTree.GetPositionTree(GlobalData.AuthorizedPositions, u.OrganizationID.Value);

                    u.FilteredWorkGroups =
                        GlobalData.AuthorizedWorkGroups.
                        Where(n => n.OrganizationID == u.OrganizationID.GetValueOrDefault()).
                        ToList();

                    u.FilteredZones =
                        GlobalData.AuthorizedZones.
                        Where(n => n.OrganizationID == u.OrganizationID.GetValueOrDefault()).
                        ToList();
                }
            }
            else if (e.PropertyName == "ZoneID")
            {
                // A new zone invalidates the office, which is reset before offices are refilled
                // with those whose ZoneID equals the chosen zone.
                u.OfficeID = 0;
                
                u.FilteredOffices =
                    GlobalData.AuthorizedOffices.
                    Where(n => u.ZoneID == n.ZoneID).
                    ToList();
            }
        }

        void prvUserClient_ChangeUserOrganizationCompleted(object sender, ChangeUserOrganizationCompletedEventArgs e)
        {
            // Hidden first so the indicator disappears on every outcome: success, refusal or
            // connection failure.
            uxBusyIndicator.Hide();

            // A refusal shows the resource string named after e.Result.ErrorType; a transport
            // error, where e.Error is set, shows the connection message instead.
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // When signed-in users edit their own record, the cached session profile is
                    // refreshed so the rest of the client sees the new placement.
                    if (this.UserInfo.UserID == GlobalData.CurrentUser.UserID)
                    {
                        GlobalData.CurrentUser.PositionID = prvUserOrganization.PositionID.Value;
                        GlobalData.CurrentUser.OrganizationID = prvUserOrganization.OrganizationID.Value;
                        GlobalData.CurrentUser.OfficeID = prvUserOrganization.OfficeID.Value;
                        GlobalData.CurrentUser.ZoneID = prvUserOrganization.ZoneID.Value;
                        GlobalData.CurrentUser.WorkGroupID = prvUserOrganization.WorkGroupID.Value;
                    }

                    // The dialog's UserInfo receives the saved values so the caller can refresh
                    // its view once DialogResult becomes true.
                    this.UserInfo.OrganizationID = prvUserOrganization.OrganizationID.Value;
                    this.UserInfo.WorkGroupID = prvUserOrganization.WorkGroupID.Value;
                    this.UserInfo.PositionID = prvUserOrganization.PositionID.Value;
                    this.UserInfo.ZoneID = prvUserOrganization.ZoneID.Value;

                    this.ExpireDate = prvUserOrganization.ExpireDate.Value;

                    this.DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Accepts or rejects the user picked in the search control. A null result returns without
        /// change, leaving any earlier user in place. A user whose EmploymentStatusID is anything
        /// but 3 disables the form and is not accepted.
        /// </summary>
        private void UserSearchControl_UserIDChanged(object sender, ResultEventArgs e)
        {
            if (e.UserInfo == null)
                return;

            if (e.UserInfo.EmploymentStatusID != 3)
            {
                prvUserOrganization.IsEnabled = false;
                SolmevelMessageBox.Show(TextResource.Resources.UserIsNotInService);
                return;
            }
            else
                prvUserOrganization.IsEnabled = true;

            // Signed-in users with a RoleID below 4 cannot pick themselves; the earlier UserInfo
            // is kept, so OK still targets the previously accepted user, if any.
            if (e.UserInfo.PersonelCode == GlobalData.CurrentUser.PersonelCode && e.UserInfo.RoleID < 4)
            {
                SolmevelMessageBox.Show(TextResource.Resources.CannotChangeSelfOrganization);
                return;
            }
            else
            {
                 // Only this branch changes UserInfo, OrganizationID and WorkGroupID.
                 UserInfo = e.UserInfo;
                 OrganizationID = e.UserInfo.OrganizationID;
                 WorkGroupID = e.UserInfo.WorkGroupID;
            }
        }

        /// <summary>
        /// Sends the chosen work group, office, position and effective date for the searched
        /// user; ChangeUserOrganizationCompleted publishes the result.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.Updating);
            // Each .Value needs its field filled, because a null work group, office, position or
            // date throws before the call is made.
            prvUserClient.ChangeUserOrganizationAsync(GlobalData.CurrentUser.Token, prvUserOrganization.WorkGroupID.Value, prvUserOrganization.OfficeID.Value,
                prvUserOrganization.PositionID.Value, prvUserOrganization.ExpireDate.Value, UserInfo.UserID);
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without saving; the exposed properties keep whatever the last lookup set.
            this.DialogResult = false;
        }

        private void ChangeFormState(bool isEnable)
        {
            uxOKButton.IsEnabled = false;
        }
    }

    /// <summary>
    /// Property bag bound by the window. Values live in the base class store, keyed by property
    /// name strings, which the window's handler matches against "OrganizationID" and "ZoneID".
    /// </summary>
    public class UserOrganizationExtended : NotifyPropertyChangedBase
    {
        public byte? OrganizationID
        {
            get { return GetValue<byte?>("OrganizationID"); }
            set 
            { 
                SetValue<byte?>("OrganizationID", value);
                // HasValidOrganization is computed, so it is announced here each time
                // OrganizationID is set, letting bound controls re-evaluate it.
                OnNotifyPropertyChanged("HasValidOrganization");
            }
        }

        public int? WorkGroupID
        {
            get { return GetValue<int?>("WorkGroupID"); }
            set { SetValue<int?>("WorkGroupID", value); }
        }

        public int? ZoneID
        {
            get { return GetValue<int?>("ZoneID"); }
            set 
            { 
                SetValue<int?>("ZoneID", value);
                // Announces the computed HasValidZone for the same reason.
                OnNotifyPropertyChanged("HasValidZone");
            }
        }

        public int? OfficeID
        {
            get { return GetValue<int?>("OfficeID"); }
            set { SetValue<int?>("OfficeID", value); }
        }

        public int? PositionID
        {
            get { return GetValue<int?>("PositionID"); }
            set { SetValue<int?>("PositionID", value); }
        }

        public DateTime? ExpireDate
        {
            get { return GetValue<DateTime?>("ExpireDate"); }
            set { SetValue<DateTime?>("ExpireDate", value); }
        }

        public List<Zone> FilteredZones
        {
            get { return GetValue<List<Zone>>("FilteredZones"); }
            set { SetValue("FilteredZones", value); }
        }

        public List<WorkGroupInfo> FilteredWorkGroups
        {
            get { return GetValue<List<WorkGroupInfo>>("FilteredWorkGroups"); }
            set { SetValue("FilteredWorkGroups", value); }
        }

        public List<Office> FilteredOffices
        {
            get { return GetValue<List<Office>>("FilteredOffices"); }
            set { SetValue("FilteredOffices", value); }
        }

        public System.Collections.ObjectModel.ObservableCollection<PositionTree> FilteredPositions
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<PositionTree>>("FilteredPositions"); }
            set { SetValue<System.Collections.ObjectModel.ObservableCollection<PositionTree>>("FilteredPositions", value); }
        }

        /// <summary>
        /// Also gates both HasValid properties below.
        /// </summary>
        public bool IsEnabled
        {
            get { return GetValue<bool>("IsEnabled"); }
            set { SetValue("IsEnabled", value); }
        }

        public bool HasValidOrganization
        {
            // True only for a positive ID on an enabled form: null gives false, and so does 0, the
            // value the window resets to.
            get { return this.OrganizationID.HasValue && this.OrganizationID.Value > 0 && this.IsEnabled; }
        }

        public bool HasValidZone
        {
            get { return this.ZoneID.HasValue && this.ZoneID.Value > 0 && this.IsEnabled; }
        }
    }
}
