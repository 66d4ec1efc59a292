/*
 * Extends a work-group calendar with a list of filtered calendars and an organization ID, both of
 * which raise property-change notifications only when the value actually changes. OldStartDate and
 * OldCalendarID are plain auto-properties that raise no notification.
 */
using System.Collections.Generic;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.WorkGroup
{
    public class WorkGroupCalendarExtend : WorkGroupCalendar
    {
        private List<CalendarInfo> prvFilteredCalendars;

        public List<CalendarInfo> FilteredCalendars
        {
            get { return prvFilteredCalendars; }
            set
            {
                // Lists are compared by reference, so assigning the same list again raises no
                // notification, and neither do changes made inside the list.
                if (prvFilteredCalendars != value)
                {
                    prvFilteredCalendars = value;
                    RaisePropertyChanged("FilteredCalendars");
                }
            }
        }

        private byte prvOrganizationID;
        public byte OrganizationID
        {
            get
            {
                return prvOrganizationID;
            }
            set
            {
                if (prvOrganizationID != value)
                {
                    prvOrganizationID = value;
                    RaisePropertyChanged("OrganizationID");
                }
            }
        }

        //Old Vars
        public System.Nullable<System.DateTime> OldStartDate { get; set; }
        public int OldCalendarID { get; set; }
    }
}
