/*
 * Binds one organization and work-group choice for group employment edits, along with the filtered
 * work groups to pick from and the users to act on. HasValidOrganization is derived from
 * OrganizationID, whose setter raises notifications for both properties so bound controls refresh.
 * The nested UserExtended adds a selection flag, a message and a read-only flag to each user row.
 */
using System.Collections.Generic;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.User
{
    public class GroupEmploymentExtended : NotifyPropertyChangedBase
    {
        public byte? OrganizationID
        {
            get { return GetValue<byte?>("OrganizationID"); }
            set
            {
                SetValue("OrganizationID", value);
                OnNotifyPropertyChanged("OrganizationID");
                OnNotifyPropertyChanged("HasValidOrganization");
            }
        }

        public int? WorkGroupID
        {
            get { return GetValue<int?>("WorkGroupID"); }
            set { SetValue("WorkGroupID", value); }
        }

        public List<WorkGroupInfo> FilteredWorkGroups
        {
            get { return GetValue<List<WorkGroupInfo>>("FilteredWorkGroups"); }
            set { SetValue("FilteredWorkGroups", value); }
        }

        public List<UserExtended> Users
        {
            get { return GetValue<List<UserExtended>>("Users"); }
            set { SetValue("Users", value); }
        }

        public bool HasValidOrganization
        {
            get
            {
                // A null or zero OrganizationID gives false, since a lifted comparison with null
                // is false.
                return (OrganizationID > 0);
            }
        }

        /// <summary>
        /// Keeps its own backing fields rather than the property store. Each setter returns early
        /// on an unchanged value, so no redundant notification is raised.
        /// </summary>
        public class UserExtended : UserEmployment
        {
            private bool prvIsSelected;
            private string prvMessage;

            public bool IsSelected
            {
                get { return prvIsSelected; }
                set
                {
                    if (prvIsSelected.Equals(value))
                        return;

                    prvIsSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }

            public bool IsReadOnly
            {
                // True only when EmploymentStatusID is 1.
                get { return EmploymentStatusID == (byte)1; }
            }

            public string Message
            {
                get { return prvMessage; }
                set
                {
                    if (Equals(prvMessage, value))
                        return;

                    prvMessage = value;
                    RaisePropertyChanged("Message");
                }
            }
        }
    }
}
