/*
 * Backs the main window of a fingerprint-device manager. It holds one DeviceItemModel per stored
 * device, each wrapping a TalriliaDevice, and runs menu actions on the devices the user has
 * selected. Device actions run one device at a time: a command marks the idle selected devices
 * busy and starts the first one, passing the list as user state. Each completion handler writes a
 * result into the first device's Operation, drops that device, and starts the same call on the
 * next. Downloaded traffic records go either to a SQL Server database, skipping records already
 * present, or to a quoted comma-separated text file built by ToSyrilin. A one-second
 * DispatcherTimer polls a Windows service to set the start and stop buttons, and file imports run
 * on the thread pool and report back through the window's dispatcher.
 */
namespace Minolin.Talrilia.Fingerprint
{
    #region Using Directives

    using Solmevel;
    using Solmevel.Localization;
    using Solmevel.Presentation;
    using Solmevel.Presentation.Controls;
    using Solmevel.ServiceProcess;
    using Microsoft.Win32;
    using Minolin.Installer;
    using Minolin.Presentation.Controls;
    using Minolin.Talrilia.Fingerprint.IPC;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.ServiceProcess;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    #endregion Using Directives

    /// <summary>
    /// Each attribute pairs a computed property with the stored properties it reads, here
    /// StartEnabled and StopEnabled with ServiceOperationEnabled and their Internal counterparts.
    /// </summary>
    [Dependency("StartEnabled", "ServiceOperationEnabled", "StartEnabledInternal")]
    [Dependency("StopEnabled", "ServiceOperationEnabled", "StopEnabledInternal")]
    public class MainWindowViewModel : PresentationEntity
    {
        #region Fields

        /// <summary>
        /// The owning window; its Dispatcher carries worker and callback results back to the UI
        /// thread, and it owns every dialog shown here.
        /// </summary>
        private MainWindow prvMainWindow;
        /// <summary>
        /// Both file dialogs live as long as the view model and are shared by the download and
        /// import methods, so ImportFromFileToDatabase can compare their FileName values.
        /// </summary>
        private OpenFileDialog prvOpenFileDialog;
        private SaveFileDialog prvSaveFileDialog;
        /// <summary>
        /// Target of a download to file; DownloadAttendanceLogDevice sets and truncates it before
        /// the chain starts, and each traffic completion handler reads it.
        /// </summary>
        private string prvFileName;
        /// <summary>
        /// Polls the service every second; PrvTimer_Tick stops it on each tick and restarts it only
        /// while the service is not running.
        /// </summary>
        private DispatcherTimer prvTimer;
        /// <summary>
        /// Controller for the service whose state drives ServiceStatus and the start and stop
        /// buttons.
        /// </summary>
        private ServiceController prvServiceController;
        private static CultureInfo EnCulture = new CultureInfo("en");

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Builds one TalriliaDevice per stored device and subscribes this view model to all of its
        /// completion events; a failure while loading devices is logged and leaves the list with
        /// whatever was added before it.
        /// </summary>
        public MainWindowViewModel(MainWindow mainWindow)
        {
            // Import stays enabled until an import starts; the import methods turn it off and back
            // on.
            ImportFromFileEnabled = true;
            prvSaveFileDialog = new SaveFileDialog();
            prvOpenFileDialog = new OpenFileDialog();
            prvOpenFileDialog.CheckFileExists = true;
            prvOpenFileDialog.CheckPathExists = true;
            prvOpenFileDialog.Multiselect = false;
            prvOpenFileDialog.RestoreDirectory = true;
            prvSaveFileDialog.CheckPathExists = true;
            prvSaveFileDialog.Filter = "Text File|*.txt";
            prvOpenFileDialog.Title = Properties.Resources.OpenFileDialogTitle;
            // Devices is created as the first step inside the try, so even when loading fails the
            // collection exists and holds the devices added before the failure.
            try
            {
                Devices = new ObservableCollection<DeviceItemModel>();
                foreach (var item in Program.InternalData.Devices)
                {
                    // Each device is built on the window's Dispatcher and its stored entity.
                    var talrilia = new TalriliaDevice(mainWindow.Dispatcher, item);
                    Devices.Add(new DeviceItemModel(item, talrilia));
                    // The same seven handlers are subscribed in NewDevice and removed in
                    // RemoveDevice, so adding or dropping an event means changing all three
                    // places.
                    talrilia.OnClearLogsCompleted += new EventHandler<OnDefualtEventArgs>(Talrilia_OnClearLogsCompleted);
                    talrilia.OnConnectionStateChanged += new EventHandler<OnConnectionStateChangedEventArgs>(Talrilia_OnConnectionStateChanged);
                    talrilia.OnGetDateTimeCompleted += new EventHandler<OnGetDateTimeEventArgs>(Talrilia_OnGetDateTimeCompleted);
                    talrilia.OnGetNewTrafficsCompleted += new EventHandler<OnGetNewTrafficEventArgs>(Talrilia_OnGetNewTrafficsCompleted);
                    talrilia.OnGetTrafficsCompleted += new EventHandler<OnGetNewTrafficEventArgs>(Talrilia_OnGetTrafficsCompleted);
                    talrilia.OnSetDateTimeToCurrentCompleted += new EventHandler<OnDefualtEventArgs>(Talrilia_OnSetDateTimeToCurrentCompleted);
                    talrilia.OnGetDeviceVersionCompleted += new EventHandler<OnGetDeviceVersionEventArgs>(Talrilia_OnGetDeviceVersionCompleted);
                }
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Get device plugin info error", ex);
            }

            // SelectedDevices and the command share one list object, so the command's Execute
            // refills the very list the menu actions read.
            SelectedDevices = new List<DeviceItemModel>();
            SelectedItemsCommand = new SelectedItemsChangedCommand(SelectedDevices);
            prvMainWindow = mainWindow;
            prvServiceController = new ServiceController("MinolinTFingerDeviceService");
            // Started at once, so the first tick after one second fills ServiceStatus and the
            // button states.
            prvTimer = new DispatcherTimer();
            prvTimer.Tick += new EventHandler(PrvTimer_Tick);
            prvTimer.Interval = new TimeSpan(0, 0, 1);
            prvTimer.Start();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Stopping first keeps ticks from overlapping while the status is read. The timer is
        /// restarted in every branch except Running, so polling ends once the service runs and
        /// resumes only when StartService or StopService restarts it.
        /// </summary>
        private void PrvTimer_Tick(object sender, EventArgs e)
        {
            prvTimer.Stop();
            try
            {
                prvServiceController.Refresh();
                // The status enum name, such as Running or StopPending, is used as the resource
                // key; a name with no resource gives a null ServiceStatus.
                ServiceStatus = Properties.Resources.ResourceManager.GetString(prvServiceController.Status.ToString());
                // Stopped: only Start is offered and polling continues.
                if (prvServiceController.Status == ServiceControllerStatus.Stopped)
                {
                    ServiceOperationEnabled = true;
                    StopEnabledInternal = false;
                    StartEnabledInternal = true;
                    prvTimer.Start();
                }
                else if (prvServiceController.Status == ServiceControllerStatus.Running)
                {
                    // Running: only Stop is offered and the timer is left stopped.
                    ServiceOperationEnabled = true;
                    StopEnabledInternal = true;
                    StartEnabledInternal = false;
                }
                else
                {
                    // Pending states such as StartPending disable both buttons through
                    // ServiceOperationEnabled and keep polling until the service settles.
                    ServiceOperationEnabled = false;
                    prvTimer.Start();
                }
            }
            catch
            {
                // Any failure to read the status, as when no service of that name is installed,
                // shows NotInstalled, disables both buttons and keeps polling, so a service
                // installed later is picked up.
                ServiceOperationEnabled = false;
                ServiceStatus = Properties.Resources.NotInstalled;
                StopEnabledInternal = false;
                StartEnabledInternal = false;
                prvTimer.Start();
            }
        }

        /// <summary>
        /// Polling pauses and both buttons are disabled while the stop command runs. The callback
        /// moves to the UI thread with BeginInvoke before touching the window, then restarts the
        /// timer so the next tick shows the new state.
        /// </summary>
        private void StopService()
        {
            prvTimer.Stop();
            ServiceOperationEnabled = false;
            InstallHelper.RunServiceCommand(InstallHelper.Command.Stop, n =>
            {
                prvMainWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (n == InstallHelper.ExitCode.ServiceCanNotBeStarted)
                        ExMessageBoxWpf.ShowMessageBox(prvMainWindow, Properties.Resources.ServiceCanNotBeStopped, Properties.Resources.Error);
                    prvTimer.Start();
                }));
            },
            null,
            Program.Logger
            );
        }

        /// <summary>
        /// Same sequence as StopService with the Start command: pause polling, disable the buttons,
        /// run the command, then on the UI thread report a failure and resume polling.
        /// </summary>
        private void StartService()
        {
            prvTimer.Stop();
            ServiceOperationEnabled = false;
            InstallHelper.RunServiceCommand(InstallHelper.Command.Start, n =>
            {
                prvMainWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (n == InstallHelper.ExitCode.ServiceCanNotBeStarted)
                        ExMessageBoxWpf.ShowMessageBox(prvMainWindow, Properties.Resources.ServiceCanNotBeStarted, Properties.Resources.Error);
                    prvTimer.Start();
                }));
            },
           null,
           Program.Logger);
        }

        #region Event Handlers

        /// <summary>
        /// Each completion handler below expects e.UserState to be the list passed by the command
        /// that started the chain, with the device that just finished at index 0. For selected
        /// devices A, B and C: A finishes, its Operation becomes Done or the result's resource
        /// text, A is removed, and B is started with the same list, so the devices run strictly one
        /// after another.
        /// </summary>
        private void Talrilia_OnSetDateTimeToCurrentCompleted(object sender, OnDefualtEventArgs e)
        {
            var devices = e.UserState as List<DeviceItemModel>;
            if (e.Result == ActionResult.Success)
            {
                devices[0].Operation = Properties.Resources.Done;
            }
            else
            {
                // A failed result is shown by looking up a resource named after the ActionResult
                // value.
                devices[0].Operation = Properties.Resources.ResourceManager.GetString(e.Result.ToString());
            }
            devices[0].InProgress = false;
            // Removing the device before starting the next call keeps index 0 pointing at the
            // device in progress when its completion arrives.
            devices.RemoveAt(0);
            // ارسال به دیوایس بعد
            if (devices.Count > 0)
            {
                devices[0].Talrilia.SetDateTimeToCurrentAsync(e.UserState);
            }
        }

        /// <summary>
        /// Unpacks the object array built by DownloadAttendanceLogDevice: index 0 is the list, 1
        /// and 2 are the period bounds, and 3 says whether to write to file. The bounds are kept so
        /// the next device is asked for the same period.
        /// </summary>
        private void Talrilia_OnGetTrafficsCompleted(object sender, OnGetNewTrafficEventArgs e)
        {
            var args = e.UserState as object[];
            var devices = args[0] as List<DeviceItemModel>;
            DateTime? fromDate = (DateTime?)args[1];
            DateTime? toDate = (DateTime?)args[2];
            bool toFile = (bool)args[3];

            if (e.Result == ActionResult.Success)
            {
                if (toFile)
                {
                    // Each record becomes one quoted comma-separated line; see ToSyrilin.
                    var arr = ToSyrilin(e.Traffics);
                    // The StreamWriter appends to the chosen file, which is emptied when it is
                    // chosen, so when several devices are downloaded to file each completion adds
                    // its records after the previous device's records.
                    using (StreamWriter sw = new StreamWriter(prvFileName, true))
                    {
                        foreach (var item in arr)
                        {
                            sw.WriteLine(item);
                        }
                        sw.Flush();
                    }
                    // Reports how many records this device returned, not a running total for the
                    // file.
                    devices[0].Operation = string.Format(Properties.Resources.ExportToFileDone, e.Traffics.Count);
                }
                else
                {
                    // A new connection is opened for each device. When Open fails, the message is
                    // set and the State check below skips the inserts, but the chain still moves
                    // on to the next device.
                    SqlConnection connection = new SqlConnection(Program.InternalData.ConnectionString);
                    try
                    {
                        connection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Sql Connection Error", ex);
                        devices[0].Operation = Properties.Resources.ConnectionFailMessage;
                    }
                    if (connection.State == ConnectionState.Open)
                    {
                        try
                        {
                            int count = 0;
                            foreach (var item in e.Traffics)
                            {
                                // Records already present are skipped, so a period downloaded
                                // twice inserts nothing the second time, and count tracks only new
                                // rows. For 10 records of which 3 exist, ExportToDatabaseDone is
                                // formatted with 10 and 7.
                                if (!Utility.Exists(item, connection))
                                {
                                    count++;
                                    Utility.Insert(item, item.DeviceID.ToString(), connection);
                                }
                            }
                            devices[0].Operation = string.Format(Properties.Resources.ExportToDatabaseDone, e.Traffics.Count, count);
                        }
                        catch (Exception ex)
                        {
                            // An exception stops the remaining inserts for this device; rows
                            // already inserted stay.
                            Program.Logger.AddLog("Insert error", ex);
                            devices[0].Operation = Properties.Resources.InternalError;
                        }
                        finally
                        {
                            // Closed in finally so a failed insert does not leave the connection
                            // open.
                            connection.Close();
                        }
                    }
                }
            }
            else
            {
                devices[0].Operation = Properties.Resources.ResourceManager.GetString(e.Result.ToString());
            }
            // Cleared whatever the outcome, so the next command can pick the device again.
            devices[0].InProgress = false;
            devices.RemoveAt(0);

            // ارسال به دیوایس بعد
            if (devices.Count > 0)
            {
                devices[0].Talrilia.GetTrafficsAsync(fromDate, toDate, e.UserState);
            }
        }

        /// <summary>
        /// Reads the same four-element user state as Talrilia_OnGetTrafficsCompleted and stores
        /// results the same way; the next device is started with GetNewTrafficsAsync, passing the
        /// same user state on.
        /// </summary>
        private void Talrilia_OnGetNewTrafficsCompleted(object sender, OnGetNewTrafficEventArgs e)
        {
            var args = e.UserState as object[];
            var devices = args[0] as List<DeviceItemModel>;
            DateTime? fromDate = (DateTime?)args[1];
            DateTime? toDate = (DateTime?)args[2];
            bool toFile = (bool)args[3];

            if (e.Result == ActionResult.Success)
            {
                if (toFile)
                {
                    var arr = ToSyrilin(e.Traffics);
                    using (StreamWriter sw = new StreamWriter(prvFileName))
                    {
                        foreach (var item in arr)
                        {
                            sw.WriteLine(item);
                        }
                        sw.Flush();
                    }
                    devices[0].Operation = string.Format(Properties.Resources.ExportToFileDone, e.Traffics.Count);
                }
                else
                {
                    SqlConnection connection = new SqlConnection(Program.InternalData.ConnectionString);
                    try
                    {
                        connection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Sql Connection Error", ex);
                        devices[0].Operation = Properties.Resources.ConnectionFailMessage;
                    }
                    if (connection.State == ConnectionState.Open)
                    {
                        try
                        {
                            int count = 0;
                            foreach (var item in e.Traffics)
                            {
                                if (!Utility.Exists(item, connection))
                                {
                                    count++;
                                    Utility.Insert(item, item.DeviceID.ToString(), connection);
                                }
                            }
                            devices[0].Operation = string.Format(Properties.Resources.ExportToDatabaseDone, e.Traffics.Count, count);
                        }
                        catch (Exception ex)
                        {
                            Program.Logger.AddLog("Insert error", ex);
                            devices[0].Operation = Properties.Resources.InternalError;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
            else
            {
                devices[0].Operation = Properties.Resources.ResourceManager.GetString(e.Result.ToString());
            }
            devices[0].InProgress = false;
            devices.RemoveAt(0);

            // ارسال به دیوایس بعد
            if (devices.Count > 0)
            {
                devices[0].Talrilia.GetNewTrafficsAsync(e.UserState);
            }
        }

        /// <summary>
        /// On success the device time is shown as a Shamsi date followed by the 24-hour time, so a
        /// successful result must carry a DateTime value.
        /// </summary>
        private void Talrilia_OnGetDateTimeCompleted(object sender, OnGetDateTimeEventArgs e)
        {
            var devices = e.UserState as List<DeviceItemModel>;
            if (e.Result == ActionResult.Success)
            {
                devices[0].Operation = ShamsiDate.FromGregorian(e.DateTime.Value).ToString() + " " + e.DateTime.Value.ToString("HH:mm");
            }
            else
            {
                devices[0].Operation = Properties.Resources.ResourceManager.GetString(e.Result.ToString());
            }
            devices[0].InProgress = false;
            devices.RemoveAt(0);

            // ارسال به دیوایس بعد
            if (devices.Count > 0)
            {
                devices[0].Talrilia.GetDateTimeAsync(e.UserState);
            }
        }

        /// <summary>
        /// Finds the row by DeviceID; First throws if no row in Devices has that ID. For a device
        /// that pings, the nullable status maps true to Reachable, false to Unreachable and null to
        /// Error. A device with PingDevice off is always shown as Unknown.
        /// </summary>
        private void Talrilia_OnConnectionStateChanged(object sender, OnConnectionStateChangedEventArgs e)
        {
            var current = Devices.First(n=>n.ID==e.DeviceID);
            if (current.PingDevice)
            {
                if (e.Status.HasValue)
                {
                    if (e.Status.Value)
                        current.NetworkState = DeviceNetworkState.Reachable;
                    else
                        current.NetworkState = DeviceNetworkState.Unreachable;
                }
                else
                {
                    current.NetworkState = DeviceNetworkState.Error;
                }
            }
            else
            {
                current.NetworkState = DeviceNetworkState.Unknown;
            }
            // Cleared here too, so a connection report also ends the busy state of the row.
            current.InProgress = false;
        }

        /// <summary>
        /// Same chain as the other handlers, continued with ClearLogsAsync.
        /// </summary>
        private void Talrilia_OnClearLogsCompleted(object sender, OnDefualtEventArgs e)
        {
            var devices = e.UserState as List<DeviceItemModel>;
            if (e.Result == ActionResult.Success)
            {
                devices[0].Operation = Properties.Resources.Done;
            }
            else
            {
                devices[0].Operation = Properties.Resources.ResourceManager.GetString(e.Result.ToString());
            }
            devices[0].InProgress = false;
            devices.RemoveAt(0);

            // ارسال به دیوایس بعد
            if (devices.Count > 0)
            {
                devices[0].Talrilia.ClearLogsAsync(e.UserState);
            }
        }

        /// <summary>
        /// On success the version text returned by the device becomes the row's Operation text.
        /// </summary>
        private void Talrilia_OnGetDeviceVersionCompleted(object sender, OnGetDeviceVersionEventArgs e)
        {
            var devices = e.UserState as List<DeviceItemModel>;
            if (e.Result == ActionResult.Success)
            {
                devices[0].Operation = e.DeviceVersion;
            }
            else
            {
                devices[0].Operation = Properties.Resources.ResourceManager.GetString(e.Result.ToString());
            }
            devices[0].InProgress = false;
            devices.RemoveAt(0);

            // ارسال به دیوایس بعد
            if (devices.Count > 0)
            {
                devices[0].Talrilia.GetDeviceVersionAsync(e.UserState);
            }
        }



        #endregion Event Handlers

        #endregion Methods

        #region Properties

        /// <summary>
        /// Rows are added and removed together with their entities in Program.InternalData.Devices.
        /// </summary>
        public ObservableCollection<DeviceItemModel> Devices
        {
            get { return GetValue<ObservableCollection<DeviceItemModel>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// False while a service command or a pending service state is in progress; it gates both
        /// StartEnabled and StopEnabled.
        /// </summary>
        public bool ServiceOperationEnabled
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public bool CancelEnabled
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Read from the entry assembly on each get.
        /// </summary>
        public Version Version
        {
            get { return Assembly.GetEntryAssembly().GetName().Version; }
        }

        public string ServiceStatus
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Set only by PrvTimer_Tick; StartEnabled combines it with ServiceOperationEnabled.
        /// </summary>
        public bool StartEnabledInternal
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Turned off when an import starts and back on when its worker reports completion or
        /// failure.
        /// </summary>
        public bool ImportFromFileEnabled
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Shows progress text during an import; it is cleared or set to Done when the import ends.
        /// </summary>
        public string StatusBarMessage
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// True only when no service operation is pending and the last poll saw the service
        /// stopped.
        /// </summary>
        public bool StartEnabled
        {
            get { return ServiceOperationEnabled && StartEnabledInternal; }
        }

        public bool StopEnabledInternal
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// True only when no service operation is pending and the last poll saw the service
        /// running.
        /// </summary>
        public bool StopEnabled
        {
            get { return ServiceOperationEnabled && StopEnabledInternal; }
        }

        /// <summary>
        /// Maps the FromFileEnabled setting to Visible or Collapsed, reading the setting on each
        /// get.
        /// </summary>
        public Visibility FromFileEnabled
        {
            get { return Properties.Settings.Default.FromFileEnabled ? Visibility.Visible : Visibility.Collapsed; }
        }

        #region Device

        /// <summary>
        /// Only an accepted dialog changes anything. The model's values are copied into its entity,
        /// a new TalriliaDevice is built on that entity, the entity and row are added, the handlers
        /// are subscribed as in the constructor, and the data is saved.
        /// </summary>
        private void NewDevice()
        {
            DeviceItemModel model = new DeviceItemModel();
            DeviceWindow win = new DeviceWindow(model, Devices);
            win.Owner = prvMainWindow;
            if (win.ShowDialog().GetValueOrDefault())
            {
                // Must come before the TalriliaDevice is built, because its constructor takes
                // model.Entity.
                model.LoadToEntity();
                model.Talrilia = new TalriliaDevice(prvMainWindow.Dispatcher, model.Entity);
                Program.InternalData.Devices.Add(model.Entity);
                Devices.Add(model);
                model.Talrilia.OnClearLogsCompleted += new EventHandler<OnDefualtEventArgs>(Talrilia_OnClearLogsCompleted);
                model.Talrilia.OnConnectionStateChanged += new EventHandler<OnConnectionStateChangedEventArgs>(Talrilia_OnConnectionStateChanged);
                model.Talrilia.OnGetDateTimeCompleted += new EventHandler<OnGetDateTimeEventArgs>(Talrilia_OnGetDateTimeCompleted);
                model.Talrilia.OnGetNewTrafficsCompleted += new EventHandler<OnGetNewTrafficEventArgs>(Talrilia_OnGetNewTrafficsCompleted);
                model.Talrilia.OnGetTrafficsCompleted += new EventHandler<OnGetNewTrafficEventArgs>(Talrilia_OnGetTrafficsCompleted);
                model.Talrilia.OnSetDateTimeToCurrentCompleted += new EventHandler<OnDefualtEventArgs>(Talrilia_OnSetDateTimeToCurrentCompleted);
                model.Talrilia.OnGetDeviceVersionCompleted += new EventHandler<OnGetDeviceVersionEventArgs>(Talrilia_OnGetDeviceVersionCompleted);
                // Persists the device list; a cancelled dialog leaves it untouched.
                Program.InternalData.SaveData();
            }
        }

        /// <summary>
        /// Refilled in place by SelectedItemsChangedCommand on each selection change; the menu
        /// actions only read it.
        /// </summary>
        public List<DeviceItemModel> SelectedDevices { get; private set; }

        public ICommand SelectedItemsCommand { get; private set; }

        /// <summary>
        /// Requires exactly one selected row; zero rows and several rows each show a message and
        /// return.
        /// </summary>
        private void EditDevice()
        {
            if (SelectedDevices.Count == 0)
            {
                MessageBox.Show(Properties.Resources.SelectOne);
                return;
            }
            else if (SelectedDevices.Count > 1)
            {
                MessageBox.Show(Properties.Resources.JustSelectOneItem);
                return;
            }

            var model = SelectedDevices[0];
            DeviceWindow win = new DeviceWindow(model, Devices);
            win.Owner = prvMainWindow;
            if (win.ShowDialog().GetValueOrDefault())
            {
                // Saves only on OK and keeps the row's existing TalriliaDevice.
                model.LoadToEntity();
                Program.InternalData.SaveData();
            }
        }

        /// <summary>
        /// Removes every selected row after a Yes confirmation.
        /// </summary>
        private void RemoveDevice()
        {
            if (SelectedDevices.Count == 0)
            {
                MessageBox.Show(Properties.Resources.AtLeastSelectOne);
                return;
            }
            else if (MessageBox.Show(prvMainWindow, Properties.Resources.DeleteConfirmation, Properties.Resources.Device, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // The loop runs over a snapshot, so it is unaffected if removing rows changes the
                // selection and SelectedDevices is refilled.
                var items = SelectedDevices.ToList();
                foreach (var item in items)
                {
                    // Stops the device's timer and detaches all seven handlers before the row is
                    // dropped, so a removed device raises nothing into this view model. A new
                    // delegate unsubscribes the old one because delegates with the same target and
                    // method compare equal.
                    item.Talrilia.StopTimer();
                    item.Talrilia.OnClearLogsCompleted -= new EventHandler<OnDefualtEventArgs>(Talrilia_OnClearLogsCompleted);
                    item.Talrilia.OnConnectionStateChanged -= new EventHandler<OnConnectionStateChangedEventArgs>(Talrilia_OnConnectionStateChanged);
                    item.Talrilia.OnGetDateTimeCompleted -= new EventHandler<OnGetDateTimeEventArgs>(Talrilia_OnGetDateTimeCompleted);
                    item.Talrilia.OnGetNewTrafficsCompleted -= new EventHandler<OnGetNewTrafficEventArgs>(Talrilia_OnGetNewTrafficsCompleted);
                    item.Talrilia.OnGetTrafficsCompleted -= new EventHandler<OnGetNewTrafficEventArgs>(Talrilia_OnGetTrafficsCompleted);
                    item.Talrilia.OnSetDateTimeToCurrentCompleted -= new EventHandler<OnDefualtEventArgs>(Talrilia_OnSetDateTimeToCurrentCompleted);
                    item.Talrilia.OnGetDeviceVersionCompleted -= new EventHandler<OnGetDeviceVersionEventArgs>(Talrilia_OnGetDeviceVersionCompleted);
                    Program.InternalData.Devices.Remove(item.Entity);
                    Devices.Remove(item);
                }
                // Saved once, after all removals.
                Program.InternalData.SaveData();
            }
        }

        /// <summary>
        /// Devices already busy are left out, and if every selected device is busy nothing starts.
        /// All chosen devices are marked busy before the first call, so another command cannot pick
        /// them up while they wait their turn.
        /// </summary>
        private void SetTime()
        {
            if (SelectedDevices.Count == 0)
            {
                MessageBox.Show(Properties.Resources.AtLeastSelectOne);
                return;
            }
            else
            {
                var selected = SelectedDevices.Where(n => !n.InProgress).ToList();
                if (selected.Count > 0)
                {
                    selected.ForEach(n => n.InProgress = true);
                    // The list itself is the user state that
                    // Talrilia_OnSetDateTimeToCurrentCompleted advances.
                    selected.First().Talrilia.SetDateTimeToCurrentAsync(selected);
                }
            }
        }

        /// <summary>
        /// Same pattern as SetTime; Talrilia_OnGetDateTimeCompleted advances the chain.
        /// </summary>
        private void GetTime()
        {

            if (SelectedDevices.Count == 0)
            {
                MessageBox.Show(Properties.Resources.AtLeastSelectOne);
                return;
            }
            else
            {
                var selected = SelectedDevices.Where(n => !n.InProgress).ToList();
                if (selected.Count > 0)
                {
                    selected.ForEach(n => n.InProgress = true);
                    selected.First().Talrilia.GetDateTimeAsync(selected);
                }
            }
        }

        /// <summary>
        /// Same pattern as SetTime; Talrilia_OnGetDeviceVersionCompleted advances the chain.
        /// </summary>
        private void GetVersion()
        {
            if (SelectedDevices.Count == 0)
            {
                MessageBox.Show(Properties.Resources.AtLeastSelectOne);
                return;
            }
            else
            {
                var selected = SelectedDevices.Where(n => !n.InProgress).ToList();
                if (selected.Count > 0)
                {
                    selected.ForEach(n => n.InProgress = true);
                    selected.First().Talrilia.GetDeviceVersionAsync(selected);
                }
            }
        }
        #endregion Device

        #region Application Menu

        /// <summary>
        /// Shown modally and owned by the main window; nothing is read back from it here.
        /// </summary>
        private void ApplicationSettings()
        {
            SettingsWindow settingsWindow = new SettingsWindow();
            settingsWindow.Owner = prvMainWindow;
            settingsWindow.ShowDialog();
        }

        private void ChangePassword()
        {
            var win = new PasswordWindow(true);
            win.Owner = prvMainWindow;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.ShowDialog();
        }

        #endregion Application Menu

        #region Device Menu

        /// <summary>
        /// Both download entries share DownloadAttendanceLogDevice and differ only in the toFile
        /// flag.
        /// </summary>
        private void DownloadAttendanceLogDeviceToDatabase()
        {
            DownloadAttendanceLogDevice(false);
        }

        private void DownloadAttendanceLogDeviceToFile()
        {
            DownloadAttendanceLogDevice(true);
        }

        /// <summary>
        /// The dialogs run in order: the period window, then for file output the save dialog.
        /// Cancelling either one returns before any device is marked busy.
        /// </summary>
        private void DownloadAttendanceLogDevice(bool toFile)
        {
            if (SelectedDevices.Count == 0)
            {
                MessageBox.Show(Properties.Resources.AtLeastSelectOne);
                return;
            }

            ExportTrafficWindow trafficWin = new ExportTrafficWindow();
            trafficWin.Owner = prvMainWindow;
            if (!trafficWin.ShowDialog().GetValueOrDefault())
            {
                return;
            }

            if (toFile)
            {
                if (prvSaveFileDialog.ShowDialog(prvMainWindow).GetValueOrDefault())
                {
                    prvFileName = prvSaveFileDialog.FileName;
                    // Truncating here lets an existing file be chosen without its old contents
                    // surviving the download.
                    File.WriteAllText(prvFileName, string.Empty);
                }
                else
                {
                    return;
                }
            }

            // The busy filter runs after the dialogs, so devices that finished while a dialog was
            // open are included.
            var selected = SelectedDevices.Where(n => !n.InProgress).ToList();
            if (selected.Count > 0)
            {
                selected.ForEach(n =>
                {
                    n.InProgress = true;
                    // Every chosen row shows the receiving message until its own turn completes.
                    n.Operation = Properties.Resources.RecievingTraffics;
                });
                // The array layout must match what Talrilia_OnGetTrafficsCompleted reads: list, from
                // date, to date, to-file flag.
                selected.First().Talrilia.GetTrafficsAsync(trafficWin.PeriodDataEntity.FromDate, trafficWin.PeriodDataEntity.ToDate, new object[] { selected, trafficWin.PeriodDataEntity.FromDate, trafficWin.PeriodDataEntity.ToDate, toFile });
            }
        }

        /// <summary>
        /// Clearing needs a confirmation first; then the idle selected devices are cleared one
        /// after another through Talrilia_OnClearLogsCompleted.
        /// </summary>
        private void ClearDeviceTraffics()
        {
            if (SelectedDevices.Count == 0)
            {
                MessageBox.Show(Properties.Resources.AtLeastSelectOne);
                return;
            }
            if (MessageBox.Show(Properties.Resources.ClearLogConfirmation, Properties.Resources.Device, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                var selected = SelectedDevices.Where(n => !n.InProgress).ToList();
                if (selected.Count > 0)
                {
                    selected.ForEach(n => n.InProgress = true);
                    selected.First().Talrilia.ClearLogsAsync(selected);
                }
            }
        }

        #endregion Device Menu

        #region Traffics Menu

        /// <summary>
        /// Reads a text file of traffic records on a thread-pool thread, inserts the records not
        /// yet in the database, and reports how many were detected and how many inserted.
        /// </summary>
        private void ImportFromFileToDatabase()
        {
            if (prvOpenFileDialog.ShowDialog(prvMainWindow).GetValueOrDefault())
            {
                // Refuses a file whose name equals the last choice made in the save dialog.
                if (prvSaveFileDialog.FileName == prvOpenFileDialog.FileName)
                {
                    MessageBox.Show(Properties.Resources.CannotSaveTheFile);
                    return;
                }
                StatusBarMessage = Properties.Resources.RecievingTraffics;
                ImportFromFileEnabled = false;
                // The file name is copied before queuing, so the worker never reads the dialog.
                var openFileName = prvOpenFileDialog.FileName;
                ThreadPool.QueueUserWorkItem(n =>
                {
                    int savedDeviceID = 0;
                    int savedPersonelCode = 0;
                    int savedTrafficTypeCode = 0;
                    TimeSpan timeOfDay = TimeSpan.Zero;
                    int mode = 0;
                    DateTime dt;
                    ShamsiDate date;
                    // One Traffic object is reused for every line; its fields are overwritten only
                    // when a line parses.
                    var traffic = new Traffic();
                    SqlConnection connection = new SqlConnection(Program.InternalData.ConnectionString);
                    try
                    {
                        connection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Sql Connection Error", ex);
                        // On connection failure the UI is reset through the dispatcher, and the
                        // State check below then skips reading the file.
                        prvMainWindow.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            MessageBox.Show(Properties.Resources.ConnectionFailMessage);
                            StatusBarMessage = "";
                            ImportFromFileEnabled = true;
                        }));
                    }
                    if (connection.State == ConnectionState.Open)
                    {
                        try
                        {
                            int detected = 0, transfered = 0;
                            using (var fileStream = new FileStream(openFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                            using (var reader = new StreamReader(fileStream))
                            {
                                string line;
                                // Reading stops at the end of the file or at the first empty line.
                                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                                {
                                    var arr = line.Split('\t');
                                    // Tab format with seven fields: field two is the device, three
                                    // the personnel code, five the traffic type code, six the mode
                                    // and seven the date and time; fields one and four are not
                                    // read. The mode must parse as an integer. Because no provider
                                    // is given, the '/' in the format stands for the current
                                    // culture's date separator.
                                    if (arr.Length == 7)
                                    {
                                        if (int.TryParse(arr[1], out savedDeviceID) && int.TryParse(arr[2], out savedPersonelCode) && int.TryParse(arr[4], out savedTrafficTypeCode) && int.TryParse(arr[5], out mode) && DateTime.TryParseExact(arr[6], "yyyy/MM/dd HH:mm:ss", null, DateTimeStyles.None, out dt))
                                        {
                                            traffic.DateTime = dt;
                                            traffic.DeviceID = (uint)savedDeviceID;
                                            // The traffic type comes from the text of field five
                                            // through Program.GetInOutMode, while TrafficTypeCode
                                            // keeps its integer value.
                                            traffic.TrafficType = Program.GetInOutMode(arr[4]);
                                            traffic.TrafficTypeCode = savedTrafficTypeCode;
                                            traffic.PersonelCode = savedPersonelCode;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the line is tried as the six-field quoted
                                        // comma format that ToSyrilin writes: code, time, Shamsi
                                        // date, mode, then device in the sixth field.
                                        arr = line.Split(',');
                                        if (arr.Length == 6)
                                        {
                                            for (int i = 0; i < arr.Length; i++)
                                            {
                                                // Quotes are stripped from every field before
                                                // parsing.
                                                arr[i] = arr[i].Trim('"');
                                            }
                                            if (int.TryParse(arr[5], out savedDeviceID) && int.TryParse(arr[0], out savedPersonelCode) && TimeSpan.TryParseExact(arr[1], "hh\\:mm\\:ss", null, out timeOfDay) && ShamsiDate.TryParse(arr[2], out date))
                                            {
                                                // The Shamsi date is converted to a DateTime and the
                                                // time of day is added, so 08:05:30 on a given date
                                                // becomes that date at 08:05:30.
                                                traffic.DateTime = date.ToDateTime().Add(timeOfDay);
                                                traffic.DeviceID = (uint)savedDeviceID;
                                                traffic.TrafficType = FromSyrilin(arr[3]);
                                                traffic.PersonelCode = savedPersonelCode;
                                                // This format carries only a mode string, so the
                                                // code is taken from the enum's integer value.
                                                traffic.TrafficTypeCode = (int)traffic.TrafficType;
                                            }
                                        }
                                    }
                                    // Only a line that set a positive personnel code counts.
                                    // Resetting the code to -1 afterwards means a following line
                                    // that fails to parse is skipped, rather than inserting the
                                    // previous record again.
                                    if (traffic.PersonelCode > 0)
                                    {
                                        detected++;
                                        // detected counts every parsed record and transfered only
                                        // the new ones; a file of 5 records with 2 already stored
                                        // reports 5 and 3.
                                        if (!Utility.Exists(traffic, connection))
                                        {
                                            Utility.Insert(traffic, traffic.DeviceID.ToString(), connection);
                                            transfered++;
                                        }
                                        traffic.PersonelCode = -1;
                                    }
                                }
                            }
                            // The results are shown on the UI thread, which also re-enables
                            // import.
                            prvMainWindow.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ImportFromFileEnabled = true;
                                StatusBarMessage = "";
                                MessageBox.Show(string.Format(Properties.Resources.TransferCompleted, detected, transfered));
                            }));
                        }
                        catch (Exception ex)
                        {
                            prvMainWindow.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // The log entry is written from the dispatcher callback together
                                // with the message.
                                Program.Logger.AddLog("Import From File Exception", ex);
                                MessageBox.Show(Properties.Resources.UnexpectedError);
                                StatusBarMessage = "";
                                ImportFromFileEnabled = true;
                            }));
                        }
                        finally
                        {
                            // Closes the connection whether or not the import finished.
                            connection.Close();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Converts a tab-format file into the quoted comma format on a thread-pool thread; lines
        /// in any other form are dropped.
        /// </summary>
        private void ImportFromFileToFile()
        {
            if (prvOpenFileDialog.ShowDialog(prvMainWindow).GetValueOrDefault())
            {
                if (prvSaveFileDialog.ShowDialog(prvMainWindow).GetValueOrDefault())
                {
                    // Source and target must differ, because the target is opened with
                    // FileMode.Create, which truncates an existing file.
                    if (prvSaveFileDialog.FileName == prvOpenFileDialog.FileName)
                    {
                        MessageBox.Show(Properties.Resources.CannotSaveTheFile);
                        return;
                    }
                    StatusBarMessage = Properties.Resources.RecievingTraffics;
                    ImportFromFileEnabled = false;
                    var openFileName = prvOpenFileDialog.FileName;
                    var saveFileName = prvSaveFileDialog.FileName;
                    ThreadPool.QueueUserWorkItem(n =>
                    {
                        int savedDeviceID = 0;
                        int savedPersonelCode = 0;
                        int savedTrafficTypeCode = 0;
                        int mode = 0;
                        DateTime dt;
                        try
                        {
                            using (var fileStreamRead = new FileStream(openFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                            using (var fileStreamWrite = new FileStream(saveFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                            using (var reader = new StreamReader(fileStreamRead))
                            using (var writer = new StreamWriter(fileStreamWrite))
                            {
                                // The first line is skipped as a header, whereas
                                // ImportFromFileToDatabase parses every line.
                                reader.ReadLine();
                                string line;
                                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                                {
                                    var arr = line.Split('\t');
                                    if (arr.Length == 7)
                                    {
                                        if (int.TryParse(arr[1], out savedDeviceID) && int.TryParse(arr[2], out savedPersonelCode) && int.TryParse(arr[4], out savedTrafficTypeCode) && int.TryParse(arr[5], out mode) && DateTime.TryParseExact(arr[6], "yyyy/MM/dd HH:mm:ss", null, DateTimeStyles.None, out dt))
                                        {
                                            // Each record is written as soon as it is parsed,
                                            // through ToSyrilin1, so no list of records is held.
                                            writer.WriteLine(ToSyrilin1(new Traffic()
                                            {
                                                DeviceID = (uint)savedDeviceID,
                                                DateTime = dt,
                                                PersonelCode = savedPersonelCode,
                                                TrafficType = Program.GetInOutMode(arr[4]),
                                                TrafficTypeCode = savedTrafficTypeCode
                                            }));
                                        }
                                    }
                                }
                                writer.Flush();
                            }
                            prvMainWindow.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ImportFromFileEnabled = true;
                                // Done stays in the status bar after success; a failure clears it
                                // instead.
                                StatusBarMessage = Properties.Resources.Done;
                            }));
                        }
                        catch (Exception ex)
                        {
                            prvMainWindow.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                Program.Logger.AddLog("Import From File Exception", ex);
                                MessageBox.Show(Properties.Resources.UnexpectedError);
                                StatusBarMessage = "";
                                ImportFromFileEnabled = true;
                            }));
                        }
                    });
                }
            }
        }

        private void CancelOperation()
        {
        }

        private void Exit()
        {
            prvMainWindow.Close();
        }

        #endregion Traffics Menu

        #endregion Properties

        #region ..
        /// <summary>
        /// Builds one line per record: a ten-digit zero-padded personnel code, the time of day, the
        /// Shamsi date, a mode code and two fixed fields, each quoted and separated by commas. For
        /// personnel code 42 at 08:05:30 of Normal type the line starts "0000000042","08:05:30",
        /// then has the quoted Shamsi date, then "ED","08","000".
        /// </summary>
        private List<string> ToSyrilin(List<Traffic> traffics)
        {
            List<string> lst = new List<string>();
            foreach (var item in traffics)
            {
                string mode = "ED";
                // With JustNormalTraffic set, every record is written as ED whatever its type.
                if (!Properties.Settings.Default.JustNormalTraffic)
                {
                    switch (item.TrafficType)
                    {
                        case TrafficType.Normal:
                            mode = "ED";
                            break;
                        case TrafficType.Enter:
                            mode = "E2";
                            break;
                        case TrafficType.Exit:
                            mode = "EB";
                            break;
                        case TrafficType.Mission:
                            mode = "CC";
                            break;
                        case TrafficType.Vacation:
                            mode = "EC";
                            break;
                        case TrafficType.ServiceDelay:
                            mode = "CA";
                            break;
                        // Custom, and any type not listed, keeps the default ED.
                        case TrafficType.Custom:
                            mode = "ED";
                            break;
                    }
                }
                // The colons in the time format are escaped because TimeSpan custom formats accept
                // them only as literals.
                string lineItem = string.Format("\"{0:D10}\",\"{1:hh\\:mm\\:ss}\",", item.PersonelCode, item.DateTime.TimeOfDay) +
                string.Format("\"{0:yyyy/MM/dd}\",\"{1}\",\"08\",\"000\"", ShamsiDate.FromGregorian(item.DateTime), mode);
                lst.Add(lineItem);
            }
            return lst;
        }

        /// <summary>
        /// Reverse of the mode mapping in ToSyrilin; unknown codes, and every code when
        /// JustNormalTraffic is set, become Normal, so Custom cannot be read back.
        /// </summary>
        private TrafficType FromSyrilin(string trafficType)
        {
            var result = TrafficType.Normal;
            if (!Properties.Settings.Default.JustNormalTraffic)
            {
                switch (trafficType)
                {
                    case "E2":
                        result = TrafficType.Enter;
                        break;
                    case "EB":
                        result = TrafficType.Exit;
                        break;
                    case "CC":
                        result = TrafficType.Mission;
                        break;
                    case "EC":
                        result = TrafficType.Vacation;
                        break;
                    case "CA":
                        result = TrafficType.ServiceDelay;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same line format as ToSyrilin for a single record; the two must be kept in step or files
        /// written by one will not match the other.
        /// </summary>
        private string ToSyrilin1(Traffic traffic)
        {
            string result = "";
            string mode = "ED";
            if (!Properties.Settings.Default.JustNormalTraffic)
            {
                switch (traffic.TrafficType)
                {
                    case TrafficType.Normal:
                        mode = "ED";
                        break;
                    case TrafficType.Enter:
                        mode = "E2";
                        break;
                    case TrafficType.Exit:
                        mode = "EB";
                        break;
                    case TrafficType.Mission:
                        mode = "CC";
                        break;
                    case TrafficType.Vacation:
                        mode = "EC";
                        break;
                    case TrafficType.ServiceDelay:
                        mode = "CA";
                        break;
                    case TrafficType.Custom:
                        mode = "ED";
                        break;
                }
            }
            result = string.Format("\"{0:D10}\",\"{1:hh\\:mm\\:ss}\",", traffic.PersonelCode, traffic.DateTime.TimeOfDay) + 
                string.Format("\"{0:yyyy/MM/dd}\",\"{1}\",\"08\",\"000\"", ShamsiDate.FromGregorian(traffic.DateTime), mode);
            return result;
        }


        #endregion

        #region SelectedItemsChangedCommand

        /// <summary>
        /// Command bound to selection changes; it holds the list shared with SelectedDevices and
        /// refills it from the command parameter.
        /// </summary>
        private class SelectedItemsChangedCommand : ICommand
        {

            private List<DeviceItemModel> prvSelectedDevices;


            public SelectedItemsChangedCommand(List<DeviceItemModel> selectedDevices)
            {
                prvSelectedDevices = selectedDevices;
            }

            /// <summary>
            /// Never raised, since CanExecute always returns true.
            /// </summary>
            event EventHandler ICommand.CanExecuteChanged
            {
                add { }
                remove { }
            }

            bool ICommand.CanExecute(object parameter)
            {
                return true;
            }


            /// <summary>
            /// The parameter must be an IList whose items are all DeviceItemModel, since Cast
            /// throws on any other item. Clearing and refilling in place keeps every holder of the
            /// list up to date.
            /// </summary>
            void ICommand.Execute(object parameter)
            {
                prvSelectedDevices.Clear();
                prvSelectedDevices.AddRange(((System.Collections.IList)parameter).Cast<DeviceItemModel>());
            }

        }

        #endregion
    }
}
