/*
 * Shows one page of the service's devices and opens the windows that add, edit, group, send to,
 * receive from or configure the selected rows. Every service call goes through one
 * ClientSocketClass whose completion events land in the handlers below; the device, removal and
 * employee handlers hide the busy indicator shown before the call and report failures through
 * Succeeded. A reload requests the groups and the current page together, and the groups are kept
 * for the edit window.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Controls;
using Minolin.Presentation.Markup;
using Res = Minolin.DeviceConsole.Resource.Properties.Resources;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// The device management tab: lists the service's devices page by page and opens the device
    /// windows for the selected rows.
    /// </summary>
    public partial class DeviceList : UserControl
    {
        private readonly ClientSocketClass prvClientSocket;
        private readonly DeviceViewModel prvViewModel;
        /// <summary>
        /// Starts empty, so the edit window gets a list even before the group request completes or
        /// when it fails.
        /// </summary>
        private List<Group> prvGroups = new List<Group>();

        public DeviceList()
        {
            InitializeComponent();
            prvViewModel = new DeviceViewModel { Page = 1 };
            prvViewModel.SubItems = new Solmevel.Presentation.ObservableCollection<DeviceDataView>();
            DataContext = prvViewModel;
            // The handlers are subscribed once here; each async call below reports back only
            // through these events.
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvClientSocket.GetDevicesCompleted += prvClientSocket_GetDevicesCompleted;
            prvClientSocket.GetGroupCompleted += prvClientSocket_GetGroupCompleted;
            prvClientSocket.RemoveDeviceCompleted += prvClientSocket_RemoveDeviceCompleted;
            prvClientSocket.RetrieveEmployeeInfosCompleted += prvClientSocket_RetrieveEmployeeInfosCompleted;
            // Runs on every Loaded event, so the page is requested again each time the control is
            // loaded.
            Loaded += (s, e) => LoadDevices();
        }

        /// <summary>
        /// Rebuilt from the rows' IsSelected flags on each access, so every use returns a new list.
        /// </summary>
        private List<Device> SelectedDevices => prvViewModel.SubItems.Where(n => n.IsSelected).Select(n => n.Device).ToList();

        private void LoadDevices()
        {
            // Only the devices completion hides the indicator; the group request may finish before
            // or after it.
            uxBusyIndicator.Show();
            prvClientSocket.GetGroupAsync(App.Token, null, null, null, true, null);
            prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, prvViewModel.Page, null);
        }

        private void prvClientSocket_GetGroupCompleted(object sender, ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            // On any failure the previous groups are kept and no message is shown.
            if (e.Error == null && e.ReturnedValue == Result.Succeed && e.Groups != null)
                prvGroups = e.Groups;
        }

        private void prvClientSocket_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            // Hidden before the check, so the indicator also goes away after an error.
            uxBusyIndicator.Hide();
            if (!Succeeded(e.Error, e.Result))
                return;
            // TotalRecord takes the service's count even when Devices is null and the page stays
            // empty.
            prvViewModel.TotalRecord = e.TotalDevices;
            // Rows are replaced, so any earlier selection is lost.
            prvViewModel.SubItems.Clear();
            foreach (var device in e.Devices ?? new List<Device>())
                prvViewModel.SubItems.Add(new DeviceDataView(device));
        }

        private void prvClientSocket_RemoveDeviceCompleted(object sender, ClientSocketClass.RemoveDeviceCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (Succeeded(e.Error, e.Result))
                LoadDevices();
        }

        private void prvClientSocket_RetrieveEmployeeInfosCompleted(object sender, ClientSocketClass.RetrieveEmployeeInfosCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (Succeeded(e.Error, e.Result))
                new ReceiveEmployeeWindow(e.ConflictedEmployeeInfos ?? new List<EmployeeInfo>()).ShowDialog();
        }

        private bool Succeeded(System.Exception error, Result result)
        {
            // A transport error is logged and shown as the generic connection message; a service
            // result other than Succeed is shown through Helper.GetMessage. True only when both
            // pass.
            if (error != null)
            {
                Program.Logger.AddLog("DeviceList", error);
                ExMessageBoxWpf.ShowMessageBox(this, Res.Err_ConnectinonError, Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return false;
            }
            if (result != Result.Succeed)
            {
                ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(result), Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return false;
            }
            return true;
        }

        private bool HasSelection(bool justOne)
        {
            var count = SelectedDevices.Count;
            // With justOne exactly one row must be selected, otherwise at least one; for example,
            // two selected rows with justOne show Err_SelectJustOneItem.
            if (count == 0 || (justOne && count > 1))
            {
                ExMessageBoxWpf.ShowMessageBox(this, justOne ? Res.Err_SelectJustOneItem : Res.Err_SelectOneItem, Res.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                return false;
            }
            return true;
        }

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            LoadDevices();
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // The list is reloaded only when the dialog returns true.
            if (new DeviceWindow().ShowDialog() == true)
                LoadDevices();
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (HasSelection(true) && new DeviceWindow(SelectedDevices[0], prvGroups).ShowDialog() == true)
                LoadDevices();
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (!HasSelection(false))
                return;
            if (ExMessageBoxWpf.ShowMessageBox(this, Res.Err_ConfirmDeleteSelectedItems, Res.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) != MessageResult.Yes)
                return;
            uxBusyIndicator.Show();
            // One request per device; each completion hides the indicator and reloads on success,
            // so removing three devices can reload up to three times.
            foreach (var device in SelectedDevices)
                prvClientSocket.RemoveDeviceAsync(App.Token, device, null);
        }

        private void uxGroupButton_Click(object sender, RoutedEventArgs e)
        {
            if (HasSelection(false) && new DeviceGroupWindow(SelectedDevices).ShowDialog() == true)
                LoadDevices();
        }

        private void uxPersonnelButton_Click(object sender, RoutedEventArgs e)
        {
            // No reload follows, whatever the personnel window does.
            if (HasSelection(true))
                new DevicePersonnelWindow(SelectedDevices[0], true).ShowDialog();
        }

        private void uxSendButton_Click(object sender, RoutedEventArgs e)
        {
            if (HasSelection(false))
                new SendEmployeeWindow(SelectedDevices).ShowDialog();
        }

        /// <summary>
        /// Stores the selected device's employees in the database (new codes are added, known ones
        /// keep their data) and lists the conflicting ones the service answers.
        /// </summary>
        private void uxReceiveButton_Click(object sender, RoutedEventArgs e)
        {
            if (!HasSelection(true))
                return;
            uxBusyIndicator.Show();
            prvClientSocket.RetrieveEmployeeInfosAsync(App.Token, SelectedDevices[0].ID, false, false, null);
        }

        /// <summary>
        /// The settings window reads and writes each device itself and leaves one message per device
        /// in the list it is given.
        /// </summary>
        private void uxSettingButton_Click(object sender, RoutedEventArgs e)
        {
            if (!HasSelection(false))
                return;
            // Taken once, so the names looked up below come from the same devices passed to the
            // window.
            var devices = SelectedDevices;
            var results = new List<NameIDPair>();
            new DeviceSettingWindow(devices, results).ShowDialog();
            // Each result's ID is matched to a selected device for its name; a result {ID 5,
            // "Done"} for device "Gate" prints "Gate : Done". First throws if an ID is not among
            // the selected devices.
            if (results.Count > 0)
                ExMessageBoxWpf.ShowMessageBox(this, string.Join("\n", results.Select(n => string.Format("{0} : {1}", devices.First(d => d.ID == n.ID).Name, n.Name))), Res.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
        }

        private void uxConnectionStateButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal window hosting ShowStateConnection.
            new Window { Title = "Connection state", Content = new ShowStateConnection(), Width = 600, Height = 400 }.ShowDialog();
        }
    }
}
