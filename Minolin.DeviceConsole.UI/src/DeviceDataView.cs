using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// One row of the device list: the device, the state of its last operation and whether that
    /// operation can be cancelled.
    /// </summary>
    public class DeviceDataView : SpecialSubItemEntity
    {
        public DeviceDataView(Device device)
        {
            Device = device;
            DeviceResult = new DeviceOperationState();
        }

        public Device Device
        {
            get { return GetValue<Device>(nameof(Device)); }
            set { SetValue(nameof(Device), value); }
        }

        public DeviceOperationState DeviceResult
        {
            get { return GetValue<DeviceOperationState>(nameof(DeviceResult)); }
            set { SetValue(nameof(DeviceResult), value); }
        }

        public bool IsCancelSuported
        {
            get { return GetValue<bool>(nameof(IsCancelSuported)); }
            set { SetValue(nameof(IsCancelSuported), value); }
        }
    }

    /// <summary>
    /// The state of the operation that runs on one device; busy rows lock the list's buttons.
    /// </summary>
    public class DeviceOperationState : Solmevel.DataEntity
    {
        public bool IsBusy
        {
            get { return GetValue<bool>(nameof(IsBusy)); }
            set { SetValue(nameof(IsBusy), value); }
        }
    }
}
