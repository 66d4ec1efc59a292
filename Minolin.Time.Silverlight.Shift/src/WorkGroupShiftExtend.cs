/*
 * Adds selection and list state to a WorkGroupShift for data binding: a chosen work group,
 * filtered work group and shift lists, a collection of work group shifts, and two computed
 * validity flags. Each setter raises change notification through the inherited
 * RaisePropertyChanged only when the value actually changes, and the computed flags are announced
 * alongside the values they depend on.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.Shift
{
    public class WorkGroupShiftExtend : WorkGroupShift
    {          
        ObservableCollection<WorkGroupShift> prvWorkGroupShifts;
        List<ShiftInfo> prvFilteredShifts;
        List<WorkGroupInfo> prvFilteredWorkGroups;
        int? prvWorkGroupID;

        public WorkGroupShiftExtend()
        {
            // Listening to its own PropertyChanged event lets an OrganizationID change from the
            // inherited code also announce HasValidOrgan, which has no setter to do it.
            this.PropertyChanged += new PropertyChangedEventHandler(WorkGroupShiftExtend_PropertyChanged);
        }

        public int? WorkGroupID
        {
            get { return prvWorkGroupID; }
            set
            {
                // Setting null clears the selection, and HasValidWorkGroup then reads false.
                if (prvWorkGroupID != value)
                {
                    prvWorkGroupID = value;
                    RaisePropertyChanged("WorkGroupID");
                    RaisePropertyChanged("HasValidWorkGroup");
                }
            }
        }

        public List<WorkGroupInfo> FilteredWorkGroups
        {
            get { return prvFilteredWorkGroups; }
            set
            {
                // This compares references, so changing the same list in place raises nothing;
                // assign a new list to refresh bindings.
                if (prvFilteredWorkGroups != value)
                {
                    prvFilteredWorkGroups = value;
                    RaisePropertyChanged("FilteredWorkGroups");
                }
            }
        }

        public List<ShiftInfo> FilteredShifts
        {
            get { return prvFilteredShifts; }
            set
            {
                if (prvFilteredShifts != value)
                {
                    prvFilteredShifts = value;
                    RaisePropertyChanged("FilteredShifts");
                }
            }
        }       

        public ObservableCollection<WorkGroupShift> WorkGroupShifts
        {
            get { return prvWorkGroupShifts; }
            set
            {
                if (prvWorkGroupShifts != value)
                {
                    prvWorkGroupShifts = value;
                    RaisePropertyChanged("WorkGroupShifts");
                }
            }
        }      
             
        public bool HasValidOrgan
        {
            // An OrganizationID of zero or below counts as no organization.
            get { return OrganizationID > 0; }
        }   

        public bool HasValidWorkGroup
        {
            get { return WorkGroupID.HasValue; }
        }

        private void WorkGroupShiftExtend_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is matched as an exact string, so renaming OrganizationID would silently
            // stop HasValidOrgan notifications.
            if (e.PropertyName == "OrganizationID")
                RaisePropertyChanged("HasValidOrgan");
        }
    }
}
