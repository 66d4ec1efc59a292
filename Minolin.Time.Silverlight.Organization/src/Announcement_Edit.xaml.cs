/*
 * Backs an announcement edit form with a view model that holds the announcement's fields, limits
 * the selectable announcement types by the current user's role ID, and rebuilds the list of
 * checkable targets whenever the type or the selected organization changes. Either constructor
 * sets the type list and, where it can, the type and organization. The property-change override
 * then fills Targets from the authorized work groups, zone-office pairs or organizations in
 * GlobalData. The editing constructor marks the saved targets as selected once that list exists,
 * and ToAnnouncement copies the fields back into a service Announcement that carries only the
 * selected target IDs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.Controls;
using System.Linq;
using Solmevel.Silverlight.Markup;


namespace Minolin.Time.Silverlight.Organization
{
    public class AnnouncementViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Used for a new announcement. Role IDs 2 and 3 get only the type whose ID equals their
        /// role ID, preselected, together with the first authorized organization. Role ID 4 gets
        /// the types with IDs below 5, so an entry with ID 5 is dropped. Every other role gets the
        /// full list.
        /// </summary>
        public AnnouncementViewModel()
        {

            var temp = ResourceUtility.CreateNameIDPair((DependencyObject)null,
                "AnnouncementTypes", 2);

            if (GlobalData.CurrentUser.RoleID == 2 || GlobalData.CurrentUser.RoleID == 3)
            {
                this.AnnouncementTypes = temp.Where(n => n.ID == GlobalData.CurrentUser.RoleID).ToList();

                this.AnnouncementType = GlobalData.CurrentUser.RoleID;
                // Indexing [0] requires at least one authorized organization.
                this.SelectedOrganization = GlobalData.AuthorizedOrganizations[0];
            }
            else if (GlobalData.CurrentUser.RoleID == 4)
            {
                this.AnnouncementTypes = temp.Where(n => n.ID < 5).ToList();
            }
            else
            {
                this.AnnouncementTypes = temp;
            }

        }

        /// <summary>
        /// Loads an existing announcement: info supplies the header fields, and otherInfo supplies
        /// the content and the saved target IDs.
        /// </summary>
        public AnnouncementViewModel(AnnouncementInfo info, AnnouncementOtherInfo otherInfo)
        {
            this.AnnouncementID = info.AnnouncementID;
            this.AnnouncementTitle = info.AnnouncementTitle;
            this.StartDate = info.StartDate;
            this.EndDate = info.EndDate;
            this.Content = otherInfo.Content;

            var temp = ResourceUtility.CreateNameIDPair((DependencyObject)null,
                "AnnouncementTypes", 2);

            if (GlobalData.CurrentUser.RoleID == 2 || GlobalData.CurrentUser.RoleID == 3)
            {
                this.AnnouncementTypes = temp.Where(n => n.ID == GlobalData.CurrentUser.RoleID).ToList();

                // For role IDs 2 and 3 the saved type in info is not read; the type and
                // organization are fixed as in the parameterless constructor.
                this.AnnouncementType = GlobalData.CurrentUser.RoleID;
                this.SelectedOrganization = GlobalData.AuthorizedOrganizations[0];
            }
            else
            {
                if (GlobalData.CurrentUser.RoleID == 4)
                {
                    this.AnnouncementTypes = temp.Where(n => n.ID < 5).ToList();
                }
                else
                {
                    this.AnnouncementTypes = temp;
                }

                // frist update Announcement Type 

                this.AnnouncementType = info.AnnouncementType;

                // The organization is recovered from the first saved target. For type 2 that ID is
                // a work group, and its OrganizationID is used. Targets[0] requires at least one
                // saved target, and if a lookup finds nothing, SelectedOrganization stays unset.
                if (info.AnnouncementType == 2)
                {
                    var workGroup = GlobalData.AuthorizedWorkGroups.FirstOrDefault(n => n.WorkGroupID == otherInfo.Targets[0]);
                    if (workGroup != null)
                    {
                        this.SelectedOrganization = GlobalData.AuthorizedOrganizations.FirstOrDefault(n => n.OrganizationID
                            == workGroup.OrganizationID);
                    }
                }
                else
                    if (info.AnnouncementType == 3)
                    {
                        // For type 3 the first saved target is an office, traced through its zone
                        // to the zone's organization.
                        var office = GlobalData.AuthorizedOffices.FirstOrDefault(n => n.OfficeID
                            == otherInfo.Targets[0]);
                        if (office != null)
                        {
                            var zone = GlobalData.AuthorizedZones.FirstOrDefault(n => n.ZoneID == office.ZoneID);
                            if (zone != null)
                            {
                                this.SelectedOrganization = GlobalData.AuthorizedOrganizations.FirstOrDefault(n => n.OrganizationID
                                            == zone.OrganizationID);
                            }

                        }
                    }
            }

            // Targets here is whatever list the AnnouncementType and SelectedOrganization
            // assignments above produced through OnNotifyPropertyChanged. The join on TargetID
            // marks every row whose ID is among the saved targets, and a null Targets joins an
            // empty list and marks nothing. Example: rows 7, 8 and 9 with saved targets 8 and 9
            // leave rows 8 and 9 selected.
            foreach (var item in (this.Targets ?? new List<AnnouncementTarget>()).Join(otherInfo.Targets, n => n.TargetID, n => n, (m, n) => new { Item = m }))
            {
                item.Item.Select = true;
            }


        }

        /// <summary>
        /// A change of AnnouncementType or SelectedOrganization replaces Targets with fresh rows
        /// whose Select is false, so earlier check marks are lost. A change of AnnouncementType
        /// also re-notifies the two flags that depend on it. Neither those re-notifications nor the
        /// Targets change match either test, so the method does not recurse further.
        /// </summary>
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            base.OnNotifyPropertyChanged(propertyName);

            if (propertyName == "AnnouncementType" || propertyName == "SelectedOrganization")
            {
                if (this.AnnouncementType.HasValue)
                {
                    switch (this.AnnouncementType)
                    {
                        // Type 2 lists the authorized work groups of the selected organization;
                        // with no organization, Targets is null.
                        case 2:
                            if (this.SelectedOrganization != null)
                            {
                                this.Targets = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID
                                    == this.SelectedOrganization.OrganizationID).Select(n => new AnnouncementTarget()
                                     {
                                         TargetID = n.WorkGroupID,
                                         TargetName = GlobalData.XmlConverter.Convert(n.WorkGroupName)
                                     }).ToList();
                            }
                            else
                            {
                                this.Targets = null;
                            }
                            break;
                        // Type 3 lists each office under a zone of the selected organization,
                        // named zone, dash, office; for example, zone "North" with office "A"
                        // gives "North-A".
                        case 3:
                            if (this.SelectedOrganization != null)
                            {
                                this.Targets = GlobalData.AuthorizedZones.Where(n => n.OrganizationID
                                    == this.SelectedOrganization.OrganizationID)
                                .Join(GlobalData.AuthorizedOffices, n => n.ZoneID, n => n.ZoneID,
                                (m, n) => new AnnouncementTarget()
                                {
                                    TargetID = n.OfficeID,
                                    TargetName = GlobalData.XmlConverter.Convert(m.ZoneName) +
                                    "-" + GlobalData.XmlConverter.Convert(n.OfficeName)
                                }).ToList();
                            }
                            else
                            {
                                this.Targets = null;
                            }
                            break;
                        // Type 4 lists every authorized organization and ignores
                        // SelectedOrganization.
                        case 4:
                            this.Targets = GlobalData.AuthorizedOrganizations.Select(n => new  AnnouncementTarget()
                                {
                                    TargetID = n.OrganizationID,
                                    TargetName = GlobalData.XmlConverter.Convert(n.OrganizationName)
                                }).ToList();
                            break;
                        // Any other type, 5 included, has no target list.
                        default:
                            this.Targets = null;
                            break;
                    }
                }
                else
                {
                    this.Targets = null;
                }
            }


            if (propertyName == "AnnouncementType")
            {
                this.OnNotifyPropertyChanged("HasOrganization");
                this.OnNotifyPropertyChanged("HasTarget");
            }
        }

        /// <summary>
        /// AnnouncementType, StartDate and EndDate must be set, because .Value on a null nullable
        /// throws InvalidOperationException. Only rows with Select true contribute IDs, and a null
        /// or empty Targets yields an empty collection rather than null.
        /// </summary>
        public Announcement ToAnnouncement()
        {
            Announcement temp = new Announcement();
            temp.AnnouncementID = this.AnnouncementID;
            temp.AnnouncementTitle = this.AnnouncementTitle;
            temp.AnnouncementType = this.AnnouncementType.Value;
            temp.Content = this.Content;
            temp.EndDate = this.EndDate.Value;
            temp.StartDate = this.StartDate.Value;
            if (this.Targets == null || this.Targets.Count == 0)
            {
                temp.Targets = new ObservableCollection<int>();
            }
            else
            {
                temp.Targets = new ObservableCollection<int>(this.Targets.Where(n => n.Select).Select(n => n.TargetID));
            }


            return temp;
        }

        /// <summary>
        /// True only for role IDs 4 and 5 with type 2 or 3, the two types whose target lists depend
        /// on SelectedOrganization.
        /// </summary>
        public bool HasOrganization
        {
            get
            {
                return ((GlobalData.CurrentUser.RoleID == 4 || GlobalData.CurrentUser.RoleID == 5)) &&
                    (this.AnnouncementType == 2 || this.AnnouncementType == 3);
            }
        }

        public bool HasTarget
        {
            get
            {
                // A null type compares unequal to 5, so this stays true until type 5 is chosen.
                return AnnouncementType != 5;
            }
        }

        /// <summary>
        /// Uses the same role test as HasOrganization but ignores the chosen type; no code in this
        /// class raises a change notification for it.
        /// </summary>
        public bool HasAnnouncementType
        {
            get
            {
                return GlobalData.CurrentUser.RoleID == 4 || GlobalData.CurrentUser.RoleID == 5;
            }
        }

        /// <summary>
        /// Only ever replaced wholesale by OnNotifyPropertyChanged. The editing constructor changes
        /// the rows' Select flags but not the list itself.
        /// </summary>
        public List<AnnouncementTarget> Targets
        {
            get
            {
                return GetValue<List<AnnouncementTarget>>("Targets");
            }
            set
            {
                SetValue("Targets", value);
            }
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization SelectedOrganization
        {
            get
            {
                return GetValue<Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization>("SelectedOrganization");
            }
            set
            {
                SetValue("SelectedOrganization", value);
            }
        }

        public byte? AnnouncementType
        {
            get
            {
                return GetValue<byte?>("AnnouncementType");
            }
            set
            {
                SetValue("AnnouncementType", value);
            }
        }

        public List<NameIDPair> AnnouncementTypes
        {
            get
            {
                return GetValue<List<NameIDPair>>("AnnouncementTypes");
            }
            set
            {
                SetValue("AnnouncementTypes", value);
            }
        }

        public string Content
        {
            get
            {
                return GetValue<string>("Content");
            }
            set
            {
                SetValue("Content", value);
            }
        }

        public string AnnouncementTitle
        {
            get
            {
                return GetValue<string>("AnnouncementTitle");
            }
            set
            {
                SetValue("AnnouncementTitle", value);
            }
        }

        public DateTime? StartDate
        {
            get
            {
                return GetValue<DateTime?>("StartDate");
            }
            set
            {
                SetValue("StartDate", value);
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return GetValue<DateTime?>("EndDate");
            }
            set
            {
                SetValue("EndDate", value);
            }
        }

        public int AnnouncementID
        {
            get
            {
                return GetValue<int>("AnnouncementID");
            }
            set
            {
                SetValue<int>("AnnouncementID", value);
            }
        }
    }

    /// <summary>
    /// One checkable target row: TargetID is a work group, office or organization ID depending on
    /// the announcement type, and Select is the flag ToAnnouncement filters on.
    /// </summary>
    public class AnnouncementTarget : NotifyPropertyChangedBase
    {

        public int TargetID
        {
            get
            {
                return GetValue<int>("TargetID");
            }
            set
            {
                SetValue("TargetID", value);
            }
        }

        public string TargetName
        {
            get
            {
                return GetValue<string>("TargetName");
            }
            set
            {
                SetValue("TargetName", value);
            }
        }

        public bool Select
        {
            get
            {
                return GetValue<bool>("Select");
            }
            set
            {
                SetValue("Select", value);
            }
        }
    }
}
