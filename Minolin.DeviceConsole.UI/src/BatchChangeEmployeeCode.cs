/*
 * View-model state for the batch employee code change window: BatchCECViewModle holds the grid's
 * rows, and each EmployeeCodeChangeItem carries one employee's current code, the code it moves to,
 * and a status text the window sets after the server replies.
 */
using Solmevel.Presentation;

namespace Minolin.DeviceConsole.UI
{
    public class BatchCECViewModle:PresentationEntity
    {
        public BatchCECViewModle()
        {
           
        }

        public System.Collections.ObjectModel.ObservableCollection<EmployeeCodeChangeItem> EmployeeCodes
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<EmployeeCodeChangeItem>>(nameof(EmployeeCodes)); }
            set { SetValue(nameof(EmployeeCodes), value); }
        }

    }

    public class EmployeeCodeChangeItem : PresentationEntity
    {
        public long Code
        {
            get { return GetValue<long>(nameof(Code)); }
            set { SetValue(nameof(Code), value); }
        }

        /// <summary>
        /// Set only when a file import builds the rows; rows built from the loaded employee list
        /// carry just Code.
        /// </summary>
        public long NewCode
        {
            get { return GetValue<long>(nameof(NewCode)); }
            set { SetValue(nameof(NewCode), value); }
        }

        public string Description
        {
            get { return GetValue<string>(nameof(Description)); }
            set { SetValue(nameof(Description), value); }
        }

    }
}
