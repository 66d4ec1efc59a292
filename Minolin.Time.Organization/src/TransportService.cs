/*
 * Holds a transport service's ID and name with a byte OrganizationID.
 */
namespace Minolin.Time.Organization
{
    public class TransportService
    {
        public int TransportServiceID { get; set; }

        public byte OrganizationID { get; set; }

        public string TransportServiceName { get; set; }
    }
}
