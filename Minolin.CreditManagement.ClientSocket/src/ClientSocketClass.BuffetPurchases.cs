/*
 * Exposes the buffet purchase, buffet item, print, report and license operations of a service as a
 * WCF client, forwarding each call to the channel the base class supplies. Most operations come in
 * three forms: a blocking call, a Begin/End pair in the asynchronous programming model, and an
 * Async method that hands InvokeAsync a begin lambda, an end lambda, the completion event, the
 * caller's state and the packed arguments. The begin lambda unpacks the argument array by position
 * and starts the channel call. The end lambda finishes it and packs the Result and any out or ref
 * values into an object array, with Result first. Nested event-argument types derived from
 * OperationCompletedEventArgs read such arrays back by position in their SetValues overrides, so
 * the packing order and the reading order have to change together.
 */
using System;
using System.ServiceModel;
using Solmevel.ServiceModel;
using System.Collections.Generic;

namespace Minolin.CreditManagement.ClientSocket
{
    public partial class ClientSocketClass : WcfClientBase<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        #region Methods

        #region DeleteBuffetItem

        /// <summary>
        /// Starts the delete without blocking and reports completion through
        /// DeleteBuffetItemCompleted, passing userState along. The argument array holds the token
        /// at index 0 and the boxed id at index 1.
        /// </summary>
        public void DeleteBuffetItemAsync(byte[] token, int id, object userState = null)
        {
            // InvokeAsync takes, in this order, the begin lambda, the end lambda, the event
            // delegate, the caller's state and the argument array. The begin lambda receives that
            // array as a, plus b and c, which it forwards as the callback and state of the
            // channel's Begin call.
            InvokeAsync<DeleteBuffetItemCompletedEventArgs>(
            (a, b, c) =>
            {
                // The token is read back from the argument array, but id is captured from the
                // enclosing parameter by the closure. Changing the id slot of the array therefore
                // has no effect on what is sent.
                return base.Channel.BeginDeleteBuffetItem((byte[])(a[0]), id, b, c);
            }
            , n =>
            {
                // Nothing assigns this local, so slot 1 of the results array is always null.
                Item itemReturned = null;
                var result = base.Channel.EndDeleteBuffetItem(n);
                // Result goes at index 0, the position every SetValues override below reads it
                // from.
                object[] results = new object[] { result, itemReturned };
                return results;
            }
            , DeleteBuffetItemCompleted
            , userState
            , new object[] { token, id });
        }

        /// <summary>
        /// Forwards straight to the channel. The IAsyncResult returned here must be passed to
        /// EndDeleteBuffetItem to collect the Result.
        /// </summary>
        public IAsyncResult BeginDeleteBuffetItem(byte[] token, int id, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteBuffetItem(token, id, callback, asyncState);
        }

        /// <summary>
        /// Completes a call started by BeginDeleteBuffetItem. Under the asynchronous programming
        /// model, an error raised during the call surfaces here rather than at Begin.
        /// </summary>
        public Result EndDeleteBuffetItem(IAsyncResult result)
        {
            return base.Channel.EndDeleteBuffetItem(result);
        }

        #endregion
        #region InsertBuffetPurchaseTransaction

        /// <summary>
        /// The Async method passes this event to InvokeAsync as its delegate value at the moment of
        /// the call. Delegates are immutable, so handlers must be attached before
        /// InsertBuffetPurchaseTransactionAsync runs; a handler added afterwards is not part of the
        /// delegate InvokeAsync received.
        /// </summary>
        public event EventHandler<InsertBuffetPurchaseTransactionCompletedEventArgs> InsertBuffetPurchaseTransactionCompleted;
        /// <summary>
        /// Blocks the calling thread until the server returns its Result.
        /// </summary>
        public Result InsertBuffetPurchaseTransaction(byte[] token, BuffetPurchaseFactor buffetPurchaseFactor, List<BuffetPurchaseDetail> purchaseDetailsList)
        {
            return base.Channel.InsertBuffetPurchaseTransaction(token, buffetPurchaseFactor, purchaseDetailsList);
        }

        /// <summary>
        /// The factor and detail list go into the argument array as references, not copies, and the
        /// begin lambda casts them back from indexes 1 and 2.
        /// </summary>
        public void InsertBuffetPurchaseTransactionAsync(byte[] token, BuffetPurchaseFactor buffetPurchaseFactor, List<BuffetPurchaseDetail> purchaseDetailsList, object userState = null)
        {
            InvokeAsync<InsertBuffetPurchaseTransactionCompletedEventArgs>(
            (a, b, c) =>
            {
                // Each cast must match the type packed at that index when the argument array is
                // built at the end of the call. A mismatch throws InvalidCastException when the
                // begin lambda runs.
                return base.Channel.BeginInsertBuffetPurchaseTransaction(
                                                    (byte[])(a[0]),
                                                    (BuffetPurchaseFactor)(a[1]),
                                                    (List<BuffetPurchaseDetail>)a[2],
                                                    b,
                                                    c);
            }
            , n =>
            {
                // Only a Result comes back, so the results array has a single slot.
                var result = base.Channel.EndInsertBuffetPurchaseTransaction(n);
                object[] results = new object[] { result };
                return results;
            }
            , InsertBuffetPurchaseTransactionCompleted
            , userState
            , new object[] { token, buffetPurchaseFactor, purchaseDetailsList });
        }

        /// <summary>
        /// Forwards directly to the channel; pair it with EndInsertBuffetPurchaseTransaction using
        /// the returned IAsyncResult.
        /// </summary>
        public IAsyncResult BeginInsertBuffetPurchaseTransaction(byte[] token, BuffetPurchaseFactor buffetPurchaseFactor, List<BuffetPurchaseDetail> purchaseDetailsList, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginInsertBuffetPurchaseTransaction(token, buffetPurchaseFactor, purchaseDetailsList, callback, asyncState);
        }

        /// <summary>
        /// Returns the Result of the call that the given IAsyncResult belongs to.
        /// </summary>
        public Result EndInsertBuffetPurchaseTransaction(IAsyncResult result)
        {
            return base.Channel.EndInsertBuffetPurchaseTransaction(result);
        }

        #endregion
        #region EditBuffetPurchaseTransaction

        /// <summary>
        /// Handlers receive the Result and the edited factor and detail list that the end lambda
        /// packs into slots 0 to 2.
        /// </summary>
        public event EventHandler<EditBuffetPurchaseTransactionCompletedEventArgs> EditBuffetPurchaseTransactionCompleted;
        /// <summary>
        /// The factor and detail list are passed by ref, so after the call the caller's variables
        /// hold whatever the channel writes back through them. The original transaction travels by
        /// value alongside them.
        /// </summary>
        public Result EditBuffetPurchaseTransaction(byte[] token, ref BuffetPurchaseFactor buffetPurchaseFactor, ref List<BuffetPurchaseDetail> editedPurchaseDetailsList, BuffetPurchaseFactor originalBuffetPurchaseTransaction)
        {
            return base.Channel.EditBuffetPurchaseTransaction(token, ref buffetPurchaseFactor, ref editedPurchaseDetailsList, originalBuffetPurchaseTransaction);
        }

        /// <summary>
        /// The factor and list are declared ref, but this method only copies them into the argument
        /// array and never assigns them, so the caller's variables stay as they were. The edited
        /// values arrive instead in slots 1 and 2 of the results array handed to the completion
        /// event.
        /// </summary>
        public void EditBuffetPurchaseTransactionAsync(byte[] token, ref BuffetPurchaseFactor buffetPurchaseFactor, ref List<BuffetPurchaseDetail> editedPurchaseDetailsList, BuffetPurchaseFactor originalBuffetPurchaseTransaction, object userState = null)
        {
            InvokeAsync<EditBuffetPurchaseTransactionCompletedEventArgs>(
            (a, b, c) =>
            {
                // These are copied into locals because a ref argument must be a variable, and a
                // cast element of an object array is not one. Anything the channel writes to these
                // locals at Begin is discarded.
                var invFactor = (BuffetPurchaseFactor)a[1];
                var purchaseLinesList = (List<BuffetPurchaseDetail>)a[2];

                return base.Channel.BeginEditBuffetPurchaseTransaction((byte[])(a[0]), ref invFactor, ref purchaseLinesList, ((BuffetPurchaseFactor)a[3]), b, c);
            }
            , n =>
            {
                // Both start as null and are filled by the End call through ref. These values, not
                // the ones sent at Begin, become slots 1 and 2 of the results.
                BuffetPurchaseFactor editedPurchaseFactor = null;
                List<BuffetPurchaseDetail> editedPurchaseDetailsList = null;
                var result = base.Channel.EndEditBuffetPurchaseTransaction(ref editedPurchaseFactor, ref editedPurchaseDetailsList, n);
                // Layout: Result at 0, edited factor at 1, edited detail list at 2.
                object[] results = new object[] { result, editedPurchaseFactor, editedPurchaseDetailsList };
                return results;
            }
            , EditBuffetPurchaseTransactionCompleted
            , userState
            , new object[] { token, buffetPurchaseFactor, editedPurchaseDetailsList, originalBuffetPurchaseTransaction });
        }

        /// <summary>
        /// Unlike the Async form, this forwards the caller's own variables by ref, so anything the
        /// channel writes to them at Begin reaches the caller.
        /// </summary>
        public IAsyncResult BeginEditBuffetPurchaseTransaction(byte[] token, ref BuffetPurchaseFactor buffetPurchaseFactor, ref List<BuffetPurchaseDetail> editedPurchaseDetailsList, BuffetPurchaseFactor originalBuffetPurchaseTransaction, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginEditBuffetPurchaseTransaction(token, ref buffetPurchaseFactor, ref editedPurchaseDetailsList, originalBuffetPurchaseTransaction, callback, asyncState);
        }

        /// <summary>
        /// The ref arguments come before the IAsyncResult, following the channel's End signature,
        /// and receive the edited factor and list when the call completes.
        /// </summary>
        public Result EndEditBuffetPurchaseTransaction(ref BuffetPurchaseFactor buffetPurchaseFactor, ref List<BuffetPurchaseDetail> editedPurchaseDetailsList, IAsyncResult result)
        {
            return base.Channel.EndEditBuffetPurchaseTransaction(ref buffetPurchaseFactor, ref editedPurchaseDetailsList, result);
        }

        #endregion
        #region GetBuffetPurchaseTransactions

        /// <summary>
        /// Handlers receive the Result at slot 0 and the matching transaction list at slot 1.
        /// </summary>
        public event EventHandler<GetBuffetPurchaseTransactionsCompletedEventArgs> GetBuffetPurchaseTransactionsCompleted;
        /// <summary>
        /// Every filter is sent exactly as given. The out list is assigned by the channel method
        /// before it returns normally, as out requires.
        /// </summary>
        public Result GetBuffetPurchaseTransactions(byte[] token,
                                             string customerFirstName,
                                             string customerLastName,
                                             int? cardId,
                                             DateTime? fromDateTime,
                                             DateTime? toDateTime,
                                             out List<BuffetPurchaseFactor> purchaseTransactionList)
        {
            return base.Channel.GetBuffetPurchaseTransactions(token, customerFirstName, customerLastName, cardId, fromDateTime, toDateTime, out purchaseTransactionList);
        }

        /// <summary>
        /// Every filter defaults to null, so callers can name only the ones they use. The values
        /// are boxed into the argument array in the order token, first name, last name, card id,
        /// from, to.
        /// </summary>
        public void GetBuffetPurchaseTransactionsAsync(byte[] token,
                                             string customerFirstName = null,
                                             string customerLastName = null,
                                             int? cardId = null,
                                             DateTime? fromDateTime = null,
                                             DateTime? toDateTime = null,
                                             object userState = null)
        {
            InvokeAsync<GetBuffetPurchaseTransactionsCompletedEventArgs>(
            (a, b, c) =>
            {
                // A null int? or DateTime? boxes to a null reference, and casting that back to the
                // nullable type gives null again, so absent filters survive the round trip. For
                // example, cardId 5 is boxed as an int and (int?)(a[3]) yields 5.
                return base.Channel.BeginGetBuffetPurchaseTransactions(
                    (byte[])(a[0]),
                    (string)(a[1]),
                    (string)(a[2]),
                    (int?)(a[3]),
                    (DateTime?)(a[4]),
                    (DateTime?)(a[5]),
                    b,
                    c);
            }
            , n =>
            {
                // Left unassigned here because out guarantees the End call assigns it before it is
                // read.
                List<BuffetPurchaseFactor> purchaseTransactionList;
                var result = base.Channel.EndGetBuffetPurchaseTransactions(out purchaseTransactionList, n);
                // Layout: Result at 0, transaction list at 1.
                object[] results = new object[] { result, purchaseTransactionList };
                return results;
            }
            , GetBuffetPurchaseTransactionsCompleted
            , userState
            , new object[] { token, customerFirstName, customerLastName, cardId, fromDateTime, toDateTime });
        }

        /// <summary>
        /// Same parameter order as the blocking call, with the callback and state appended.
        /// </summary>
        public IAsyncResult BeginGetBuffetPurchaseTransactions(byte[] token,
                                             string customerFirstName,
                                             string customerLastName,
                                             int? cardId,
                                             DateTime? fromDateTime,
                                             DateTime? toDateTime,
                                             AsyncCallback callback,
                                             object asyncState)
        {
            return base.Channel.BeginGetBuffetPurchaseTransactions(token, customerFirstName, customerLastName, cardId, fromDateTime, toDateTime, callback, asyncState);
        }

        /// <summary>
        /// The out list comes before the IAsyncResult and is filled when the call completes.
        /// </summary>
        public Result EndGetBuffetPurchaseTransactions(out List<BuffetPurchaseFactor> purchaseTransactionList, IAsyncResult result)
        {
            return base.Channel.EndGetBuffetPurchaseTransactions(out purchaseTransactionList, result);
        }

        #endregion
        #region GetPurchaseTransactionDetailsList

        /// <summary>
        /// Handlers receive the Result at slot 0 and the detail lines at slot 1.
        /// </summary>
        public event EventHandler<GetPurchaseTransactionDetailsListCompletedEventArgs> GetPurchaseTransactionDetailsListCompleted;
        /// <summary>
        /// Fetches the detail lines for one transaction id through the out list.
        /// </summary>
        public Result GetPurchaseTransactionDetailsList(byte[] token, int id, out List<BuffetPurchaseDetail> purchaseDetailsList)
        {
            return base.Channel.GetPurchaseTransactionDetailsList(token, id, out purchaseDetailsList);
        }

        /// <summary>
        /// Packs the token and the id, which is boxed as an int at index 1.
        /// </summary>
        public void GetPurchaseTransactionDetailsListAsync(byte[] token, int id, object userState = null)
        {
            InvokeAsync<GetPurchaseTransactionDetailsListCompletedEventArgs>(
            (a, b, c) =>
            {
                // (int)(a[1]) unboxes the id, which throws if that slot holds null or any type
                // other than a boxed int.
                return base.Channel.BeginGetPurchaseTransactionDetailsList((byte[])(a[0]), (int)(a[1]), b, c);
            }
            , n =>
            {
                List<BuffetPurchaseDetail> purchaseDetailsList;
                // The out list is assigned by the End call and then becomes slot 1 of the results.
                var result = base.Channel.EndGetPurchaseTransactionDetailsList(out purchaseDetailsList, n);
                object[] results = new object[] { result, purchaseDetailsList };
                return results;
            }
            , GetPurchaseTransactionDetailsListCompleted
            , userState
            , new object[] { token, id });
        }

        /// <summary>
        /// Forwards directly to the channel.
        /// </summary>
        public IAsyncResult BeginGetPurchaseTransactionDetailsList(byte[] token, int id, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetPurchaseTransactionDetailsList(token, id, callback, asyncState);
        }

        /// <summary>
        /// The out list receives the detail lines once the matching Begin call completes.
        /// </summary>
        public Result EndGetPurchaseTransactionDetailsList(out List<BuffetPurchaseDetail> purchaseDetailsList, IAsyncResult result)
        {
            return base.Channel.EndGetPurchaseTransactionDetailsList(out purchaseDetailsList, result);
        }

        #endregion
        #region DeletePurchaseTransaction

        /// <summary>
        /// Handlers receive a single-slot results array holding only the Result.
        /// </summary>
        public event EventHandler<DeletePurchaseTransactionCompletedEventArgs> DeletePurchaseTransactionCompleted;

        /// <param name="token">Authentication Token</param>
        /// <param name="id">Selected Purchase Transaction</param>
        /// <returns>Server result status</returns>
        public Result DeletePurchaseTransaction(byte[] token, int id)
        {
            // Blocks until the server returns its Result.
            return base.Channel.DeletePurchaseTransaction(token, id);
        }

        /// <summary>
        /// Packs the token and boxed id; completion is reported through
        /// DeletePurchaseTransactionCompleted with userState.
        /// </summary>
        public void DeletePurchaseTransactionAsync(byte[] token, int id, object userState = null)
        {
            InvokeAsync<DeletePurchaseTransactionCompletedEventArgs>(
            (a, b, c) =>
            {
                // Slot 1 must hold a boxed int for the (int) unboxing to succeed.
                return base.Channel.BeginDeletePurchaseTransaction((byte[])(a[0]), (int)(a[1]), b, c);
            }
            , n =>
            {
                // Only a Result is returned, so there is nothing else to pack.
                var result = base.Channel.EndDeletePurchaseTransaction(n);
                object[] results = new object[] { result };
                return results;
            }
            , DeletePurchaseTransactionCompleted
            , userState
            , new object[] { token, id });
        }

        /// <param name="token">Authentication Token</param>
        /// <param name="id">Selected Purchase Transaction Id</param>
        public IAsyncResult BeginDeletePurchaseTransaction(byte[] token, int id, AsyncCallback callback, object asyncState)
        {
            // Forwards directly to the channel.
            return base.Channel.BeginDeletePurchaseTransaction(token, id, callback, asyncState);
        }

        /// <returns>Server result status</returns>
        public Result EndDeletePurchaseTransaction(IAsyncResult result)
        {
            // Must receive the IAsyncResult from BeginDeletePurchaseTransaction.
            return base.Channel.EndDeletePurchaseTransaction(result);
        }

        #endregion
        #region GetBuffetPurchaseTransactionsBySerialNumber

        /// <summary>
        /// Handlers receive the Result, the factor and the detail list at slots 0, 1 and 2.
        /// </summary>
        public event EventHandler<GetBuffetPurchaseTransactionsBySerialNumberCompletedEventArgs> GetBuffetPurchaseTransactionsBySerialNumberCompleted;
        /// <summary>
        /// بازیابی دقیق لیست مبایع بر حسب سریال
        /// </summary>
        /// <param name="token">توکن مقدار دهی شده با ورود به سیستم</param>
        /// <param name="serialNumber">سریال مبایع</param>
        /// <param name="buffetPurchaseFactor">مبایع بازیابی شده از پایگاه داده</param>
        /// <param name="buffetPurchaseDetailsList">جزئیات مبایع موردنظر</param>
        public Result GetBuffetPurchaseTransactionsBySerialNumber(byte[] token, string serialNumber, out BuffetPurchaseFactor buffetPurchaseFactor, out List<BuffetPurchaseDetail> buffetPurchaseDetailsList)
        {
            // Both out values are assigned by the channel, so one round trip returns the factor
            // together with its detail lines.
            return base.Channel.GetBuffetPurchaseTransactionsBySerialNumber(token, serialNumber, out buffetPurchaseFactor, out buffetPurchaseDetailsList);
        }

        /// <summary>
        /// Only the token and serial number are sent; both values to be retrieved come back in the
        /// results array.
        /// </summary>
        public void GetBuffetPurchaseTransactionsBySerialNumberAsync(byte[] token, string serialNumber, object userState = null)
        {
            InvokeAsync<GetBuffetPurchaseTransactionsBySerialNumberCompletedEventArgs>(
            (a, b, c) =>
            {
                // The serial number is cast back from slot 1 as a string, so a null serial passes
                // through as null.
                return base.Channel.BeginGetBuffetPurchaseTransactionsBySerialNumber((byte[])(a[0]), (string)(a[1]), b, c);
            }
            , n =>
            {
                // Both locals are filled by the End call through out before being packed.
                BuffetPurchaseFactor buffetPurchaseFactor;
                List<BuffetPurchaseDetail> buffetPurchaseDetailsList;
                var result = base.Channel.EndGetBuffetPurchaseTransactionsBySerialNumber(out buffetPurchaseFactor, out buffetPurchaseDetailsList, n);
                // Layout: Result at 0, factor at 1, detail list at 2.
                object[] results = new object[] { result, buffetPurchaseFactor, buffetPurchaseDetailsList };
                return results;
            }
            , GetBuffetPurchaseTransactionsBySerialNumberCompleted
            , userState
            , new object[] { token, serialNumber });
        }

        /// <summary>
        /// Forwards directly to the channel.
        /// </summary>
        public IAsyncResult BeginGetBuffetPurchaseTransactionsBySerialNumber(byte[] token, string serialNumber, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetBuffetPurchaseTransactionsBySerialNumber(token, serialNumber, callback, asyncState);
        }

        /// <summary>
        /// The two out parameters come first and the IAsyncResult last, in the order of the
        /// channel's End signature.
        /// </summary>
        public Result EndGetBuffetPurchaseTransactionsBySerialNumber(out BuffetPurchaseFactor buffetPurchaseFactor, out List<BuffetPurchaseDetail> buffetPurchaseDetailsList, IAsyncResult result)
        {
            return base.Channel.EndGetBuffetPurchaseTransactionsBySerialNumber(out buffetPurchaseFactor, out buffetPurchaseDetailsList, result);
        }

        #endregion
        #region BuffetPurchaseTransactionPrint

        /// <summary>
        /// Handlers receive a single-slot results array holding only the Result.
        /// </summary>
        public event EventHandler<BuffetPurchaseTransactionPrintCompletedEventArgs> BuffetPurchaseTransactionPrintCompleted;
        /// <summary>
        /// cardId and printerId are plain ints, while customerId is nullable and may be sent as
        /// null.
        /// </summary>
        public Result BuffetPurchaseTransactionPrint(byte[] token, int cardId, int printerId, int? customerId)
        {
            return base.Channel.BuffetPurchaseTransactionPrint(token, cardId, printerId, customerId);
        }

        /// <summary>
        /// Packs the token, the two ints and the nullable customer id at indexes 0 to 3.
        /// </summary>
        public void BuffetPurchaseTransactionPrintAsync(byte[] token, int cardId, int printerId, int? customerId, object userState = null)
        {
            InvokeAsync<BuffetPurchaseTransactionPrintCompletedEventArgs>(
            (a, b, c) =>
            {
                // Slots 1 and 2 are unboxed with (int) and so must hold boxed ints, while slot 3
                // uses (int?) and so also accepts null.
                return base.Channel.BeginBuffetPurchaseTransactionPrint((byte[])(a[0]), (int)(a[1]), (int)(a[2]), (int?)(a[3]), b, c);
            }
            , n =>
            {
                // Only a Result comes back.
                var result = base.Channel.EndBuffetPurchaseTransactionPrint(n);
                object[] results = new object[] { result };
                return results;
            }
            , BuffetPurchaseTransactionPrintCompleted
            , userState
            , new object[] { token, cardId, printerId, customerId });
        }

        /// <summary>
        /// Forwards directly to the channel with the same argument order.
        /// </summary>
        public IAsyncResult BeginBuffetPurchaseTransactionPrint(byte[] token, int cardId, int printerId, int? customerId, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginBuffetPurchaseTransactionPrint(token, cardId, printerId, customerId, callback, asyncState);
        }

        /// <summary>
        /// Returns the Result of the matching Begin call.
        /// </summary>
        public Result EndBuffetPurchaseTransactionPrint(IAsyncResult result)
        {
            return base.Channel.EndBuffetPurchaseTransactionPrint(result);
        }

        #endregion
        #region GetBuffetItemTransactionReport

        /// <summary>
        /// Handlers receive the Result at slot 0 and the report rows at slot 1.
        /// </summary>
        public event EventHandler<GetBuffetItemTransactionReportCompletedEventArgs> GetBuffetItemTransactionReportCompleted;
        /// <summary>
        /// Each end of the date range is nullable and is passed through unchanged.
        /// </summary>
        public Result GetBuffetItemTransactionReport(byte[] token, DateTime? formDate, DateTime? toDate, out List<ItemTransactionDenotativeReport> itemTransactions)
        {
            return base.Channel.GetBuffetItemTransactionReport(token, formDate, toDate, out itemTransactions);
        }

        /// <summary>
        /// The caller's state parameter is named State here. It plays the role userState has in the
        /// other Async methods and reaches InvokeAsync as the fourth argument.
        /// </summary>
        public void GetBuffetItemTransactionReportAsync(byte[] token, DateTime? formDate, DateTime? toDate, object State = null)
        {
            InvokeAsync<GetBuffetItemTransactionReportCompletedEventArgs>(
            (a, b, c) =>
            {
                // Both dates are cast back with (DateTime?), so a null date stays null.
                return base.Channel.BeginGetBuffetItemTransactionReport((byte[])(a[0]), (DateTime?)(a[1]), (DateTime?)(a[2]), b, c);
            }
            , n =>
            {
                List<ItemTransactionDenotativeReport> itemTransactions;
                // The out list is filled by the End call.
                var result = base.Channel.EndGetBuffetItemTransactionReport(out itemTransactions, n);
                // Layout: Result at 0, report rows at 1.
                object[] results = new object[] { result, itemTransactions };
                return results;
            }
            , GetBuffetItemTransactionReportCompleted
            , State
            , new object[] { token, formDate, toDate });
        }

        /// <summary>
        /// Forwards directly to the channel.
        /// </summary>
        public IAsyncResult BeginGetBuffetItemTransactionReport(byte[] token, DateTime? formDate, DateTime? toDate, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetBuffetItemTransactionReport(token, formDate, toDate, callback, asyncState);
        }

        /// <summary>
        /// The out list comes before the IAsyncResult, as in the channel's End signature.
        /// </summary>
        public Result EndGetBuffetItemTransactionReport(out List<ItemTransactionDenotativeReport> itemTransactions, IAsyncResult result)
        {
            return base.Channel.EndGetBuffetItemTransactionReport(out itemTransactions, result);
        }

        #endregion
        #region CheckBuffetLicense

        /// <summary>
        /// Handlers receive a single-slot results array holding only the Result.
        /// </summary>
        public event EventHandler<CheckBuffetLicenseCompletedEventArgs> CheckBuffetLicenseCompleted;
        /// <summary>
        /// Sends only the token and returns the server's Result.
        /// </summary>
        public Result CheckBuffetLicense(byte[] token)
        {
            return base.Channel.CheckBuffetLicense(token);
        }

        /// <summary>
        /// Packs only the token, at index 0.
        /// </summary>
        public void CheckBuffetLicenseAsync(byte[] token, object userState = null)
        {
            InvokeAsync<CheckBuffetLicenseCompletedEventArgs>(
            (a, b, c) =>
            {
                // Only slot 0 is read, so the argument array needs just one element.
                return base.Channel.BeginCheckBuffetLicense((byte[])(a[0]), b, c);
            }
            , n =>
            {
                // Only a Result comes back.
                var result = base.Channel.EndCheckBuffetLicense(n);
                object[] results = new object[] { result };
                return results;
            }
            , CheckBuffetLicenseCompleted
            , userState
            , new object[] { token });
        }

        /// <summary>
        /// Forwards directly to the channel.
        /// </summary>
        public IAsyncResult BeginCheckBuffetLicense(byte[] token, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCheckBuffetLicense(token, callback, asyncState);
        }

        /// <summary>
        /// Returns the Result of the matching Begin call.
        /// </summary>
        public Result EndCheckBuffetLicense(IAsyncResult result)
        {
            return base.Channel.EndCheckBuffetLicense(result);
        }

        #endregion

        #endregion

        #region Arguments

        #region LoginCompletedEventArgs

        /// <summary>
        /// Reads login results as Result at index 0, token bytes at 1 and user at 2. The array
        /// passed to SetValues must have at least three slots in that order, or the indexing or
        /// casts throw.
        /// </summary>
        public class LoginCompletedEventArgs : OperationCompletedEventArgs
        {
            /// <summary>
            /// Assigned only inside SetValues. Result, by contrast, has a public setter, so a
            /// handler can overwrite it.
            /// </summary>
            public byte[] Token { get; private set; }
            public User User { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Token = (byte[])results[1];
                User = (User)results[2];
            }
        }

        #endregion
        #region LogoutCompletedEventArgs

        /// <summary>
        /// Reads only index 0, so a results array with extra slots still works.
        /// </summary>
        public class LogoutCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
            }
        }

        #endregion
        #region GetIncompleteTrafficCompletedEventArgs

        /// <summary>
        /// Reads the Result into ReturnedValue at index 0 and the traffic list at index 1.
        /// </summary>
        public class GetIncompleteTrafficCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<IncompleteTrafficDataModel> IncompleteTrafficList { get; private set; }
            public Result ReturnedValue { get; set; }

            protected override void SetValues(object[] results)
            {
                ReturnedValue = (Result)results[0];
                IncompleteTrafficList = (List<IncompleteTrafficDataModel>)results[1];
            }
        }

        #endregion
        #region RegisterExitTransactionCompletedEventArgs

        /// <summary>
        /// A single-slot layout in which only the Result is read, into ReturnedValue.
        /// </summary>
        public class RegisterExitTransactionCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result ReturnedValue { get; set; }

            protected override void SetValues(object[] results)
            {
                ReturnedValue = (Result)results[0];
            }
        }

        #endregion

        #region GetAllRelayDetailsCompletedEventArgs

        /// <summary>
        /// Reads ReturnedValue at index 0 and relayDetailsList at index 1. The list can be set only
        /// inside the class.
        /// </summary>
        public class GetAllRelayDetailsCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<RelayDetailsDataModel> relayDetailsList { get; private set; }
            public Result ReturnedValue { get; set; }

            protected override void SetValues(object[] results)
            {
                ReturnedValue = (Result)results[0];
                relayDetailsList = (List<RelayDetailsDataModel>)results[1];
            }
        }

        #endregion
        #region GetRelayDetailsByIdCompletedEventArgs

        /// <summary>
        /// Reads the Result at index 0 and the relay details list at index 1.
        /// </summary>
        public class GetRelayDetailsByIdCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<RelayDetailsDataModel> RelayDetailsList { get; private set; }
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                RelayDetailsList = (List<RelayDetailsDataModel>)results[1];
            }
        }

        #endregion
        #region AddRelayDetailCompletedEventArgs

        /// <summary>
        /// RelayIndex is read with (int?), so a null in slot 1 gives a null index rather than an
        /// exception.
        /// </summary>
        public class AddRelayDetailCompletedEventArgs : OperationCompletedEventArgs
        {
            public int? RelayIndex { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                RelayIndex = (int?)results[1];
            }
        }

        #endregion
        #region EditRelayDetailsEventArgs

        /// <summary>
        /// Reads the Result at 0 and the relay detail at 1. Here both properties have public
        /// setters.
        /// </summary>
        public class EditRelayDetailsEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public RelayDetailsDataModel RelayDetail { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                RelayDetail = (RelayDetailsDataModel)results[1];
            }
        }

        #endregion

        #region GetAllItemCardsCompletedEventArgs

        /// <summary>
        /// Reads ReturnedValue at index 0 and itemCardsList at index 1.
        /// </summary>
        public class GetAllItemCardsCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<ItemCardsDataModel> itemCardsList { get; private set; }
            public Result ReturnedValue { get; set; }

            protected override void SetValues(object[] results)
            {
                ReturnedValue = (Result)results[0];
                itemCardsList = (List<ItemCardsDataModel>)results[1];
            }
        }

        #endregion
        #region GetItemCardsByRelayIdCompletedEventArgs

        /// <summary>
        /// Same two-slot layout as GetAllItemCardsCompletedEventArgs: Result, then item cards list.
        /// </summary>
        public class GetItemCardsByRelayIdCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<ItemCardsDataModel> itemCardsList { get; private set; }
            public Result ReturnedValue { get; set; }

            protected override void SetValues(object[] results)
            {
                ReturnedValue = (Result)results[0];
                itemCardsList = (List<ItemCardsDataModel>)results[1];
            }
        }

        #endregion
        #region GetRelayInfoByDeviceTypeCompletedEventArgs

        /// <summary>
        /// Reads ReturnedValue at index 0 and relayInfoList at index 1.
        /// </summary>
        public class GetRelayInfoByDeviceTypeCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<RelayInfoDataModel> relayInfoList { get; private set; }
            public Result ReturnedValue { get; set; }

            protected override void SetValues(object[] results)
            {
                ReturnedValue = (Result)results[0];
                relayInfoList = (List<RelayInfoDataModel>)results[1];
            }
        }

        #endregion
        #region GetItemCardsByItemIdCompletedEventArgs

        /// <summary>
        /// Same two-slot layout: Result, then item cards list.
        /// </summary>
        public class GetItemCardsByItemIdCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<ItemCardsDataModel> itemCardsList { get; private set; }
            public Result ReturnedValue { get; set; }

            protected override void SetValues(object[] results)
            {
                ReturnedValue = (Result)results[0];
                itemCardsList = (List<ItemCardsDataModel>)results[1];
            }
        }

        #endregion

        #region GetItemsCompletedEventArgs

        /// <summary>
        /// Reads the Result at index 0 and the items list at index 1.
        /// </summary>
        public class GetItemsCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<Item> Items { get; private set; }
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Items = (List<Item>)results[1];
            }
        }

        #endregion
        #region AddItemCompletedEventArgs

        /// <summary>
        /// ItemID is read with (int?), so a null in slot 1 gives a null id rather than an
        /// exception.
        /// </summary>
        public class AddItemCompletedEventArgs : OperationCompletedEventArgs
        {
            public int? ItemID { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                ItemID = (int?)results[1];
            }
        }

        #endregion
        #region EditItemCompletedEventArgs

        /// <summary>
        /// Three-slot layout: Result, edited item, then the item's cards list.
        /// </summary>
        public class EditItemCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public Item Item { get; set; }

            public List<ItemCardsDataModel> ItemCards { get; private set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Item = (Item)results[1];
                ItemCards = (List<ItemCardsDataModel>)results[2];
            }
        }

        #endregion
        #region RemoveItemCompletedEventArgs

        /// <summary>
        /// Reads the Result at 0 and the item at 1.
        /// </summary>
        public class RemoveItemCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public Item Item { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Item = (Item)results[1];
            }
        }

        #endregion
        #region ItemChangeStatusCompletedEventArgs

        /// <summary>
        /// Reads only the Result at index 0.
        /// </summary>
        public class ItemChangeStatusCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
            }
        }

        #endregion

        #region GetGroupsCompletedEventArgs

        /// <summary>
        /// Reads the Result at index 0 and the groups list at index 1.
        /// </summary>
        public class GetGroupsCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<Group> Groups { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Groups = (List<Group>)results[1];
            }
        }

        #endregion
        #region SetItemsGroupCompletedEventArgs

        /// <summary>
        /// Reads only the Result at index 0.
        /// </summary>
        public class SetItemsGroupCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
            }
        }

        #endregion

        #region GetDevicesCompletedEventArgs

        /// <summary>
        /// Reads the Result at index 0 and the devices list at index 1.
        /// </summary>
        public class GetDevicesCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<Device> Devices { get; private set; }
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Devices = (List<Device>)results[1];
            }
        }

        #endregion
        #region AddDeviceCompletedEventArgs

        /// <summary>
        /// DeviceID is unboxed with (int), so slot 1 must hold a boxed int. A null there throws,
        /// unlike the (int?) reads in AddItemCompletedEventArgs and
        /// AddRelayDetailCompletedEventArgs.
        /// </summary>
        public class AddDeviceCompletedEventArgs : OperationCompletedEventArgs
        {
            public int DeviceID { get; private set; }
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                DeviceID = (int)results[1];
            }
        }

        #endregion
        #region EditDeviceCompletedEventArgs

        /// <summary>
        /// Three-slot layout: Result, edited device, then its relay details list.
        /// </summary>
        public class EditDeviceCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }
            public Device Device { get; set; }
            public List<RelayDetailsDataModel> RelayDetailsList { get; private set; }
            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Device = (Device)results[1];
                RelayDetailsList = (List<RelayDetailsDataModel>)results[2];
            }
        }

        #endregion
        #region RemoveDeviceCompletedEventArgs

        /// <summary>
        /// Reads the Result at 0 and the device at 1.
        /// </summary>
        public class RemoveDeviceCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }
            public Device Device { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Device = (Device)results[1];
            }
        }

        #endregion
        #region GetDeviceItemsCompletedEventArgs

        /// <summary>
        /// Reads the Result at index 0 and the device's items list at index 1.
        /// </summary>
        public class GetDeviceItemsCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<Item> Items { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Items = (List<Item>)results[1];
            }
        }

        #endregion
        #region GetDeviceCategoriesCompletedEventArgs

        /// <summary>
        /// Reads the Result at index 0 and the device categories at index 1.
        /// </summary>
        public class GetDeviceCategoriesCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<DeviceCategory> DeviceCategories { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                DeviceCategories = (List<DeviceCategory>)results[1];
            }
        }

        #endregion
        #region GetDeviceTypesCompletedEventArgs

        /// <summary>
        /// Reads the Result at index 0 and the device types at index 1.
        /// </summary>
        public class GetDeviceTypesCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<DeviceType> DeviceTypes { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                DeviceTypes = (List<DeviceType>)results[1];
            }
        }

        #endregion

        #region GetAccessesCompletedEventArgs

        /// <summary>
        /// Reads the Result at index 0 and the accesses list at index 1.
        /// </summary>
        public class GetAccessesCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<Access> Accesses { get; private set; }
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Accesses = (List<Access>)results[1];
            }
        }

        #endregion
        #region GetAccessTemplatesCompletedEventArgs

        public partial class GetAccessTemplatesCompletedEventArgs : OperationCompletedEventArgs
        {
            /// <summary>
            /// The templates list can be assigned only from within the class.
            /// </summary>
            public List<AccessTemplate> AccessTemplates { get; private set; }
        }

        #endregion

        #endregion
    }
}
