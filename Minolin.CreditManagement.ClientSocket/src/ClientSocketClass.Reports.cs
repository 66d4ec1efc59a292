/*
 * Client-side calls for reports, group discounts, printing, activation and buffet items on a
 * remote service, each forwarding to the channel held by the WcfClientBase base class. Most
 * operations come in four forms: a blocking call, a Begin/End pair that hands the IAsyncResult
 * pattern straight to the channel, and an ...Async method that packs its arguments into an object
 * array and gives InvokeAsync a begin delegate, an end delegate, the matching Completed event and
 * the caller's state. The begin delegate unpacks that array by position. The end delegate collects
 * the service Result, followed by any out or ref values, into a new array. Apart from the
 * Completed events no state is kept here, and every Begin call must be paired with the End call of
 * the same operation, passing back the IAsyncResult it returned.
 */
namespace Minolin.CreditManagement.ClientSocket
{
    public partial class ClientSocketClass : Solmevel.ServiceModel.WcfClientBase<IClientSocket, System.ServiceModel.BasicHttpBinding>, Minolin.CreditManagement.ClientSocket.IClientSocket
    {
        /// <summary>
        /// Finishes a GetLogs call on the channel. result must be the IAsyncResult that the
        /// matching Begin call returned, and the log list comes back through the out parameter next
        /// to the Result status.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetLogs(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.Log> logs, System.IAsyncResult result)
        {
            return base.Channel.EndGetLogs(out logs, result);
        }

        /// <summary>
        /// Handlers attached here are the ones UpdateUserCheckInAsync passes to InvokeAsync. With
        /// no handler attached, the event field is null and that null is what gets passed.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.UpdateUserCheckInCompletedEventArgs> UpdateUserCheckInCompleted;

        /// <summary>
        /// Blocking form: the calling thread waits on the channel call until the Result comes back.
        /// The token array is passed by reference, not copied.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result UpdateUserCheckIn(byte[] token)
        {
            return base.Channel.UpdateUserCheckIn(token);
        }

        /// <summary>
        /// userState defaults to null and goes to InvokeAsync apart from the argument array, so the
        /// begin delegate never reads it from a.
        /// </summary>
        public void UpdateUserCheckInAsync(byte[] token, object userState = null)
        {
            // In the begin delegate, a is the argument array built at the end of this call, b the
            // callback and c the async state. Slot 0 is cast back to byte[] before the channel's
            // Begin method is called.
            this.InvokeAsync<ClientSocketClass.UpdateUserCheckInCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                return base.Channel.BeginUpdateUserCheckIn(((byte[])(a[0])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // This operation has no out values, so the outcome array holds only the Result, at
                // index 0.
                Minolin.CreditManagement.ClientSocket.Result a;
                a = base.Channel.EndUpdateUserCheckIn(n);
                return new object[] {
                        ((object)(a))};
            }), this.UpdateUserCheckInCompleted, userState, new object[] {
                        token});
        }

        /// <summary>
        /// Starts the call without waiting and returns the channel's IAsyncResult. The same object
        /// must later be given to EndUpdateUserCheckIn to obtain the Result.
        /// </summary>
        public System.IAsyncResult BeginUpdateUserCheckIn(byte[] token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateUserCheckIn(token, callback, asyncState);
        }

        /// <summary>
        /// Under the Begin/End pattern, End waits if the operation behind result has not yet
        /// finished, and only then returns the Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndUpdateUserCheckIn(System.IAsyncResult result)
        {
            return base.Channel.EndUpdateUserCheckIn(result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by GetCardTransactionReportAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.GetCardTransactionReportCompletedEventArgs> GetCardTransactionReportCompleted;

        /// <summary>
        /// formDate, toDate and transactionType are all nullable and are passed on unchanged, so a
        /// null stays null on the way to the channel. The report rows come back through the out
        /// list.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetCardTransactionReport(byte[] token, int cardID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.CardTransactionType> transactionType, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CardTransactionDenotativeReport> cardTransactions)
        {
            return base.Channel.GetCardTransactionReport(token, cardID, formDate, toDate, transactionType, out cardTransactions);
        }

        /// <summary>
        /// Packs token, cardID, formDate, toDate and transactionType into the argument array in
        /// that order. The casts in the begin delegate depend on exactly this order.
        /// </summary>
        public void GetCardTransactionReportAsync(byte[] token, int cardID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.CardTransactionType> transactionType, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.GetCardTransactionReportCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // Slots 0 to 4 match the array built below. (int)(a[1]) unboxes and needs the slot
                // to hold exactly a boxed int, which holds because the slot is filled from the int
                // parameter. Worked case: for a null formDate, slot 2 holds a null reference, and
                // casting null to System.Nullable<System.DateTime> gives HasValue false, so the
                // missing bound is passed on as missing.
                return base.Channel.BeginGetCardTransactionReport(((byte[])(a[0])), ((int)(a[1])), ((System.Nullable<System.DateTime>)(a[2])), ((System.Nullable<System.DateTime>)(a[3])), ((System.Nullable<Minolin.CreditManagement.ClientSocket.CardTransactionType>)(a[4])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // The list starts unassigned and is filled by End through out. The outcome array
                // puts the Result at index 0 and the list at index 1.
                System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CardTransactionDenotativeReport> a;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndGetCardTransactionReport(out a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.GetCardTransactionReportCompleted, userState, new object[] {
                        token,
                        cardID,
                        formDate,
                        toDate,
                        transactionType});
        }

        /// <summary>
        /// Non-blocking start. The out list is not a parameter here; it only appears at
        /// EndGetCardTransactionReport.
        /// </summary>
        public System.IAsyncResult BeginGetCardTransactionReport(byte[] token, int cardID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.CardTransactionType> transactionType, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCardTransactionReport(token, cardID, formDate, toDate, transactionType, callback, asyncState);
        }

        /// <summary>
        /// result must come from BeginGetCardTransactionReport. The rows arrive in cardTransactions
        /// once End returns.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetCardTransactionReport(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CardTransactionDenotativeReport> cardTransactions, System.IAsyncResult result)
        {
            return base.Channel.EndGetCardTransactionReport(out cardTransactions, result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by
        /// GetCardTransactionDetailedReportAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.GetCardTransactionDetailedReportCompletedEventArgs> GetCardTransactionDetailedReportCompleted;

        /// <summary>
        /// Like the plain card report but narrowed by both cardID and itemID. There is no
        /// transaction-type filter, and the detailed rows come back through the out list.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetCardTransactionDetailedReport(byte[] token, int cardID, int itemID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CardTransactionDetailedDenotativeReport> cardTransactions)
        {
            return base.Channel.GetCardTransactionDetailedReport(token, cardID, itemID, formDate, toDate, out cardTransactions);
        }

        /// <summary>
        /// The array order is token, cardID, itemID, formDate, toDate, and the begin delegate reads
        /// the slots by these positions.
        /// </summary>
        public void GetCardTransactionDetailedReportAsync(byte[] token, int cardID, int itemID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.GetCardTransactionDetailedReportCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // cardID and itemID are both int. If their positions in the array were swapped,
                // both casts would still succeed, but the IDs would reach the channel reversed,
                // and nothing here would detect it.
                return base.Channel.BeginGetCardTransactionDetailedReport(((byte[])(a[0])), ((int)(a[1])), ((int)(a[2])), ((System.Nullable<System.DateTime>)(a[3])), ((System.Nullable<System.DateTime>)(a[4])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // The outcome array again holds the Result at index 0 and the detailed row list at
                // index 1.
                System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CardTransactionDetailedDenotativeReport> a;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndGetCardTransactionDetailedReport(out a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.GetCardTransactionDetailedReportCompleted, userState, new object[] {
                        token,
                        cardID,
                        itemID,
                        formDate,
                        toDate});
        }

        /// <summary>
        /// Starts the detailed card report. The returned IAsyncResult is the only handle for
        /// fetching the rows later.
        /// </summary>
        public System.IAsyncResult BeginGetCardTransactionDetailedReport(byte[] token, int cardID, int itemID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCardTransactionDetailedReport(token, cardID, itemID, formDate, toDate, callback, asyncState);
        }

        /// <summary>
        /// Pairs with BeginGetCardTransactionDetailedReport. cardTransactions is assigned from the
        /// channel's End call.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetCardTransactionDetailedReport(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CardTransactionDetailedDenotativeReport> cardTransactions, System.IAsyncResult result)
        {
            return base.Channel.EndGetCardTransactionDetailedReport(out cardTransactions, result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by GetUserTransactionReportAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.GetUserTransactionReportCompletedEventArgs> GetUserTransactionReportCompleted;

        /// <summary>
        /// Takes a user ID and an optional UserTransactionType filter in place of the card-specific
        /// parameters. Nulls in the dates or filter are passed through as null.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetUserTransactionReport(byte[] token, int userID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.UserTransactionType> transactionType, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.UserTransactionDenotativeReport> userTransactions)
        {
            return base.Channel.GetUserTransactionReport(token, userID, formDate, toDate, transactionType, out userTransactions);
        }

        /// <summary>
        /// Packs the user variant in the same order as the card report: token, UserID, formDate,
        /// toDate, transactionType.
        /// </summary>
        public void GetUserTransactionReportAsync(byte[] token, int UserID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.UserTransactionType> transactionType, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.GetUserTransactionReportCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // Slot 4 is cast to Nullable<UserTransactionType>. A null filter sits in the array
                // as a null reference and unboxes back to an empty nullable.
                return base.Channel.BeginGetUserTransactionReport(((byte[])(a[0])), ((int)(a[1])), ((System.Nullable<System.DateTime>)(a[2])), ((System.Nullable<System.DateTime>)(a[3])), ((System.Nullable<Minolin.CreditManagement.ClientSocket.UserTransactionType>)(a[4])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // Index 0 of the outcome array is the Result and index 1 is the user transaction
                // list.
                System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.UserTransactionDenotativeReport> a;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndGetUserTransactionReport(out a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.GetUserTransactionReportCompleted, userState, new object[] {
                        token,
                        UserID,
                        formDate,
                        toDate,
                        transactionType});
        }

        /// <summary>
        /// Starts the per-user report on the channel with the same five inputs as the blocking
        /// form.
        /// </summary>
        public System.IAsyncResult BeginGetUserTransactionReport(byte[] token, int UserID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.UserTransactionType> transactionType, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetUserTransactionReport(token, UserID, formDate, toDate, transactionType, callback, asyncState);
        }

        /// <summary>
        /// result must come from BeginGetUserTransactionReport. userTransactions is filled by the
        /// channel's End call.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetUserTransactionReport(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.UserTransactionDenotativeReport> userTransactions, System.IAsyncResult result)
        {
            return base.Channel.EndGetUserTransactionReport(out userTransactions, result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by GetItemTransactionReportAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.GetItemTransactionReportCompletedEventArgs> GetItemTransactionReportCompleted;

        /// <summary>
        /// Filters by itemID and an optional date range only. Unlike the card and user reports,
        /// there is no transaction-type parameter.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetItemTransactionReport(byte[] token, int itemID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ItemTransactionDenotativeReport> itemTransactions)
        {
            return base.Channel.GetItemTransactionReport(token, itemID, formDate, toDate, out itemTransactions);
        }

        /// <summary>
        /// Here the caller state parameter is named State. It goes to InvokeAsync in the same
        /// position that userState takes in the other Async methods.
        /// </summary>
        public void GetItemTransactionReportAsync(byte[] token, int itemID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, object State = null)
        {
            this.InvokeAsync<ClientSocketClass.GetItemTransactionReportCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // Four slots: token, itemID, formDate, toDate. The callback and state follow them
                // as the last two arguments to the channel.
                return base.Channel.BeginGetItemTransactionReport(((byte[])(a[0])), ((int)(a[1])), ((System.Nullable<System.DateTime>)(a[2])), ((System.Nullable<System.DateTime>)(a[3])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // The outcome array holds the Result at index 0 and the item transaction list at
                // index 1.
                System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ItemTransactionDenotativeReport> a;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndGetItemTransactionReport(out a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.GetItemTransactionReportCompleted, State, new object[] {
                        token,
                        itemID,
                        formDate,
                        toDate});
        }

        /// <summary>
        /// Starts the item report. ItemID is this method's parameter name and maps to the same
        /// position as itemID in the blocking form.
        /// </summary>
        public System.IAsyncResult BeginGetItemTransactionReport(byte[] token, int ItemID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetItemTransactionReport(token, ItemID, formDate, toDate, callback, asyncState);
        }

        /// <summary>
        /// Pairs with BeginGetItemTransactionReport. itemTransactions comes from the channel's End
        /// call.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetItemTransactionReport(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ItemTransactionDenotativeReport> itemTransactions, System.IAsyncResult result)
        {
            return base.Channel.EndGetItemTransactionReport(out itemTransactions, result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by
        /// GetItemTransactionDetailedReportAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.GetItemTransactionDetailedReportCompletedEventArgs> GetItemTransactionDetailedReportCompleted;

        /// <summary>
        /// Same inputs as the item report, with the result rows typed as detailed report entries.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetItemTransactionDetailedReport(byte[] token, int itemID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ItemTransactionDetailedDenotativeReport> itemTransactions)
        {
            return base.Channel.GetItemTransactionDetailedReport(token, itemID, formDate, toDate, out itemTransactions);
        }

        /// <summary>
        /// Uses the parameter name State for the caller state, as in GetItemTransactionReportAsync.
        /// </summary>
        public void GetItemTransactionDetailedReportAsync(byte[] token, int itemID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, object State = null)
        {
            this.InvokeAsync<ClientSocketClass.GetItemTransactionDetailedReportCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // Unpacks the same four slots as the item report: token, itemID, formDate, toDate.
                return base.Channel.BeginGetItemTransactionDetailedReport(((byte[])(a[0])), ((int)(a[1])), ((System.Nullable<System.DateTime>)(a[2])), ((System.Nullable<System.DateTime>)(a[3])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // The detailed list is placed at index 1, after the Result.
                System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ItemTransactionDetailedDenotativeReport> a;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndGetItemTransactionDetailedReport(out a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.GetItemTransactionDetailedReportCompleted, State, new object[] {
                        token,
                        itemID,
                        formDate,
                        toDate});
        }

        /// <summary>
        /// Non-blocking start for the detailed item report.
        /// </summary>
        public System.IAsyncResult BeginGetItemTransactionDetailedReport(byte[] token, int ItemID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetItemTransactionDetailedReport(token, ItemID, formDate, toDate, callback, asyncState);
        }

        /// <summary>
        /// result must come from BeginGetItemTransactionDetailedReport. The detailed rows arrive
        /// through the out parameter.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetItemTransactionDetailedReport(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ItemTransactionDetailedDenotativeReport> itemTransactions, System.IAsyncResult result)
        {
            return base.Channel.EndGetItemTransactionDetailedReport(out itemTransactions, result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by
        /// GetCardTransactionAggregateReportAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.GetCardTransactionAggregateReportCompletedEventArgs> GetCardTransactionAggregateReportCompleted;

        /// <summary>
        /// Takes an optional groupID instead of a single card ID. A null group, like a null date or
        /// type, is passed on as no value.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetCardTransactionAggregateReport(byte[] token, System.Nullable<int> groupID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.CardTransactionType> transactionType, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CardTransactionAggregateReport> cardTransactions)
        {
            return base.Channel.GetCardTransactionAggregateReport(token, groupID, formDate, toDate, transactionType, out cardTransactions);
        }

        /// <summary>
        /// Packs token, groupID, formDate, toDate and transactionType. A null groupID is stored as
        /// a null reference in slot 1.
        /// </summary>
        public void GetCardTransactionAggregateReportAsync(byte[] token, System.Nullable<int> groupID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.CardTransactionType> transactionType, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.GetCardTransactionAggregateReportCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // The cast (System.Nullable<int>)(a[1]) accepts both a null slot and a boxed int.
                // A plain (int) cast would throw NullReferenceException when groupID is null.
                return base.Channel.BeginGetCardTransactionAggregateReport(((byte[])(a[0])), ((System.Nullable<int>)(a[1])), ((System.Nullable<System.DateTime>)(a[2])), ((System.Nullable<System.DateTime>)(a[3])), ((System.Nullable<Minolin.CreditManagement.ClientSocket.CardTransactionType>)(a[4])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // Index 0 of the outcome array holds the Result and index 1 the aggregate rows.
                System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CardTransactionAggregateReport> a;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndGetCardTransactionAggregateReport(out a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.GetCardTransactionAggregateReportCompleted, userState, new object[] {
                        token,
                        groupID,
                        formDate,
                        toDate,
                        transactionType});
        }

        /// <summary>
        /// Starts the card aggregate report with the same five inputs as the blocking form.
        /// </summary>
        public System.IAsyncResult BeginGetCardTransactionAggregateReport(byte[] token, System.Nullable<int> groupID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.CardTransactionType> transactionType, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCardTransactionAggregateReport(token, groupID, formDate, toDate, transactionType, callback, asyncState);
        }

        /// <summary>
        /// Pairs with BeginGetCardTransactionAggregateReport. cardTransactions comes from the
        /// channel's End call.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetCardTransactionAggregateReport(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CardTransactionAggregateReport> cardTransactions, System.IAsyncResult result)
        {
            return base.Channel.EndGetCardTransactionAggregateReport(out cardTransactions, result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by
        /// GetUserTransactionAggregateReportAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.GetUserTransactionAggregateReportCompletedEventArgs> GetUserTransactionAggregateReportCompleted;

        /// <summary>
        /// Sends no user or group ID. Only the token, the date range and the optional
        /// UserTransactionType filter go to the channel.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetUserTransactionAggregateReport(byte[] token, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.UserTransactionType> transactionType, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.UserTransactionAggregateReport> userTransactions)
        {
            return base.Channel.GetUserTransactionAggregateReport(token, formDate, toDate, transactionType, out userTransactions);
        }

        /// <summary>
        /// The array holds only four slots: token, formDate, toDate, transactionType.
        /// </summary>
        public void GetUserTransactionAggregateReportAsync(byte[] token, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.UserTransactionType> transactionType, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.GetUserTransactionAggregateReportCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // Here the dates sit at slots 1 and 2, one position earlier than in the per-user
                // report, so these casts must follow this array rather than that method's layout.
                return base.Channel.BeginGetUserTransactionAggregateReport(((byte[])(a[0])), ((System.Nullable<System.DateTime>)(a[1])), ((System.Nullable<System.DateTime>)(a[2])), ((System.Nullable<Minolin.CreditManagement.ClientSocket.UserTransactionType>)(a[3])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // The outcome array holds the Result at index 0 and the aggregate user rows at
                // index 1.
                System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.UserTransactionAggregateReport> a;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndGetUserTransactionAggregateReport(out a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.GetUserTransactionAggregateReportCompleted, userState, new object[] {
                        token,
                        formDate,
                        toDate,
                        transactionType});
        }

        /// <summary>
        /// Non-blocking start for the user aggregate report.
        /// </summary>
        public System.IAsyncResult BeginGetUserTransactionAggregateReport(byte[] token, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.Nullable<Minolin.CreditManagement.ClientSocket.UserTransactionType> transactionType, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetUserTransactionAggregateReport(token, formDate, toDate, transactionType, callback, asyncState);
        }

        /// <summary>
        /// result must come from BeginGetUserTransactionAggregateReport. userTransactions is
        /// assigned from the channel.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetUserTransactionAggregateReport(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.UserTransactionAggregateReport> userTransactions, System.IAsyncResult result)
        {
            return base.Channel.EndGetUserTransactionAggregateReport(out userTransactions, result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by
        /// GetItemTransactionAggregateReportAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.GetItemTransactionAggregateReportCompletedEventArgs> GetItemTransactionAggregateReportCompleted;

        /// <summary>
        /// Takes an optional groupID and date range. There is no type filter for item aggregates.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetItemTransactionAggregateReport(byte[] token, System.Nullable<int> groupID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ItemTransactionAggregateReport> itemTransactions)
        {
            return base.Channel.GetItemTransactionAggregateReport(token, groupID, formDate, toDate, out itemTransactions);
        }

        /// <summary>
        /// Packs token, groupID, formDate and toDate. groupID may be null, and that null is stored
        /// as is.
        /// </summary>
        public void GetItemTransactionAggregateReportAsync(byte[] token, System.Nullable<int> groupID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.GetItemTransactionAggregateReportCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // Slot 1 uses a nullable int cast, so a null group unboxes without error. The two
                // date slots follow at 2 and 3.
                return base.Channel.BeginGetItemTransactionAggregateReport(((byte[])(a[0])), ((System.Nullable<int>)(a[1])), ((System.Nullable<System.DateTime>)(a[2])), ((System.Nullable<System.DateTime>)(a[3])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // Index 1 of the outcome array carries the item aggregate list, after the Result.
                System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ItemTransactionAggregateReport> a;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndGetItemTransactionAggregateReport(out a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.GetItemTransactionAggregateReportCompleted, userState, new object[] {
                        token,
                        groupID,
                        formDate,
                        toDate});
        }

        /// <summary>
        /// Starts the item aggregate report on the channel.
        /// </summary>
        public System.IAsyncResult BeginGetItemTransactionAggregateReport(byte[] token, System.Nullable<int> groupID, System.Nullable<System.DateTime> formDate, System.Nullable<System.DateTime> toDate, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetItemTransactionAggregateReport(token, groupID, formDate, toDate, callback, asyncState);
        }

        /// <summary>
        /// Pairs with BeginGetItemTransactionAggregateReport. itemTransactions comes from the
        /// channel's End call.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetItemTransactionAggregateReport(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ItemTransactionAggregateReport> itemTransactions, System.IAsyncResult result)
        {
            return base.Channel.EndGetItemTransactionAggregateReport(out itemTransactions, result);
        }

        /// <summary>
        /// This event is the one GetGroupDiscountsAsync passes to InvokeAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.GetGroupDiscountCompletedEventArgs> GetGroupDiscountCompleted;

        /// <summary>
        /// Only the token is sent. The full discount list comes back through the out parameter.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetGroupDiscounts(byte[] token, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.GroupDiscount> groupDiscount)
        {
            return base.Channel.GetGroupDiscounts(token, out groupDiscount);
        }

        /// <summary>
        /// The argument array holds just the token, in slot 0.
        /// </summary>
        public void GetGroupDiscountsAsync(byte[] token, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.GetGroupDiscountCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                return base.Channel.BeginGetGroupDiscounts(((byte[])(a[0])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // The outcome array holds the Result at index 0 and the group discount list at
                // index 1.
                System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.GroupDiscount> a;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndGetGroupDiscounts(out a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.GetGroupDiscountCompleted, userState, new object[] {
                        token});
        }

        /// <summary>
        /// Starts the discount list fetch. The list itself is only obtained at
        /// EndGetGroupDiscounts.
        /// </summary>
        public System.IAsyncResult BeginGetGroupDiscounts(byte[] token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetGroupDiscounts(token, callback, asyncState);
        }

        /// <summary>
        /// result must come from BeginGetGroupDiscounts. groupDiscount is assigned from the
        /// channel.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetGroupDiscounts(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.GroupDiscount> groupDiscount, System.IAsyncResult result)
        {
            return base.Channel.EndGetGroupDiscounts(out groupDiscount, result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by SetGroupDiscountAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.SetGroupDiscountCompletedEventArgs> SetGroupDiscountCompleted;

        /// <summary>
        /// Sends the whole discount list in one call. The Result is the only value returned.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result SetGroupDiscount(byte[] token, System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.GroupDiscount> groupDiscount)
        {
            return base.Channel.SetGroupDiscount(token, groupDiscount);
        }

        /// <summary>
        /// The argument array stores the reference to the caller's list, not a copy of it.
        /// </summary>
        public void SetGroupDiscountAsync(byte[] token, System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.GroupDiscount> groupDiscount, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.SetGroupDiscountCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // Slot 1 is cast back to List<GroupDiscount>. This is a reference cast, so a null
                // list passes through as null instead of throwing.
                return base.Channel.BeginSetGroupDiscount(((byte[])(a[0])), ((System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.GroupDiscount>)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // There are no out values, so the outcome array holds only the Result.
                Minolin.CreditManagement.ClientSocket.Result a;
                a = base.Channel.EndSetGroupDiscount(n);
                return new object[] {
                        ((object)(a))};
            }), this.SetGroupDiscountCompleted, userState, new object[] {
                        token,
                        groupDiscount});
        }

        /// <summary>
        /// Starts the discount update on the channel.
        /// </summary>
        public System.IAsyncResult BeginSetGroupDiscount(byte[] token, System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.GroupDiscount> groupDiscount, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetGroupDiscount(token, groupDiscount, callback, asyncState);
        }

        /// <summary>
        /// Pairs with BeginSetGroupDiscount and returns only the Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndSetGroupDiscount(System.IAsyncResult result)
        {
            return base.Channel.EndSetGroupDiscount(result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by ChargeTransactionPrintAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.ChargeTransactionPrintCompletedEventArgs> ChargeTransactionPrintCompleted;

        /// <summary>
        /// chargeAmount is a long and giftChargeAmount an optional long. Both are passed on
        /// unchanged with the printer and card IDs.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result ChargeTransactionPrint(byte[] token, int printerID, int cardID, long chargeAmount, System.Nullable<long> giftChargeAmount)
        {
            return base.Channel.ChargeTransactionPrint(token, printerID, cardID, chargeAmount, giftChargeAmount);
        }

        /// <summary>
        /// Packs token, printerID, cardID, chargeAmount and giftChargeAmount in that order.
        /// </summary>
        public void ChargeTransactionPrintAsync(byte[] token, int printerID, int cardID, long chargeAmount, System.Nullable<long> giftChargeAmount, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.ChargeTransactionPrintCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // (long)(a[3]) unboxes only a boxed long. Slot 3 is filled from the long
                // parameter, but a boxed int placed there would throw InvalidCastException. Slot 4
                // uses a nullable cast, so a null gift amount unboxes to an empty Nullable<long>.
                return base.Channel.BeginChargeTransactionPrint(((byte[])(a[0])), ((int)(a[1])), ((int)(a[2])), ((long)(a[3])), ((System.Nullable<long>)(a[4])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // Only the Result comes back, at index 0.
                Minolin.CreditManagement.ClientSocket.Result a;
                a = base.Channel.EndChargeTransactionPrint(n);
                return new object[] {
                        ((object)(a))};
            }), this.ChargeTransactionPrintCompleted, userState, new object[] {
                        token,
                        printerID,
                        cardID,
                        chargeAmount,
                        giftChargeAmount});
        }

        /// <summary>
        /// Starts the charge print call with the same five inputs.
        /// </summary>
        public System.IAsyncResult BeginChargeTransactionPrint(byte[] token, int printerID, int cardID, long chargeAmount, System.Nullable<long> giftChargeAmount, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginChargeTransactionPrint(token, printerID, cardID, chargeAmount, giftChargeAmount, callback, asyncState);
        }

        /// <summary>
        /// Pairs with BeginChargeTransactionPrint and returns only the Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndChargeTransactionPrint(System.IAsyncResult result)
        {
            return base.Channel.EndChargeTransactionPrint(result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by TransferTransactionPrintAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.TransferTransactionPrintCompletedEventArgs> TransferTransactionPrintCompleted;

        /// <summary>
        /// fromCardID and toCardID are passed in that order. The amount is a long.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result TransferTransactionPrint(byte[] token, int printerID, int fromCardID, int toCardID, long transferAmount)
        {
            return base.Channel.TransferTransactionPrint(token, printerID, fromCardID, toCardID, transferAmount);
        }

        /// <summary>
        /// Packs token, printerID, fromCardID, toCardID and transferAmount.
        /// </summary>
        public void TransferTransactionPrintAsync(byte[] token, int printerID, int fromCardID, int toCardID, long transferAmount, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.TransferTransactionPrintCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // Slots 2 and 3 are fromCardID and toCardID, both int. Their order in the array
                // decides which card the channel receives as the source, and the casts would not
                // catch a swap.
                return base.Channel.BeginTransferTransactionPrint(((byte[])(a[0])), ((int)(a[1])), ((int)(a[2])), ((int)(a[3])), ((long)(a[4])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // Only the Result is returned, at index 0.
                Minolin.CreditManagement.ClientSocket.Result a;
                a = base.Channel.EndTransferTransactionPrint(n);
                return new object[] {
                        ((object)(a))};
            }), this.TransferTransactionPrintCompleted, userState, new object[] {
                        token,
                        printerID,
                        fromCardID,
                        toCardID,
                        transferAmount});
        }

        /// <summary>
        /// Starts the transfer print call with the same argument order as the blocking form.
        /// </summary>
        public System.IAsyncResult BeginTransferTransactionPrint(byte[] token, int printerID, int fromCardID, int toCardID, long transferAmount, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTransferTransactionPrint(token, printerID, fromCardID, toCardID, transferAmount, callback, asyncState);
        }

        /// <summary>
        /// Pairs with BeginTransferTransactionPrint.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndTransferTransactionPrint(System.IAsyncResult result)
        {
            return base.Channel.EndTransferTransactionPrint(result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by CheckActivationAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.CheckActivationCompletedEventArgs> CheckActivationCompleted;

        /// <summary>
        /// Takes no token. Two values come back besides the Result: a bool array and a
        /// string-to-uint dictionary.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result CheckActivation(out bool[] abilities, out System.Collections.Generic.Dictionary<string, uint> limitations)
        {
            return base.Channel.CheckActivation(out abilities, out limitations);
        }

        /// <summary>
        /// With no inputs, an empty array is passed as the argument array, and the begin delegate
        /// never reads a.
        /// </summary>
        public void CheckActivationAsync(object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.CheckActivationCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                return base.Channel.BeginCheckActivation(b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // These a, b and c are new locals inside this lambda. They are not the begin
                // delegate's parameters.
                bool[] a;
                System.Collections.Generic.Dictionary<string, uint> b;
                Minolin.CreditManagement.ClientSocket.Result c;
                // The outcome array is Result at index 0, the bool array at index 1 and the
                // dictionary at index 2, which follows the out order of EndCheckActivation.
                c = base.Channel.EndCheckActivation(out a, out b, n);
                return new object[] {
                        ((object)(c)),
                        a,
                        b};
            }), this.CheckActivationCompleted, userState, new object[0]);
        }

        /// <summary>
        /// Starts the activation check with only the callback and state.
        /// </summary>
        public System.IAsyncResult BeginCheckActivation(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCheckActivation(callback, asyncState);
        }

        /// <summary>
        /// The out parameters come before result, following the channel's End signature.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndCheckActivation(out bool[] abilities, out System.Collections.Generic.Dictionary<string, uint> limitations, System.IAsyncResult result)
        {
            return base.Channel.EndCheckActivation(out abilities, out limitations, result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by GetBuffetItemsAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.GetBuffetItemsCompletedEventArgs> GetBuffetItemsCompleted;

        /// <summary>
        /// Sends the token and a name string. The matching buffet items come back through the out
        /// list.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetBuffetItems(byte[] token, string name, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.BuffetItem> buffetItems)
        {
            return base.Channel.GetBuffetItems(token, name, out buffetItems);
        }

        public void GetBuffetItemsAsync(byte[] token, string name, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.GetBuffetItemsCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // (string)(a[1]) is a reference cast, so a null name reaches the channel as null
                // rather than failing the cast.
                return base.Channel.BeginGetBuffetItems(((byte[])(a[0])), ((string)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // The outcome array holds the Result at index 0 and the buffet item list at index
                // 1.
                System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.BuffetItem> a;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndGetBuffetItems(out a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.GetBuffetItemsCompleted, userState, new object[] {
                        token,
                        name});
        }

        /// <summary>
        /// Starts the buffet item lookup on the channel.
        /// </summary>
        public System.IAsyncResult BeginGetBuffetItems(byte[] token, string name, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetBuffetItems(token, name, callback, asyncState);
        }

        /// <summary>
        /// result must come from BeginGetBuffetItems. buffetItems is assigned from the channel.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetBuffetItems(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.BuffetItem> buffetItems, System.IAsyncResult result)
        {
            return base.Channel.EndGetBuffetItems(out buffetItems, result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by AddBuffetItemAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.AddBuffetItemCompletedEventArgs> AddBuffetItemCompleted;

        /// <summary>
        /// Passes one BuffetItem to the channel and returns only the Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result AddBuffetItem(byte[] token, Minolin.CreditManagement.ClientSocket.BuffetItem buffetItem)
        {
            return base.Channel.AddBuffetItem(token, buffetItem);
        }

        public void AddBuffetItemAsync(byte[] token, Minolin.CreditManagement.ClientSocket.BuffetItem buffetItem, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.AddBuffetItemCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // Slot 1 is cast back to BuffetItem. The array holds the caller's object
                // reference, not a copy.
                return base.Channel.BeginAddBuffetItem(((byte[])(a[0])), ((Minolin.CreditManagement.ClientSocket.BuffetItem)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // Only the Result is returned, at index 0.
                Minolin.CreditManagement.ClientSocket.Result a;
                a = base.Channel.EndAddBuffetItem(n);
                return new object[] {
                        ((object)(a))};
            }), this.AddBuffetItemCompleted, userState, new object[] {
                        token,
                        buffetItem});
        }

        /// <summary>
        /// Starts the add call with the item and token.
        /// </summary>
        public System.IAsyncResult BeginAddBuffetItem(byte[] token, Minolin.CreditManagement.ClientSocket.BuffetItem buffetItem, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAddBuffetItem(token, buffetItem, callback, asyncState);
        }

        /// <summary>
        /// Pairs with BeginAddBuffetItem and returns the Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndAddBuffetItem(System.IAsyncResult result)
        {
            return base.Channel.EndAddBuffetItem(result);
        }

        /// <summary>
        /// Handlers attached here are passed to InvokeAsync by EditBuffetItemAsync.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.EditBuffetItemCompletedEventArgs> EditBuffetItemCompleted;

        /// <summary>
        /// buffetItem is passed by ref, so after the call the caller's variable holds whatever the
        /// channel wrote back into it. originalBuffetItem is passed by value next to it.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EditBuffetItem(byte[] token, ref Minolin.CreditManagement.ClientSocket.BuffetItem buffetItem, Minolin.CreditManagement.ClientSocket.BuffetItem originalBuffetItem)
        {
            return base.Channel.EditBuffetItem(token, ref buffetItem, originalBuffetItem);
        }

        /// <summary>
        /// The ref on buffetItem is only read here: its value at call time goes into slot 1 of the
        /// argument array. An item from the channel comes back through the outcome array, not
        /// through this parameter.
        /// </summary>
        public void EditBuffetItemAsync(byte[] token, ref Minolin.CreditManagement.ClientSocket.BuffetItem buffetItem, Minolin.CreditManagement.ClientSocket.BuffetItem originalBuffetItem, object userState = null)
        {
            this.InvokeAsync<ClientSocketClass.EditBuffetItemCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((object[] a, System.AsyncCallback b, object c) =>
            {
                // A ref parameter of type BuffetItem cannot bind to an element of an object array.
                // Slot 1 is therefore copied into the local d, and d is passed by ref. Anything
                // the channel writes into d stays in d and is not returned from this lambda.
                Minolin.CreditManagement.ClientSocket.BuffetItem d;
                d = ((Minolin.CreditManagement.ClientSocket.BuffetItem)(a[1]));
                System.IAsyncResult result = base.Channel.BeginEditBuffetItem(((byte[])(a[0])), ref d, ((Minolin.CreditManagement.ClientSocket.BuffetItem)(a[2])), b, c);
                return result;
            }), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
            {
                // a starts as null because a ref argument must be definitely assigned before the
                // call. Whatever EndEditBuffetItem writes into a is placed at index 1 of the
                // outcome array, after the Result.
                Minolin.CreditManagement.ClientSocket.BuffetItem a = null;
                Minolin.CreditManagement.ClientSocket.Result b;
                b = base.Channel.EndEditBuffetItem(ref a, n);
                return new object[] {
                        ((object)(b)),
                        a};
            }), this.EditBuffetItemCompleted, userState, new object[] {
                        token,
                        buffetItem,
                        originalBuffetItem});
        }

        /// <summary>
        /// Passes buffetItem by ref to the channel's Begin call, so the caller's variable reflects
        /// any change the channel makes during Begin.
        /// </summary>
        public System.IAsyncResult BeginEditBuffetItem(byte[] token, ref Minolin.CreditManagement.ClientSocket.BuffetItem buffetItem, Minolin.CreditManagement.ClientSocket.BuffetItem originalBuffetItem, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginEditBuffetItem(token, ref buffetItem, originalBuffetItem, callback, asyncState);
        }

        /// <summary>
        /// buffetItem must be a variable passed by ref. It receives what the channel's End writes,
        /// along with the returned Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndEditBuffetItem(ref Minolin.CreditManagement.ClientSocket.BuffetItem buffetItem, System.IAsyncResult result)
        {
            return base.Channel.EndEditBuffetItem(ref buffetItem, result);
        }

        /// <summary>
        /// Handler field for buffet item deletion completions. With no handler attached, it stays
        /// null.
        /// </summary>
        public event System.EventHandler<ClientSocketClass.DeleteBuffetItemCompletedEventArgs> DeleteBuffetItemCompleted;

        /// <summary>
        /// Forwards the token and integer id to the channel and waits for the Result. Nothing else
        /// is returned.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result DeleteBuffetItem(byte[] token, int id)
        {
            return base.Channel.DeleteBuffetItem(token, id);
        }
    }
}
