/*
 * Counts outstanding asynchronous operations and calls one completion callback with every non-null
 * result gathered so far. The callback fires once the caller has activated the manager and the
 * count has fallen to zero. The usual order is Reset, one Aquire per operation started, Activate
 * after all have started, and one Release per finished operation. Whichever of Activate or the
 * last Release brings an active manager to zero fires the callback. State changes happen under a
 * lock on the instance, but the callback itself runs outside that lock.
 */
using System;
using System.Collections.Generic;

namespace Minolin.Time.Silverlight.General
{
    public class AsyncOperationManager<TOperationResult>
    {
        /// <summary>
        /// Receives the manager itself and a snapshot array of the collected results; it is invoked
        /// at most once between two Reset calls.
        /// </summary>
        private Action<AsyncOperationManager<TOperationResult>, TOperationResult[]> prvCallBack;
        /// <summary>
        /// Number of operations acquired but not yet released; Reset(count) can seed it directly
        /// instead of calling Aquire once per operation.
        /// </summary>
        private volatile int prvCounter;
        /// <summary>
        /// Until Activate sets this, a count of zero does not complete the manager, so operations
        /// that finish early cannot fire the callback before all of them have been started.
        /// </summary>
        private volatile bool prvActice;
        /// <summary>
        /// Once true, Activate, Aquire and both Release overloads throw; only Reset clears it.
        /// </summary>
        private volatile bool prvCompleted;
        private readonly List<TOperationResult> prvResults;

        public AsyncOperationManager(Action<AsyncOperationManager<TOperationResult>, TOperationResult[]> callBack)
        {
            if (callBack == null)
            {
                throw new ArgumentNullException("callBack");
            }
            prvResults = new List<TOperationResult>();
            prvCallBack = callBack;
        }
        public void Reset()
        {
            Reset(0);
        }
        /// <summary>
        /// The reset is rejected while acquired operations remain outstanding on a manager that has
        /// not completed. Otherwise it clears the results and starts a new cycle with count pending
        /// operations; for example, Reset(3) followed by Activate needs three Releases before the
        /// callback fires.
        /// </summary>
        public void Reset(int count)
        {
            lock (this)
            {
                if (!prvCompleted && prvCounter > 0)
                {
                    throw new InvalidOperationException("The manager is completed");
                }
                prvResults.Clear();
                prvCounter = count;
                prvActice = false;
                prvCompleted = false;
            }
        }
        public void Activate()
        {
            bool completed = false;
            lock (this)
            {
                if (prvCompleted)
                {
                    throw new InvalidOperationException("The manager is completed");
                }
                if (prvActice)
                {
                    throw new InvalidOperationException("The manager is already activated");
                }
                prvActice = true;
                // With nothing pending at activation, the manager completes at once and calls back
                // with whatever results are already collected, possibly none.
                if (prvCounter == 0)
                {
                    prvActice = false;
                    prvCompleted = true;
                    completed = true;
                }
            }
            // The flag is captured inside the lock so that the callback runs only after the lock
            // has been released.
            if (completed)
            {
                prvCallBack(this, prvResults.ToArray());
            }
        }

        public void Aquire()
        {
            lock (this)
            {
                if (prvCompleted)
                {
                    throw new InvalidOperationException("The manager is completed");
                }
                prvCounter++;
            }
        }

        public TOperationResult[] Results
        {
            get
            {
                return prvResults.ToArray();
            }
        }

        /// <summary>
        /// Marks one operation as finished without contributing a result.
        /// </summary>
        public void Release()
        {
            bool completed = false;
            lock (this)
            {
                if (prvCompleted)
                {
                    throw new InvalidOperationException("The manager is completed");
                }
                prvCounter--;
                // Example: after two Aquire calls and Activate, the first Release leaves 1 and the
                // second reaches 0, which fires the callback.
                if (prvActice && prvCounter == 0)
                {
                    prvCompleted = true;
                    completed = true;
                }
            }
            if (completed)
            {
                prvCallBack(this, prvResults.ToArray());
            }
        }
        public void Release(TOperationResult result)
        {
            bool completed = false;
            lock (this)
            {
                if (prvCompleted)
                {
                    throw new InvalidOperationException("The manager is completed");
                }
                // Releasing with nothing pending is rejected, so the count stays non-negative
                // here.
                if (prvCounter == 0)
                {
                    throw new InvalidOperationException("No Aquire has been called.");
                }
                // Null results are skipped and only decrement the count; for a value-type
                // TOperationResult this check never excludes anything.
                if (result != null)
                {
                    prvResults.Add(result);
                }
                prvCounter--;
                if (prvActice && prvCounter == 0)
                {
                    prvCompleted = true;
                    completed = true;
                }
            }
            if (completed)
            {
                prvCallBack(this, prvResults.ToArray());
            }
        }



    }
}
