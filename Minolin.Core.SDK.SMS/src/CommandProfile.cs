/*
 * Tracks one command sent to a device and the task through which its caller gets the response
 * lines. The TaskCompletionSource sits on one profile of a chain: SetSubCommandProfile moves it to
 * a new child and gives the parent an AutoResetEvent. After that, a result for the parent is only
 * stored and signalled, while the child's result completes the caller's task. Task and
 * SetException walk the SubCommandProfile links down to whichever profile holds the source. Wait
 * blocks on the event or the task for TimeOut milliseconds.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Minolin.Core.SDK.SMS
{
    public class CommandProfile
    {
        #region Fields
        /// <summary>
        /// Created only by SetSubCommandProfile; without a child it stays null, and SetResult and
        /// Wait use the task instead.
        /// </summary>
        private AutoResetEvent ResetEvent;
        #endregion

        #region Constructor
        public CommandProfile(string command, bool terminate = true, int? timeout = null)
        {
            Terminate = terminate;
            Command = command;
            TaskCompletionSource = new TaskCompletionSource<string[]>();
            TimeOut = timeout;
        }
        #endregion

        #region Properties
        public string Command { get; private set; }
        public bool Terminate { get; private set; }
        public int? TimeOut { get; private set; }
        public string[] Result { get; private set; }
        public Task<string[]> Task
        {
            get
            {
                if (TaskCompletionSource != null) return TaskCompletionSource.Task;
                var csp = SubCommandProfile;
                while (csp.TaskCompletionSource == null) { csp = csp.SubCommandProfile; }
                return csp.TaskCompletionSource.Task;
            }
        }
        public TaskCompletionSource<string[]> TaskCompletionSource { get; private set; }
        public CommandProfile SubCommandProfile { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Setter For SubCommandProfile
        /// </summary>
        /// <param name="command">MutuallyExclusiveCommand</param>
        /// <param name="terminate">IsTerminateCommand</param>
        /// <returns></returns>
        public CommandProfile SetSubCommandProfile(string command, bool terminate = true)
        {
            // The child gets no timeout, so a Wait on it blocks until a result arrives.
            SubCommandProfile = new CommandProfile(command, terminate);
            SubCommandProfile.TaskCompletionSource = TaskCompletionSource;
            TaskCompletionSource = null;
            ResetEvent = new AutoResetEvent(false);
            return SubCommandProfile;
        }
        public void SetResult(string[] result)
        {
            if (SubCommandProfile != null)
            {
                // Result is stored before the event is set, so a thread released from Wait can
                // read it.
                Result = result;
                ResetEvent.Set();
            }
            else
            {
                // A second result, or one after a timeout has faulted the task, throws
                // InvalidOperationException from TaskCompletionSource.
                TaskCompletionSource.SetResult(result);
            }
        }
        public void SetException(Exception exception)
        {
            if (TaskCompletionSource != null)
            {
                TaskCompletionSource.SetException(exception);
            }
            else
            {
                var csp = SubCommandProfile;
                while (csp.TaskCompletionSource == null) { csp = csp.SubCommandProfile; }
                csp.TaskCompletionSource.SetException(exception);
            }
        }
        public bool Wait()
        {
            // A null TimeOut waits forever, because Timeout.Infinite is -1.
            var timeout = TimeOut.HasValue ? TimeOut.Value : Timeout.Infinite;
            if (SubCommandProfile != null)
            {
                if (!ResetEvent.WaitOne(timeout))
                {
                    // On timeout the caller's task is faulted with a TimeoutException carrying the
                    // command text, and false is returned.
                    SetException(new TimeoutException(Command));
                    return false;
                }
            }
            else
            {
                // If the task was already faulted, Task.Wait throws AggregateException instead of
                // returning.
                if (!TaskCompletionSource.Task.Wait(timeout))
                {
                    SetException(new TimeoutException(Command));
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
