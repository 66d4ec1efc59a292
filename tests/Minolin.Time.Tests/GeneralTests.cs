/*
 * Tests GlobalClass's token guard, its multi-language text selection and UserUtil's employment
 * status codes. The static constructor sets GlobalData.Cultures before any test in the class runs.
 */
using System;
using System.Globalization;
using System.Text;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Xunit;

namespace Minolin.Time.Tests
{
    public class GeneralTests
    {
        static GeneralTests()
        {
            // The web host sets the cultures at start; GlobalClass reads them once.
            GlobalData.Cultures = new[] { new CultureInfo("fa"), new CultureInfo("en") };
        }

        [Fact]
        public void TokenGuardRunsTheOperationOnlyForAValidToken()
        {
            int ran = 0;
            Func<int, Result> action = userID => { ran = userID; return new Result { IsSucceeded = true }; };

            // An empty token is refused with AuthotorizationFailed, and the action never runs, so
            // ran stays 0.
            var refused = GlobalClass.RunWithCheck(action, new byte[0], null);
            Assert.Equal(ErrorType.AuthotorizationFailed, refused.ErrorType);
            Assert.Equal(0, ran);

            // The two super-user tokens pass without the database, as the administrator and support users.
            Assert.True(GlobalClass.RunWithCheck(action, Encoding.UTF8.GetBytes("<ADMIN_TOKEN>"), null).IsSucceeded);
            // The administrator token runs the action with int.MinValue as the user ID.
            Assert.Equal(int.MinValue, ran);
            // The typed overload returns a tuple. When the operation returns null, Item2 reports
            // ApplicationFailed.
            var typed = GlobalClass.RunWithCheck<string>(userID => null, Encoding.UTF8.GetBytes("<SUPPORT_TOKEN>"), null);
            Assert.False(typed.Item2.IsSucceeded);
            Assert.Equal(ErrorType.ApplicationFailed, typed.Item2.ErrorType);
        }

        [Fact]
        public void MultiLanguageTextPicksTheCultureAndJoinsBlocks()
        {
            // Each rs block is replaced by its child for the requested culture, and text between
            // blocks, here a space, is kept.
            Assert.Equal("Mission Daily", GlobalClass.ConvertFromXML("<rs><fa>م</fa><en>Mission</en></rs> <rs><fa>ر</fa><en>Daily</en></rs>", "en"));
            // Text without blocks comes back unchanged.
            Assert.Equal("plain", GlobalClass.ConvertFromXML("plain", "en"));
        }

        [Fact]
        public void EmploymentStatusFollowsTheHistoryDates()
        {
            var today = DateTime.Today;
            // The status code follows the dates. An end date already past gives 1, and a future
            // start gives 4. Today inside the range gives 3, or 2 when the third date is already
            // past.
            Assert.Equal(1, UserUtil.GetEmploymentStatusID(today.AddYears(-2), today.AddDays(-1), null));
            Assert.Equal(4, UserUtil.GetEmploymentStatusID(today.AddDays(1), today.AddYears(1), null));
            Assert.Equal(3, UserUtil.GetEmploymentStatusID(today.AddYears(-1), today.AddYears(1), null));
            Assert.Equal(2, UserUtil.GetEmploymentStatusID(today.AddYears(-1), today.AddYears(1), today.AddDays(-1)));
        }
    }
}
