/*
 * Lets the user read one device's clock and set the date and time of one or more devices through
 * the WCF client passed in. The window binds to a DeviceSettingsViewModel: fetches update its
 * status message, old date-time and busy flag, and the OK handler reads its mode, date and time.
 * Reading the clock only works for a single device, so with several devices the refresh button is
 * disabled and the load-time fetch does nothing. Setting the time sends one request per device at
 * once and marks failed devices in the caller's list.
 */
using Solmevel.Localization;
using Minolin.ZK.DeviceManager.Client.Common;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MessageBox = System.Windows.MessageBox;

namespace Minolin.ZK.DeviceManager.Client.UI
{
    public partial class DeviceSettings : Window
    {
        /// <summary>
        /// Shared with the caller: the OK handler writes failure text into these same DeviceData
        /// objects, matching results to them by index.
        /// </summary>
        private List<DeviceData> prvDeviceDatas;
        private DeviceSettingsViewModel prvViewModel;
        private IpcZkWcfClient prvSWcfClient;
        public DeviceSettings(IpcZkWcfClient wcfClient, List<DeviceData> deviceDatas)
        {
            prvDeviceDatas = deviceDatas;
            prvSWcfClient = wcfClient;
            InitializeComponent();
            prvViewModel = new DeviceSettingsViewModel();
            this.DataContext = prvViewModel;
            // Refresh is disabled for several devices because GetDeviceDateTime only reads a clock
            // when exactly one device is given.
            if (deviceDatas.Count > 1)
            {
                uxRefreshButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Builds the target time, sends it, and closes only when the calls returned results; an
        /// invalid entry or a thrown call leaves the window open.
        /// </summary>
        private async void uxOkButton_Click(object sender, RoutedEventArgs e)
        {
            DateTime? newDate = null;
            // In system mode, the PC's clock at the moment OK is pressed is sent.
            if (prvViewModel.SystemDateTime)
            {
                newDate=DateTime.Now;
            }
            else
            {
                // Time is checked before date, so when both are missing only the time error is
                // shown, and nothing is sent either way.
                if (!prvViewModel.NewTime.HasValue)
                {
                    MessageBox.Show("مقدار ساعت معتبر نمی باشد", "خطا", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                }
                else if (!prvViewModel.NewDate.HasValue)
                {
                    MessageBox.Show("مقدار تاریخ معتبر نمی باشد", "خطا", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                }
                else
                {
                    var t = ShamsiDate.FromGregorian(prvViewModel.NewDate.Value);
                    // A converted year below 100 is treated as a shortened year: 1300 years are
                    // added to the entered date, and the view model's NewDate is rewritten with
                    // the result.
                    if (t.Year < 100)
                    {
                        prvViewModel.NewDate = prvViewModel.NewDate.Value.AddYears(1300);
                    }
                    // Only the hours, minutes and seconds of NewTime are added to the date value;
                    // for example, 14:30:05 adds 14 h 30 min 5 s.
                    newDate = prvViewModel.NewDate.Value + new TimeSpan(prvViewModel.NewTime.Value.Hours, prvViewModel.NewTime.Value.Minutes, prvViewModel.NewTime.Value.Seconds);
                }
            }
            if (newDate.HasValue)
            {
                OperationResultData[] results = null;
                try
                {
                    // All devices are set concurrently. Task.WhenAll returns results in the same
                    // order as prvDeviceDatas, which the index loop below relies on, and it throws
                    // if any call throws, leaving results null.
                    results = await Task.WhenAll(prvDeviceDatas.Select(n => prvSWcfClient.ClientChannel.SetDeviceDateTime(n.DeviceID, newDate.Value)));
                }
                catch (Exception ee)
                {
                    Program.Logger.AddLog("Get Device DateTime Error:", ee);
                    prvViewModel.StatusMessage = "ارسال تنظیمات با خطا مواجه شد.";
                }
                if (results != null)
                {
                    // A partial failure is reported in one dialog, and each failed device then
                    // gets a not-connected message in the shared list.
                    if (results.Any(n => n.Result != OperationResult.Success))
                    {
                        MessageBox.Show("ارسال تنظیم بعضی از دستگاهها با خطا مواجه شد. نتیجه را در لیست اصلی خواهید دید.", "اطلاع", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                        for (int i = 0; i < prvDeviceDatas.Count; i++)
                        {
                            if (results[i].Result != OperationResult.Success)
                            {
                                prvDeviceDatas[i].Operation = "اتصال با دستگاه برقرار نشده است.";
                            }
                        }
                    }
                    // Reached with or without failures; with zero devices the result array is
                    // empty and the window simply closes.
                    Close();
                }
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GetDeviceDateTime();
        }

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            GetDeviceDateTime();
        }

        /// <summary>
        /// As an async void method, every exception is caught here. NotInProgress marks the view
        /// busy during the call and returns to true on every outcome.
        /// </summary>
        private async void GetDeviceDateTime()
        {
            if (prvDeviceDatas.Count == 1)
            {
                prvViewModel.NotInProgress = false;
                prvViewModel.StatusMessage = "در حال دریافت اطلاعات...";
                GetDeviceDateTimeResultData data = null;
                try
                {
                    data = await prvSWcfClient.ClientChannel.GetDeviceDateTime(prvDeviceDatas[0].DeviceID);
                }
                catch (System.ServiceModel.EndpointNotFoundException)
                {
                    prvViewModel.StatusMessage = "سرویس دستگاهها یافت نشد.";
                }
                catch (Exception ee)
                {
                    prvViewModel.StatusMessage = "دریافت اطلاعات با خطا مواجه شد...";
                    Program.Logger.AddLog("Get Device DateTime Error:", ee);
                }
                // data stays null after an exception, which keeps the error status already set.
                if (data != null)
                {
                    switch (data.Result)
                    {
                        case OperationResult.NotConnected:
                            prvViewModel.StatusMessage = "اتصال با دستگاه برقرار نشده است.";
                            prvViewModel.OldDateTime = null;
                            break;
                        case OperationResult.TimeOut:
                            prvViewModel.StatusMessage = "ارتباط با دستگاه با مشکل مواجه شد.";
                            prvViewModel.OldDateTime = null;
                            break;
                        case OperationResult.Success:
                            prvViewModel.StatusMessage = "";
                            // Only success shows the device's time; every other outcome clears
                            // OldDateTime so a stale value is not left on screen.
                            prvViewModel.OldDateTime = data.DateTime;
                            break;
                        default:
                            prvViewModel.StatusMessage = "خطای داخلی";
                            prvViewModel.OldDateTime = null;
                            break;
                    }
                }
                prvViewModel.NotInProgress = true;
            }
        }


    }
}
