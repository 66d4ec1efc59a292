/*
 * Bindable models for the application-connection dialog: the connection's description, address and
 * HttpApi flag, plus one list entry per device, which takes its selection state from
 * SpecialSubItemEntity.
 */
using Solmevel;

namespace Minolin.DeviceConsole.UI
{
    public class ApplictionConnectionViewModel:SpecialDataEntity<AppConnectDeviceListBox>
    {
        public string Description
        {
            get { return GetValue<string>("Description"); }
            set { SetValue("Description", value); }
        }
        public string Address
        {
            get { return GetValue<string>("Address"); }
            set { SetValue("Address", value); }
        }

        public bool HttpApi
        {
            get { return GetValue<bool>("HttpApi"); }
            set { SetValue("HttpApi", value); }
        }
        
    }

    public class AppConnectDeviceListBox : SpecialSubItemEntity
    {
        /// <summary>
        /// Unlike DeviceName, DeviceId is a plain auto-property outside the keyed store, set when
        /// the device list is built.
        /// </summary>
        public int DeviceId { get; set; }
        public string DeviceName
        {
            get { return GetValue<string>("DeviceName"); }
            set { SetValue("DeviceName", value); }
        }
        
    }
}
