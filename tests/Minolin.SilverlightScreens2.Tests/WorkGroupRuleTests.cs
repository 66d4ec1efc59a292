using Minolin.Time.Silverlight.WorkGroup;
using Xunit;

namespace Minolin.SilverlightScreens2.Tests
{
    // 103: the work group window's rule that the shift type is picked only for a new group under
    // a chosen organization.
    public class WorkGroupRuleTests
    {
        [Fact]
        public void ShiftTypeIsOpenOnlyForANewGroupWithAnOrganization()
        {
            var group = new WorkGroupExtend();
            Assert.False(group.IsEnableShiftType);

            group.OrganizationID = 2;
            Assert.True(group.HasValidOrgan);
            Assert.True(group.IsEnableShiftType);

            group.WorkGroupID = 9;
            Assert.False(group.IsEnableShiftType);
        }
    }
}
