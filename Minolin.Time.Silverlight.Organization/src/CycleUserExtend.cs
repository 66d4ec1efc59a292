/*
 * Wraps a service CycleUser so it can act as a command, for example a remove button next to each
 * user in a list. Execute raises ExecuteChanged, which CycleCommand handles by removing the item
 * from its Users list. The CycleUser property turns the wrapper back into a plain service object.
 */
using System;
using System.Windows.Input;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;

namespace Minolin.Time.Silverlight.Organization
{
    public class CycleUserExtend : CycleUser, ICommand
    {
        /// <summary>
        /// Copies the five user fields from the given object into this instance.
        /// </summary>
        public CycleUserExtend(CycleUser user)
        {
            this.FirstName = user.FirstName;
            this.LastName = user.LastName;
            this.PersonnelCode = user.PersonnelCode;
            this.PositionID = user.PositionID;
            this.PositionName = user.PositionName;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Declared for ICommand; the code here never raises it, which matches CanExecute always
        /// returning true.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public event EventHandler ExecuteChanged;

        public void Execute(object parameter)
        {
            if (ExecuteChanged != null)
                ExecuteChanged(this, new EventArgs());
        }

        /// <summary>
        /// Builds a fresh plain CycleUser from the five copied fields on every read, so changes to
        /// the returned object do not affect this wrapper.
        /// </summary>
        public CycleUser CycleUser
        {
            get
            {
                return new CycleUser()
                {
                    FirstName = FirstName,
                    LastName = LastName,
                    PersonnelCode = PersonnelCode,
                    PositionID = PositionID,
                    PositionName = PositionName
                };
            }
        }
    }
}
