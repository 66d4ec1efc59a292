/*
 * Extends the service WorkGroup with a filtered calendar list and two flags computed from
 * OrganizationID and WorkGroupID. It also lets outside code raise change notifications for these
 * values.
 */
using System.Collections.Generic;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.WorkGroup
{
    public class WorkGroupExtend : Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroup
    {
        private List<CalendarInfo> prvFilteredCalendars;
        public List<CalendarInfo> FilteredCalendars
        {
            get { return prvFilteredCalendars; }
            set
            {
                // Notifies only when a different list reference is assigned, so assigning the same
                // list again raises nothing.
                if (prvFilteredCalendars != value)
                {
                    prvFilteredCalendars = value;
                    RaisePropertyChanged("FilteredCalendars");
                }
            }
        }

        public bool HasValidOrgan
        {
            get { return OrganizationID > 0; }
        }

        public bool IsEnableShiftType
        {
            // True only while an organisation is chosen and the group is unsaved (WorkGroupID 0).
            get { return OrganizationID > 0 && WorkGroupID == 0; }
        }

        /// <summary>
        /// Public wrapper that lets the window notify bindings of the computed flags, which have no
        /// setters of their own.
        /// </summary>
        public void RaiseProperty(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }
    }
}
