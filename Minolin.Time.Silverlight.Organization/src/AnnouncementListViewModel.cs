/*
 * Holds the state the announcement list screen binds to: the category groups with their counts,
 * the announcements of the chosen group, and the current selection in each.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;

namespace Minolin.Time.Silverlight.Organization
{
    public class AnnouncementListViewModel : NotifyPropertyChangedBase
    {
        public List<AnnouncementGroup> AnnouncementGroups
        {
            get { return GetValue<List<AnnouncementGroup>>("AnnouncementGroups"); }
            set { SetValue("AnnouncementGroups", value); }
        }
        public ObservableCollection<AnnouncementInfo> AnnouncementInfoes
        {
            get { return GetValue<ObservableCollection<AnnouncementInfo>>("AnnouncementInfoes"); }
            set { SetValue("AnnouncementInfoes", value); }
        }

        public AnnouncementInfo SelectedAnnouncementInfo
        {
            get { return GetValue<AnnouncementInfo>("SelectedAnnouncementInfo"); }
            set { SetValue("SelectedAnnouncementInfo", value); }
        }

        /// <summary>
        /// AnnouncementList compares PropertyName against "SelectedAnnouncementGroup" to reload
        /// announcements from the server, so this key string must stay the same as that name.
        /// </summary>
        public AnnouncementGroup SelectedAnnouncementGroup
        {
            get { return GetValue<AnnouncementGroup>("SelectedAnnouncementGroup"); }
            set { SetValue("SelectedAnnouncementGroup", value); }
        }
    }
}
