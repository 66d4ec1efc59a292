/*
 * Adds to the general work group record the law profile that applies to it.
 */
using Minolin.Time.General;

namespace Minolin.Time.WorkGroup
{
    public class WorkGroup : WorkGroupInfo
    {
        public LawProfile  Profile { get; set; }
    }
}
