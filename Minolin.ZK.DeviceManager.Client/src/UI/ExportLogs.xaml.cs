/*
 * Window that fetches attendance logs from one device through the IPC service and writes the
 * checked ones to a text file in one of three layouts. The get-logs handler asks the service for
 * the device's logs over a date range, then reads the records from Utility.TempFile on a worker
 * thread into the view model's list, all checked. Grid selection and the view model's SelectAll
 * tri-state drive each other: selecting rows sets SelectAll from their checked state, and changing
 * SelectAll sets the selected rows. Export joins the checked logs with the configured devices to
 * get each device's name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Solmevel;
using Solmevel.Localization;
using Microsoft.Win32;
using Minolin.ZK.DeviceManager.Client.Common;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;

namespace Minolin.ZK.DeviceManager.Client.UI
{
    public partial class ExportLogs : Window
    {
        private ExportLogsViewModel prvViewModel;
        private IpcZkWcfClient prvWcfClient;
        /// <summary>
        /// Set only while the selection handler writes SelectAll, so the PropertyChanged handler
        /// can ignore that write and leave the rows' checkboxes alone.
        /// </summary>
        private bool prvSuppressChange = false;


        public ExportLogs(IpcZkWcfClient service)
        {
            InitializeComponent();
            prvWcfClient = service;
            prvViewModel = new ExportLogsViewModel();
            this.DataContext = prvViewModel;
            prvViewModel.PropertyChanged += new PropertyChangedEventHandler(prvViewModel_PropertyChanged);

            // The same Devices list is joined at export time to supply each log's device name.
            uxDevicesComboBox.ItemsSource = ApplicationSettings.Instance.Devices;
        }

        private void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null SelectAll, meaning the selected rows disagree, leaves every row as it is.
            if (e.PropertyName == "SelectAll" && !prvSuppressChange)
            {
                if (prvViewModel.SelectAll.HasValue)
                {
                    // Applies only to the grid's selected rows, not to every loaded log.
                    foreach (AttendanceLog log in uxAttendanceListDataGrid.SelectedItems)
                    {
                        log.IsChecked = prvViewModel.SelectAll.Value;
                    }
                }
            }
        }

        private void uxExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Export needs at least one checked log; a null or empty list gets the same message.
            if (prvViewModel.AttendanceLogs == null || prvViewModel.AttendanceLogs.Count == 0 || !prvViewModel.AttendanceLogs.Any(n => n.IsChecked))
            {
                MessageBox.Show("لطفا حداقل یک مورد را انتخاب نمایید.", "پیام", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                return;
            }

            var sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.DefaultExt = ".txt";
            sfd.OverwritePrompt = true;
            sfd.RestoreDirectory = true;
            sfd.Title = "ارسال تردد ها";
            sfd.ValidateNames = true;
            sfd.Filter = "Text Files|*.txt";
            var success = sfd.ShowDialog();
            // ShowDialog returns null or false when the user cancels, and nothing is written then.
            if (success.HasValue && success.Value)
            {
                StringBuilder text = new StringBuilder();
                // IsOldFormat is tested before IsZKFormat; when neither is set, the quoted
                // complete layout in the last branch is used.
                if (prvViewModel.IsOldFormat)
                {
                    // The inner join drops any checked log whose DeviceID matches no configured
                    // device, and repeats a log once per match if device IDs repeat.
                    foreach (var log in prvViewModel.AttendanceLogs.Where(n => n.IsChecked).Join(ApplicationSettings.Instance.Devices, n => n.DeviceID, n => n.DeviceID, (m, n) => new { Item = m, Name = n.Name }))
                    {
                        var perDate = ShamsiDate.FromGregorian(log.Item.DateTime);
                        text.Append("\"");
                        string id = log.Item.UserID.ToString("D4");
                        // Keeps the last four digits: UserID 7 gives "0007", and 12345 gives
                        // "12345", then "2345".
                        if (id.Length > 4)
                        {
                            id = id.Substring(id.Length - 4);
                        }
                        // One line per log: "id","HHmm","yyMMdd" of the Shamsi date (year 1402
                        // gives "02"), the converted in/out code as two hex digits (10 gives
                        // "0A"), and the device name zero-padded to three ("5" gives "005").
                        text.Append(id).Append("\",\"").Append(log.Item.DateTime.ToString("HHmm", Utility.EnCulture))
                            .Append("\",\"").Append(perDate.Year.ToString("D4").Substring(2)).Append(perDate.Month.ToString("D2"))
                            .Append(perDate.Day.ToString("D2"))
                            .Append("\",\"").Append(Utility.ConvertInOut(log.Item.InOutMode).ToString("X2"))
                            .Append("\",\"").Append(log.Name.PadLeft(3, '0')).AppendLine("\"");
                    }

                }
                else if (prvViewModel.IsZKFormat)
                {
                    foreach (var log in prvViewModel.AttendanceLogs.Where(n => n.IsChecked).Join(ApplicationSettings.Instance.Devices, n => n.DeviceID, n => n.DeviceID, (m, n) => new { Item = m, Name = n.Name }))
                    {
                        // Right-aligns the ID in nine characters, so 42 becomes seven spaces then
                        // "42"; longer IDs are not cut.
                        string UserID = log.Item.UserID.ToString().PadLeft(9, ' ');
                        // Tab-separated layout: ID, Gregorian timestamp, device ID as three
                        // digits, the raw in/out and verify mode numbers, and a trailing 0; the
                        // joined device name is not used here.
                        text.Append(UserID).Append("\t").Append(log.Item.DateTime.ToString("yyyy-MM-dd HH:mm:ss", Utility.EnCulture)).Append("\t")
                         .Append(log.Item.DeviceID.ToString("D3")).Append("\t").Append((int)(log.Item.InOutMode)).Append("\t").Append((int)(log.Item.VerifyMode)).Append("\t")
                         .AppendLine("0");
                    }
                }
                else
                {
                    foreach (var log in prvViewModel.AttendanceLogs.Where(n => n.IsChecked).Join(ApplicationSettings.Instance.Devices, n => n.DeviceID, n => n.DeviceID, (m, n) => new { Item = m, Name = n.Name }))
                    {
                        var perDate = ShamsiDate.FromGregorian(log.Item.DateTime);
                        text.Append("\"");
                        string id = log.Item.UserID.ToString("D10");
                        // Same truncation as the old layout, but to the last ten digits.
                        if (id.Length > 10)
                        {
                            id = id.Substring(id.Length - 10);
                        }
                        // Complete layout: quoted ten-digit ID, HH:mm:ss time, Shamsi date as
                        // yyyy/MM/dd, hex in/out code, a fixed "08" field, and the padded device
                        // name.
                        text.Append(id).Append("\",\"").Append(log.Item.DateTime.ToString("HH:mm:ss", Utility.EnCulture))
                            .Append("\",\"").Append(perDate.Year.ToString("D4"))
                            .Append('/').Append(perDate.Month.ToString("D2"))
                            .Append('/').Append(perDate.Day.ToString("D2"))
                            .Append("\",\"").Append(Utility.ConvertInOut(log.Item.InOutMode).ToString("X2"))
                            .Append("\",\"").Append("08")
                            .Append("\",\"").Append(log.Name.PadLeft(3, '0')).AppendLine("\"");
                    }

                }
                // A write failure is logged and shown in the status bar, and the success message
                // is skipped.
                try
                {
                    File.WriteAllText(sfd.FileName, text.ToString(), Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Export File Error:", ex, LoggingLevel.Normal);
                    prvViewModel.StatusMessage = "نوشتن فایل با خطا مواجه شد.";
                    return;
                }

                prvViewModel.StatusMessage = "نوشتن فایل با موفقیت انجام شد.";
            }

        }

        private void uxExitButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private async void uxGetLogsButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedDeviceID.HasValue)
            {
                DateTime? start, end;
                if (prvViewModel.IsToday)
                {
                    // Today mode passes one day as both bounds; otherwise FromDate and ToDate pass
                    // through unchanged and may be null.
                    start = end = DateTime.Today;
                }
                else
                {
                    start = prvViewModel.FromDate;
                    end = prvViewModel.ToDate;
                }
                // NoProgress is false only while the request and the file read run, and is set
                // back after every outcome, including caught exceptions.
                prvViewModel.NoProgress = false;
                prvViewModel.StatusMessage = "در حال دریافت اطلاعات...";
                GetDeviceLogsResultData data = null;
                try
                {
                    // The reply carries the outcome in data.Result; on success or DataError the
                    // records are then read from Utility.TempFile.
                    data = await prvWcfClient.ClientChannel.GetDeviceLogs(prvViewModel.SelectedDeviceID.Value, start, end);
                }
                catch (System.ServiceModel.EndpointNotFoundException)
                {
                    prvViewModel.StatusMessage = "سرویس دستگاهها یافت نشد.";
                }
                catch (Exception ex)
                {
                    prvViewModel.StatusMessage = "خطای ناشناخته.";
                    Program.Logger.AddLog("Export to file error.", ex, LoggingLevel.Normal);
                }
                // data stays null after either caught exception, so the switch is skipped and the
                // status message set in the catch remains.
                if (data != null)
                {
                    switch (data.Result)
                    {
                        case OperationResult.NotConnected:
                            prvViewModel.StatusMessage = "اتصال با دستگاه برقرار نشده است.";
                            break;
                        case OperationResult.TimeOut:
                            prvViewModel.StatusMessage = "ارتباط با دستگاه با مشکل مواجه شد.";
                            break;
                        case OperationResult.Success:
                        // DataError still loads whatever records can be read, with a warning in
                        // the status bar.
                        case OperationResult.DataError:
                            if (data.Result == OperationResult.DataError)
                            {
                                prvViewModel.StatusMessage = ".بعضی از اطلاعات دستگاه خراب شده است";
                            }
                            else
                            {
                                prvViewModel.StatusMessage = "";
                            }
                            // Parsing runs on a worker thread, and awaiting it resumes on the UI
                            // thread, where the list is assigned.
                            prvViewModel.AttendanceLogs = await Task.Run(() =>
                            {
                                var result = new List<AttendanceLog>();
                                AttendanceLog current;
                                try
                                {
                                    // FileShare.None keeps the temp file exclusive while reading;
                                    // if opening or reading fails, the records read so far are
                                    // still returned.
                                    using (FileStream stream = new FileStream(Utility.TempFile, FileMode.Open, FileAccess.Read, FileShare.None))
                                    {
                                        using (StreamReader reader = new StreamReader(stream))
                                        {
                                            string line = string.Empty;
                                            // Reads until Utility.Read returns false; each record
                                            // starts checked, so an export without changes
                                            // includes all of them.
                                            while (Utility.Read(reader, out current, out line))
                                            {
                                                current.IsChecked = true;
                                                result.Add(current);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Program.Logger.AddLog("Faild to read logs 1", ex, LoggingLevel.Normal);
                                    // Inside Task.Run, the window's Dispatcher runs the message
                                    // box on the UI thread.
                                    this.Dispatcher.Invoke(new Action(() => { MessageBox.Show("دریافت ترددها با خطا مواجه شد."); }));
                                }
                                return result;
                            });
                            break;
                        default:
                            // Any other result code gets a generic internal error message.
                            prvViewModel.StatusMessage = "خطای داخلی";
                            break;
                    }
                }
                prvViewModel.NoProgress = true;
            }
            else
            {
                MessageBox.Show("لطفا یک دستگاه را انتخاب نمایید.", "پیام", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
        }

        private void uxAttendanceListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Groups the selected rows by IsChecked: one group means they all agree and SelectAll
            // takes that value, while two groups or an empty selection give null.
            var groupedSelectedItem = uxAttendanceListDataGrid.SelectedItems.Cast<AttendanceLog>().GroupBy(n => n.IsChecked)
                .Select(n => new { Key = n.Key }).ToList();

            // The flag must be cleared after the write; left set, later SelectAll changes by the
            // user would no longer reach the rows.
            prvSuppressChange = true;
            if (groupedSelectedItem.Count == 1)
            {
                prvViewModel.SelectAll = groupedSelectedItem[0].Key;
            }
            else
            {
                prvViewModel.SelectAll = null;
            }
            prvSuppressChange = false;
        }
    }
}
