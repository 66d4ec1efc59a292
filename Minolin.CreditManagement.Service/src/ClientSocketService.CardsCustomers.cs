/*
 * Explicit IClientSocket implementations of the card, customer, credit and settings operations.
 * Each is paired with a public event whose add and remove accessors write to a private delegate
 * field. A call copies that delegate into a local, builds event args that include
 * MethodBase.GetCurrentMethod(), and invokes the handlers on the calling thread. With no handler,
 * each operation returns Result.Failed and fills its out values with null, a default or -1. With
 * several handlers, all run in order on the same args, so the last one to set a value decides what
 * the caller gets.
 */
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;

namespace Minolin.CreditManagement.Service
{
    // The customer, card, credit transfer/refund/extension and settings operations, written like
    // their siblings in .BuffetReceipts: each raises its event with the call's arguments and hands back what the
    // handler left in the args.
    public partial class ClientSocketService : WcfSingletonService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        #region AddCard
        /// <summary>
        /// The accessors only combine or remove delegates on prvOnAddCard, the field that AddCard
        /// reads; they add no other logic.
        /// </summary>
        public event EventHandler<OnAddCardEventArgs> OnAddCard
        {
            add { prvOnAddCard += value; }
            remove { prvOnAddCard -= value; }
        }
        /// <summary>
        /// A handler both stores the card and reports its new id through args.CardID. With no
        /// handler, the id comes back as -1 together with Result.Failed.
        /// </summary>
        Result IClientSocket.AddCard(byte[] token, Card card, out int cardID)
        {
            // Copying the field into a local means a handler removed on another thread after the
            // null check cannot make the invocation below throw NullReferenceException.
            var e = prvOnAddCard;
            if (e != null)
            {
                // MethodBase.GetCurrentMethod() yields this explicit implementation,
                // IClientSocket.AddCard, and the args carry it along with the token and card.
                var args = new OnAddCardEventArgs(MethodBase.GetCurrentMethod(), token, card);
                // Handlers run synchronously, and the out value and ReturnValue are read only
                // after all of them return. Changes a handler makes later on another thread are
                // not seen.
                e(this, args);
                cardID = args.CardID;
                return args.ReturnValue;
            }
            // This path must assign the out value too, since C# requires every out parameter to be
            // set before the method returns.
            cardID = -1;
            return Result.Failed;
        }
        #endregion
        #region AddCustomer
        public event EventHandler<OnAddCustomerEventArgs> OnAddCustomer
        {
            add { prvOnAddCustomer += value; }
            remove { prvOnAddCustomer -= value; }
        }
        /// <summary>
        /// Follows the same shape as AddCard: the customer goes in, the handler sets CustomerID,
        /// and -1 comes back when no handler ran.
        /// </summary>
        Result IClientSocket.AddCustomer(byte[] token, Customer customer, out int customerID)
        {
            var e = prvOnAddCustomer;
            if (e != null)
            {
                var args = new OnAddCustomerEventArgs(MethodBase.GetCurrentMethod(), token, customer);
                e(this, args);
                customerID = args.CustomerID;
                return args.ReturnValue;
            }
            customerID = -1;
            return Result.Failed;
        }
        #endregion
        #region CardChangeStatus
        public event EventHandler<OnCardChangeStatusEventArgs> OnCardChangeStatus
        {
            add { prvOnCardChangeStatus += value; }
            remove { prvOnCardChangeStatus -= value; }
        }
        /// <summary>
        /// Passes the card id and the requested status flag. The handler's ReturnValue is the only
        /// output, so the caller gets no detail beyond success or failure.
        /// </summary>
        Result IClientSocket.CardChangeStatus(byte[] token, int cardID, bool status)
        {
            var e = prvOnCardChangeStatus;
            if (e != null)
            {
                var args = new OnCardChangeStatusEventArgs(MethodBase.GetCurrentMethod(), token, cardID, status);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region CardCreditExtention
        public event EventHandler<OnCardCreditExtentionEventArgs> OnCardCreditExtention
        {
            add { prvOnCardCreditExtention += value; }
            remove { prvOnCardCreditExtention -= value; }
        }
        /// <summary>
        /// Carries the amount plus an optional gift amount, durations, expiry dates and first
        /// dates; nulls pass to the handler unchanged. The CardCreditData the handler left in args
        /// is returned to the caller.
        /// </summary>
        Result IClientSocket.CardCreditExtention(byte[] token, int cardID, long amount, long? giftAmount, int? creditValidDuration, int? giftValidDuration, DateTime? creditExpirationDate, DateTime? giftExpirationDate, DateTime? firstCreditDate, DateTime? firstGiftDate, out CardCreditData newCreditData)
        {
            var e = prvOnCardCreditExtention;
            if (e != null)
            {
                // The ten inputs are passed positionally. Reordering the constructor parameters
                // would silently swap same-typed values, such as the four DateTime? or the two
                // int? arguments.
                var args = new OnCardCreditExtentionEventArgs(MethodBase.GetCurrentMethod(), token, cardID, amount, giftAmount, creditValidDuration, giftValidDuration, creditExpirationDate, giftExpirationDate, firstCreditDate, firstGiftDate);
                e(this, args);
                newCreditData = args.NewCreditData;
                return args.ReturnValue;
            }
            // Without a handler, the caller gets null credit data, not an empty object, so a
            // caller has to check for null before reading it.
            newCreditData = null;
            return Result.Failed;
        }
        #endregion
        #region CardValidityExtention
        public event EventHandler<OnCardValidityExtentionEventArgs> OnCardValidityExtention
        {
            add { prvOnCardValidityExtention += value; }
            remove { prvOnCardValidityExtention -= value; }
        }
        /// <summary>
        /// Takes a single DateTime and, like the credit extension, returns the handler's
        /// CardCreditData, or null with Result.Failed when nobody is subscribed.
        /// </summary>
        Result IClientSocket.CardValidityExtention(byte[] token, int cardID, DateTime dateTime, out CardCreditData newCreditData)
        {
            var e = prvOnCardValidityExtention;
            if (e != null)
            {
                var args = new OnCardValidityExtentionEventArgs(MethodBase.GetCurrentMethod(), token, cardID, dateTime);
                e(this, args);
                newCreditData = args.NewCreditData;
                return args.ReturnValue;
            }
            newCreditData = null;
            return Result.Failed;
        }
        #endregion
        #region CheckCardCreditExtention
        public event EventHandler<OnCheckCardCreditExtentionEventArgs> OnCheckCardCreditExtention
        {
            add { prvOnCheckCardCreditExtention += value; }
            remove { prvOnCheckCardCreditExtention -= value; }
        }
        /// <summary>
        /// Only the card id and amount go in, and five values come back from the args. Any value
        /// the handler does not set reaches the caller as whatever the args object already held.
        /// </summary>
        Result IClientSocket.CheckCardCreditExtention(byte[] token, int cardID, long amount, out byte checkResult, out int? validDuration, out DateTime? creditExpirationDate, out DateTime? firstCreditDate, out CardCreditData newCreditData)
        {
            var e = prvOnCheckCardCreditExtention;
            if (e != null)
            {
                var args = new OnCheckCardCreditExtentionEventArgs(MethodBase.GetCurrentMethod(), token, cardID, amount);
                e(this, args);
                checkResult = args.CheckResult;
                validDuration = args.ValidDuration;
                creditExpirationDate = args.CreditExpirationDate;
                firstCreditDate = args.FirstCreditDate;
                newCreditData = args.NewCreditData;
                return args.ReturnValue;
            }
            // checkResult falls back to 0, the default byte, and is returned with Result.Failed;
            // what each byte value means is decided by the handler.
            checkResult = default(byte);
            validDuration = null;
            creditExpirationDate = null;
            firstCreditDate = null;
            newCreditData = null;
            return Result.Failed;
        }
        #endregion
        #region CheckCreditTransfer
        public event EventHandler<OnCheckCreditTransferEventArgs> OnCheckCreditTransfer
        {
            add { prvOnCheckCreditTransfer += value; }
            remove { prvOnCheckCreditTransfer -= value; }
        }
        /// <summary>
        /// The source id, destination id and amount go in; checkResult and an optional transfer
        /// expiry are read back from the same args after the handler runs.
        /// </summary>
        Result IClientSocket.CheckCreditTransfer(byte[] token, int sourceCardID, int DestinationCardID, long amount, out byte checkResult, out DateTime? transferExpireDate)
        {
            var e = prvOnCheckCreditTransfer;
            if (e != null)
            {
                // The args object holds both the call's inputs and the handler's answers, which is
                // why the outs are read from it after e runs.
                var args = new OnCheckCreditTransferEventArgs(MethodBase.GetCurrentMethod(), token, sourceCardID, DestinationCardID, amount);
                e(this, args);
                checkResult = args.CheckResult;
                transferExpireDate = args.TransferExpireDate;
                return args.ReturnValue;
            }
            checkResult = default(byte);
            transferExpireDate = null;
            return Result.Failed;
        }
        #endregion
        #region CheckGiftCardCreditExtention
        public event EventHandler<OnCheckGiftCardCreditExtentionEventArgs> OnCheckGiftCardCreditExtention
        {
            add { prvOnCheckGiftCardCreditExtention += value; }
            remove { prvOnCheckGiftCardCreditExtention -= value; }
        }
        /// <summary>
        /// Given the credit amount, the handler fills the gift amount, gift duration, gift expiry
        /// and first gift date through the args. All four are nullable, so the handler may leave
        /// any of them empty.
        /// </summary>
        Result IClientSocket.CheckGiftCardCreditExtention(byte[] token, int cardID, long creditAmount, out byte checkResult, out long? giftAmount, out int? giftValidDuration, out DateTime? giftExpirationDate, out DateTime? firstGiftDate)
        {
            var e = prvOnCheckGiftCardCreditExtention;
            if (e != null)
            {
                var args = new OnCheckGiftCardCreditExtentionEventArgs(MethodBase.GetCurrentMethod(), token, cardID, creditAmount);
                e(this, args);
                checkResult = args.CheckResult;
                giftAmount = args.GiftAmount;
                giftValidDuration = args.GiftValidDuration;
                giftExpirationDate = args.GiftExpirationDate;
                firstGiftDate = args.FirstGiftDate;
                return args.ReturnValue;
            }
            checkResult = default(byte);
            giftAmount = null;
            giftValidDuration = null;
            giftExpirationDate = null;
            firstGiftDate = null;
            return Result.Failed;
        }
        #endregion
        #region CreditTransfer
        public event EventHandler<OnCreditTransferEventArgs> OnCreditTransfer
        {
            add { prvOnCreditTransfer += value; }
            remove { prvOnCreditTransfer -= value; }
        }
        /// <summary>
        /// Unlike CheckCreditTransfer, it returns only the Result; a null transferExpireDate is
        /// passed to the handler as given.
        /// </summary>
        Result IClientSocket.CreditTransfer(byte[] token, int sourceCardID, int destinationCardID, long amount, DateTime? transferExpireDate)
        {
            var e = prvOnCreditTransfer;
            if (e != null)
            {
                var args = new OnCreditTransferEventArgs(MethodBase.GetCurrentMethod(), token, sourceCardID, destinationCardID, amount, transferExpireDate);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region CustomerChangeCard
        public event EventHandler<OnCustomerChangeCardEventArgs> OnCustomerChangeCard
        {
            add { prvOnCustomerChangeCard += value; }
            remove { prvOnCustomerChangeCard -= value; }
        }
        /// <summary>
        /// The customer and card ids go in, and the handler reports the outcome through
        /// args.ChangeCardResult alongside the Result.
        /// </summary>
        Result IClientSocket.CustomerChangeCard(byte[] token, int customerID, int cardID, out ChangeCardResult changeCardResult)
        {
            var e = prvOnCustomerChangeCard;
            if (e != null)
            {
                var args = new OnCustomerChangeCardEventArgs(MethodBase.GetCurrentMethod(), token, customerID, cardID);
                e(this, args);
                changeCardResult = args.ChangeCardResult;
                return args.ReturnValue;
            }
            changeCardResult = default(ChangeCardResult);
            return Result.Failed;
        }
        #endregion
        #region CustomerChangeStatus
        public event EventHandler<OnCustomerChangeStatusEventArgs> OnCustomerChangeStatus
        {
            add { prvOnCustomerChangeStatus += value; }
            remove { prvOnCustomerChangeStatus -= value; }
        }
        /// <summary>
        /// isDeactiveCard travels to the handler with the status flag; this method itself touches
        /// no card.
        /// </summary>
        Result IClientSocket.CustomerChangeStatus(byte[] token, int customerID, bool status, bool isDeactiveCard)
        {
            var e = prvOnCustomerChangeStatus;
            if (e != null)
            {
                var args = new OnCustomerChangeStatusEventArgs(MethodBase.GetCurrentMethod(), token, customerID, status, isDeactiveCard);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region EditCard
        public event EventHandler<OnEditCardEventArgs> OnEditCard
        {
            add { prvOnEditCard += value; }
            remove { prvOnEditCard -= value; }
        }
        /// <summary>
        /// card is a ref parameter. After the handler runs, the caller's reference is replaced with
        /// args.Card, which may be a different object, or null if the handler set it so. With no
        /// handler, the caller's card is left as it was. originalCard is only passed in and never
        /// handed back.
        /// </summary>
        Result IClientSocket.EditCard(byte[] token, ref Card card, Card originalCard)
        {
            var e = prvOnEditCard;
            if (e != null)
            {
                var args = new OnEditCardEventArgs(MethodBase.GetCurrentMethod(), token, card, originalCard);
                e(this, args);
                // Assigning back is what makes the ref visible; without this line, a handler's
                // replacement card would stay inside args.
                card = args.Card;
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region EditCustomer
        public event EventHandler<OnEditCustomerEventArgs> OnEditCustomer
        {
            add { prvOnEditCustomer += value; }
            remove { prvOnEditCustomer -= value; }
        }
        /// <summary>
        /// Does the same ref round trip as EditCard, for a customer and its original.
        /// </summary>
        Result IClientSocket.EditCustomer(byte[] token, ref Customer customer, Customer originalCustomer)
        {
            var e = prvOnEditCustomer;
            if (e != null)
            {
                var args = new OnEditCustomerEventArgs(MethodBase.GetCurrentMethod(), token, customer, originalCustomer);
                e(this, args);
                customer = args.Customer;
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region GetCards
        /// <summary>
        /// Reads OnGetCards directly rather than a prv field. Every filter is nullable or a string,
        /// and the handler decides how nulls are treated. The list comes back as the handler left
        /// it, or null when no handler ran.
        /// </summary>
        Result IClientSocket.GetCards(byte[] token, int? cardID, string serialNumber, int? groupID, bool? status, bool? isAssigned, out List<Card> cards)
        {
            var e = OnGetCards;
            if (e != null)
            {
                var args = new OnGetCardsEventArgs(MethodBase.GetCurrentMethod(), token, cardID, serialNumber, groupID, status, isAssigned);
                e(this, args);
                cards = args.Cards;
                return args.ReturnValue;
            }
            cards = null;
            return Result.Failed;
        }
        #endregion
        #region GetCustomerWithCardId
        public event EventHandler<OnGetCustomerWithCardIdEventArgs> OnGetCustomerWithCardId
        {
            add { prvOnGetCustomerWithCardId += value; }
            remove { prvOnGetCustomerWithCardId -= value; }
        }
        /// <summary>
        /// The handler receives cardId and returns one Customer through args.Customer; the result
        /// is null with Result.Failed when none is attached.
        /// </summary>
        Result IClientSocket.GetCustomerWithCardId(byte[] token, int cardId, out Customer customer)
        {
            var e = prvOnGetCustomerWithCardId;
            if (e != null)
            {
                var args = new OnGetCustomerWithCardIdEventArgs(MethodBase.GetCurrentMethod(), token, cardId);
                e(this, args);
                customer = args.Customer;
                return args.ReturnValue;
            }
            customer = null;
            return Result.Failed;
        }
        #endregion
        #region GetCustomers
        public event EventHandler<OnGetCustomersEventArgs> OnGetCustomers
        {
            add { prvOnGetCustomers += value; }
            remove { prvOnGetCustomers -= value; }
        }
        /// <summary>
        /// Seven filters go in and two lists come out. customers and customerCardsList are taken
        /// from the args separately, so nothing here keeps the two lists aligned.
        /// </summary>
        Result IClientSocket.GetCustomers(byte[] token, string firstName, string lastName, string serialNumber, string nationalCode, string phone, string cellPhone, bool? status, out List<Customer> customers, out List<Card> customerCardsList)
        {
            var e = prvOnGetCustomers;
            if (e != null)
            {
                // All seven filter values go into the args exactly as received; empty strings are
                // not turned into null here.
                var args = new OnGetCustomersEventArgs(MethodBase.GetCurrentMethod(), token, firstName, lastName, serialNumber, nationalCode, phone, cellPhone, status);
                e(this, args);
                customers = args.Customers;
                customerCardsList = args.CustomerCardsList;
                return args.ReturnValue;
            }
            customers = null;
            customerCardsList = null;
            return Result.Failed;
        }
        #endregion
        #region GetLastItemTransaction
        public event EventHandler<OnGetLastItemTransactionEventArgs> OnGetLastItemTransaction
        {
            add { prvOnGetLastItemTransaction += value; }
            remove { prvOnGetLastItemTransaction -= value; }
        }
        /// <summary>
        /// Four separate outs describe one transaction. itemName falls back to default(string),
        /// which is null, like the three nullable values.
        /// </summary>
        Result IClientSocket.GetLastItemTransaction(byte[] token, int cardID, out DateTime? transactionDateTime, out int? transactionID, out string itemName, out long? amount)
        {
            var e = prvOnGetLastItemTransaction;
            if (e != null)
            {
                var args = new OnGetLastItemTransactionEventArgs(MethodBase.GetCurrentMethod(), token, cardID);
                e(this, args);
                transactionDateTime = args.TransactionDateTime;
                transactionID = args.TransactionID;
                itemName = args.ItemName;
                amount = args.Amount;
                return args.ReturnValue;
            }
            transactionDateTime = null;
            transactionID = null;
            itemName = default(string);
            amount = null;
            return Result.Failed;
        }
        #endregion
        #region GetRefundTransaction
        public event EventHandler<OnGetRefundTransactionEventArgs> OnGetRefundTransaction
        {
            add { prvOnGetRefundTransaction += value; }
            remove { prvOnGetRefundTransaction -= value; }
        }
        /// <summary>
        /// The date and amount filters come as nullable from/to pairs, plus name strings for the
        /// customer and the user. The handler applies them and returns the RefundTransaction list.
        /// </summary>
        Result IClientSocket.GetRefundTransaction(byte[] token, int? cardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, out List<RefundTransaction> refundTransactions)
        {
            var e = prvOnGetRefundTransaction;
            if (e != null)
            {
                var args = new OnGetRefundTransactionEventArgs(MethodBase.GetCurrentMethod(), token, cardID, fromDateTime, toDateTime, fromAmount, toAmount, customerFullName, userFullName);
                e(this, args);
                refundTransactions = args.RefundTransactions;
                return args.ReturnValue;
            }
            refundTransactions = null;
            return Result.Failed;
        }
        #endregion
        #region GetSettings
        public event EventHandler<OnGetSettingsEventArgs> OnGetSettings
        {
            add { prvOnGetSettings += value; }
            remove { prvOnGetSettings -= value; }
        }
        /// <summary>
        /// Only the token goes in, and the handler returns a single Setting object, the same type
        /// SetSettings accepts.
        /// </summary>
        Result IClientSocket.GetSettings(byte[] token, out Setting setting)
        {
            var e = prvOnGetSettings;
            if (e != null)
            {
                var args = new OnGetSettingsEventArgs(MethodBase.GetCurrentMethod(), token);
                e(this, args);
                setting = args.Setting;
                return args.ReturnValue;
            }
            setting = null;
            return Result.Failed;
        }
        #endregion
        #region GetTransferTransaction
        public event EventHandler<OnGetTransferTransactionEventArgs> OnGetTransferTransaction
        {
            add { prvOnGetTransferTransaction += value; }
            remove { prvOnGetTransferTransaction -= value; }
        }
        /// <summary>
        /// Uses the same filters as GetRefundTransaction, with a nullable source and destination
        /// card id in place of a single card id.
        /// </summary>
        Result IClientSocket.GetTransferTransaction(byte[] token, int? sourceCardID, int? destinationCardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, out List<CreditTransferTransaction> creditTransferTransactions)
        {
            var e = prvOnGetTransferTransaction;
            if (e != null)
            {
                var args = new OnGetTransferTransactionEventArgs(MethodBase.GetCurrentMethod(), token, sourceCardID, destinationCardID, fromDateTime, toDateTime, fromAmount, toAmount, customerFullName, userFullName);
                e(this, args);
                creditTransferTransactions = args.CreditTransferTransactions;
                return args.ReturnValue;
            }
            creditTransferTransactions = null;
            return Result.Failed;
        }
        #endregion
        #region RefundCard
        public event EventHandler<OnRefundCardEventArgs> OnRefundCard
        {
            add { prvOnRefundCard += value; }
            remove { prvOnRefundCard -= value; }
        }
        /// <summary>
        /// The card id and amount go to the handler; no balance or other data comes back, only the
        /// Result.
        /// </summary>
        Result IClientSocket.RefundCard(byte[] token, int cardID, long amount)
        {
            var e = prvOnRefundCard;
            if (e != null)
            {
                var args = new OnRefundCardEventArgs(MethodBase.GetCurrentMethod(), token, cardID, amount);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region RemoveCard
        public event EventHandler<OnRemoveCardEventArgs> OnRemoveCard
        {
            add { prvOnRemoveCard += value; }
            remove { prvOnRemoveCard -= value; }
        }
        /// <summary>
        /// Works like EditCard through its ref parameter: the handler can hand back a different
        /// card object, which replaces the caller's reference.
        /// </summary>
        Result IClientSocket.RemoveCard(byte[] token, ref Card card)
        {
            var e = prvOnRemoveCard;
            if (e != null)
            {
                var args = new OnRemoveCardEventArgs(MethodBase.GetCurrentMethod(), token, card);
                e(this, args);
                card = args.Card;
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region RemoveCustomer
        public event EventHandler<OnRemoveCustomerEventArgs> OnRemoveCustomer
        {
            add { prvOnRemoveCustomer += value; }
            remove { prvOnRemoveCustomer -= value; }
        }
        /// <summary>
        /// Does the same ref round trip as RemoveCard, for a customer.
        /// </summary>
        Result IClientSocket.RemoveCustomer(byte[] token, ref Customer customer)
        {
            var e = prvOnRemoveCustomer;
            if (e != null)
            {
                var args = new OnRemoveCustomerEventArgs(MethodBase.GetCurrentMethod(), token, customer);
                e(this, args);
                customer = args.Customer;
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region RevokeCreditExtention
        public event EventHandler<OnRevokeCreditExtentionEventArgs> OnRevokeCreditExtention
        {
            add { prvOnRevokeCreditExtention += value; }
            remove { prvOnRevokeCreditExtention -= value; }
        }
        /// <summary>
        /// The revoke operations for credit extensions, credit transfers and item transactions each
        /// take only a transaction id and return only the Result; the item variant's parameter is
        /// named tansactionID.
        /// </summary>
        Result IClientSocket.RevokeCreditExtention(byte[] token, int transactionID)
        {
            var e = prvOnRevokeCreditExtention;
            if (e != null)
            {
                var args = new OnRevokeCreditExtentionEventArgs(MethodBase.GetCurrentMethod(), token, transactionID);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region RevokeCreditTransfer
        public event EventHandler<OnRevokeCreditTransferEventArgs> OnRevokeCreditTransfer
        {
            add { prvOnRevokeCreditTransfer += value; }
            remove { prvOnRevokeCreditTransfer -= value; }
        }
        Result IClientSocket.RevokeCreditTransfer(byte[] token, int transactionID)
        {
            var e = prvOnRevokeCreditTransfer;
            if (e != null)
            {
                var args = new OnRevokeCreditTransferEventArgs(MethodBase.GetCurrentMethod(), token, transactionID);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region RevokeItemTransaction
        public event EventHandler<OnRevokeItemTransactionEventArgs> OnRevokeItemTransaction
        {
            add { prvOnRevokeItemTransaction += value; }
            remove { prvOnRevokeItemTransaction -= value; }
        }
        Result IClientSocket.RevokeItemTransaction(byte[] token, int tansactionID)
        {
            var e = prvOnRevokeItemTransaction;
            if (e != null)
            {
                var args = new OnRevokeItemTransactionEventArgs(MethodBase.GetCurrentMethod(), token, tansactionID);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region RevokeRefund
        public event EventHandler<OnRevokeRefundEventArgs> OnRevokeRefund
        {
            add { prvOnRevokeRefund += value; }
            remove { prvOnRevokeRefund -= value; }
        }
        /// <summary>
        /// RevokeRefund also returns a byte from args.State, which is 0 when no handler ran.
        /// </summary>
        Result IClientSocket.RevokeRefund(byte[] token, int transactionID, out byte state)
        {
            var e = prvOnRevokeRefund;
            if (e != null)
            {
                var args = new OnRevokeRefundEventArgs(MethodBase.GetCurrentMethod(), token, transactionID);
                e(this, args);
                state = args.State;
                return args.ReturnValue;
            }
            state = default(byte);
            return Result.Failed;
        }
        #endregion
        #region SetCardsGroup
        public event EventHandler<OnSetCardsGroupEventArgs> OnSetCardsGroup
        {
            add { prvOnSetCardsGroup += value; }
            remove { prvOnSetCardsGroup -= value; }
        }
        /// <summary>
        /// The whole list of card ids and one optional group id go to a single handler call, not
        /// one call per card.
        /// </summary>
        Result IClientSocket.SetCardsGroup(byte[] token, List<int> cardIDs, int? groupID)
        {
            var e = prvOnSetCardsGroup;
            if (e != null)
            {
                var args = new OnSetCardsGroupEventArgs(MethodBase.GetCurrentMethod(), token, cardIDs, groupID);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
        #region SetSettings
        public event EventHandler<OnSetSettingsEventArgs> OnSetSettings
        {
            add { prvOnSetSettings += value; }
            remove { prvOnSetSettings -= value; }
        }
        /// <summary>
        /// Takes a whole Setting and returns only the Result; with no handler, the setting goes
        /// nowhere and Result.Failed is returned.
        /// </summary>
        Result IClientSocket.SetSettings(byte[] token, Setting setting)
        {
            var e = prvOnSetSettings;
            if (e != null)
            {
                var args = new OnSetSettingsEventArgs(MethodBase.GetCurrentMethod(), token, setting);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.Failed;
        }
        #endregion
    }
}
