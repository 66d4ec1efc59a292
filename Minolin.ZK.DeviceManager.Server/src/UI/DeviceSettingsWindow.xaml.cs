/*
 * Drives a dialog that reads and sets device clocks over a WCF client channel, with a
 * DeviceSettingsViewModel as its data context. When exactly one device is given, loading fetches
 * and shows its current time. With several devices, refresh is disabled and no reading is made. OK
 * sends each device, in turn, the local clock, an entered date plus time, or one entered part
 * merged with that device's own reading. Any failure keeps the window open with an error message;
 * otherwise it closes. prvSomeError is shared by the three submit loops, and each loop resets it
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Minolin.ZK.DeviceManager.Server.Properties;
using System.Windows;
using Minolin.ZK.DeviceManager.Server.Common.Ipc;
using System.Windows.Controls;
using System.ServiceModel;

namespace Minolin.ZK.DeviceManager.Server.UI
{
    public partial class DeviceSettingsWindow : Window
    {

        /// <summary>
        /// The caller's list. The submit loops enumerate a copy made by ToList, so changing this
        /// list during the awaits does not break enumeration.
        /// </summary>
        private List<int> prvDeviceIDs;
        private DeviceSettingsViewModel prvViewModel;
        private IpcZkWcfClient prvService;
        /// <summary>
        /// Becomes true when any device in the current submit returns a non-Success result or
        /// throws.
        /// </summary>
        private bool prvSomeError;

        public DeviceSettingsWindow(IpcZkWcfClient service, List<int> deviceIDs)
        {
            prvDeviceIDs = deviceIDs;
            prvService = service;
            InitializeComponent();
            prvViewModel = new DeviceSettingsViewModel();
            DataContext = prvViewModel;

            // Refresh and the load-time reading use only the first ID, so refresh is turned off
            // when several devices are selected.
            if(deviceIDs.Count > 1)
            {
                uxRefreshButton.IsEnabled = false;
            }
        }

        private async void uxOkButton_Click(object sender, RoutedEventArgs e)
        {
            // DateTime.Now is read separately in each iteration, so devices later in the list get
            // slightly later times.
            if (prvViewModel.SystemDateTime == true)
            {
                prvSomeError = false;
                foreach (var deviceID in prvDeviceIDs.ToList())
                {
                    // A failure for one device is recorded and the loop still goes on to the
                    // remaining devices.
                    try
                    {
                        var channel = prvService.ClientChannel;
                        if ((await channel.SetDeviceDateTime(deviceID, DateTime.Now)).Result != OperationResult.Success)
                            prvSomeError = true;
                    }
                    catch
                    {
                        prvSomeError = true;
                    }
                }
                if (prvSomeError)
                {
                    prvViewModel.StatusMessage = Minolin.ZK.DeviceManager.Server.Properties.Resources.ErrorSubmittingSettings;
                }
                else
                {
                    Close();
                }
            }
            else
            {
                // Neither part is chosen, so nothing would change; the user is told and the window
                // stays open.
                if (!prvViewModel.ChangeTime && !prvViewModel.ChangeDate)
                {
                    MessageBox.Show(Minolin.ZK.DeviceManager.Server.Properties.Resources.PleaseSelectOneDateMB, Minolin.ZK.DeviceManager.Server.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                }
                else if ((prvViewModel.ChangeTime && prvViewModel.NewTime == null) || (prvViewModel.ChangeDate && prvViewModel.NewDate == null))
                {
                    MessageBox.Show(Minolin.ZK.DeviceManager.Server.Properties.Resources.InvalidClockValueMB, Minolin.ZK.DeviceManager.Server.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                }
                else
                {
                    if (prvViewModel.ChangeTime && prvViewModel.ChangeDate)
                    {
                        prvSomeError = false;
                        foreach (var deviceID in prvDeviceIDs.ToList())
                        {
                            try
                            {
                                var channel = prvService.ClientChannel;
                                // For example, NewDate at midnight plus a NewTime of 14:30 gives
                                // 14:30 on that date. Every device gets the same value.
                                DateTime newValue = prvViewModel.NewDate.Value + prvViewModel.NewTime.Value;
                                if ((await channel.SetDeviceDateTime(deviceID, newValue)).Result != OperationResult.Success)
                                    prvSomeError = true;
                            }
                            catch
                            {
                                prvSomeError = true;
                            }
                        }
                        if (prvSomeError)
                        {
                            prvViewModel.StatusMessage = Minolin.ZK.DeviceManager.Server.Properties.Resources.ErrorSubmittingSettings;
                        }
                        else
                        {
                            Close();
                        }
                    }
                    else
                    {
                        prvSomeError = false;
                        foreach (var deviceID in prvDeviceIDs.ToList())
                        {
                            try
                            {
                                var channel = prvService.ClientChannel;
                                // Only one part changes, so each device's own reading supplies the
                                // other part. If a device reads 08:15 and NewTime is 14:30, it
                                // gets 14:30 on its own date. A null reading makes .Value throw,
                                // which counts as an error.
                                var getResult = await channel.GetDeviceDateTime(deviceID);
                                // A new date keeps the device's time of day; a new time keeps its date.
                                var newDateTime = prvViewModel.ChangeDate
                                    ? prvViewModel.NewDate.Value + (getResult.DateTime.Value).TimeOfDay
                                    : (getResult.DateTime.Value).Date + prvViewModel.NewTime.Value;
                                var setResult = await channel.SetDeviceDateTime(deviceID, newDateTime);
                                if (setResult.Result != OperationResult.Success)
                                    prvSomeError = true;
                            }
                            catch
                            {
                                prvSomeError = true;
                            }
                        }
                        if (prvSomeError)
                        {
                            prvViewModel.StatusMessage = Minolin.ZK.DeviceManager.Server.Properties.Resources.ErrorSubmittingSettings;
                        }
                        else
                        {
                            Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes without sending anything to any device.
        /// </summary>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // With several devices there is no single reading to show, so nothing is fetched.
            if (prvDeviceIDs.Count == 1)
            {
                // Disables the inputs bound to NotInProgress while the read is pending.
                prvViewModel.NotInProgress = false;
                prvViewModel.StatusMessage = Minolin.ZK.DeviceManager.Server.Properties.Resources.GettingInformation;
                try
                {
                    var channel = prvService.ClientChannel;
                    var result = await channel.GetDeviceDateTime(prvDeviceIDs[0]);
                    GetDeviceDateTimeResult(result);
                }
                catch (Exception ex)
                {
                    // An unreachable service gets its own message. Only other exceptions are
                    // logged.
                    if (ex is EndpointNotFoundException)
                    {
                        prvViewModel.StatusMessage = Minolin.ZK.DeviceManager.Server.Properties.Resources.DeviceServerNotFound;
                    }
                    else
                    {
                        prvViewModel.StatusMessage = Minolin.ZK.DeviceManager.Server.Properties.Resources.ErrorGettingInfo;
                        Program.Logger.AddLog("Error:", ex);
                    }
                    // Needed because GetDeviceDateTimeResult, which would otherwise re-enable the
                    // inputs, was not reached.
                    prvViewModel.NotInProgress = true;
                }
            }

        }

        /// <summary>
        /// Maps the read result to the status text and the shown reading, and re-enables the inputs
        /// first. A result value not listed here leaves StatusMessage and OldDateTime as they were.
        /// </summary>
        private void GetDeviceDateTimeResult(DeviceDateTimeResult result)
        {
            prvViewModel.NotInProgress = true;
            switch (result.Result)
            {
                case OperationResult.NotConnected:
                    prvViewModel.StatusMessage = Minolin.ZK.DeviceManager.Server.Properties.Resources.DeviceConnectionFail;
                    prvViewModel.OldDateTime = null;
                    break;
                case OperationResult.TimeOut:
                    prvViewModel.StatusMessage = Minolin.ZK.DeviceManager.Server.Properties.Resources.ProblemToDeviceConnection;
                    prvViewModel.OldDateTime = null;
                    break;
                case OperationResult.Success:
                    // Success clears the in-progress message, and the reading itself is shown
                    // instead.
                    prvViewModel.StatusMessage = "";
                    prvViewModel.OldDateTime = result.DateTime;
                    break;
                case OperationResult.Error:
                    prvViewModel.StatusMessage = Minolin.ZK.DeviceManager.Server.Properties.Resources.InternalError;
                    prvViewModel.OldDateTime = null;
                    break;
            }
        }

        /// <summary>
        /// Re-reads only the first device; it is enabled only when there is exactly one device.
        /// </summary>
        private async void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.NotInProgress = false;
            prvViewModel.StatusMessage = Minolin.ZK.DeviceManager.Server.Properties.Resources.GettingInformation;
            try
            {
                var channel = prvService.ClientChannel;
                var result = await channel.GetDeviceDateTime(prvDeviceIDs[0]);
                GetDeviceDateTimeResult(result);
            }
            catch (Exception ex)
            {
                // Same messages as the load handler, but here other errors are not logged.
                prvViewModel.StatusMessage = ex is EndpointNotFoundException ? Minolin.ZK.DeviceManager.Server.Properties.Resources.DeviceServerNotFound : Minolin.ZK.DeviceManager.Server.Properties.Resources.ErrorGettingInfo;
                prvViewModel.NotInProgress = true;
            }
        }

    }
}
