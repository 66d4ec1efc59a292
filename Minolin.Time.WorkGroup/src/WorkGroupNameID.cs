/*
 * Pairs a work group's ID with its name and nothing else.
 */
namespace Minolin.Time.WorkGroup
{
    public class WorkGroupNameID
    {
        public int WorkGroupID { get; set; }

        public string WorkGroupName { get; set; }
    }
}
