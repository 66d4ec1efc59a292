/*
 * Runs the main window of a desktop client that lists the devices in
 * ApplicationSettings.Instance.Devices and calls a WCF channel through an IpcZkWcfClient. A
 * one-second DispatcherTimer starts once the window loads. On each tick it reads the installed
 * state of a named Windows service, enables or disables the start and stop controls to match, and,
 * while that service runs, copies each device's connection state from the channel. Starting or
 * stopping the service relaunches this same executable elevated with a /Start or /Stop argument,
 * then reports its exit code when it ends. Other handlers edit and save the device list, move logs
 * from connected devices into SQL Server, clear or reconnect devices concurrently, and convert
 * attendance files between tab-separated, quoted comma-separated and byte-pair encoded layouts.
 * Exports to the database share the prvIsStopping flag: StartProgress resets it, the cancel button
 * sets it, and the export loops poll it.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceProcess;
using Microsoft.Win32;
using Minolin.ZK.DeviceManager.Client.Common;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;
using Minolin.ZK.DeviceManager.Client.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Localization = Solmevel.Localization;

namespace Minolin.ZK.DeviceManager.Client.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Constants

        /// <summary>
        /// Matched exactly against every entry from ServiceController.GetServices() on each timer
        /// tick. When no installed service has this name, the window shows the service as missing
        /// and disables the start and stop controls and the service menu.
        /// </summary>
        private const string ServiceName = "Minolin.ZK.DeviceManager.Client.Service";

        #endregion

        #region Fields

        /// <summary>
        /// Polling timer for service status and device states. TimerCallback stops it on entry and
        /// restarts it at the end, so a slow status query is never overlapped by the next tick.
        /// </summary>
        private DispatcherTimer prvTimer;
        /// <summary>
        /// A single client shared by the status poll, the export to the database, log clearing and
        /// reconnecting. The ExportLogs and DeviceSettings windows also receive it through their
        /// constructors.
        /// </summary>
        private IpcZkWcfClient prvWcfClient;
        /// <summary>
        /// Cancellation flag for the export to the database. StartProgress clears it and
        /// uxCancelButton_Click sets it. The per-device loop checks it before each device, and the
        /// background loop in ExportToDatabase checks it after each record.
        /// </summary>
        private bool prvIsStopping;
        /// <summary>
        /// One Process object is reused for every start or stop request. Its StartInfo is replaced
        /// before each launch, and prvServiceManager_Exited reads the exit code of whichever run
        /// just ended.
        /// </summary>
        private Process prvServiceManager;
        /// <summary>
        /// Shared by all conversion handlers. Each handler sets Title (and, on the save dialog,
        /// Filter and DefaultExt) before showing it, so the values left by the previous handler
        /// never leak into the next one.
        /// </summary>
        private OpenFileDialog prvOpenFileDialog;
        private SaveFileDialog prvSaveFileDialog;
        /// <summary>
        /// Formatter that the Jalali conversion passes to ShamsiDate.ToString when it writes the
        /// date part of each output line.
        /// </summary>
        private IFormatProvider prvShamsiDateFormatter;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new Main Window
        /// </summary>
        public MainWindow()
        {
            prvShamsiDateFormatter = new Localization.ShamsiDateFormatter();
            var bm = new BitManager();
            prvServiceManager = new Process();
            // Without EnableRaisingEvents the Exited event never fires, so exit codes from the
            // elevated helper would go unreported.
            prvServiceManager.EnableRaisingEvents = true;
            prvServiceManager.Exited += prvServiceManager_Exited;
            // The timer is bound to this window's Dispatcher, so TimerCallback runs on the UI
            // thread and can set controls directly. It is created stopped and only starts in
            // Window_Loaded.
            prvTimer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Normal, TimerCallback, Dispatcher);
            // Raises the message size limits to Int32.MaxValue, uses the maximum reader quotas and
            // allows sends of up to ten minutes. Large replies from the channel are then not
            // rejected by the default binding limits.
            var options = new BindingOptionsClass()
            {
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferPoolSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue,
                SendTimeout = TimeSpan.FromMinutes(10),
                ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max
            };
            // The endpoint name comes from application settings, so the channel target can change
            // without rebuilding.
            prvWcfClient = new IpcZkWcfClient(Settings.Default.EndPointName, options);
            InitializeComponent();
            // The clear-logs button appears only when the CriticalItems setting is true. Otherwise
            // it is collapsed and takes no layout space.
            uxClearButton.Visibility = Settings.Default.CriticalItems ? Visibility.Visible : Visibility.Collapsed;
            uxVersionTextBlock.Text = Assembly.GetEntryAssembly().GetName().Version.ToString();
            prvOpenFileDialog = new OpenFileDialog();
            // The open dialog offers .txt and .dat files first, with an all-files fallback, and
            // allows a single selection.
            prvOpenFileDialog.Filter = "Supported Files|*.txt;*.dat|All Files|*.*";
            prvOpenFileDialog.RestoreDirectory = true;
            prvOpenFileDialog.ValidateNames = true;
            prvOpenFileDialog.Multiselect = false;
            prvSaveFileDialog = new SaveFileDialog();
            // The save dialog asks before overwriting. Its Filter and DefaultExt are set by each
            // conversion handler just before it is shown.
            prvSaveFileDialog.OverwritePrompt = true;
            prvSaveFileDialog.RestoreDirectory = true;
            prvSaveFileDialog.Title = "ذخیره ترددها";
            prvSaveFileDialog.ValidateNames = true;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs when the elevated helper started by the start or stop handler exits. Its exit code
        /// is cast to ExitCode, and each of the five listed codes shows its own message. Any code
        /// not listed shows nothing, and the next timer tick reflects the real service state in the
        /// controls.
        /// </summary>
        private void prvServiceManager_Exited(object sender, EventArgs e)
        {
            var service = (Process)sender;
            var ret = (ExitCode)service.ExitCode;
            switch (ret)
            {
                case ExitCode.ServiceNotFound:
                    MessageBox.Show("سرویس پیدا نشد.");
                    break;

                case ExitCode.UnknownError:
                    MessageBox.Show("خطا در اجرای دستور.");
                    break;

                case ExitCode.InvalidOperation:
                    MessageBox.Show("امکان اجرای فرمان وجود ندارد.");
                    break;

                case ExitCode.AlreadyStopped:
                    MessageBox.Show("سرویس متوقف است.");
                    break;

                case ExitCode.AlreadyStarted:
                    MessageBox.Show("سرویس در حال اجراست.");
                    break;
            }
        }

        #endregion

        #region Timer Callback

        /// <summary>
        /// Asks the channel for device states and, on Success, copies each state onto the device in
        /// ApplicationSettings.Instance.Devices with the same DeviceID. A device missing from the
        /// reply becomes Unknown: with devices 1, 2 and 3 and a reply listing only 1 and 3, device
        /// 2 is set to Unknown. A non-success result returns false without touching any device.
        /// Exceptions from the channel propagate to TimerCallback.
        /// </summary>
        private async Task<bool> GetDeviceStates()
        {
            var data = await prvWcfClient.ClientChannel.GetDeviceStates();
            if (data.Result == OperationResult.Success)
            {
                foreach (var item in ApplicationSettings.Instance.Devices)
                {
                    var info = data.DeviceInfoes.FirstOrDefault(n => n.DeviceID == item.DeviceID);
                    if (info == null)
                    {
                        item.ConnectionState = ConnectionState.Unknown;
                    }
                    else
                    {
                        item.ConnectionState = info.ConnectionState;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Refreshes the service status controls once per tick and, while the service runs, the
        /// device connection states. Every path that does not end in a successful state query
        /// resets all devices to Unknown.
        /// </summary>
        private async void TimerCallback(object sender, EventArgs e)
        {
            // Stopping first keeps ticks from piling up while GetDeviceStates is awaited. Start at
            // the end resumes the one-second cycle.
            prvTimer.Stop();
            // Stays null unless the service is running and the query completes. The check after
            // the switch relies on that.
            bool? result = null;
            // The lookup is redone on every tick, so installing or removing the service shows up
            // within about a second.
            var svs = System.ServiceProcess.ServiceController.GetServices();
            var s = svs.FirstOrDefault(n => n.ServiceName == ServiceName);
            if (s == null)
            {
                uxServiceStatusTextBox.Text = "وجود ندارد";
                uxStartServiceButton.IsEnabled = false;
                uxStopServiceButton.IsEnabled = false;
                uxServiceMenuItem.IsEnabled = false;
            }
            else
            {
                // The service menu is re-enabled here, which also undoes the disabling done by the
                // start and stop buttons once the service is found again.
                uxServiceMenuItem.IsEnabled = true;
                switch (s.Status)
                {
                    case System.ServiceProcess.ServiceControllerStatus.Running:
                        uxServiceStatusTextBox.Text = "در حال اجرا";
                        uxStartServiceButton.IsEnabled = false;
                        uxStopServiceButton.IsEnabled = true;
                        uxStartServiceMenuItem.IsEnabled = false;
                        uxStopServiceMenuItem.IsEnabled = true;
                        // Device states are queried only in the Running state. In every other
                        // state, result stays null.
                        try
                        {
                            // A thrown call is logged and leaves result null, so all devices fall
                            // back to Unknown below.
                            result = await GetDeviceStates();
                        }
                        catch (Exception ee)
                        {
                            Program.Logger.AddLog("Get devaice states error.", ee);
                        }
                        break;

                    case System.ServiceProcess.ServiceControllerStatus.StartPending:
                        uxServiceStatusTextBox.Text = "منتظر اجرا";
                        uxStartServiceButton.IsEnabled = false;
                        uxStopServiceButton.IsEnabled = false;
                        uxStartServiceMenuItem.IsEnabled = false;
                        uxStopServiceMenuItem.IsEnabled = false;
                        break;

                    case System.ServiceProcess.ServiceControllerStatus.StopPending:
                        uxServiceStatusTextBox.Text = "منتظر توقف";
                        uxStartServiceButton.IsEnabled = false;
                        uxStopServiceButton.IsEnabled = false;
                        uxStartServiceMenuItem.IsEnabled = false;
                        uxStopServiceMenuItem.IsEnabled = false;
                        break;

                    case System.ServiceProcess.ServiceControllerStatus.Stopped:
                        uxServiceStatusTextBox.Text = "متوقف";
                        uxStartServiceButton.IsEnabled = true;
                        uxStopServiceButton.IsEnabled = false;
                        uxStartServiceMenuItem.IsEnabled = true;
                        uxStopServiceMenuItem.IsEnabled = false;
                        break;

                    // Any other status, such as paused or a pending pause or continue, blanks the
                    // status text and disables both the start and stop controls.
                    default:
                        uxServiceStatusTextBox.Text = "";
                        uxStartServiceButton.IsEnabled = false;
                        uxStopServiceButton.IsEnabled = false;
                        uxStartServiceMenuItem.IsEnabled = false;
                        uxStopServiceMenuItem.IsEnabled = false;
                        break;
                }
            }
            // Covers a missing service, any non-running state, a failed result and a thrown call.
            // Each of these marks every device Unknown, so the grid keeps no stale connection
            // state.
            if (result != true)
            {
                foreach (var item in ApplicationSettings.Instance.Devices)
                {
                    item.ConnectionState = ConnectionState.Unknown;
                }
            }
            // Restarted here in every case, so polling resumes after the await no matter which
            // branch ran.
            prvTimer.Start();
        }

        #endregion

        #region Button Click

        private void uxExitButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Polling begins only after the window has loaded, so the first tick finds all named
            // controls created.
            prvTimer.Start();
            // The grid shows the shared Devices objects themselves, the same instances that the
            // timer, export and clear handlers update.
            uxDeviceListDataGrid.ItemsSource = ApplicationSettings.Instance.Devices;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Stops polling before the window closes and then clears the Operation text on every
            // device.
            prvTimer.Stop();
            foreach (var item in ApplicationSettings.Instance.Devices)
            {
                item.Operation = "";
            }
        }

        /// <summary>
        /// Opens DeviceWindow with null and saves the settings only when the dialog returns true.
        /// Cancelling or closing the dialog leaves the saved data untouched.
        /// </summary>
        private void uxNewDeviceButton_Click(object sender, RoutedEventArgs e)
        {
            var wnd = new DeviceWindow(null);
            wnd.Owner = this;
            wnd.ShowDialog();
            if (wnd.DialogResult.HasValue && wnd.DialogResult.Value)
            {
                ApplicationSettings.Instance.SaveData();
            }
        }

        /// <summary>
        /// Disables the stop button and the service menu immediately to block repeated clicks. The
        /// next timer tick restores them from the actual service status.
        /// </summary>
        private void uxStopServiceButton_Click(object sender, RoutedEventArgs e)
        {
            uxStopServiceButton.IsEnabled = false;
            uxServiceMenuItem.IsEnabled = false;
            // Relaunches this same executable, using the app domain's friendly name, with the
            // /Stop argument. The runas verb requests elevation, and the result comes back through
            // prvServiceManager_Exited.
            prvServiceManager.StartInfo = new ProcessStartInfo(AppDomain.CurrentDomain.FriendlyName, "/Stop");
            prvServiceManager.StartInfo.Verb = "runas";
            // If the launch fails, for example because elevation is declined, Start throws. The
            // error is logged and a generic message is shown.
            try
            {
                prvServiceManager.Start();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Service Manager.", ex);
                MessageBox.Show("خطای داخلی.");
            }
        }

        /// <summary>
        /// Works like the stop handler but passes /Start, and it disables the start button instead
        /// of the stop button.
        /// </summary>
        private void uxStartServiceButton_Click(object sender, RoutedEventArgs e)
        {
            uxStartServiceButton.IsEnabled = false;
            uxServiceMenuItem.IsEnabled = false;
            prvServiceManager.StartInfo = new ProcessStartInfo(AppDomain.CurrentDomain.FriendlyName, "/Start");
            prvServiceManager.StartInfo.Verb = "runas";
            try
            {
                prvServiceManager.Start();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Service Manager.", ex);
                MessageBox.Show("خطای داخلی.");
            }
        }

        /// <summary>
        /// Requires exactly one selected row. Zero or several selected rows each show a message and
        /// return before any window opens.
        /// </summary>
        private void uxEditDeviceButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show("لطفا یک دستگاه را انتخاب نمایید.", "پیام", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                return;
            }
            if (uxDeviceListDataGrid.SelectedItems.Count > 1)
            {
                MessageBox.Show("لطفا فقط یک دستگاه را انتخاب نمایید.", "پیام", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                return;
            }
            // The selected DeviceData is handed to DeviceWindow. Settings are saved only when the
            // dialog returns true.
            var wnd = new DeviceWindow((DeviceData)uxDeviceListDataGrid.SelectedItem);
            wnd.Owner = this;
            wnd.ShowDialog();
            if (wnd.DialogResult.HasValue && wnd.DialogResult.Value)
            {
                ApplicationSettings.Instance.SaveData();
            }
        }

        /// <summary>
        /// Deletes every selected device after a confirmation whose default answer is No.
        /// </summary>
        private void uxDeleteDeviceButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show("لطفا یک دستگاه را انتخاب نمایید.", "پیام", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                return;
            }
            if (MessageBox.Show("آیا از حذف این دستگاه(ها) اطمینان دارید؟",
                "سوال", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.RtlReading)
                == MessageBoxResult.Yes)
            {
                // The selection is copied with ToList before anything is removed. Removing items
                // from the grid's source changes SelectedItems, which would otherwise be modified
                // while it is being enumerated.
                foreach (DeviceData item in uxDeviceListDataGrid.SelectedItems.Cast<DeviceData>().ToList())
                {
                    ApplicationSettings.Instance.Devices.Remove(item);
                }
                // Saved once after all removals rather than once per device.
                ApplicationSettings.Instance.SaveData();
            }
        }

        /// <summary>
        /// Opens the settings window modally. Nothing is saved here.
        /// </summary>
        private void uxSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            var wnd = new SettingsWindow();
            wnd.Owner = this;
            wnd.ShowDialog();
        }

        /// <summary>
        /// Exports selected devices one at a time. For each one it fetches logs through the channel
        /// and hands the count to ExportToDatabase, which inserts the records into SQL Server.
        /// Progress and outcome are shown in each device's Operation and InProgress fields.
        /// </summary>
        private async void uxExportToDatabaseMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show("لطفا حداقل یک دستگاه را انتخاب نمایید.", "پیام", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                return;
            }
            if (MessageBox.Show("آیا از انتقال ترددها اطمینان دارید؟",
                "سوال", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.RtlReading)
                != MessageBoxResult.Yes)
            {
                return;
            }
            // Relies on the connection states last set by the timer. If no selected device is
            // Connected, nothing starts. Otherwise the disconnected ones are skipped inside the
            // loop.
            if (!uxDeviceListDataGrid.SelectedItems.Cast<DeviceData>().Any(n => n.ConnectionState == ConnectionState.Connected))
            {
                MessageBox.Show("هیچ یک از دستگاهها متصل نیستند.", "پیام");
                return;
            }
            // One connection object serves the whole run. ExportToDatabase opens it at the start
            // of each device and closes it when that device finishes.
            var connection = new System.Data.SqlClient.SqlConnection(ApplicationSettings.Instance.ConnectionString);
            // Locks the toolbar, menu and exit button, enables Cancel and resets prvIsStopping
            // before the first device.
            StartProgress();
            foreach (DeviceData item in uxDeviceListDataGrid.SelectedItems.Cast<DeviceData>())
            {
                //Check if operation is cancelled.
                if (prvIsStopping)
                {
                    // Cancellation takes effect between devices, so the remaining selected devices
                    // are not touched.
                    break;
                }
                //Check if device is connected.
                if (item.ConnectionState != ConnectionState.Connected)
                {
                    continue;
                }
                // Shows the busy indicator and status text before the awaited channel call.
                item.InProgress = Visibility.Visible;
                item.Operation = "درحال دریافت ترددها...";
                GetDeviceLogsResultData data = null;
                try
                {
                    // Both trailing arguments are null. The returned Count is passed on to scale
                    // progress in ExportToDatabase.
                    data = await prvWcfClient.ClientChannel.GetDeviceLogs(item.DeviceID, null, null);
                    if (data.Result != OperationResult.Success)
                    {
                        Program.Logger.AddLog(string.Format("Get Device Log result for device '{0}' is '{1}'",
                            item.IPAddress, data.Result));
                        // NotConnected gets its own status text. Every other non-success result
                        // gets a generic connection error.
                        if (data.Result == OperationResult.NotConnected)
                        {
                            item.Operation = "ارتباط با دستگاه هنوز برقرار نشده است.";
                        }
                        else
                        {
                            item.Operation = "اشکال در ارتباط با دستگاه.";
                        }
                    }
                    else
                    {
                        // After the await the flag is checked again, so a device whose read loop
                        // was stopped part way shows stopped-by-user instead of success.
                        await ExportToDatabase(item, data.Count, connection);
                        if (prvIsStopping)
                        {
                            item.Operation = "توقف توسط کاربر";
                        }
                        else
                        {
                            item.Operation = "ارسال موفق";
                        }
                    }
                }
                catch (Exception ee)
                {
                    item.Operation = "خطا در دریافت تردد.";
                    Program.Logger.AddLog(string.Format("Export To Database Error from device '{0}'.", item.IPAddress), ee);
                }
                // Hides the indicator and resets Progress to 0 whatever the outcome, so the next
                // run starts clean.
                item.InProgress = Visibility.Collapsed;
                item.Progress = 0;
                data = null;
            }
            // Re-enables the UI only after all selected devices have been handled or the loop has
            // been cancelled.
            EndProgress();
        }

        /// <summary>
        /// Runs on the thread pool and returns the task, so the UI thread stays free while records
        /// are inserted. It reads AttendanceLog records one by one from Utility.TempFile through
        /// Utility.Read and inserts each record that Utility.Exists does not find, tagged with the
        /// device's Name. The file is opened with FileShare.None. The connection is closed in
        /// finally even when reading or SQL throws.
        /// </summary>
        private Task ExportToDatabase(DeviceData device, int count, SqlConnection connection)
        {
            return Task.Run(() =>
            {
                connection.Open();
                try
                {
                    var i = 0;
                    using (var fs = new FileStream(Utility.TempFile, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        AttendanceLog data;
                        var reader = new StreamReader(fs);
                        var str = string.Empty;
                        while (Utility.Read(reader, out data, out str))
                        {
                            i++;
                            // Records that already exist are skipped, so exporting the same device
                            // twice does not duplicate rows.
                            if (!Utility.Exists(data, connection))
                            {
                                Utility.Insert(data, device.Name, connection);
                            }
                            // The device is updated through Dispatcher.BeginInvoke because this
                            // code runs off the UI thread. Reading is mapped onto the range 20 to
                            // 100, and i * 80 / count is integer division before it becomes a
                            // double. For example, count 200 and i 50 give 20, so Progress is 40;
                            // when i equals count, Progress is 100.
                            Dispatcher.BeginInvoke(new Action<DeviceData, double>((d, pr) => d.Progress = 20 + pr), device, i * 80 / count);
                            // Checked after every record. Rows already inserted stay in the
                            // database when the export stops.
                            if (prvIsStopping)
                            {
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            });
        }

        /// <summary>
        /// Must run before a cancellable export. It clears prvIsStopping so that an earlier cancel
        /// does not abort the new run, and it disables everything except Cancel.
        /// </summary>
        private void StartProgress()
        {
            prvIsStopping = false;
            uxToolbar.IsEnabled = false;
            uxMenu.IsEnabled = false;
            uxExitButton.IsEnabled = false;
            uxCancelButton.IsEnabled = true;
        }

        /// <summary>
        /// Undoes StartProgress but leaves prvIsStopping as it is. The next StartProgress resets
        /// the flag.
        /// </summary>
        private void EndProgress()
        {
            uxToolbar.IsEnabled = true;
            uxMenu.IsEnabled = true;
            uxExitButton.IsEnabled = true;
            uxCancelButton.IsEnabled = false;
        }

        /// <summary>
        /// The export window receives the shared WCF client instead of creating its own.
        /// </summary>
        private void uxExportToFileMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var wnd = new ExportLogs(prvWcfClient);
            wnd.Owner = this;
            wnd.ShowDialog();
        }

        /// <summary>
        /// Only requests a stop. The running loops finish their current record or device before
        /// they see the flag.
        /// </summary>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            prvIsStopping = true;
            uxCancelButton.IsEnabled = false;
        }

        /// <summary>
        /// Clears logs on every selected device. It needs a confirmation whose default is No, and
        /// then a successful PasswordWindow authentication, before any call is made.
        /// </summary>
        private async void uxClearButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show("لطفا حداقل یک دستگاه را انتخاب نمایید.", "پیام", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                return;
            }
            var res = MessageBox.Show("آیا از حذف اطلاعات ترددها از این دستگاه(ها) اطمینان دارید؟",
                "سوال", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.RtlReading);
            if (res == MessageBoxResult.Yes)
            {
                var wnd = new PasswordWindow(PasswordWindowType.Authenticate);
                wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wnd.Owner = this;
                if (wnd.ShowDialog() == true)
                {
                    uxMenu.IsEnabled = false;
                    uxToolbar.IsEnabled = false;
                    // All selected devices are cleared concurrently, and WhenAll waits for every
                    // one before the menu and toolbar are re-enabled. Each lambda catches its own
                    // exceptions, so one failing device does not stop or fault the others.
                    await Task.WhenAll(
                        uxDeviceListDataGrid.SelectedItems.Cast<DeviceData>().Select(async item =>
                        {
                            item.Operation = "در حال حذف ترددها...";
                            OperationResultData data = null;
                            try
                            {
                                data = await prvWcfClient.ClientChannel.ClearLogs(item.DeviceID);
                                // The result of each call is logged at verbose level with the
                                // device address.
                                Program.Logger.AddLog(string.Format("Clear Log On '{0}' returned:'{1}'", item.IPAddress, data.Result), LoggingLevel.Verbose);
                            }
                            catch (Exception ee)
                            {
                                Program.Logger.AddLog(string.Format("Clear Log Error On '{0}'", item.IPAddress), ee);
                            }
                            // data stays null when the call throws, and a null-conditional Result
                            // compares as not equal to Success. Thrown calls and non-success
                            // results therefore both show the error text.
                            if (data?.Result != OperationResult.Success)
                            {
                                item.Operation = "خطای ارتباط با دستگاه";
                            }
                            else
                            {
                                item.Operation = "حذف ترددها با موفقیت انجام شد";
                            }
                        }));
                    uxMenu.IsEnabled = true;
                    uxToolbar.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Needs at least one selected device. A copied list of the selection goes to
        /// DeviceSettings with the shared client, so later changes to the grid selection do not
        /// affect the open window.
        /// </summary>
        private void uxDeviceSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show("لطفا حداقل یک دستگاه را انتخاب نمایید.", "پیام", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                return;
            }
            var wnd = new DeviceSettings(prvWcfClient, uxDeviceListDataGrid.SelectedItems.Cast<DeviceData>().ToList());
            wnd.Owner = this;
            wnd.ShowDialog();
        }

        private void uxChangePassword_Click(object sender, RoutedEventArgs e)
        {
            // Opens the password window in change mode, centred on this window.
            var wnd = new PasswordWindow(PasswordWindowType.ChangePassword);
            wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            wnd.Owner = this;
            wnd.ShowDialog();
        }

        /// <summary>
        /// Asks the channel to check and reconnect each selected device concurrently. Failures are
        /// only logged, and any new connection state shows up through the next timer tick.
        /// </summary>
        private async void uxCheckAndConnect_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceListDataGrid.SelectedItems.Count == 0)
            {
                MessageBox.Show("لطفا حداقل یک دستگاه را انتخاب نمایید.", "پیام", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                return;
            }
            // The button stays disabled until every reconnect call has finished or failed.
            uxCheckAndConnect.IsEnabled = false;
            await Task.WhenAll(
                uxDeviceListDataGrid.SelectedItems.Cast<DeviceData>().Select(async item =>
                {
                    try
                    {
                        await prvWcfClient.ClientChannel.CheckAndReconnect(item.DeviceID);
                    }
                    catch (Exception ee)
                    {
                        Program.Logger.AddLog(string.Format("Check And Reconnect Error On '{0}'", item.IPAddress), ee);
                    }
                }));
            uxCheckAndConnect.IsEnabled = true;
        }

        #endregion

        #region Import\Export

        #region Import\Export From\To Standard Format

        /// <summary>
        /// Converts tab-separated lines (user id, date as yyyy-MM-dd HH:mm:ss, device, in/out
        /// field) into quoted comma-separated lines. Each output line holds a four-character user
        /// id, HHmm time, yyMMdd Shamsi date, a two-digit hex in/out code and the device.
        /// </summary>
        private void uxToOldFormatMenuItem_Click(object sender, RoutedEventArgs e)
        {
            prvOpenFileDialog.Title = "انتخاب فایل با فرمت ZK";
            prvSaveFileDialog.DefaultExt = ".txt";
            prvSaveFileDialog.Filter = "Text Files|*.txt";
            var count = 0;
            try
            {
                // The save dialog opens only after a file is chosen in the open dialog, and
                // conversion needs both dialogs confirmed.
                if (prvOpenFileDialog.ShowDialog() == true && prvSaveFileDialog.ShowDialog() == true)
                {
                    try
                    {
                        using (var openStream = prvOpenFileDialog.OpenFile())
                        {
                            using (var saveStream = prvSaveFileDialog.OpenFile())
                            {
                                StreamReader read = new StreamReader(openStream);
                                StreamWriter write = new StreamWriter(saveStream);
                                while (!read.EndOfStream)
                                {
                                    var line = read.ReadLine();
                                    string[] values;
                                    string userID;
                                    DateTime date;
                                    Localization.ShamsiDate shamsiDate;
                                    // A line that fails to split or parse is skipped silently and
                                    // is not counted.
                                    try
                                    {
                                        values = line.Split('\t');
                                        date = DateTime.ParseExact(values[1], "yyyy-MM-dd HH:mm:ss", Utility.EnCulture);
                                        shamsiDate = Localization.ShamsiDate.FromGregorian(date);
                                        userID = values[0].Trim();
                                        // Fixes the user id at four characters: "12" becomes
                                        // "0012", and "123456" keeps its last four characters,
                                        // "3456".
                                        if (userID.Length < 4)
                                        {
                                            userID = userID.PadLeft(4, '0');
                                        }
                                        else if (userID.Length > 4)
                                        {
                                            userID = userID.Substring(userID.Length - 4);
                                        }
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                    write.Write('"');
                                    write.Write(userID);
                                    write.Write("\",\"");
                                    // The time is written as HHmm with no separator, e.g. 08:05:30
                                    // becomes "0805".
                                    write.Write(date.ToString("HHmm", Utility.EnCulture));
                                    write.Write("\",\"");
                                    // The year is written with four digits and only the last two
                                    // are kept: 1402 becomes "02", followed by two-digit month and
                                    // day.
                                    write.Write(shamsiDate.Year.ToString("D4").Substring(2));
                                    write.Write(shamsiDate.Month.ToString("D2"));
                                    write.Write(shamsiDate.Day.ToString("D2"));
                                    write.Write("\",\"");
                                    // Program.GetInOutMode reads the raw field, and
                                    // Utility.ConvertInOut turns it into a number written as two
                                    // uppercase hex digits.
                                    write.Write(Utility.ConvertInOut(Program.GetInOutMode(values[3])).ToString("X2"));
                                    write.Write("\",\"");
                                    // Field 2 is written as it stands unless it parses as an int
                                    // matching a known DeviceID. In that case the device's Name is
                                    // written, left-padded with zeros to three characters, e.g.
                                    // Name "5" becomes "005".
                                    var device = values[2];
                                    int id;
                                    if (int.TryParse(values[2], out id))
                                    {
                                        var dev = ApplicationSettings.Instance.Devices.FirstOrDefault(n => n.DeviceID == id);
                                        if (dev != null)
                                        {
                                            device = dev.Name.PadLeft(3, '0');
                                        }
                                    }
                                    write.Write(device);
                                    write.WriteLine('"');
                                    count++;
                                }
                                // The writer is never disposed, so Flush is needed before
                                // saveStream is disposed. Without it, buffered output would be
                                // lost.
                                write.Flush();
                            }
                        }
                        // The message reports only the lines actually written.
                        MessageBox.Show("تعداد " + count + " تردد انتقال یافت");
                    }
                    catch (Exception ee)
                    {
                        Program.Logger.AddLog("Convert Error", ee);
                        MessageBox.Show("تبدیل با خطا مواجه شد");
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Error", ex);
            }
        }

        /// <summary>
        /// Converts quoted comma-separated lines (user id, time, Shamsi date, in/out code, an
        /// unused field, device name) into tab-separated lines with a Gregorian date and time.
        /// </summary>
        private void uxToStandardFormatMenuItemGregorian_Click(object sender, RoutedEventArgs e)
        {
            prvOpenFileDialog.Title = "انتخاب فایل با فرمت کامل";
            prvSaveFileDialog.DefaultExt = ".dat";
            prvSaveFileDialog.Filter = "Dat Files|*.dat";
            // One AttendanceLog is reused for every line. When a line's device name matches no
            // device, DeviceID keeps the value from the previous line. VerifyMode is never set
            // here, so it keeps the object's initial value.
            var data = new AttendanceLog();
            var count = 0;
            if (prvOpenFileDialog.ShowDialog() == true && prvSaveFileDialog.ShowDialog() == true)
            {
                try
                {
                    using (var openStream = prvOpenFileDialog.OpenFile())
                    {
                        using (var saveStream = prvSaveFileDialog.OpenFile())
                        {
                            StreamReader read = new StreamReader(openStream);
                            StreamWriter write = new StreamWriter(saveStream);
                            while (!read.EndOfStream)
                            {
                                var line = read.ReadLine();
                                try
                                {
                                    var values = line.Split(',');
                                    var datestr = values[2].Trim('"');
                                    var timestr = values[1].Trim('"');
                                    // The Shamsi date becomes a DateTime, and the time field,
                                    // parsed as a TimeSpan, is added to it.
                                    data.DateTime = Localization.ShamsiDate.Parse(datestr).ToDateTime() + TimeSpan.Parse(timestr);
                                    var userIDstr = values[0].Trim('"');
                                    data.UserID = long.Parse(userIDstr);
                                    // Maps the quoted code to an InOutMode. Codes that are not
                                    // listed fall back to Normal, the same as ED.
                                    switch (values[3].Trim('"'))
                                    {
                                        case "ED":
                                            data.InOutMode = InOutMode.Normal;
                                            break;
                                        case "E2":
                                            data.InOutMode = InOutMode.Enter;
                                            break;
                                        case "EB":
                                            data.InOutMode = InOutMode.Exit;
                                            break;
                                        case "CA":
                                            data.InOutMode = InOutMode.Service;
                                            break;
                                        case "CC":
                                            data.InOutMode = InOutMode.Mission;
                                            break;
                                        case "EC":
                                            data.InOutMode = InOutMode.Vacation;
                                            break;
                                        default:
                                            data.InOutMode = InOutMode.Normal;
                                            break;
                                    }
                                    // The device is matched by exact Name against field 5, and
                                    // only a match changes DeviceID.
                                    var device = ApplicationSettings.Instance.Devices.FirstOrDefault(n => n.Name == values[5]);
                                    if (device != null)
                                    {
                                        data.DeviceID = device.DeviceID;
                                    }
                                    // The line is counted once every parse has succeeded, just
                                    // before it is written.
                                    count++;
                                }
                                catch
                                {
                                    continue;
                                }
                                // UserID is right-aligned in nine characters (12 becomes seven
                                // spaces then "12"). It is followed by the Gregorian date and
                                // time, DeviceID, in/out and verify modes as integers, and a final
                                // 0, all tab-separated.
                                write.Write(data.UserID.ToString().PadLeft(9, ' '));
                                write.Write('\t');
                                write.Write(data.DateTime.ToString("yyyy-MM-dd HH:mm:ss", Utility.EnCulture));
                                write.Write('\t');
                                write.Write(data.DeviceID);
                                write.Write('\t');
                                write.Write((int)data.InOutMode);
                                write.Write('\t');
                                write.Write((int)data.VerifyMode);
                                write.Write('\t');
                                write.WriteLine('0');
                            }
                            // Flushed explicitly because the writer is not disposed before
                            // saveStream is.
                            write.Flush();
                        }
                    }
                    MessageBox.Show("تعداد " + count + " تردد انتقال یافت");
                }
                catch (Exception ee)
                {
                    Program.Logger.AddLog("Convert Error", ee);
                    MessageBox.Show("تبدیل با خطا مواجه شد");
                }
            }
        }

        /// <summary>
        /// Parses input exactly like the Gregorian variant. The only difference is the date part of
        /// each output line, which is written as a Shamsi date.
        /// </summary>
        private void uxToStandardFormatMenuItemJalali_Click(object sender, RoutedEventArgs e)
        {
            prvOpenFileDialog.Title = "انتخاب فایل با فرمت کامل";
            prvSaveFileDialog.DefaultExt = ".dat";
            prvSaveFileDialog.Filter = "Dat Files|*.dat";
            var data = new AttendanceLog();
            var count = 0;
            if (prvOpenFileDialog.ShowDialog() == true && prvSaveFileDialog.ShowDialog() == true)
            {
                try
                {
                    using (var openStream = prvOpenFileDialog.OpenFile())
                    {
                        using (var saveStream = prvSaveFileDialog.OpenFile())
                        {
                            StreamReader read = new StreamReader(openStream);
                            StreamWriter write = new StreamWriter(saveStream);
                            while (!read.EndOfStream)
                            {
                                var line = read.ReadLine();
                                try
                                {
                                    var values = line.Split(',');
                                    var datestr = values[2].Trim('"');
                                    var timestr = values[1].Trim('"');
                                    data.DateTime = Localization.ShamsiDate.Parse(datestr).ToDateTime() + TimeSpan.Parse(timestr);
                                    var userIDstr = values[0].Trim('"');
                                    data.UserID = long.Parse(userIDstr);
                                    switch (values[3].Trim('"'))
                                    {
                                        case "ED":
                                            data.InOutMode = InOutMode.Normal;
                                            break;
                                        case "E2":
                                            data.InOutMode = InOutMode.Enter;
                                            break;
                                        case "EB":
                                            data.InOutMode = InOutMode.Exit;
                                            break;
                                        case "CA":
                                            data.InOutMode = InOutMode.Service;
                                            break;
                                        case "CC":
                                            data.InOutMode = InOutMode.Mission;
                                            break;
                                        case "EC":
                                            data.InOutMode = InOutMode.Vacation;
                                            break;
                                        default:
                                            data.InOutMode = InOutMode.Normal;
                                            break;
                                    }
                                    var device = ApplicationSettings.Instance.Devices.FirstOrDefault(n => n.Name == values[5]);
                                    if (device != null)
                                    {
                                        data.DeviceID = device.DeviceID;
                                    }
                                    count++;
                                }
                                catch
                                {
                                    continue;
                                }
                                write.Write(data.UserID.ToString().PadLeft(9, ' '));
                                write.Write('\t');
                                // The Shamsi date is formatted yyyy-MM-dd through
                                // prvShamsiDateFormatter, then a space and HH:mm:ss taken from the
                                // Gregorian time in EnCulture.
                                write.Write(Localization.ShamsiDate.FromGregorian(data.DateTime).ToString("yyyy-MM-dd", prvShamsiDateFormatter));
                                write.Write(" ");
                                write.Write(data.DateTime.ToString("HH:mm:ss", Utility.EnCulture));
                                write.Write('\t');
                                write.Write(data.DeviceID);
                                write.Write('\t');
                                write.Write((int)data.InOutMode);
                                write.Write('\t');
                                write.Write((int)data.VerifyMode);
                                write.Write('\t');
                                write.WriteLine('0');
                            }
                            write.Flush();
                        }
                    }
                    MessageBox.Show("تعداد " + count + " تردد انتقال یافت");
                }
                catch (Exception ee)
                {
                    Program.Logger.AddLog("Convert Error", ee);
                    MessageBox.Show("تبدیل با خطا مواجه شد");
                }
            }
        }

        /// <summary>
        /// Converts the same tab-separated input as the old-format converter. Output fields are a
        /// ten-character user id, HH:mm:ss time, yyyy/MM/dd Shamsi date, the hex in/out code, a
        /// constant "08" and the device, all quoted and comma-separated.
        /// </summary>
        private void uxToPerfectFormatMenuItem_Click(object sender, RoutedEventArgs e)
        {
            prvOpenFileDialog.Title = "انتخاب فایل با فرمت ZK";
            prvSaveFileDialog.DefaultExt = ".txt";
            prvSaveFileDialog.Filter = "Text Files|*.txt";
            var count = 0;
            if (prvOpenFileDialog.ShowDialog() == true && prvSaveFileDialog.ShowDialog() == true)
            {
                try
                {
                    using (var openStream = prvOpenFileDialog.OpenFile())
                    {
                        using (var saveStream = prvSaveFileDialog.OpenFile())
                        {
                            StreamReader read = new StreamReader(openStream);
                            StreamWriter write = new StreamWriter(saveStream);
                            while (!read.EndOfStream)
                            {
                                var line = read.ReadLine();
                                string[] values;
                                string userID;
                                DateTime date;
                                Localization.ShamsiDate shamsiDate;
                                try
                                {
                                    values = line.Split('\t');
                                    date = DateTime.ParseExact(values[1], "yyyy-MM-dd HH:mm:ss", Utility.EnCulture);
                                    shamsiDate = Localization.ShamsiDate.FromGregorian(date);
                                    userID = values[0].Trim();
                                    // Fixes the user id at ten characters: "12345" becomes
                                    // "0000012345", and a twelve-character id keeps its last ten.
                                    if (userID.Length < 10)
                                    {
                                        userID = userID.PadLeft(10, '0');
                                    }
                                    else if (userID.Length > 10)
                                    {
                                        userID = userID.Substring(userID.Length - 10);
                                    }
                                }
                                catch
                                {
                                    continue;
                                }
                                write.Write('"');
                                write.Write(userID);
                                write.Write("\",\"");
                                write.Write(date.ToString("HH:mm:ss", Utility.EnCulture));
                                write.Write("\",\"");
                                // The full four-digit Shamsi year is kept here, with slashes
                                // between year, month and day.
                                write.Write(shamsiDate.Year.ToString("D4"));
                                write.Write('/');
                                write.Write(shamsiDate.Month.ToString("D2"));
                                write.Write('/');
                                write.Write(shamsiDate.Day.ToString("D2"));
                                write.Write("\",\"");
                                write.Write(Utility.ConvertInOut(Program.GetInOutMode(values[3])).ToString("X2"));
                                write.Write("\",\"");
                                // The same constant field is written on every line, between the
                                // in/out code and the device.
                                write.Write("08");
                                write.Write("\",\"");
                                // The device field follows the same rule as the old format: a
                                // known numeric DeviceID is replaced by its Name padded to three
                                // characters.
                                var device = values[2];
                                int id;
                                if (int.TryParse(values[2], out id))
                                {
                                    var dev = ApplicationSettings.Instance.Devices.FirstOrDefault(n => n.DeviceID == id);
                                    if (dev != null)
                                    {
                                        device = dev.Name.PadLeft(3, '0');
                                    }
                                }
                                write.Write(device);
                                write.WriteLine('"');
                                count++;
                            }
                            write.Flush();
                        }
                    }
                    MessageBox.Show("تعداد " + count + " تردد انتقال یافت");
                }
                catch (Exception ee)
                {
                    Program.Logger.AddLog("Convert Error", ee);
                    MessageBox.Show("تبدیل با خطا مواجه شد");
                }
            }
        }

        /// <summary>
        /// Decodes the chosen file with Decrypt and writes the bytes directly to the chosen output
        /// file, with no parsing. An odd-length input makes Decrypt throw; the error is logged and
        /// the failure message is shown.
        /// </summary>
        private void uxFromEncryptedToPerfectMenuItem_Click(object sender, RoutedEventArgs e)
        {
            prvOpenFileDialog.Title = "انتخاب فایل کدگذاری شده";
            prvSaveFileDialog.DefaultExt = ".txt";
            prvSaveFileDialog.Filter = "Text Files|*.txt";
            if (prvOpenFileDialog.ShowDialog() == true && prvSaveFileDialog.ShowDialog() == true)
            {
                try
                {
                    using (var source = prvOpenFileDialog.OpenFile())
                    {
                        using (var destination = prvSaveFileDialog.OpenFile())
                        {
                            Decrypt(source, destination);
                        }
                    }
                    MessageBox.Show("تبدیل با موفقیت انجام شد");
                }
                catch (Exception ee)
                {
                    Program.Logger.AddLog("Convert Error", ee);
                    MessageBox.Show("تبدیل با خطا مواجه شد");
                }
            }
        }

        /// <summary>
        /// Decodes the chosen file into memory, parses each line and inserts records that are not
        /// already present into SQL Server, then reports how many were recognised and how many were
        /// inserted.
        /// </summary>
        private void uxExportFromEncryptedToDatabaseMenuItem_Click(object sender, RoutedEventArgs e)
        {
            prvOpenFileDialog.Title = "انتخاب فایل کدگذاری شده";
            if (prvOpenFileDialog.ShowDialog() == true)
            {
                var fileName = prvOpenFileDialog.FileName;
                var data = new AttendanceLog();
                var connection = new System.Data.SqlClient.SqlConnection(ApplicationSettings.Instance.ConnectionString);
                try
                {
                    // If the connection cannot open, the error is logged and the state check below
                    // skips everything, so the user sees no message.
                    connection.Open();
                }
                catch (Exception ee)
                {
                    Program.Logger.AddLog("Sql Connection Error", ee);
                }
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    try
                    {
                        var total = 0;
                        var count = 0;
                        using (var ms = new MemoryStream())
                        {
                            // The source file is opened read-only with FileShare.Read and closed
                            // before parsing begins.
                            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                Decrypt(fs, ms);
                            }
                            // Rewinds the memory stream so that the reader starts at the first
                            // decoded byte rather than at the end.
                            ms.Seek(0, SeekOrigin.Begin);
                            using (var sr = new StreamReader(ms))
                            {
                                string line;
                                // Reading stops at the end of the stream or at the first empty
                                // line, so lines after a blank line are never imported.
                                while (!string.IsNullOrEmpty(line = sr.ReadLine()))
                                {
                                    var parts = line.Split(',');
                                    //0: user id, 1: time, 2: date, 3: trafic type, 4: ?, 5: device id
                                    if (parts.Length == 6)
                                    {
                                        // Strips the surrounding quotes from all six fields. Lines
                                        // with any other field count are not parsed.
                                        for (int i = 0; i < parts.Length; i++)
                                        {
                                            parts[i] = parts[i].Trim('"');
                                        }
                                        int device, user;
                                        TimeSpan time;
                                        Localization.ShamsiDate date;
                                        // All four parses must succeed, and the time must match
                                        // hh:mm:ss exactly. Otherwise data keeps whatever it held
                                        // before.
                                        if (int.TryParse(parts[5], out device) && int.TryParse(parts[0], out user) &&
                                            TimeSpan.TryParseExact(parts[1], @"hh\:mm\:ss", null, out time) &&
                                            Localization.ShamsiDate.TryParse(parts[2], out date))
                                        {
                                            data.DateTime = date.ToDateTime() + time;
                                            data.DeviceID = device;
                                            // FromSyrilin maps the traffic code, and it honours
                                            // the JustNormalTraffic setting.
                                            data.InOutMode = FromSyrilin(parts[3]);
                                            data.UserID = user;
                                        }
                                    }
                                    // UserID is set to -1 after each record is handled. A later
                                    // line that fails to parse leaves it non-positive and is
                                    // skipped instead of resending the previous record.
                                    if (data.UserID > 0)
                                    {
                                        total++;
                                        if (!Utility.Exists(data, connection))
                                        {
                                            // The device name column receives the numeric DeviceID
                                            // as text, unlike the live export, which passes the
                                            // device's Name.
                                            Utility.Insert(data, data.DeviceID.ToString(), connection);
                                            count++;
                                        }
                                        data.UserID = -1;
                                    }
                                }
                            }
                        }
                        // total counts recognised records and count counts newly inserted ones.
                        // The difference is the number already in the database.
                        MessageBox.Show(string.Format("تعداد {0} تردد شناسایی شد و تعداد {1} تردد انتقال یافت.", total, count));
                    }
                    catch (Exception ee)
                    {
                        Program.Logger.AddLog("Import From File Exception", ee);
                        MessageBox.Show("خطای ناشناخته");
                    }
                    finally
                    {
                        // Closed in finally, so the connection is released even when decoding or
                        // an insert throws.
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Turns each pair of source bytes into one output byte. The first byte minus 120 gives the
        /// high four bits and the second byte minus 122 the low four; a byte at or below its
        /// threshold counts as 0. For example, bytes 123 and 127 give 3 and 5, so (3 &lt;&lt; 4) +
        /// 5 = 53 is written.
        /// </summary>
        private void Decrypt(Stream source, Stream destination)
        {
            int len = (int)source.Length;
            // Source.Length is cast to int. An odd length throws before anything is written, so
            // the destination stays empty.
            if (len % 2 > 0)
            {
                throw new InvalidOperationException("File must have even length");
            }
            while (source.Position < source.Length)
            {
                var b1 = source.ReadByte();
                var b2 = source.ReadByte();
                var v1 = b1 > 120 ? b1 - 120 : 0;
                var v2 = b2 > 122 ? b2 - 122 : 0;
                // Only a pair of two zero bytes is dropped. A pair such as 50 and 50 still gives
                // v1 = v2 = 0 and writes a zero byte.
                if (b1 != 0 || b2 != 0)
                {
                    destination.WriteByte((byte)((v1 << 4) + v2));
                }
            }
        }

        /// <summary>
        /// Returns Normal for every code when the JustNormalTraffic setting is true. Otherwise E2,
        /// EB, CC and EC map to Enter, Exit, Mission and Vacation, and any other code, including ED
        /// and CA, stays Normal. The text converters differ here, because they map CA to Service.
        /// </summary>
        private InOutMode FromSyrilin(string trafficType)
        {
            InOutMode mode = InOutMode.Normal;
            if (!Settings.Default.JustNormalTraffic)
            {
                switch (trafficType)
                {
                    case "E2":
                        mode = InOutMode.Enter;
                        break;

                    case "EB":
                        mode = InOutMode.Exit;
                        break;

                    case "CC":
                        mode = InOutMode.Mission;
                        break;

                    case "EC":
                        mode = InOutMode.Vacation;
                        break;
                }
            }
            return mode;
        }

        #endregion

        #endregion
    }
}
