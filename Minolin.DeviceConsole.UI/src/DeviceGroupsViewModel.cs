/*
 * Serves as the window's DataContext. It holds the group tree, the chosen node and the device
 * rows, all as DataEntity values so bindings see changes.
 */
using Minolin.DeviceConsole.ClientSocket;
using System.Collections.ObjectModel;
using System.Windows;

namespace Minolin.DeviceConsole.UI {
    public class DeviceGroupsViewModel : Solmevel.DataEntity {

        public ObservableCollection<ItemTreeEntity> Groups {
            get { return GetValue<ObservableCollection<ItemTreeEntity>>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Null means no group is chosen, which Save treats as a request to remove the devices from
        /// any group.
        /// </summary>
        public ItemTreeEntity SeletedGroup {
            get { return GetValue<ItemTreeEntity>(); }
            set { SetValue(value); }
        }
        public ObservableCollection<DeviceGroupingDataView> Devices {
            get { return GetValue<ObservableCollection<DeviceGroupingDataView>>(); }
            set { SetValue(value); }
        }
    }
}
