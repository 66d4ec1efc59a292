/*
 * Holds the employee rows that ReceiveEmployeeWindow fills from a list of EmployeeInfo and binds
 * as its data context.
 */
using Solmevel;
using Solmevel.Presentation;

namespace Minolin.DeviceConsole.UI
{
    public class ReceiveEmployeeViewModel : DataEntity
    {
        public ObservableCollection<ReceiveEmployee> ReceiveEmployee
        {
            get { return GetValue<ObservableCollection<ReceiveEmployee>>("ReceiveEmployee"); }
            set { SetValue<ObservableCollection<ReceiveEmployee>>("ReceiveEmployee", value); }
        }
    }
    
}
