/*
 * Holds a title's ID and name with a byte OrganizationID.
 */
namespace Minolin.Time.Organization
{
    public class Title
    {
        public int TitleID { get; set; }

        public string TitleName { get; set; }

        public byte OrganizationID { get; set; }
    }
}
