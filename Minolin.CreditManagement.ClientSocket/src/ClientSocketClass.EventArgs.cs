/*
 * Holds the result objects for the operations of the client class, one nested type per operation,
 * each carrying what that operation sent back once it has completed. Each type overrides
 * SetValues, which receives the operation's outputs as a positional object array and copies them
 * into typed properties by casting one slot after another. Slot 0 is cast to Result in every type,
 * and any further slots hold the operation's other outputs in a fixed order that the cast sequence
 * must match exactly. That order is not the order in which the properties are declared. Types
 * whose operation returns only a status read nothing past slot 0.
 */
namespace Minolin.CreditManagement.ClientSocket
{
    
    /// <summary>
    /// کلاس مربوط به کلاینت
    /// </summary>
    public partial class ClientSocketClass : Solmevel.ServiceModel.WcfClientBase<Minolin.CreditManagement.ClientSocket.IClientSocket, System.ServiceModel.BasicHttpBinding>, Minolin.CreditManagement.ClientSocket.IClientSocket
    {
        public partial class GetAccessTemplatesCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            /// <summary>
            /// Status of the call, taken from slot 0. It is assigned before any later slot is read,
            /// so if a later cast throws, Result has already been set.
            /// </summary>
            public Result Result { get; set; }

            /// <summary>
            /// Slot 0 becomes Result and slot 1 must be a List&lt;AccessTemplate&gt;. A null in
            /// slot 1 passes through this reference cast as null. An array with fewer than two
            /// entries throws IndexOutOfRangeException.
            /// </summary>
            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                AccessTemplates = (System.Collections.Generic.List<AccessTemplate>)results[1];
            }

            /// <summary>
            /// Empty constructor. Properties keep their default values until SetValues runs.
            /// </summary>
            public GetAccessTemplatesCompletedEventArgs()
            {
            }
        }

        /// <summary>
        /// Layout is the status plus the integer ID of the added template in slot 1.
        /// </summary>
        public class AddAccessTemplateCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            /// <summary>
            /// Private setter, so only SetValues assigns it. It stays 0 if SetValues never runs.
            /// </summary>
            public int AccessTemplateID { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // This is an unboxing cast, so slot 1 must hold a boxed int exactly. A null throws
                // NullReferenceException, and a boxed long or short throws InvalidCastException
                // instead of converting.
                AccessTemplateID = (int)results[1];
            }
        }

        /// <summary>
        /// Layout is the status, then the AccessTemplate object in slot 1.
        /// </summary>
        public class EditAccessTemplateCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            /// <summary>
            /// Public setter, so a handler can replace the value that SetValues read from slot 1.
            /// </summary>
            public AccessTemplate AccessTemplate { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Slot 1 is cast to AccessTemplate. A value of an unrelated type throws
                // InvalidCastException.
                this.AccessTemplate = (AccessTemplate)results[1];
            }
        }

        /// <summary>
        /// Same two-slot layout as EditAccessTemplateCompletedEventArgs: the status, then the
        /// AccessTemplate object.
        /// </summary>
        public class RemoveAccessTemplateCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public AccessTemplate AccessTemplate { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.AccessTemplate = (AccessTemplate)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus the list of users in slot 1.
        /// </summary>
        public class GetUsersCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            /// <summary>
            /// A null in slot 1 leaves this null rather than an empty list, so a handler should
            /// test it before iterating.
            /// </summary>
            public System.Collections.Generic.List<User> Users { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // The cast target is List<User> specifically. A User[] or any other collection in
                // slot 1 throws InvalidCastException even if it holds the same items.
                Users = (System.Collections.Generic.List<User>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus the new user's int ID, unboxed the same way as
        /// AccessTemplateID.
        /// </summary>
        public class AddUserCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public int UserID { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Example: results {status, 42} gives UserID 42. Results {status, 42L} throws,
                // because a boxed long cannot be unboxed to int.
                UserID = (int)results[1];
            }
        }

        /// <summary>
        /// SetValues here reads only slot 0, so a one-element array is enough for it.
        /// </summary>
        public class EditUserCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public User User { get; set; }

            protected override void SetValues(object[] results)
            {
                // Only slot 0 is read. Any extra entries in the array are ignored.
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// SetValues here, as in EditUserCompletedEventArgs, reads only the status slot.
        /// </summary>
        public class RemoveUserCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public User User { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type: the call reports success or failure through Result and nothing else.
        /// </summary>
        public class UserChangeStatusCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            /// <summary>
            /// Reads slot 0 only. An empty array throws IndexOutOfRangeException.
            /// </summary>
            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type with the same one-slot layout as UserChangeStatusCompletedEventArgs.
        /// </summary>
        public class UserChangePasswordCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type. Its SetValues needs an array of at least one entry.
        /// </summary>
        public class UserResetPasswordCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Three slots: the status, a nullable date in slot 1, and a long amount in slot 2.
        /// </summary>
        public class GetUserLastSettlementCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            /// <summary>
            /// This property's name matches the System.DateTime type, so references to that type in
            /// this class are written fully qualified to avoid ambiguity. A null in slot 1 yields a
            /// value with HasValue false instead of throwing.
            /// </summary>
            public System.Nullable<System.DateTime> DateTime { get; private set; }

            /// <summary>
            /// Unboxed from slot 2 as long. A null there throws NullReferenceException.
            /// </summary>
            public long RemainingAmount { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Example: results {status, null, 1500L} give DateTime with no value and
                // RemainingAmount 1500.
                DateTime = (System.Nullable<System.DateTime>)results[1];
                RemainingAmount = (long)results[2];
            }
        }

        /// <summary>
        /// Layout is the status plus a long amount in slot 1.
        /// </summary>
        public class GetCashAmountCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public long Amount { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // The value must be a boxed long. A boxed int 100 throws InvalidCastException
                // rather than widening to 100L.
                Amount = (long)results[1];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class SetSettlementCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                // Only slot 0 is read.
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type, with the same layout as SetSettlementCompletedEventArgs.
        /// </summary>
        public class RevokeSettlementCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type. No report data is copied out of the results array here.
        /// </summary>
        public class LoadReportCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;Card&gt; in slot 1.
        /// </summary>
        public class GetCardsCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<Card> Cards { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // A null list in slot 1 is stored as null, so Cards can be null even when the cast
                // succeeds.
                Cards = (System.Collections.Generic.List<Card>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus the new card's int ID in slot 1.
        /// </summary>
        public class AddCardCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public int CardID { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Unboxing to int: the value must be a boxed int, and a null throws.
                CardID = (int)results[1];
            }
        }

        /// <summary>
        /// Layout is the status, then the Card object in slot 1.
        /// </summary>
        public class EditCardCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public Card Card { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.Card = (Card)results[1];
            }
        }

        /// <summary>
        /// Same layout as EditCardCompletedEventArgs: the status, then the Card object.
        /// </summary>
        public class RemoveCardCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public Card Card { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.Card = (Card)results[1];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class CardChangeStatusCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type. Only slot 0 is read.
        /// </summary>
        public class SetCardsGroupCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Layout is the status plus the new group's int ID in slot 1.
        /// </summary>
        public class AddGroupCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public int GroupID { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // The value must be a boxed int. Null or another numeric type throws.
                GroupID = (int)results[1];
            }
        }

        /// <summary>
        /// Layout is the status, then the Group object in slot 1.
        /// </summary>
        public class EditGroupCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public Group Group { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.Group = (Group)results[1];
            }
        }

        /// <summary>
        /// Same two-slot layout as EditGroupCompletedEventArgs.
        /// </summary>
        public class RemoveGroupCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public Group Group { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.Group = (Group)results[1];
            }
        }

        /// <summary>
        /// Same shape as GetCardsCompletedEventArgs: the status plus a List&lt;Card&gt; in slot 1.
        /// </summary>
        public class GetGroupCardsCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<Card> Cards { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                Cards = (System.Collections.Generic.List<Card>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;Item&gt; in slot 1.
        /// </summary>
        public class GetGroupItemsCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<Item> Items { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                Items = (System.Collections.Generic.List<Item>)results[1];
            }
        }

        /// <summary>
        /// Three slots: the status, the customer list in slot 1, and a card list in slot 2.
        /// </summary>
        public class GetCustomersCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            /// <summary>
            /// Declared first but filled from slot 2, after Customers.
            /// </summary>
            public System.Collections.Generic.List<Card> CustomerCardsList { get; private set; }

            public System.Collections.Generic.List<Customer> Customers { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                // The read order is status, customers, cards. Because List<Customer> and
                // List<Card> are distinct types, non-null lists placed in the opposite slots throw
                // InvalidCastException.
                this.Result = (Result)results[0];
                Customers = (System.Collections.Generic.List<Customer>)results[1];
                CustomerCardsList = (System.Collections.Generic.List<Card>)results[2];
            }
        }

        /// <summary>
        /// Unlike the sibling types, this one stores the slot 0 status in ReturnedValue, so
        /// handlers must read that property here instead of Result.
        /// </summary>
        public class GetCustomerWithCardIdCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Customer Customer { get; private set; }

            /// <summary>
            /// Filled from slot 0. This type has no property named Result.
            /// </summary>
            public Result ReturnedValue { get; set; }

            protected override void SetValues(object[] results)
            {
                ReturnedValue = (Result)results[0];
                // Slot 1 is cast to Customer. Another type there throws InvalidCastException.
                this.Customer = (Customer)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus the new customer's int ID in slot 1.
        /// </summary>
        public class AddCustomerCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public int CustomerID { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // The value must be a boxed int. A null throws NullReferenceException.
                CustomerID = (int)results[1];
            }
        }

        /// <summary>
        /// Layout is the status, then the Customer object in slot 1.
        /// </summary>
        public class EditCustomerCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public Customer Customer { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.Customer = (Customer)results[1];
            }
        }

        /// <summary>
        /// Same two-slot layout as EditCustomerCompletedEventArgs.
        /// </summary>
        public class RemoveCustomerCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public Customer Customer { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.Customer = (Customer)results[1];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class CustomerChangeStatusCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Layout is the status plus a ChangeCardResult value in slot 1.
        /// </summary>
        public class CustomerChangeCardCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            /// <summary>
            /// Private setter, so it is assigned only by SetValues from slot 1.
            /// </summary>
            public ChangeCardResult ChangeCardResult { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.ChangeCardResult = (ChangeCardResult)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus a Setting object in slot 1.
        /// </summary>
        public class GetSettingsCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Setting Setting { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Slot 1 is cast to Setting. Another type there throws InvalidCastException.
                this.Setting = (Setting)results[1];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class SetSettingsCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type. Only slot 0 is read.
        /// </summary>
        public class RefundCardCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class CreditTransferCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Layout is the status plus a CardCreditData object in slot 1.
        /// </summary>
        public class CardValidityExtentionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            /// <summary>
            /// Public setter, unlike the private setters of most output properties in this class,
            /// so a handler can replace it.
            /// </summary>
            public CardCreditData NewCreditData { get; set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                NewCreditData = (CardCreditData)results[1];
            }
        }

        /// <summary>
        /// Same two-slot layout as CardValidityExtentionCompletedEventArgs.
        /// </summary>
        public class CardCreditExtentionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public CardCreditData NewCreditData { get; set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                NewCreditData = (CardCreditData)results[1];
            }
        }

        /// <summary>
        /// Six slots: the status, a byte check code, a nullable int duration, two nullable dates,
        /// and a CardCreditData object.
        /// </summary>
        public class CheckCardCreditExtentionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Nullable<System.DateTime> CreditExpirationDate { get; private set; }

            public CardCreditData NewCreditData { get; private set; }

            public System.Nullable<System.DateTime> FirstCreditDate { get; private set; }

            public System.Nullable<int> ValidDuration { get; private set; }

            /// <summary>
            /// An unboxed byte, so a null in slot 1 throws.
            /// </summary>
            public byte CheckResult { get; private set; }

            public Result Result { get; set; }

            /// <summary>
            /// The read order is status, CheckResult, ValidDuration, CreditExpirationDate,
            /// FirstCreditDate, NewCreditData, which differs from the declaration order. The array
            /// needs at least six entries.
            /// </summary>
            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Unboxing to byte requires a boxed byte. A boxed int 1 throws
                // InvalidCastException even though 1 fits in a byte.
                CheckResult = (byte)results[1];
                // The nullable casts accept either null or a boxed int. Example: {status, (byte)0,
                // null, null, null, data} gives ValidDuration and both dates with no value.
                ValidDuration = (System.Nullable<int>)results[2];
                CreditExpirationDate = (System.Nullable<System.DateTime>)results[3];
                FirstCreditDate = (System.Nullable<System.DateTime>)results[4];
                NewCreditData = (CardCreditData)results[5];
            }
        }

        /// <summary>
        /// Six slots: the status, a byte check code, a nullable long amount, a nullable int
        /// duration, and two nullable dates. No credit data is read.
        /// </summary>
        public class CheckGiftCardCreditExtentionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Nullable<int> GiftValidDuration { get; private set; }

            public byte CheckResult { get; private set; }

            public System.Nullable<long> GiftAmount { get; private set; }

            public System.Nullable<System.DateTime> GiftExpirationDate { get; private set; }

            public System.Nullable<System.DateTime> FirstGiftDate { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                // The amount is read before the duration (slots 2 then 3), the reverse of their
                // declaration order.
                this.Result = (Result)results[0];
                CheckResult = (byte)results[1];
                // Nullable<long> accepts null or a boxed long. A boxed int throws.
                GiftAmount = (System.Nullable<long>)results[2];
                GiftValidDuration = (System.Nullable<int>)results[3];
                GiftExpirationDate = (System.Nullable<System.DateTime>)results[4];
                FirstGiftDate = (System.Nullable<System.DateTime>)results[5];
            }
        }

        /// <summary>
        /// Three slots: the status, a byte check code, and a nullable expiry date.
        /// </summary>
        public class CheckCreditTransferCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public byte CheckResult { get; private set; }

            public System.Nullable<System.DateTime> TransferExpireDate { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                CheckResult = (byte)results[1];
                // A null in slot 2 gives TransferExpireDate with no value instead of an exception.
                TransferExpireDate = (System.Nullable<System.DateTime>)results[2];
            }
        }

        /// <summary>
        /// Layout is the status plus a byte State in slot 1. State is declared below SetValues.
        /// </summary>
        public class RevokeRefundCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Unboxing to byte, so slot 1 must hold a boxed byte. Null or a boxed int throws.
                State = (byte)results[1];
            }

            public byte State { get; private set; }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class RevokeCreditTransferCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type. Only slot 0 is read.
        /// </summary>
        public class RevokeCreditExtentionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class RevokeItemTransactionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Five slots: the status, a nullable date, a nullable int ID, a string name, and a
        /// nullable long amount.
        /// </summary>
        public class GetLastItemTransactionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Nullable<System.DateTime> TransactionDateTime { get; private set; }

            public System.Nullable<int> TransactionID { get; private set; }

            public Result Result { get; set; }

            /// <summary>
            /// Unlike the other outputs of this type, this one has a public setter. A string cast
            /// passes a null slot through as null.
            /// </summary>
            public string ItemName { get; set; }

            public System.Nullable<long> Amount { get; private set; }

            protected override void SetValues(object[] results)
            {
                // Every slot after 0 is nullable or a string. Example: {status, null, null, null,
                // null} fills all four outputs with null or no value and throws nothing.
                this.Result = (Result)results[0];
                TransactionDateTime = (System.Nullable<System.DateTime>)results[1];
                TransactionID = (System.Nullable<int>)results[2];
                ItemName = (string)results[3];
                Amount = (System.Nullable<long>)results[4];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;RefundTransaction&gt; in slot 1. The property has
        /// the same name as its element type.
        /// </summary>
        public class GetRefundTransactionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<RefundTransaction> RefundTransaction { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.RefundTransaction = (System.Collections.Generic.List<RefundTransaction>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;CreditTransferTransaction&gt; in slot 1.
        /// </summary>
        public class GetTransferTransactionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<CreditTransferTransaction> CreditTransferTransactions { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                CreditTransferTransactions = (System.Collections.Generic.List<CreditTransferTransaction>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;ChargeTransaction&gt; in slot 1.
        /// </summary>
        public class GetChargeTransactionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<ChargeTransaction> ChargeTransactions { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                ChargeTransactions = (System.Collections.Generic.List<ChargeTransaction>)results[1];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class SetCallBackCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;Log&gt; in slot 1.
        /// </summary>
        public class GetLogsCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<Log> Logs { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                Logs = (System.Collections.Generic.List<Log>)results[1];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class UpdateUserCheckInCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;CardTransactionDenotativeReport&gt; in slot 1.
        /// </summary>
        public class GetCardTransactionReportCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<CardTransactionDenotativeReport> CardTransactions { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                CardTransactions = (System.Collections.Generic.List<CardTransactionDenotativeReport>)results[1];
            }
        }

        /// <summary>
        /// Uses the property name CardTransactions, like the summary report type, but the element
        /// type here is CardTransactionDetailedDenotativeReport. A summary list in slot 1 throws
        /// InvalidCastException.
        /// </summary>
        public class GetCardTransactionDetailedReportCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<CardTransactionDetailedDenotativeReport> CardTransactions { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                CardTransactions = (System.Collections.Generic.List<CardTransactionDetailedDenotativeReport>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;UserTransactionDenotativeReport&gt; in slot 1.
        /// </summary>
        public class GetUserTransactionReportCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<UserTransactionDenotativeReport> UserTransactions { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                UserTransactions = (System.Collections.Generic.List<UserTransactionDenotativeReport>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;ItemTransactionDenotativeReport&gt; in slot 1.
        /// </summary>
        public class GetItemTransactionReportCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<ItemTransactionDenotativeReport> ItemTransactions { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                ItemTransactions = (System.Collections.Generic.List<ItemTransactionDenotativeReport>)results[1];
            }
        }

        /// <summary>
        /// The property name is shared with the summary item report, but the element type here is
        /// ItemTransactionDetailedDenotativeReport.
        /// </summary>
        public class GetItemTransactionDetailedReportCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<ItemTransactionDetailedDenotativeReport> ItemTransactions { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                ItemTransactions = (System.Collections.Generic.List<ItemTransactionDetailedDenotativeReport>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;CardTransactionAggregateReport&gt; in slot 1.
        /// </summary>
        public class GetCardTransactionAggregateReportCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<CardTransactionAggregateReport> CardTransactions { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                CardTransactions = (System.Collections.Generic.List<CardTransactionAggregateReport>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;UserTransactionAggregateReport&gt; in slot 1.
        /// </summary>
        public class GetUserTransactionAggregateReportCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<UserTransactionAggregateReport> UserTransactions { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                UserTransactions = (System.Collections.Generic.List<UserTransactionAggregateReport>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;ItemTransactionAggregateReport&gt; in slot 1.
        /// </summary>
        public class GetItemTransactionAggregateReportCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<ItemTransactionAggregateReport> ItemTransactions { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                ItemTransactions = (System.Collections.Generic.List<ItemTransactionAggregateReport>)results[1];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;GroupDiscount&gt; in slot 1. The list has a public
        /// setter.
        /// </summary>
        public class GetGroupDiscountCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public System.Collections.Generic.List<GroupDiscount> GroupDiscounts { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                GroupDiscounts = (System.Collections.Generic.List<GroupDiscount>)results[1];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class SetGroupDiscountCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class ChargeTransactionPrintCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type. Only slot 0 is read.
        /// </summary>
        public class TransferTransactionPrintCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Three slots: the status, a bool array, and a string-to-uint dictionary.
        /// </summary>
        public class CheckActivationCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public bool[] Abilities { get; set; }

            public System.Collections.Generic.Dictionary<string, uint> Limitations { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // The cast target is bool[] exactly. A List<bool> in slot 1 throws
                // InvalidCastException, and a null passes through as null.
                Abilities = (bool[])results[1];
                // The dictionary must be Dictionary<string, uint>. A Dictionary<string, int>
                // throws, because generic types with different arguments do not convert.
                Limitations = (System.Collections.Generic.Dictionary<string, uint>)results[2];
            }
        }

        /// <summary>
        /// Layout is the status plus a List&lt;BuffetItem&gt; in slot 1.
        /// </summary>
        public class GetBuffetItemsCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<BuffetItem> BuffetItems { get; private set; }

            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                BuffetItems = (System.Collections.Generic.List<BuffetItem>)results[1];
            }
        }

        /// <summary>
        /// Unlike AddUser or AddCard, no new ID is read back. Only slot 0 is used.
        /// </summary>
        public class AddBuffetItemCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Layout is the status, then the BuffetItem object in slot 1.
        /// </summary>
        public class EditBuffetItemCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            public BuffetItem BuffetItem { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.BuffetItem = (BuffetItem)results[1];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class DeleteBuffetItemCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Status-only type.
        /// </summary>
        public class InsertBuffetPurchaseTransactionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
            }
        }

        public partial class EditBuffetPurchaseTransactionCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs
        {
            /// <summary>
            /// Status from slot 0. This type also reads a purchase factor from slot 1 and a detail
            /// list from slot 2.
            /// </summary>
            public Result Result { get; set; }

            public System.Collections.Generic.List<BuffetPurchaseDetail> EditedPurchaseDetailsList { get; set; }

            public BuffetPurchaseFactor BuffetPurchaseFactor { get; set; }

            /// <summary>
            /// The factor is read from slot 1 before the details list from slot 2, the reverse of
            /// their declaration order. The array needs at least three entries.
            /// </summary>
            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.BuffetPurchaseFactor = (BuffetPurchaseFactor)results[1];
                EditedPurchaseDetailsList = (System.Collections.Generic.List<BuffetPurchaseDetail>)results[2];
            }
        }
    }
}
