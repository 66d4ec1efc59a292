/*
 * An awaitable signal that can be used more than once: each await queues its continuation, and Set
 * releases every continuation queued so far. IsCompleted is never assigned, so it is always false
 * and each await waits for Set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Minolin.Sdk.Welnebex
{
    internal class AwaitableWaitHandler : INotifyCompletion
    {
        ConcurrentQueue<Action> _CompleteActions;
        SynchronizationContext _Context = null;

        public AwaitableWaitHandler()
        {
            _CompleteActions = new ConcurrentQueue<Action>();
        }

        public void OnCompleted(Action continuation)
        {
            if (continuation == null)
                throw new ArgumentNullException("continuation action can not be null");
            // Only the latest awaiter's context is kept, and it is used for every continuation
            // that the next Set releases.
            Interlocked.Exchange(ref _Context, SynchronizationContext.Current);
            _CompleteActions.Enqueue(continuation);
        }

        public bool IsCompleted { get; }

        public AwaitableWaitHandler GetAwaiter()
        {
            return this;
        }
        public void GetResult()
        {
        }

        public void Set()
        {
            // Drains the queue into a list first, so continuations queued while Set runs wait for
            // the next Set.
            List<Action> actions = new List<Action>();
            Action action = null;
            while (_CompleteActions.TryDequeue(out action))
                actions.Add(action);

            foreach (var actionIndex in actions)
            {
                if (actionIndex != null)
                {
                    if (_Context != null)
                    {
                        _Context.Post((n) => actionIndex?.Invoke(), null);
                    }
                    else
                        actionIndex?.Invoke();
                }
                else
                    break;
            }
        }

    }
}
