/*
 * Dialog for creating or editing one device through a single DeviceServiceClient whose completion
 * events are wired once in the constructor. On load, editing fetches the device and then the
 * device types, while creating fetches the types and builds an empty model at once. Changes to the
 * model drive further calls: a new DeviceTypeID fetches that type's parameters, and a new
 * organization resets the zone and refilters the zone list. OK validates every field, then calls
 * Add or Edit. On success the dialog closes with true, and the caller reads the result through
 * DeviceItem or Device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.DeviceServiceReference;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.TextResource;
using Solmevel.Silverlight.Markup;
using TextResources = Minolin.Time.TextResource.Resources;

namespace Minolin.Time.Silverlight.Device
{
    public partial class DeviceWindow : ChildWindow
    {
        private DeviceServiceClient prvDeviceServiceClient = new DeviceServiceClient();
        /// <summary>
        /// Null means a new device; this choice is made again in uxOKButton_Click to pick
        /// AddDeviceAsync over EditDeviceAsync.
        /// </summary>
        private int? prvDeviceID;
        private DeviceModelView prvViewModel;
        /// <summary>
        /// Read from the window resources in ChildWindow_Loaded, before any service call is issued,
        /// so the type-list handler can fill it.
        /// </summary>
        private ItemConverter prvDeviceTypeConverter;

        public DeviceWindow(int? deviceID)
        {
            prvDeviceID = deviceID;
            this.InitializeComponent();
            prvDeviceServiceClient.GetDeviceTypesCompleted += prvDeviceServiceClient_GetDeviceTypesCompleted;
            prvDeviceServiceClient.GetDeviceParametersCompleted += prvDeviceServiceClient_GetDeviceParametersCompleted;
            prvDeviceServiceClient.GetDeviceCompleted += prvDeviceServiceClient_GetDeviceCompleted;

            prvDeviceServiceClient.AddDeviceCompleted += prvDeviceServiceClient_AddDeviceCompleted;
            prvDeviceServiceClient.EditDeviceCompleted += prvDeviceServiceClient_EditDeviceCompleted;
        }

        /// <summary>
        /// Attached only after the model is built, so the fields copied in its constructor trigger
        /// no fetch and no zone reset.
        /// </summary>
        private void prvModelView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DeviceTypeID")
            {
                // A type ID of zero or below means no type is chosen, so the parameter list is
                // cleared instead of fetched.
                if (prvViewModel.DeviceTypeID > 0)
                {
                    uxBusyIndicator.Show(TextResources.LoadingData);
                    prvDeviceServiceClient.GetDeviceParametersAsync(GlobalData.CurrentUser.Token, prvViewModel.DeviceTypeID);
                }
                else
                {
                    prvViewModel.Parameters = null;

                }
            }
            else if (e.PropertyName == "SelectedOrganization")
            {
                // The zone is reset on every organization change so that no zone from the previous
                // organization stays selected; OK then rejects ZoneID 0 until a new zone is
                // picked.
                prvViewModel.ZoneID = 0;
                if (prvViewModel.SelectedOrganization == null)
                {
                    prvViewModel.FilteredZones = null;
                }
                else
                {
                    prvViewModel.FilteredZones = GlobalData.AuthorizedZones
                        .Where(w => w.OrganizationID == prvViewModel.SelectedOrganization.OrganizationID).ToList();
                }
            }
        }

        void prvDeviceServiceClient_GetDeviceParametersCompleted(object sender, GetDeviceParametersCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single entry whose ParameterID is -1 is treated as a failed fetch rather than
                // as a real parameter.
                if (e.Result.Count == 1 && e.Result[0].ParameterID == -1)
                {
                    SolmevelMessageBox.Show(TextResources.FetchException);
                }
                else
                {
                    if (prvViewModel.Parameters != null)
                    {
                        foreach (var item in
                            prvViewModel.Parameters.Join(e.Result, m => m.ParameterID, n => n.ParameterID, (m, n) => new { Old = m, New = n }))
                        {
                            item.New.ParameterValue = item.Old.ParameterValue;

                        }
                    }
                    prvViewModel.Parameters = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
            // The busy indicator is hidden on every path, whether the fetch succeeded or failed.
            uxBusyIndicator.Hide();
        }

        void prvDeviceServiceClient_GetDeviceTypesCompleted(object sender, GetDeviceTypesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single entry with DeviceTypeID -1 marks a failed fetch.
                if (e.Result.Count == 1 && e.Result[0].DeviceTypeID == -1)
                {
                    SolmevelMessageBox.Show(TextResources.FetchException);
                }
                else
                {
                    // The converter and the model share the same list, so both resolve type IDs
                    // against it.
                    prvDeviceTypeConverter.Source = e.Result;
                    prvViewModel.DeviceTypes = e.Result;
                    // When editing, the DataContext is set only here, after the types have
                    // arrived; when creating, Loaded has already set it.
                    if (this.DataContext == null)
                    {
                        this.DataContext = prvViewModel;
                    }

                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Only the first result's IsSucceeded decides success. On failure each result is turned
        /// into a message through the resource string named after its ErrorType. For
        /// ParameterNotFound, Value holds a parameter ID; for example "4" is parsed and looked up
        /// in Parameters so that parameter's Description fills the format.
        /// </summary>
        void prvDeviceServiceClient_EditDeviceCompleted(object sender, EditDeviceCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result[0].IsSucceeded)
                {
                    this.DialogResult = true;
                }
                else
                {
                    var vErrors = new List<string>();
                    foreach (var item in e.Result)
                    {
                        if (item.ErrorType == Minolin.Time.Silverlight.General.DeviceServiceReference.ErrorType.ParameterNotFound)
                        {
                            vErrors.Add(string.Format(TextResources.ResourceManager.GetString(item.ErrorType.ToString()), prvViewModel.Parameters.First(n => n.ParameterID == int.Parse(item.Value)).Description));
                        }
                        else
                        {
                            vErrors.Add(TextResources.ResourceManager.GetString(item.ErrorType.ToString()));
                        }
                    }

                    if (vErrors.Count > 0)
                    {
                        this.uxValidationSummary.Show(vErrors.ToArray());
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// On success the first result's Value holds the new device ID, which is stored in the
        /// model so DeviceItem and Device return it. On failure each error gets its own message
        /// box, formatted with its Value.
        /// </summary>
        void prvDeviceServiceClient_AddDeviceCompleted(object sender, AddDeviceCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result[0].IsSucceeded)
                {
                    prvViewModel.DeviceID = int.Parse(e.Result[0].Value);
                    this.DialogResult = true;
                }
                else
                {
                    foreach (var item in e.Result)
                    {
                        SolmevelMessageBox.Show(string.Format(TextResources.ResourceManager.GetString(item.ErrorType.ToString()), item.Value));
                    }
                }

            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// A DeviceID of -1 is treated as a failed fetch.
        /// </summary>
        void prvDeviceServiceClient_GetDeviceCompleted(object sender, GetDeviceCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.DeviceID == -1)
                {
                    SolmevelMessageBox.Show(TextResources.FetchException);
                }
                else
                {
                    prvViewModel = new DeviceModelView(e.Result);
                    ((INotifyPropertyChanged)prvViewModel).PropertyChanged += new PropertyChangedEventHandler(prvModelView_PropertyChanged);
                    prvDeviceServiceClient.GetDeviceTypesAsync(GlobalData.CurrentUser.Token);
                    // The early return keeps the busy indicator shown, because GetDeviceTypes
                    // continues the load and its handler hides it.
                    return;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// The busy indicator shown here is hidden by whichever completion handler ends the load.
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.prvDeviceTypeConverter = this.Resources["DeviceTypeConverter"] as ItemConverter;
            uxBusyIndicator.Show(TextResources.LoadingData);
            if (prvDeviceID != null)
            {
                prvDeviceServiceClient.GetDeviceAsync(GlobalData.CurrentUser.Token, prvDeviceID.Value);

            }
            else
            {
                prvDeviceServiceClient.GetDeviceTypesAsync(GlobalData.CurrentUser.Token);
                prvViewModel = new DeviceModelView();
                ((INotifyPropertyChanged)prvViewModel).PropertyChanged += new PropertyChangedEventHandler(prvModelView_PropertyChanged);
                this.DataContext = prvViewModel;
                // Indexing element 0 requires at least one authorized organization.
                prvViewModel.SelectedOrganization = GlobalData.AuthorizedOrganizations[0];
            }
        }

        /// <summary>
        /// All errors are collected and shown together rather than stopping at the first one. The
        /// name is trimmed in place. Parameters named "ip" or "ipaddress" (any case) must parse as
        /// an IPv4 address that is valid for node assignment, and they are rewritten in that
        /// address's normalized ToString form. A parameter named exactly "Port" must parse as a
        /// ushort, so "70000" or "-1" is rejected.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // The model is null until loading completes, so a click before then does nothing.
            if (prvViewModel == null)
            {
                return;
            }
            var vErrors = new List<string>();
            if (prvViewModel.DeviceName == null || prvViewModel.DeviceName.Trim() == string.Empty)
            {
                vErrors.Add(TextResources.PleaseEnterName);
            }
            else
            {
                prvViewModel.DeviceName = prvViewModel.DeviceName.Trim();
            }
            if (prvViewModel.DeviceTypeID == 0)
            {
                vErrors.Add(TextResources.PleaseSelectDeviceType);
            }
            if (prvViewModel.SelectedOrganization == null)
            {
                vErrors.Add(TextResources.PleaseSelectOrganization);
            }
            if (prvViewModel.ZoneID == 0)
            {
                vErrors.Add(TextResources.PleaseSelectZone);
            }
            if (prvViewModel.Parameters != null)
            {
                foreach (var item in prvViewModel.Parameters)
                {
                    if (item.ParameterValue == null || item.ParameterValue.Trim() == "")
                    {
                        vErrors.Add(string.Format(TextResources.PleaseEnterCorrectParameter, item.Description));
                    }
                    else if (item.ParameterName.ToLower() == "ipaddress" || item.ParameterName.ToLower() == "ip")
                    {
                        Solmevel.IPv4 vParsedValue;
                        if (Solmevel.IPv4.TryParse(item.ParameterValue, out vParsedValue) && vParsedValue.IsValidForNodeAssignment)
                        {
                            item.ParameterValue = vParsedValue.ToString();
                        }
                        else
                        {
                            vErrors.Add(string.Format(TextResources.PleaseEnterCorrectParameter, item.Description));
                        }
                    }
                    else if (item.ParameterName == "Port")
                    {
                        ushort vPort;
                        if (!ushort.TryParse(item.ParameterValue, out vPort))
                        {
                            vErrors.Add(string.Format(TextResources.PleaseEnterCorrectParameter, item.Description));
                        }
                    }
                }
            }
            if (vErrors.Count > 0)
            {
                this.uxValidationSummary.Show(vErrors.ToArray());
            }
            else
            {
                // The busy indicator shown here is hidden by AddDeviceCompleted or
                // EditDeviceCompleted.
                if (this.prvDeviceID != null)
                {
                    uxBusyIndicator.Show(TextResources.Updating);
                    prvDeviceServiceClient.EditDeviceAsync(GlobalData.CurrentUser.Token, prvViewModel, GlobalData.CurrentUser.UserID);
                }
                else
                {
                    uxBusyIndicator.Show(TextResources.Inserting);
                    prvDeviceServiceClient.AddDeviceAsync(GlobalData.CurrentUser.Token, prvViewModel, GlobalData.CurrentUser.UserID);
                }
            }

        }

        /// <summary>
        /// Builds a list row from the saved model, so DeviceTypes and Parameters must be set and
        /// DeviceTypeID must appear in DeviceTypes. IPAddress and Port are matched by exact name; a
        /// missing IP gives "" and a missing port gives null. DevicStatus is always true.
        /// </summary>
        public DeviceInfo DeviceItem
        {
            get
            {
                var vNewDevice = new DeviceInfo();
                vNewDevice.DeviceID = prvViewModel.DeviceID;
                vNewDevice.DeviceName = prvViewModel.DeviceName;
                vNewDevice.DeviceTypeName = prvViewModel.DeviceTypes.First(x => x.DeviceTypeID == prvViewModel.DeviceTypeID).DeviceTypeName;
                vNewDevice.DevicStatus = true;
                var ipParam = prvViewModel.Parameters.FirstOrDefault(u => u.ParameterName == "IPAddress");
                vNewDevice.DeviceIP = ipParam == null ? "" : ipParam.ParameterValue;
                var portParam = prvViewModel.Parameters.FirstOrDefault(u => u.ParameterName == "Port");
                vNewDevice.DevicePort = portParam == null ? null : (ushort?)ushort.Parse(portParam.ParameterValue);
                return vNewDevice;
            }
        }

        /// <summary>
        /// Returns the view model itself, which carries the ID assigned by AddDeviceCompleted for a
        /// new device.
        /// </summary>
        public Minolin.Time.Silverlight.General.DeviceServiceReference.Device Device
        {
            get { return prvViewModel; }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
