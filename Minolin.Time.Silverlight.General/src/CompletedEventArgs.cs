// The completed-event arguments of the vendor activation client's GetActivationCode (MinolinActivationClient):
// the out parameter first, then the operation's return value as Result, in the order OnEndGetActivationCode returns them.
namespace Minolin.Time.Silverlight.General {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class GetActivationCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetActivationCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string code {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[1]));
            }
        }
    }
}
