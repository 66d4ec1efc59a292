/*
 * Limits concurrent GetGroupAsync requests to the service to 20: calls beyond that are queued and
 * started one per completion, and every completion is passed on through this class's
 * GetGroupCompleted event. It uses its own ClientSocketClass, created at construction with the
 * address from ApplicationSettings.
 */
using System;
using Minolin.DeviceConsole.ClientSocket;
using System.Collections.Concurrent;

namespace Minolin.DeviceConsole.UI
{
    public class SliderAlgorithm
    {
        ClientSocketClass prvClientSocket;
        /// <summary>
        /// Captures a call and its arguments so it can be started later from the queue.
        /// </summary>
        class CallItem
        {
            Action<object[]> prvAction;
            object[] prvParamerters;
            public CallItem(Action<object[]> action, params object[] parameters)
            {
                prvAction = action;
                prvParamerters = parameters;
            }
            public void Run()
            {
                prvAction(prvParamerters);
            }
        }

        ConcurrentQueue<CallItem> prvQueuefunctions;
        /// <summary>
        /// Number of requests started and not yet completed; it only changes under lock(this).
        /// </summary>
        int prvCounterCall;

        public event EventHandler<Minolin.DeviceConsole.ClientSocket.ClientSocketClass.GetGroupCompletedEventArgs> GetGroupCompleted;

        public SliderAlgorithm()
        {
            prvQueuefunctions = new ConcurrentQueue<CallItem>();
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress,App.BindingOptions);
            prvClientSocket.GetGroupCompleted += new EventHandler<Minolin.DeviceConsole.ClientSocket.ClientSocketClass.GetGroupCompletedEventArgs>(prvClientSocket_GetGroupCompleted);
        }

        void prvClientSocket_GetGroupCompleted(object sender, Minolin.DeviceConsole.ClientSocket.ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            bool flag = false;
            CallItem item;
            // A completion either hands its slot to the next queued call, keeping the count, or
            // frees the slot. With 25 calls, 20 start and 5 wait; the first 5 completions start
            // them, and the next 20 bring the count back to 0.
            lock (this)
            {
                flag = prvQueuefunctions.TryDequeue(out item);
                if (!flag)
                {
                    System.Threading.Interlocked.Decrement(ref prvCounterCall);
                }
            }
            if (flag)
            {
                // The queued request starts before subscribers hear of this completion, and
                // outside the lock, so the network call does not hold it.
                item.Run();
            }
            var handler = GetGroupCompleted;
            if (handler != null)
            {
                handler(this, e);
            }

        }
        public void GetGroupAsync(byte[] token, int? groupID, string name, int? parentID, bool getSubTrees, object userState)
        {
            var result = new CallItem(
                n =>
                {
                   // Arguments are unpacked by position and cast back to the types they were
                   // packed with below; the order must match the parameter list.
                   prvClientSocket.GetGroupAsync((byte[])n[0], (int?)n[1], (string)n[2], (int?)n[3], (bool)n[4], n[5]);
                }, token, groupID, name, parentID, getSubTrees, userState);
            bool flag = false;
            lock (this)
            {
                // The check and the increment share the lock with the dequeue above, so the count
                // cannot pass 20.
                if (prvCounterCall < 20)
                {
                    flag = true;
                    System.Threading.Interlocked.Increment(ref prvCounterCall);
                }
                else
                {
                    prvQueuefunctions.Enqueue(result);
                }
            }
            if (flag)
            {
                result.Run();
            }
        }
    }
}
