/*
 * View-model classes for the connection-state view, each property storing its value through the
 * base class's GetValue and SetValue under a key string equal to the property name.
 * ShowStateConnectionViewModel holds the list of rows and two visibility values, and each
 * DeviceStateDataView is one device's row.
 */
using System.Collections.ObjectModel;
using Minolin.DeviceConsole.ClientSocket;
using Solmevel;
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    public class ShowStateConnectionViewModel : DataEntity
    {
        public ObservableCollection<DeviceStateDataView> DeviceDataView
        {
            get { return GetValue<ObservableCollection<DeviceStateDataView>>("DeviceDataView"); }
            set { SetValue("DeviceDataView", value); }
        }
        public Visibility DeviceDataGridVisiblity
        {
            get { return GetValue<Visibility>("DeviceDataGridVisiblity"); }
            set { SetValue("DeviceDataGridVisiblity", value); }
        }
        public Visibility TabManagerVisiblity
        {
            get { return GetValue<Visibility>("TabManagerVisiblity"); }
            set { SetValue("TabManagerVisiblity", value); }
        }
    }
    /// <summary>
    /// One device's row; ConnectionState holds the text shown, and ConectionStateByte holds a
    /// number set alongside it.
    /// </summary>
    public class DeviceStateDataView : DataEntity
    {
        /// <summary>
        /// A plain field, not stored through SetValue; it is set when the row is made and used by
        /// the handlers to find the row for a device.
        /// </summary>
        public int ID;
        public string DeviceName
        {
            get { return GetValue<string>("DeviceName"); }
            set { SetValue("DeviceName", value); }
        }
        public string GroupName
        {
            get { return GetValue<string>("GroupName"); }
            set { SetValue("GroupName", value); }
        }
        public ObservableCollection<DeviceParameterDataView> Parameters
        {
            get { return GetValue<ObservableCollection<DeviceParameterDataView>>("Parameters"); }
            set { SetValue("Parameters", value); }
        }
        public string ConnectionState
        {
            get { return GetValue<string>("ConnectionState"); }
            set { SetValue("ConnectionState", value); }
        }
        /// <summary>
        /// The connection handler sets 3 for Connected and 1 for the other known states; rows with
        /// no status keep the value they had.
        /// </summary>
        public byte ConectionStateByte
        {
            get { return GetValue<byte>("ConectionStateByte"); }
            set { SetValue("ConectionStateByte", value); }
        }
    }
}
