/*
 * Holds one announcement category: a byte ID, a display name and a count of its announcements,
 * each stored and read by name through the base class's GetValue and SetValue.
 */
using System.Runtime.CompilerServices;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.Organization
{
    public class AnnouncementGroup : NotifyPropertyChangedBase
    {
        public byte ID
        {
            get { return GetValue<byte>("ID"); }
            set { SetValue("ID", value); }
        }
        public string GroupName
        {
            get { return GetValue<string>("GroupName"); }
            set { SetValue("GroupName", value); }
        }
        public int GroupCount
        {
            get { return GetValue<int>("GroupCount"); }
            set { SetValue("GroupCount", value); }
        }
    }
}
