/*
 * Dialog that adds or edits a callback registration on the service through ClientSocketClass; a
 * registration is an address, a description, an HttpApi flag and a set of device IDs. The
 * device-list constructor chooses the mode: a null CallbackInfo means add, and a non-null one
 * means edit and pre-fills the form. Saving validates the form, starts the asynchronous Add or
 * Edit call and shows the busy indicator. The matching completed handler hides the indicator and
 * closes the dialog on success, and the caller then reads the outcome through GetApplication.
 */
using System.Collections.Generic;
using System.Linq;
using Solmevel.Presentation;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Controls;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for ApplictionConnectionWindow.xaml
    /// </summary>
    public partial class ApplictionConnectionWindow
    {
        private readonly ClientSocketClass prvClientSocket;
        private readonly ApplictionConnectionViewModel prvViewModel;
        /// <summary>
        /// Null while adding until AddCallbackCompleted stores the service's result. In edit mode
        /// it is the caller's own instance, which is edited in place.
        /// </summary>
        private CallbackInfo prvCallBackInfo;
        public ApplictionConnectionWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvViewModel = new ApplictionConnectionViewModel {IsAllChecked = false};
            DataContext = prvViewModel;
            prvClientSocket.AddCallbackCompleted += prvClientSocket_AddCallbackCompleted;
            prvClientSocket.EditCallbackCompleted += prvClientSocket_EditCallbackCompleted;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the socket, the view model and the event
        /// handlers exist before the lists are filled.
        /// </summary>
        public ApplictionConnectionWindow(CallbackInfo callbackinfo,List<Device> devices):this()
        {
            prvCallBackInfo = callbackinfo;
            if (devices != null)
            {
                var deviceIns = new ObservableCollection<AppConnectDeviceListBox>();
                devices.ForEach(n => deviceIns.Add(new AppConnectDeviceListBox
                                                                {DeviceId = n.ID, DeviceName = n.Name}));
                prvViewModel.SubItems = deviceIns;
                
            }
            if (prvCallBackInfo != null)
            {
                prvViewModel.Description = prvCallBackInfo.Description;
                prvViewModel.Address = prvCallBackInfo.Address;
                prvViewModel.HttpApi = prvCallBackInfo.HttpApi;
                // Pre-selects each listed device whose ID appears in DeviceIDs and skips IDs with
                // no matching device. DeviceIDs {3, 7} against devices 3 and 5 selects only device
                // 3.
                if (prvCallBackInfo.DeviceIDs != null && prvViewModel.SubItems != null)
                {
                    var tmpItems = new List<AppConnectDeviceListBox>();
                    foreach (int id in prvCallBackInfo.DeviceIDs)
                    {
                        AppConnectDeviceListBox tmp;
                        tmp = prvViewModel.SubItems.Where(d => d.DeviceId == id).Select(d => d).FirstOrDefault();
                        if (tmp != null) tmpItems.Add(tmp);
                    }
                    foreach (AppConnectDeviceListBox t in tmpItems)
                        t.IsSelected = true;
                }
            }
        }
        /// <summary>
        /// On success, Description, Address, DeviceIDs and HttpApi from UserState are copied onto
        /// the caller's entry. The dialog closes only when both objects are non-null.
        /// </summary>
        private void prvClientSocket_EditCallbackCompleted(object sender, ClientSocketClass.EditCallbackCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // UserState is the new CallbackInfo that uxSaveButton_Click passed as the last
                    // argument of EditCallbackAsync.
                    var callback=e.UserState as CallbackInfo;
                    if (callback != null && prvCallBackInfo!=null)
                    {
                        prvCallBackInfo.Description = callback.Description;
                        prvCallBackInfo.Address = callback.Address;
                        prvCallBackInfo.DeviceIDs = callback.DeviceIDs;
                        prvCallBackInfo.HttpApi = callback.HttpApi;
                        try
                        {
                            // Setting DialogResult throws InvalidOperationException when the
                            // window was not opened with ShowDialog; the catch ignores that case
                            // and leaves the window open.
                            DialogResult = true;
                        }
                        catch { }
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // A non-null Error is reported as a connection failure, while a non-success Result
                // shows its mapped message. In both cases the window stays open so the user can
                // save again.
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        private void prvClientSocket_AddCallbackCompleted(object sender, ClientSocketClass.AddCallbackCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // Keeps the record returned by the service, so GetApplication hands back that
                    // object rather than the one built in uxSaveButton_Click.
                    prvCallBackInfo=e.CallbackInfo;
                    try
                    {
                        DialogResult = true;
                    }
                    catch { }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void uxSaveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            List<int> selectedDevicesId=null;
            if (prvViewModel.SubItems != null)
            {
                // Only ticked devices are sent. With none ticked, or with no device list at all,
                // the save stops before any service call.
                selectedDevicesId = prvViewModel.SubItems.Where(n => n.IsSelected == true).Select(n => n.DeviceId).ToList();
            }
            if (selectedDevicesId == null || !(selectedDevicesId.Count > 0))
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (string.IsNullOrEmpty(prvViewModel.Address))
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_EnterAddress, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (prvCallBackInfo == null)
            {
                // A new callback always starts with Status true. An edit keeps the existing
                // Status, because the form has no field for it.
                var tmpCallback = new CallbackInfo
                                      {
                                          Description = prvViewModel.Description,
                                          Address = prvViewModel.Address,
                                          DeviceIDs = selectedDevicesId,
                                          Status = true,
                                          HttpApi = prvViewModel.HttpApi
                                      };
                prvClientSocket.AddCallbackAsync(App.Token,tmpCallback);    
            }
            else
            {
                var tmpCallback = new CallbackInfo
                {
                    Description = prvViewModel.Description,
                    Address = prvViewModel.Address,
                    DeviceIDs = selectedDevicesId,
                    Status = prvCallBackInfo.Status,
                    HttpApi=prvViewModel.HttpApi
                };
                // Passes the original record, the replacement, and the replacement again as user
                // state for EditCallbackCompleted.
                prvClientSocket.EditCallbackAsync(App.Token, prvCallBackInfo,tmpCallback,tmpCallback);
            }
            // Shown after the call starts; each completed handler hides it first, whatever the
            // outcome.
            uxBusyIndicator.Show();
        }

        /// <summary>
        /// Returns null after a cancelled add and the service's record after a successful add. In
        /// edit mode it returns the caller's instance, which is updated only if the edit succeeded.
        /// </summary>
        public CallbackInfo GetApplication()
        {
            return prvCallBackInfo;
        }

        private void uxCancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
