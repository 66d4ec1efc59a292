/*
 * Holds the presence panel's state for binding. Every property is read and written through the
 * base class's GetValue and SetValue, so the panel is told of each change. Two of the lists, work
 * groups and offices, come in pairs with an All form. The selections, the personnel code, the
 * present-only switch and the two traffic time windows make up the filter, and Users holds the
 * result shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.TrafficServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.Traffic
{
    /// <summary>
    /// View model of the presence panel: the filter (office, work group, personnel code, present
    /// only, first and last traffic windows), the lists it picks from and the users shown. IsEnded
    /// is true while the panel is not polling, which is how it starts.
    /// </summary>
    public class PresenceListViewModel : NotifyPropertyChangedBase
    {
        public PresenceListViewModel()
        {
            // This is the only starting value the class sets; every other property keeps whatever
            // GetValue returns until something assigns it.
            IsEnded = true;
        }

        public List<Organization> Organizations { get { return GetValue<List<Organization>>(); } set { SetValue(value); } }
        public List<WorkGroupInfo> AllWorkGroups { get { return GetValue<List<WorkGroupInfo>>(); } set { SetValue(value); } }
        /// <summary>
        /// Both this and AllWorkGroups hold WorkGroupInfo. This class fills neither, and it leaves
        /// it to the code that sets them to keep the two related.
        /// </summary>
        public List<WorkGroupInfo> WorkGroups { get { return GetValue<List<WorkGroupInfo>>(); } set { SetValue(value); } }
        public List<Office> AllOffices { get { return GetValue<List<Office>>(); } set { SetValue(value); } }
        public List<Office> Offices { get { return GetValue<List<Office>>(); } set { SetValue(value); } }
        public List<Zone> Zones { get { return GetValue<List<Zone>>(); } set { SetValue(value); } }
        /// <summary>
        /// An ObservableCollection, so the panel sees rows added or removed in place as well as the
        /// whole collection being replaced.
        /// </summary>
        public ObservableCollection<TrafficPanelUser> Users { get { return GetValue<ObservableCollection<TrafficPanelUser>>(); } set { SetValue(value); } }
        public Office SelectedOffice { get { return GetValue<Office>(); } set { SetValue(value); } }
        public WorkGroupInfo SelectedWorkGroup { get { return GetValue<WorkGroupInfo>(); } set { SetValue(value); } }
        public string PersonnelCode { get { return GetValue<string>(); } set { SetValue(value); } }
        public bool IsJustPresence { get { return GetValue<bool>(); } set { SetValue(value); } }
        public bool IsEnded { get { return GetValue<bool>(); } set { SetValue(value); } }
        /// <summary>
        /// Turns the first-traffic time window on; the two bounds that follow are times of day, and
        /// this class does not require From to come before To.
        /// </summary>
        public bool FirstTrafficEnabled { get { return GetValue<bool>(); } set { SetValue(value); } }
        public TimeSpan FirstTrafficFromTime { get { return GetValue<TimeSpan>(); } set { SetValue(value); } }
        public TimeSpan FirstTrafficToTime { get { return GetValue<TimeSpan>(); } set { SetValue(value); } }
        /// <summary>
        /// The same kind of switch and pair of time-of-day bounds, applied to the last traffic
        /// instead of the first.
        /// </summary>
        public bool LastTrafficEnabled { get { return GetValue<bool>(); } set { SetValue(value); } }
        public TimeSpan LastTrafficFromTime { get { return GetValue<TimeSpan>(); } set { SetValue(value); } }
        public TimeSpan LastTrafficToTime { get { return GetValue<TimeSpan>(); } set { SetValue(value); } }
    }
}
