/*
 * Adds display text, validation names and conversions to the service's data types through partial
 * classes. Display properties build their strings from the types' own fields and read nothing
 * else. The implicit conversions turn the lighter info and name records into WorkGroup objects
 * that the edit and add calls accept.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Browser;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.General.WorkGroupServiceReference
{
    public partial class WorkGroupInfo : Solmevel.Silverlight.CommonBase
    {

        public string CalendarName
        {
            get
            {
                // No space goes before the parenthesis. For example, "Sales", "Fiscal" and 2020
                // give "Sales(Fiscal 2020)". A null name concatenates as empty text.
                return WorkGroupName + "(" + CalendarTypeName + " " + CalendarYear + ")";
            }
        }

        public string WorkGroupNameEx { get { return GlobalData.XmlConverter.Convert(WorkGroupName); } }
    }

    public partial class WorkGroup : Solmevel.Silverlight.CommonBase
    {
        public string DisplayName { get { return Name; } }

        /// <summary>
        /// Organization and parent IDs are not copied, so they keep their default of zero.
        /// </summary>
        public static implicit operator WorkGroup(WorkGroupInfo info)
        {
            return new WorkGroup() { ID = info.WorkGroupID, CalendarID = info.CalendarID, Name = info.WorkGroupName, IsActive = info.WorkGroupIsActive, Description = info.WorkGroupDescription, ManagerUserID = info.ManagerUserID, ManagerUserName = info.ManagerUserName };
        }


        public static implicit operator WorkGroup(WorkGroupNameID nameID)
        {
            // Only the ID and the name are set. Every other field keeps its default.
            return new WorkGroup() { ID = nameID.WorkGroupID, Name = nameID.WorkGroupName };
        }
    }

    public partial class WorkGroupNameID : Solmevel.Silverlight.CommonBase
    {
        public string DisplayName { get { return WorkGroupName; } }
    }

    public partial class WorkGroupProfile : Solmevel.Silverlight.CommonBase
    {
        /// <summary>
        /// Both dates use the current culture's short date pattern. LawProfile must not be null, or
        /// this getter throws.
        /// </summary>
        public string DisplayName { get { return LawProfile.CalendarDateFrom.ToString("d", System.Globalization.CultureInfo.CurrentCulture) + " - " + LawProfile.CalendarDateTo.ToString("d", System.Globalization.CultureInfo.CurrentCulture); } }

        public DateTime From { get { return LawProfile.CalendarDateFrom; } }

        public string Description { get { return LawProfile.Description; } }
    }

    public partial class WorkGroupUserCount : Solmevel.Silverlight.CommonBase
    {
    }

    public partial class WorkGroupCalendar : Solmevel.Silverlight.CommonBase
    {
        public string DisplayName { get { return Date.ToString("d", System.Globalization.CultureInfo.CurrentCulture); } }
    }

    public partial class CalendarInfo : Solmevel.Silverlight.CommonBase
    {
        public override ObservableCollection<string> ValidationPropertyNames
        {
            // A new collection is built on each read, so changes made to a returned list do not
            // persist.
            get { return new ObservableCollection<string>() { "Name", "BeginTime", "EndTime" }; }
        }
    }
}
