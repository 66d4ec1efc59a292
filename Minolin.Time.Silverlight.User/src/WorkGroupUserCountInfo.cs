/*
 * Adds a client-side work group name and organization ID to the service's user count type.
 */
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.User
{
    public class WorkGroupUserCountInfo : WorkGroupUserCount
    {
        public string WorkGroupName { get; set; }
        public byte OrganizationID { get; set; }
    }
}
