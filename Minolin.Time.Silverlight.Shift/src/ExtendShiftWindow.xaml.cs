/*
 * Lets the user apply one shift assignment to many users at once. The constructor attaches the
 * service completion handlers and stores the given UserShift in the view model, which becomes the
 * DataContext on Loaded. Fetch loads the users of the chosen organization, optionally narrowed by
 * office and work group, into UserItem rows. Extend then sends one AddUserShiftAsync for the first
 * selected row, and each completion records the outcome on that row and sends the next pending
 * row, so the requests go strictly one after another. The busy indicator stays up until the chain
 * runs out or a request fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.TextResource;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;
using TextResources = Minolin.Time.TextResource.Resources;

namespace Minolin.Time.Silverlight.Shift
{
    public partial class ExtendShiftWindow : ChildWindow
    {
        /// <summary>
        /// Created in the constructor, but bound as DataContext only once the window has loaded.
        /// </summary>
        private ExtendShiftViewModel prvViewModel;
       
        /// <summary>
        /// One client per window, so the completion handlers are attached once in the constructor
        /// and receive the results of every call this window makes.
        /// </summary>
        UserServiceClient prvUserServiceClient = new UserServiceClient();
        ShiftServiceClient prvShiftServiceClient = new ShiftServiceClient();

        public ExtendShiftWindow(UserShift userShift)
        {
            InitializeComponent();            
            prvUserServiceClient.GetUserSummariesCompleted+=new EventHandler<GetUserSummariesCompletedEventArgs>(prvUserServiceClient_GetUserSummariesCompleted);
            prvShiftServiceClient.AddUserShiftCompleted += new EventHandler<AddUserShiftCompletedEventArgs>(PrvShiftServiceClient_AddUserShiftCompleted);
            prvShiftServiceClient.ValidateUserAssignShiftCompleted+=new EventHandler<ValidateUserAssignShiftCompletedEventArgs>(PrvShiftServiceClient_ValidateUserAssignShiftCompleted);

            prvViewModel = new ExtendShiftViewModel();
            prvViewModel.UserShift = userShift;
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = prvViewModel;
        }

        /// <summary>
        /// The user state is read as a Tuple&lt;bool, UserShift&gt;. A null result, a single entry
        /// whose Year is 1, and a non-empty list each lead to a different message. When the list is
        /// empty, only the flag in Item1 is checked.
        /// </summary>
        private void PrvShiftServiceClient_ValidateUserAssignShiftCompleted(object sender, ValidateUserAssignShiftCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                Tuple<bool, UserShift> state = e.UserState as Tuple<bool, UserShift>;
                // A null result is treated as the start date falling before the work group's start
                // date, and the handler stops there.
                if (e.Result == null)
                {
                    SolmevelMessageBox.Show(TextResources.AssignUserShiftStartDateMustBeAfterWorkGroupStartDate);
                    return;
                }

                // A single entry with Year 1 is read as a marker for a non-uniform shift type. It
                // is checked before the general non-empty case, which would otherwise show the
                // holiday warning instead.
                if (e.Result.Count == 1 && e.Result[0].Year == 1)
                {
                    SolmevelMessageBox.Show(TextResources.CanNotAssignShiftToNonUniformShiftTypeWorkgroupRange);
                    return;
                }

                // Any other entries are duty days that fall on holidays. The Yes/No answer arrives
                // in the callback, so this method returns at once and the busy indicator is
                // handled there.
                if (e.Result.Count > 0)
                {
                    SolmevelMessageBox.Show(TextResources.UserShiftDutyDaysInHoliday, TextResources.Warning, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, r =>
                            {
                                if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                {
                                    if (state.Item1 == false)
                                    {
                                        uxBusyIndicator.Show(TextResources.LoadingData, 1);
                                    }
                                }
                            });
                    return;
                }

                if (state.Item1 == false)
                {
                    uxBusyIndicator.Show(TextResources.LoadingData, 1);
                }
            }
            else
            {
                // Hiding here closes any busy indicator left open before the call.
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
        }
  
        /// <summary>
        /// One step of the sequential insert chain. The user ID sent as the last argument of
        /// AddUserShiftAsync comes back as e.UserState and identifies which row to update.
        /// </summary>
        private void PrvShiftServiceClient_AddUserShiftCompleted(object sender, AddUserShiftCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                UserItem user = prvViewModel.Users.First(n => n.UserID == (int)e.UserState);
                if (e.Result.IsSucceeded)
                {
                    // A successful row is deselected and marked Done, so neither a later step of
                    // the chain nor Select None has anything left to do for it.
                    user.Message = TextResources.Done;
                    user.Select = false;
                }
                else
                {
                    // Failure text is looked up in the resources by the error type's name. If no
                    // resource exists, the raw enum name is shown. Either way the Message becomes
                    // non-empty, which removes the row from the chain.
                    user.Message = TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()) ?? e.Result.ErrorType.ToString();
                }

                //Insert next shift
                UserItem nextUser = prvViewModel.Users.Where(n=>n.Select && string.IsNullOrEmpty(n.Message)).FirstOrDefault();
                // The chain ends when no selected row has an empty Message. Because every
                // processed row gets a Message, each row is sent at most once per chain. Example:
                // selected rows A, B and C, where B fails, lead to A Done, B with an error that
                // stays selected, C Done, and then the indicator is hidden.
                if (nextUser == null)
                {
                    uxBusyIndicator.Hide();
                }
                else
                {
                    prvShiftServiceClient.AddUserShiftAsync(GlobalData.CurrentUser.Token, prvViewModel.UserShift, nextUser.UserID, nextUser.UserID);
                }
            }
            else
            {
                // A transport error stops the chain. Rows not yet sent keep an empty Message.
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
                uxBusyIndicator.Hide();
            }
        }
        
        private void prvUserServiceClient_GetUserSummariesCompleted(object sender, GetUserSummariesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single summary with UserID -1 is treated as a server-side fetch failure rather
                // than as a real user.
                if (e.Result.Count == 1 && e.Result[0].UserID == -1)
                {
                    SolmevelMessageBox.Show(TextResources.FetchException);
                }
                else
                {
                    prvViewModel.SetUserSummeries(e.Result);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
                     
            // Hidden on every path, because Fetch showed the indicator before the call.
            uxBusyIndicator.Hide();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Only the first selected row is sent here; the completion handler sends the rest. This
        /// first pick ignores Message, so a row left selected after an earlier failure is sent
        /// again. Later steps skip any row that already has a Message.
        /// </summary>
        private void uxExtendButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.Users != null && prvViewModel.Users.Any(n => n.Select))
            {
                uxBusyIndicator.Show(TextResources.Inserting, 1);
                int userID = prvViewModel.Users.First(n => n.Select).UserID;
                prvShiftServiceClient.AddUserShiftAsync(GlobalData.CurrentUser.Token, prvViewModel.UserShift, userID, userID);
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.PleaseSelectAtLeastOneUser);
            }
        }

        /// <summary>
        /// This button closes the dialog with a true result, while CancelButton closes it with
        /// false.
        /// </summary>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void uxSelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedOrganization == null)
            {
                SolmevelMessageBox.Show(TextResources.PleaseSelectOrganization);
            }
            else if (prvViewModel.Users != null)
            {
                // Only enabled rows are selected, so users without a FromDate stay unselected.
                prvViewModel.Users.Where(n => n.IsEnabled).ForEach(n => n.Select = true);
            }        
        }

        private void uxSelectNoneButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedOrganization == null)
            {
                SolmevelMessageBox.Show(TextResources.PleaseSelectOrganization);
            }
            else if (prvViewModel.Users != null)
            {
                // Clears every row, including disabled ones.
                prvViewModel.Users.ForEach(n => n.Select = false);
            }
        }

        private void uxFetchButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedOrganization == null)
            {
                SolmevelMessageBox.Show(TextResources.PleaseSelectOrganization);
            }
            else
            {
                // Null is passed when no office or work group is chosen. The office's OfficeID
                // goes in the argument held as zoneId.
                int? zoneId = prvViewModel.SelectedOffice == null ? default(int?) : prvViewModel.SelectedOffice.OfficeID;
                int? workGroupId = prvViewModel.SelectedWorkGroup == null ? default(int?) : prvViewModel.SelectedWorkGroup.WorkGroupID;
                uxBusyIndicator.Show(TextResources.LoadingData, 1);
                prvUserServiceClient.GetUserSummariesAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedOrganization.OrganizationID, zoneId, workGroupId);
            }
        }

        private void uxSelectReverseButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedOrganization == null)
            {
                SolmevelMessageBox.Show(TextResources.PleaseSelectOrganization);
            }
            else if (prvViewModel.Users != null)
            {
                // Flips only enabled rows. Disabled rows keep their current state.
                prvViewModel.Users.Where(n => n.IsEnabled).ForEach(n => n.Select = !n.Select);
            }        
        }
    }

    /// <summary>
    /// Holds the window's bindable state. Choosing an organization repopulates the office and work
    /// group lists, and Users is rebuilt on every fetch.
    /// </summary>
    public class ExtendShiftViewModel : NotifyPropertyChangedBase
    {
        public ExtendShiftViewModel()
        {
            Organizations = new List<Organization>(GlobalData.AuthorizedOrganizations);
            // With exactly one authorized organization it is selected up front, and the
            // SelectedOrganization notification then fills Offices and WorkGroups without any user
            // action.
            if (Organizations.Count == 1)
            {
                SelectedOrganization = Organizations[0];
            }

        }

        /// <summary>
        /// Replaces the whole Users list, so messages from an earlier insert run are lost. Rows
        /// whose FromDate is null start unselected and disabled, and the select buttons cannot
        /// enable them. First and last names pass through the XmlConverter before display.
        /// </summary>
        public void SetUserSummeries(ObservableCollection<UserSummary> summaries)
        {
            Users = new List<UserItem>(summaries.Select(n => new UserItem()
                {
                    UserID = n.UserID,
                    FirstName = GlobalData.XmlConverter.Convert(n.FirstName),
                    LastName = GlobalData.XmlConverter.Convert(n.LastName),
                    PersonelCode = n.PersonelCode,
                    Select = n.FromDate.HasValue,
                    IsEnabled = n.FromDate.HasValue,
                }));
        }

        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            base.OnNotifyPropertyChanged(propertyName);
            // Only the SelectedOrganization notification is handled here. Resetting SelectedOffice
            // and SelectedWorkGroup raises their own notifications, which this check ignores, so
            // the override does not loop.
            if (propertyName == "SelectedOrganization")
            {
                // Clears selections that belonged to the previous organization before the lists
                // are rebuilt.
                SelectedOffice = null;
                SelectedWorkGroup = null;
                if (SelectedOrganization == null)
                {
                    Offices = null;
                    WorkGroups = null;
                }
                else
                {
                    // Offices are joined through zones, because an office carries only a ZoneID.
                    // Example: if organization 5 owns zones 10 and 11, every authorized office
                    // with ZoneID 10 or 11 is listed.
                    Offices = new List<Office>(from zone in GlobalData.AuthorizedZones
                                               where zone.OrganizationID == SelectedOrganization.OrganizationID
                                               from office in GlobalData.AuthorizedOffices
                                               where office.ZoneID == zone.ZoneID
                                               select office);
                    // Work groups carry their OrganizationID directly, so a plain filter is
                    // enough.
                    WorkGroups = new List<WorkGroupInfo>(GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID));
                }
            }
        }

        public List<Organization> Organizations
        {
            get { return GetValue<List<Organization>>("Organizations"); }
            set { SetValue("Organizations",value); }
        }

        public Organization SelectedOrganization
        {
            get { return GetValue<Organization>("SelectedOrganization"); }
            set { SetValue("SelectedOrganization", value); }
        }

        public List<Office> Offices
        {
            get { return GetValue<List<Office>>("Offices"); }
            set { SetValue("Offices",value); }
        }

        public Office SelectedOffice
        {
            get { return GetValue<Office>("SelectedOffice"); }
            set { SetValue("SelectedOffice", value); }
        }

        public List<WorkGroupInfo> WorkGroups
        {
            get { return GetValue<List<WorkGroupInfo>>("WorkGroups"); }
            set { SetValue("WorkGroups", value); }
        }

        public WorkGroupInfo SelectedWorkGroup
        {
            get { return GetValue<WorkGroupInfo>("SelectedWorkGroup"); }
            set { SetValue("SelectedWorkGroup", value); }
        }

        public List<UserItem> Users
        {
            get { return GetValue<List<UserItem>>("Users"); }
            set { SetValue("Users", value); }
        }

        public bool InProgress
        {
            get { return GetValue<bool>("InProgress"); }
            set { SetValue("InProgress", value); }
        }

        /// <summary>
        /// A plain auto-property with no change notification. It holds the shift passed to the
        /// window and is sent unchanged with every AddUserShiftAsync.
        /// </summary>
        public UserShift UserShift
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One row of the user list. Select and IsEnabled drive which rows the buttons and the insert
    /// chain touch, and Message doubles as the marker for rows already processed.
    /// </summary>
    public class UserItem : NotifyPropertyChangedBase
    {
        public int UserID
        {
            get { return GetValue<int>("UserID"); }
            set { SetValue("UserID", value); }
        }

        public string FirstName
        {
            get { return GetValue<string>("FirstName"); }
            set { SetValue("FirstName", value); }
        }

        public string LastName
        {
            get { return GetValue<string>("LastName"); }
            set { SetValue("LastName", value); }
        }

        public bool Select
        {
            get { return GetValue<bool>("Select"); }
            set { SetValue("Select", value); }
        }

        public string PersonelCode
        {
            get { return GetValue<string>("PersonelCode"); }
            set { SetValue("PersonelCode", value); }
        }

        public bool IsEnabled
        { 
            get { return GetValue<bool>("IsEnabled"); }
            set { SetValue("IsEnabled", value); }
        }

        /// <summary>
        /// An empty Message means the row is still pending for the insert chain. After processing
        /// it holds either Done or the error text.
        /// </summary>
        public string Message
        {
            get { return GetValue<string>("Message"); }
            set { SetValue("Message", value); }
        }
    }
}
