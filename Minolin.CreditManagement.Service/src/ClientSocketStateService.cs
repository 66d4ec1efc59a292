/*
 * Holds the argument objects for the operations of ClientSocketService, one nested class per
 * operation: card status and card changes, settings, refunds, credit transfers, credit extensions
 * and their checks, revokes, transaction queries and reports, group discounts, printing,
 * activation, and buffet items and purchases. The constructors shown hand the invoked MethodBase
 * and a byte-array token to ServiceHostOperationEventArgs, except two that pass null, then store
 * the request values. Request values sit in properties with private setters, so they are fixed
 * once the object is built. Properties with public setters, such as result lists, CheckResult,
 * Result and NewCreditData, keep their type's default until something assigns them. Whoever holds
 * the same instance reads them back afterwards. No state is shared between the classes, and each
 * instance carries the data of one call.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.Collections.Generic;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using CardTransactionType = Minolin.CreditManagement.ClientSocket.CardTransactionType;
using ChargeTransaction = Minolin.CreditManagement.ClientSocket.ChargeTransaction;
using CreditTransferTransaction = Minolin.CreditManagement.ClientSocket.CreditTransferTransaction;
using Customer = Minolin.CreditManagement.ClientSocket.Customer;
using Log = Minolin.CreditManagement.ClientSocket.Log;
using RefundTransaction = Minolin.CreditManagement.ClientSocket.RefundTransaction;
using Setting = Minolin.CreditManagement.ClientSocket.Setting;
using User = Minolin.CreditManagement.ClientSocket.User;

namespace Minolin.CreditManagement.Service
{
        public partial class ClientSocketService : WcfSingletonService<IClientSocket, BasicHttpBinding>, IClientSocket
    {

        #region Event Args

                public partial class OnCustomerChangeStatusEventArgs : ServiceHostOperationEventArgs
        {

            /// <summary>
            /// The setter is private, so only members of OnCustomerChangeStatusEventArgs can assign
            /// this flag. Other code can only read it, and it reads false until assigned.
            /// </summary>
            public bool IsDeactiveCard
            {
                get;
                private set;
            }

        }

        /// <summary>
        /// Carries one customer ID and one card ID as fixed inputs. ChangeCardResult is the only
        /// publicly writable member, so the outcome travels back by being assigned on this same
        /// instance.
        /// </summary>
        public class OnCustomerChangeCardEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// Forwards method and token to the base first, then stores both IDs exactly as given.
            /// Nothing checks their range, so zero or negative IDs pass through unchanged.
            /// </summary>
            public OnCustomerChangeCardEventArgs(MethodBase method, byte[] token, int customerID, int cardID) : base(method, token)
            {
                CustomerID = customerID;
                CardID = cardID;
            }

            #endregion

            #region Propreties

            public int CustomerID
            {
                get;
                private set;
            }

            public int CardID
            {
                get;
                private set;
            }

            /// <summary>
            /// Public setter, unlike the two IDs. It holds the default of ChangeCardResult until
            /// assigned, so a reader cannot tell "not set" from a result equal to that default.
            /// </summary>
            public ChangeCardResult ChangeCardResult
            {
                get;
                set;
            }

            #endregion
        }

        /// <summary>
        /// Takes no request data beyond method and token. Setting is the output slot and keeps its
        /// type's default until assigned.
        /// </summary>
        public class OnGetSettingsEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnGetSettingsEventArgs(MethodBase method, byte[] token) : base(method, token)
            {
            }

            #endregion

            #region Propreties

            /// <summary>
            /// Publicly writable here, whereas the same-named property in OnSetSettingsEventArgs is
            /// read-only. Which one is an input and which an output follows from the setter's
            /// access.
            /// </summary>
            public Setting Setting
            {
                get;
                set;
            }

            #endregion

        }

        /// <summary>
        /// The Setting passed to the constructor is the input. Its setter is private, so the
        /// property cannot be pointed at another object after construction.
        /// </summary>
        public class OnSetSettingsEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnSetSettingsEventArgs(MethodBase method, byte[] token, Setting setting) : base(method,token)
            {
                Setting = setting;
            }

            #endregion

            #region Propreties

            public Setting Setting
            {
                get;
                private set;
            }

            #endregion

        }

        /// <summary>
        /// Carries the card and amount for a refund, both fixed at construction. There is no output
        /// property, so no outcome is carried back on this object.
        /// </summary>
        public class OnRefundCardEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// Stores the values without validation. A zero or negative amount is kept as given.
            /// </summary>
            public OnRefundCardEventArgs(MethodBase method, byte[] token, int cardID, long amount) : base(method,token)
            {
                CardID = cardID;
                Amount = amount;
            }

            #endregion

            #region Properties

            public int CardID
            {
                get;
                private set;
            }

            /// <summary>
            /// The amount is typed long, so values beyond the int range fit without overflow.
            /// </summary>
            public long Amount
            {
                get;
                private set;
            }

            #endregion

        }

        /// <summary>
        /// Carries the source card, destination card, amount and an optional expiry for a transfer,
        /// all read-only after construction. It has no output property.
        /// </summary>
        public class OnCreditTransferEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// Copies the four request values unchanged. Source and destination are not compared,
            /// so equal IDs are accepted, for example 7 and 7.
            /// </summary>
            public OnCreditTransferEventArgs
            (
                MethodBase method,
                byte[] token,
                int sourceCardID,
                int destinationCardID,
                long amount,
                DateTime? transferExpireDate
            ) : base(method,token)
            {
                SourceCardID = sourceCardID;
                DestinationCardID = destinationCardID;
                Amount = amount;
                TransferExpireDate = transferExpireDate;
            }

            #endregion

            #region Properties

            public int SourceCardID
            {
                get;
                private set;
            }

            public int DestinationCardID
            {
                get;
                private set;
            }

            public long Amount
            {
                get;
                private set;
            }

            /// <summary>
            /// Nullable, so a caller can give no expiry. It is null exactly when null was passed to
            /// the constructor.
            /// </summary>
            public DateTime? TransferExpireDate
            {
                get;
                private set;
            }

            #endregion

        }

        /// <summary>
        /// Carries a card ID and a required DateTime as inputs. NewCreditData is the writable
        /// output slot.
        /// </summary>
        public class OnCardValidityExtentionEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// The date parameter is a non-nullable DateTime, so a caller cannot leave it out,
            /// unlike the optional dates in the credit-extension args.
            /// </summary>
            public OnCardValidityExtentionEventArgs
            (
                MethodBase method,
                byte[] token,
                int cardID,
                DateTime dateTime
            ) : base(method,token)
            {
                CardID = cardID;
                DateTime = dateTime;
            }

            #endregion

            #region Properties

            public int CardID
            {
                get;
                private set;
            }

            /// <summary>
            /// The property has the same name as its type. C# resolves each use by context, so both
            /// the value and the type's static members stay reachable inside the class.
            /// </summary>
            public DateTime DateTime
            {
                get;
                private set;
            }

            /// <summary>
            /// Output slot with a public setter. It keeps its type's default until assigned.
            /// </summary>
            public CardCreditData NewCreditData
            {
                get;
                set;
            }

            #endregion

        }

        /// <summary>
        /// Carries the fullest set of inputs for adding credit to a card. Only CardID and Amount
        /// are required; the gift amount, both durations, both expiration dates and both first
        /// dates are nullable. NewCreditData is the single writable output.
        /// </summary>
        public class OnCardCreditExtentionEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// Copies all eleven arguments without cross-checks. A duration and an expiration date
            /// may both be given, or neither, and both are stored as they arrive.
            /// </summary>
            public OnCardCreditExtentionEventArgs
            (
                MethodBase method,
                byte[] token,
                int cardID,
                long amount,
                long? giftAmount,
                int? creditValidDuration,
                int? giftValidDuration,
                DateTime? creditExpirationDate,
                DateTime? giftExpirationDate,
                DateTime? firstCreditDate,
                DateTime? firstGiftDate
            ) : base(method,token)
            {
                CardID = cardID;
                Amount = amount;
                GiftAmount = giftAmount;
                CreditValidDuration = creditValidDuration;
                GiftValidDuration = giftValidDuration;
                CreditExpirationDate = creditExpirationDate;
                GiftExpirationDate = giftExpirationDate;
                FirstCreditDate = firstCreditDate;
                FirstGiftDate = firstGiftDate;
            }

            #endregion

            #region Properties

            public int CardID
            {
                get;
                private set;
            }

            public long Amount
            {
                get;
                private set;
            }

            /// <summary>
            /// Nullable, so a credit extension without a gift part is represented by null rather
            /// than by 0.
            /// </summary>
            public long? GiftAmount
            {
                get;
                private set;
            }

            /// <summary>
            /// The unit of this duration is not fixed here; the value is stored exactly as passed.
            /// </summary>
            public int? CreditValidDuration
            {
                get;
                private set;
            }

            public int? GiftValidDuration
            {
                get;
                private set;
            }

            /// <summary>
            /// Optional expiration date, stored next to CreditValidDuration. This class does not
            /// choose between the two.
            /// </summary>
            public DateTime? CreditExpirationDate
            {
                get;
                private set;
            }

            public DateTime? GiftExpirationDate
            {
                get;
                private set;
            }

            /// <summary>
            /// Optional date, stored as given. It is null when the caller passed none.
            /// </summary>
            public DateTime? FirstCreditDate
            {
                get;
                private set;
            }

            public DateTime? FirstGiftDate
            {
                get;
                private set;
            }

            /// <summary>
            /// The only member here with a public setter, so it is the only field that can be
            /// written after construction.
            /// </summary>
            public CardCreditData NewCreditData
            {
                get;
                set;
            }

            #endregion

        }

        /// <summary>
        /// Takes a card and amount as fixed inputs. It exposes five publicly writable members,
        /// ValidDuration, CreditExpirationDate, FirstCreditDate, NewCreditData and CheckResult,
        /// which are filled and read back on this instance.
        /// </summary>
        public class OnCheckCardCreditExtentionEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// Stores card and amount unchanged. All output members start at their defaults: the
            /// nullable ones at null and CheckResult at 0.
            /// </summary>
            public OnCheckCardCreditExtentionEventArgs
            (
                MethodBase method,
                byte[] token,
                int cardID,
                long amount
            ) : base(method,token)
            {
                CardID = cardID;
                Amount = amount;
            }

            #endregion

            #region Properties

            public int CardID
            {
                get;
                private set;
            }

            public long Amount
            {
                get;
                private set;
            }

            /// <summary>
            /// Writable output, unlike the CreditValidDuration input of
            /// OnCardCreditExtentionEventArgs. It stays null until assigned.
            /// </summary>
            public int? ValidDuration
            {
                get;
                set;
            }

            public DateTime? CreditExpirationDate
            {
                get;
                set;
            }

            public DateTime? FirstCreditDate
            {
                get;
                set;
            }

            public CardCreditData NewCreditData
            {
                get;
                set;
            }

            /// <summary>
            /// A single byte with a public setter, reading 0 until assigned. The meaning of each
            /// value is not defined in these classes.
            /// </summary>
            public Byte CheckResult
            { 
                get;
                set;
            }

            #endregion

        }

        /// <summary>
        /// Gift-side counterpart of OnCheckCardCreditExtentionEventArgs. Its input amount is named
        /// CreditAmount rather than Amount, and its outputs are GiftValidDuration, CheckResult,
        /// GiftAmount, GiftExpirationDate and FirstGiftDate.
        /// </summary>
        public class OnCheckGiftCardCreditExtentionEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnCheckGiftCardCreditExtentionEventArgs
            (
                MethodBase method,
                byte[] token,
                int cardID,
                long creditAmount
            ) : base(method, token)
            {
                CardID = cardID;
                CreditAmount = creditAmount;
            }

            #endregion

            #region Properties

            public int CardID
            {
                get;
                private set;
            }

            /// <summary>
            /// Read-only input, fixed at construction. The gift figures below are separate writable
            /// outputs.
            /// </summary>
            public long CreditAmount
            {
                get;
                private set;
            }

            public int? GiftValidDuration
            {
                get;
                set;
            }

            public Byte CheckResult
            {
                get;
                set;
            }

            /// <summary>
            /// An output here, whereas GiftAmount in OnCardCreditExtentionEventArgs is a read-only
            /// input.
            /// </summary>
            public long? GiftAmount
            {
                get;
                set;
            }

            public DateTime? GiftExpirationDate
            {
                get;
                set;
            }
            public DateTime? FirstGiftDate
            {
                get;
                set;
            }

            #endregion

        }

        /// <summary>
        /// Same inputs as OnCreditTransferEventArgs except the expiry. Here TransferExpireDate is a
        /// writable output, filled alongside CheckResult.
        /// </summary>
        public class OnCheckCreditTransferEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// Stores source, destination and amount unchanged. Equal card IDs or a non-positive
            /// amount are not rejected at this point.
            /// </summary>
            public OnCheckCreditTransferEventArgs(MethodBase method, byte[] token, int sourceCardID, int destinationCardID, long amount) : base(method,token)
            {
                SourceCardID = sourceCardID;
                DestinationCardID = destinationCardID;
                Amount = amount;
            }

            #endregion

            #region Properties

            public int SourceCardID
            {
                get;
                private set;
            }

            public int DestinationCardID
            {
                get;
                private set;
            }

            public long Amount
            {
                get;
                private set;
            }

            public Byte CheckResult
            {
                get;
                set;
            }

            /// <summary>
            /// Public setter, so the expiry flows out of this object. In OnCreditTransferEventArgs
            /// the same-named property flows in.
            /// </summary>
            public DateTime? TransferExpireDate
            {
                get;
                set;
            }

            #endregion

        }

        /// <summary>
        /// Takes one transaction ID in. State is the only output and reads 0 until assigned.
        /// </summary>
        public class OnRevokeRefundEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnRevokeRefundEventArgs(MethodBase method, byte[] token, int transactionID) : base(method,token)
            {
                TransactionID = transactionID;
            }

            #endregion

            #region Properties

            public int TransactionID
            {
                get;
                private set;
            }

            /// <summary>
            /// A byte with a public setter. Its values are not defined in this class.
            /// </summary>
            public Byte State
            {
                get;
                set;
            }

            #endregion

        }

        /// <summary>
        /// Carries only the ID of the transfer transaction to revoke. It has no output member.
        /// </summary>
        public class OnRevokeCreditTransferEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnRevokeCreditTransferEventArgs(MethodBase method, byte[] token, int transactionID) : base(method,token)
            {
                TransactionID = transactionID;
            }

            #endregion

            #region Properties

            public int TransactionID
            {
                get;
                private set;
            }

            #endregion

        }

        /// <summary>
        /// Carries only a transaction ID, like the other revoke args. It has no result member.
        /// </summary>
        public class OnRevokeCreditExtentionEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnRevokeCreditExtentionEventArgs
            (
                MethodBase method,
                byte[] token,
                int transactionID
            ) : base(method,token)
            {
                TransactionID = transactionID;
            }

            #endregion

            #region Properties

            public int TransactionID
            {
                get;
                private set;
            }

            #endregion

        }

        /// <summary>
        /// Carries a single transaction ID with no output member, matching
        /// OnRevokeCreditTransferEventArgs in shape.
        /// </summary>
        public class OnRevokeItemTransactionEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnRevokeItemTransactionEventArgs
            (
                MethodBase method,
                byte[] token,
                int transactionID
            ) : base(method,token)
            {
                TransactionID = transactionID;
            }

            #endregion

            #region Properties

            public int TransactionID
            {
                get;
                private set;
            }

            #endregion

        }

        /// <summary>
        /// Takes a card ID. Its four outputs are nullable or a string, so each stays null until
        /// assigned and can report "no transaction" by staying null.
        /// </summary>
        public class OnGetLastItemTransactionEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnGetLastItemTransactionEventArgs(MethodBase method, byte[] token, int cardID) : base(method, token)
            {
                CardID = cardID;
            }

            #endregion

            #region Properties

            public int CardID
            {
                get;
                private set;
            }

            public DateTime? TransactionDateTime
            {
                get;
                set;
            }

            public int? TransactionID
            {
                get;
                set;
            }

            public string ItemName
            {
                get;
                set;
            }

            /// <summary>
            /// Declared on one line but behaves the same as the other auto-properties: nullable
            /// long, publicly settable, null until assigned.
            /// </summary>
            public long? Amount { get; set; }




            #endregion

        }

        /// <summary>
        /// Query args in which every filter is optional: card, date range, amount range and two
        /// name strings. RefundTransactions is the output list.
        /// </summary>
        public class OnGetRefundTransactionEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// Stores each filter as given. Nothing checks that a From value is not greater than
            /// its To, so FromAmount 500 with ToAmount 100 is kept as is.
            /// </summary>
            public OnGetRefundTransactionEventArgs(MethodBase method, byte[] token, int? cardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, String customerFullName, String userFullName) : base(method,token)
            {
                CardID = cardID;
                FromDateTime = fromDateTime;
                ToDateTime = toDateTime;
                ToAmount = toAmount;
                FromAmount = fromAmount;
                CustomerFullName = customerFullName;
                UserFullName = userFullName;
            }

            #endregion

            #region Properties

            public int? CardID
            {
                get;
                private set;
            }

            public DateTime? FromDateTime
            {
                get;
                private set;
            }

            public DateTime? ToDateTime
            {
                get;
                private set;
            }

            /// <summary>
            /// A plain string filter, stored without trimming or case change. It may be null.
            /// </summary>
            public String CustomerFullName
            {
                get;
                private set;
            }

            public String UserFullName
            {
                get;
                private set;
            }
            
            public long? FromAmount
            {
                get;
                private set;
            }

            public long? ToAmount
            {
                get;
                private set;
            }

            /// <summary>
            /// A List is a reference type, so this reads null until assigned. Null therefore means
            /// "not filled", which differs from an assigned empty list.
            /// </summary>
            public List<RefundTransaction> RefundTransactions
            {
                get;
                set;
            }
            #endregion

        }

        /// <summary>
        /// Like the refund query but with separate optional source and destination card filters.
        /// CreditTransferTransactions is the output.
        /// </summary>
        public class OnGetTransferTransactionEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// Copies all eight filters unchanged, including nulls. No range or ordering check is
            /// made.
            /// </summary>
            public OnGetTransferTransactionEventArgs(MethodBase method, byte[] token, int? sourceCardID, int? destinationCardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, String customerFullName, String userFullName) : base(method,token)
            {
                SourceCardID = sourceCardID;
                DestinationCardID = destinationCardID;
                FromDateTime = fromDateTime;
                ToDateTime = toDateTime;
                FromAmount = fromAmount;
                ToAmount = toAmount;
                CustomerFullName = customerFullName;
                UserFullName = userFullName;
            }

            #endregion

            #region Properties

            public int? SourceCardID
            {
                get;
                private set;
            }

            public int? DestinationCardID
            {
                get;
                private set;
            }

            public DateTime? FromDateTime
            {
                get;
                private set;
            }

            public DateTime? ToDateTime
            {
                get;
                private set;
            }

            public String CustomerFullName
            {
                get;
                private set;
            }

            public String UserFullName
            {
                get;
                private set;
            }

            public long? FromAmount
            {
                get;
                private set;
            }

            public long? ToAmount
            {
                get;
                private set;
            }

            /// <summary>
            /// Reads null until assigned, so readers must check for null as well as for an empty
            /// list.
            /// </summary>
            public List<CreditTransferTransaction> CreditTransferTransactions
            {
                get;
                set;
            }
            #endregion

        }

        /// <summary>
        /// Same filter shape as OnGetRefundTransactionEventArgs, with ChargeTransactions as the
        /// output list.
        /// </summary>
        public class OnGetChargeTransactionEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnGetChargeTransactionEventArgs(MethodBase method, byte[] token, int? cardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, String customerFullName, String userFullName) : base(method,token)
            {
                CardID = cardID;
                FromDateTime = fromDateTime;
                ToDateTime = toDateTime;
                FromAmount = fromAmount;
                ToAmount = toAmount;
                CustomerFullName = customerFullName;
                UserFullName = userFullName;
            }

            #endregion

            #region Properties

            public int? CardID
            {
                get;
                private set;
            }

            public DateTime? FromDateTime
            {
                get;
                private set;
            }

            public DateTime? ToDateTime
            {
                get;
                private set;
            }

            public String CustomerFullName
            {
                get;
                private set;
            }

            public String UserFullName
            {
                get;
                private set;
            }

            public long? FromAmount
            {
                get;
                private set;
            }

            public long? ToAmount
            {
                get;
                private set;
            }

            /// <summary>
            /// Output list, null until assigned.
            /// </summary>
            public List<ChargeTransaction> ChargeTransactions
            {
                get;
                set;
            }
            #endregion

        }

        /// <summary>
        /// Carries an optional reader ID and an address string for a callback registration.
        /// </summary>
        public class OnSetCallBackEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors


            /// <summary>
            /// Passes null as the token to the base, so these args carry no token whatever the
            /// caller holds.
            /// </summary>
            public OnSetCallBackEventArgs(MethodBase method, int? readerID, String address) : base(method, null)
            {
                ReaderID = readerID;
                Address = address;
            }

            #endregion

            #region Properties

            public int? ReaderID
            {
                get;
                private set;
            }

            /// <summary>
            /// Stored as given. It may be null or empty, and its format is not checked here.
            /// </summary>
            public String Address
            {
                get;
                private set;
            }
            #endregion

        }

        /// <summary>
        /// Log query filters by user, action and entity IDs plus a date range, each nullable. Logs
        /// is the output list.
        /// </summary>
        public class OnGetLogsEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnGetLogsEventArgs(MethodBase method, byte[] token, int? userID, int? actionID, int? entityID, DateTime? fromDateTime, DateTime? toDateTime) : base(method,token)
            {
                UserID = userID;
                ActionID = actionID;
                EntityID = entityID;
                FromDateTime = fromDateTime;
                ToDateTime = toDateTime;
            }

            #endregion

            #region Properties

            public int? UserID
            {
                get;
                private set;
            }

            public int? ActionID
            {
                get;
                private set;
            }

            public int? EntityID
            {
                get;
                private set;
            }

            public DateTime? FromDateTime
            {
                get;
                private set;
            }

            public DateTime? ToDateTime
            {
                get;
                private set;
            }

            /// <summary>
            /// Output list with a public setter, null until assigned.
            /// </summary>
            public List<Log> Logs
            {
                get;
                set;
            }
            #endregion

        }

        /// <summary>
        /// Carries only the method and token, with no request values and no output member.
        /// </summary>
        public class OnUpdateUserCheckInEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors

            public OnUpdateUserCheckInEventArgs
            (
                MethodBase method,
                byte[] token
            ) : base(method,token)
            {
            }

            #endregion
        }

        /// <summary>
        /// Report args for one card, with an optional date range and transaction type.
        /// CardTransactions is the list that the operation result is read from.
        /// </summary>
        public class OnGetCardTransactionReportEventArgs : ServiceHostOperationEventArgs
        {
            // Read and filled only by the older handler in MinolinCreditManagementService.TransactionPrint, which nothing wires (the operation returns what .TransactionReports/.AggregateReports fill).
            public int? WorkShiftID { get; set; }
            public List<CardTransactionReportItem> Items { get; set; }

            #region Constructors

            /// <summary>
            /// CardID is a plain int here, unlike the int? filters of the query args, so this
            /// report is always scoped to one card.
            /// </summary>
            public OnGetCardTransactionReportEventArgs(MethodBase method, byte[] token, int cardID, DateTime? fromDate, DateTime? toDate, CardTransactionType? transactionType) : base(method, token)
            {
                CardID = cardID;
                FromDate = fromDate;
                ToDate = toDate;
                TransactionType = transactionType;
            }
            #endregion

            #region Properties

            public int CardID
            {
                get;
                private set;
            }

            public DateTime? FromDate
            {
                get;
                private set;
            }

            public DateTime? ToDate
            {
                get;
                private set;
            }

            /// <summary>
            /// Nullable enum, so a caller can omit the type and the property stays null.
            /// </summary>
            public CardTransactionType? TransactionType
            {
                get;
                private set;
            }

            /// <summary>
            /// Output list, null until assigned.
            /// </summary>
            public List<CardTransactionDenotativeReport> CardTransactions
            {
                get;
                set;
            }
            #endregion

        }
        /// <summary>
        /// Detailed report args scoped to one card and one item, both required, plus an optional
        /// date range.
        /// </summary>
        public class OnGetCardTransactionDetailedReportEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors

            /// <summary>
            /// The parameter spelled formDate is stored in FromDate.
            /// </summary>
            public OnGetCardTransactionDetailedReportEventArgs(MethodBase method, byte[] token, int cardID, int itemID, DateTime? formDate, DateTime? toDate) : base(method, token)
            {
                CardID = cardID;
                ItemID = itemID;
                FromDate = formDate;
                ToDate = toDate;
            }
            #endregion

            #region Properties

            public int ItemID
            {
                get;
                private set;
            }


            public int CardID
            {
                get;
                private set;
            }

            public DateTime? FromDate
            {
                get;
                private set;
            }

            public DateTime? ToDate
            {
                get;
                private set;
            }

            /// <summary>
            /// Output list, null until assigned.
            /// </summary>
            public List<CardTransactionDetailedDenotativeReport> CardTransactions
            {
                get;
                set;
            }
            #endregion

        }
        /// <summary>
        /// User-scoped report args. UserID is required, while the dates and the transaction type
        /// are optional.
        /// </summary>
        public class OnGetUserTransactionReportEventArgs : ServiceHostOperationEventArgs
        {
            // Read and filled only by the older handler in MinolinCreditManagementService.TransactionPrint, which nothing wires (the operation returns what .TransactionReports/.AggregateReports fill).
            public int? WorkShiftID { get; set; }
            public List<UserTransactionReportItem> Items { get; set; }

            #region Constructors

            /// <summary>
            /// Stores the user ID and filters unchanged. UserTransactions is left for later
            /// assignment.
            /// </summary>
            public OnGetUserTransactionReportEventArgs(MethodBase method, byte[] token, int userID, DateTime? fromDate, DateTime? toDate, UserTransactionType? transactionType) : base(method, token)
            {
                UserID = userID;
                FromDate = fromDate;
                ToDate = toDate;
                TransactionType = transactionType;
            }
            #endregion

            #region Properties

            public int UserID
            {
                get;
                private set;
            }


            public DateTime? FromDate
            {
                get;
                private set;
            }

            public DateTime? ToDate
            {
                get;
                private set;
            }

            public UserTransactionType? TransactionType
            {
                get;
                private set;
            }

            /// <summary>
            /// Output list, null until assigned.
            /// </summary>
            public List<UserTransactionDenotativeReport> UserTransactions
            {
                get;
                set;
            }
            #endregion

        }

        /// <summary>
        /// Item-scoped report args with a required item ID and an optional date range.
        /// </summary>
        public class OnGetItemTransactionReportEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors

            public OnGetItemTransactionReportEventArgs(MethodBase method, byte[] token, int itemID, DateTime? fromDate, DateTime? toDate) : base(method, token)
            {
                ItemID = itemID;
                FromDate = fromDate;
                ToDate = toDate;
            }
            #endregion

            #region Properties

            public int ItemID
            {
                get;
                private set;
            }
            public DateTime? FromDate
            {
                get;
                private set;
            }

            public DateTime? ToDate
            {
                get;
                private set;
            }

            /// <summary>
            /// Output list, null until assigned.
            /// </summary>
            public List<ItemTransactionDenotativeReport> ItemTransactions
            {
                get;
                set;
            }

            #endregion

        }

        /// <summary>
        /// Same inputs as OnGetItemTransactionReportEventArgs, but the output list holds the
        /// detailed report type.
        /// </summary>
        public class OnGetItemTransactionDetailedReportEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors

            public OnGetItemTransactionDetailedReportEventArgs(MethodBase method, byte[] token, int itemID, DateTime? fromDate, DateTime? toDate) : base(method, token)
            {
                ItemID = itemID;
                FromDate = fromDate;
                ToDate = toDate;
            }
            #endregion

            #region Properties

            public int ItemID
            {
                get;
                private set;
            }
            public DateTime? FromDate
            {
                get;
                private set;
            }

            public DateTime? ToDate
            {
                get;
                private set;
            }

            /// <summary>
            /// The output property is named itemTransactions, starting lowercase. Code reading it
            /// must use that exact spelling.
            /// </summary>
            public List<ItemTransactionDetailedDenotativeReport> itemTransactions
            {
                get;
                set;
            }

            #endregion

        }

        #region Aggregate Report

        /// <summary>
        /// Aggregate report over cards, optionally narrowed by group ID, date range and transaction
        /// type. CardTransactions is the output list.
        /// </summary>
        public class OnGetCardTransactionAggregateReportEventArgs : ServiceHostOperationEventArgs
        {
            // Read and filled only by the older handler in MinolinCreditManagementService.ItemTransactions, which nothing wires (the operation returns what .TransactionReports/.AggregateReports fill).
            public List<int> IDList { get; set; }
            public List<ItemTransactionAggregateReportForCard> Cards { get; set; }

            #region Constructors

            /// <summary>
            /// GroupID is nullable here, unlike the required IDs of the per-card reports, so the
            /// aggregate can span every group the handler chooses.
            /// </summary>
            public OnGetCardTransactionAggregateReportEventArgs(MethodBase method, byte[] token, int? groupID, DateTime? fromDate, DateTime? toDate, CardTransactionType? transactionType) : base(method, token)
            {
                GroupID = groupID;
                FromDate = fromDate;
                ToDate = toDate;
                TransactionType = transactionType;
            }
            #endregion

            #region Properties

            public int? GroupID
            {
                get;
                private set;
            }

            public DateTime? FromDate
            {
                get;
                private set;
            }

            public DateTime? ToDate
            {
                get;
                private set;
            }

            public CardTransactionType? TransactionType
            {
                get;
                private set;
            }

            /// <summary>
            /// Output list, null until assigned.
            /// </summary>
            public List<CardTransactionAggregateReport> CardTransactions
            {
                get;
                set;
            }
            #endregion

        }

        /// <summary>
        /// User aggregate args. Unlike the other aggregates, the constructor takes no ID or group
        /// filter, only dates and a transaction type.
        /// </summary>
        public class OnGetUserTransactionAggregateReportEventArgs : ServiceHostOperationEventArgs
        {
            // Read and filled only by the older handler in MinolinCreditManagementService.ItemTransactions, which nothing wires (the operation returns what .TransactionReports/.AggregateReports fill).
            public List<int> IDList { get; set; }
            public List<ItemTransactionAggregateReportForUser> Users { get; set; }

            #region Constructors

            public OnGetUserTransactionAggregateReportEventArgs(MethodBase method, byte[] token, DateTime? fromDate, DateTime? toDate, UserTransactionType? transactionType) : base(method, token)
            {
                FromDate = fromDate;
                ToDate = toDate;
                TransactionType = transactionType;
            }
            #endregion

            #region Properties

            public DateTime? FromDate
            {
                get;
                private set;
            }

            public DateTime? ToDate
            {
                get;
                private set;
            }

            public UserTransactionType? TransactionType
            {
                get;
                private set;
            }

            /// <summary>
            /// Output list, null until assigned.
            /// </summary>
            public List<UserTransactionAggregateReport> UserTransactions
            {
                get;
                set;
            }

            #endregion
        }


        /// <summary>
        /// Item aggregate args with an optional group ID and date range, and an ItemTransactions
        /// output list.
        /// </summary>
        public class OnGetItemTransactionAggregateReportEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors

            public OnGetItemTransactionAggregateReportEventArgs(MethodBase method, byte[] token,int? groupID, DateTime? fromDate, DateTime? toDate) : base(method, token)
            {
                GroupID = groupID;
                FromDate = fromDate;
                ToDate = toDate;
            }
            #endregion

            #region Properties
            public int? GroupID
            {
                get;
                private set;
            }

            public DateTime? FromDate
            {
                get;
                private set;
            }

            public DateTime? ToDate
            {
                get;
                private set;
            }

            /// <summary>
            /// Output list, null until assigned.
            /// </summary>
            public List<ItemTransactionAggregateReport> ItemTransactions
            {
                get;
                set;
            }
            #endregion

        }

        /// <summary>
        /// Takes only method and token. GroupDiscounts is the writable output list and reads null
        /// until assigned.
        /// </summary>
        public class OnGetGroupDiscountsEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnGetGroupDiscountsEventArgs(MethodBase method, byte[] token) :
                base(method, token)
            {
            }

            #endregion

            #region Properties

            public List<GroupDiscount> GroupDiscounts
            {
                get;
                set;
            }

            #endregion
        }

        /// <summary>
        /// The discounts list is the input and its setter is private. The reference cannot be
        /// replaced, but List methods on it can still add, remove or change entries.
        /// </summary>
        public class OnSetGroupDiscountEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            public OnSetGroupDiscountEventArgs(MethodBase method, byte[] token, List<GroupDiscount> groupDiscount) :
                base(method, token)
            {
                // Stores the caller's list reference directly, so changes the caller makes to that
                // list afterwards are visible through this property.
                GroupDiscounts = groupDiscount;
            }

            #endregion

            #region Properties

            public List<GroupDiscount> GroupDiscounts
            {
                get;
                private set;
            }

            #endregion
        }

        /// <summary>
        /// Print args for a charge: printer, card, required charge amount and optional gift amount.
        /// Result is the writable outcome.
        /// </summary>
        public class OnChargeTransactionPrintEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// Copies the four values unchanged. GiftChargeAmount stays null when no gift part is
            /// given.
            /// </summary>
            public OnChargeTransactionPrintEventArgs(MethodBase method, byte[] token, int printerID, int cardID, long chargeAmount, long? giftChargeAmount) :
                base(method, token)
            {
                PrinterID = printerID;
                CardID = cardID;
                ChargeAmount = chargeAmount;
                GiftChargeAmount = giftChargeAmount;
            }

            #endregion

            #region Properties

            public int PrinterID
            {
                get;
                private set;
            }
            public int CardID
            {
                get;
                private set;
            }

            public long ChargeAmount
            {
                get;
                private set;
            }

            public long? GiftChargeAmount
            {
                get;
                private set;
            }

            /// <summary>
            /// Public setter, holding its type's default until assigned.
            /// </summary>
            public Result Result { get; set; }

            #endregion
        }

        /// <summary>
        /// Print args for a transfer. Unlike the charge print args, it has no Result member, so no
        /// outcome is carried back on it.
        /// </summary>
        public class OnTransferTransactionPrintEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors

            /// <summary>
            /// Stores printer, both card IDs and the amount unchanged, with no check that the two
            /// cards differ.
            /// </summary>
            public OnTransferTransactionPrintEventArgs(MethodBase method, byte[] token, int printerID, int fromCardID, int toCardID, long transferAmount) :
                base(method, token)
            {
                PrinterID = printerID;
                FromCardID = fromCardID;
                ToCardID = toCardID;
                TransferAmount = transferAmount;
            }
            #endregion

            #region Properties

            public int PrinterID
            {
                get;
                private set;
            }
            public int FromCardID
            {
                get;
                private set;
            }

            public int ToCardID
            {
                get;
                private set;
            }

            public long TransferAmount
            {
                get;
                private set;
            }

            #endregion
        }

        /// <summary>
        /// Activation check args that take no arguments at all. Result, Abilities and Limitations
        /// are all outputs.
        /// </summary>
        public class OnCheckActivationEventArgs : ServiceHostOperationEventArgs
        {

            #region Constructors

            /// <summary>
            /// Passes null for both method and token, so these args are tied to no invoked method
            /// and no caller token.
            /// </summary>
            public OnCheckActivationEventArgs() :
                base(null,null)
            {

            }

            #endregion

            #region Properties 



            
            public Result Result { get; set; }

            /// <summary>
            /// Output array, null until assigned. Its length and the meaning of each index are not
            /// fixed here.
            /// </summary>
            public bool[] Abilities { get; set; }

            /// <summary>
            /// Output map from a string key to an unsigned 32-bit limit, null until assigned.
            /// Reading a missing key through the indexer throws KeyNotFoundException, so
            /// TryGetValue avoids that.
            /// </summary>
            public Dictionary<String, UInt32> Limitations { get; set; }

            #endregion
        }

        /// <summary>
        /// Takes a name filter. buffetItems is the output list.
        /// </summary>
        public class OnGetBuffetItemsEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors
            public OnGetBuffetItemsEventArgs(MethodBase method, byte[] token, String name) : base(method, token)
            {
                Name = name;
            }
            #endregion

            #region Properties
            /// <summary>
            /// Unlike most inputs in these classes, this one has a public setter, so the name
            /// filter can be changed after construction.
            /// </summary>
            public String Name
            {
                get;
                set;
            }

            /// <summary>
            /// Lowercase-named output list, null until assigned.
            /// </summary>
            public List<BuffetItem> buffetItems
            {
                get;
                set;
            }
            #endregion
        }

        /// <summary>
        /// Carries one buffet item to add. The property has the same name as the constructor
        /// parameter.
        /// </summary>
        public class OnAddBuffetItemEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors
            public OnAddBuffetItemEventArgs(MethodBase method, byte[] token, BuffetItem buffetItem) : base(method, token)
            {
                // The this. prefix is required because the parameter hides the property. Without
                // it the parameter would be assigned to itself and the property would stay unset.
                this.buffetItem = buffetItem;
            }
            #endregion

            #region Poproperties
            public BuffetItem buffetItem
            {
                get;
                private set;
            }
            #endregion
        }

        /// <summary>
        /// Carries the edited item and the original one. The edited item has a public setter, while
        /// the original is fixed.
        /// </summary>
        public class OnEditBuffetItemEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors
            public OnEditBuffetItemEventArgs(MethodBase method, byte[] token, BuffetItem buffetItem, BuffetItem originalBuffetItem) : base(method, token)
            {
                BuffetItem = buffetItem;
                OriginalBuffetItem = originalBuffetItem;    
            }
            #endregion

            #region Properties
            /// <summary>
            /// Public setter, so the edited item can be replaced after construction while
            /// OriginalBuffetItem keeps the pre-edit value.
            /// </summary>
            public BuffetItem BuffetItem
            {
                get;
                set;
            }

            public BuffetItem OriginalBuffetItem
            {
                get;
                private set;
            }
            #endregion
        }

        /// <summary>
        /// Carries only the ID of the buffet item to delete.
        /// </summary>
        public class OnDeleteBuffetItemEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors
            public OnDeleteBuffetItemEventArgs(MethodBase method, byte[] token, int id) : base(method, token)
            {
                // The this. prefix tells the lowercase property apart from the parameter of the
                // same name; without it the assignment would target the parameter.
                this.id = id;
            }
            #endregion

            #region Properties
            public int id
            {
                get;
                private set;
            }
            #endregion
        }

        /// <summary>
        /// Carries a purchase header and its detail lines, both read-only after construction.
        /// </summary>
        public class OnInsertBuffetPurchaseTransactionEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors
            public OnInsertBuffetPurchaseTransactionEventArgs(MethodBase method, byte[] token, BuffetPurchaseFactor buffetPurchaseFactor,List<BuffetPurchaseDetail> purchaseDetailsList) : base(method, token)
            {
                BuffetPurchaseFactor = buffetPurchaseFactor;
                // Stores the caller's list reference, so later changes to that list are visible
                // here.
                PurchaseDetailsList = purchaseDetailsList;
            }
            #endregion

            #region Properties
            public List<BuffetPurchaseDetail> PurchaseDetailsList
            {
                get;
                private set;
            }

            public BuffetPurchaseFactor BuffetPurchaseFactor
            {
                get;
                private set;
            }
            #endregion
        }

        /// <summary>
        /// Carries the edited purchase header, the edited detail list and the original header. Only
        /// the original is read-only.
        /// </summary>
        public class OnEditBuffetPurchaseTransactionEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors
            /// <summary>
            /// The factor and detail list arrive as ref parameters, but the constructor only reads
            /// them. Reassigning BuffetPurchaseFactor or EditedPurchaseDetailsList later does not
            /// change the caller's variables, though changes made inside a shared object or list
            /// are still seen through both.
            /// </summary>
            public OnEditBuffetPurchaseTransactionEventArgs(MethodBase method, byte[] token, ref BuffetPurchaseFactor buffetPurchaseFactor, ref List<BuffetPurchaseDetail> editedPurchaseDetailsList, BuffetPurchaseFactor originalBuffetPurchaseTransaction) : base(method, token)
            {
                OriginalBuffetPurchaseTransaction = originalBuffetPurchaseTransaction;
                BuffetPurchaseFactor = buffetPurchaseFactor;
                EditedPurchaseDetailsList = editedPurchaseDetailsList;
            }
            #endregion

            #region Properties
            public BuffetPurchaseFactor OriginalBuffetPurchaseTransaction
            {
                get;
                private set;
            }

            /// <summary>
            /// Public setter, so the header can be replaced after construction, unlike
            /// OriginalBuffetPurchaseTransaction.
            /// </summary>
            public BuffetPurchaseFactor BuffetPurchaseFactor
            {
                get;
                set;
            }

            public List<BuffetPurchaseDetail> EditedPurchaseDetailsList
            {
                get;
                set;
            }
            #endregion
        }

        /// <summary>
        /// Purchase query with optional first and last name, card ID and date range.
        /// purchaseFactorList is the output.
        /// </summary>
        public class OnGetBuffetPurchaseTransactionsEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors
            /// <summary>
            /// Stores each filter as given. The names are not trimmed and the dates are not
            /// ordered.
            /// </summary>
            public OnGetBuffetPurchaseTransactionsEventArgs(MethodBase method, byte[] token, String customerFirstName, String customerLastName, int?cardId, DateTime? fromDateTime, DateTime? toDateTime)
                : base(method, token)
            {
                CustomerFirstName = customerFirstName;
                CustomerLastName = customerLastName;
                CardId = cardId;
                FromDateTime = fromDateTime;
                ToDateTime = toDateTime;
            }
            #endregion
            #region Properties
            public String CustomerFirstName
            {
                get;
                private set;
            }

            public String CustomerLastName
            {
                get;
                private set;
            }

            public int? CardId
            {
                get;
                private set;
            }

            public DateTime? FromDateTime
            {
                get;
                private set;
            }

            public DateTime? ToDateTime
            {
                get;
                private set;
            }

            /// <summary>
            /// Lowercase-named output list, null until assigned.
            /// </summary>
            public List<BuffetPurchaseFactor> purchaseFactorList
            {
                get;
                set;
            }
            #endregion
        }

        /// <summary>
        /// Takes a purchase ID. purchaseDetailsList is the output list and reads null until
        /// assigned.
        /// </summary>
        public class OnGetPurchaseTransactionDetailsListEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors
            public OnGetPurchaseTransactionDetailsListEventArgs(MethodBase method, byte[] token, int id) : base(method, token)
            {
                this.id = id;
            }
            #endregion
            #region Properties
            public int id
            {
                get;
                private set;
            }
            public List<BuffetPurchaseDetail> purchaseDetailsList
            {
                get;
                set;
            }
            #endregion
        }

        /// <summary>
        /// Carries only the ID of the purchase to delete.
        /// </summary>
        public class OnDeletePurchaseTransactionEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors
            public OnDeletePurchaseTransactionEventArgs(MethodBase method, byte[] token, int id) : base(method, token)
            {
                this.id = id;
            }
            #endregion
            #region Properties
            public int id
            {
                get;
                private set;
            }
            #endregion
        }

        /// <summary>
        /// Takes a serial number string. The matching header and detail list are both writable
        /// outputs.
        /// </summary>
        public class OnGetBuffetPurchaseTransactionsBySerialNumberEventArgs : ServiceHostOperationEventArgs
        {
            #region Constructors
            public OnGetBuffetPurchaseTransactionsBySerialNumberEventArgs(MethodBase method, byte[] token, String serialNumber) : base(method, token)
            {
                // The this. prefix tells the lowercase property apart from the parameter of the
                // same name.
                this.serialNumber = serialNumber;
            }
            #endregion

            #region Properties
            public String serialNumber
            {
                get;
                private set;
            }
            public BuffetPurchaseFactor BuffetPurchaseFactor
            {
                get;
                set;
            }
            /// <summary>
            /// Output list, null until assigned, filled next to BuffetPurchaseFactor.
            /// </summary>
            public List<BuffetPurchaseDetail> BuffetPurchaseDetailsList
            {
                get;
                set;
            }
            #endregion
        }

        #endregion
        #endregion
    }
}
