/*
 * Extends the service `User` with the state an edit form binds to: lookup lists filtered by the
 * chosen organization and zone, the roles the signed-in user may assign, and a selectable list of
 * targets. The targets are work groups, offices or organizations, depending on the edited user's
 * role. One constructor prepares a new user and the other copies an existing one. Both subscribe
 * the object to its own `PropertyChanged`, so a reported `RoleID` change rebuilds the full target
 * list in `prvAllTargets`. `SelectedZone` and `FilterKey` then narrow that list into the bound
 * `Targets`, and `GetTargetIDs` reads the selection back from the full list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.User
{
    public class ExtendedUser : Minolin.Time.Silverlight.General.UserServiceReference.User
    {
        /// <summary>
        /// Full, unfiltered target list for the current role; `Targets` only ever holds this list
        /// or a filtered copy of it. It starts empty rather than null so the filters have something
        /// to run on before a role is set, and it becomes null for role 1.
        /// </summary>
        List<Target> prvAllTargets = new List<Target>();

        public ExtendedUser(ObservableCollection<Country> countries)
        {
            this.Countries = countries;
            // Starts from every role type in the "RoleTypes" resource, then trims it by the
            // signed-in user's role, so a user can only hand out the roles allowed below.
            List<NameIDPair> roles = ResourceUtility.CreateNameIDPair((Type)null, "RoleTypes").ToList();

            // A role-1 user may assign no role at all, so the list is emptied.
            if (GlobalData.CurrentUser.RoleID == 1)
            {
                roles.Clear();
            }
            else if (GlobalData.CurrentUser.RoleID == 2 || GlobalData.CurrentUser.RoleID == 3)
            {
                // For role 2 or 3 this removes every entry whose ID is not 1, so only role 1
                // remains.
                roles.RemoveBy(n => n.ID != 1);
            }
            else if (GlobalData.CurrentUser.RoleID == 4)
            {
                // A role-4 user may assign any role except 4 itself; for any other role number the
                // full list is kept.
                roles.RemoveBy(n => n.ID == 4);
            }
            // Written to the field rather than through `FilteredRoles`, so no change notification
            // is raised while the object is being built.
            this.prvFilteredRoles = roles;

            // From here on, each reported change to `RoleID` or `SelectedZone` on this object
            // passes through the handler below.
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ExtendedUser_PropertyChanged);
        }

        /// <summary>
        /// Rebuilds the target list when the role changes and narrows it by zone and filter text
        /// when the zone changes; the other property changes are ignored.
        /// </summary>
        void ExtendedUser_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RoleID")
            {
                // `OfficeOperatorVisibility` is computed from `RoleID`, so it must be re-announced
                // for bindings to update.
                this.RaisePropertyChanged("OfficeOperatorVisibility");
                switch (this.RoleID)
                {
                    case 1:
                        // Role 1 has no targets; the null flows through the `?.` filters, so
                        // `Targets` and `GetTargetIDs` also yield null.
                        prvAllTargets = null;
                        break;
                    case 2:
                        // Role 2 targets are the authorized work groups of the current
                        // `OrganizationID`, so that ID must already be set when the role changes.
                        prvAllTargets = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == OrganizationID).Select(n => new Target() { TargetID = n.WorkGroupID, TargetName = n.WorkGroupName }).ToList();
                        break;
                    case 3:
                        // Materialized once so the `Any` check below does not re-query the zones
                        // for every office.
                        var zids = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == OrganizationID).ToList();
                        // Role 3 targets are offices whose zone belongs to the current
                        // organization; offices in zones of other organizations are left out.
                        prvAllTargets = GlobalData.AuthorizedOffices.Where(n => zids.Any(m => m.ZoneID == n.ZoneID)).Select(n => new Target() { TargetID = n.OfficeID, TargetName = n.OfficeName }).ToList();
                        break;
                    case 4:
                        // Role 4 targets are all authorized organizations, with no organization
                        // filter.
                        prvAllTargets = GlobalData.AuthorizedOrganizations.Select(n => new Target() { TargetID = n.OrganizationID, TargetName = n.OrganizationName }).ToList();
                        break;
                    default:
                        break;
                }
                // Shows the freshly built list in full, without applying any current `FilterKey`
                // or `SelectedZone`.
                Targets = prvAllTargets;
            }
            else if (e.PropertyName == "SelectedZone")
            {
                if (SelectedZone == null)
                {
                    // With no zone chosen, only the text filter applies; an empty or null key
                    // keeps every target, and `Contains` is an ordinal, case-sensitive match.
                    Targets = prvAllTargets?.Where(n => string.IsNullOrEmpty(this.FilterKey) || n.TargetName.Contains(this.FilterKey)).ToList();
                }
                else
                {

                    // Lazy query: it is re-run inside `Any` for each target being tested.
                    var offs = GlobalData.AuthorizedOffices.Where(n => n.ZoneID == SelectedZone.ZoneID);
                    // Keeps targets whose ID matches an office in the chosen zone and that pass
                    // the text filter. For example, zone 5 with offices 10 and 11 and targets 10
                    // and 12 leaves only target 10.
                    Targets = prvAllTargets?.Where(n => offs.Any(m => m.OfficeID == n.TargetID) && (string.IsNullOrEmpty(this.FilterKey) || n.TargetName.Contains(this.FilterKey))).ToList();
                }
            }
        }
        public ExtendedUser(Minolin.Time.Silverlight.General.UserServiceReference.User user, ObservableCollection<Country> countries, List<AccessTemplateInfo> accessTemplates, byte organizationID, int zoneID)
        {
            // Subscribed before the copying starts, so the `RoleID` assignment below can build
            // `prvAllTargets` (if that change is reported) before the stored `TargetIDs` are
            // marked.
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ExtendedUser_PropertyChanged);
            this.FilteredAccessTemplates = accessTemplates;
            this.UserProfileLaw = user.UserProfileLaw;
            this.AccessTemplateID = user.AccessTemplateID;
            this.Address = user.Address;
            this.AuthenticationTypeID = user.AuthenticationTypeID;
            this.BankAccount = user.BankAccount;
            this.BirthDate = user.BirthDate;
            this.BodyStatusID = user.BodyStatusID;
            this.CardID = user.CardID;
            this.CellPhone = user.CellPhone;
            this.ConcurrencyData = user.ConcurrencyData;
            this.EducationLevelID = user.EducationLevelID;
            this.Email = user.Email;
            this.EmergencyPhone = user.EmergencyPhone;
            this.EmploymentEndDate = user.EmploymentEndDate;
            this.EmploymentStartDate = user.EmploymentStartDate;
            this.EmploymentTypeID = user.EmploymentTypeID;
            this.FatherName = user.FatherName;
            this.FirstName = user.FirstName;
            this.Gender = user.Gender;
            this.HomePhone = user.HomePhone;
            this.LastName = user.LastName;
            this.MaritalStatusID = user.MaritalStatusID;
            this.NationalCode = user.NationalCode;
            this.OfficeID = user.OfficeID;
            this.OldWorkGroupID = user.OldWorkGroupID;
            // Converts the service's personnel code to a number; a null or non-numeric value makes
            // `long.Parse` throw and construction fails.
            this.PersonelCode = long.Parse(user.PersonelCode);
            this.PositionID = user.PositionID;
            this.TargetIDs = user.TargetIDs;
            this.TemporaryWorkGroupID = user.TemporaryWorkGroupID;
            this.ThumbImage = user.ThumbImage;
            this.TitleID = user.TitleID;
            this.TransportServiceID = user.TransportServiceID;
            this.UserID = user.UserID;
            this.UserName = user.UserName;
            this.WorkGroupID = user.WorkGroupID;
            // Set before `RoleID` because the role-2 and role-3 target lists are filtered by
            // `OrganizationID`.
            this.OrganizationID = organizationID;
            this.ZoneID = zoneID;
            this.Countries = countries;
            this.CountryID = user.CountryID;
            this.ProvinceID = user.ProvinceID;
            this.CityID = user.CityID;
            this.RoleID = user.RoleID;
            // Inner join on `LawID`: only laws present in both the defaults and the user's profile
            // survive. Each one is a copy of the default with the user's stored data loaded into
            // it.
            this.Laws = GlobalData.DefaultLaws.Join(this.UserProfileLaw.Laws, n => n.LawID, m => m.LawID, (a, b) => { var t = new LawInfo(a); t = t.LoadLawData(b); return t; }).ToList();
            this.FilteredPositions = PositionTree.GetPositionTree(GlobalData.AuthorizedCulturePositions, organizationID);
            this.FilteredZones = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == organizationID).ToList();
            // Offices are narrowed by the `zoneID` argument, while the other lists below use
            // `organizationID`.
            this.FilteredOffices = GlobalData.AuthorizedOffices.Where(n => n.ZoneID == zoneID).ToList();
            this.FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == organizationID).ToList();
            this.FilteredTransportServices = GlobalData.AuthorizedTransportServices.Where(n => n.OrganizationID == organizationID).ToList();
            this.FilteredTitles = GlobalData.AuthorizedTitles.Where(n => n.OrganizationID == organizationID).ToList();
            // Unlike the other constructor, this role list is not trimmed by the signed-in user's
            // role.
            List<NameIDPair> roles = ResourceUtility.CreateNameIDPair((Type)null, "RoleTypes").ToList();
            // Skipped when the role cleared the list (role 1); otherwise every stored `TargetID`
            // must exist in `prvAllTargets`, or `First` throws `InvalidOperationException`.
            if (prvAllTargets != null)
            {
                foreach (var item in this.TargetIDs)
                {
                    prvAllTargets.First(n => n.TargetID == item).IsSelected = true;
                }
                Targets = prvAllTargets;
            }
            this.prvFilteredRoles = roles;
        }
        /// <summary>
        /// Changing the organization re-announces the three validity flags that depend on it;
        /// assigning the same value raises nothing.
        /// </summary>
        public byte OrganizationID
        {
            get { return prvOrganizationID; }
            set
            {
                if (!object.Equals(prvOrganizationID, value))
                {
                    prvOrganizationID = value;
                    RaisePropertyChanged("OrganizationID");
                    RaisePropertyChanged("HasValidOrganizationID");
                    RaisePropertyChanged("HasValidActorRoleAndOrgan");
                    RaisePropertyChanged("IsNewModeAndValidOrgan");
                }
            }
        }
        byte prvOrganizationID;
        /// <summary>
        /// A zone change re-announces `HasValidZoneID`, which reads `prvZoneID`.
        /// </summary>
        public int ZoneID
        {
            get { return prvZoneID; }
            set
            {
                if (!object.Equals(prvZoneID, value))
                {
                    prvZoneID = value;
                    RaisePropertyChanged("ZoneID");
                    RaisePropertyChanged("HasValidZoneID");
                }
            }
        }
        int prvZoneID;
        public long? PersonelCode
        {
            get { return prvPersonelCode; }
            set
            {
                if (!(prvPersonelCode == value))
                {
                    prvPersonelCode = value;
                    RaisePropertyChanged("PersonelCode");
                }
            }
        }
        long? prvPersonelCode;

        /// <summary>
        /// The `==` here compares list references, so editing the list's contents raises nothing;
        /// assign a new list to notify bindings. The same holds for the other list and collection
        /// properties below.
        /// </summary>
        public List<LawInfo> Laws
        {
            get { return prvLaws; }
            set
            {
                if (!(prvLaws == value))
                {
                    prvLaws = value;
                    RaisePropertyChanged("Laws");
                }
            }
        }
        List<LawInfo> prvLaws;
        public ObservableCollection<Country> Countries
        {
            get { return prvCountries; }
            set
            {
                if (!(prvCountries == value))
                {
                    prvCountries = value;
                    RaisePropertyChanged("Countries");
                }
            }
        }
        ObservableCollection<Country> prvCountries;
        public ObservableCollection<Province> FilteredProvinces
        {
            get { return prvFilteredProvinces; }
            set
            {
                if (!(prvFilteredProvinces == value))
                {
                    prvFilteredProvinces = value;
                    RaisePropertyChanged("FilteredProvinces");
                }
            }
        }
        ObservableCollection<Province> prvFilteredProvinces;
        public List<TransportService> FilteredTransportServices
        {
            get { return prvFilteredTransportServices; }
            set
            {
                if (!(prvFilteredTransportServices == value))
                {
                    prvFilteredTransportServices = value;
                    RaisePropertyChanged("FilteredTransportServices");
                }
            }
        }
        List<TransportService> prvFilteredTransportServices;
        public ObservableCollection<City> FilteredCities
        {
            get { return prvFilteredCities; }
            set
            {
                if (!(prvFilteredCities == value))
                {
                    prvFilteredCities = value;
                    RaisePropertyChanged("FilteredCities");
                }
            }
        }
        ObservableCollection<City> prvFilteredCities;
        public List<Zone> FilteredZones
        {
            get { return prvFilteredZones; }
            set
            {
                if (!(prvFilteredZones == value))
                {
                    prvFilteredZones = value;
                    RaisePropertyChanged("FilteredZones");
                }
            }
        }
        List<Zone> prvFilteredZones;
        public List<Office> FilteredOffices
        {
            get { return prvFilteredOffices; }
            set
            {
                if (!(prvFilteredOffices == value))
                {
                    prvFilteredOffices = value;
                    RaisePropertyChanged("FilteredOffices");
                }
            }
        }
        List<Office> prvFilteredOffices;
        public ObservableCollection<PositionTree> FilteredPositions
        {
            get { return prvFilteredPositions; }
            set
            {
                if (!(prvFilteredPositions == value))
                {
                    prvFilteredPositions = value;
                    RaisePropertyChanged("FilteredPositions");
                }
            }
        }
        ObservableCollection<PositionTree> prvFilteredPositions;
        public List<Title> FilteredTitles
        {
            get { return prvFilteredTitles; }
            set
            {
                if (!(prvFilteredTitles == value))
                {
                    prvFilteredTitles = value;
                    RaisePropertyChanged("FilteredTitles");
                }
            }
        }
        List<Title> prvFilteredTitles;
        public List<WorkGroupInfo> FilteredWorkGroups
        {
            get { return prvFilteredWorkGroups; }
            set
            {
                if (!(prvFilteredWorkGroups == value))
                {
                    prvFilteredWorkGroups = value;
                    RaisePropertyChanged("FilteredWorkGroups");
                }
            }
        }
        List<WorkGroupInfo> prvFilteredWorkGroups;
        public List<AccessTemplateInfo> FilteredAccessTemplates
        {
            get { return prvFilteredAccessTemplates; }
            set
            {
                if (!(prvFilteredAccessTemplates == value))
                {
                    prvFilteredAccessTemplates = value;
                    RaisePropertyChanged("FilteredAccessTemplates");
                }
            }
        }
        List<AccessTemplateInfo> prvFilteredAccessTemplates;
        public List<NameIDPair> FilteredRoles
        {
            get { return prvFilteredRoles; }
            set
            {
                if (!(prvFilteredRoles == value))
                {
                    prvFilteredRoles = value;
                    RaisePropertyChanged("FilteredRoles");
                }
            }
        }
        List<NameIDPair> prvFilteredRoles;
        public List<Target> Targets
        {
            get { return prvTargets; }
            set
            {
                if (!(prvTargets == value))
                {
                    prvTargets = value;
                    RaisePropertyChanged("Targets");
                }
            }
        }
        List<Target> prvTargets;
        /// <summary>
        /// Reference comparison again: a new array with identical bytes still counts as a change
        /// and raises a notification.
        /// </summary>
        public byte[] ConfirmPassword
        {
            get { return prvConfirmPassword; }
            set
            {
                if (!(prvConfirmPassword == value))
                {
                    prvConfirmPassword = value;
                    RaisePropertyChanged("ConfirmPassword");
                }
            }
        }
        byte[] prvConfirmPassword;


        /// <summary>
        /// Organization ID 0 means no organization has been chosen.
        /// </summary>
        public bool HasValidOrganizationID
        {
            get { return prvOrganizationID != 0; }
        }
        public bool HasValidActorRoleAndOrgan
        {
            get
            {
                // A new user (`UserID` 0) only needs an organization. An existing user also needs
                // the signed-in user's role to be 4 or higher, so organization 3 with signed-in
                // role 2 gives true for a new user and false for an existing one.
                return (this.UserID == 0 && this.prvOrganizationID != 0) || (this.UserID != 0 && this.prvOrganizationID != 0 && GlobalData.CurrentUser.RoleID >= 4);
            }
        }
        public bool IsNewMode
        {
            get { return this.UserID == 0; }
        }
        public bool IsNewModeAndValidOrgan
        {
            get { return this.UserID == 0 && this.OrganizationID != 0; }
        }
        /// <summary>
        /// Shown only for role 3, the role whose targets are offices.
        /// </summary>
        public Visibility OfficeOperatorVisibility
        {
            get { return this.RoleID == 3 ? Visibility.Visible : Visibility.Collapsed; }
        }
        public bool HasValidZoneID
        {
            // For an existing user, any signed-in role above 1 is enough even with zone 0; a new
            // user needs a nonzero zone.
            get { return (this.UserID != 0 && GlobalData.CurrentUser.RoleID > 1) || (this.UserID == 0 && this.prvZoneID != 0); }
        }
        string prvFilterKey;
        /// <summary>
        /// The setter refilters on every assignment, even an unchanged value, and raises no
        /// notification for `FilterKey` itself; only `Targets` changes.
        /// </summary>
        public string FilterKey
        {
            get { return prvFilterKey; }
            set
            {
                prvFilterKey = value;
                if (SelectedZone != null)
                {
                    var offs = GlobalData.AuthorizedOffices.Where(n => n.ZoneID == SelectedZone.ZoneID);
                    // Same zone-and-text filter as the `SelectedZone` handler, using the incoming
                    // value directly.
                    Targets = prvAllTargets?.Where(n => offs.Any(m => m.OfficeID == n.TargetID) && (string.IsNullOrEmpty(value) || n.TargetName.Contains(value))).ToList();
                }
                else
                {
                    Targets = prvAllTargets?.Where(n => string.IsNullOrEmpty(value) || n.TargetName.Contains(value)).ToList();
                }                
            }
        }
        Zone prvZone;
        /// <summary>
        /// Always raises `SelectedZone`, even for the same zone, so the handler reapplies the zone
        /// and text filters on each assignment.
        /// </summary>
        public Zone SelectedZone
        {
            get { return prvZone; }
            set
            {
                prvZone = value;
                RaisePropertyChanged("SelectedZone");
            }
        }



        /// <summary>
        /// Reads the selection from the full list rather than `Targets`, so targets hidden by the
        /// current filter still count. For example, targets 4 and 9 selected with only 4 visible
        /// returns both. The result is null when there is no target list.
        /// </summary>
        public ObservableCollection<int> GetTargetIDs()
        {
            return prvAllTargets?.Where(n => n.IsSelected).Select(n => n.TargetID).ToObservableCollection();
        }
    }
}
