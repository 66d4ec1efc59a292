/*
 * Drives the device console service from outside by reaching its non-public members through
 * reflection. It covers the client endpoint the service opens, the gate that handlers run through,
 * group scheduling, the static progress list and the thread that drains the traffic queue.
 * Thresholds and periods are read from the service assembly's internal settings, so the tests
 * follow its configuration. The scheduling and queue tests wait on the real clock with polling
 * loops and deadlines. The progress and queue tests use different work and device IDs for their
 * entries in the static Progress.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Progressing;
using Minolin.DeviceConsole.Scheduling;
using Minolin.DeviceConsole.Service;
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.ServiceModel;
using Xunit;
using Result = Minolin.DeviceConsole.ClientSocket.Result;
using TrafficType = Minolin.DeviceConsole.Service.PlugIn.TrafficType;

namespace Minolin.DeviceConsole.Service.Tests
{
    /// <summary>
    /// Reflection helpers that look up a member by its exact name with Instance | NonPublic, so
    /// public members are not found.
    /// </summary>
    internal static class Members
    {
        /// <summary>
        /// Invokes a non-public instance method and returns its boxed result; an exception thrown
        /// inside arrives wrapped in TargetInvocationException.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        public static T Field<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>A setting of 021's internal Properties.Settings.</summary>
        public static object Setting(string name)
        {
            // The Settings type is internal, so it is found by name in the service's assembly and
            // its static Default instance is read by reflection; the SettingsBase indexer then
            // returns a boxed value that callers cast to int or TimeSpan.
            var settings = typeof(MinolinDeviceConsoleService).Assembly.GetType("Minolin.DeviceConsole.Service.Properties.Settings");
            return ((System.Configuration.SettingsBase)settings.GetProperty("Default").GetValue(null))[name];
        }
    }

    public class ClientEndpointTests
    {
        /// <summary>
        /// The endpoint as OnStart opens it (no licence here: loopback at the BindingAddress port),
        /// called through 045's proxy: the call passes the handler gate to the token check, which
        /// cannot reach SQL Server.
        /// </summary>
        [Fact]
        public void ProxyCallReachesTheHandlerGateAndGetsTheDatabaseError()
        {
            var service = new MinolinDeviceConsoleService();
            // InitializeClientsService opens the client endpoint and reports success as a bool;
            // the private host it creates is closed in finally.
            Assert.True((bool)Members.Call(service, "InitializeClientsService"));
            try
            {
                var port = new Uri((string)Members.Setting("BindingAddress")).Port;
                var proxy = new ClientSocketClass("http://127.0.0.1:" + port, new BindingOptionsClass { SendTimeout = TimeSpan.FromSeconds(60) });
                // An eight-byte token with null filters gets past the gate, and with no SQL Server
                // reachable the call returns InvalidDatabase and leaves the out list null.
                var result = proxy.GetGroups(new byte[8], null, null, null, false, out List<Group> groups);
                Assert.Equal(Result.InvalidDatabase, result);
                Assert.Null(groups);
            }
            finally
            {
                Members.Field<ClientSocketService>(service, "prvClientSocketService").Close();
            }
        }
    }

    public class HandlerGateTests
    {
        private static Result Run(MinolinDeviceConsoleService service, ServiceHostOperationEventArgs e, Func<int, bool, Result> action)
        {
            // RunWithCheck is generic over the event args type, so it is closed over
            // ServiceHostOperationEventArgs before the call; it writes its outcome into
            // e.ReturnValue instead of returning it, which is why Run reads the args afterwards.
            var method = typeof(MinolinDeviceConsoleService).GetMethod("RunWithCheck", BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(typeof(ServiceHostOperationEventArgs));
            method.Invoke(service, new object[] { action, e, false, DbOperation.Action.Edit });
            return e.ReturnValue;
        }

        [Fact]
        public void WithoutATokenTheHandlerDoesNotRun()
        {
            bool ran = false;
            // Args built from two nulls carry no token, so the gate answers NotLoggedIn and the
            // flag shows the action never ran.
            var result = Run(new MinolinDeviceConsoleService(), new ServiceHostOperationEventArgs(null, null), (user, nullAccess) => { ran = true; return Result.Succeed; });
            Assert.Equal(Result.NotLoggedIn, result);
            Assert.False(ran);
        }

        [Fact]
        public void TheAdministratorHasEveryMethodRight()
        {
            // Operator 1 is let through without asking the method-access table.
            Assert.Equal(Result.Ok, (Result)Members.Call(new MinolinDeviceConsoleService(), "HasAccess", 42, 1));
        }

        [Fact]
        public void AnOperationThatThrowsDoesNotLeaveTheDeviceBusy()
        {
            // DeviceProfile is internal, so it is found by name and built through Activator with
            // an ID, a key and a null third argument.
            var profileType = typeof(MinolinDeviceConsoleService).Assembly.GetType("Minolin.DeviceConsole.Service.DeviceProfile");
            var profile = Activator.CreateInstance(profileType, 1, "Key", null);
            var runSafe = profileType.GetMethod("RunSafe", new[] { typeof(Func<Result>) });
            Func<Result> failing = () => { throw new InvalidOperationException("device error"); };
            // Reflection wraps the device error in TargetInvocationException, and its inner
            // exception shows the original was passed on rather than swallowed.
            Assert.IsType<InvalidOperationException>(Assert.Throws<TargetInvocationException>(() => runSafe.Invoke(profile, new object[] { failing })).InnerException);
            // A second RunSafe on the same profile still runs and returns OK, so the first failure
            // released whatever marks the device busy.
            Assert.Equal(Result.OK, (Result)runSafe.Invoke(profile, new object[] { (Func<Result>)(() => Result.OK) }));
        }
    }

    public class GroupSchedulingTests
    {
        [Fact]
        public void AGroupFiresAtItsTimeAndItsInheritingChildWithIt()
        {
            // The parent runs once a day, a few seconds from now; the child takes the parent's
            // schedule (Deactive); the third group has none.
            var soon = DateTime.Now.AddSeconds(3).TimeOfDay;
            var groups = new List<Group>
            {
                new Group { ID = 1, Name = "Parent", Scheduling = new ClientSocket.Scheduling { Type = ScheduleType.SpecialSchedule | ScheduleType.TimeCounter, Times = new List<TimeSpan> { soon } } },
                new Group { ID = 2, ParentID = 1, Name = "Child", Scheduling = new ClientSocket.Scheduling { Type = ScheduleType.Deactive } },
                new Group { ID = 3, Name = "Unscheduled" },
            };
            var fired = new ConcurrentQueue<int>();
            var calculation = new SchedulingCalculation();
            calculation.SchedulingEvent += fired.Enqueue;
            calculation.Initialize(groups);

            // Polls until two groups have fired or 15 s have passed, then waits half a second more
            // so that an extra event, such as one from group 3, would still show up in the array.
            var deadline = DateTime.Now.AddSeconds(15);
            while (fired.Count < 2 && DateTime.Now < deadline)
                Thread.Sleep(100);
            Thread.Sleep(500);

            // The queue is compared unsorted, so the parent has to fire before its child.
            Assert.Equal(new[] { 1, 2 }, fired.ToArray());
        }

        private static ClientSocket.Scheduling Daily(TimeSpan time)
        {
            // A daily schedule: SpecialSchedule combined with TimeCounter and one time of day.
            return new ClientSocket.Scheduling { Type = ScheduleType.SpecialSchedule | ScheduleType.TimeCounter, Times = new List<TimeSpan> { time } };
        }

        /// <summary>
        /// Applies the optional edit only after Initialize, so it acts on a running schedule. It
        /// then waits for count events, capped at 15 s plus 500 ms for any extras, and returns the
        /// IDs sorted so that firing order does not matter.
        /// </summary>
        private static int[] Fire(List<Group> groups, int count, Action<SchedulingCalculation> edit = null)
        {
            var fired = new ConcurrentQueue<int>();
            // The service merges triggers less than 4 s apart.
            var calculation = new SchedulingCalculation { MaxDelayTime = TimeSpan.FromSeconds(4) };
            calculation.SchedulingEvent += fired.Enqueue;
            calculation.Initialize(groups);
            edit?.Invoke(calculation);
            var deadline = DateTime.Now.AddSeconds(15);
            while (fired.Count < count && DateTime.Now < deadline)
                Thread.Sleep(100);
            Thread.Sleep(500);
            return fired.OrderBy(n => n).ToArray();
        }

        [Fact]
        public void AGroupDueSoonAfterTheStartFiresBesideAnUnscheduledGroup()
        {
            var groups = new List<Group>
            {
                new Group { ID = 1, Name = "Soon", Scheduling = Daily(DateTime.Now.AddSeconds(2).TimeOfDay) },
                new Group { ID = 2, Name = "Unscheduled" },
            };
            // Group 2 has no Scheduling, so only group 1, due two seconds out, is expected.
            Assert.Equal(new[] { 1 }, Fire(groups, 1));
        }

        [Fact]
        public void ANewTimeOfAGroupTakesItsInheritingDescendantsAlong()
        {
            var groups = new List<Group>
            {
                new Group { ID = 1, Name = "Parent", Scheduling = Daily(DateTime.Now.AddHours(12).TimeOfDay) },
                new Group { ID = 2, ParentID = 1, Name = "Child", Scheduling = new ClientSocket.Scheduling { Type = ScheduleType.Deactive } },
                new Group { ID = 3, ParentID = 2, Name = "Grandchild", Scheduling = new ClientSocket.Scheduling { Type = ScheduleType.Deactive } },
            };
            var soon = DateTime.Now.AddSeconds(3).TimeOfDay;
            // The parent's first time is twelve hours away, so nothing fires until EditGroup moves
            // it to three seconds out; the Deactive child and grandchild follow it down two
            // levels, giving 1, 2, 3.
            Assert.Equal(new[] { 1, 2, 3 }, Fire(groups, 3, c => c.EditGroup(new Group { ID = 1, Name = "Parent", Scheduling = Daily(soon) })));
        }
    }

    public class ProgressTests
    {
        [Fact]
        public void ANewWorkReplacesAFinishedKeptWorkOfTheSameID()
        {
            // The earlier work is kept alive and then finished with Successful, and NewWork with
            // the same three IDs must replace it, so GetWork returns the new object and not the
            // finished one.
            var earlier = Progress.NewWork(1, 9002, 70004);
            earlier.IsKeepLive = true;
            Progress.SetResult(1, 9002, 70004, Result.Successful);
            var work = Progress.NewWork(1, 9002, 70004);
            Assert.Same(work, Progress.GetWork(1, 9002, 70004));
        }
    }

    public class TrafficQueueTests
    {
        /// <summary>
        /// The traffic thread counts each entry on a device's progress when it takes it from the
        /// queue, and once more when it flushes a batch the database does not take (no SQL Server
        /// here): the second count shows when a flush happened.
        /// </summary>
        [Fact]
        public void ABatchIsFlushedAtTheCountThresholdOrAfterTheCheckPeriod()
        {
            const int deviceID = 70001;
            int threshold = (int)Members.Setting("QueueCountThreshold");
            var period = (TimeSpan)Members.Setting("TrafficQueueCheckPeriod");
            var service = new MinolinDeviceConsoleService();
            var queue = Members.Field<ConcurrentQueue<TrafficData>>(service, "prvTrafficLogsQueue");
            var signal = Members.Field<AutoResetEvent>(service, "prvTrafficLogsWaitHandle");
            var progress = Progress.NewWork(1, 9001, deviceID);
            progress.MaxCount = 1000000;
            // The private drain loop runs on a background thread, which does not hold the process
            // open after the test.
            var thread = new Thread(() => Members.Call(service, "InsertTrafficLogThreadTarget")) { IsBackground = true };
            thread.Start();

            Action<int, int> enqueue = (from, count) =>
            {
                for (int i = from; i < from + count; i++)
                {
                    // Each entry is taken from TrafficDataPooling and filled with a distinct
                    // number, 1000 + i, and with the device whose progress is counted.
                    var traffic = TrafficDataPooling.Acquire();
                    traffic.SetData(null, null, null, DateTime.Now, 1000 + i, TrafficType.Enter, 0, null, IdentificationMode.Card, true, false, null);
                    traffic.DeviceID = deviceID;
                    queue.Enqueue(traffic);
                }
                // One Set after the whole batch wakes the drain thread; an AutoResetEvent releases
                // a single wait and then resets itself.
                signal.Set();
            };
            // Polls the progress counter every 50 ms for up to 30 s and reports whether it reached
            // the target.
            Func<float, bool> waitFor = counter =>
            {
                var deadline = DateTime.Now.AddSeconds(30);
                while (progress.Counter < counter && DateTime.Now < deadline)
                    Thread.Sleep(50);
                return progress.Counter >= counter;
            };

            // One entry short of the threshold: taken, not flushed before the period is up.
            enqueue(0, threshold - 1);
            Assert.True(waitFor(threshold - 1));
            // Waiting a third of the period and finding the count unchanged shows that no flush
            // happened below the threshold.
            Thread.Sleep(TimeSpan.FromTicks(period.Ticks / 3));
            Assert.Equal(threshold - 1, progress.Counter);

            // The entry that reaches the threshold flushes the batch at once.
            var flushStart = DateTime.Now;
            enqueue(threshold - 1, 1);
            // With a threshold of 100, for example: 99 entries were taken, this one makes 100, and
            // the flush counts all 100 again, so the counter reaches 200, twice the threshold.
            Assert.True(waitFor(2 * threshold));

            // A lone entry is flushed once the check period has passed.
            enqueue(threshold, 1);
            Assert.True(waitFor(2 * threshold + 1));
            var taken = DateTime.Now;
            Assert.True(waitFor(2 * threshold + 2));
            // The lone entry raises the count to 2 × threshold + 1 when it is taken, and its flush
            // adds one more; that flush must come at least nine tenths of the check period later,
            // which leaves room for timing jitter.
            Assert.True(DateTime.Now - taken >= TimeSpan.FromTicks(period.Ticks * 9 / 10));
        }
    }
}
