namespace Minolin.Time.Silverlight.Organization
{
    /// <summary>
    /// Announcement.AnnouncementType as this client numbers it (AnnouncementView's codes: 2 work
    /// groups, 3 offices, 4 organizations).
    /// </summary>
    public enum AnnouncementType : byte
    {
        ByWorkGroup = 2,
        ByOffice = 3,
        ByOrganization = 4,
    }

    /// <summary>
    /// User.RoleID in the announcement window, which pairs each targeted type with one role; the
    /// role IDs equal the type IDs, as the announcement editor pairs roles 2 and 3 with types 2
    /// and 3.
    /// </summary>
    public enum RolesName
    {
        OrganizationAdmin = 2,
        OrganizationSuperviser = 3,
        GroupSuperviser = 4,
    }
}
