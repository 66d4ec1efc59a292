using System;

namespace Solmevel.ServiceModel
{
    /// <summary>
    /// Runs the Begin method of an operation with its input values packed in order.
    /// </summary>
    public delegate IAsyncResult BeginOperationDelegate(object[] inValues, AsyncCallback asyncCallback, object state);

    /// <summary>
    /// Ends an operation and returns its return value and out values packed in order.
    /// </summary>
    public delegate object[] EndOperationDelegate(IAsyncResult result);

    /// <summary>
    /// Base of the event arguments a host raises for each operation it serves.
    /// </summary>
    public class HostOperationEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A cross-origin request to a REST endpoint; the host answers it with CORS headers only when
    /// a handler sets IsAllowed.
    /// </summary>
    public class CorsRequestArgs : EventArgs
    {
        public CorsRequestArgs(string origin)
        {
            Origin = origin;
        }

        public string Origin { get; private set; }

        public bool IsAllowed { get; set; }
    }

    /// <summary>
    /// Completion of an event-based async call. Error is null when the call succeeded; then
    /// SetValues receives the values the end delegate returned.
    /// </summary>
    public class OperationCompletedEventArgs : EventArgs
    {
        public Exception Error { get; internal set; }

        public object UserState { get; protected internal set; }

        protected internal virtual void SetValues(object[] results)
        {
        }
    }
}
