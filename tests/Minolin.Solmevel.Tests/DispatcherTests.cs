/*
 * Checks that a Dispatcher runs delegates in order on its own thread. Each call returns a uint
 * status: 0 for success, nonzero when the work throws, and uint.MaxValue once the dispatcher is
 * stopped. A separate test checks that DeferedInvoke waits about its delay before running.
 */
using System;
using System.Threading;
using Solmevel.Threading;
using Xunit;

namespace Minolin.Solmevel.Tests
{
    public class DispatcherTests
    {
        [Fact]
        public void RunsWorkInOrderOnItsOwnThread()
        {
            int startThread = 0;
            var stopped = new ManualResetEvent(false);
            // The start callback records the dispatcher thread's ID, and the stop callback signals
            // the event.
            var dispatcher = Dispatcher.Create((s, e) => startThread = Thread.CurrentThread.ManagedThreadId, (s, e) => stopped.Set(), ApartmentState.STA, ThreadPriority.Normal);
            var order = "";
            Assert.Equal(0u, dispatcher.BeginInvoke(n => order += n, "a"));
            int workThread = 0;
            // Invoke blocks until its work has run, and the queued "a" runs before it, so order
            // reads "ab".
            Assert.Equal(0u, dispatcher.Invoke(() => { workThread = Thread.CurrentThread.ManagedThreadId; order += "b"; }));
            Assert.Equal("ab", order);
            Assert.Equal(startThread, workThread);
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, workThread);

            bool result;
            // This overload passes 3 in and returns 3 > 2 through the out parameter.
            Assert.Equal(0u, dispatcher.Invoke<int, bool>(n => n > 2, 3, out result));
            Assert.True(result);
            // An exception thrown inside the work is reported as a nonzero status instead of
            // reaching the caller.
            Assert.NotEqual(0u, dispatcher.Invoke(() => { throw new InvalidOperationException(); }));

            // Stop(true) has already run the stop callback when it returns, so the event is set
            // without waiting.
            dispatcher.Stop(true);
            Assert.True(stopped.WaitOne(0));
            Assert.Equal(uint.MaxValue, dispatcher.Invoke(() => { }));
        }

        [Fact]
        public void DeferedInvokeRunsLater()
        {
            var done = new ManualResetEvent(false);
            var started = DateTime.UtcNow;
            global::Solmevel.Threading.Threading.DeferedInvoke(() => done.Set(), 100);
            Assert.True(done.WaitOne(5000));
            // 90 ms rather than 100 leaves room for timer resolution.
            Assert.True(DateTime.UtcNow - started >= TimeSpan.FromMilliseconds(90));
        }
    }
}
