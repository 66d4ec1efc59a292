/*
 * One employee row, built from an EmployeeInfo by ReceiveEmployeeWindow, with its ID, code, full
 * name and conflict flag stored in the base DataEntity by key.
 */
using Solmevel;

namespace Minolin.DeviceConsole.UI
{
    public class ReceiveEmployee : DataEntity
    {
        public long PersonnelID
        {
            get { return GetValue<long>("PersonnelID"); }
            set { SetValue<long>("PersonnelID", value); }
        }

        public long PersonnelCode
        {
            get { return GetValue<long>("PersonnelCode"); }
            set { SetValue<long>("PersonnelCode", value); }
        }

        public string FullName
        {
            get { return GetValue<string>("FullName"); }
            set { SetValue<string>("FullName", value); }
        }

        /// <summary>
        /// Copied unchanged from EmployeeInfo.HasConflict.
        /// </summary>
        public bool HasConflict
        {
            get { return GetValue<bool>("HasConflict"); }
            set { SetValue<bool>("HasConflict", value); }
        }
    }
}
