/*
 * Builds the display model for one announcement from its summary and its extra info. The
 * constructor copies the basic fields, then looks up the owning organization's name for workgroup
 * and office announcements through GlobalData's authorized lists. It fills Targets by joining
 * those lists with the target IDs, unless incomplete is true, in which case the caller sets
 * Targets. Any other type lists every authorized organization. HasOrganization collapses the
 * organization field for types that have no owning organization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Organization
{
    public class AnnouncementView
    {
        /// <summary>
        /// Type codes compared with info.AnnouncementType to pick a branch below.
        /// </summary>
        private const byte WorkGroupAnnouncement = 2;
        private const byte OfficeAnnouncement = 3;
        private const byte OrganizationAnnouncement = 4;

        /// <summary>
        /// The incomplete flag only skips the Targets joins for the three known types; the owner
        /// lookup and the fallback branch run regardless.
        /// </summary>
        public AnnouncementView(AnnouncementInfo info, AnnouncementOtherInfo otherInfo, bool incomplete)
        {
            // The numeric ID is formatted through a resource string rather than shown raw.
            AnnouncementID = string.Format(Resources.AnnouncementID, info.AnnouncementID);
            AnnouncementTitle = info.AnnouncementTitle;
            StartDate = info.StartDate;
            EndDate = info.EndDate;
            Content = otherInfo.Content;

            // Stays null when any lookup in the chain finds nothing, which leaves Organization
            // unset.
            Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization showOrg = null;
            AnnouncementType = info.AnnouncementType;

            if (info.AnnouncementType == WorkGroupAnnouncement)
            {
                // Only the first target ID is used to find the owning organization.
                WorkGroupInfo workGroup = GlobalData.AuthorizedWorkGroups.
                                                      FirstOrDefault(n => n.WorkGroupID == otherInfo.Targets[0]);

                if (workGroup != null)
                {
                    showOrg = GlobalData.AuthorizedOrganizations.
                                         FirstOrDefault(n => n.OrganizationID == workGroup.OrganizationID);
                }

                if (!incomplete)
                {
                    Targets = GlobalData.AuthorizedWorkGroups.Join(otherInfo.Targets,
                                                                   n => n.WorkGroupID,
                                                                   n => n,
                                                                   (m, n) => new NameIDPair(m.WorkGroupID,
                                                                                            m.WorkGroupName)).ToList();
                }
            }
            else if (info.AnnouncementType == OfficeAnnouncement)
            {
                // The owner is reached in two hops, from office to zone and from zone to
                // organization; a miss at either hop leaves showOrg null.
                Office office = GlobalData.AuthorizedOffices.
                                           FirstOrDefault(n => n.OfficeID == otherInfo.Targets[0]);

                if (office != null)
                {
                    Zone zone = GlobalData.AuthorizedZones.FirstOrDefault(n => n.ZoneID == office.ZoneID);

                    if (zone != null)
                    {
                        showOrg = GlobalData.AuthorizedOrganizations.
                                             FirstOrDefault(n => n.OrganizationID == zone.OrganizationID);
                    }
                }

                if (!incomplete)
                {
                    // The first join pairs each authorized office with its authorized zone and
                    // names it "Zone - Office". For example, zone North and office Main give
                    // "North - Main". The second join keeps only pairs whose office ID is a
                    // target.
                    Targets = GlobalData.AuthorizedZones.Join(GlobalData.AuthorizedOffices,
                                                              n => n.ZoneID,
                                                              n => n.ZoneID,
                                                              (m, n) => new { Name = m.ZoneName + " - " +
                                                                                                n.OfficeName,
                                                                              ID = n.OfficeID }).
                                                         Join(otherInfo.Targets,
                                                              n => n.ID,
                                                              n => n,
                                                              (m, n) => new NameIDPair(m.ID, m.Name)).ToList();
                }
            }
            else if (info.AnnouncementType == OrganizationAnnouncement)
            {
                // No owner lookup happens here, matching the collapsed HasOrganization below.
                if (!incomplete)
                {
                    Targets = GlobalData.AuthorizedOrganizations.Join(otherInfo.Targets,
                                                                      n => n.OrganizationID,
                                                                      n => n,
                                                                      (m, n) => new NameIDPair(m.OrganizationID,
                                                                                               m.OrganizationName)).
                                                                      ToList();
                }
            }
            else
            {
                // Here otherInfo.Targets is ignored: every authorized organization is listed, even
                // when incomplete is true.
                Targets = GlobalData.AuthorizedOrganizations.Select(m => new NameIDPair(m.OrganizationID,
                                                                                        m.OrganizationName)).ToList();
            }

            if (showOrg != null)
            {
                Organization = showOrg.OrganizationName;
            }

            // The conditional operator binds more loosely than ||, so the whole OR is tested; only
            // codes 2 and 3 make the field visible.
            HasOrganization = info.AnnouncementType == WorkGroupAnnouncement ||
                              info.AnnouncementType == OfficeAnnouncement ? 
                              Visibility.Visible : 
                              Visibility.Collapsed;
        }

        /// <summary>
        /// Plain auto-properties with no change notification; AnnouncementShowWindow sets Targets
        /// before assigning this object as DataContext.
        /// </summary>
        public List<NameIDPair> Targets { get; set; }
        public string Organization { get; set; }
        public Visibility HasOrganization { get; set; }
        public byte AnnouncementType { get; set; }
        public string Content { get; set; }
        public string AnnouncementTitle { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public string AnnouncementID { get; set; }
    }
}
