/*
 * Requests an activation code for a serial from a remote activation service over a fixed
 * BasicHttpBinding endpoint. GetActivationCodeAsync hands the serial to ClientBase.InvokeAsync and
 * passes the caller's Action as the user state. The begin delegate takes the serial from slot 0.
 * The end delegate returns the code at slot 0 and the Result at slot 1. The completion delegate
 * casts the user state back to the Action and calls it with both values.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// This client is used to dynamically create and configure a WCF client channel and proxy.
    /// </summary>
    public class MinolinActivationClient : ClientBase<IMinolinActivation>, IMinolinActivation
    {
        private BeginOperationDelegate onBeginGetActivationCodeDelegate;
        private EndOperationDelegate onEndGetActivationCodeDelegate;
        private SendOrPostCallback onGetActivationCodeCompletedDelegate;

        public MinolinActivationClient() :
                base(new BasicHttpBinding(), new EndpointAddress("http://activation.vendor.example/MinolinActivationService.svc"))
        {

            // The delegates are built once here and reused by every GetActivationCodeAsync call.
            onBeginGetActivationCodeDelegate = OnBeginGetActivationCode;
            onEndGetActivationCodeDelegate = OnEndGetActivationCode;
            onGetActivationCodeCompletedDelegate = OnGetActivationCodeCompleted;
        }

        private IAsyncResult OnBeginGetActivationCode(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string serial = (string)inValues[0];
            
            return BeginGetActivationCode(serial, callback, asyncState);
        }

        private object[] OnEndGetActivationCode(IAsyncResult result)
        {
            // This is default(string), a placeholder for the out parameter, which
            // EndGetActivationCode overwrites.
            string code = GetDefaultValueForInitialization<string>();
            Result retval = EndGetActivationCode(out code, result);
            return new object[] {
                    code,
                    retval};
        }

        private void OnGetActivationCodeCompleted(object state)
        {
            var e = (InvokeAsyncCompletedEventArgs)state;
            var act = e.UserState as Action<Result, string>;
            // Slot 1 holds the Result and slot 0 holds the code, matching the array built in
            // OnEndGetActivationCode; a null code stays null.
            act((Result)((object[])(e.Results))[1], (((object[])(e.Results))[0])?.ToString());
        }

        public System.IAsyncResult BeginGetActivationCode(string serial, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetActivationCode(serial, callback, asyncState);
        }

        public Result EndGetActivationCode(out string code, System.IAsyncResult result)
        {
            return base.Channel.EndGetActivationCode(out code, result);
        }

        public void GetActivationCodeAsync(string serial, Action<Result, string> action)
        {
            InvokeAsync(onBeginGetActivationCodeDelegate, new object[] { serial }, onEndGetActivationCodeDelegate, onGetActivationCodeCompletedDelegate, action);
        }
    }
}
