/*
 * Serves the device callbacks both as plain methods and in the Begin/End pattern. Each Begin runs
 * its plain counterpart on the thread pool through the Begin helper and returns the task as the
 * IAsyncResult. Each End casts that object back to a task of the same result type and reads
 * Result, which waits if the work is still running.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Minolin.Time.User;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.Time.Silverlight.Web.Web_Services {
    /// <summary>
    /// The Device Console's remaining callbacks: device connection changes go to the signed-in
    /// clients the way WinServiceTargetService.NotifyConnectionState sends them, and a person may
    /// pass a device when the Time database knows the personnel code.
    /// </summary>
    public partial class ApplicationCallbackService {
        public Result DeviceConnectionStateChange(int deviceID, DeviceConnectionState state) {
            // Any state other than Connected is sent on as Disconnected.
            new WinServiceTargetService().NotifyConnectionState(deviceID,
                state == DeviceConnectionState.Connected ? Device.Service.DeviceConnectionState.Connected : Device.Service.DeviceConnectionState.Disconnected);
            return Result.Succeed;
        }

        public IAsyncResult BeginDeviceConnectionStateChange(int deviceID, DeviceConnectionState state, AsyncCallback callback, object asyncState) {
            return Begin(() => DeviceConnectionStateChange(deviceID, state), callback, asyncState);
        }

        public Result EndDeviceConnectionStateChange(IAsyncResult result) {
            return ((Task<Result>)result).Result;
        }

        public bool EmployeePermission(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID, out string message) {
            // The personnel code is looked up as its decimal text, and the traffic type,
            // identification type, server time and device play no part in the answer.
            User.UserIdentity identity = UserClass.GetUserIdentity(employeeCode.ToString());
            message = identity == null ? null : identity.FirstName + " " + identity.LastName;
            return identity != null;
        }

        public IAsyncResult BeginEmployeePermission(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID, AsyncCallback callback, object asyncState) {
            return Begin(() => {
                string message;
                // An out parameter cannot leave the task, so the answer and the message travel as
                // a Tuple for EndEmployeePermission to unpack.
                bool permitted = EmployeePermission(employeeCode, trafficType, identificationType, timeOfServer, deviceID, out message);
                return Tuple.Create(permitted, message);
            }, callback, asyncState);
        }

        public bool EndEmployeePermission(out string message, IAsyncResult result) {
            var answer = ((Task<Tuple<bool, string>>)result).Result;
            message = answer.Item2;
            return answer.Item1;
        }

        private static Task<T> Begin<T>(Func<T> work, AsyncCallback callback, object asyncState) {
            // Giving asyncState to the TaskCompletionSource makes it the AsyncState of the
            // returned task, which IAsyncResult callers expect.
            var source = new TaskCompletionSource<T>(asyncState);
            Task.Run(work).ContinueWith(t => {
                // Passing InnerExceptions avoids nesting one AggregateException inside another, so
                // Result in an End method throws a single AggregateException that holds the
                // original errors.
                if (t.IsFaulted)
                    source.SetException(t.Exception.InnerExceptions);
                else
                    source.SetResult(t.Result);
                // The callback runs only after the outcome is set, so an End call made inside the
                // callback does not block.
                callback?.Invoke(source.Task);
            });
            return source.Task;
        }
    }
}
