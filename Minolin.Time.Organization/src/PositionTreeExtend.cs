/*
 * A recursive position node holding an ID, name and StatusID, whose Children list nests further
 * nodes of the same type.
 */
using System.Collections.Generic;

namespace Minolin.Time.Organization
{
    public class PositionTreeExtend
    {
        public int PositionID { get; set; }
        public string PositionName { get; set; }
        public byte StatusID { get; set; }
        public List<PositionTreeExtend> Children { get; set; }
    }
}
