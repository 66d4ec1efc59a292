using System.Collections.Generic;
using System.Linq;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.Setting;
using Xunit;

namespace Minolin.SilverlightScreens2.Tests
{
    // 098: the access template's permission tree (a parent is granted, denied or mixed as its
    // children are; ticking a parent sets the children; saving writes a mixed node as granted).
    public class AccessTemplateTreeTests
    {
        [Fact]
        public void ParentFollowsItsChildrenAndSavesMixedAsGranted()
        {
            var details = new List<AccessTemplateDetail>
            {
                new AccessTemplateDetail { AccessID = 1, ParentID = null, IsGranted = false },
                new AccessTemplateDetail { AccessID = 2, ParentID = 1, IsGranted = true },
                new AccessTemplateDetail { AccessID = 3, ParentID = 1, IsGranted = false },
            };
            var root = AccessTemplateDetailTree.GetTree(details).Single();
            Assert.Equal(2, root.Children.Count);
            Assert.Null(root.IsGranted);

            root.IsGranted = false;
            Assert.All(root.Children, c => Assert.False(c.IsGranted));

            root.Children[0].IsGranted = true;
            Assert.Null(root.IsGranted);
            root.Children[1].IsGranted = true;
            Assert.True(root.IsGranted);

            root.Children[1].IsGranted = false;
            root.UpdateAccess(details);
            Assert.Equal(new[] { true, true, false }, details.Select(d => d.IsGranted).ToArray());
        }
    }
}
