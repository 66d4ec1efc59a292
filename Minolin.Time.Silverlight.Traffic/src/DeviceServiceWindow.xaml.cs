/*
 * Lets the user pick devices and a start date, then asks the device service to fetch traffic logs
 * either per selected device or from the console. On load, two asynchronous calls run in a chain.
 * The authorized devices are kept in prvDevices, and the connected-devices reply is then joined
 * with them to build prvDeviceList, which feeds the grid grouped by organization. The busy
 * indicator stays up across that chain and is hidden by whichever handler ends it. Per-device
 * results come back through the selected-row list, which is passed as the request's user state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General.DeviceServiceReference;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using System.Windows.Data;

namespace Minolin.Time.Silverlight.Traffic
{
    public partial class DeviceServiceWindow : ChildWindow
    {
        /// <summary>
        /// Created and wired in ChildWindow_Loaded; every device request in this window and its
        /// completion handler go through this one client.
        /// </summary>
        private DeviceServiceClient prvDeviceClient;
        private Minolin.Time.Silverlight.General.TrafficServiceReference.TrafficServiceClient prvTrafficClient;
        /// <summary>
        /// Authorized devices from the first load call, held until the connected-devices reply
        /// arrives so the two can be joined.
        /// </summary>
        private ObservableCollection<DeviceTree> prvDevices;
        /// <summary>
        /// Rows bound to the grid; stays null until the connected-devices reply succeeds, which
        /// keeps the transfer button inert.
        /// </summary>
        List<DeviceListInfo> prvDeviceList;
        public DeviceServiceWindow()
        {
            InitializeComponent();
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            prvDeviceClient = new DeviceServiceClient();
            prvTrafficClient = new Minolin.Time.Silverlight.General.TrafficServiceReference.TrafficServiceClient();
            // Handlers are attached before the first async call so the authorized-devices reply
            // cannot arrive unhandled.
            prvDeviceClient.GetAuthorizedDevicesCompleted += prvDeviceClient_GetAuthorizedDevicesCompleted;
            prvDeviceClient.GetConnectedDevicesCompleted += prvDeviceClient_GetConnectedDevicesCompleted;
            prvDeviceClient.GetTrafficLogsCompleted += prvDeviceClient_GetTrafficLogsCompleted;
            prvDeviceClient.GetConsoleTrafficLogsCompleted += PrvDeviceClient_GetConsoleTrafficLogsCompleted;
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvDeviceClient.GetAuthorizedDevicesAsync(GlobalData.CurrentUser.Token);
            // Default start date is the day before today, e.g. opened on the 10th it shows the
            // 9th.
            uxFromDateBox.DateValue = DateTime.Today.AddDays(-1);
        }

        private void PrvDeviceClient_GetConsoleTrafficLogsCompleted(object sender, GetConsoleTrafficLogsCompletedEventArgs e)
        {
            // Hides the busy indicator in every outcome, since this is the only handler for the
            // console request.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    SolmevelMessageBox.Show(string.Format(TextResource.Resources.TrafficReceived, e.Result.Value));
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        void prvDeviceClient_GetAuthorizedDevicesCompleted(object sender, GetAuthorizedDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A one-item list whose DeviceID is -1 is the service's failure marker, not a real
                // device.
                if (e.Result.Count == 1 && e.Result[0].DeviceID == -1)
                {
                    uxBusyIndicator.Hide();
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    prvDevices = e.Result;
                    // The busy indicator is left showing here; GetConnectedDevicesCompleted hides
                    // it when the chain ends.
                    prvDeviceClient.GetConnectedDevicesAsync();
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvDeviceClient_GetConnectedDevicesCompleted(object sender, GetConnectedDevicesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // GroupJoin keeps every authorized device and pairs it with the connected IDs
                // equal to its DeviceID. For example, authorized 3 and 7 with connected [7] gives
                // device 3 offline and device 7 online.
                prvDeviceList = prvDevices.GroupJoin(e.Result,
                            n => n.DeviceID,
                            n => n,
                            (m, n) =>
                                new DeviceListInfo
                                {
                                    DeviceID = m.DeviceID,
                                    DeviceName = GlobalData.XmlConverter.Convert(m.DeviceName),
                                    ZoneName = GlobalData.XmlConverter.Convert(GlobalData.AuthorizedZones.FirstOrDefault(w => w.ZoneID == m.ZoneID)?.ZoneName),
                                    OrganizationID = GlobalData.AuthorizedZones.FirstOrDefault(w => w.ZoneID == m.ZoneID)?.OrganizationID ?? 0,
                                    DeviceState = n.Count() > 0,
                                    LastUpdate = m.LastUpdate
                                }).ToList();

                // Groups rows by OrganizationID; uxDeviceDataGrid_GroupHeaderRequest supplies each
                // group's header text.
                PagedCollectionView pvw = new PagedCollectionView(prvDeviceList);
                pvw.GroupDescriptions.Add(new PropertyGroupDescription("OrganizationID"));

                uxDeviceDataGrid.ItemsSource = pvw;
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        void prvDeviceClient_GetTrafficLogsCompleted(object sender, GetTrafficLogsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            // The success path needs both no transport error and a succeeded result; an empty
            // Value leaves every row's Message unchanged.
            if (e.Error == null && e.Result.IsSucceeded)
            {
                if (!string.IsNullOrEmpty(e.Result.Value))
                {
                    // The user state is the same selected-row list sent with the request, so
                    // result i belongs to row i.
                    List<DeviceListInfo> tempDeviceList = e.UserState as List<DeviceListInfo>;
                    // Value holds semicolon-separated counts in request order. For example,
                    // "12;-1;5" with three rows sets received 12, unsuccessful, and received 5.
                    List<int> iResult = e.Result.Value.Split(';').Select(n => int.Parse(n)).ToList();
                    for (int i = 0; i < tempDeviceList.Count; i++)
                    {
                        if (iResult[i] == -1)
                        {
                            tempDeviceList[i].Message = TextResource.Resources.Unsuccessful;
                        }
                        else
                        {
                            tempDeviceList[i].Message = string.Format(TextResource.Resources.TrafficReceived, iResult[i]);
                        }
                    }
                }
            }
            else
            {
                // Two boxes are shown: first the bare exception message (empty when the service
                // itself reported failure), then the connection error text with details appended.
                SolmevelMessageBox.Show(e.Error == null ? "" : e.Error.Message);
                string strErrorType = "";
                if (e.Error == null)
                {
                    // Without an exception, the details are the result's ErrorType and then its
                    // Value when present, each on its own line.
                    strErrorType = "\r\n" + e.Result.ErrorType.ToString() + "\r\n" + (e.Result.Value == null ? "" : e.Result.Value);
                }
                else
                {
                    // With an exception, the details are its type, message and stack trace on
                    // separate lines.
                    strErrorType = "\r\n" + e.Error.GetType() + "\r\n" + e.Error.Message + "\r\n" + e.Error.StackTrace;
                }
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError + strErrorType);
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the ChildWindow.
            DialogResult = false;
        }

        private void uxTransferButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing until the grid has been filled with at least one device.
            if (prvDeviceList != null && prvDeviceList.Count > 0)
            {
                if (uxFromDateBox.DateValue.HasValue)
                {
                    // Console retrieval ignores the device selection and sends only the user's
                    // token and the start date; the grid is disabled while this box is checked.
                    if (uxRetrieveFromConsoleCheckBox.IsChecked == true)
                    {
                        uxBusyIndicator.Show(TextResource.Resources.InProgress);
                        prvDeviceClient.GetConsoleTrafficLogsAsync(GlobalData.CurrentUser.Token, uxFromDateBox.DateValue);

                    }
                    else
                    {
                        // Only checked rows are sent, and the same list goes as user state so the
                        // completion handler can write each row's Message.
                        List<DeviceListInfo> tempDeviceList = prvDeviceList.Where(n => n.IsSelected).ToList();
                        if (tempDeviceList.Count > 0)
                        {
                            uxBusyIndicator.Show(TextResource.Resources.InProgress);
                            prvDeviceClient.GetTrafficLogsAsync(GlobalData.CurrentUser.Token, tempDeviceList.Select(n => n.DeviceID).ToObservableCollection(), uxFromDateBox.DateValue, tempDeviceList);
                        }
                        else
                        {
                            SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAtLeastOneDevice);
                        }
                    }

                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterDate);
                }
            }
        }

        private void uxDeviceDataGrid_GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            // Group names are OrganizationID values. A group whose key matches no authorized
            // organization gets "<NULL>"; otherwise the header is the organization name plus its
            // row count, e.g. "Name (4)".
            var organization = GlobalData.AuthorizedOrganizations.FirstOrDefault(n => Object.Equals(e.CollectionViewGroup.Name, n.OrganizationID));
            if (organization == null)
            {
                e.HeaderText = "<NULL>";
            }
            else
            {
                e.HeaderText = GlobalData.XmlConverter.Convert(organization.OrganizationName) + " (" + e.CollectionViewGroup.ItemCount.ToString() + ")";
            }
        }

        private void uxRetrieveFromConsoleCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The grid is enabled only when the box is explicitly unchecked; a checked or
            // indeterminate box disables it.
            uxDeviceDataGrid.IsEnabled = uxRetrieveFromConsoleCheckBox.IsChecked == false;
        }

    }
}
