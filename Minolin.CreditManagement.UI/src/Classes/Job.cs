using System;
using System.Collections.Generic;

namespace Minolin.CreditManagement.UI.Classes
{
    /// <summary>
    /// Waits for a batch of asynchronous calls. Between BeginInitialize and EndInitialize each call
    /// adds a handle before it starts; its completion removes it with DecreseHandle(key, message),
    /// message null on success. When the batch is ended and no handle is left, the callback gets
    /// every key with its message (once per batch).
    /// </summary>
    public class Job
    {
        private readonly Action<Dictionary<string, object>> prvCompleted;
        private readonly object prvLock = new object();
        private Dictionary<string, object> prvMessages = new Dictionary<string, object>();
        private int prvHandles;
        private bool prvInitializing;

        public Job(Action<Dictionary<string, object>> completed)
        {
            prvCompleted = completed;
        }

        public void BeginInitialize()
        {
            lock (prvLock)
            {
                prvInitializing = true;
                prvHandles = 0;
                prvMessages = new Dictionary<string, object>();
            }
        }

        public void IncreaseHandle()
        {
            lock (prvLock)
                prvHandles++;
        }

        public void DecreseHandle(string key, object message)
        {
            lock (prvLock)
            {
                prvMessages[key] = message;
                prvHandles--;
            }
            CompleteIfDone();
        }

        public void EndInitialize()
        {
            lock (prvLock)
                prvInitializing = false;
            CompleteIfDone();
        }

        private void CompleteIfDone()
        {
            Dictionary<string, object> messages;
            lock (prvLock)
            {
                if (prvInitializing || prvHandles > 0 || prvMessages == null)
                    return;
                messages = prvMessages;
                prvMessages = null;
            }
            prvCompleted(messages);
        }
    }
}
