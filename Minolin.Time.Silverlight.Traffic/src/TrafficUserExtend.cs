/*
 * Adds monthly totals and counts to the service's TrafficUser, each stored in a private field and
 * announced through the inherited RaisePropertyChanged under the property's own name so that bound
 * views refresh.
 */
using Minolin.Time.Silverlight.General.TrafficServiceReference;

namespace Minolin.Time.Silverlight.Traffic
{
    public class TrafficUserExtend : TrafficUser
    {
        /// <summary>
        /// These backing fields start at zero, and nothing here computes them; each holds whatever
        /// a caller last assigned.
        /// </summary>
        private int prvTotalMonthOverWork;
        private int prvTotalMonthLackWork;
        private int prvTotalMonthVacation;
        private int prvTotalMedicalVacation;
        private int prvTotalMonthMission;
        private int prvIncompleteTrafficCount;
        private int prvAbsenceCount;

        /// <summary>
        /// Each setter raises its notification even when the new value equals the old one, and the
        /// name it passes must match the property name exactly or bindings stay stale.
        /// </summary>
        public int TotalMonthOverWork
        {
            get { return prvTotalMonthOverWork; }
            set { prvTotalMonthOverWork = value; RaisePropertyChanged("TotalMonthOverWork"); }
        }

        public int TotalMedicalVacation
        {
            get { return prvTotalMedicalVacation; }
            set { prvTotalMedicalVacation = value; RaisePropertyChanged("TotalMedicalVacation"); }
        }

        public int TotalMonthLackWork
        {
            get { return prvTotalMonthLackWork; }
            set { prvTotalMonthLackWork = value; RaisePropertyChanged("TotalMonthLackWork"); }
        }

        public int TotalMonthVacation
        {
            get { return prvTotalMonthVacation; }
            set { prvTotalMonthVacation = value; RaisePropertyChanged("TotalMonthVacation"); }
        }
        public int TotalMonthMission
        {
            get { return prvTotalMonthMission; }
            set { prvTotalMonthMission = value; RaisePropertyChanged("TotalMonthMission"); }
        }
        public int IncompleteTrafficCount
        {
            get { return prvIncompleteTrafficCount; }
            set { prvIncompleteTrafficCount = value; RaisePropertyChanged("IncompleteTrafficCount"); }
        }
        public int AbsenceCount
        {
            get { return prvAbsenceCount; }
            set { prvAbsenceCount = value; RaisePropertyChanged("AbsenceCount"); }
        }

    }
}
