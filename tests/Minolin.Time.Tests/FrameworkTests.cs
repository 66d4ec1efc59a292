using System;
using Minolin.Time.Framework;
using Minolin.Time.Log;
using Minolin.Time.Setting;
using Xunit;

namespace Minolin.Time.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void FailedOperationIsMappedToItsErrorAndLoggability()
        {
            var result = new Result { IsSucceeded = true };
            bool isLogable;
            result.SetResultByException(Entity.Card, new TimeoutException(), out isLogable);
            Assert.False(result.IsSucceeded);
            Assert.Equal(ErrorType.Timeout, result.ErrorType);
            Assert.True(isLogable);

            Utility.SetResultByException(result, new InvalidOperationException());
            Assert.Equal(ErrorType.Unknown, result.ErrorType);
        }

        [Fact]
        public void SuperUsersAreNeverWrittenToTheAuditLog()
        {
            // Without a database any real insert fails and is returned; the super users return
            // before the database is touched.
            Assert.Null(LogClass.AddLog(int.MaxValue, LogAction.Add, Entity.User, 1));
            Assert.Null(LogClass.AddLog(int.MinValue, LogAction.Add, Entity.User, 1));
        }

        [Fact]
        public void ShiftLengthCountsTheDaysTheShiftTouches()
        {
            // 08:00 + 9 h ends the same day; 22:00 + 10 h ends next morning, still one rotation day.
            Assert.Equal(1, SettingClass.GetShiftLength(480, 540));
            Assert.Equal(1, SettingClass.GetShiftLength(1320, 600));
            // 08:00 + 33 h runs into a second day after its start time.
            Assert.Equal(2, SettingClass.GetShiftLength(480, 1980));
        }
    }
}
