/*
 * Tracks the progress of running jobs in a static registry shared across the process, keyed by a
 * 64-bit ID packed from a user, method and device number. NewWork creates and registers a
 * Progress. GetWork looks one up either exactly or by any subset of the three parts. SetResult
 * stores a result or drops the entry, depending on IsKeepLive. Workers update Counter and
 * MaxCount, readers call Proscess for a percentage, and a job can block in WaitOnCancel until
 * another thread sets CancelTask.
 */
using Minolin.DeviceConsole.ClientSocket;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Minolin.DeviceConsole.Progressing
{
    public class Progress : Service.PlugIn.IProgressReport
    {
        /// <summary>
        /// Shared by all instances and threads; within this class entries are removed only by
        /// SetResult.
        /// </summary>
        private static ConcurrentDictionary<long, Progress> Works = new ConcurrentDictionary<long, Progress>();



        private volatile float prvPercentValue;
        private volatile float prvMaxCount;
        private volatile float prvCounter;
        private volatile bool prvIsKeepLive;

        private ManualResetEvent prvManualResetEvent;
        private bool? prvCancelTask;

        public static Progress NewWork(int userID, int methodID, int? deviceID = null, bool canBeCancle = false)
        {
            long workId = CreateWorkID(userID, methodID, deviceID);
            Progress progress = new Progress(userID, methodID, deviceID, canBeCancle);
            progress.Counter = 0;
            progress.prvPercentValue = 0;
            // An entry already stored under the same ID is replaced, so the returned object is
            // always the one registered in Works.
            Works[workId] = progress;
            return progress;
        }

        /// <summary>
        /// User goes in bits 48 and up, the low 16 bits of method in bits 32 to 47, and device in
        /// bits 0 to 31; user 1, method 2, device 3 gives 0x0001000200000003.
        /// </summary>
        private static long CreateWorkID(int userID, int methodID, int? deviceID)
        {
            long workId = userID;
            workId <<= 16;
            workId |= (methodID & 0xffff);
            workId <<= 32;
            if (deviceID != null)
            {
                workId |= deviceID.Value;
            }

            return workId;
        }

        public static Progress GetWork(int userID, int methodID, int? deviceID)
        {
            long workId = CreateWorkID(userID, methodID, deviceID);
            if (Works.ContainsKey(workId))
            {
                Progress progress;
                Works.TryGetValue(workId, out progress);
                return progress;
            }

            return null;
        }

        /// <summary>
        /// Builds a mask covering only the parts that were given and compares each key under that
        /// mask; with user 1 alone the mask is 0xffff000000000000 and the pattern is
        /// 0x0001000000000000, and with no arguments the mask is zero, so every entry is returned.
        /// </summary>
        public static List<Progress> GetWork(int? userID = null, int? methodID = null, int? deviceId = null)
        {
            long AND = 0;
            long workId = 0;

            if (userID != null)
            {
                workId = userID.Value;
                workId <<= 16;
                AND = unchecked((long)0xffff000000000000);
            }

            if (methodID != null)
            {
                workId |= (methodID.Value & 0xffff);
                AND |= 0xffff00000000;
            }

            // The shift runs even when no user or method was given, so the method bits land in the
            // same positions as in CreateWorkID.
            workId <<= 32;

            if (deviceId != null)
            {
                workId |= deviceId.Value;
                AND |= 0xffffffff;
            }

            var keys = Works.Keys.ToList();
            keys = keys.Where(n => (n & AND) == workId).ToList();
            List<Progress> progresses = new List<Progress>();
            Progress progress;
            foreach (var key in keys)
            {
                Works.TryGetValue(key, out progress);
                progresses.Add(progress);
            }

            return progresses;
        }

        /// <summary>
        /// A keep-live entry keeps its object and gets the result; any other entry is removed and
        /// the result is not stored anywhere.
        /// </summary>
        public static void SetResult(int userID, int methodID, int? deviceID, Result result)
        {
            Progress progress = GetWork(userID, methodID, deviceID);
            if (progress != null)
            {
                if (progress.prvIsKeepLive)
                {
                    progress.result = result;
                }
                else
                {
                    long workId = CreateWorkID(userID, methodID, deviceID);
                    Works.TryRemove(workId, out progress);
                }
            }
        }

        /// <summary>
        /// Checks only the low 32 bits of each key, so a match comes from any user or method.
        /// </summary>
        public static bool IsDeviceExist(int deviceID)
        {
            long AND = 0;
            long workId = 0;

            workId <<= 32;
            workId |= deviceID;
            AND |= 0xffffffff;


            var keys = Works.Keys.ToList();
            return keys.Any(n => (n & AND) == workId);
        }

        private Progress(int userID, int methodID, int? deviceID, bool canBeCancle)
        {
            this.UserID = userID;
            this.MethodID = methodID;
            this.DeviceID = deviceID;
            CanBeCancle = canBeCancle;
        }

        public int? MethodID { get; }
        public int UserID { get; }
        public int? DeviceID { get; private set; }
        public float MaxCount
        {
            get
            {
                var result = Volatile.Read(ref prvMaxCount);
                return result;
            }
            set { Volatile.Write(ref prvMaxCount, value); }
        }
        public float Counter
        {
            get
            {
                var result = Volatile.Read(ref prvCounter);
                return result;
            }
            set { Volatile.Write(ref prvCounter, value); }
        }

        /// <summary>
        /// use when increase by several thread at same time
        /// </summary>
        public void AtomicAddConter(float counter = 1)
        {
            float snapshot = prvCounter;
            // Compare-and-swap loop: the add is written only if no other thread changed the
            // counter since the snapshot; otherwise it rereads and retries.
            while (Interlocked.CompareExchange(ref prvCounter, snapshot + counter, snapshot) != snapshot)
                snapshot = prvCounter;
        }

        public Result? result { get; private set; }

        public bool? CancelTask
        {
            get { return prvCancelTask; }

            // When WaitOnCancel has created an event, false signals it and wakes the waiter, while
            // true or null disposes it instead.
            set
            {
                if (prvManualResetEvent != null)
                {
                    if (value.HasValue && !value.Value)
                    {
                        prvManualResetEvent.Set();
                    }
                    else
                    {
                        prvManualResetEvent.Dispose();
                        prvManualResetEvent = null;
                    }
                }

                prvCancelTask = value;
            }
        }

        public void WaitOnCancel()
        {
            // Created signalled and then reset, so the wait below blocks until CancelTask is set
            // to false or 20000 milliseconds pass.
            prvManualResetEvent = new ManualResetEvent(true);
            prvManualResetEvent.Reset();
            prvManualResetEvent.WaitOne(20000);
        }

        /// <summary>
        /// With MaxCount 40 and Counter 10 this gives 25. A Counter of 50 gives 125, which is
        /// capped to 100.0001. If MaxCount is zero or less, the last computed value is returned
        /// unchanged.
        /// </summary>
        public float Proscess()
        {
            if (MaxCount > 0)
            {
                prvPercentValue = 100 / MaxCount * Counter;
            }
            if (prvPercentValue > 100)
            {
                prvPercentValue = 100.0001f;
            }
            return prvPercentValue;
        }

        public bool CanBeCancle { get; private set; }

        public bool IsKeepLive { get { return prvIsKeepLive; } set { prvIsKeepLive = value; } }

        /// <summary>
        /// Both directions convert between the two Result types by their numeric value, with the
        /// setter going through byte.
        /// </summary>
        Service.PlugIn.Result? Service.PlugIn.IProgressReport.result { get => (Service.PlugIn.Result?)result; set => result = (Result?)(byte)value; }
    }
}
