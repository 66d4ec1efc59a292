/*
 * Carries a client application's callbacks over HTTP instead of WCF. Each operation serializes its
 * named arguments into one JSON object and PUTs it to the base address plus the operation name.
 * The reply is read back as a dictionary, from which the "<Operation>Result" entry and out values
 * are taken. The Begin/End pairs put the synchronous calls behind the asynchronous pattern by
 * running them on the thread pool and handing back a task as the IAsyncResult.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.Service
{
    /// <summary>
    /// The callback of a client application that registered an HTTP API (CallbackInfo.HttpApi)
    /// instead of a WCF endpoint: each operation is a PUT of the wrapped JSON body to
    /// address/OperationName, as IApplicationCallback's WebInvoke attributes describe it.
    /// </summary>
    public class WebApiCallback : IApplicationCallback
    {
        /// <summary>
        /// One static HttpClient is shared by all callbacks, so the five-second timeout applies to
        /// every PUT; a slower endpoint makes the call throw from .Result.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private readonly JavaScriptSerializer prvSerializer = new JavaScriptSerializer();
        private readonly string prvAddress;

        public WebApiCallback(string address)
        {
            // Trimming the trailing slash keeps the joined URL well formed: both "base/" and
            // "base" give "base/TrafficReceived".
            prvAddress = address.TrimEnd('/');
        }

        /// <summary>
        /// Blocks until the reply arrives. EnsureSuccessStatusCode throws on any non-2xx status. A
        /// blank body becomes an empty dictionary, so the callers' TryGetValue lookups fall back to
        /// their defaults instead of failing on null.
        /// </summary>
        private Dictionary<string, object> Put(string operation, Dictionary<string, object> body)
        {
            var content = new StringContent(prvSerializer.Serialize(body), Encoding.UTF8, "application/json");
            var response = Client.PutAsync(prvAddress + "/" + operation, content).Result;
            response.EnsureSuccessStatusCode();
            var text = response.Content.ReadAsStringAsync().Result;
            return string.IsNullOrWhiteSpace(text) ? new Dictionary<string, object>() : prvSerializer.Deserialize<Dictionary<string, object>>(text);
        }

        public void TrafficReceived(Traffic traffic)
        {
            Put("TrafficReceived", new Dictionary<string, object> { { "traffic", traffic } });
        }

        public Result DeviceConnectionStateChange(int deviceID, DeviceConnectionState state)
        {
            var reply = Put("DeviceConnectionStateChange", new Dictionary<string, object> { { "deviceID", deviceID }, { "state", state } });
            object result;
            // The wrapped reply carries the return value under "<Operation>Result". For example,
            // {"DeviceConnectionStateChangeResult":0} gives (Result)0. A missing entry gives
            // Result.Failed.
            return reply.TryGetValue("DeviceConnectionStateChangeResult", out result) ? (Result)Convert.ToInt32(result) : Result.Failed;
        }

        public bool EmployeePermission(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID, out string message)
        {
            var reply = Put("EmployeePermission", new Dictionary<string, object>
            {
                { "employeeCode", employeeCode }, { "trafficType", trafficType }, { "identificationType", identificationType },
                { "timeOfServer", timeOfServer }, { "deviceID", deviceID }
            });
            object value;
            // A missing or non-string "message" gives null, and a missing result entry gives
            // false, so a blank reply denies permission.
            message = reply.TryGetValue("message", out value) ? value as string : null;
            return reply.TryGetValue("EmployeePermissionResult", out value) && Convert.ToBoolean(value);
        }

        /// <summary>
        /// Runs the synchronous call on the thread pool. The TaskCompletionSource carries
        /// asyncState, so the returned task's AsyncState is what the caller passed. A fault is
        /// passed on as its inner exceptions. The callback receives the same task, which is already
        /// complete when it runs.
        /// </summary>
        private static IAsyncResult Begin<T>(Func<T> call, AsyncCallback callback, object asyncState)
        {
            var source = new TaskCompletionSource<T>(asyncState);
            Task.Run(call).ContinueWith(t =>
            {
                if (t.IsFaulted) source.SetException(t.Exception.InnerExceptions);
                else source.SetResult(t.Result);
                callback?.Invoke(source.Task);
            });
            return source.Task;
        }

        public IAsyncResult BeginDeviceConnectionStateChange(int deviceID, DeviceConnectionState state, AsyncCallback callback, object asyncState)
        {
            return Begin(() => DeviceConnectionStateChange(deviceID, state), callback, asyncState);
        }

        public Result EndDeviceConnectionStateChange(IAsyncResult result)
        {
            // Accepts only the IAsyncResult from BeginDeviceConnectionStateChange; .Result waits
            // if needed and rethrows a failed call as an AggregateException.
            return ((Task<Result>)result).Result;
        }

        public IAsyncResult BeginEmployeePermission(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID, AsyncCallback callback, object asyncState)
        {
            return Begin(() =>
            {
                string message;
                var permitted = EmployeePermission(employeeCode, trafficType, identificationType, timeOfServer, deviceID, out message);
                // A lambda cannot return an out parameter, so the permission and the message
                // travel together in a Tuple that EndEmployeePermission unpacks.
                return Tuple.Create(permitted, message);
            }, callback, asyncState);
        }

        public bool EndEmployeePermission(out string message, IAsyncResult result)
        {
            var reply = ((Task<Tuple<bool, string>>)result).Result;
            message = reply.Item2;
            return reply.Item1;
        }
    }
}
