/*
 * Tests ActivationHelper's licence rules by calling its private timer callbacks directly instead
 * of waiting for the timers. Check and Reactivate supply the host's answers through the helper's
 * static events and set its private static fields through reflection. Each helper removes its
 * handlers, restores those fields and stops the timer in a finally block, because this static
 * state is shared by every test in the run.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Microsoft.Win32;
using Minolin.Activation.Helper;
using Minolin.Client.Definition;
using Xunit;

namespace Minolin.Activation.Tests
{
    /// <summary>
    /// The licence read, and the rules the helper's timers apply once a licence is read. The
    /// timers' callbacks are run directly on the dates the test gives through the host's events;
    /// the licence's day count is the value GetAbilitiesLimitations stores from the licence.
    /// </summary>
    public class ActivationHelperTests
    {
        /// <summary>
        /// Selects the private static members of ActivationHelper that the tests read, write and
        /// invoke.
        /// </summary>
        const BindingFlags Static = BindingFlags.Static | BindingFlags.NonPublic;
        static readonly Type Helper = typeof(ActivationHelper);

        [Fact]
        public void WithoutLicenceTheProductIsNotActivated()
        {
            bool[] abilities;
            byte[] limitations;
            // With no licence read, the call is expected to answer NotActivated and to leave both
            // out arrays null; GetSerialNoOne fails in the same way, with a null serial.
            Assert.Equal(HResult.NotActivated, ActivationHelper.GetAbilitiesLimitations(65795, 18, out abilities, out limitations));
            Assert.Null(abilities);
            Assert.Null(limitations);
            string serial;
            Assert.False(ActivationHelper.GetSerialNoOne(65795, out serial));
            Assert.Null(serial);
        }

        [Fact]
        public void LicenceServiceRefusesHereAndNoKeyIsWritten()
        {
            var service = new MinolinActivationService();
            // The service is expected to refuse with InternalError and to leave the licence key
            // under HKLM unwritten. Fetching an activation code is expected to fail at the
            // communication layer.
            Assert.Equal(Result.InternalError, service.CreateRegistry("SERIAL1", "SERIAL3", 18));
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Calvitro"))
                Assert.Null(key);
            string code;
            Assert.ThrowsAny<CommunicationException>(() => service.GetActivationCode("SERIAL2", out code));
        }

        [Fact]
        public void LicenceRunsUntilItsDayCountAndRecordsTheTimeSeen()
        {
            // lastSeen is an hour back, so it stays before now and the clock-set-back rule does
            // not fire. Activation at 30 days minus one minute before lastSeen is still within a
            // 30-day count, so the check records a time taken during the call.
            var lastSeen = DateTime.Now.AddHours(-1);
            DateTime? recorded = null;
            var before = DateTime.Now;
            Check(30, lastSeen.AddDays(-30).AddMinutes(1), lastSeen, d => recorded = d);
            Assert.True(recorded >= before && recorded <= DateTime.Now);

            recorded = null;
            // At exactly 30 days before lastSeen the licence counts as expired, and nothing is
            // recorded.
            var error = Assert.Throws<ExpireActivationException>(() => Check(30, lastSeen.AddDays(-30), lastSeen, d => recorded = d));
            Assert.Equal("Licence has expired", error.Message);
            Assert.Null(recorded);

            // A day count of 0 never expires.
            Check(0, lastSeen.AddDays(-3000), lastSeen, d => recorded = d);
            Assert.NotNull(recorded);
        }

        [Fact]
        public void ClockSetBackEndsTheLicence()
        {
            // The activation is only two days old, but lastSeen lies five minutes after now, so
            // the clock looks set back; that alone ends the licence.
            var error = Assert.Throws<ExpireActivationException>(() => Check(30, DateTime.Now.AddDays(-2), DateTime.Now.AddMinutes(5), d => { }));
            Assert.Equal("System datetime has changed", error.Message);
        }

        [Fact]
        public void CheckRefusesWhenTheHostGivesNoDates()
        {
            // A null activation date from the host, and a missing SetLastCurrentDateTime
            // subscriber, each fail with their own message.
            var error = Assert.Throws<ExpireActivationException>(() => Check(30, null, DateTime.Now.AddHours(-1), d => { }));
            Assert.Equal("ActivationDateTime is not seted", error.Message);
            error = Assert.Throws<ExpireActivationException>(() => Check(30, DateTime.Now.AddDays(-1), DateTime.Now.AddHours(-1), null));
            Assert.Equal("SetLastCurrentDateTime is not implemented", error.Message);
        }

        [Fact]
        public void OnlineReactivationRunsFromFortyToSeventyDays()
        {
            // Activated 39 days ago: no lock is asked for. At 40 and at 70 days the lock is asked
            // for once, so both ends of the window are inclusive.
            Assert.Equal(0, Reactivate(DateTime.Today.AddDays(-39)));
            Assert.Equal(1, Reactivate(DateTime.Today.AddDays(-40)));
            Assert.Equal(1, Reactivate(DateTime.Today.AddDays(-70)));
            // Later the activation is deleted instead (there is none here).
            Assert.Equal(0, Reactivate(DateTime.Today.AddDays(-71)));
        }

        /// <summary>
        /// Runs the ten-minute check once with the licence's day count and the dates the host
        /// answers (activation, last seen); setLast receives the time the check records.
        /// </summary>
        static void Check(byte dayCount, DateTime? activated, DateTime lastSeen, Action<DateTime?> setLast)
        {
            EventHandler<DateTimeEventArgs> getActivation = (s, e) => e.DateTime = activated;
            EventHandler<DateTimeEventArgs> getLast = (s, e) => e.DateTime = lastSeen;
            EventHandler<DateTimeEventArgs> set = (s, e) => setLast(e.DateTime);
            // DayCount is static, so its old value is restored in finally and later tests do not
            // see the test's count.
            var oldDayCount = Helper.GetField("DayCount", Static).GetValue(null);
            Helper.GetField("DayCount", Static).SetValue(null, dayCount);
            ActivationHelper.GetActivationDateTime += getActivation;
            ActivationHelper.GetLastCurrentDateTime += getLast;
            // A null setLast leaves the event without this handler, which stands for a host that
            // does not implement it.
            if (setLast != null)
                ActivationHelper.SetLastCurrentDateTime += set;
            try
            {
                // The callback's state argument is passed as null.
                RunTimer("StartCheckTimer");
            }
            finally
            {
                ActivationHelper.GetActivationDateTime -= getActivation;
                ActivationHelper.GetLastCurrentDateTime -= getLast;
                ActivationHelper.SetLastCurrentDateTime -= set;
                Helper.GetField("DayCount", Static).SetValue(null, oldDayCount);
                // Disabling the timer stops it from running the check again later, after the
                // test's handlers are gone.
                StopTimer("DateTimeTimer");
            }
        }

        /// <summary>
        /// Runs the hourly re-activation check once for a product activated on the given day,
        /// refusing the lock it asks for; returns how often it asked.
        /// </summary>
        static int Reactivate(DateTime activated)
        {
            int asked = 0;
            EventHandler<DateTimeEventArgs> getActivation = (s, e) => e.DateTime = activated;
            // Each lock request is counted and refused; the returned count is what the tests
            // compare.
            EventHandler<LockEventArgs> acquire = (s, e) => { asked++; e.IsAcquired = false; };
            // Cleared before and after the run, so each run starts with no stored activation date
            // and leaves none behind.
            Helper.GetField("ActivationDateTime", Static).SetValue(null, null);
            ActivationHelper.GetActivationDateTime += getActivation;
            ActivationHelper.AcquireLock += acquire;
            try
            {
                RunTimer("StartActivationTimer");
            }
            finally
            {
                ActivationHelper.GetActivationDateTime -= getActivation;
                ActivationHelper.AcquireLock -= acquire;
                Helper.GetField("ActivationDateTime", Static).SetValue(null, null);
                StopTimer("ActivationTimer");
            }
            return asked;
        }

        /// <summary>
        /// Invoke wraps the callback's exception in TargetInvocationException; rethrowing the inner
        /// exception lets Assert.Throws see the ExpireActivationException itself.
        /// </summary>
        static void RunTimer(string callback)
        {
            try
            {
                Helper.GetMethod(callback, Static).Invoke(null, new object[] { null });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Change with Timeout.Infinite for both the due time and the period disables any further
        /// callbacks from the timer.
        /// </summary>
        static void StopTimer(string name)
        {
            ((Timer)Helper.GetField(name, Static).GetValue(null)).Change(Timeout.Infinite, Timeout.Infinite);
        }
    }
}
