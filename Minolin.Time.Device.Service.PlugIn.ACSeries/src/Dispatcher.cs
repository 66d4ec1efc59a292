/*
 * Runs a dedicated background thread with a Win32 message loop and lets other threads queue work
 * and timers onto it. Each work item is stored in a concurrent dictionary under an increasing
 * integer id, and that id is posted as a thread message; the loop uses it to find and run the
 * item. Timers are Win32 thread timers, and the timer id is the key in a second dictionary. The
 * private constructor starts the thread. The thread sets a started event after the optional
 * starting callback, leaves its loop on WM_QUIT, runs the stopping callback, then sets the stop
 * event that the EnsureDispatcherStop methods wait on. StopPending and DoEvents let code already
 * running on the dispatcher thread poll the queue from inside a long callback.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;

namespace Minolin.Time.Device.Service.PlugIn
{
    public class Dispatcher
    {
        /// <summary>
        /// WM_QUIT message
        /// </summary>
        private const uint WmQuit = 0x0012;
        /// <summary>
        /// WM_TIMER message
        /// </summary>
        private const uint WmTimer = 0x0113;
        /// <summary>
        /// WM_USER message 
        /// </summary>
        private const uint WmUser = 0x0400;
        /// <summary>
        ///  WM_USER + 1 message
        /// </summary>
        private const uint WmInvoke = WmUser + 1;

        /// <summary>
        /// Optional callbacks that run on the dispatcher thread. The first runs before the started
        /// event is set; the second runs after the loop ends but before the stop event is set.
        /// </summary>
        private volatile Action prvDispatcherStarting;
        private volatile Action prvDispatcherStopping;
        /// <summary>
        /// Win32 id of the dispatcher thread, which every PostThreadMessage call targets. It stays
        /// 0 until the thread begins running, and EnsureDispatcherStop treats 0 as not started.
        /// </summary>
        private volatile uint prvSystemThreadID;
        private readonly ManualResetEvent prvEnsureDispatcherStopEvent;
        private readonly ManualResetEvent prvDispatcherStartedEvent;
        private volatile Thread prvThread;
        /// <summary>
        /// Pending BeginInvoke and Invoke work, keyed by the id sent in lParam. The loop removes an
        /// entry before running it, so each item runs at most once.
        /// </summary>
        private readonly ConcurrentDictionary<int, Tuple<Action<object>, object>> prvInvokeActions;
        /// <summary>
        /// Last id issued by Interlocked.Increment. On overflow it wraps to negative values, which
        /// survive the uint lParam round trip: -5 is posted as 4294967291 and the loop casts it
        /// back to -5.
        /// </summary>
        private int prvIndex;
        /// <summary>
        /// Timer callbacks keyed by the id returned from Win32 SetTimer. An entry is removed on its
        /// first WM_TIMER, so later ticks of a timer that has not been killed find no entry and are
        /// ignored.
        /// </summary>
        private readonly ConcurrentDictionary<uint, Action> prvTimerActions;
        /// <summary>
        /// GetMessage function wrapper.
        /// </summary>
        /// <param name="message">Message struct.</param>
        /// <param name="HWND">Window handle to dispatch messages for, if it is  IntPtr.Zero, all thread messages are dispatched.</param>
        /// <param name="min">Specifies the value of the first message in the range of messages to be retrieved.</param>
        /// <param name="max">Specifies the value of the last message in the range of messages to be retrieved.</param>
        /// <returns>Return value of GetMessage windows api..</returns>
        [DllImport("User32.dll")]
        private static extern int GetMessage(ref Msg message, IntPtr HWND, uint min, uint max);

        [DllImport("User32.dll")]
        private static extern bool PostThreadMessage(uint idThread, uint message, uint wParam, uint lParam);

        [DllImport("Kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        [DllImport("User32.dll")]
        private static extern int DispatchMessage(ref Msg lpmsg);

        [DllImport("User32.dll")]
        private static extern bool PeekMessage(ref Msg lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, RemoveEnum wRemoveMsg);

        [DllImport("User32.dll")]
        private static extern uint SetTimer(IntPtr hWnd, uint nIDEvent, uint uElapse, TimerProc lpTimerFunc);

        [DllImport("User32.dll")]
        private static extern bool KillTimer(IntPtr hWnd, uint uIDEvent);

        [DllImport("Kernel32.dll")]
        private static extern uint GetLastError();

        [DllImport("User32.dll")]
        private static extern void PostQuitMessage(int nExitCode);

        /// <summary>
        /// Sequential layout matching the Win32 MSG structure that GetMessage and PeekMessage fill.
        /// </summary>
        private struct Msg
        {
            public IntPtr HWND;
            public uint Message;
            public UIntPtr WParam;
            public UIntPtr LParam;
            public uint Time;
            public Point Point;
        }

        private struct Point
        {
            private int X;
            private int Y;
        }

        /// <summary>
        /// The PeekMessage calls in this class pass NoRemove to inspect the next message and Remove
        /// to take it off the queue.
        /// </summary>
        [Flags]
        private enum RemoveEnum : uint
        {
            /// <summary>
            /// PM_NOREMOVE
            /// </summary>
            NoRemove = 0x0000,
            /// <summary>
            /// PM_REMOVE
            /// </summary>
            Remove = 0x0001,
            /// <summary>
            /// PM_NOYIELD
            /// </summary>
            NoYield = 0x0002,
            /// <summary>
            /// QS_KEY
            /// </summary>
            Key = 0x00010000, // QS_KEY
            /// <summary>
            /// QS_MOUSEMOVE
            /// </summary>
            MouseMove = 0x00020000, // QS_MOUSEMOVE
            /// <summary>
            /// QS_MOUSEBUTTON
            /// </summary>
            MouseButton = 0x00040000, // QS_MOUSEBUTTON
            /// <summary>
            /// QS_POSTMESSAGE
            /// </summary>
            PostMessage = 0x00080000, // QS_POSTMESSAGE
            /// <summary>
            /// QS_TIMER
            /// </summary>
            Timer = 0x00100000, // QS_TIMER
            /// <summary>
            /// QS_PAINT
            /// </summary>
            Paint = 0x00200000, // QS_PAINT
            /// <summary>
            /// QS_SENDMESSAGE
            /// </summary>
            SendMessage = 0x00400000, // QS_SENDMESSAGE
            /// <summary>
            /// QS_HOTKEY
            /// </summary>
            HotKey = 0x00800000, // QS_HOTKEY
            /// <summary>
            /// QS_ALLPOSTMESSAGE
            /// </summary>
            AllPostmessage = 0x01000000, // QS_ALLPOSTMESSAGE
            /// <summary>
            /// QS_RAWINPUT
            /// </summary>
            RawInput = 0x04000000, // QS_RAWINPUT
            /// <summary>
            /// QS_MOUSE
            /// </summary>
            Mouse = MouseMove | MouseButton,
            /// <summary>
            /// QS_INPUT
            /// </summary>
            Input = Mouse | Key | RawInput,
            /// <summary>
            /// QS_ALLEVENTS
            /// </summary>
            AllEvents = Input | PostMessage | Timer | Paint | HotKey,
            /// <summary>
            /// QS_ALLINPUT
            /// </summary>
            AllInput = Input | PostMessage | Timer | Paint | HotKey | SendMessage,
        }

        public delegate void TimerProc(IntPtr hwnd, uint uMsg, uint idEvent, uint dwTime);
        
        public static Dispatcher Create()
        {
            return new Dispatcher(null, null);
        }

        /// <summary>
        /// Either callback may be null, in which case it is skipped; Create() is the same call with
        /// both null.
        /// </summary>
        public static Dispatcher Create(Action dispatcherStarting, Action dispatcherStopping)
        {
            return new Dispatcher(dispatcherStarting, dispatcherStopping);
        }

        private Dispatcher(Action dispatcherStarting, Action dispatcherStopping)
        {
            prvInvokeActions = new ConcurrentDictionary<int, Tuple<Action<object>, object>>();
            prvTimerActions = new ConcurrentDictionary<uint, Action>();
            prvDispatcherStarting = dispatcherStarting;
            prvDispatcherStopping = dispatcherStopping;
            prvEnsureDispatcherStopEvent = new ManualResetEvent(false);
            prvDispatcherStartedEvent = new ManualResetEvent(false);
            // The thread starts at once. IsBackground means it does not keep the process alive if
            // it is never stopped.
            prvThread = new Thread(Dispatching);
            prvThread.IsBackground = true;
            prvThread.Start();
        }

        /// <summary>
        /// Thread body. The loop continues while GetMessage returns a positive value, so it ends
        /// both on WM_QUIT (0) and on error (-1). Window messages go to DispatchMessage, thread
        /// messages are matched to invoke or timer entries, and any other thread message is
        /// dropped.
        /// </summary>
        private void Dispatching(object state)
        {
            // Assigned before the started event is set, so Stop(true) can post to this id once
            // that event fires.
            prvSystemThreadID = GetCurrentThreadId();
            Msg msg = new Msg();
            if (prvDispatcherStarting != null)
            {
                prvDispatcherStarting();
            }
            prvDispatcherStartedEvent.Set();
            while (GetMessage(ref msg, IntPtr.Zero, 0, 0) > 0)
            {
                if (msg.HWND != IntPtr.Zero)
                {
                    DispatchMessage(ref msg);
                }
                else if (msg.Message == WmInvoke)
                {
                    Tuple<Action<object>, object> ac = null;
                    // lParam carries the id posted by BeginInvoke or Invoke; an id with no entry
                    // is skipped.
                    if (prvInvokeActions.TryRemove((int)msg.LParam.ToUInt64(), out ac))
                    {
                        ac.Item1(ac.Item2);
                    }
                }
                else if (msg.Message == WmTimer)
                {
                    Action action;
                    // For thread timers created with a null window, wParam holds the timer id.
                    if (prvTimerActions.TryRemove((uint)msg.WParam.ToUInt64(), out action))
                    {
                        action();
                    }
                }
            }

            if (prvDispatcherStopping != null)
            {
                prvDispatcherStopping();
            }

            prvEnsureDispatcherStopEvent.Set();
        }

        /// <summary>
        /// Valid only on the dispatcher thread, otherwise InvalidOperationException. It peeks
        /// without removing; if the next message is a thread WM_QUIT, GetMessage takes it off the
        /// queue and true is returned, so the outer loop no longer sees that quit message.
        /// </summary>
        public bool StopPending
        {
            get
            {
                if (Thread.CurrentThread.ManagedThreadId != prvThread.ManagedThreadId)
                {
                    throw new InvalidOperationException("Cross thread.");
                }

                var msg = new Msg();
                if (PeekMessage(ref msg, IntPtr.Zero, 0, 0, RemoveEnum.NoRemove))
                {
                    if (msg.HWND == IntPtr.Zero && msg.Message == WmQuit)
                    {
                        GetMessage(ref msg, IntPtr.Zero, 0, 0);
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Handles at most one pending message, the same way as the main loop, and returns whether
        /// it was WM_QUIT, which is consumed here. Called off the dispatcher thread it does nothing
        /// and returns false. With an empty queue msg stays zeroed and the result is false.
        /// </summary>
        public bool DoEvents()
        {
            if (Thread.CurrentThread.ManagedThreadId != prvThread.ManagedThreadId)
            {
                return false;
            }

            var msg = new Msg();
            if (PeekMessage(ref msg, IntPtr.Zero, 0, 0, RemoveEnum.Remove))
            {
                if (msg.HWND != IntPtr.Zero)
                {
                    DispatchMessage(ref msg);
                }
                else if (msg.Message == WmInvoke)
                {
                    Tuple<Action<object>, object> ac = null;
                    if (prvInvokeActions.TryRemove((int)msg.LParam.ToUInt64(), out ac))
                    {
                        ac.Item1(ac.Item2);
                    }
                }
                else if (msg.Message == WmTimer)
                {
                    Action action;
                    if (prvTimerActions.TryRemove((uint)msg.WParam.ToUInt64(), out action))
                    {
                        action();
                    }
                }
            }
            return msg.Message == WmQuit;
        }

        /// <summary>
        /// Blocks until the loop has ended. If the thread has not yet recorded its id, it returns
        /// at once without waiting.
        /// </summary>
        public void EnsureDispatcherStop()
        {
            if (prvSystemThreadID != 0)
            {
                prvEnsureDispatcherStopEvent.WaitOne();
            }
        }

        /// <summary>
        /// Returns false when timeOut milliseconds pass first, and true at once while the thread id
        /// is still 0.
        /// </summary>
        public bool EnsureDispatcherStop(int timeOut)
        {
            if (prvSystemThreadID != 0)
            {
                return prvEnsureDispatcherStopEvent.WaitOne(timeOut);
            }
            return true;
        }

        /// <summary>
        /// On the dispatcher thread it only posts WM_QUIT and ignores ensureStop, since waiting
        /// there for its own loop to end would never finish. From another thread with ensureStop,
        /// it first waits for the started event so prvSystemThreadID is set before posting, then
        /// waits for the stop event.
        /// </summary>
        public void Stop(bool ensureStop)
        {
            if (Thread.CurrentThread.ManagedThreadId == prvThread.ManagedThreadId)
            {
                //In Dispatching thread, send WM_QUIT to stop itself.
                PostThreadMessage(prvSystemThreadID, WmQuit, 0, 0);
            }
            else
            {
                //Invoked in other threads.
                if (ensureStop)
                {
                    prvDispatcherStartedEvent.WaitOne();
                }

                PostThreadMessage(prvSystemThreadID, WmQuit, 0, 0);
                if (ensureStop)
                {
                    EnsureDispatcherStop();
                }
            }
        }

        /// <summary>
        /// Queues action(arg) on the dispatcher without waiting. The entry is stored before posting
        /// so the loop can find it. If the post fails, the entry is removed and the GetLastError
        /// value is returned; otherwise the result is 0.
        /// </summary>
        public uint BeginInvoke(Action<object> action, object arg)
        {
            var id = Interlocked.Increment(ref prvIndex);
            prvInvokeActions.AddOrUpdate(id, Tuple.Create(action, arg), (m, n) => Tuple.Create(action, arg));
            if (!PostThreadMessage(prvSystemThreadID, WmInvoke, 0, (uint)id))
            {
                Tuple<Action<object>, object> ac = null;
                prvInvokeActions.TryRemove(id, out ac);
                return GetLastError();
            }
            return 0;
        }

        /// <summary>
        /// Runs action(arg) inline when called on the dispatcher thread; otherwise it queues the
        /// action and blocks until it has run. The wrapper sets done in finally, so the caller
        /// unblocks even if the action throws on the dispatcher thread. The loop does not read the
        /// wParam of 1. Returns 0, or the GetLastError value when posting fails.
        /// </summary>
        public uint Invoke(Action<object> action, object arg)
        {
            if (Thread.CurrentThread.ManagedThreadId == ManagedThreadID)
            {
                action(arg);
                return 0;
            }
            else
            {
                uint ret = 0;
                var id = Interlocked.Increment(ref prvIndex);
                var done = new ManualResetEvent(false);
                prvInvokeActions.TryAdd(id, Tuple.Create<Action<object>, object>(a =>
                {
                    try
                    {
                        action(a);
                    }
                    finally
                    {
                        done.Set();
                    }
                }, arg));
                if (!PostThreadMessage(prvSystemThreadID, WmInvoke, 1, (uint)id))
                {
                    Tuple<Action<object>, object> ac = null;
                    prvInvokeActions.TryRemove(id, out ac);
                    ret = GetLastError();
                }
                else
                {
                    done.WaitOne();
                }
                return ret;
            }
        }

        /// <summary>
        /// Creates a Win32 thread timer of timeout milliseconds and returns its id, or 0 when
        /// SetTimer fails. Such a timer belongs to the calling thread, so calls from other threads
        /// are marshaled through Invoke. The lambda captures ret, which is set before Invoke
        /// returns because Invoke blocks.
        /// </summary>
        public uint SetTimer(Action action, uint timeout)
        {
            uint ret = 0;
            if (Thread.CurrentThread.ManagedThreadId == prvThread.ManagedThreadId)
            {
                ret = SetTimer(IntPtr.Zero, 0, timeout, null);
                if (ret != 0)
                {
                    prvTimerActions.TryAdd(ret, action);
                }
            }
            else
            {
                Invoke((n) =>
                {
                    var arg = (object[])n;
                    ret = SetTimer(IntPtr.Zero, 0, (uint)arg[1], null);
                    if (ret != 0)
                    {
                        prvTimerActions.TryAdd(ret, (Action)arg[0]);
                    }
                }, new object[] { action, timeout });
            }
            return ret;
        }

        /// <summary>
        /// Removes the callback before killing the timer, so a WM_TIMER that is already queued
        /// finds no entry. Returns 0 on success or the GetLastError value.
        /// </summary>
        public uint KillTimer(uint id)
        {
            uint ret = 0;
            Action action;
            prvTimerActions.TryRemove(id, out action);
            if (!KillTimer(IntPtr.Zero, id))
            {
                ret = GetLastError();
            }
            return ret;
        }

        public int ManagedThreadID
        {
            get
            {
                return prvThread.ManagedThreadId;
            }
        }

        public uint SystemThreadID
        {
            get
            {
                return prvSystemThreadID;
            }
        }
    }
}
