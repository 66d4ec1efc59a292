/*
 * Wraps one Device as a bindable row for the grouping list, with its name, a selection flag and
 * two device counts held as DataEntity values.
 */
using Minolin.DeviceConsole.ClientSocket;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.UI {
    public class DeviceGroupingDataView :Solmevel.DataEntity{
        /// <summary>
        /// Keeps the original Device so completion handlers can update its GroupID directly.
        /// </summary>
        public Device Device { get; private set; }
        public string DevcieName {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public bool IsSelected {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public byte NumberOfConnectedDivice {
            get { return GetValue<byte>(); }
            set { SetValue(value); }
        }
        public byte NumberOfDisconnectedDevice {
            get { return GetValue<byte>(); }
            set { SetValue(value); }
        }
        public DeviceGroupingDataView(Device device) {
            Device = device;
            DevcieName = device.Name;
            // New rows start selected, so saving without unticking moves every device passed to
            // the window.
            IsSelected = true;
        }
    

    }
   

   
}
