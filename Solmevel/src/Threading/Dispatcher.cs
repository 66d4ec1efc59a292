using System;
using System.Collections.Generic;
using System.Threading;

namespace Solmevel.Threading
{
    /// <summary>
    /// A dedicated thread (STA where COM or ActiveX objects need one) that runs queued work one
    /// item at a time, so objects created on it are only ever touched from it. Invoke and
    /// BeginInvoke return 0 when the work was run or queued, uint.MaxValue when the dispatcher is
    /// stopped, and otherwise the HResult of the exception the work threw.
    /// </summary>
    public sealed class Dispatcher
    {
        private readonly Queue<WorkItem> prvQueue = new Queue<WorkItem>();
        private readonly Thread prvThread;
        private readonly EventHandler prvOnStart;
        private readonly EventHandler prvOnStop;
        private volatile bool prvStopping;

        private sealed class WorkItem
        {
            public Action<object> Action;
            public object Argument;
            public ManualResetEvent Done;
            public uint Result;
        }

        private Dispatcher(EventHandler onStart, EventHandler onStop, ApartmentState apartmentState, ThreadPriority priority)
        {
            prvOnStart = onStart;
            prvOnStop = onStop;
            prvThread = new Thread(Run);
            prvThread.IsBackground = true;
            prvThread.Priority = priority;
            try
            {
                prvThread.SetApartmentState(apartmentState);
            }
            catch (PlatformNotSupportedException)
            {
                // Apartments exist on Windows only; elsewhere the thread runs without one.
            }
            prvThread.Start();
        }

        public static Dispatcher Create(ApartmentState apartmentState, ThreadPriority priority)
        {
            return new Dispatcher(null, null, apartmentState, priority);
        }

        /// <summary>
        /// onStart runs first on the new thread, onStop last, when the dispatcher is stopped.
        /// </summary>
        public static Dispatcher Create(EventHandler onStart, EventHandler onStop, ApartmentState apartmentState, ThreadPriority priority)
        {
            return new Dispatcher(onStart, onStop, apartmentState, priority);
        }

        private bool IsDispatcherThread
        {
            get { return Thread.CurrentThread == prvThread; }
        }

        public uint Invoke(Action action)
        {
            return Invoke(n => action(), null);
        }

        /// <summary>
        /// Runs the work on the dispatcher thread and waits for it.
        /// </summary>
        public uint Invoke(Action<object> action, object argument = null)
        {
            if (IsDispatcherThread)
                return Execute(new WorkItem { Action = action, Argument = argument });
            using (var done = new ManualResetEvent(false))
            {
                var item = new WorkItem { Action = action, Argument = argument, Done = done };
                if (!Enqueue(item))
                    return uint.MaxValue;
                done.WaitOne();
                return item.Result;
            }
        }

        /// <summary>
        /// Runs a function on the dispatcher thread, waits for it and gives back its result.
        /// </summary>
        public uint Invoke<TIn, TOut>(Func<TIn, TOut> function, TIn argument, out TOut result)
        {
            TOut output = default(TOut);
            var code = Invoke(n => output = function((TIn)n), argument);
            result = output;
            return code;
        }

        /// <summary>
        /// Queues the work and returns at once.
        /// </summary>
        public uint BeginInvoke(Action<object> action, object argument)
        {
            return Enqueue(new WorkItem { Action = action, Argument = argument }) ? 0u : uint.MaxValue;
        }

        /// <summary>
        /// Called from work running on the dispatcher, runs the work queued meanwhile (so events
        /// raised onto this thread are handled during a long operation).
        /// </summary>
        public void DoEvents()
        {
            if (!IsDispatcherThread)
                return;
            WorkItem item;
            while ((item = Dequeue(false)) != null)
                Execute(item);
        }

        /// <summary>
        /// Stops the dispatcher after the work already queued; wait blocks until its thread ends.
        /// </summary>
        public void Stop(bool wait)
        {
            lock (prvQueue)
            {
                prvStopping = true;
                Monitor.PulseAll(prvQueue);
            }
            if (wait && !IsDispatcherThread)
                prvThread.Join();
        }

        private bool Enqueue(WorkItem item)
        {
            lock (prvQueue)
            {
                if (prvStopping)
                    return false;
                prvQueue.Enqueue(item);
                Monitor.Pulse(prvQueue);
                return true;
            }
        }

        private WorkItem Dequeue(bool block)
        {
            lock (prvQueue)
            {
                while (prvQueue.Count == 0)
                {
                    if (!block || prvStopping)
                        return null;
                    Monitor.Wait(prvQueue);
                }
                return prvQueue.Dequeue();
            }
        }

        private static uint Execute(WorkItem item)
        {
            try
            {
                item.Action(item.Argument);
                item.Result = 0;
            }
            catch (Exception ex)
            {
                item.Result = ex.HResult == 0 ? 1u : (uint)ex.HResult;
            }
            if (item.Done != null)
                item.Done.Set();
            return item.Result;
        }

        private void Run()
        {
            if (prvOnStart != null)
                prvOnStart(this, EventArgs.Empty);
            WorkItem item;
            while ((item = Dequeue(true)) != null)
                Execute(item);
            if (prvOnStop != null)
                prvOnStop(this, EventArgs.Empty);
        }
    }
}
