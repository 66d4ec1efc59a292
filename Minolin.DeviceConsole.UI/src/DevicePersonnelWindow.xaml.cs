/*
 * Shows the people stored on one device, grouped by how each matches the database, and lets the
 * user delete selected people from the device or open a window that clears it. The window is built
 * with a device and a detail flag; its Loaded handler sends an asynchronous employee request, and
 * the completion handler turns each returned record into a row in an observable list that a
 * grouped collection view wraps. Deleting several people is a chain of single requests, where each
 * completion removes one row and starts the next. The busy indicator is shown before each request
 * and hidden when a chain or load ends or fails.
 */
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Controls;
using Minolin.Presentation.Markup;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for DevicePersonnelWindow.xaml
    /// </summary>
    public partial class DevicePersonnelWindow : Window
    {
        /// <summary>
        /// View model set as the DataContext; it holds both the row list and the grouped view over
        /// that same list.
        /// </summary>
        private DevciePersonnelVeiwModel prvViewModel;
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Raw records from the last successful load, kept so the clear window can be given them.
        /// </summary>
        private List<DeviceEmployeeStatus> prvDeviceEmployeeStatus;
        private Device prvSelectedDevice;
        /// <summary>
        /// When true, the request asks for more detail and the window is widened.
        /// </summary>
        private bool prvMoreDetail;
        /// <summary>
        /// Name and ID pairs built from the IdentificationTypes resource, used to turn a record's
        /// identification type number into display text.
        /// </summary>
        private List<NameIDPair> prvIdentificationTypes;

        public DevicePersonnelWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvViewModel = new DevciePersonnelVeiwModel();
            // The collection view wraps this list, so rows added to or removed from it show up in
            // the grouped view without rebuilding the view.
            prvViewModel.PersonnelStatusList = new ObservableCollection<PersonnelStatusDataView>();
            prvViewModel.PersonnelStatus = new ListCollectionView(prvViewModel.PersonnelStatusList);
            // Groups rows by the text in GroupingData, which the load handler sets from each
            // record's existence state.
            prvViewModel.PersonnelStatus.GroupDescriptions.Add(new PropertyGroupDescription("GroupingData"));
            // Handlers are attached here, before any request can be sent from Loaded or the
            // buttons.
            prvClientSocket.GetDeviceCurrentEmployeeCompleted += prvClientSocket_GetDeviceCurrentEmployeeCompleted;
            prvClientSocket.DeleteEmployeeFromDeviceCompleted += PrvClientSocket_DeleteEmployeeFromDeviceCompleted;
            prvIdentificationTypes = ResourceUtility.CreateNameIDPair(typeof(global::Minolin.DeviceConsole.Resource.Properties.Resources), "IdentificationTypes");
            this.Loaded += DevicePersonnelWindow_Loaded;
        }
        /// <summary>
        /// Handles one step of the delete chain; the user state is the list of rows still to
        /// delete, with the row just sent at its head. For A, B, C selected: A's completion removes
        /// A, leaves [B, C] and sends B; after C the list is empty and the indicator is hidden. An
        /// error or unsuccessful result stops the chain, so the rows not yet sent stay on screen.
        /// </summary>
        private void PrvClientSocket_DeleteEmployeeFromDeviceCompleted(object sender, ClientSocketClass.DeleteEmployeeFromDeviceCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Successful)
                {
                    var state = e.UserState as List<PersonnelStatusDataView>;
                    if (state != null)
                    {
                        // Removes the deleted row from the displayed list before it is dropped
                        // from the pending list, while First still refers to it.
                        prvViewModel.PersonnelStatusList.Remove(state.First());
                        state.Remove(state.First());
                        if (state.Count > 0)
                        {
                            // The same list travels as the user state, so the next completion sees
                            // what is left.
                            prvClientSocket.DeleteEmployeeFromDeviceAsync(App.Token, null, state.First().PersonnelCode, prvSelectedDevice.ID, state);
                        }
                        else
                        {
                            uxBusyIndicator.Hide();
                        }
                    }
                }
                else
                {
                    uxBusyIndicator.Hide();
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), global::Minolin.DeviceConsole.Resource.Properties.Resources.Error);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                ExMessageBoxWpf.ShowMessageBox(this, global::Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, global::Minolin.DeviceConsole.Resource.Properties.Resources.Error);
            }
        }
        /// <summary>
        /// Starts loading when the window is shown, not in the constructor, because the device and
        /// flag are set by the other constructor only after this() has run.
        /// </summary>
        private void DevicePersonnelWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = prvViewModel;
            if (prvSelectedDevice != null)
            {
                prvClientSocket.GetDeviceCurrentEmployeeAsync(App.Token, prvSelectedDevice.ID, prvMoreDetail, null);
            }
            // Hidden again by the load completion handler.
            uxBusyIndicator.Show();
            prvViewModel.MoreDetails = prvMoreDetail;
            if (prvMoreDetail)
                this.Width = 900;
            this.DataContext = prvViewModel;
        }
        /// <summary>
        /// Device and detail flag used by Loaded and the buttons; the parameterless constructor has
        /// already built the socket and view model.
        /// </summary>
        public DevicePersonnelWindow(Device device, bool moreDetail)
            : this()
        {
            prvSelectedDevice = device;
            prvMoreDetail = moreDetail;
        }
        /// <summary>
        /// Builds one display row per returned record and appends it, so callers must clear the
        /// list first to avoid duplicate rows.
        /// </summary>
        void prvClientSocket_GetDeviceCurrentEmployeeCompleted(object sender, ClientSocketClass.GetDeviceCurrentEmployeeCompletedEventArgs e)
        {
            // Hidden first, so the indicator goes away on success, failure and connection error
            // alike.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Successful)
                {
                    prvDeviceEmployeeStatus = e.Employees;
                    foreach (DeviceEmployeeStatus deviceemployee in prvDeviceEmployeeStatus)
                    {
                        PersonnelStatusDataView data = new PersonnelStatusDataView();
                        data.FullName = deviceemployee.FullName;
                        data.PersonnelCode = deviceemployee.EmployeeCode;
                        // A record without an employee ID gets 0.
                        data.ID = deviceemployee.EmployeeID.HasValue ? deviceemployee.EmployeeID.Value : 0;
                        // Picks the group heading from the existence state; any state not listed
                        // leaves GroupingData unset.
                        switch (deviceemployee.State)
                        {
                            case ExistenceState.ExistDbNotExistDevice:
                                data.GroupingData = global::Minolin.DeviceConsole.Resource.Properties.Resources.DontMatchWithDatabase;
                                break;
                            case ExistenceState.ExistDevNotExistDb:
                                data.GroupingData = global::Minolin.DeviceConsole.Resource.Properties.Resources.DontMatchWithDevice;
                                break;
                            case ExistenceState.NewInDev:
                                data.GroupingData = global::Minolin.DeviceConsole.Resource.Properties.Resources.NewPersonnel;
                                break;
                            case ExistenceState.Successful:
                                data.GroupingData = global::Minolin.DeviceConsole.Resource.Properties.Resources.SuccessfulMatch;
                                break;
                            case ExistenceState.PersonalWithoutAnyIdentification:
                                data.GroupingData = global::Minolin.DeviceConsole.Resource.Properties.Resources.PersonalWithoutAnyIdentification;
                                break;
                            default:
                                break;
                        }
                        data.Password = deviceemployee.HavePassword;
                        data.Card = deviceemployee.CountCord;
                        data.Iris = deviceemployee.CountIris;
                        data.Finger = deviceemployee.CountFinger;
                        data.Face = deviceemployee.CountFace;
                        // First needs a pair whose ID equals the numeric identification type, and
                        // throws if none exists.
                        data.IdentificationType = prvIdentificationTypes.First(n => n.ID == (int)deviceemployee.IdentificationType).Name;
                        // IsAdmin is display text: the Admin resource for administrators, an empty
                        // string otherwise.
                        data.IsAdmin = deviceemployee.IsAdmin ? global::Minolin.DeviceConsole.Resource.Properties.Resources.Admin : "";
                        prvViewModel.PersonnelStatusList.Add(data);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), global::Minolin.DeviceConsole.Resource.Properties.Resources.Error);
                    // Setting DialogResult closes a window opened with ShowDialog; for a window
                    // shown otherwise WPF throws, and the empty catch leaves that window open.
                    try
                    {
                        DialogResult = false;
                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, global::Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, global::Minolin.DeviceConsole.Resource.Properties.Resources.Error);
                try
                {
                    DialogResult = false;
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Closes a modal window with a false result; the empty catch covers a window not opened as
        /// a dialog.
        /// </summary>
        private void uxExitButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DialogResult = false;
            }
            catch
            {

            }
        }
        /// <summary>
        /// The clear window deletes the people it is given from the device itself; the list is
        /// read again from the device when it closes.
        /// </summary>
        private void uxClearButton_Click(object sender, RoutedEventArgs e)
        {
            new ClearDeviceEmployeeWindow(prvDeviceEmployeeStatus, prvSelectedDevice.ID).ShowDialog();
            // ShowDialog blocks until the clear window closes; the list is emptied here because
            // the load handler only appends.
            prvViewModel.PersonnelStatusList.Clear();
            uxBusyIndicator.Show();
            prvClientSocket.GetDeviceCurrentEmployeeAsync(App.Token, prvSelectedDevice.ID, prvMoreDetail, null);
        }
        /// <summary>
        /// Deletes every checked row after the user confirms; with nothing checked it only shows a
        /// warning.
        /// </summary>
        private void DeleteEmployee_Click(object sender, RoutedEventArgs e)
        {
            // Copied with ToList so the chain works on a fixed list while rows are removed from
            // the observable one.
            var list = prvViewModel.PersonnelStatusList.Where(n => n.Selected).ToList();
            if (list.Count > 0)
            {
                if (ExMessageBoxWpf.ShowMessageBox(this, global::Minolin.DeviceConsole.Resource.Properties.Resources.Err_AreYouSureDeleteEmployeesInDevice, global::Minolin.DeviceConsole.Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    // Sends only the first person; the completion handler sends the rest one at a
                    // time.
                    prvClientSocket.DeleteEmployeeFromDeviceAsync(App.Token, null, list.First().PersonnelCode, prvSelectedDevice.ID, list);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, global::Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, global::Minolin.DeviceConsole.Resource.Properties.Resources.Warning, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }
    }

    /// <summary>
    /// Each property stores its value in the base class under a key equal to its name, so getter
    /// and setter strings must stay alike.
    /// </summary>
    public class DevciePersonnelVeiwModel : Solmevel.DataEntity
    {
        /// <summary>
        /// Grouped view over PersonnelStatusList, set once by the window's constructor.
        /// </summary>
        public ListCollectionView PersonnelStatus
        {
            get { return GetValue<ListCollectionView>("PersonnelStatus"); }
            set { SetValue("PersonnelStatus", value); }
        }
        public ObservableCollection<PersonnelStatusDataView> PersonnelStatusList
        {
            get { return GetValue<ObservableCollection<PersonnelStatusDataView>>("PersonnelStatusList"); }
            set { SetValue("PersonnelStatusList", value); }
        }
        /// <summary>
        /// Copied from the window's detail flag on Loaded.
        /// </summary>
        public bool MoreDetails
        {
            get { return GetValue<bool>("MoreDetails"); }
            set { SetValue("MoreDetails", value); }
        }
    }
    /// <summary>
    /// One row of the personnel list, filled from a device record by the load handler; Selected is
    /// the only field the window reads back.
    /// </summary>
    public class PersonnelStatusDataView : Solmevel.DataEntity
    {
        /// <summary>
        /// Group heading text taken from the record's existence state.
        /// </summary>
        public string GroupingData
        {
            get { return GetValue<string>("GroupingData"); }
            set { SetValue("GroupingData", value); }
        }
        public int ID
        {
            get { return GetValue<int>("ID"); }
            set { SetValue("ID", value); }
        }
        public long PersonnelCode
        {
            get { return GetValue<long>("PersonnelCode"); }
            set { SetValue("PersonnelCode", value); }
        }
        public string FullName
        {
            get { return GetValue<string>("FullName"); }
            set { SetValue("FullName", value); }
        }
        public string IdentificationType
        {
            get { return GetValue<string>("IdentificationType"); }
            set { SetValue("IdentificationType", value); }
        }
        public string IsAdmin
        {
            get { return GetValue<string>("IsAdmin"); }
            set { SetValue("IsAdmin", value); }
        }
        /// <summary>
        /// Card, Finger, Face and Iris hold counts copied from the record; Password only says
        /// whether one exists.
        /// </summary>
        public int Card
        {
            get { return GetValue<int>("Card"); }
            set { SetValue("Card", value); }
        }
        public int Finger
        {
            get { return GetValue<int>("Finger"); }
            set { SetValue("Finger", value); }
        }
        public int Face
        {
            get { return GetValue<int>("Face"); }
            set { SetValue("Face", value); }
        }
        public int Iris
        {
            get { return GetValue<int>("Iris"); }
            set { SetValue("Iris", value); }
        }
        public bool Password
        {
            get { return GetValue<bool>("Password"); }
            set { SetValue("Password", value); }
        }
        /// <summary>
        /// Checked rows are the ones DeleteEmployee_Click sends for deletion.
        /// </summary>
        public bool Selected
        {
            get { return GetValue<bool>("Selected"); }
            set { SetValue("Selected", value); }
        }
    }
}
