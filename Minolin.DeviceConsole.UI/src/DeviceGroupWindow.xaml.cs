/*
 * Lets the operator move a set of devices into one group, or out of any group, through the group
 * service. The constructor wraps each device in a selectable row, binds the view model and
 * subscribes to the socket's completion events. Loading the window requests the group tree, and
 * GetGroupCompleted turns it into tree nodes and preselects the group that all devices share. Save
 * sends one SetDeviceGroupAsync per selected row. Each completion either records the new group ID
 * on its device or sets prvHasError, which the busy indicator's hiding callback reports before
 * closing with a true result.
 */
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using swc = System.Windows.Controls;
namespace Minolin.DeviceConsole.UI {
    /// <summary>
    /// Interaction logic for DeviceGroupWindow.xaml
    /// </summary>
    public partial class DeviceGroupWindow : Window {
        public DeviceGroupWindow(List<Device> devices) {
            InitializeComponent();
            prvViewModel = new DeviceGroupsViewModel();
            prvViewModel.Devices = new ObservableCollection<DeviceGroupingDataView>(devices.Select(n => new DeviceGroupingDataView(n)));
            DataContext = prvViewModel;
            // The completion handlers are subscribed once here, so every request made by this
            // window reports back through the same two handlers.
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvClientSocket.GetGroupCompleted += prvClientSocket_GetGroupCompleted;
            prvClientSocket.SetDeviceGroupCompleted += prvClientSocket_SetDeviceGroupCompleted;
        }
        #region Private Field
        private ClientSocketClass prvClientSocket;
        private DeviceGroupsViewModel prvViewModel;
        private bool prvHasError = false;
        #endregion
        #region Event Handler
        private void DeviceGroupWindow_Loaded(object sender, RoutedEventArgs e) {
            // The indicator stays visible until GetGroupCompleted hides it, whether the request
            // succeeds or fails.
            prvClientSocket.GetGroupAsync(App.Token, null, null, null, true);
            uxBusyIndicator.Show();
        }
        private void prvClientSocket_SetDeviceGroupCompleted(object sender, ClientSocketClass.SetDeviceGroupCompletedEventArgs e) {
            if (e.Error == null) {
                if (e.Result == Result.Succeeded) {
                    // UserState is the row passed as the last argument of SetDeviceGroupAsync, so
                    // each reply updates only the device it was sent for.
                    DeviceGroupingDataView deviceGroupingDataView = (DeviceGroupingDataView)e.UserState;
                    // A null selection means the request cleared the group, so the local device
                    // gets a null GroupID to match.
                    if (prvViewModel.SeletedGroup != null) {
                        deviceGroupingDataView.Device.GroupID = prvViewModel.SeletedGroup.ObjectID.Value;
                    } else {
                        deviceGroupingDataView.Device.GroupID = null;
                    }
                } else {
                    // Failures only set the flag and are not shown here, so several failing
                    // replies produce one message when the indicator hides.
                    prvHasError = true;
                }
            } else {
                prvHasError = true;
            }
            uxBusyIndicator.Hide();
        }
        private void prvClientSocket_GetGroupCompleted(object sender, ClientSocketClass.GetGroupCompletedEventArgs e) {
            // The indicator is hidden before any message box, so the error is not shown beneath a
            // busy overlay.
            uxBusyIndicator.Hide();
            if (e.Error == null) {
                if (e.ReturnedValue == Result.Succeeded) {
                    // Builds tree nodes from the returned groups, following their "SubGroups"
                    // property for children. The scan then copies each Group's ID, name and access
                    // flag onto its node, so access can be checked from the tree.
                    ObservableCollection<ItemTreeEntity> groupTemp = ItemTreeEntity.ConvertToItemTree(null, e.Groups, "SubGroups");
                    ItemTreeEntity.ScanningItemTree(groupTemp, (a, b) => {
                        var group = (Group)a;
                        b.ObjectID = group.ID;
                        b.NameNode = group.Name;
                        if (group.HasAccess)
                            b.IsAbleChange = true;
                        else
                            b.IsAbleChange = false;
                    });
                    prvViewModel.Groups = groupTemp;
                    // A group is preselected only when every device has the same GroupID. For
                    // example, IDs 5, 5, 5 give gid 5, and the flattened tree's node with ObjectID
                    // 5 is selected. IDs 5 and null leave the current selection unchanged.
                    var gid = prvViewModel.Devices[0].Device.GroupID;
                    if (!prvViewModel.Devices.Any(n => n.Device.GroupID != gid)) {
                        if (gid.HasValue) {
                            prvViewModel.SeletedGroup = ItemTreeEntity.GetTreeToList(prvViewModel.Groups).FirstOrDefault(n => n.ObjectID == gid);
                        } else {
                            prvViewModel.SeletedGroup = null;
                        }
                    }
                }
                else {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue), Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    try {
                        // Setting DialogResult throws in WPF when the window was not opened with
                        // ShowDialog, and the empty catch absorbs that.
                        this.DialogResult = false;
                    } catch {
                    }
                }
            }
            else {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                try {
                    this.DialogResult = false;
                } catch {
                }
            }
        }
        private void uxSaveButton_Click(object sender, RoutedEventArgs e) {

            // Only rows still ticked are sent. Every row starts ticked when it is created.
            List<DeviceGroupingDataView> devices = prvViewModel.Devices.Where(d => d.IsSelected).ToList();
            if (devices.Count() > 0) {
                // The callback shows the error message when any reply set prvHasError. It then
                // closes the dialog with a true result even after failures.
                uxBusyIndicator.OnHiding((a) => {
                    if (prvHasError) {
                        ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_DeviceGroupNotSet, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    }
                    this.DialogResult = true;
                });
                // This is null when no group is selected or when the selected node does not wrap a
                // Group. That case falls through to the clear-group branch below.
                var group = prvViewModel.SeletedGroup?.ObjectTree as Group;
                if (group != null) {
                    // Uses the access flag of the Group object itself, not the node's IsAbleChange
                    // copy.
                    if (group.HasAccess) {
                        foreach (var device in devices) {
                            prvClientSocket.SetDeviceGroupAsync(App.Token, device.Device, prvViewModel.SeletedGroup?.ObjectID, device);
                            uxBusyIndicator.Show();
                        }
                    } else {
                        ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_AccessDenied, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    }
                } else if (App.CurrentOperator.HasNullAccess) {
                    foreach (var device in devices) {
                        prvClientSocket.SetDeviceGroupAsync(App.Token, device.Device, null, device);
                        uxBusyIndicator.Show();
                    }
                } else {
                    ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_AccessDenied, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                }
            } else {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
        }
        private void uxCancelButton_Click(object sender, RoutedEventArgs e) {
            try {
                this.DialogResult = false;
            } catch {
            }
        }
        #endregion
    }
}
