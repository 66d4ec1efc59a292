// The XxxCompletedEventArgs of the ReportServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.ReportServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class AddReportTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// The results array is stored without any check and only touched when Result is read, so a
        /// null or empty array surfaces there, not during construction.
        /// </summary>
        public AddReportTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ReportServiceReference.Result Result {
            get {
                // This must run before the array is read: when Error is set it throws a
                // TargetInvocationException wrapping that error, and when Cancelled is true it
                // throws an InvalidOperationException, so a failed or cancelled call never reaches
                // the cast.
                this.RaiseExceptionIfNecessary();
                // Slot 0 is the only index any getter in this file reads, which means each
                // operation here hands back a single value with nothing before it. A null in that
                // slot comes back as null, while an object of another type throws
                // InvalidCastException.
                return ((Minolin.Time.Silverlight.General.ReportServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// This has the same shape as AddReportTemplateCompletedEventArgs, yet it is a separate type,
    /// so a handler written for one event cannot be attached to the other even though both expose
    /// the same Result type.
    /// </summary>
    public class EditReportTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditReportTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ReportServiceReference.Result Result {
            get {
                // Nothing is cached: every read of Result repeats the error check and the cast, so
                // a handler may read it more than once, and it throws the same way each time.
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ReportServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class GetExportTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetExportTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// A single ExportTemplate comes back rather than a Result, so there is no success flag to
        /// inspect here; a call that completed without an error is the only signal the getter
        /// gives.
        /// </summary>
        public Minolin.Time.Silverlight.General.ReportServiceReference.ExportTemplate Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ReportServiceReference.ExportTemplate)(this.results[0]));
            }
        }
    }

    public class GetReportInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The getter returns the stored collection itself, not a copy, so items a handler adds or
        /// removes are seen by any other code reading the same event args, and the collection's
        /// change notifications fire for them.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ReportInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The cast is to the exact generic type; if slot 0 held some other list type, even
                // one with the same items, this line would throw InvalidCastException.
                return ((System.Collections.ObjectModel.ObservableCollection<ReportInfo>)(this.results[0]));
            }
        }
    }

    public class GetReportOutputInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportOutputInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// An empty collection and a null are different outcomes here, and the getter passes either
        /// one through unchanged, so code binding to this list should be ready for null.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TemplateOutputInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<TemplateOutputInfo>)(this.results[0]));
            }
        }
    }

    public class GetReportOutputsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportOutputsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The element type is TemplateOutput, whereas GetReportOutputInfos yields
        /// TemplateOutputInfo; the two lists are not interchangeable in a handler.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TemplateOutput> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<TemplateOutput>)(this.results[0]));
            }
        }
    }

    public class GetReportTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// A single ReportTemplate object comes back rather than a collection, and it is null when
        /// the service sent none.
        /// </summary>
        public Minolin.Time.Silverlight.General.ReportServiceReference.ReportTemplate Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ReportServiceReference.ReportTemplate)(this.results[0]));
            }
        }
    }

    public class GetReportTemplateInfoByReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportTemplateInfoByReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// This returns the same element type as GetReportTemplateInfosCompletedEventArgs, so one
        /// display routine can take either list, but the two events still need their own handler
        /// signatures.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo>)(this.results[0]));
            }
        }
    }

    public class GetReportTemplateInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportTemplateInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo>)(this.results[0]));
            }
        }
    }

    public class GetReportUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The list arrives in whatever order the service sent it; the getter neither sorts nor
        /// filters it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ReportUser> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ReportUser>)(this.results[0]));
            }
        }
    }

    public class LoadAttentanceReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LoadAttentanceReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// LoadAttentanceReport returns a Result rather than report rows, so the handler learns the
        /// outcome from that object and not from any data carried in these args.
        /// </summary>
        public Minolin.Time.Silverlight.General.ReportServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ReportServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class LoadInOutReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LoadInOutReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// As in the other Load handlers, reading this after a cancelled call throws instead of
        /// returning null, so handlers should check Cancelled or Error first when they want to skip
        /// quietly.
        /// </summary>
        public Minolin.Time.Silverlight.General.ReportServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ReportServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class LoadReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LoadReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ReportServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ReportServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class LoadRequestReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LoadRequestReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The userState passed into the base class lets a handler tell apart several
        /// LoadRequestReport calls made at the same time, because this class itself keeps only the
        /// results array.
        /// </summary>
        public Minolin.Time.Silverlight.General.ReportServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ReportServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class RemoveReportTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveReportTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// When Error is set, the throw from RaiseExceptionIfNecessary is the only way this getter
        /// signals the failure; otherwise it returns whatever the service placed in slot 0.
        /// </summary>
        public Minolin.Time.Silverlight.General.ReportServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // This is the last args type in the file and follows the same pattern as the
                // others, so a new operation added to the reference would copy this shape and
                // change only the class name and the cast type.
                return ((Minolin.Time.Silverlight.General.ReportServiceReference.Result)(this.results[0]));
            }
        }
    }
}
