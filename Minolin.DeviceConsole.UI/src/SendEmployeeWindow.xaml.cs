/*
 * For each device given to it, shows a preview of how many update results would remove entries
 * from the device, add them, or overwrite them. On Loaded it copies the device IDs into a pending
 * list and starts a chain of previews. CallUpdeteDevice requests the first pending ID and removes
 * it. Each successful response adds one row and calls CallUpdeteDevice again, until the list is
 * empty. The device ID travels as the request's user state so the response can be matched to its
 * device. Any failure shows a message and closes the window with false.
 */
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for SendEmployeeWindow.xaml
    /// </summary>
    public partial class SendEmployeeWindow : Window
    {
        private ClientSocketClass prvClientSocket;
        private SendEmployeeViewModel prvViewModel;
        /// <summary>
        /// Pending IDs, consumed one per request by CallUpdeteDevice.
        /// </summary>
        private List<int> prvDeviceIDs;
        private List<Device> prvDevices;
        private nint prvHwndOwner;

        public SendEmployeeWindow()
        {
            this.InitializeComponent();
            this.Loaded += SendEmployeeWindow_Loaded;
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs and the Loaded
        /// handler is attached. Loaded reads the devices stored here.
        /// </summary>
        public SendEmployeeWindow(List<Device> devices) : this()
        {
            this.prvDevices = devices;
        }

        private void SendEmployeeWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            this.prvClientSocket.GetDeviceUpdatePreviewCompleted += this.prvClientSocket_GetDeviceUpdatePreviewCompleted;
            this.prvHwndOwner = new WindowInteropHelper(this).Handle;
            // Select/ToList builds a new list, so removing pending IDs leaves prvDevices and the
            // caller's list untouched.
            this.prvDeviceIDs = this.prvDevices.Select(n => n.ID).ToList();
            this.prvViewModel = new SendEmployeeViewModel();
            this.uxBusyIndicator.Show();
            this.CallUpdeteDevice();
            this.DataContext = this.prvViewModel;
        }

        private void prvClientSocket_GetDeviceUpdatePreviewCompleted(object sender, ClientSocket.ClientSocketClass.GetDeviceUpdatePreviewCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Ok)
                {
                    // The device ID that CallUpdeteDevice passed as the user-state argument.
                    int ID = (int)e.UserState;
                    Device device = this.prvDevices.FirstOrDefault(n => n.ID == ID);
                    SendEmployeeDataView dataView = new SendEmployeeDataView();

                    dataView.DeviceName = device.Name;

                    // With null or empty results the counts stay at their defaults. For example,
                    // results [DeleteFromDevice, Overwrite, Overwrite] give remove 1, add 0,
                    // overwrite 2.
                    if (e.Results != null && e.Results.Count > 0)
                    {
                        dataView.RemoveFromeDeviceCount = e.Results.Count(n => n.View == UpdateResult.DeleteFromDevice);
                        dataView.AddToDeviceCount = e.Results.Count(n => n.View == UpdateResult.UpdateDevice);
                        dataView.OverWriteCount = e.Results.Count(n => n.View == UpdateResult.Overwrite);
                    }


                    // The collection is created on the first successful response.
                    if (this.prvViewModel.SendEmployees == null)
                        this.prvViewModel.SendEmployees = new System.Collections.ObjectModel.ObservableCollection<SendEmployeeDataView>();

                    this.prvViewModel.SendEmployees.Add(dataView);

                    // The next request goes out only after this one succeeds, so requests run one
                    // at a time and rows appear in device-list order.
                    this.CallUpdeteDevice();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                        Helper.GetMessage(e.Result),
                        Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    try
                    {
                        this.DialogResult = false;
                    }
                    catch
                    {
                    }
                }

            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                    Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError,
                    Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                try
                {
                    this.DialogResult = false;
                }
                catch
                {
                }
            }

            // This runs on every path, including right after the next request is sent, so the
            // indicator hides after the first response.
            this.uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Sends the first pending ID as both the device ID and the user state, then removes it.
        /// When the list is empty it does nothing, which ends the chain. With a duplicate ID,
        /// Remove drops only one copy, so that device is requested again.
        /// </summary>
        private void CallUpdeteDevice()
        {
            if (this.prvDeviceIDs != null)
            {
                if (this.prvDeviceIDs.Count > 0)
                {
                    int deviceID = this.prvDeviceIDs.First();
                    this.prvClientSocket.GetDeviceUpdatePreviewAsync(App.Token, deviceID, deviceID);
                    this.prvDeviceIDs.Remove(deviceID);
                }
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DialogResult = false;
            }
            catch
            {
            }
        }
    }

    public class SendEmployeeViewModel : Solmevel.DataEntity
    {
        public System.Collections.ObjectModel.ObservableCollection<SendEmployeeDataView> SendEmployees
        {
            get
            {
                return this.GetValue<System.Collections.ObjectModel.ObservableCollection<SendEmployeeDataView>>("SendEmployees");
            }
            set
            {
                this.SetValue("SendEmployees", value);
            }
        }

        public SendEmployeeViewModel()
        {
        }
    }

    /// <summary>
    /// One row per device, holding its name and the three counts of preview results.
    /// </summary>
    public class SendEmployeeDataView : Solmevel.DataEntity
    {
        public string DeviceName
        {
            get
            {
                return this.GetValue<string>("DeviceName");
            }
            set
            {
                this.SetValue("DeviceName", value);
            }
        }

        public int RemoveFromeDeviceCount
        {
            get
            {
                return this.GetValue<int>("RemoveFromeDeviceCount");
            }
            set
            {
                this.SetValue("RemoveFromeDeviceCount", value);
            }
        }

        public int AddToDeviceCount
        {
            get
            {
                return this.GetValue<int>("AddToDeviceCount");
            }
            set
            {
                this.SetValue("AddToDeviceCount", value);
            }
        }

        public int OverWriteCount
        {
            get
            {
                return this.GetValue<int>("OverWriteCount");
            }
            set
            {
                this.SetValue("OverWriteCount", value);
            }
        }
    }

}
