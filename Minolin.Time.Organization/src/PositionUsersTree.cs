/*
 * A position node tied to its parent through a nullable ParentID and carrying a list of
 * UserPosition entries.
 */
using System.Collections.Generic;

namespace Minolin.Time.Organization
{
    public class PositionUsersTree
    {
        public int PositionID { get; set; }
        public string PositionName { get; set; }
        public int? ParentID { get; set; }
        public List<UserPosition> Users { get; set; }
    }
}
