/*
 * Drives a live traffic monitor window. The constructor starts a chain of paged loads: every
 * device page, then every employee page, then the registered callback list. Each step starts the
 * next from its completion handler. The last step registers this client's callback address if the
 * server lacks it, then opens the local ApplicationCallback host. Each traffic event is resolved
 * to names through the two caches filled by the loads, fetching single missing records on demand.
 * The event is then appended to a bounded list bound to the window.
 */
namespace Minolin.DeviceConsole.UI {
    using Solmevel;
    using Solmevel.ServiceModel;
    using Solmevel.Presentation.Controls;
    using Solmevel.Presentation;
    using Minolin.DeviceConsole.ClientSocket;
    using Minolin.DeviceConsole.Resource.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows;
    using System.Xml;
    using Minolin.Presentation.Controls;
    using System.Windows.Media.Imaging;
    using System.IO;

    public class OnlineTrafficViewModel : PresentationEntity {

        /// <summary>
        /// Window whose busy indicator, data grid and scroll viewer are driven directly from the
        /// handlers.
        /// </summary>
        private OnlineTraffic prvWindow;
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Device cache keyed by device ID, filled page by page at startup and extended when a
        /// traffic event names an unseen device.
        /// </summary>
        private SortedDictionary<int, Device> prvDevices;
        /// <summary>
        /// Employee cache keyed by employee code, filled the same way as the device cache.
        /// </summary>
        private SortedDictionary<long, Employee> prvEmployee;
        /// <summary>
        /// Local service host that raises OnTrafficReceived; stays null when no online traffic
        /// address is configured.
        /// </summary>
        private ApplicationCallback prvApplicationCallback;
        /// <summary>
        /// Display names indexed by the numeric traffic type of each event.
        /// </summary>
        private string[] prvTrafficTypes;

        public OnlineTrafficViewModel(OnlineTraffic mw) {
            this.prvWindow = mw;
            this.IsListChecked = true;
            this.IsImageChecked = false;
            this.prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            this.prvClientSocket.GetDevicesCompleted += prvClientSocket_GetDevicesCompleted;
            this.prvClientSocket.GetSummaryEmployeesCompleted += prvClientSocket_GetSummaryEmployeesCompleted;
            this.prvClientSocket.GetCallbacksCompleted += prvClientSocket_GetCallbacksCompleted;
            // Starts the load chain at page 1; the last argument comes back as UserState and is
            // read as the page just fetched.
            this.prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, 1, 1);
            this.TrafficViewList = new ObservableCollection<OnlineTrafficDataModel>();
            // The caches and list are assigned before the address check, so they exist even when
            // the constructor returns early below.
            this.prvDevices = new SortedDictionary<int, Device>();
            this.prvEmployee = new SortedDictionary<long, Employee>();
            string urlCallBack = string.Empty;

            // Without an address no callback host is built and the Closing handler is not
            // attached; the load chain still runs, and the callbacks handler returns when it finds
            // the host null.
            if (ApplicationSettings.Instance.OnlineTrafficAddress.HasValue)
            {
                urlCallBack = string.Format("http://{0}", ApplicationSettings.Instance.OnlineTrafficAddress);
            }
            else
            {
                this.MessageError = "Address Online Service Is Empty Please Go To Configoration And Set Address.";
                return;
            }

            if (ApplicationSettings.Instance.OnlineTrafficPort.HasValue)
            {
                urlCallBack += string.Format(":{0}", ApplicationSettings.Instance.OnlineTrafficPort);
            }

            // Message, buffer and reader quotas are raised to int.MaxValue and the receive timeout
            // to one hour for the callback host.
            BindingOptionsClass bo = new BindingOptionsClass();
            bo.MaxBufferSize = int.MaxValue;
            bo.MaxBufferPoolSize = 2147483647L;
            bo.MaxReceivedMessageSize = 2147483647L;
            bo.ReaderQuotas = new XmlDictionaryReaderQuotas();
            bo.ReaderQuotas.MaxArrayLength = int.MaxValue;
            bo.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            bo.ReceiveTimeout = new TimeSpan(1, 0, 0);
            var so = new ServiceOptionsClass();
            so.IncludeExceptionDetail = true;
            so.EnableMetaData = true;
            this.prvApplicationCallback = new ApplicationCallback(urlCallBack, bo, so);
            this.prvApplicationCallback.OnTrafficReceived += PrvApplicationCallback_OnTrafficReceived;
            // Split on '/', so position n in the resource string names traffic type n.
            this.prvTrafficTypes = Resources.TrafficTypes.Split('/');

            // Unsubscribes before closing the host so no event arrives during shutdown; any
            // failure is logged and swallowed so the window still closes.
            prvWindow.Closing += (object s, CancelEventArgs o) => {
                try {
                    this.prvApplicationCallback.OnTrafficReceived -= PrvApplicationCallback_OnTrafficReceived;
                    this.prvApplicationCallback.Close();
                }
                catch (Exception ex) {
                    Program.Logger.AddLog("Can not Close Server Wcf", ex);
                }
            };
        }

        /// <summary>
        /// Final step of the startup chain, requested only after the last employee page.
        /// </summary>
        private void prvClientSocket_GetCallbacksCompleted(object sender, ClientSocketClass.GetCallbacksCompletedEventArgs e) {
            if (e.Error == null) {
                try {
                    // Null when the constructor returned early for a missing address.
                    if (this.prvApplicationCallback == null) {
                        return;
                    }
                    string urlCallBack = string.Empty;
                    // Rebuilds the URL exactly as the constructor did, because the match below is
                    // an exact string comparison against the registered addresses.
                    urlCallBack = string.Format("http://{0}", ApplicationSettings.Instance.OnlineTrafficAddress);

                    if (ApplicationSettings.Instance.OnlineTrafficPort.HasValue) {
                        urlCallBack += string.Format(":{0}", ApplicationSettings.Instance.OnlineTrafficPort);
                    }
                    // Registers only when no callback already has this address; otherwise the host
                    // is opened against the existing registration.
                    if (!e.CallbackInfos.Any(n => n.Address == urlCallBack)) {
                        // Subscribes to every device ID in the cache, which holds all loaded pages
                        // at this point.
                        CallbackInfo cb = new CallbackInfo() {
                            DeviceIDs = this.prvDevices.Select(n => n.Key).ToList(),
                            Address = urlCallBack,
                            Status = true,
                            Description = ""
                        };
                        // Synchronous call; a zero result opens the host and enables monitoring,
                        // any other result is shown through MessageError and the host stays
                        // closed.
                        Result cr = this.prvClientSocket.AddCallback(App.Token, ref cb);
                        if (cr == 0) {
                            this.prvApplicationCallback.Open();
                            IsMonitoringEnable = true;
                        }
                        else {
                            this.MessageError = Helper.GetMessage(cr);
                        }
                    }
                    else {
                        this.prvApplicationCallback.Open();
                        IsMonitoringEnable = true;
                    }
                }
                catch (Exception ex) {
                    // Open or AddCallback failures are only logged, so IsMonitoringEnable stays
                    // false.
                    Program.Logger.AddLog("Cannot open Server WCF", ex);
                }
            }
            else {
                // A transport error ends the chain: the message box is shown and the busy
                // indicator hidden.
                ExMessageBoxWpf.ShowMessageBox(this.prvWindow, Resources.Err_ConnectinonError, Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                this.prvWindow.uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// Handles one pushed traffic record and adds a display row for it; events with null
        /// Traffic are logged and dropped.
        /// </summary>
        private void PrvApplicationCallback_OnTrafficReceived(object sender, Minolin.DeviceConsole.ClientSocket.ApplicationCallback.OnTrafficReceivedEventArgs e) {
            Program.Logger.AddLog("OnTrafficReceived TM--10");
            if (e.Traffic != null) {
                Program.Logger.AddLog(string.Format("OnTrafficReceived TM--10--- TrafficDate:{0} --- EmployeeCode:{1}", e.Traffic.TrafficDate, e.Traffic.EmployeeCode));
                // Defaults remain when a code or ID is missing or the lookup does not return
                // exactly one record.
                string fullName = Resources.Unknown;
                string deviceName = Resources.Err_NotFoundOrRemoved;
                // Cache misses call the server synchronously inside this handler, and a single
                // match is cached so later events for the same code skip the call.
                if (e.Traffic.EmployeeCode.HasValue) {
                    if (this.prvEmployee.ContainsKey(e.Traffic.EmployeeCode.Value))
                        fullName = this.prvEmployee[e.Traffic.EmployeeCode.Value].FullName;
                    else {
                        var count = 0;
                        var includeMemo = false;
                        List<Employee> Employees = null;
                        this.prvClientSocket.GetSummaryEmployees(App.Token, null, e.Traffic.EmployeeCode.Value, null, null, null, null, null, false, 0, out Employees, out count, out includeMemo);
                        if (Employees != null && Employees.Count == 1) {
                            var emp = Employees.First();
                            // Reached only after ContainsKey failed, so the Add cannot hit an
                            // existing key.
                            this.prvEmployee.Add(emp.Code, emp);
                            fullName = emp.FullName;
                        }
                    }
                }
                if (e.Traffic.DeviceID.HasValue) {
                    if (this.prvDevices.ContainsKey(e.Traffic.DeviceID.Value))
                        deviceName = this.prvDevices[e.Traffic.DeviceID.Value].Name;
                    else {
                        var count = 0;
                        var anyDevice = false;
                        List<Device> Devices;
                        // Same cache-or-fetch pattern as for employees, keyed by device ID.
                        this.prvClientSocket.GetDevices(App.Token, e.Traffic.DeviceID.Value, null, null, null, 0, out count, out anyDevice, out Devices);
                        if (Devices != null && Devices.Count == 1) {
                            var dev = Devices.First();
                            this.prvDevices.Add(dev.ID, dev);
                            deviceName = dev.Name;
                        }
                    }
                }
                // Keeps the list at MaxNumberDisplayTraffic by dropping the oldest row before
                // adding; with a limit of 100 and 100 rows, one is removed and the count stays
                // 100.
                if (TrafficViewList.Count == ApplicationSettings.Instance.MaxNumberDisplayTraffic)
                    TrafficViewList.Remove(TrafficViewList.First());
                TrafficViewList.Add(new OnlineTrafficDataModel() {
                    Date = e.Traffic.TrafficDate,
                    DeviceName = deviceName,
                    FaceShot = ConvertByteToImageSource(e.Traffic.FaceShot),
                    FullName = fullName,
                    Time = e.Traffic.TrafficDate.TimeOfDay,
                    IsValid = e.Traffic.IsValid,
                    PersonnelCode = e.Traffic.EmployeeCode?.ToString() ?? "***",
                    TrafficType = prvTrafficTypes[e.Traffic.TrafficType.HasValue ? (int)e.Traffic.TrafficType.Value : 0]
                });
                // Brings the newest row into view in both the grid and its scroll viewer.
                if (IsAutoScrollDown) {
                    this.prvWindow.uxOnline_Datagrid.ScrollIntoView(TrafficViewList.Last());
                    this.prvWindow.uxOnline_Scroll.ScrollToEnd();
                }
            }
        }

        /// <summary>
        /// Second step of the chain; loads employees page by page, then requests the callback list.
        /// </summary>
        private void prvClientSocket_GetSummaryEmployeesCompleted(object sender, ClientSocketClass.GetSummaryEmployeesCompletedEventArgs e) {
            if (e.Error == null) {
                if (e.Result == Result.Done) {
                    if (e.Employees != null) {
                        foreach (var emp in e.Employees) {
                            // Codes must be unique across all pages, since Add throws on a key
                            // already present.
                            this.prvEmployee.Add(emp.Code, emp);
                        }
                    }
                    if (!e.IsLastPage) {
                        // UserState holds the page just fetched because each request passes its
                        // page number twice, as page and as state.
                        int pageNumber = (int)e.UserState;
                        IsEmployeeLoad = true;
                        ELPMessage = string.Format("({0}/{1})", this.prvEmployee.Count, e.TotalRecord);
                        // Percent of records loaded so far: 250 cached out of 1000 total gives
                        // (100.0 / 1000) * 250 = 25.
                        ELProgress = (100.0 / e.TotalRecord) * this.prvEmployee.Count;
                        this.prvClientSocket.GetSummaryEmployeesAsync(App.Token, null, null, null, null, null, null, null, false, pageNumber + 1, pageNumber + 1);
                    }
                    else {
                        IsEmployeeLoad = false;
                        EmployeeLoadingComplete = true;
                        // Requested only after the last employee page, so the registered callback
                        // covers the fully loaded device set.
                        this.prvClientSocket.GetCallbacksAsync(App.Token, null, 0);
                    }
                }
                else {
                    // A non-Done result stops the chain here; no further page and no callback list
                    // are requested.
                    this.MessageError = Resources.EmployeeLoading_ + Helper.GetMessage(e.Result);
                }
            }
            else {
                ExMessageBoxWpf.ShowMessageBox(this.prvWindow, Resources.Err_ConnectinonError, Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                this.prvWindow.uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// First step of the chain; loads devices page by page, then starts the employee load from
        /// page 1.
        /// </summary>
        private void prvClientSocket_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e) {
            if (e.Error == null) {
                if (e.Result == Result.Done) {
                    if (e.Devices != null) {
                        foreach (var dev in e.Devices) {
                            // IDs must be unique across pages, since Add throws on a key already
                            // present.
                            this.prvDevices.Add(dev.ID, dev);
                        }
                    }
                    if (!e.IsLastPage) {
                        int pageNumber = (int)e.UserState;
                        IsDeviceLoad = true;
                        DLPMessage = string.Format("({0}/{1})", this.prvDevices.Count, e.TotalDevices);
                        // Same percent formula as the employee progress, using the device count
                        // and TotalDevices.
                        DLProgress = (100.0 / e.TotalDevices) * this.prvDevices.Count;
                        
                        this.prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, pageNumber + 1, pageNumber + 1);
                    }
                    else {
                        IsDeviceLoad = false;
                        DeviceLoadingComplete = true;
                        this.prvClientSocket.GetSummaryEmployeesAsync(App.Token, null, null, null, null, null, null, null, false, 1, 1);
                    }
                }
                else {
                    // A non-Done result stops the chain, so employees and callbacks are never
                    // loaded.
                    this.MessageError = Resources.DeviceLoading_ + Helper.GetMessage(e.Result);
                }
            }
            else {
                ExMessageBoxWpf.ShowMessageBox(this.prvWindow, Resources.Err_ConnectinonError, Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                this.prvWindow.uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// Decodes image bytes into a BitmapImage; null input or bytes that fail to decode in
        /// EndInit yield null, as the catch swallows the error.
        /// </summary>
        private BitmapImage ConvertByteToImageSource(byte[] image) {
            if (image != null) {
                var ms = new MemoryStream(image);
                BitmapImage source = new BitmapImage();

                try {
                    source.BeginInit();
                    source.StreamSource = ms;
                    source.EndInit();

                    return source;
                }
                catch { }
            }
            return null;
        }

        public bool IsListChecked {
            get { return this.GetValue<bool>("IsListChecked"); }
            set { this.SetValue<bool>("IsListChecked", value); }
        }

        public bool IsImageChecked {
            get { return this.GetValue<bool>("IsImageChecked"); }
            set { this.SetValue<bool>("IsImageChecked", value); }
        }

        public ObservableCollection<OnlineTrafficDataModel> TrafficViewList {
            get { return this.GetValue<ObservableCollection<OnlineTrafficDataModel>>("TrafficViewList"); }
            set { this.SetValue<ObservableCollection<OnlineTrafficDataModel>>("TrafficViewList", value); }
        }

        public OnlineTrafficDataModel SelectedTraffic {
            get { return this.GetValue<OnlineTrafficDataModel>("SelectedTraffic"); }
            set { this.SetValue<OnlineTrafficDataModel>("SelectedTraffic", value); }
        }

        public bool IsAutoScrollDown {
            get { return this.GetValue<bool>("IsAutoScrollDown"); }
            set { this.SetValue<bool>("IsAutoScrollDown", value); }
        }

        public string ELPMessage {
            get { return this.GetValue<string>("ELPMessage"); }
            set { this.SetValue<string>("ELPMessage", value); }
        }

        public string DLPMessage {
            get { return this.GetValue<string>("DLPMessage"); }
            set { this.SetValue<string>("DLPMessage", value); }
        }

        public bool IsEmployeeLoad {
            get { return this.GetValue<bool>("IsEmployeeLoad"); }
            set { this.SetValue<bool>("IsEmployeeLoad", value); }
        }

        public bool IsDeviceLoad {
            get { return this.GetValue<bool>("IsDeviceLoad"); }
            set { this.SetValue<bool>("IsDeviceLoad", value); }
        }

        public bool DeviceLoadingComplete {
            get { return this.GetValue<bool>("DeviceLoadingComplete"); }
            set { this.SetValue<bool>("DeviceLoadingComplete", value); }
        }

        public bool EmployeeLoadingComplete {
            get { return this.GetValue<bool>("EmployeeLoadingComplete"); }
            set { this.SetValue<bool>("EmployeeLoadingComplete", value); }
        }

        public bool IsMonitoringEnable {
            get { return this.GetValue<bool>("IsMonitoringEnable"); }
            set { this.SetValue<bool>("IsMonitoringEnable", value); }
        }

        public double ELProgress {
            get { return this.GetValue<double>("ELProgress"); }
            set { this.SetValue<double>("ELProgress", value); }
        }

        public double DLProgress {
            get { return this.GetValue<double>("DLProgress"); }
            set { this.SetValue<double>("DLProgress", value); }
        }

        public string MessageError {
            get { return this.GetValue<string>("MessageError"); }
            // Also sets IsMessage, which is true for any non-empty message and false for null or
            // empty.
            set { this.SetValue<string>("MessageError", value); this.IsMessage = !string.IsNullOrEmpty(value); }
        }

        public bool IsMessage {
            get { return this.GetValue<bool>("IsMessage"); }
            // Private setter: only the MessageError setter changes it.
            private set { this.SetValue<bool>("IsMessage", value); }
        }

        /// <summary>
        /// Empties the displayed rows only; the device and employee caches are kept.
        /// </summary>
        private void ClearLogs() {
            this.TrafficViewList.Clear();
        }
    }
}
