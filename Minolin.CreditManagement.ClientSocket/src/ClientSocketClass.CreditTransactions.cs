/*
 * Wraps a set of remote credit-card operations behind one client class: refunds, credit transfers
 * between cards, validity and credit extensions, the pre-checks for those, revocations of earlier
 * transactions, transaction and log queries, and registering a callback address. Every member
 * forwards its arguments unchanged to base.Channel, the service contract proxy that WcfClientBase
 * supplies over a BasicHttpBinding. Most operations come in four forms: a blocking call, a
 * Begin/End pair in the IAsyncResult pattern, and an Async method with a matching Completed event.
 * Each Async method hands InvokeAsync four things: a Begin delegate that unpacks a boxed argument
 * array, an End delegate that repacks the Result and out values into another array, the event's
 * current handlers, and the user state. No state is kept here beyond the events, so the rules that
 * matter are that each End gets the IAsyncResult from its own Begin, and that each boxed array
 * stays in step with the casts that read it.
 */
namespace Minolin.CreditManagement.ClientSocket {
    using System;
    
    public partial class ClientSocketClass : Solmevel.ServiceModel.WcfClientBase<Minolin.CreditManagement.ClientSocket.IClientSocket, System.ServiceModel.BasicHttpBinding>, Minolin.CreditManagement.ClientSocket.IClientSocket {

        
        /// <summary>
        /// Starts a refund without blocking and returns the IAsyncResult from the channel; callback
        /// and asyncState go through untouched, so the callback sees the same asyncState in its
        /// AsyncState. The result only becomes available by passing that IAsyncResult to
        /// EndRefundCard.
        /// </summary>
        public System.IAsyncResult BeginRefundCard(byte[] token, int cardID, long amount, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRefundCard(token, cardID, amount, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a refund started by BeginRefundCard. The argument has to be the IAsyncResult
        /// that call returned, because the channel matches End to Begin through that object. The
        /// Result value comes straight from the channel with nothing added.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndRefundCard(System.IAsyncResult result) {
            return base.Channel.EndRefundCard(result);
        }

        /// <summary>
        /// Handlers of this event are passed to InvokeAsync by CreditTransferAsync. Because the
        /// field's current delegate value is passed at that moment, and delegates are immutable, a
        /// handler added or removed after CreditTransferAsync starts does not change the list used
        /// for that call.
        /// </summary>
        public event System.EventHandler<CreditTransferCompletedEventArgs> CreditTransferCompleted;
        
        /// <summary>
        /// Blocking transfer of amount from sourceCardID to destionationCardID; transferExpireDate
        /// may be null, and that null reaches the channel as is. The calling thread waits for the
        /// channel to return the Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result CreditTransfer(byte[] token, int sourceCardID, int destionationCardID, long amount, System.Nullable<System.DateTime> transferExpireDate) {
            return base.Channel.CreditTransfer(token, sourceCardID, destionationCardID, amount, transferExpireDate);
        }
        
        /// <summary>
        /// Event-based transfer: the arguments are boxed into an object array, the last argument to
        /// InvokeAsync, and two lambdas tell InvokeAsync how to start and finish the call on the
        /// channel. userState defaults to null and is passed with the other values, so callers can
        /// tell overlapping calls apart.
        /// </summary>
        public void CreditTransferAsync(byte[] token, int sourceCardID, int destionationCardID, long amount, System.Nullable<System.DateTime> transferExpireDate, object userState = null) {
            // The Begin lambda unboxes inValues by position: 0 token, 1 sourceCardID, 2
            // destionationCardID, 3 amount, 4 transferExpireDate, matching the array built below.
            // Unboxing needs the exact boxed type, so an int at index 3, where a long is expected,
            // would throw InvalidCastException. A null at index 4 unboxes to a Nullable with no
            // value. base.Channel is read when the lambda runs, not when CreditTransferAsync is
            // called.
            base.InvokeAsync<CreditTransferCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginCreditTransfer((byte[])inValues[0], (int)inValues[1], (int)inValues[2], (long)inValues[3], (System.Nullable<System.DateTime>)inValues[4], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // The End lambda completes the call with the IAsyncResult that the Begin
                        // lambda produced.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndCreditTransfer(asyncResult);
                        // The operation has no out values, so the result array holds only the
                        // Result, at index 0.
                        return new object[] {
                                    retVal};
                    }), this.CreditTransferCompleted, userState, new object[] {
                        token,
                        sourceCardID,
                        destionationCardID,
                        amount,
                        transferExpireDate});
        }
        
        /// <summary>
        /// The Begin half of a transfer, with the same arguments as CreditTransfer plus the
        /// IAsyncResult callback and state; pair it with EndCreditTransfer.
        /// </summary>
        public System.IAsyncResult BeginCreditTransfer(byte[] token, int sourceCardID, int destionationCardID, long amount, System.Nullable<System.DateTime> transferExpireDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreditTransfer(token, sourceCardID, destionationCardID, amount, transferExpireDate, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of the transfer whose IAsyncResult came from BeginCreditTransfer.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndCreditTransfer(System.IAsyncResult result) {
            return base.Channel.EndCreditTransfer(result);
        }

        /// <summary>
        /// Handlers for CardValidityExtentionAsync; the delegate list is read once, when that
        /// method is called.
        /// </summary>
        public event System.EventHandler<CardValidityExtentionCompletedEventArgs> CardValidityExtentionCompleted;
        
        /// <summary>
        /// Blocking validity extension of cardID to dateTime. The Result is returned and the
        /// updated card data comes back in newCreditData; C# requires the channel to assign that
        /// out value before it returns normally.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result CardValidityExtention(byte[] token, int cardID, System.DateTime dateTime, out Minolin.CreditManagement.ClientSocket.CardCreditData newCreditData) {
            return base.Channel.CardValidityExtention(token, cardID, dateTime, out newCreditData);
        }
        
        /// <summary>
        /// Asynchronous form of CardValidityExtention. There is no out parameter here, because
        /// newCreditData can only come back in the array that the End lambda returns.
        /// </summary>
        public void CardValidityExtentionAsync(byte[] token, int cardID, System.DateTime dateTime, object userState = null) {
            // Unboxes 0 token, 1 cardID and 2 dateTime. dateTime is a non-nullable DateTime, so
            // index 2 must hold a boxed DateTime; a null there would make the unbox throw.
            base.InvokeAsync<CardValidityExtentionCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginCardValidityExtention((byte[])inValues[0], (int)inValues[1], (System.DateTime)inValues[2], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // Uninitialised local that the End call fills through its out parameter,
                        // before it is packed into the result array.
                        Minolin.CreditManagement.ClientSocket.CardCreditData newCreditData;
                        // The out parameter comes before the IAsyncResult in this End signature,
                        // the reverse of the Begin side, where callback and state come last.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndCardValidityExtention(out newCreditData, asyncResult);
                        // The result array holds the Result at index 0 and newCreditData at index
                        // 1; reordering it changes what a reader finds at each index.
                        return new object[] {
                                    retVal,
                                    newCreditData};
                    }), this.CardValidityExtentionCompleted, userState, new object[] {
                        token,
                        cardID,
                        dateTime});
        }
        
        /// <summary>
        /// Begins a validity extension; complete it with EndCardValidityExtention, passing the
        /// returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginCardValidityExtention(byte[] token, int cardID, System.DateTime dateTime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCardValidityExtention(token, cardID, dateTime, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a validity extension and gives back both the Result and the updated
        /// CardCreditData through newCreditData.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndCardValidityExtention(out Minolin.CreditManagement.ClientSocket.CardCreditData newCreditData, System.IAsyncResult result) {
            return base.Channel.EndCardValidityExtention(out newCreditData, result);
        }

        /// <summary>
        /// Handlers for CardCreditExtentionAsync, captured as a snapshot when that method starts.
        /// </summary>
        public event System.EventHandler<CardCreditExtentionCompletedEventArgs> CardCreditExtentionCompleted;
        
        /// <summary>
        /// Blocking credit extension with ten inputs. Only token, cardID and amount are
        /// non-nullable; the gift amount, the two durations and the four dates are nullable and
        /// reach the channel as given, nulls included. The resulting card state comes back in
        /// newCreditData.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result CardCreditExtention(byte[] token, int cardID, long amount, System.Nullable<long> giftAmount, System.Nullable<int> creditValidDuration, System.Nullable<int> giftValidDuration, System.Nullable<System.DateTime> creditExpirationDate, System.Nullable<System.DateTime> giftExpirationDate, System.Nullable<System.DateTime> firstCreditDate, System.Nullable<System.DateTime> firstGiftDate, out Minolin.CreditManagement.ClientSocket.CardCreditData newCreditData) {
            return base.Channel.CardCreditExtention(token, cardID, amount, giftAmount, creditValidDuration, giftValidDuration, creditExpirationDate, giftExpirationDate, firstCreditDate, firstGiftDate, out newCreditData);
        }
        
        /// <summary>
        /// Asynchronous credit extension. Its inputs are boxed into a ten-element array, in the
        /// same order as the parameter list.
        /// </summary>
        public void CardCreditExtentionAsync(byte[] token, int cardID, long amount, System.Nullable<long> giftAmount, System.Nullable<int> creditValidDuration, System.Nullable<int> giftValidDuration, System.Nullable<System.DateTime> creditExpirationDate, System.Nullable<System.DateTime> giftExpirationDate, System.Nullable<System.DateTime> firstCreditDate, System.Nullable<System.DateTime> firstGiftDate, object userState = null) {
            // The casts read indexes 0 through 9 in parameter order: token, cardID, amount,
            // giftAmount, creditValidDuration, giftValidDuration, creditExpirationDate,
            // giftExpirationDate, firstCreditDate, firstGiftDate. Adding or moving a parameter
            // means changing both this lambda and the array below, or the values land on the wrong
            // parameters or fail to unbox. The nullable entries tolerate a null box; index 2 does
            // not.
            base.InvokeAsync<CardCreditExtentionCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginCardCreditExtention((byte[])inValues[0], (int)inValues[1], (long)inValues[2], (System.Nullable<long>)inValues[3], (System.Nullable<int>)inValues[4], (System.Nullable<int>)inValues[5], (System.Nullable<System.DateTime>)inValues[6], (System.Nullable<System.DateTime>)inValues[7], (System.Nullable<System.DateTime>)inValues[8], (System.Nullable<System.DateTime>)inValues[9], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // Filled by the out parameter of EndCardCreditExtention before it is
                        // returned.
                        Minolin.CreditManagement.ClientSocket.CardCreditData newCreditData;
                        // Completes the call on the same channel the Begin lambda used, provided
                        // base.Channel has not changed in between.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndCardCreditExtention(out newCreditData, asyncResult);
                        // Packs the Result at index 0 and the new card data at index 1, the same
                        // layout that CardValidityExtentionAsync uses.
                        return new object[] {
                                    retVal,
                                    newCreditData};
                    }), this.CardCreditExtentionCompleted, userState, new object[] {
                        token,
                        cardID,
                        amount,
                        giftAmount,
                        creditValidDuration,
                        giftValidDuration,
                        creditExpirationDate,
                        giftExpirationDate,
                        firstCreditDate,
                        firstGiftDate});
        }
        
        /// <summary>
        /// Begins a credit extension with the same ten inputs as the blocking version, followed by
        /// the callback and state.
        /// </summary>
        public System.IAsyncResult BeginCardCreditExtention(byte[] token, int cardID, long amount, System.Nullable<long> giftAmount, System.Nullable<int> creditValidDuration, System.Nullable<int> giftValidDuration, System.Nullable<System.DateTime> creditExpirationDate, System.Nullable<System.DateTime> giftExpirationDate, System.Nullable<System.DateTime> firstCreditDate, System.Nullable<System.DateTime> firstGiftDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCardCreditExtention(token, cardID, amount, giftAmount, creditValidDuration, giftValidDuration, creditExpirationDate, giftExpirationDate, firstCreditDate, firstGiftDate, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginCardCreditExtention and returns the new card data through the out
        /// parameter.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndCardCreditExtention(out Minolin.CreditManagement.ClientSocket.CardCreditData newCreditData, System.IAsyncResult result) {
            return base.Channel.EndCardCreditExtention(out newCreditData, result);
        }

        /// <summary>
        /// Handlers for CheckCardCreditExtentionAsync; subscribe before calling it, or that call
        /// will not reach the new handler.
        /// </summary>
        public event System.EventHandler<CheckCardCreditExtentionCompletedEventArgs> CheckCardCreditExtentionCompleted;
        
        /// <summary>
        /// Blocking check for a credit extension of amount on cardID. Besides the Result it yields
        /// five out values: a byte checkResult, a nullable duration, two nullable dates and the
        /// card data. Callers read these values; nothing in this method interprets them.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result CheckCardCreditExtention(byte[] token, int cardID, long amount, out byte checkResult, out System.Nullable<int> validDuration, out System.Nullable<System.DateTime> creditExpirationDate, out System.Nullable<System.DateTime> firstCreditDate, out Minolin.CreditManagement.ClientSocket.CardCreditData newCreditData) {
            return base.Channel.CheckCardCreditExtention(token, cardID, amount, out checkResult, out validDuration, out creditExpirationDate, out firstCreditDate, out newCreditData);
        }
        
        /// <summary>
        /// Asynchronous check; only three inputs are boxed, because the other five values in the
        /// signature are outputs.
        /// </summary>
        public void CheckCardCreditExtentionAsync(byte[] token, int cardID, long amount, object userState = null) {
            // Unboxes 0 token, 1 cardID and 2 amount, which must be a boxed long.
            base.InvokeAsync<CheckCardCreditExtentionCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginCheckCardCreditExtention((byte[])inValues[0], (int)inValues[1], (long)inValues[2], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // One local for each out value of the End call; declaring them without
                        // values is allowed because the out call assigns them.
                        byte checkResult;
                        System.Nullable<int> validDuration;
                        System.Nullable<System.DateTime> creditExpirationDate;
                        System.Nullable<System.DateTime> firstCreditDate;
                        Minolin.CreditManagement.ClientSocket.CardCreditData newCreditData;
                        // The five out parameters appear in the order checkResult, validDuration,
                        // creditExpirationDate, firstCreditDate, newCreditData, followed by the
                        // IAsyncResult.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndCheckCardCreditExtention(out checkResult, out validDuration, out creditExpirationDate, out firstCreditDate, out newCreditData, asyncResult);
                        // A six-element result: the Result at index 0, then the five out values in
                        // the order the End call lists them. checkResult is boxed as a byte and
                        // validDuration as an int or null.
                        return new object[] {
                                    retVal,
                                    checkResult,
                                    validDuration,
                                    creditExpirationDate,
                                    firstCreditDate,
                                    newCreditData};
                    }), this.CheckCardCreditExtentionCompleted, userState, new object[] {
                        token,
                        cardID,
                        amount});
        }
        
        /// <summary>
        /// Begins a credit-extension check; the matching End returns all five out values.
        /// </summary>
        public System.IAsyncResult BeginCheckCardCreditExtention(byte[] token, int cardID, long amount, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckCardCreditExtention(token, cardID, amount, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a credit-extension check, handing back the check byte, the nullable duration
        /// and dates, and the card data.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndCheckCardCreditExtention(out byte checkResult, out System.Nullable<int> validDuration, out System.Nullable<System.DateTime> creditExpirationDate, out System.Nullable<System.DateTime> firstCreditDate, out Minolin.CreditManagement.ClientSocket.CardCreditData newCreditData, System.IAsyncResult result) {
            return base.Channel.EndCheckCardCreditExtention(out checkResult, out validDuration, out creditExpirationDate, out firstCreditDate, out newCreditData, result);
        }

        /// <summary>
        /// Handlers for CheckGiftCardCreditExtentionAsync, read once when that method is called.
        /// </summary>
        public event System.EventHandler<CheckGiftCardCreditExtentionCompletedEventArgs> CheckGiftCardCreditExtentionCompleted;
        
        /// <summary>
        /// Blocking check for the gift side of a credit extension. It takes creditAmount and
        /// returns a check byte, a nullable giftAmount, a nullable duration and two nullable dates.
        /// Unlike CheckCardCreditExtention, it returns no CardCreditData.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result CheckGiftCardCreditExtention(byte[] token, int cardID, long creditAmount, out byte checkResult, out System.Nullable<long> giftAmount, out System.Nullable<int> giftValidDuration, out System.Nullable<System.DateTime> giftExpirationDate, out System.Nullable<System.DateTime> firstGiftDate) {
            return base.Channel.CheckGiftCardCreditExtention(token, cardID, creditAmount, out checkResult, out giftAmount, out giftValidDuration, out giftExpirationDate, out firstGiftDate);
        }
        
        /// <summary>
        /// Asynchronous gift check; the three inputs are boxed in the same order as the parameters.
        /// </summary>
        public void CheckGiftCardCreditExtentionAsync(byte[] token, int cardID, long creditAmount, object userState = null) {
            // Unboxes 0 token, 1 cardID and 2 creditAmount; the long at index 2 is passed on as
            // the creditAmount argument of the Begin call.
            base.InvokeAsync<CheckGiftCardCreditExtentionCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginCheckGiftCardCreditExtention((byte[])inValues[0], (int)inValues[1], (long)inValues[2], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // Locals for the five gift outputs, which are assigned by the End call
                        // that follows.
                        byte checkResult;
                        System.Nullable<long> giftAmount;
                        System.Nullable<int> giftValidDuration;
                        System.Nullable<System.DateTime> giftExpirationDate;
                        System.Nullable<System.DateTime> firstGiftDate;
                        // Completes the gift check with the five outs in declaration order,
                        // followed by the IAsyncResult.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndCheckGiftCardCreditExtention(out checkResult, out giftAmount, out giftValidDuration, out giftExpirationDate, out firstGiftDate, asyncResult);
                        // Result array: the Result at index 0, then checkResult, giftAmount,
                        // giftValidDuration, giftExpirationDate and firstGiftDate at indexes 1 to
                        // 5.
                        return new object[] {
                                    retVal,
                                    checkResult,
                                    giftAmount,
                                    giftValidDuration,
                                    giftExpirationDate,
                                    firstGiftDate};
                    }), this.CheckGiftCardCreditExtentionCompleted, userState, new object[] {
                        token,
                        cardID,
                        creditAmount});
        }
        
        /// <summary>
        /// Begins a gift-credit check; pair it with EndCheckGiftCardCreditExtention.
        /// </summary>
        public System.IAsyncResult BeginCheckGiftCardCreditExtention(byte[] token, int cardID, long creditAmount, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckGiftCardCreditExtention(token, cardID, creditAmount, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a gift-credit check, returning the Result and setting all five gift out
        /// values.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndCheckGiftCardCreditExtention(out byte checkResult, out System.Nullable<long> giftAmount, out System.Nullable<int> giftValidDuration, out System.Nullable<System.DateTime> giftExpirationDate, out System.Nullable<System.DateTime> firstGiftDate, System.IAsyncResult result) {
            return base.Channel.EndCheckGiftCardCreditExtention(out checkResult, out giftAmount, out giftValidDuration, out giftExpirationDate, out firstGiftDate, result);
        }

        /// <summary>
        /// Handlers for CheckCreditTransferAsync, captured when that method is called.
        /// </summary>
        public event System.EventHandler<CheckCreditTransferCompletedEventArgs> CheckCreditTransferCompleted;
        
        /// <summary>
        /// Blocking check of a proposed transfer between two cards. The destination here is spelled
        /// destinationCardId, while the transfer methods use destionationCardID. It yields a check
        /// byte and a nullable expiry date.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result CheckCreditTransfer(byte[] token, int sourceCardID, int destinationCardId, long amount, out byte checkResult, out System.Nullable<System.DateTime> transferExpireDate) {
            return base.Channel.CheckCreditTransfer(token, sourceCardID, destinationCardId, amount, out checkResult, out transferExpireDate);
        }
        
        /// <summary>
        /// Asynchronous transfer check; four inputs are boxed in the order token, source,
        /// destination, amount.
        /// </summary>
        public void CheckCreditTransferAsync(byte[] token, int sourceCardID, int destinationCardId, long amount, object userState = null) {
            // Indexes 1 and 2 are both ints, so swapping source and destination in the array would
            // still unbox without error but would reverse the cards. Keep the two arrays in the
            // same order.
            base.InvokeAsync<CheckCreditTransferCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginCheckCreditTransfer((byte[])inValues[0], (int)inValues[1], (int)inValues[2], (long)inValues[3], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // Locals for the two outputs of EndCheckCreditTransfer.
                        byte checkResult;
                        System.Nullable<System.DateTime> transferExpireDate;
                        // Completes the check; both out values come before the IAsyncResult in
                        // this signature.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndCheckCreditTransfer(out checkResult, out transferExpireDate, asyncResult);
                        // Three elements: the Result, checkResult as a boxed byte, and
                        // transferExpireDate as a boxed DateTime or null.
                        return new object[] {
                                    retVal,
                                    checkResult,
                                    transferExpireDate};
                    }), this.CheckCreditTransferCompleted, userState, new object[] {
                        token,
                        sourceCardID,
                        destinationCardId,
                        amount});
        }
        
        /// <summary>
        /// Begins a transfer check with the same four inputs as the blocking call.
        /// </summary>
        public System.IAsyncResult BeginCheckCreditTransfer(byte[] token, int sourceCardID, int destinationCardId, long amount, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckCreditTransfer(token, sourceCardID, destinationCardId, amount, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a transfer check, giving the check byte and the expiry date that may be null.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndCheckCreditTransfer(out byte checkResult, out System.Nullable<System.DateTime> transferExpireDate, System.IAsyncResult result) {
            return base.Channel.EndCheckCreditTransfer(out checkResult, out transferExpireDate, result);
        }

        /// <summary>
        /// Handlers for RevokeRefundAsync, read when that method is called.
        /// </summary>
        public event System.EventHandler<RevokeRefundCompletedEventArgs> RevokeRefundCompleted;
        
        /// <summary>
        /// Blocking revocation of a refund identified by transactionID, not by card. A byte state
        /// comes back alongside the Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result RevokeRefund(byte[] token, int transactionID, out byte state) {
            return base.Channel.RevokeRefund(token, transactionID, out state);
        }
        
        /// <summary>
        /// Asynchronous refund revocation; only token and transactionID are boxed.
        /// </summary>
        public void RevokeRefundAsync(byte[] token, int transactionID, object userState = null) {
            // Unboxes 0 token and 1 transactionID; the End lambda then collects the state byte.
            base.InvokeAsync<RevokeRefundCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginRevokeRefund((byte[])inValues[0], (int)inValues[1], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // Assigned by EndRevokeRefund through its out parameter.
                        byte state;
                        // Completes the revocation; state is written before the Result is
                        // returned.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndRevokeRefund(out state, asyncResult);
                        // Two elements: the Result at index 0 and the state byte at index 1.
                        return new object[] {
                                    retVal,
                                    state};
                    }), this.RevokeRefundCompleted, userState, new object[] {
                        token,
                        transactionID});
        }
        
        /// <summary>
        /// Begins a refund revocation; EndRevokeRefund returns both the Result and the state.
        /// </summary>
        public System.IAsyncResult BeginRevokeRefund(byte[] token, int transactionID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRevokeRefund(token, transactionID, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a refund revocation started by BeginRevokeRefund and sets state.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndRevokeRefund(out byte state, System.IAsyncResult result) {
            return base.Channel.EndRevokeRefund(out state, result);
        }

        /// <summary>
        /// Handlers for RevokeCreditTransferAsync, captured as a snapshot when the call starts.
        /// </summary>
        public event System.EventHandler<RevokeCreditTransferCompletedEventArgs> RevokeCreditTransferCompleted;
        
        /// <summary>
        /// Blocking revocation of a transfer by transactionID; only the Result comes back, with no
        /// out values.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result RevokeCreditTransfer(byte[] token, int transactionID) {
            return base.Channel.RevokeCreditTransfer(token, transactionID);
        }
        
        /// <summary>
        /// Asynchronous transfer revocation with a two-element input array: token and
        /// transactionID.
        /// </summary>
        public void RevokeCreditTransferAsync(byte[] token, int transactionID, object userState = null) {
            // The Begin lambda unboxes the two inputs, and the End lambda returns a single-element
            // array holding the Result.
            base.InvokeAsync<RevokeCreditTransferCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginRevokeCreditTransfer((byte[])inValues[0], (int)inValues[1], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndRevokeCreditTransfer(asyncResult);
                        return new object[] {
                                    retVal};
                    }), this.RevokeCreditTransferCompleted, userState, new object[] {
                        token,
                        transactionID});
        }
        
        /// <summary>
        /// Begins a transfer revocation; finish it with EndRevokeCreditTransfer.
        /// </summary>
        public System.IAsyncResult BeginRevokeCreditTransfer(byte[] token, int transactionID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRevokeCreditTransfer(token, transactionID, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a transfer revocation and returns its Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndRevokeCreditTransfer(System.IAsyncResult result) {
            return base.Channel.EndRevokeCreditTransfer(result);
        }

        /// <summary>
        /// Handlers for RevokeCreditExtentionAsync, read once per call.
        /// </summary>
        public event System.EventHandler<RevokeCreditExtentionCompletedEventArgs> RevokeCreditExtentionCompleted;
        
        /// <summary>
        /// Blocking revocation of a credit extension, identified only by transactionID.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result RevokeCreditExtention(byte[] token, int transactionID) {
            return base.Channel.RevokeCreditExtention(token, transactionID);
        }
        
        /// <summary>
        /// Asynchronous credit-extension revocation; it has the same shape as
        /// RevokeCreditTransferAsync and differs only in the channel methods it calls.
        /// </summary>
        public void RevokeCreditExtentionAsync(byte[] token, int transactionID, object userState = null) {
            // Unboxes token and transactionID. The End lambda wraps only the Result, since the
            // operation has no outputs.
            base.InvokeAsync<RevokeCreditExtentionCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginRevokeCreditExtention((byte[])inValues[0], (int)inValues[1], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndRevokeCreditExtention(asyncResult);
                        return new object[] {
                                    retVal};
                    }), this.RevokeCreditExtentionCompleted, userState, new object[] {
                        token,
                        transactionID});
        }
        
        /// <summary>
        /// Begins a credit-extension revocation on the channel.
        /// </summary>
        public System.IAsyncResult BeginRevokeCreditExtention(byte[] token, int transactionID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRevokeCreditExtention(token, transactionID, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a credit-extension revocation started by BeginRevokeCreditExtention.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndRevokeCreditExtention(System.IAsyncResult result) {
            return base.Channel.EndRevokeCreditExtention(result);
        }

        /// <summary>
        /// Handlers for RevokeItemTransactionAsync, captured when that method runs.
        /// </summary>
        public event System.EventHandler<RevokeItemTransactionCompletedEventArgs> RevokeItemTransactionCompleted;
        
        /// <summary>
        /// Blocking revocation of an item transaction by transactionID; the Result is the only
        /// output.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result RevokeItemTransaction(byte[] token, int transactionID) {
            return base.Channel.RevokeItemTransaction(token, transactionID);
        }
        
        /// <summary>
        /// Asynchronous item-transaction revocation; the input array holds token at index 0 and
        /// transactionID at index 1.
        /// </summary>
        public void RevokeItemTransactionAsync(byte[] token, int transactionID, object userState = null) {
            // Unboxes the two inputs for BeginRevokeItemTransaction. EndRevokeItemTransaction
            // yields only the Result, which becomes the single entry of the result array.
            base.InvokeAsync<RevokeItemTransactionCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginRevokeItemTransaction((byte[])inValues[0], (int)inValues[1], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndRevokeItemTransaction(asyncResult);
                        return new object[] {
                                    retVal};
                    }), this.RevokeItemTransactionCompleted, userState, new object[] {
                        token,
                        transactionID});
        }
        
        /// <summary>
        /// Begins an item-transaction revocation; pass the returned IAsyncResult to
        /// EndRevokeItemTransaction.
        /// </summary>
        public System.IAsyncResult BeginRevokeItemTransaction(byte[] token, int transactionID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRevokeItemTransaction(token, transactionID, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an item-transaction revocation and returns the channel's Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndRevokeItemTransaction(System.IAsyncResult result) {
            return base.Channel.EndRevokeItemTransaction(result);
        }

        /// <summary>
        /// Handlers for GetLastItemTransactionAsync, read when that method is called.
        /// </summary>
        public event System.EventHandler<GetLastItemTransactionCompletedEventArgs> GetLastItemTransactionCompleted;
        
        /// <summary>
        /// Blocking lookup of the most recent item transaction on cardID. The date, id and amount
        /// are nullable and itemName is a string, so each may come back without a value; callers
        /// should check before using them.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetLastItemTransaction(byte[] token, int cardID, out System.Nullable<System.DateTime> transactionDateTime, out System.Nullable<int> transactionID, out string itemName, out System.Nullable<long> amount) {
            return base.Channel.GetLastItemTransaction(token, cardID, out transactionDateTime, out transactionID, out itemName, out amount);
        }
        
        /// <summary>
        /// Asynchronous lookup; only token and cardID are boxed as inputs.
        /// </summary>
        public void GetLastItemTransactionAsync(byte[] token, int cardID, object userState = null) {
            // Unboxes 0 token and 1 cardID for BeginGetLastItemTransaction.
            base.InvokeAsync<GetLastItemTransactionCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginGetLastItemTransaction((byte[])inValues[0], (int)inValues[1], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // Four locals for the outputs, assigned by the End call.
                        System.Nullable<System.DateTime> transactionDateTime;
                        System.Nullable<int> transactionID;
                        string itemName;
                        System.Nullable<long> amount;
                        // The four out values come in the order date, id, name, amount, followed
                        // by the IAsyncResult.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndGetLastItemTransaction(out transactionDateTime, out transactionID, out itemName, out amount, asyncResult);
                        // Five elements: the Result, then transactionDateTime, transactionID,
                        // itemName and amount at indexes 1 to 4. A nullable with no value is boxed
                        // as null.
                        return new object[] {
                                    retVal,
                                    transactionDateTime,
                                    transactionID,
                                    itemName,
                                    amount};
                    }), this.GetLastItemTransactionCompleted, userState, new object[] {
                        token,
                        cardID});
        }
        
        /// <summary>
        /// Begins the last-item lookup for cardID.
        /// </summary>
        public System.IAsyncResult BeginGetLastItemTransaction(byte[] token, int cardID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLastItemTransaction(token, cardID, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the last-item lookup and sets all four out values from the channel.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetLastItemTransaction(out System.Nullable<System.DateTime> transactionDateTime, out System.Nullable<int> transactionID, out string itemName, out System.Nullable<long> amount, System.IAsyncResult result) {
            return base.Channel.EndGetLastItemTransaction(out transactionDateTime, out transactionID, out itemName, out amount, result);
        }

        /// <summary>
        /// Handlers for GetRefundTransactionAsync, captured at call time.
        /// </summary>
        public event System.EventHandler<GetRefundTransactionCompletedEventArgs> GetRefundTransactionCompleted;
        
        /// <summary>
        /// Blocking refund query. cardID, the two date bounds and the two amount bounds are
        /// nullable, and the two name strings may be null; all are sent as given. The matches come
        /// back as a List of RefundTransaction in refundTransaction.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetRefundTransaction(byte[] token, System.Nullable<int> cardID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, System.Nullable<long> fromAmount, System.Nullable<long> toAmount, string customerFullName, string userFullName, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.RefundTransaction> refundTransaction) {
            return base.Channel.GetRefundTransaction(token, cardID, fromDateTime, toDateTime, fromAmount, toAmount, customerFullName, userFullName, out refundTransaction);
        }
        
        /// <summary>
        /// Asynchronous refund query; the eight inputs are boxed in parameter order.
        /// </summary>
        public void GetRefundTransactionAsync(byte[] token, System.Nullable<int> cardID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, System.Nullable<long> fromAmount, System.Nullable<long> toAmount, string customerFullName, string userFullName, object userState = null) {
            // Indexes 0 to 7 are token, cardID, fromDateTime, toDateTime, fromAmount, toAmount,
            // customerFullName, userFullName. The two date entries share a type, as do the two
            // amount entries and the two names, so a swap inside either pair would unbox without
            // error but send the wrong bounds or names.
            base.InvokeAsync<GetRefundTransactionCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginGetRefundTransaction((byte[])inValues[0], (System.Nullable<int>)inValues[1], (System.Nullable<System.DateTime>)inValues[2], (System.Nullable<System.DateTime>)inValues[3], (System.Nullable<long>)inValues[4], (System.Nullable<long>)inValues[5], (string)inValues[6], (string)inValues[7], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // Receives the list from EndGetRefundTransaction before it is packed into
                        // the result array.
                        System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.RefundTransaction> refundTransaction;
                        // Completes the query; the list out parameter comes before the
                        // IAsyncResult.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndGetRefundTransaction(out refundTransaction, asyncResult);
                        // Two elements: the Result at index 0 and the refund list at index 1.
                        return new object[] {
                                    retVal,
                                    refundTransaction};
                    }), this.GetRefundTransactionCompleted, userState, new object[] {
                        token,
                        cardID,
                        fromDateTime,
                        toDateTime,
                        fromAmount,
                        toAmount,
                        customerFullName,
                        userFullName});
        }
        
        /// <summary>
        /// Begins a refund query with the same eight filters as the blocking call.
        /// </summary>
        public System.IAsyncResult BeginGetRefundTransaction(byte[] token, System.Nullable<int> cardID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, System.Nullable<long> fromAmount, System.Nullable<long> toAmount, string customerFullName, string userFullName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRefundTransaction(token, cardID, fromDateTime, toDateTime, fromAmount, toAmount, customerFullName, userFullName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a refund query and returns the list through refundTransaction.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetRefundTransaction(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.RefundTransaction> refundTransaction, System.IAsyncResult result) {
            return base.Channel.EndGetRefundTransaction(out refundTransaction, result);
        }

        /// <summary>
        /// Handlers for GetTransferTransactionAsync, read once when that method is called.
        /// </summary>
        public event System.EventHandler<GetTransferTransactionCompletedEventArgs> GetTransferTransactionCompleted;
        
        /// <summary>
        /// Blocking transfer query. It takes one more filter than the refund and charge queries,
        /// because the source and destination cards are separate nullable ids. Results arrive as a
        /// List of CreditTransferTransaction.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetTransferTransaction(byte[] token, System.Nullable<int> sourceCardID, System.Nullable<int> destinationCardID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, System.Nullable<long> fromAmount, System.Nullable<long> toAmount, string customerFullName, string userFullName, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CreditTransferTransaction> creditTransferTransactions) {
            return base.Channel.GetTransferTransaction(token, sourceCardID, destinationCardID, fromDateTime, toDateTime, fromAmount, toAmount, customerFullName, userFullName, out creditTransferTransactions);
        }
        
        /// <summary>
        /// Asynchronous transfer query; the nine inputs are boxed in parameter order.
        /// </summary>
        public void GetTransferTransactionAsync(byte[] token, System.Nullable<int> sourceCardID, System.Nullable<int> destinationCardID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, System.Nullable<long> fromAmount, System.Nullable<long> toAmount, string customerFullName, string userFullName, object userState = null) {
            // Indexes 1 and 2 are both nullable ints, holding the source and destination card, and
            // indexes 3 to 8 follow the same date, amount and name layout as the refund query
            // shifted by one. Changing either array without the other would misassign filters.
            base.InvokeAsync<GetTransferTransactionCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginGetTransferTransaction((byte[])inValues[0], (System.Nullable<int>)inValues[1], (System.Nullable<int>)inValues[2], (System.Nullable<System.DateTime>)inValues[3], (System.Nullable<System.DateTime>)inValues[4], (System.Nullable<long>)inValues[5], (System.Nullable<long>)inValues[6], (string)inValues[7], (string)inValues[8], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // Filled by the End call's out parameter.
                        System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CreditTransferTransaction> creditTransferTransactions;
                        // Completes the transfer query on the current channel.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndGetTransferTransaction(out creditTransferTransactions, asyncResult);
                        // The Result at index 0 and the transfer list at index 1.
                        return new object[] {
                                    retVal,
                                    creditTransferTransactions};
                    }), this.GetTransferTransactionCompleted, userState, new object[] {
                        token,
                        sourceCardID,
                        destinationCardID,
                        fromDateTime,
                        toDateTime,
                        fromAmount,
                        toAmount,
                        customerFullName,
                        userFullName});
        }
        
        /// <summary>
        /// Begins a transfer query with all nine filter values.
        /// </summary>
        public System.IAsyncResult BeginGetTransferTransaction(byte[] token, System.Nullable<int> sourceCardID, System.Nullable<int> destinationCardID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, System.Nullable<long> fromAmount, System.Nullable<long> toAmount, string customerFullName, string userFullName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTransferTransaction(token, sourceCardID, destinationCardID, fromDateTime, toDateTime, fromAmount, toAmount, customerFullName, userFullName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a transfer query and returns the list of transfer transactions.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetTransferTransaction(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.CreditTransferTransaction> creditTransferTransactions, System.IAsyncResult result) {
            return base.Channel.EndGetTransferTransaction(out creditTransferTransactions, result);
        }

        /// <summary>
        /// Handlers for GetChargeTransactionAsync, captured when the call starts.
        /// </summary>
        public event System.EventHandler<GetChargeTransactionCompletedEventArgs> GetChargeTransactionCompleted;
        
        /// <summary>
        /// Blocking charge query with the same filter list as GetRefundTransaction; results come
        /// back as a List of ChargeTransaction.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetChargeTransaction(byte[] token, System.Nullable<int> cardID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, System.Nullable<long> fromAmount, System.Nullable<long> toAmount, string customerFullName, string userFullName, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ChargeTransaction> chargeTransactions) {
            return base.Channel.GetChargeTransaction(token, cardID, fromDateTime, toDateTime, fromAmount, toAmount, customerFullName, userFullName, out chargeTransactions);
        }
        
        /// <summary>
        /// Asynchronous charge query; the input array uses the same eight-slot layout as the refund
        /// query.
        /// </summary>
        public void GetChargeTransactionAsync(byte[] token, System.Nullable<int> cardID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, System.Nullable<long> fromAmount, System.Nullable<long> toAmount, string customerFullName, string userFullName, object userState = null) {
            // Unboxes indexes 0 to 7 into token, cardID, the two dates, the two amounts and the
            // two names, then calls BeginGetChargeTransaction.
            base.InvokeAsync<GetChargeTransactionCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginGetChargeTransaction((byte[])inValues[0], (System.Nullable<int>)inValues[1], (System.Nullable<System.DateTime>)inValues[2], (System.Nullable<System.DateTime>)inValues[3], (System.Nullable<long>)inValues[4], (System.Nullable<long>)inValues[5], (string)inValues[6], (string)inValues[7], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // Local that receives the charge list from the End call.
                        System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ChargeTransaction> chargeTransactions;
                        // Completes the charge query; the list is written through the out
                        // parameter.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndGetChargeTransaction(out chargeTransactions, asyncResult);
                        // Two elements: the Result at index 0 and the charge list at index 1.
                        return new object[] {
                                    retVal,
                                    chargeTransactions};
                    }), this.GetChargeTransactionCompleted, userState, new object[] {
                        token,
                        cardID,
                        fromDateTime,
                        toDateTime,
                        fromAmount,
                        toAmount,
                        customerFullName,
                        userFullName});
        }
        
        /// <summary>
        /// Begins a charge query using the eight filters.
        /// </summary>
        public System.IAsyncResult BeginGetChargeTransaction(byte[] token, System.Nullable<int> cardID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, System.Nullable<long> fromAmount, System.Nullable<long> toAmount, string customerFullName, string userFullName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChargeTransaction(token, cardID, fromDateTime, toDateTime, fromAmount, toAmount, customerFullName, userFullName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a charge query and returns the list through chargeTransactions.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndGetChargeTransaction(out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.ChargeTransaction> chargeTransactions, System.IAsyncResult result) {
            return base.Channel.EndGetChargeTransaction(out chargeTransactions, result);
        }

        /// <summary>
        /// Handlers for SetCallBackAsync, read when that method is called.
        /// </summary>
        public event System.EventHandler<SetCallBackCompletedEventArgs> SetCallBackCompleted;
        
        /// <summary>
        /// Registers address for readerID, which may be null. It is the one operation in this class
        /// that takes no token; both values go to the channel unchanged.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result SetCallBack(System.Nullable<int> readerID, string address) {
            return base.Channel.SetCallBack(readerID, address);
        }
        
        /// <summary>
        /// Asynchronous registration; the input array holds readerID and address, with no token
        /// slot.
        /// </summary>
        public void SetCallBackAsync(System.Nullable<int> readerID, string address, object userState = null) {
            // Index 0 is unboxed as a nullable int, so a null readerID is accepted, and index 1 is
            // cast to string. The End lambda returns only the Result.
            base.InvokeAsync<SetCallBackCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginSetCallBack((System.Nullable<int>)inValues[0], (string)inValues[1], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndSetCallBack(asyncResult);
                        return new object[] {
                                    retVal};
                    }), this.SetCallBackCompleted, userState, new object[] {
                        readerID,
                        address});
        }
        
        /// <summary>
        /// Begins a callback registration for readerID and address.
        /// </summary>
        public System.IAsyncResult BeginSetCallBack(System.Nullable<int> readerID, string address, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetCallBack(readerID, address, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a callback registration and returns its Result.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result EndSetCallBack(System.IAsyncResult result) {
            return base.Channel.EndSetCallBack(result);
        }

        /// <summary>
        /// Handlers for GetLogsAsync; the delegate list in force when GetLogsAsync is called is the
        /// one passed along.
        /// </summary>
        public event System.EventHandler<GetLogsCompletedEventArgs> GetLogsCompleted;
        
        /// <summary>
        /// Blocking log query, filtered by three nullable ids and two nullable date bounds. The
        /// entries come back as a List of Log in logs.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Result GetLogs(byte[] token, System.Nullable<int> userID, System.Nullable<int> actionID, System.Nullable<int> entityID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, out System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.Log> logs) {
            return base.Channel.GetLogs(token, userID, actionID, entityID, fromDateTime, toDateTime, out logs);
        }
        
        /// <summary>
        /// Asynchronous log query; six inputs are boxed in parameter order.
        /// </summary>
        public void GetLogsAsync(byte[] token, System.Nullable<int> userID, System.Nullable<int> actionID, System.Nullable<int> entityID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, object userState = null) {
            // Indexes 1 to 3 are all nullable ints (userID, actionID, entityID) and 4 to 5 are the
            // two dates. Swapping entries inside either group unboxes without error but filters on
            // the wrong field.
            base.InvokeAsync<GetLogsCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate((inValues, asyncCallback, asyncState) => base.Channel.BeginGetLogs((byte[])inValues[0], (System.Nullable<int>)inValues[1], (System.Nullable<int>)inValues[2], (System.Nullable<int>)inValues[3], (System.Nullable<System.DateTime>)inValues[4], (System.Nullable<System.DateTime>)inValues[5], asyncCallback, asyncState)), new Solmevel.ServiceModel.EndOperationDelegate(asyncResult => {
                        // Receives the log list from EndGetLogs.
                        System.Collections.Generic.List<Minolin.CreditManagement.ClientSocket.Log> logs;
                        // Completes the log query; the list out parameter comes before the
                        // IAsyncResult.
                        Minolin.CreditManagement.ClientSocket.Result retVal = base.Channel.EndGetLogs(out logs, asyncResult);
                        // The Result at index 0 and the logs at index 1.
                        return new object[] {
                                    retVal,
                                    logs};
                    }), this.GetLogsCompleted, userState, new object[] {
                        token,
                        userID,
                        actionID,
                        entityID,
                        fromDateTime,
                        toDateTime});
        }
        
        /// <summary>
        /// Begins a log query with the same filters as GetLogs, followed by the callback and state;
        /// its IAsyncResult is meant for the matching End call on the channel.
        /// </summary>
        public System.IAsyncResult BeginGetLogs(byte[] token, System.Nullable<int> userID, System.Nullable<int> actionID, System.Nullable<int> entityID, System.Nullable<System.DateTime> fromDateTime, System.Nullable<System.DateTime> toDateTime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLogs(token, userID, actionID, entityID, fromDateTime, toDateTime, callback, asyncState);
        }
    }
}
