/*
 * Pairs a work group's ID with a count of its users.
 */
namespace Minolin.Time.WorkGroup
{
    public class WorkGroupUserCount
    {
        public int WorkGroupID { get; set; }
        public int UserCount { get; set; }
    }
}
