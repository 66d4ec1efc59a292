/*
 * Main WPF window that manages a Windows service and the devices it talks to. A five-second
 * dispatcher timer polls the service's installed state through ServiceController, sets the
 * start/stop buttons and menu items to match, and, when the service is running or not installed,
 * asks the WCF client for device connection states and copies them onto the shared device list.
 * Start and stop requests relaunch this same executable with a switch, and its exit code is turned
 * into a message when that process exits. Device rows come from GlobalData.Settings.Devices and
 * are persisted with SaveData after add, edit or delete. Log export, log clearing and device
 * settings all go through the same IpcZkWcfClient instance.
 */
using Solmevel;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceModel;
using Minolin.ZK.DeviceManager.Server.Common.Ipc;
using Minolin.ZK.DeviceManager.Server.Properties;
using Minolin.ZK.DeviceManager.Server.UI.Model;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using System.Xml;

namespace Minolin.ZK.DeviceManager.Server.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Name compared against every installed service on each timer tick to find the one this
        /// window controls.
        /// </summary>
        private const string ServiceName = "MinolinPushSDKService";
        private DispatcherTimer prvTimer;
        /// <summary>
        /// Single WCF client shared by the polling, export and clear operations and passed into the
        /// export and device-settings windows.
        /// </summary>
        private IpcZkWcfClient prvService;
        private SqlConnection prvConnection;
        /// <summary>
        /// One Process object reused for every start and stop request; its StartInfo is replaced
        /// before each launch.
        /// </summary>
        private Process prvServiceManager;

        public MainWindow()
        {
            prvServiceManager = new Process();
            // Exited is only raised when EnableRaisingEvents is true, so without this the
            // exit-code messages would never appear.
            prvServiceManager.EnableRaisingEvents = true;
            prvServiceManager.Exited += prvServiceManager_Exited;

            // The timer is created here but does not tick until Window_Loaded starts it;
            // DispatcherTimer ticks run on this window's dispatcher thread, so the handler can
            // touch controls directly.
            prvTimer = new DispatcherTimer(new TimeSpan(0, 0, 5), System.Windows.Threading.DispatcherPriority.Normal, TimerCallback, Dispatcher);

            // All size and buffer limits are raised to int.MaxValue and the reader quotas to their
            // maximum so large log replies are not rejected by the default WCF limits; the send
            // timeout is ten minutes.
            var bindingOptions = new BindingOptionsClass()
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                SendTimeout = new TimeSpan(0, 10, 0),
                ReaderQuotas = XmlDictionaryReaderQuotas.Max
            };

            prvService = new IpcZkWcfClient(Settings.Default.EndPointName, bindingOptions);
            // Named controls are only assigned inside InitializeComponent, so uxClearButton must
            // not be used before this call.
            InitializeComponent();

            // The clear-traffic button is shown only when the CriticalItems setting is true;
            // otherwise it is collapsed and takes no layout space.
            uxClearButton.Visibility = Settings.Default.CriticalItems ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Maps the helper process's integer exit code onto the ExitCode enum and shows the
        /// matching resource message; any code with no case here shows nothing.
        /// </summary>
        private void prvServiceManager_Exited(object sender, EventArgs e)
        {
            var p = (Process)sender;
            var exitCode = (ExitCode)p.ExitCode;

            switch (exitCode)
            {
                case ExitCode.ServiceNotFound:
                    MessageBox.Show("");
                    break;

                case ExitCode.UnknownError:

                    MessageBox.Show(Properties.Resources.ServiceNotFound);
                    break;

                case ExitCode.InvalidOperation:
                    MessageBox.Show(Properties.Resources.NotPossibleExecuteCommand);
                    break;

                case ExitCode.AlreadyStopped:
                    MessageBox.Show(Properties.Resources.ServiceHasStopped);
                    break;

                case ExitCode.AlreadyStarted:
                    MessageBox.Show(Properties.Resources.ServiceIsRunning);
                    break;
            }
        }

        /// <summary>
        /// Fetches one device's logs over WCF and reports the outcome on the device row. A thrown
        /// exception, including one from DeviceID.Value when the ID is null, is caught, logged, and
        /// leaves the row hidden with progress 0. A Success reply sets progress to 20 and leaves
        /// the row's progress indicator visible; NotConnected and every other result hide it and
        /// reset progress to 0 with a status text.
        /// </summary>
        private async Task ExportDeviceLogs(DeviceData device)
        {
            TrafficResult result;
            try
            {
                // The second and third arguments are passed as null.
                result = await prvService.ClientChannel.GetDeviceLogs(device.DeviceID.Value, null, null);
            }
            catch (Exception ex)
            {
                device.InProgress = Visibility.Collapsed;
                device.Operation = Properties.Resources.ErrorReceivingTraffic;
                device.Progress = 0;
                Program.Logger.AddLog("Export To Database.", ex);
                return;
            }

            if (result.Result == OperationResult.Success)
            {
                device.Progress = 20;
                device.Operation = Properties.Resources.SendingToDatabase;
            }
            else
            {
                if (result.Result == OperationResult.NotConnected)
                {
                    device.Operation = Properties.Resources.CommunicationWithDeviceNotYetEstablished;
                }
                else
                {
                    device.Operation = Properties.Resources.ProblemsWithDevice;
                }

                device.InProgress = Visibility.Collapsed;
                device.Progress = 0;
            }
        }

        /// <summary>
        /// Copies connection states from a service reply onto each configured device by matching
        /// DeviceID. A device missing from the reply becomes Unknown; if the reply lists an ID
        /// twice, FirstOrDefault takes the first entry. A non-Success reply marks every device
        /// Unknown.
        /// </summary>
        private void UpdateDeviceStates(DeviceStateResult deviceState)
        {
            if (deviceState.Result == OperationResult.Success)
            {
                foreach (var deviceData in GlobalData.Settings.Devices)
                {
                    var temp = deviceState.DeviceInfos.FirstOrDefault(n => n.DeviceID == deviceData.DeviceID);
                    if (temp == null)
                    {
                        deviceData.ConnectionState = ConnectionState.Unknown;
                    }
                    else
                    {
                        deviceData.ConnectionState = temp.ConnectionState;
                    }
                }
            }
            else
            {
                foreach (var deviceData in GlobalData.Settings.Devices)
                {

                    deviceData.ConnectionState = ConnectionState.Unknown;

                }
            }
        }
        /// <summary>
        /// Runs every five seconds while the window is open. Because this is async void and returns
        /// at each await, a later tick can start before an earlier GetDeviceStates call has
        /// finished.
        /// </summary>
        private async void TimerCallback(object sender, EventArgs e)
        {
            var svs = ServiceController.GetServices();
            var s = svs.FirstOrDefault(n => n.ServiceName == ServiceName);
            // Not installed: all service controls are disabled, but device states are still
            // requested from the endpoint, and a failure is only logged.
            if (s == null)
            {
                uxServiceStatusTextBox.Text = Properties.Resources.NotExist;
                uxStartServiceButton.IsEnabled = false;
                uxStopServiceButton.IsEnabled = false;
                uxServiceMenuItem.IsEnabled = false;

                try
                {
                    var statuses = await prvService.ClientChannel.GetDeviceStates();
                    UpdateDeviceStates(statuses);
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Get devaice states error.", ex);
                }
                return;
            }
            // The service menu is re-enabled here because the start and stop click handlers
            // disable it until a later tick shows the new state.
            uxServiceMenuItem.IsEnabled = true;
            switch (s.Status)
            {
                // Only the Running state queries device states; this path returns early so the
                // reset loop at the end does not overwrite the fresh values.
                case ServiceControllerStatus.Running:
                    uxServiceStatusTextBox.Text = Properties.Resources.Running;
                    uxStartServiceButton.IsEnabled = false;
                    uxStopServiceButton.IsEnabled = true;
                    uxStartServiceMenuItem.IsEnabled = false;
                    uxStopServiceMenuItem.IsEnabled = true;

                    try
                    {
                        var statuses = await prvService.ClientChannel.GetDeviceStates();
                        UpdateDeviceStates(statuses);
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Get devaice states error.", ex);
                    }

                    return;
                // While a start or stop is pending, both buttons and both menu items stay disabled
                // so no second request can be issued mid-transition.
                case ServiceControllerStatus.StartPending:
                    uxServiceStatusTextBox.Text = Properties.Resources.WaitForRun;
                    uxStartServiceButton.IsEnabled = false;
                    uxStopServiceButton.IsEnabled = false;
                    uxStartServiceMenuItem.IsEnabled = false;
                    uxStopServiceMenuItem.IsEnabled = false;

                    break;
                case ServiceControllerStatus.StopPending:
                    uxServiceStatusTextBox.Text = Properties.Resources.WaitForStop;
                    uxStartServiceButton.IsEnabled = false;
                    uxStopServiceButton.IsEnabled = false;

                    uxStartServiceMenuItem.IsEnabled = false;
                    uxStopServiceMenuItem.IsEnabled = false;

                    break;
                case ServiceControllerStatus.Stopped:
                    uxServiceStatusTextBox.Text = Properties.Resources.Stoped;
                    uxStartServiceButton.IsEnabled = true;
                    uxStopServiceButton.IsEnabled = false;
                    uxStartServiceMenuItem.IsEnabled = true;
                    uxStopServiceMenuItem.IsEnabled = false;

                    break;
                // Covers the remaining ServiceControllerStatus values, such as Paused,
                // ContinuePending and PausePending, by clearing the status text and disabling
                // every control.
                default:
                    uxServiceStatusTextBox.Text = "";
                    uxStartServiceButton.IsEnabled = false;
                    uxStopServiceButton.IsEnabled = false;

                    uxStartServiceMenuItem.IsEnabled = false;
                    uxStopServiceMenuItem.IsEnabled = false;

                    break;
            }

            // Reached for every installed but not-Running state; with the service not running, no
            // device state can be known, so all rows are reset to Unknown.
            foreach (var item in GlobalData.Settings.Devices)
            {
                item.ConnectionState = ConnectionState.Unknown;
            }
        }

        private void uxExitButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Polling starts only once the window has loaded and its controls exist.
            prvTimer.Start();

            uxDeviceListDataGrid.ItemsSource = GlobalData.Settings.Devices;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Stopping the timer on closing keeps ticks from touching controls or the WCF client
            // after the window goes away.
            prvTimer.Stop();
        }

        private void uxNewDeviceButton_Click(object sender, RoutedEventArgs e)
        {
            // Passing null opens the device dialog for a new device; the settings are saved only
            // when the dialog returns true, and cancel or close leaves them unsaved.
            var deviceWindow = new DeviceWindow(null) { Owner = this };
            deviceWindow.ShowDialog();
            if (deviceWindow.DialogResult.HasValue && deviceWindow.DialogResult.Value)
            {
                GlobalData.Settings.SaveData();
            }
        }

        /// <summary>
        /// Disables the stop button and the service menu, then launches this executable again with
        /// the /Stop switch. Completion is reported through prvServiceManager_Exited, and the timer
        /// re-enables the controls from the service's real status.
        /// </summary>
        private void uxStopServiceButton_Click(object sender, RoutedEventArgs e)
        {
            uxStopServiceButton.IsEnabled = false;
            uxServiceMenuItem.IsEnabled = false;
            // AppDomain.CurrentDomain.FriendlyName is used as the file name to launch, so the
            // helper is this same program run with a command-line argument.
            prvServiceManager.StartInfo = new ProcessStartInfo(AppDomain.CurrentDomain.FriendlyName, "/Stop");
            try
            {
                prvServiceManager.Start();
            }
            catch (Exception ex)
            {
                // If the launch throws, the error is logged and a generic message shown; the
                // disabled controls are restored by the next timer tick.
                Program.Logger.AddLog("Service Manager.", ex);
                MessageBox.Show(Properties.Resources.InternalError);
            }
        }

        /// <summary>
        /// Mirror of the stop handler, launching the helper with the /Start switch instead.
        /// </summary>
        private void uxStartServiceButton_Click(object sender, RoutedEventArgs e)
        {
            uxStartServiceButton.IsEnabled = false;
            uxServiceMenuItem.IsEnabled = false;
            prvServiceManager.StartInfo = new ProcessStartInfo(AppDomain.CurrentDomain.FriendlyName, "/Start");
            try
            {
                prvServiceManager.Start();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Service Manager.", ex);
                MessageBox.Show(Properties.Resources.InternalError);
            }
        }

        private void uxEditDeviceButton_Click(object sender, RoutedEventArgs e)
        {
            // Editing needs exactly one selected row; zero and several selections each get their
            // own right-to-left message box.
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show(Properties.Resources.PleaseSelectOneDevice, Properties.Resources.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
            else if (uxDeviceListDataGrid.SelectedItems.Count > 1)
            {
                MessageBox.Show(Properties.Resources.PleaseSelectOnlyOneDevice, Properties.Resources.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
            else
            {
                var deviceWindow = new DeviceWindow((DeviceData)uxDeviceListDataGrid.SelectedItem) { Owner = this };
                deviceWindow.ShowDialog();
                if (deviceWindow.DialogResult.HasValue && deviceWindow.DialogResult.Value)
                {
                    // After a confirmed edit the settings are saved and the grid is given the
                    // device collection again so it shows the edited values.
                    GlobalData.Settings.SaveData();
                    uxDeviceListDataGrid.ItemsSource = GlobalData.Settings.Devices;
                }
            }
        }

        private void uxDeleteDeviceButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show(Properties.Resources.PleaseSelectOneDevice, Properties.Resources.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
            else
            {
                // The default button is No, so pressing Enter on the prompt does not delete.
                if (MessageBox.Show(Properties.Resources.AreYouSureYouWantToDeleteThisDevice, Properties.Resources.Question, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.RtlReading) == MessageBoxResult.Yes)
                {
                    // The selection is copied to a list first, so removing items from the bound
                    // collection does not change the selection while it is being enumerated; every
                    // selected device is removed and the settings saved once.
                    foreach (var item in uxDeviceListDataGrid.SelectedItems.Cast<DeviceData>().ToList())
                    {
                        GlobalData.Settings.Devices.Remove(item);
                    }
                    GlobalData.Settings.SaveData();
                }
            }
        }

        private void uxSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            var settingsWindow = new SettingsWindow() { Owner = this };
            settingsWindow.ShowDialog();
        }

        /// <summary>
        /// Asks for confirmation, then fetches logs for each selected device one at a time,
        /// awaiting each before the next. StartProgress and EndProgress bracket the loop so the
        /// toolbar, menu and exit button stay disabled while it runs.
        /// </summary>
        private async void uxExportToDatabaseMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show(Properties.Resources.PleaseSelectAtLeastOneDevice, Properties.Resources.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
            else
            {
                if (MessageBox.Show(Properties.Resources.AreYouSureTransferTraffic, Properties.Resources.Message, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.RtlReading) == MessageBoxResult.Yes)
                {
                    prvConnection = new SqlConnection(GlobalData.Settings.ConnectionString);

                    // The selection is copied before the first await so later selection changes in
                    // the grid do not affect the loop.
                    var list = uxDeviceListDataGrid.SelectedItems.Cast<DeviceData>().ToList();
                    StartProgress();
                    foreach (var device in list)
                    {
                        device.InProgress = Visibility.Visible;
                        device.Operation = Properties.Resources.ReceivingTraffic;
                        await ExportDeviceLogs(device);
                    }
                    EndProgress();
                }
            }
        }
        private void ExportToDatabase(List<DeviceData> list, AttendanceLog[] logs)
        {
        }

        /// <summary>
        /// Disables the toolbar, menu and exit button and enables the cancel button; EndProgress
        /// reverses exactly these four settings.
        /// </summary>
        private void StartProgress()
        {
            uxToolbar.IsEnabled = false;
            uxMenu.IsEnabled = false;
            uxExitButton.IsEnabled = false;
            uxCancelButton.IsEnabled = true;
        }

        private void EndProgress()
        {
            uxToolbar.IsEnabled = true;
            uxMenu.IsEnabled = true;
            uxExitButton.IsEnabled = true;
            uxCancelButton.IsEnabled = false;
        }

        private void uxExportToFileMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The export window gets the same WCF client instance as this window.
            var w = new ExportLogsWindow(prvService) { Owner = this };
            w.ShowDialog();
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            uxCancelButton.IsEnabled = false;
        }

        /// <summary>
        /// Clears stored traffic on each selected device after a confirmation prompt and a
        /// successful password check in an authenticate-mode PasswordWindow. A dialog result of
        /// false or null stops here without contacting any device.
        /// </summary>
        private async void uxClearButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show(Properties.Resources.PleaseSelectAtLeastOneDevice, Properties.Resources.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
            else
            {
                if (MessageBox.Show(Properties.Resources.AreYouSureYouWantDeleteTrafficFromDevice, Properties.Resources.Question, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.RtlReading) == MessageBoxResult.Yes)
                {
                    var pass = new PasswordWindow(PasswordWindowType.Authenticate);
                    pass.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    pass.Owner = this;
                    var res = pass.ShowDialog();
                    if (res.HasValue && res.Value)
                    {
                        // Menu and toolbar are disabled for the length of the loop and re-enabled
                        // after the last device.
                        uxMenu.IsEnabled = false;
                        uxToolbar.IsEnabled = false;
                        var list = uxDeviceListDataGrid.SelectedItems.Cast<DeviceData>().ToList();
                        foreach (var item in list)
                        {
                            item.Operation = Properties.Resources.DeletingTraffic;

                            // Devices are cleared one at a time; each row shows "deleted" on a
                            // Success reply and a device-problem text on any other result.
                            var result = await prvService.ClientChannel.ClearLogs(item.DeviceID.Value);
                            if (result.Result == OperationResult.Success)
                            {
                                item.Operation = Properties.Resources.TrafficWasDeleted;
                            }
                            else
                            {
                                item.Operation = Properties.Resources.ProblemsWithDevice;
                            }

                        }

                        uxMenu.IsEnabled = true;
                        uxToolbar.IsEnabled = true;
                    }
                }
            }
        }

        private void uxDeviceSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show(Properties.Resources.PleaseSelectAtLeastOneDevice, Properties.Resources.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
            else
            {
                // The device settings window receives the IDs of all selected devices, so one
                // settings change can target several devices at once.
                var w = new DeviceSettingsWindow(prvService, uxDeviceListDataGrid.SelectedItems.Cast<DeviceData>().Select(n => n.DeviceID.Value).ToList());
                w.Owner = this;
                w.ShowDialog();
            }
        }

        private void uxChengePassword_Click(object sender, RoutedEventArgs e)
        {
            // The same password window type is opened in change-password mode; its dialog result
            // is not checked here.
            var pass = new PasswordWindow(PasswordWindowType.ChangePassword);
            pass.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            pass.Owner = this;
            pass.ShowDialog();
        }
    }
}
