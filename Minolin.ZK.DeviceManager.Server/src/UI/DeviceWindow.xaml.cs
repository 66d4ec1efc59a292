/*
 * Two WPF dialogs and a view model that work on the shared device list in
 * GlobalData.Settings.Devices. DeviceWindow edits the object returned by Clone (or a new record)
 * and checks name, serial number and device number against that list. Only on a clean OK does it
 * add the record or load its values into the stored entry. ExportLogsWindow asks the service
 * channel for one device's attendance logs and lets the user check rows, with a three-state
 * "select all" tied to the grid selection. It writes the checked rows to a text file in one of two
 * quoted, comma-separated layouts. ExportLogsViewModel holds that window's state as named values
 * on DataEntity, and the window reacts to its PropertyChanged events.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Solmevel;

namespace Minolin.ZK.DeviceManager.Server.UI {
    public partial class DeviceWindow : Window {
        /// <summary>
        /// Working record bound as DataContext; for an existing device it is the Clone result, not
        /// the passed item, so the stored entry changes only through Load in the OK handler.
        /// </summary>
        private Model.DeviceData prvDeviceData;
        /// <summary>
        /// Bound to uxErrorContainer; the OK handler fills it and HideError empties it on any later
        /// edit.
        /// </summary>
        private ObservableCollection<ErrorItem> prvErrors;

        public DeviceWindow(Model.DeviceData item) {
            this.InitializeComponent();

            this.prvErrors = new ObservableCollection<ErrorItem>();
            this.uxErrorContainer.ItemsSource = this.prvErrors;

            // A null item means a new device, whose ID is proposed as the highest existing ID plus
            // one: IDs 1, 4 and 7 give 8, and an empty list gives 1. The ID box stays editable.
            if (item == null) {
                this.prvDeviceData = new Model.DeviceData();
                if (GlobalData.Settings.Devices.Count == 0) {
                    this.prvDeviceData.DeviceID = 1;
                } else {
                    this.prvDeviceData.DeviceID = GlobalData.Settings.Devices.Max(n => n.DeviceID) + 1;
                }
            } else {
                this.prvDeviceData = (Model.DeviceData)item.Clone();
                // Locking the ID also marks edit mode: the OK handler reads IsReadOnly to skip the
                // duplicate-ID check, which would otherwise match the device's own stored entry.
                this.uxDeviceIDTextBox.IsReadOnly = true;
            }
            // Subscribed only after the initial ID is set, so that setup cannot trigger HideError.
            this.prvDeviceData.PropertyChanged += this.prvDeviceData_PropertyChanged;
            this.DataContext = this.prvDeviceData;
        }

        /// <summary>
        /// Any edit removes the shown errors, so messages from the last OK press do not stay once
        /// the user changes a field.
        /// </summary>
        private void prvDeviceData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            this.HideError();
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
        }

        private void uxOkButton_Click(object sender, RoutedEventArgs e) {
            // Detached during validation because trimming writes Name and SerialNumber back; if
            // those writes raised PropertyChanged, HideError would clear errors already collected.
            this.prvDeviceData.PropertyChanged -= this.prvDeviceData_PropertyChanged;
            if (this.prvDeviceData.Name == null || this.prvDeviceData.Name.Trim() == "") {
                // The title is the label resource minus its last character.
                this.prvErrors.Add(new ErrorItem {
                    Title = Properties.Resources.DeviceName.Substring(0, Properties.Resources.DeviceName.Length - 1),
                    Description = Properties.Resources.PleaseEnterValidDeviceName
                });
            } else {
                this.prvDeviceData.Name = this.prvDeviceData.Name.Trim();
                // Entries with the same DeviceID are excluded so an edited device does not clash
                // with itself. String == is ordinal and case-sensitive, so "Gate" and "gate" count
                // as different names.
                if (GlobalData.Settings.Devices.Any(n => n.Name == this.prvDeviceData.Name && n.DeviceID != this.prvDeviceData.DeviceID)) {
                    this.prvErrors.Add(new ErrorItem {
                        Title = Properties.Resources.DeviceName.Substring(0, Properties.Resources.DeviceName.Length - 1),
                        Description = Properties.Resources.OtherDeviceBySameName
                    });
                }
            }

            // Checked even when the name failed, so every problem is listed after one press.
            if (this.prvDeviceData.SerialNumber == null || this.prvDeviceData.SerialNumber.Trim() == "") {
                this.prvErrors.Add(new ErrorItem {
                    Title = Properties.Resources.SerialNumber.Substring(0, Properties.Resources.SerialNumber.Length - 1),
                    Description = Properties.Resources.PleaseEnterValidSerialNumber
                });
            } else {
                this.prvDeviceData.SerialNumber = this.prvDeviceData.SerialNumber.Trim();
                if (GlobalData.Settings.Devices.Any(n => n.SerialNumber == this.prvDeviceData.SerialNumber && n.DeviceID != this.prvDeviceData.DeviceID)) {
                    this.prvErrors.Add(new ErrorItem {
                        Title = Properties.Resources.SerialNumber.Substring(0, Properties.Resources.SerialNumber.Length - 1),
                        Description = Properties.Resources.OtherDeviceBySameSerialNumber
                    });
                }
            }

            // DeviceID is nullable; a missing value is reported instead of being compared.
            if (!this.prvDeviceData.DeviceID.HasValue) {
                this.prvErrors.Add(new ErrorItem {
                    Title = Properties.Resources.DeviceNumber.Substring(0, Properties.Resources.DeviceNumber.Length - 1),
                    Description = Properties.Resources.PleaseEnterValidDeviceNumber
                });
            } else {
                if (!this.uxDeviceIDTextBox.IsReadOnly) {
                    // Only for new devices: the new record is not in the list yet, so any entry
                    // with the same ID is a conflict.
                    if (GlobalData.Settings.Devices.Any(n => n.DeviceID == this.prvDeviceData.DeviceID)) {
                        this.prvErrors.Add(new ErrorItem {
                            Title = Properties.Resources.DeviceNumber.Substring(0, Properties.Resources.DeviceNumber.Length - 1),
                            Description = Properties.Resources.OtherDeviceBySameDeviceNumber
                        });
                    }
                }
            }

            // Reattached before errors are shown, so the next edit hides them.
            this.prvDeviceData.PropertyChanged += this.prvDeviceData_PropertyChanged;
            // On success the record is matched by DeviceID. A new one adds the working object
            // itself; an existing one is updated in place through Load, so the list keeps its
            // instance.
            if (!this.ShowError()) {
                var item = GlobalData.Settings.Devices.FirstOrDefault(n => n.DeviceID == this.prvDeviceData.DeviceID);
                if (item == null) {
                    GlobalData.Settings.Devices.Add(this.prvDeviceData);
                } else {
                    item.Load(this.prvDeviceData);
                }
                // Setting DialogResult closes a window shown with ShowDialog; cancel does the same
                // with false.
                this.DialogResult = true;
            }
        }

        /// <summary>
        /// Only makes the error area visible, never hides it; returns whether any error is pending.
        /// </summary>
        private bool ShowError() {
            if (this.prvErrors.Count > 0) {
                this.uxDummyBorder.Visibility = Visibility.Visible;
                this.uxErrorContainer.Visibility = Visibility.Visible;
            }
            return this.prvErrors.Count > 0;
        }

        private void HideError() {
            this.prvErrors.Clear();
            this.uxDummyBorder.Visibility = Visibility.Collapsed;
            this.uxErrorContainer.Visibility = Visibility.Collapsed;
        }
    }
}
namespace Minolin.ZK.DeviceManager.Server.UI {
    public partial class ExportLogsWindow : Window {
        private ExportLogsViewModel prvViewModel;
        private Common.Ipc.IpcZkWcfClient prvService;
        /// <summary>
        /// Set while the selection handler writes SelectAll, so that write is not taken as a user
        /// toggle that re-checks rows.
        /// </summary>
        private bool prvSuppressChange;

        public ExportLogsWindow(Common.Ipc.IpcZkWcfClient service) {
            this.InitializeComponent();
            this.prvService = service;

            this.prvViewModel = new ExportLogsViewModel();
            this.DataContext = this.prvViewModel;
            this.prvViewModel.PropertyChanged += this.prvViewModel_PropertyChanged;
            this.uxDevicesComboBox.ItemsSource = GlobalData.Settings.Devices;
        }

        private void prvViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // SelectAll acts only on the rows currently selected in the grid, not on every fetched
            // log; a null (mixed) value changes nothing.
            if (e.PropertyName == nameof(this.prvViewModel.SelectAll)) {
                if (!this.prvSuppressChange) {
                    if (this.prvViewModel.SelectAll.HasValue) {
                        foreach (Common.Ipc.AttendanceLog log in this.uxAttendanceListDataGrid.SelectedItems) {
                            log.IsChecked = this.prvViewModel.SelectAll.Value;
                        }
                    }
                }
            }
        }

        private void uxExportButton_Click(object sender, RoutedEventArgs e) {
            // Exporting needs at least one checked log; null or empty arrays get the same message.
            if (this.prvViewModel.AttendanceLogs == null || this.prvViewModel.AttendanceLogs.Length == 0 || !this.prvViewModel.AttendanceLogs.Any(n => n.IsChecked)) {
                _ = MessageBox.Show(Properties.Resources.PleaseSelectAtLeastOnItem, Properties.Resources.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                return;
            }

            Microsoft.Win32.SaveFileDialog save = new Microsoft.Win32.SaveFileDialog() {
                DefaultExt = ".txt",
                OverwritePrompt = true,
                RestoreDirectory = true,
                Title = Properties.Resources.SendTraffics,
                ValidateNames = true,
                Filter = "Text Files|*.txt",
            };

            bool? result = save.ShowDialog();
            if (result.HasValue && result.Value) {
                StringBuilder trafficContent = new StringBuilder();
                // The join drops logs whose DeviceID matches no configured device. Example line:
                // user 7 at 08:05 on Shamsi 1402/03/09, device "5" gives
                // "0007","0805","020309","XX","005", where XX is the hex code below.
                if (this.prvViewModel.IsOldFormat) {
                    foreach ((Common.Ipc.AttendanceLog Item, string DeviceName) item in
                      from m in this.prvViewModel.AttendanceLogs
                      where m.IsChecked
                      join n in GlobalData.Settings.Devices
                      on m.DeviceID equals n.DeviceID
                      select (m, n.Name)) {
                        // The date fields below come from this ShamsiDate, not from the Gregorian
                        // DateTime; only the time uses DateTime.
                        Solmevel.Localization.ShamsiDate shamsi = Solmevel.Localization.ShamsiDate.FromGregorian(item.Item.DateTime);
                        _ = trafficContent.Append("\"");
                        string userID = item.Item.UserID.ToString("D4");
                        // "D4" pads but never shortens, so IDs over four digits keep their last
                        // four: 12345 becomes "2345".
                        if (userID.Length > 4) {
                            userID = userID.Substring(userID.Length - 4);
                        }
                        // InOutMode goes through Common.Utility.ToByteCenter and is written as two
                        // uppercase hex digits. PadLeft only pads the device name; names longer
                        // than three characters stay whole.
                        _ = trafficContent.Append(userID).Append("\",\"").Append(item.Item.DateTime.ToString("HHmm", System.Globalization.CultureInfo.InvariantCulture))
                            .Append("\",\"").Append(shamsi.Year.ToString("D4").Substring(2)).Append(shamsi.Month.ToString("D2")).Append(shamsi.Day.ToString("D2"))
                            .Append("\",\"").Append(Common.Utility.ToByteCenter(item.Item.InOutMode).ToString("X2"))
                            .Append("\",\"").Append(item.DeviceName.PadLeft(3, '0')).AppendLine("\"");
                    }
                } else {
                    foreach ((Common.Ipc.AttendanceLog Item, string DeviceName) item in
                        from m in this.prvViewModel.AttendanceLogs
                        where m.IsChecked
                        join n in GlobalData.Settings.Devices
                        on m.DeviceID equals n.DeviceID
                        select (m, n.Name)) {
                        Solmevel.Localization.ShamsiDate shamsi = Solmevel.Localization.ShamsiDate.FromGregorian(item.Item.DateTime);
                        _ = trafficContent.Append("\"");
                        // The same as the branch above, but with 10 digits, the time with seconds, the
                        // full Shamsi date as yyyy/MM/dd and a fixed "08" before the device name.
                        string userID = item.Item.UserID.ToString("D10");
                        // Same tail rule at ten digits: 42 becomes "0000000042".
                        if (userID.Length > 10) {
                            userID = userID.Substring(userID.Length - 10);
                        }
                        // Example line: "0000000042","08:05:30","1402/03/09","XX","08","005".
                        _ = trafficContent.Append(userID).Append("\",\"").Append(item.Item.DateTime.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture))
                            .Append("\",\"").Append(shamsi.Year.ToString("D4")).Append('/').Append(shamsi.Month.ToString("D2")).Append('/').Append(shamsi.Day.ToString("D2"))
                            .Append("\",\"").Append(Common.Utility.ToByteCenter(item.Item.InOutMode).ToString("X2"))
                            .Append("\",\"").Append("08")
                            .Append("\",\"").Append(item.DeviceName.PadLeft(3, '0')).AppendLine("\"");
                    }
                }
                try {
                    // Encoding.UTF8 makes File.WriteAllText start the file with a byte order mark.
                    File.WriteAllText(save.FileName, trafficContent.ToString(), Encoding.UTF8);
                } catch (Exception ex) {
                    // The failure is logged and shown in the status line; the return keeps the
                    // success message from overwriting it.
                    Program.Logger.AddLog("Export File Error:", ex, Solmevel.LoggingLevel.Normal);
                    this.prvViewModel.StatusMessage = Properties.Resources.ErrorWritingFile;
                    return;
                }
                this.prvViewModel.StatusMessage = Properties.Resources.WritingFileSuccessful;
            }
        }

        private void uxExitButton_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private async void uxGetLogsButton_Click(object sender, RoutedEventArgs e) {
            // Without a selected device no request is sent.
            if (this.prvViewModel.SelectedDeviceID.HasValue) {
                // NoProgress stays false for the whole request; GetDeviceLogsResult or the catch
                // block sets it back to true.
                this.prvViewModel.NoProgress = false;
                this.prvViewModel.StatusMessage = "در حال دریافت اطلاعات...";
                try {
                    Common.Ipc.TrafficResult result;
                    // IsAll sends null bounds and IsToday sends today's date as both bounds. Every
                    // other choice sends FromDate and ToDate as they are, which may be null.
                    if (this.prvViewModel.IsAll) {
                        result = await this.prvService.ClientChannel.GetDeviceLogs(this.prvViewModel.SelectedDeviceID.Value, null, null);
                    } else if (this.prvViewModel.IsToday) {
                        result = await this.prvService.ClientChannel.GetDeviceLogs(this.prvViewModel.SelectedDeviceID.Value, DateTime.Today, DateTime.Today);
                    } else {
                        result = await this.prvService.ClientChannel.GetDeviceLogs(this.prvViewModel.SelectedDeviceID.Value, this.prvViewModel.FromDate, this.prvViewModel.ToDate);
                    }
                    this.GetDeviceLogsResult(result);
                } catch (Exception ex) {
                    // EndpointNotFoundException means the service could not be reached and gets
                    // its own message; only other exceptions are logged.
                    if (ex is System.ServiceModel.EndpointNotFoundException) {
                        this.prvViewModel.StatusMessage = Properties.Resources.DeviceServerNotFound;
                    } else {
                        this.prvViewModel.StatusMessage = Properties.Resources.UnknownError;
                        Program.Logger.AddLog("Error:", ex, Solmevel.LoggingLevel.Normal);
                    }
                    this.prvViewModel.NoProgress = true;
                }
            } else {
                _ = MessageBox.Show(Properties.Resources.PleaseSelectOneDevice, Properties.Resources.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
        }

        private void uxAttendanceListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Collects the distinct IsChecked values among the selected rows. One value sets
            // SelectAll to it; none or both give null. Example: three selected rows with two
            // checked give [true, false], so null.
            var result = this.uxAttendanceListDataGrid.SelectedItems.Cast<Common.Ipc.AttendanceLog>().GroupBy(n => n.IsChecked).Select(n => (n.Key)).ToList();
            this.prvSuppressChange = true;
            this.prvViewModel.SelectAll = (result.Count == 1) ? result[0] : default(bool?);
            this.prvSuppressChange = false;
        }

        /// <summary>
        /// Only Success replaces the log list, and a null list from the service clears it. Other
        /// outcomes keep the previous rows. A result value not listed here leaves the fetching text
        /// as the status.
        /// </summary>
        private void GetDeviceLogsResult(Common.Ipc.TrafficResult result) {
            switch (result.Result) {
                case Common.Ipc.OperationResult.NotConnected:
                    this.prvViewModel.StatusMessage = Properties.Resources.DeviceConnectionFail;
                    break;
                case Common.Ipc.OperationResult.TimeOut:
                    this.prvViewModel.StatusMessage = Properties.Resources.ProblemToDeviceConnection;
                    break;
                case Common.Ipc.OperationResult.Success:
                    this.prvViewModel.StatusMessage = "";
                    this.prvViewModel.AttendanceLogs = result.AttendanceLogs?.ToArray();
                    break;
                case Common.Ipc.OperationResult.Error:
                    this.prvViewModel.StatusMessage = Properties.Resources.InternalError;
                    break;
            }
            this.prvViewModel.NoProgress = true;
        }
    }
}
namespace Minolin.ZK.DeviceManager.Server.UI {
    /// <summary>
    /// Each property is stored by name through GetValue and SetValue on DataEntity. Defaults are
    /// all dates, the old export layout and no progress. The window reads IsAll, IsToday and
    /// IsOldFormat; any other choice falls to the range or the ten-digit layout.
    /// </summary>
    public class ExportLogsViewModel : DataEntity {
        public ExportLogsViewModel() {
            this.ProgressVisibility = Visibility.Hidden;
            this.NoProgress = true;
            this.IsAll = true;
            this.IsOldFormat = true;
        }

        public int? SelectedDeviceID {
            get { return this.GetValue<int?>("SelectedDeviceID"); }
            set { this.SetValue<int?>("SelectedDeviceID", value); }
        }

        public string StatusMessage {
            get { return this.GetValue<string>("StatusMessage"); }
            set { this.SetValue<string>("StatusMessage", value); }
        }

        public Visibility ProgressVisibility {
            get { return this.GetValue<Visibility>("ProgressVisibility"); }
            set { this.SetValue<Visibility>("ProgressVisibility", value); }
        }

        /// <summary>
        /// Replaced as a whole array after each successful fetch; rows carry their own IsChecked
        /// flag.
        /// </summary>
        public Common.Ipc.AttendanceLog[] AttendanceLogs {
            get { return this.GetValue<Common.Ipc.AttendanceLog[]>("AttendanceLogs"); }
            set { this.SetValue<Common.Ipc.AttendanceLog[]>("AttendanceLogs", value); }
        }

        /// <summary>
        /// Three-state: true or false when all selected rows agree, null when they differ or none
        /// are selected.
        /// </summary>
        public bool? SelectAll {
            get { return this.GetValue<bool?>("SelectAll"); }
            set { this.SetValue<bool?>("SelectAll", value); }
        }

        public bool NoProgress {
            get { return this.GetValue<bool>("NoProgress"); }
            set { this.SetValue<bool>("NoProgress", value); }
        }

        public bool IsAll {
            get { return this.GetValue<bool>("IsAll"); }
            set { this.SetValue<bool>("IsAll", value); }
        }

        public bool IsToday {
            get { return this.GetValue<bool>("IsToday"); }
            set { this.SetValue<bool>("IsToday", value); }
        }

        public bool IsRange {
            get { return this.GetValue<bool>("IsRange"); }
            set { this.SetValue<bool>("IsRange", value); }
        }

        public DateTime? FromDate {
            get { return this.GetValue<DateTime?>("FromDate"); }
            set { this.SetValue<DateTime?>("FromDate", value); }
        }

        public DateTime? ToDate {
            get { return this.GetValue<DateTime?>("ToDate"); }
            set { this.SetValue<DateTime?>("ToDate", value); }
        }

        public bool IsOldFormat {
            get { return this.GetValue<bool>("IsOldFormat"); }
            set { this.SetValue<bool>("IsOldFormat", value); }
        }

        public bool IsCompleteFormat {
            get { return this.GetValue<bool>("IsCompleteFormat"); }
            set { this.SetValue<bool>("IsCompleteFormat", value); }
        }

        /// <summary>
        /// Returns a new ExportLogsViewModel when DataEntity asks for an instance.
        /// </summary>
        protected override DataEntity CreateInstance() {
            return new ExportLogsViewModel();
        }
    }
}
