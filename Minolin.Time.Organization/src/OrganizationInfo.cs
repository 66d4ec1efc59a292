/*
 * A reduced organization record with just the byte OrganizationID and OrganizationName.
 */
namespace Minolin.Time.Organization
{
    public class OrganizationInfo
    {
        public byte OrganizationID { get; set; }

        public string OrganizationName { get; set; }
    }
}
