/*
 * Lets the user pick a zone and device, load a device log file into a grid of traffic rows, and
 * send those rows to the traffic service for import. Picking a zone clears the device and fetches
 * that zone's devices asynchronously. The browse button needs a device, because the device's type
 * id chooses which of three text parsers turns the file lines into rows, and every row is stamped
 * with that device's id. The OK button checks zone, device and rows, then sends plain
 * TrafficImport copies. The reply's semicolon list of codes marks matching rows with a not-found
 * message. TrafficImportExtend is the bound model that all these steps share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;
using TrafficServiceReference = Minolin.Time.Silverlight.General.TrafficServiceReference;
using DeviceServiceReference = Minolin.Time.Silverlight.General.DeviceServiceReference;
using TextResources = Minolin.Time.TextResource.Resources;
namespace Minolin.Time.Silverlight.Traffic
{
    public partial class TrafficImportWindow : ChildWindow
    {
        /// <summary>
        /// Each service client is created once per window and its completed event is wired in the
        /// constructor, so every async call's result arrives in the matching handler below.
        /// </summary>
        private TrafficServiceReference.TrafficServiceClient prvTrafficClient = new TrafficServiceReference.TrafficServiceClient();
        private DeviceServiceReference.DeviceServiceClient prvDeviceClient = new DeviceServiceReference.DeviceServiceClient();
        /// <summary>
        /// This is the bound model for the whole window. The parsers and the import reply replace
        /// its Traffics collection as a whole, so code must not keep a reference to an old
        /// instance.
        /// </summary>
        private TrafficImportExtend prvTrafficExtend = new TrafficImportExtend();
        public TrafficImportWindow()
        {
            InitializeComponent();
            this.prvTrafficClient.ImportTrafficsCompleted += new EventHandler<TrafficServiceReference.ImportTrafficsCompletedEventArgs>(prvTrafficClient_ImportTrafficsCompleted);
            this.prvDeviceClient.GetDevicesByZoneCompleted += new EventHandler<DeviceServiceReference.GetDevicesByZoneCompletedEventArgs>(prvDeviceClient_GetDevicesByZoneCompleted);
            this.prvTrafficExtend.PropertyChanged += new PropertyChangedEventHandler(prvTrafficExtend_PropertyChanged);
            // The list starts empty so the grid has something to bind to before any file is
            // loaded. It is set before DataContext so the first binding already sees it.
            this.prvTrafficExtend.Traffics = new System.Collections.ObjectModel.ObservableCollection<TrafficImportExtend.Traffic>();
            this.DataContext = this.prvTrafficExtend;
         
        }

        void prvTrafficClient_ImportTrafficsCompleted(object sender, TrafficServiceReference.ImportTrafficsCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // On a service-side failure, the ErrorType enum name is used as a resource key to
                // look up the message text, and the rows are left as they are.
                if (e.Result.IsSucceeded == false) { SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString())); return; }
                // An empty reply value sets Traffics to null, which empties the grid.
                if (string.IsNullOrEmpty(e.Result.Value))
                {
                    this.prvTrafficExtend.Traffics = null;
                }
                else
                {
                    // Otherwise the value is a ';'-separated list of personnel codes. Each row
                    // whose code matches exactly gets the not-found message, so one code can flag
                    // several rows; "0042;0077" looks up both codes in turn.
                    string[] result = e.Result.Value.Split(';');
                    foreach (var item in result)
                    {
                        foreach (var n in this.prvTrafficExtend.Traffics.Where(p => p.PersonelCode == item))
                        {
                            n.Message = TextResources.UserNotFound;
                        }
                     
                    }
                }
            }
            else { SolmevelMessageBox.Show(TextResources.ServerConnentionError); }

        }

        /// <summary>
        /// Model changes are handled by name, so the string must match the key passed to SetValue
        /// in TrafficImportExtend.
        /// </summary>
        private void prvTrafficExtend_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TrafficImportExtend model = sender as TrafficImportExtend;
            switch (e.PropertyName)
            {
                case "SelectedZone":
                    // The device is cleared on every zone change, even a change to null, so a
                    // device from the previous zone can't stay selected while the new list loads.
                    model.SelectedDevice = null;
                    if (model.SelectedZone != null)
                    {
                        this.uxBusyIndicator.Show(TextResources.LoadingData);
                        this.prvDeviceClient.GetDevicesByZoneAsync(GlobalData.CurrentUser.Token, model.SelectedZone.ZoneID);
                    }
                    break;
            }
        }

        void prvDeviceClient_GetDevicesByZoneCompleted(object sender, DeviceServiceReference.GetDevicesByZoneCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {

                // A single entry with DeviceID -1 is how the service reports a failed fetch. It is
                // shown as an error, and FilteredDevices keeps its previous list.
                if (e.Result.Count == 1 && e.Result[0].DeviceID == -1)
                    SolmevelMessageBox.Show(TextResources.FetchException);
                else
                {
                    this.prvTrafficExtend.FilteredDevices = e.Result;
                }
            }
            else { SolmevelMessageBox.Show(TextResources.ServerConnentionError); }
        }

        private void uxBrowseButton_Click(object sender, RoutedEventArgs e)
        {
            // A device is required first because its type id picks the parser and its id is
            // stamped on every row.
            if (this.prvTrafficExtend.SelectedDevice == null)
            {
                this.uxValidationSummary.Show(TextResources.PleaseSelectDevice);
                return;
            }

            OpenFileDialog OpenFile = new OpenFileDialog();
            OpenFile.Multiselect = false;
            var result = OpenFile.ShowDialog();
            if (result == true)
            {
                // The current list is emptied in place before reading. Traffics may be null after
                // an earlier corrupted file or an empty import reply.
                if (this.prvTrafficExtend.Traffics != null)
                    this.prvTrafficExtend.Traffics.Clear();

                // Only the name part of the chosen file is stored.
                this.prvTrafficExtend.FilePath = OpenFile.File.Name;
                List<string> list = new List<string>();
                // The whole file is read into memory line by line before parsing. Empty lines are
                // kept here and skipped by the parsers.
                using (var reader = OpenFile.File.OpenText())
                {
                    while (!reader.EndOfStream)
                        list.Add(reader.ReadLine());
                }
                var temp = new System.Collections.ObjectModel.ObservableCollection<TrafficImportExtend.Traffic>();
                // Types 2 and 3 share the same format. Any other type id yields null, which is
                // reported the same way as a file that failed to parse.
                switch (this.prvTrafficExtend.SelectedDevice.DeviceTypeID)
                {
                    case 1: //AC
                        temp = ConvertFromACSeries(list);
                        break;
                    case 2:
                        temp = ConvertFromSyrilinSeries(list);
                        break;
                    case 3:
                        temp = ConvertFromSyrilinSeries(list);
                        break;
                    case 4://OldMinolin
                        temp = ConvertFromOldMinolin(list);
                        break;
                    default:
                        temp = null;
                        
                        break;
                }
                if (temp == null)
                    SolmevelMessageBox.Show(TextResources.FileIsCurrupted);
                // Traffics is assigned even when the result is null, so after a bad file the grid
                // is empty and the OK button reports that there is nothing to import.
                this.prvTrafficExtend.Traffics = temp;
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Every failed check is collected so the summary shows all of them at once instead of
            // stopping at the first.
            List<string> errors = new List<string>();
            if (this.prvTrafficExtend.SelectedZone == null)
                errors.Add(TextResources.PleaseSelectZone);
            if (this.prvTrafficExtend.SelectedDevice == null)
                errors.Add(TextResources.PleaseSelectDevice);
            if (this.prvTrafficExtend.Traffics == null || this.prvTrafficExtend.Traffics.Count == 0)
                errors.Add(TextResources.NoTrafficToImport);
            if (errors.Count == 0)
            {
                this.uxBusyIndicator.Show(TextResources.Inserting);
                // Each row is copied into a plain TrafficImport, which drops the grid-only
                // Message, and the whole list is sent in one call.
                this.prvTrafficClient.ImportTrafficsAsync(GlobalData.CurrentUser.Token, this.prvTrafficExtend.Traffics.Select(n => new TrafficServiceReference.TrafficImport()
                {
                    DeviceID = n.DeviceID,
                    PersonelCode = n.PersonelCode,
                    TrafficDateTime = n.TrafficDateTime,
                    TrafficTypeID = n.TrafficTypeID,
                    ID = n.ID
                }).ToObservableCollection());
            }
            else
            {
                this.uxValidationSummary.Show(errors.ToArray());
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }


        /// <summary>
        /// Old Minolin lines are comma separated with quoted fields: code at 0, time as HHmm at 1,
        /// a six-digit date at 2 and a two-letter type at 3. The date's digit pairs at 4, 2 and 0
        /// are passed to ShamsiDate in that order, with "13" put before the last pair, so "030415"
        /// gives 15, 04 and 1303. Any bad line, such as a missing field or a non-numeric pair,
        /// throws, and the catch discards all rows and returns null.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TrafficImportExtend.Traffic> ConvertFromOldMinolin(List<string> list)
        {
            var result = new System.Collections.ObjectModel.ObservableCollection<TrafficImportExtend.Traffic>();
            int id = 0;
            // Every code is cut or zero-padded to this setting, so all codes in one import have
            // the same length.
            byte personelLength = GlobalData.Settings.MaxPersonelCodeLength;
            foreach (var line in list.Where(n => !string.IsNullOrEmpty(n)))
            {
                var items = line.Split(',');
                try
                {
                    var mousharefi = items[2].Trim('"');
                    var saat = items[1].Trim('"');
                    // Any code other than ED, E2, EB, CA, CC or EC falls back to type 1. In this
                    // format CC maps to 5 and EC to 4, which is the opposite of the Syrilin mapping.
                    result.Add(new TrafficImportExtend.Traffic()
                        {
                            TrafficDateTime = new Solmevel.Silverlight.Localization.ShamsiDate(byte.Parse(mousharefi.Substring(4, 2)), byte.Parse(mousharefi.Substring(2, 2)), ushort.Parse("13" + mousharefi.Substring(0, 2))).ToDateTime() + new TimeSpan(int.Parse(saat.Substring(0, 2)), int.Parse(saat.Substring(2, 2)), 0),
                            PersonelCode = FixedPersonelCodeLength(items[0].Trim('"'), personelLength),
                            TrafficTypeID =
                                        items[3].Trim('"') == "ED" ? (byte)1 :
                                        items[3].Trim('"') == "E2" ? (byte)2 :
                                        items[3].Trim('"') == "EB" ? (byte)3 :
                                        items[3].Trim('"') == "CA" ? (byte)6 :
                                        items[3].Trim('"') == "CC" ? (byte)5 :
                                        items[3].Trim('"') == "EC" ? (byte)4 :
                                        (byte)1,
                            DeviceID = this.prvTrafficExtend.SelectedDevice.DeviceID,
                            ID = ++id
                        });
                }
                catch
                {
                    result = null;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// AC lines are plain comma fields: date as yyyyMMdd at 0, time as HHmm at 1, code at 2, a
        /// numeric type at 6 and a status at 7. Only lines whose status is exactly "Authorized"
        /// become rows, and skipped lines do not use up an id. Types 204, 226, 235 and 236 map to
        /// 5, 2, 3 and 4, and anything else maps to 1.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TrafficImportExtend.Traffic> ConvertFromACSeries(List<string> list)
        {
            var result = new System.Collections.ObjectModel.ObservableCollection<TrafficImportExtend.Traffic>();
            int id = 0;
            byte personelLength = GlobalData.Settings.MaxPersonelCodeLength;
            foreach (var line in list.Where(n => !string.IsNullOrEmpty(n)))
            {
                var items = line.Split(',');
                try
                {
                    var date = items[0];
                    var time = items[1];
                    // A line with fewer than eight fields throws here even if it would have been
                    // skipped, and that nulls the whole result.
                    if (items[7] == "Authorized")
                    {
                        result.Add(new TrafficImportExtend.Traffic()
                        {
                            TrafficDateTime = new DateTime(int.Parse(date.Substring(0, 4)), int.Parse(date.Substring(4, 2)), int.Parse(date.Substring(6, 2)), int.Parse(time.Substring(0, 2)), int.Parse(time.Substring(2, 2)), 0),
                            PersonelCode = FixedPersonelCodeLength(items[2].Trim('"'), personelLength),
                            TrafficTypeID =
                                        int.Parse(items[6]) == 204 ? (byte)5 :
                                        int.Parse(items[6]) == 226 ? (byte)2 :
                                        int.Parse(items[6]) == 235 ? (byte)3 :
                                        int.Parse(items[6]) == 236 ? (byte)4 :
                                        (byte)1,
                            DeviceID = this.prvTrafficExtend.SelectedDevice.DeviceID,
                            ID = ++id
                        });
                    }
                }
                catch
                {
                    result = null;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// The field layout is the same as the Old Minolin format, but the date string goes to
        /// ShamsiDate.Parse and the time goes through TimeSpan.Parse. Only whole minutes are added:
        /// "08:30:45" is 510.75 minutes, which is cut to 510, so seconds are dropped.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TrafficImportExtend.Traffic> ConvertFromSyrilinSeries(List<string> list)
        {
            var result = new System.Collections.ObjectModel.ObservableCollection<TrafficImportExtend.Traffic>();
            int id = 0;
            byte personelLength = GlobalData.Settings.MaxPersonelCodeLength;
            foreach (var line in list.Where(n => !string.IsNullOrEmpty(n)))
            {
                var items = line.Split(',');
                try
                {
                    var mousharefi = items[2].Trim('"');
                    var saat = items[1].Trim('"');
                    result.Add(new TrafficImportExtend.Traffic()
                    {
                        TrafficDateTime = Solmevel.Silverlight.Localization.ShamsiDate.Parse(mousharefi).ToDateTime().AddMinutes((int)TimeSpan.Parse(saat).TotalMinutes),
                            PersonelCode = FixedPersonelCodeLength(items[0].Trim('"'), personelLength),
                            TrafficTypeID =
                                        items[3].Trim('"') == "ED" ? (byte)1 :
                                        items[3].Trim('"') == "E2" ? (byte)2 :
                                        items[3].Trim('"') == "EB" ? (byte)3 :
                                        items[3].Trim('"') == "CA" ? (byte)6 :
                                        items[3].Trim('"') == "CC" ? (byte)4 :
                                        items[3].Trim('"') == "EC" ? (byte)5 :
                                        (byte)1,
                        DeviceID = this.prvTrafficExtend.SelectedDevice.DeviceID,
                        ID = ++id
                    });
                }
                catch
                {
                    result = null;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// The rightmost characters are kept when the code is too long, and leading zeros are added
        /// when it is too short. With length 6, "12345678" becomes "345678" and "42" becomes
        /// "000042".
        /// </summary>
        private static string FixedPersonelCodeLength(string personelCode, byte length)
        {
            if (personelCode.Length > length)
                return personelCode.Substring(personelCode.Length - length);
            if (personelCode.Length < length)
                return personelCode.PadLeft(length, '0');
            return personelCode;
        }
    }
    /// <summary>
    /// Definition of TrafficImportExtend
    /// </summary>
    public class TrafficImportExtend : Solmevel.Silverlight.NotifyPropertyChangedBase
    {
        /// <summary>
        /// Values are kept in the base class store, keyed by property name. Setting SelectedZone is
        /// what triggers the device reload in the window's PropertyChanged handler.
        /// </summary>
        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Zone SelectedZone
        {
            get { return GetValue<Minolin.Time.Silverlight.General.OrganizationServiceReference.Zone>("SelectedZone"); }
            set { SetValue<Minolin.Time.Silverlight.General.OrganizationServiceReference.Zone>("SelectedZone", value); }
        }

        public Minolin.Time.Silverlight.General.DeviceServiceReference.Device SelectedDevice
        {
            get { return GetValue<Minolin.Time.Silverlight.General.DeviceServiceReference.Device>("SelectedDevice"); }
            set { SetValue<Minolin.Time.Silverlight.General.DeviceServiceReference.Device>("SelectedDevice", value); }
        }

        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.DeviceServiceReference.Device> FilteredDevices
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.DeviceServiceReference.Device>>("FilteredDevices"); }
            set { SetValue<System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.DeviceServiceReference.Device>>("FilteredDevices", value); }
        }

        public System.Collections.ObjectModel.ObservableCollection<Traffic> Traffics
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<Traffic>>("Traffics"); }
            set { SetValue<System.Collections.ObjectModel.ObservableCollection<Traffic>>("Traffics", value); }
        }
        public string FilePath
        {
            get { return GetValue<string>("FilePath"); }
            set { SetValue<string>("FilePath", value); }
        }
        public class Traffic : Minolin.Time.Silverlight.General.TrafficServiceReference.TrafficImport
        {
            private string prvMessage;
            /// <summary>
            /// This is grid-only status text that is not sent to the service. The setter compares
            /// references, so assigning an equal string that is a different instance still raises
            /// the change.
            /// </summary>
            public string Message { get { return prvMessage; } set { if (!object.ReferenceEquals(prvMessage, value)) { prvMessage = value; RaisePropertyChanged("Message"); } } }
        }
    }
}
