/*
 * Holds a cycle's ID, name, root position ID and its list of CycleUser entries.
 */
using System.Collections.Generic;

namespace Minolin.Time.Organization
{
    public class Cycle
    {
        public List<CycleUser> CycleUsers { get; set; }

        public string Name { get; set; }

        public int RootPositionID { get; set; }

        public int CycleID { get; set; }
    }
}
