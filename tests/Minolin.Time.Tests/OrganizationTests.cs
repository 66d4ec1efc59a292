using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Minolin.Time.General;
using Minolin.Time.Organization;
using Xunit;

namespace Minolin.Time.Tests
{
    /// <summary>
    /// 084: the org chart GetAuthorizedPosition builds in memory from the position rows it reads.
    /// </summary>
    public class OrganizationTests
    {
        [Fact]
        public void OrgChartListsEachAuthorizedRootWithItsWholeSubtreeInPreOrder()
        {
            var positions = new List<Position>
            {
                new Position { PositionID = 1, PositionName = "Board" },
                new Position { PositionID = 2, ParentID = 1, PositionName = "Finance" },
                new Position { PositionID = 3, ParentID = 2, PositionName = "Payroll" },
                new Position { PositionID = 4, ParentID = 1, PositionName = "Sales" },
                new Position { PositionID = 5, PositionName = "Audit" },
            };
            var getHierarchy = typeof(OrganizationClass).GetMethod("GetHierarchy", BindingFlags.NonPublic | BindingFlags.Static);

            // An operator authorized for one organization chart sees its root and everything under it.
            var tree = new List<Position>();
            getHierarchy.Invoke(null, new object[] { tree, null, 1, positions });
            Assert.Equal(new[] { 1, 2, 3, 4 }, tree.Select(n => n.PositionID).ToArray());

            // A null position (administrator) takes every root, each followed by its descendants.
            tree.Clear();
            getHierarchy.Invoke(null, new object[] { tree, null, null, positions });
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, tree.Select(n => n.PositionID).ToArray());
        }
    }
}
