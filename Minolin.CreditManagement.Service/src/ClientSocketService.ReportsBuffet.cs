/*
 * Exposes report, discount, print, activation, buffet item and buffet purchase operations of the
 * client socket contract by handing each call to a subscriber of a matching public event. Each
 * operation checks whether its event has a handler. If so, it packs the call's parameters into a
 * dedicated event-args object, adding the current method's reflection info in all but one
 * operation, and raises the event synchronously. It then copies any out or ref results and the
 * status back from that same object. With no handler, the operation returns Result.NullArgument
 * and sets its out values to null, so results exist only as far as handlers wired before a call
 * fill them in.
 */
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Minolin.CreditManagement.Service
{
    public partial class ClientSocketService : WcfSingletonService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        /// <summary>
        /// The query itself is done by whoever subscribes. With several subscribers, all run in
        /// turn against one args object, so the caller receives whatever values the last writer
        /// left there.
        /// </summary>
        public event EventHandler<OnGetChargeTransactionEventArgs> OnGetChargeTransaction;

        /// <summary>
        /// Explicit interface implementation, so it can be called only through an IClientSocket
        /// reference and not as a public member of the class. The same holds for every operation
        /// below.
        /// </summary>
        Result IClientSocket.GetChargeTransaction(byte[] token, int? cardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, out List<ChargeTransaction> chargeTransactions)
        {
            // Raising an event that has no subscribers would throw NullReferenceException. This
            // check sends that case to the NullArgument status instead.
            if (OnGetChargeTransaction != null)
            {
                // GetCurrentMethod gives the handler this interface method's reflection info
                // beside the raw filters. Each nullable filter goes through unchanged, so a null
                // fromAmount, for example, reaches the handler as null and the handler decides
                // what it means.
                var args = new OnGetChargeTransactionEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, cardID, fromDateTime, toDateTime, fromAmount, toAmount, customerFullName, userFullName);
                OnGetChargeTransaction(this, args);
                // The list is read only after every handler has returned. A handler that never
                // sets it leaves the caller with whatever the args object holds by default.
                chargeTransactions = args.ChargeTransactions;
                return args.ReturnValue;
            }
            // An out parameter must be assigned on every path. Here it is set to null, so callers
            // get a null list rather than an empty one, together with NullArgument.
            chargeTransactions = null;
            // NullArgument here means no handler is subscribed, not that an argument was null.
            // Even a call with every argument supplied gets it while the event is unwired.
            return Result.NullArgument;
        }

        public event EventHandler<OnSetCallBackEventArgs> OnSetCallBack;

        /// <summary>
        /// Unlike most operations in this class, SetCallBack takes no token. readerID and address
        /// reach the handler as given, and only a status comes back.
        /// </summary>
        Result IClientSocket.SetCallBack(int? readerID, string address)
        {
            if (OnSetCallBack != null)
            {
                var args = new OnSetCallBackEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), readerID, address);
                OnSetCallBack(this, args);
                return args.ReturnValue;
            }
            return Result.NullArgument;
        }

        public event EventHandler<OnGetLogsEventArgs> OnGetLogs;

        /// <summary>
        /// All filters here are nullable, so any combination of user, action, entity and date
        /// bounds, including none, is passed on for the handler to interpret.
        /// </summary>
        Result IClientSocket.GetLogs(byte[] token, int? userID, int? actionID, int? entityID, DateTime? fromDateTime, DateTime? toDateTime, out List<Log> logs)
        {
            if (OnGetLogs != null)
            {
                var args = new OnGetLogsEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, userID, actionID, entityID, fromDateTime, toDateTime);
                OnGetLogs(this, args);
                logs = args.Logs;
                return args.ReturnValue;
            }
            logs = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnUpdateUserCheckInEventArgs> OnUpdateUserCheckIn;

        /// <summary>
        /// Only the token is passed, so any user context the handler needs has to come from the
        /// token itself.
        /// </summary>
        Result IClientSocket.UpdateUserCheckIn(byte[] token)
        {
            if (OnUpdateUserCheckIn != null)
            {
                var args = new OnUpdateUserCheckInEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token);
                OnUpdateUserCheckIn(this, args);
                return args.ReturnValue;
            }
            return Result.NullArgument;
        }

        public event EventHandler<OnGetCardTransactionReportEventArgs> OnGetCardTransactionReport;

        /// <summary>
        /// cardID is a plain int here, unlike the nullable cardID in GetChargeTransaction. A card
        /// is therefore always required, while the dates and the transaction type stay optional.
        /// </summary>
        Result IClientSocket.GetCardTransactionReport(byte[] token, int cardID, DateTime? fromDate, DateTime? toDate, CardTransactionType? transactionType, out List<CardTransactionDenotativeReport> cardTransactions)
        {
            if (OnGetCardTransactionReport != null)
            {
                var args = new OnGetCardTransactionReportEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, cardID, fromDate, toDate, transactionType);
                OnGetCardTransactionReport(this, args);
                cardTransactions = args.CardTransactions;
                return args.ReturnValue;
            }
            cardTransactions = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnGetCardTransactionDetailedReportEventArgs> OnGetCardTransactionDetailedReport;

        /// <summary>
        /// The from-date parameter is spelled formDate and is passed straight to the args
        /// constructor. Renaming it changes only this method's signature, not the args.
        /// </summary>
        Result IClientSocket.GetCardTransactionDetailedReport(byte[] token, int cardID, int itemID, DateTime? formDate, DateTime? toDate, out List<CardTransactionDetailedDenotativeReport> cardTransactions)
        {
            if (OnGetCardTransactionDetailedReport != null)
            {
                var args = new OnGetCardTransactionDetailedReportEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, cardID, itemID, formDate, toDate);
                OnGetCardTransactionDetailedReport(this, args);
                cardTransactions = args.CardTransactions;
                return args.ReturnValue;
            }
            cardTransactions = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnGetUserTransactionReportEventArgs> OnGetUserTransactionReport;

        /// <summary>
        /// userID is required, while the dates and the UserTransactionType filter may each be null.
        /// </summary>
        Result IClientSocket.GetUserTransactionReport(byte[] token, int userID, DateTime? fromDate, DateTime? toDate, UserTransactionType? transactionType, out List<UserTransactionDenotativeReport> userTransactions)
        {
            if (OnGetUserTransactionReport != null)
            {
                var args = new OnGetUserTransactionReportEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, userID, fromDate, toDate, transactionType);
                OnGetUserTransactionReport(this, args);
                userTransactions = args.UserTransactions;
                return args.ReturnValue;
            }
            userTransactions = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnGetItemTransactionReportEventArgs> OnGetItemTransactionReport;

        Result IClientSocket.GetItemTransactionReport(byte[] token, int itemID, DateTime? fromDate, DateTime? toDate, out List<ItemTransactionDenotativeReport> itemTransactions)
        {
            if (OnGetItemTransactionReport != null)
            {
                var args = new OnGetItemTransactionReportEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, itemID, fromDate, toDate);
                OnGetItemTransactionReport(this, args);
                itemTransactions = args.ItemTransactions;
                return args.ReturnValue;
            }
            itemTransactions = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnGetItemTransactionDetailedReportEventArgs> OnGetItemTransactionDetailedReport;

        /// <summary>
        /// Same shape as GetItemTransactionReport, with the same parameters, but it returns
        /// detailed report rows.
        /// </summary>
        Result IClientSocket.GetItemTransactionDetailedReport(byte[] token, int itemID, DateTime? fromDate, DateTime? toDate, out List<ItemTransactionDetailedDenotativeReport> itemTransactions)
        {
            if (OnGetItemTransactionDetailedReport != null)
            {
                var args = new OnGetItemTransactionDetailedReportEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, itemID, fromDate, toDate);
                OnGetItemTransactionDetailedReport(this, args);
                // The result is read from a lower-case args member, unlike the capitalised
                // property most siblings use. A rename in the args class must be matched here.
                itemTransactions = args.itemTransactions;
                return args.ReturnValue;
            }
            itemTransactions = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnGetCardTransactionAggregateReportEventArgs> OnGetCardTransactionAggregateReport;

        /// <summary>
        /// groupID is nullable, so a null reaches the handler unchanged along with the optional
        /// dates and card transaction type.
        /// </summary>
        Result IClientSocket.GetCardTransactionAggregateReport(byte[] token, int? groupID, DateTime? fromDate, DateTime? toDate, CardTransactionType? transactionType, out List<CardTransactionAggregateReport> cardTransactions)
        {
            if (OnGetCardTransactionAggregateReport != null)
            {
                var args = new OnGetCardTransactionAggregateReportEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, groupID, fromDate, toDate, transactionType);
                OnGetCardTransactionAggregateReport(this, args);
                cardTransactions = args.CardTransactions;
                return args.ReturnValue;
            }
            cardTransactions = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnGetUserTransactionAggregateReportEventArgs> OnGetUserTransactionAggregateReport;

        /// <summary>
        /// This aggregate takes no group or user id. Only the date range and the transaction type
        /// narrow it.
        /// </summary>
        Result IClientSocket.GetUserTransactionAggregateReport(byte[] token, DateTime? fromDate, DateTime? toDate, UserTransactionType? transactionType, out List<UserTransactionAggregateReport> userTransactions)
        {
            if (OnGetUserTransactionAggregateReport != null)
            {
                var args = new OnGetUserTransactionAggregateReportEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, fromDate, toDate, transactionType);
                OnGetUserTransactionAggregateReport(this, args);
                userTransactions = args.UserTransactions;
                return args.ReturnValue;
            }
            userTransactions = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnGetItemTransactionAggregateReportEventArgs> OnGetItemTransactionAggregateReport;

        Result IClientSocket.GetItemTransactionAggregateReport(byte[] token, int? groupID, DateTime? fromDate, DateTime? toDate, out List<ItemTransactionAggregateReport> itemTransactions)
        {
            if (OnGetItemTransactionAggregateReport != null)
            {
                var args = new OnGetItemTransactionAggregateReportEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, groupID, fromDate, toDate);
                OnGetItemTransactionAggregateReport(this, args);
                itemTransactions = args.ItemTransactions;
                return args.ReturnValue;
            }
            itemTransactions = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnGetGroupDiscountsEventArgs> OnGetGroupDiscounts;

        /// <summary>
        /// The out parameter is named in the singular but carries the whole list taken from
        /// args.GroupDiscounts.
        /// </summary>
        Result IClientSocket.GetGroupDiscounts(byte[] token, out List<GroupDiscount> groupDiscount)
        {
            if (OnGetGroupDiscounts != null)
            {
                var args = new OnGetGroupDiscountsEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token);
                OnGetGroupDiscounts(this, args);
                groupDiscount = args.GroupDiscounts;
                return args.ReturnValue;
            }
            groupDiscount = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnSetGroupDiscountEventArgs> OnSetGroupDiscount;

        /// <summary>
        /// The caller's list is handed to the args object, and only a status returns. No updated
        /// list comes back through this operation.
        /// </summary>
        Result IClientSocket.SetGroupDiscount(byte[] token, List<GroupDiscount> groupDiscount)
        {
            if (OnSetGroupDiscount != null)
            {
                var args = new OnSetGroupDiscountEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, groupDiscount);
                OnSetGroupDiscount(this, args);
                return args.ReturnValue;
            }
            return Result.NullArgument;
        }

        public event EventHandler<OnChargeTransactionPrintEventArgs> OnChargeTransactionPrint;

        /// <summary>
        /// chargeAmount is required while giftChargeAmount may be null. Both are long amounts
        /// passed to the handler with the printer and card ids.
        /// </summary>
        Result IClientSocket.ChargeTransactionPrint(byte[] token, int printerID, int cardID, long chargeAmount, long? giftChargeAmount)
        {
            if (OnChargeTransactionPrint != null)
            {
                var args = new OnChargeTransactionPrintEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, printerID, cardID, chargeAmount, giftChargeAmount);
                OnChargeTransactionPrint(this, args);
                return args.ReturnValue;
            }
            return Result.NullArgument;
        }
        public event EventHandler<OnTransferTransactionPrintEventArgs> OnTransferTransactionPrint;

        /// <summary>
        /// Both card ids and the amount are required. The handler receives them in the order
        /// printer, source card, target card, amount.
        /// </summary>
        Result IClientSocket.TransferTransactionPrint(byte[] token, int printerID, int fromCardID, int toCardID, long transferAmount)
        {
            if (OnTransferTransactionPrint != null)
            {
                var args = new OnTransferTransactionPrintEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, printerID, fromCardID, toCardID, transferAmount);
                OnTransferTransactionPrint(this, args);
                return args.ReturnValue;
            }
            return Result.NullArgument;
        }
        public event EventHandler<OnCheckActivationEventArgs> OnCheckActivation;

        /// <summary>
        /// This operation takes no token and passes no MethodInfo to its args, so a handler cannot
        /// tell the caller or the method from the args. Its status is the ReturnValue the handler
        /// sets, as in the other operations.
        /// </summary>
        Result IClientSocket.CheckActivation(out bool[] abilities, out Dictionary<string, uint> limitations)
        {
            if (OnCheckActivation != null)
            {
                var args = new OnCheckActivationEventArgs();
                OnCheckActivation(this, args);
                // Both results are copied after the handler returns: a bool array and a dictionary
                // from string to uint.
                abilities = args.Abilities;
                limitations = args.Limitations;
                return args.ReturnValue;
            }
            else
            {
                // Both out parameters must be assigned before the shared return below, so this
                // branch sets them to null.
                abilities = null;
                limitations = null;
            }
            // Reached only when no handler is subscribed, because the subscribed branch returns
            // earlier.
            return Result.NullArgument;
        }
        public event EventHandler<OnGetBuffetItemsEventArgs> OnGetBuffetItems;

        /// <summary>
        /// name is the only filter and is passed as given. Null or empty values reach the handler
        /// unchanged.
        /// </summary>
        Result IClientSocket.GetBuffetItems(byte[] token, string name, out List<BuffetItem> buffetItems)
        {
            if (OnGetBuffetItems != null)
            {
                var args = new OnGetBuffetItemsEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, name);
                OnGetBuffetItems(this, args);
                // Read from a lower-case args member, like the other lower-case reads in this
                // class.
                buffetItems = args.buffetItems;
                return args.ReturnValue;
            }
            buffetItems = null;
            return Result.NullArgument;
        }


        public event EventHandler<OnAddBuffetItemEventArgs> OnAddBuffetItem;

        Result IClientSocket.AddBuffetItem(byte[] token, BuffetItem buffetItem)
        {
            if (OnAddBuffetItem != null)
            {
                var args = new OnAddBuffetItemEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, buffetItem);
                OnAddBuffetItem(this, args);
                return args.ReturnValue;
            }
            return Result.NullArgument;
        }

        public event EventHandler<OnEditBuffetItemEventArgs> OnEditBuffetItem;
        /// <summary>
        /// buffetItem is a ref parameter, so the handler's version can flow back to the caller,
        /// while originalBuffetItem only goes in.
        /// </summary>
        Result IClientSocket.EditBuffetItem(byte[] token, ref BuffetItem buffetItem, BuffetItem originalBuffetItem)
        {
            if (OnEditBuffetItem != null)
            {
                // Both the edited and the original item go into the args, so a handler has both
                // versions side by side.
                var args = new OnEditBuffetItemEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, buffetItem, originalBuffetItem);
                OnEditBuffetItem(this, args);
                // Whatever the args hold after the handler runs replaces the caller's item. A
                // handler that reassigns args.BuffetItem changes what the caller sees.
                buffetItem = args.BuffetItem;
                return args.ReturnValue;
            }
            // The ref parameter is not assigned on this path, so the caller keeps its own item
            // alongside NullArgument.
            return Result.NullArgument;
        }

        public event EventHandler<OnDeleteBuffetItemEventArgs> OnDeleteBuffetItem;

        /// <summary>
        /// Takes only the token and an int id. Only a status comes back, so the caller cannot tell
        /// from the output alone what was removed.
        /// </summary>
        Result IClientSocket.DeleteBuffetItem(byte[] token, int id)
        {
            if (OnDeleteBuffetItem != null)
            {
                var args = new OnDeleteBuffetItemEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, id);
                OnDeleteBuffetItem(this, args);
                return args.ReturnValue;
            }
            return Result.NullArgument;
        }


        public event EventHandler<OnInsertBuffetPurchaseTransactionEventArgs> OnInsertBuffetPurchaseTransaction;

        /// <summary>
        /// The purchase header and its detail list travel together in one args object, and only a
        /// status comes back.
        /// </summary>
        Result IClientSocket.InsertBuffetPurchaseTransaction(byte[] token, BuffetPurchaseFactor buffetPurchaseFactor, List<BuffetPurchaseDetail> purchaseDetailsList)
        {
            if (OnInsertBuffetPurchaseTransaction != null)
            {
                var args = new OnInsertBuffetPurchaseTransactionEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, buffetPurchaseFactor, purchaseDetailsList);
                OnInsertBuffetPurchaseTransaction(this, args);
                return args.ReturnValue;
            }
            return Result.NullArgument;
        }



        public event EventHandler<OnEditBuffetPurchaseTransactionEventArgs> OnEditBuffetPurchaseTransaction;
        /// <summary>
        /// Both the purchase header and the detail list are ref parameters, so the handler's
        /// versions can flow back. The original transaction only goes in.
        /// </summary>
        Result IClientSocket.EditBuffetPurchaseTransaction(byte[] token, ref BuffetPurchaseFactor buffetPurchaseFactor, ref List<BuffetPurchaseDetail> editedPurchaseDetailsList, BuffetPurchaseFactor originalBuffetPurchaseTransaction)
        {
            if (OnEditBuffetPurchaseTransaction != null)
            {
                // The refs are passed into the constructor, but the values the caller finally
                // receives are the args properties read on the next lines after the handler has
                // run.
                var args = new OnEditBuffetPurchaseTransactionEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, ref buffetPurchaseFactor, ref editedPurchaseDetailsList, originalBuffetPurchaseTransaction);
                OnEditBuffetPurchaseTransaction(this, args);
                buffetPurchaseFactor = args.BuffetPurchaseFactor;
                editedPurchaseDetailsList = args.EditedPurchaseDetailsList;
                return args.ReturnValue;
            }
            // Unlike EditBuffetItem, this no-handler path sets both ref arguments to null, so the
            // caller loses its own values and gets NullArgument.
            editedPurchaseDetailsList = null;
            buffetPurchaseFactor = null;
            return Result.NullArgument;
        }


        public event EventHandler<OnGetBuffetPurchaseTransactionsEventArgs> OnGetBuffetPurchaseTransactions;

        /// <summary>
        /// Every filter is optional: both name parts are strings that may be null, and cardId and
        /// the date bounds are nullable.
        /// </summary>
        Result IClientSocket.GetBuffetPurchaseTransactions(byte[] token, string customerFirstName, string customerLastName, int? cardId, DateTime? fromDateTime, DateTime? toDateTime, out List<BuffetPurchaseFactor> purchaseFactorList)
        {
            if (OnGetBuffetPurchaseTransactions != null)
            {
                var args = new OnGetBuffetPurchaseTransactionsEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, customerFirstName, customerLastName, cardId, fromDateTime, toDateTime);
                OnGetBuffetPurchaseTransactions(this, args);
                // Taken from a lower-case args member, so the result depends on that exact member
                // name in the args class.
                purchaseFactorList = args.purchaseFactorList;
                return args.ReturnValue;
            }
            purchaseFactorList = null;
            return Result.NullArgument;
        }


        public event EventHandler<OnGetPurchaseTransactionDetailsListEventArgs> OnGetPurchaseTransactionDetailsList;

        /// <summary>
        /// id picks one purchase, and its detail lines come back in the out list, or null when no
        /// handler is wired.
        /// </summary>
        Result IClientSocket.GetPurchaseTransactionDetailsList(byte[] token, int id, out List<BuffetPurchaseDetail> purchaseDetailsList)
        {
            if (OnGetPurchaseTransactionDetailsList != null)
            {
                var args = new OnGetPurchaseTransactionDetailsListEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, id);
                OnGetPurchaseTransactionDetailsList(this, args);
                purchaseDetailsList = args.purchaseDetailsList;
                return args.ReturnValue;
            }
            purchaseDetailsList = null;
            return Result.NullArgument;
        }

        public event EventHandler<OnDeletePurchaseTransactionEventArgs> OnDeletePurchaseTransaction;

        /// <summary>
        /// Like DeleteBuffetItem, this takes only the token and an int id and returns just a
        /// status.
        /// </summary>
        Result IClientSocket.DeletePurchaseTransaction(byte[] token, int id)
        {
            if (OnDeletePurchaseTransaction != null)
            {
                var args = new OnDeletePurchaseTransactionEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, id);
                OnDeletePurchaseTransaction(this, args);
                return args.ReturnValue;
            }
            return Result.NullArgument;
        }
    }
}
