/*
 * Holds the bindable state for the application connection list: the applications, the devices of
 * the selected application and their counts. It also defines a row type that shows one device with
 * its group name. Every property except DeviceId is stored and read through the keyed GetValue and
 * SetValue of Solmevel.DataEntity, using the property's own name as the key.
 */
using Minolin.DeviceConsole.ClientSocket;
using System.Collections.ObjectModel;

namespace Minolin.DeviceConsole.UI
{
    public class AppConnectionViewModel : Solmevel.DataEntity
    {
        #region Private Fields
        public ObservableCollection<CallbackInfo> Applictions
        {
            get { return GetValue<ObservableCollection<CallbackInfo>>("Applictions"); }
            set { SetValue<ObservableCollection<CallbackInfo>>("Applictions", value); }
        }

        public ObservableCollection<AppDeviceDataView> Devices
        {
            get { return GetValue<ObservableCollection<AppDeviceDataView>>("Devices"); }
            set { SetValue<ObservableCollection<AppDeviceDataView>>("Devices", value); }
        }

        /// <summary>
        /// The code-behind reads this to pick the application to show, edit or remove; it is null
        /// when nothing is selected.
        /// </summary>
        public CallbackInfo SelectedItemApplication
        {
            get { return GetValue<CallbackInfo>("SelectedItemApplication"); }
            set { SetValue<CallbackInfo>("SelectedItemApplication", value); }
        }

        public int ApplictionCount
        {
            get { return GetValue<int>("ApplictionCount"); }
            set { SetValue<int>("ApplictionCount", value); }
        }

        public int DeviceCount
        {
            get { return GetValue<int>("DeviceCount"); }
            set { SetValue<int>("DeviceCount", value); }
        }
        #endregion
    }

    public class AppDeviceDataView : Solmevel.DataEntity
    {
        /// <summary>
        /// Unlike the other members, this is a plain auto-property kept outside the keyed value
        /// store.
        /// </summary>
        public int DeviceId { get; set; }

        public string DeviceName
        {
            get { return GetValue<string>("DeviceName"); }
            set { SetValue<string>("DeviceName", value); }
        }

        public string GroupsName
        {
            get { return GetValue<string>("GroupsName"); }
            set { SetValue<string>("GroupsName", value); }
        }
    }
}
