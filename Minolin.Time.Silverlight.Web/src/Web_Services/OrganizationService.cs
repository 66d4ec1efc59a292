/*
 * Gives the Silverlight client organization-structure and announcement operations on one shared
 * WCF instance that serves concurrent calls and keeps no state of its own. Each operation is a
 * one-line pass-through that gives GlobalClass.RunWithCheck a lambda over OrganizationClass or
 * AnnouncementClass, the caller's token, its own MethodBase and true. The lambda takes a userID
 * from RunWithCheck. Operations typed Result return RunWithCheck's answer as it is, and all the
 * others return only its Item1.
 */
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Organization;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>Organizations, offices, zones, titles, transport services, positions, cycles and announcements (084).</summary>
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class OrganizationService
    {
        [OperationContract]
        public List<OrganizationInfo> GetOrganizations(byte[] token)
        {
            // MethodBase.GetCurrentMethod() is evaluated in the operation's own body, so
            // RunWithCheck is given this operation; moved inside the lambda, it would name the
            // lambda's method instead. This lambda ignores userID, so GetOrganizations gets
            // nothing about the caller.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetOrganizations(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<Organization.Organization> GetAuthorizedOrganizations(byte[] token)
        {
            // The Authorized variants hand the caller's userID to OrganizationClass, where
            // GetOrganizations passes none.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetAuthorizedOrganizations(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// Every Add, Edit and Remove operation in this service passes userID as the last argument,
        /// after the client's values. AddOrganization and EditOrganization also send the position
        /// tree node along with the organization.
        /// </summary>
        [OperationContract]
        public Result AddOrganization(byte[] token, Organization.Organization organization, PositionTreeExtend position)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.AddOrganization(organization, position, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<Result> EditOrganization(byte[] token, Organization.Organization organization, PositionTreeExtend position)
        {
            // Unlike the other edits, this one answers a List<Result> taken from Item1 instead of
            // a single Result.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.EditOrganization(organization, position, userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result RemoveOrganization(byte[] token, byte organizationID, int positionID)
        {
            // The byte organizationID and the positionID both go through exactly as the client
            // sent them.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.RemoveOrganization(organizationID, positionID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<Title> GetAuthorizedTitles(byte[] token)
        {
            // Titles are read for the caller's userID.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetAuthorizedTitles(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<TitleUsedCount> GetAuthorizedTitleUsedCount(byte[] token)
        {
            // The UsedCount reads also take the caller's userID, and each one answers its own
            // count type.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetAuthorizedTitleUsedCount(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result AddTitle(byte[] token, Title title)
        {
            // A new title goes to OrganizationClass with the caller's userID, and RunWithCheck's
            // Result is returned as it is.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.AddTitle(title, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditTitle(byte[] token, Title title)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.EditTitle(title, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result RemoveTitle(byte[] token, int titleID)
        {
            // Removal is by ID alone, as it is for transport services, offices, zones and
            // announcements; RemoveCylce is the exception.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.RemoveTitle(titleID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<TransportService> GetAuthorizedTransportServices(byte[] token)
        {
            // Transport services follow the same read, add, edit and remove shape as titles.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetAuthorizedTransportServices(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result AddTransportService(byte[] token, TransportService transportService)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.AddTransportService(transportService, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditTransportService(byte[] token, TransportService transportService)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.EditTransportService(transportService, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result RemoveTransportService(byte[] token, int transportServiceID)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.RemoveTransportService(transportServiceID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<Office> GetAuthorizedOffices(byte[] token)
        {
            // This returns the same type as GetOffices below, but it passes the caller's userID
            // on.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetAuthorizedOffices(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<Office> GetOffices(byte[] token)
        {
            // No userID reaches OrganizationClass here.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetOffices(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<OfficeInfo> GetOrganizationOffices(byte[] token, byte organizatioID)
        {
            // The parameter organizatioID selects the GetOffices overload that takes an
            // organization, and that overload answers OfficeInfo items rather than Office.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetOffices(organizatioID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<OfficeUsedCount> GetAuthorizedOfficesUsedCount(byte[] token)
        {
            // Office counts are keyed by the caller's userID.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetAuthorizedOfficesUsedCount(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result AddOffice(byte[] token, Office office)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.AddOffice(office, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditOffice(byte[] token, Office office)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.EditOffice(office, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result RemoveOffice(byte[] token, int officeID)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.RemoveOffice(officeID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<Zone> GetZones(byte[] token)
        {
            // Like GetOrganizations, GetOffices and GetCycles, this read does not hand userID on;
            // GetAuthorizedZones does.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetZones(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<Zone> GetAuthorizedZones(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetAuthorizedZones(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<ZoneUsedCount> GetAuthorizedZonesUsedCount(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetAuthorizedZonesUsedCount(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result AddZone(byte[] token, Zone zone)
        {
            // Zones follow the same shape: one Authorized list, one used count, and add, edit and
            // remove with the caller's userID.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.AddZone(zone, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditZone(byte[] token, Zone zone)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.EditZone(zone, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result RemoveZone(byte[] token, int zoneID)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.RemoveZone(zoneID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<Position> GetAuthorizedPosition(byte[] token)
        {
            // Positions are read for the caller's userID.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetAuthorizedPosition(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public DelegateOption GetDelegateOption(byte[] token)
        {
            // The option is keyed only by the caller's userID, so a client cannot ask for another
            // user's delegate option through this operation.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetDelegateOption(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result EditDelegateOption(byte[] token, DelegateOption delegateOption)
        {
            // The edited option comes from the client, while the userID comes from RunWithCheck
            // and not from the request body.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.EditDelegateOption(delegateOption, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<PositionUsersTree> GetPositionUsers(byte[] token)
        {
            // Position users are read by the caller's userID.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetPositionUsers(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<CycleUser> GetCycleUsers(byte[] token, int positionID)
        {
            // The client's positionID decides the answer here, and the caller's userID is not
            // passed on. GetCycleUser below takes the same positionID and answers a single
            // CycleUser.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetCycleUsers(positionID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public CycleUser GetCycleUser(byte[] token, int positionID)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetCycleUser(positionID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<Cycle> GetCycles(byte[] token)
        {
            // Cycles are read with no userID given.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.GetCycles(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result AddCycle(byte[] token, Cycle cycle)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.AddCycle(cycle, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditCycle(byte[] token, Cycle cycle)
        {
            return GlobalClass.RunWithCheck(userID => OrganizationClass.EditCycle(cycle, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result RemoveCylce(byte[] token, Cycle cycle)
        {
            // This takes the whole Cycle rather than an ID, unlike every other Remove operation,
            // and the name RemoveCylce is kept on both sides of the call.
            return GlobalClass.RunWithCheck(userID => OrganizationClass.RemoveCylce(cycle, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<CurrentAnnouncement> GetCurrentAnnoucementInfoes(byte[] token)
        {
            // Announcement operations go to AnnouncementClass instead of OrganizationClass.
            // Current announcements are read for the caller's userID.
            return GlobalClass.RunWithCheck(userID => AnnouncementClass.GetCurrentAnnouncementInfoes(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<AnnouncementInfo> GetAnnoucementInfoes(byte[] token, byte status)
        {
            // The status byte is passed on unchanged together with the caller's userID.
            return GlobalClass.RunWithCheck(userID => AnnouncementClass.GetAnnouncementInfoes(userID, status), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<AnnouncemtnStatus> GetAnnouncementStatusCount(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => AnnouncementClass.GetAnnouncementStatusCount(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public AnnouncementOtherInfo GetAnnoucementOtherInfo(byte[] token, int announcementID)
        {
            // Only the announcementID is passed, not the caller's userID.
            return GlobalClass.RunWithCheck(userID => AnnouncementClass.GetAnnouncementOtherInfo(announcementID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result AddAnnouncement(byte[] token, Announcement announcement)
        {
            // Add, Edit and Remove of announcements return RunWithCheck's Result unchanged.
            return GlobalClass.RunWithCheck(userID => AnnouncementClass.AddAnnouncement(announcement, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditAnnouncement(byte[] token, Announcement announcement)
        {
            return GlobalClass.RunWithCheck(userID => AnnouncementClass.EditAnnouncement(announcement, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result RemoveAnnouncement(byte[] token, int announcementID)
        {
            return GlobalClass.RunWithCheck(userID => AnnouncementClass.RemoveAnnouncement(announcementID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public int GetCurrentUnreadedAnnouncementCount(byte[] token)
        {
            // The unread count is an int taken from Item1 and read for the caller's userID.
            return GlobalClass.RunWithCheck(userID => AnnouncementClass.GetCurrentUnreadedAnnouncementCount(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }
    }
}
