// Hand-written ServiceDataSet (the designer-generated typed DataSet is not in the source): the
// tables and rows the service reads. A column's type is its property's type; Is<Column>Null()
// stands beside each column that may hold NULL.
using System;
using System.Data;

namespace Minolin.CreditManagement.Service
{
    public partial class ServiceDataSet : DataSet
    {
        /// <summary>
        /// Every table class in this file adds no members to TypedTable and only pairs a table with
        /// its row type. In each row class, every IsNull string is spelled exactly as its property,
        /// so renaming a property means renaming that string too.
        /// </summary>
        public class AccessDataTable : TypedTable<AccessRow> { }

        public class AccessRow : TypedRow
        {
            public AccessRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            /// <summary>
            /// ParentID is AccessRow's only nullable column. This class does not check that it
            /// names an existing row.
            /// </summary>
            public int ParentID { get => F<int>(); set => S(value); }
            public bool IsParentIDNull() => IsNull("ParentID");
        }

        /// <summary>
        /// The row holds only two non-nullable ints and has no ID column of its own.
        /// </summary>
        public class AccessTemplateDetailDataTable : TypedTable<AccessTemplateDetailRow> { }

        public class AccessTemplateDetailRow : TypedRow
        {
            public AccessTemplateDetailRow(DataRowBuilder builder) : base(builder) { }
            public int AccessTemplateID { get => F<int>(); set => S(value); }
            public int AccessID { get => F<int>(); set => S(value); }
        }

        public class AccessTemplateDataTable : TypedTable<AccessTemplateRow> { }

        public class AccessTemplateRow : TypedRow
        {
            public AccessTemplateRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// UserRow.AccessTemplateID holds an int of the same type as this ID.
            /// </summary>
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
        }

        public class BuffetItemsDataTable : TypedTable<BuffetItemsRow> { }

        public class BuffetItemsRow : TypedRow
        {
            public BuffetItemsRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            /// <summary>
            /// Price is a long, like every money amount in both data sets.
            /// </summary>
            public long Price { get => F<long>(); set => S(value); }
        }

        public class BuffetPurchaseDetailDataTable : TypedTable<BuffetPurchaseDetailRow> { }

        public class BuffetPurchaseDetailRow : TypedRow
        {
            public BuffetPurchaseDetailRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public int PurchaseFactorID { get => F<int>(); set => S(value); }
            public int BuffetItemID { get => F<int>(); set => S(value); }
            /// <summary>
            /// ItemCount is an int, and none of this row's four columns has an IsNull helper.
            /// </summary>
            public int ItemCount { get => F<int>(); set => S(value); }
        }

        /// <summary>
        /// UserTransactions reads this table as type 6. PurchasePrice becomes Amount and
        /// PurchaseDateTime becomes DateTime, so the report's date window tests PurchaseDateTime.
        /// An ItemTransaction that carries one of these IDs in BuffetPurchaseFactorID shows as type
        /// 8 in the card report.
        /// </summary>
        public class BuffetPurchaseFactorDataTable : TypedTable<BuffetPurchaseFactorRow> { }

        public class BuffetPurchaseFactorRow : TypedRow
        {
            public BuffetPurchaseFactorRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public long PurchasePrice { get => F<long>(); set => S(value); }
            public DateTime PurchaseDateTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// CustomerID is nullable. In the user report it becomes FromCustomerID, so a factor
            /// without a customer shows NULL From names.
            /// </summary>
            public int CustomerID { get => F<int>(); set => S(value); }
            public int PurchasedItemCount { get => F<int>(); set => S(value); }
            /// <summary>
            /// UserID is not nullable here, which is what gives every type 6 row of the user report
            /// an operator.
            /// </summary>
            public int UserID { get => F<int>(); set => S(value); }
            public bool IsCustomerIDNull() => IsNull("CustomerID");
        }

        /// <summary>
        /// Repeats the factor's ID, CardID, CustomerID, UserID, date and price, and adds the card's
        /// SerialNumber, the customer's names and TotalItemCount. The names are nullable along with
        /// CustomerID.
        /// </summary>
        public class BuffetPurchaseFactorsListDataTable : TypedTable<BuffetPurchaseFactorsListRow> { }

        public class BuffetPurchaseFactorsListRow : TypedRow
        {
            public BuffetPurchaseFactorsListRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public string SerialNumber { get => F<string>(); set => S(value); }
            public int CustomerID { get => F<int>(); set => S(value); }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public int UserID { get => F<int>(); set => S(value); }
            public DateTime PurchaseDateTime { get => F<DateTime>(); set => S(value); }
            public long PurchasePrice { get => F<long>(); set => S(value); }
            public int TotalItemCount { get => F<int>(); set => S(value); }
            public bool IsCustomerIDNull() => IsNull("CustomerID");
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
        }

        /// <summary>
        /// Holds a card's balance in three pools, GiftCreditAmount, TransferCreditAmount and
        /// CreditAmount, each with its own expiry date. ItemTransactionRow charges the same three
        /// pools separately, and ItemUses adds them into TotalAmount.
        /// </summary>
        public class CardCreditDataDataTable : TypedTable<CardCreditDataRow> { }

        public class CardCreditDataRow : TypedRow
        {
            public CardCreditDataRow(DataRowBuilder builder) : base(builder) { }
            public int CardID { get => F<int>(); set => S(value); }
            public long GiftCreditAmount { get => F<long>(); set => S(value); }
            /// <summary>
            /// The amounts are not nullable but every date is, so a pool can hold an amount with no
            /// expiry date stored.
            /// </summary>
            public DateTime GiftExpireDate { get => F<DateTime>(); set => S(value); }
            public long TransferCreditAmount { get => F<long>(); set => S(value); }
            public DateTime TransferExpireDate { get => F<DateTime>(); set => S(value); }
            public long CreditAmount { get => F<long>(); set => S(value); }
            public DateTime CreditExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime FirstCreditDate { get => F<DateTime>(); set => S(value); }
            public DateTime FirstGiftDate { get => F<DateTime>(); set => S(value); }
            public bool IsGiftExpireDateNull() => IsNull("GiftExpireDate");
            public bool IsTransferExpireDateNull() => IsNull("TransferExpireDate");
            public bool IsCreditExpireDateNull() => IsNull("CreditExpireDate");
            public bool IsFirstCreditDateNull() => IsNull("FirstCreditDate");
            public bool IsFirstGiftDateNull() => IsNull("FirstGiftDate");
        }

        /// <summary>
        /// TranType is an int here, while the TransactionType columns of the report rows are bytes.
        /// UserID is the only nullable column.
        /// </summary>
        public class CardCreditTransactionReportDataTable : TypedTable<CardCreditTransactionReportRow> { }

        public class CardCreditTransactionReportRow : TypedRow
        {
            public CardCreditTransactionReportRow(DataRowBuilder builder) : base(builder) { }
            public int TranType { get => F<int>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public long TranAmount { get => F<long>(); set => S(value); }
            public int UserID { get => F<int>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public bool IsUserIDNull() => IsNull("UserID");
        }

        /// <summary>
        /// One row per card group and item group pair. IsGranted, HasDiscount and HasCount are
        /// non-nullable flags, while Discount, Count and DiscountType are nullable. A flag can
        /// therefore be set while its value is NULL, and code reading a value has to test both.
        /// </summary>
        public class CardGroupToItemGroupDataTable : TypedTable<CardGroupToItemGroupRow> { }

        public class CardGroupToItemGroupRow : TypedRow
        {
            public CardGroupToItemGroupRow(DataRowBuilder builder) : base(builder) { }
            public int CardGroupID { get => F<int>(); set => S(value); }
            public int ItemGroupID { get => F<int>(); set => S(value); }
            public bool IsGranted { get => F<bool>(); set => S(value); }
            public double Discount { get => F<double>(); set => S(value); }
            /// <summary>
            /// Schedule is a nullable byte array whose layout is not defined by this class.
            /// </summary>
            public byte[] Schedule { get => F<byte[]>(); set => S(value); }
            public bool HasDiscount { get => F<bool>(); set => S(value); }
            public short Count { get => F<short>(); set => S(value); }
            public bool HasCount { get => F<bool>(); set => S(value); }
            public bool DiscountType { get => F<bool>(); set => S(value); }
            public bool IsDiscountNull() => IsNull("Discount");
            public bool IsScheduleNull() => IsNull("Schedule");
            public bool IsCountNull() => IsNull("Count");
            public bool IsDiscountTypeNull() => IsNull("DiscountType");
        }

        /// <summary>
        /// UsedCount is a short kept per CardID and ItemGroupID; LastCountUpdate is its only
        /// nullable column.
        /// </summary>
        public class CardGroupUsedCountDataTable : TypedTable<CardGroupUsedCountRow> { }

        public class CardGroupUsedCountRow : TypedRow
        {
            public CardGroupUsedCountRow(DataRowBuilder builder) : base(builder) { }
            public int CardID { get => F<int>(); set => S(value); }
            public int ItemGroupID { get => F<int>(); set => S(value); }
            public short UsedCount { get => F<short>(); set => S(value); }
            public DateTime LastCountUpdate { get => F<DateTime>(); set => S(value); }
            public bool IsLastCountUpdateNull() => IsNull("LastCountUpdate");
        }

        /// <summary>
        /// Mixes card columns with joined ones: group name, customer names, item-use amounts and a
        /// physical ID. Most joined columns are nullable.
        /// </summary>
        public class CardDataTable : TypedTable<CardRow> { }

        public class CardRow : TypedRow
        {
            public CardRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string SerialNumber { get => F<string>(); set => S(value); }
            public bool Status { get => F<bool>(); set => S(value); }
            public int GroupID { get => F<int>(); set => S(value); }
            public DateTime EntryDatetime { get => F<DateTime>(); set => S(value); }
            public int ItemID { get => F<int>(); set => S(value); }
            public string GroupName { get => F<string>(); set => S(value); }
            public string CustomerFullName { get => F<string>(); set => S(value); }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public long CreditAmount { get => F<long>(); set => S(value); }
            public long GiftAmount { get => F<long>(); set => S(value); }
            public long TransferAmount { get => F<long>(); set => S(value); }
            public long TotalAmount { get => F<long>(); set => S(value); }
            /// <summary>
            /// Unlike the other amounts in this row, DiscountAmount has no IsNull helper.
            /// </summary>
            public long DiscountAmount { get => F<long>(); set => S(value); }
            /// <summary>
            /// SerialNumber and CardSerialNumber are separate columns, and only CardSerialNumber
            /// has an IsNull helper.
            /// </summary>
            public string CardSerialNumber { get => F<string>(); set => S(value); }
            public int CardPhysicalID { get => F<int>(); set => S(value); }
            public bool IsGroupIDNull() => IsNull("GroupID");
            public bool IsEntryDatetimeNull() => IsNull("EntryDatetime");
            public bool IsItemIDNull() => IsNull("ItemID");
            public bool IsGroupNameNull() => IsNull("GroupName");
            public bool IsCustomerFullNameNull() => IsNull("CustomerFullName");
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsCreditAmountNull() => IsNull("CreditAmount");
            public bool IsGiftAmountNull() => IsNull("GiftAmount");
            public bool IsTransferAmountNull() => IsNull("TransferAmount");
            public bool IsTotalAmountNull() => IsNull("TotalAmount");
            public bool IsCardSerialNumberNull() => IsNull("CardSerialNumber");
        }

        /// <summary>
        /// A charge with the card's SerialNumber and the operator's and customer's full names, both
        /// names nullable.
        /// </summary>
        public class ChargeListDataTable : TypedTable<ChargeListRow> { }

        public class ChargeListRow : TypedRow
        {
            public ChargeListRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public string SerialNumber { get => F<string>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public short ValidDuration { get => F<short>(); set => S(value); }
            public string UserFullName { get => F<string>(); set => S(value); }
            public string CustomerFullName { get => F<string>(); set => S(value); }
            public bool IsValidDurationNull() => IsNull("ValidDuration");
            public bool IsUserFullNameNull() => IsNull("UserFullName");
            public bool IsCustomerFullNameNull() => IsNull("CustomerFullName");
        }

        /// <summary>
        /// The ChargeTransaction table, read by CardTransactions as type 6 and by UserTransactions
        /// as type 4. A gift is tied to a charge only when both carry the same CardID and exactly
        /// the same DateTime, so storing them with different times separates them in every report.
        /// </summary>
        public class ChargeTransactionDataTable : TypedTable<ChargeTransactionRow> { }

        public class ChargeTransactionRow : TypedRow
        {
            public ChargeTransactionRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public int UserID { get => F<int>(); set => S(value); }
            /// <summary>
            /// ValidDuration is a nullable short and reaches the reports as ValidDuration on charge
            /// rows.
            /// </summary>
            public short ValidDuration { get => F<short>(); set => S(value); }
            /// <summary>
            /// CustomerID is nullable; in the user report it becomes FromCustomerID.
            /// </summary>
            public int CustomerID { get => F<int>(); set => S(value); }
            public DateTime CreditExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime FirstCreditDate { get => F<DateTime>(); set => S(value); }
            public bool IsValidDurationNull() => IsNull("ValidDuration");
            public bool IsCustomerIDNull() => IsNull("CustomerID");
            public bool IsCreditExpireDateNull() => IsNull("CreditExpireDate");
            public bool IsFirstCreditDateNull() => IsNull("FirstCreditDate");
        }

        /// <summary>
        /// A transfer with both card serials, both customer names and the operator's name.
        /// </summary>
        public class CreditTransferListDataTable : TypedTable<CreditTransferListRow> { }

        public class CreditTransferListRow : TypedRow
        {
            public CreditTransferListRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public DateTime TransferExpireDate { get => F<DateTime>(); set => S(value); }
            public int UserID { get => F<int>(); set => S(value); }
            public int FromCardID { get => F<int>(); set => S(value); }
            public int ToCardID { get => F<int>(); set => S(value); }
            /// <summary>
            /// The two serial columns are spelled differently, FromCardSerial and
            /// ToCardSerialNumber, so code reading them by name needs each spelling.
            /// </summary>
            public string FromCardSerial { get => F<string>(); set => S(value); }
            public string ToCardSerialNumber { get => F<string>(); set => S(value); }
            public string FromCustomerFullName { get => F<string>(); set => S(value); }
            public string ToCustomerFullName { get => F<string>(); set => S(value); }
            public string UserFullName { get => F<string>(); set => S(value); }
            public bool IsTransferExpireDateNull() => IsNull("TransferExpireDate");
            public bool IsFromCustomerFullNameNull() => IsNull("FromCustomerFullName");
            public bool IsToCustomerFullNameNull() => IsNull("ToCustomerFullName");
            public bool IsUserFullNameNull() => IsNull("UserFullName");
        }

        /// <summary>
        /// The CreditTransferTransaction table. Each row yields two card-report rows, type 4 under
        /// FromCardID and type 5 under ToCardID, and one user-report row of type 3. For example,
        /// 500 moved from card 10 to card 20 gives card 10 a type 4 row of 500, card 20 a type 5
        /// row of 500, and the operator a type 3 row of 500.
        /// </summary>
        public class CreditTransferTransactionDataTable : TypedTable<CreditTransferTransactionRow> { }

        public class CreditTransferTransactionRow : TypedRow
        {
            public CreditTransferTransactionRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public int UserID { get => F<int>(); set => S(value); }
            public int FromCardID { get => F<int>(); set => S(value); }
            public int ToCardID { get => F<int>(); set => S(value); }
            /// <summary>
            /// FromCustomerID and ToCustomerID are nullable and give the From and To names of the
            /// user report.
            /// </summary>
            public int FromCustomerID { get => F<int>(); set => S(value); }
            public int ToCustomerID { get => F<int>(); set => S(value); }
            public DateTime TransferExpireDate { get => F<DateTime>(); set => S(value); }
            public bool IsFromCustomerIDNull() => IsNull("FromCustomerID");
            public bool IsToCustomerIDNull() => IsNull("ToCustomerID");
            public bool IsTransferExpireDateNull() => IsNull("TransferExpireDate");
        }

        /// <summary>
        /// CardID is nullable. Customer.CardID is how GetCradTransactionAggregate finds a card's
        /// customer, while the other reports use the CustomerID stored on each transaction.
        /// </summary>
        public class CustomerDataTable : TypedTable<CustomerRow> { }

        public class CustomerRow : TypedRow
        {
            public CustomerRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public string NationalCode { get => F<string>(); set => S(value); }
            public string CellPhone { get => F<string>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public string Phone { get => F<string>(); set => S(value); }
            public bool Status { get => F<bool>(); set => S(value); }
            /// <summary>
            /// SerialNumber is nullable, like CardID beside it.
            /// </summary>
            public string SerialNumber { get => F<string>(); set => S(value); }
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsNationalCodeNull() => IsNull("NationalCode");
            public bool IsCellPhoneNull() => IsNull("CellPhone");
            public bool IsCardIDNull() => IsNull("CardID");
            public bool IsPhoneNull() => IsNull("Phone");
            public bool IsSerialNumberNull() => IsNull("SerialNumber");
        }

        public class DeviceCategoryDataTable : TypedTable<DeviceCategoryRow> { }

        public class DeviceCategoryRow : TypedRow
        {
            public DeviceCategoryRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
        }

        /// <summary>
        /// Has no nullable columns. It carries DeviceTypeName and PlugInKey beside DeviceTypeID and
        /// DeviceCategoryID, the same fields DeviceTypeRow holds.
        /// </summary>
        public class DeviceDataTable : TypedTable<DeviceRow> { }

        public class DeviceRow : TypedRow
        {
            public DeviceRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            public int DeviceTypeID { get => F<int>(); set => S(value); }
            /// <summary>
            /// IP is a string and Port an int; this class checks neither their form nor their
            /// range.
            /// </summary>
            public string IP { get => F<string>(); set => S(value); }
            public int Port { get => F<int>(); set => S(value); }
            public bool IsLocalDevice { get => F<bool>(); set => S(value); }
            public string DeviceTypeName { get => F<string>(); set => S(value); }
            public string PlugInKey { get => F<string>(); set => S(value); }
            public int DeviceCategoryID { get => F<int>(); set => S(value); }
        }

        public class DeviceTypeDataTable : TypedTable<DeviceTypeRow> { }

        public class DeviceTypeRow : TypedRow
        {
            public DeviceTypeRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            public int DeviceCategoryID { get => F<int>(); set => S(value); }
            public string PlugInKey { get => F<string>(); set => S(value); }
        }

        /// <summary>
        /// The ExpireCardTransaction table, read by CardTransactions as type 2 using ID, CardID,
        /// Amount and DateTime, with no operator.
        /// </summary>
        public class ExpireCardTransactionDataTable : TypedTable<ExpireCardTransactionRow> { }

        public class ExpireCardTransactionRow : TypedRow
        {
            public ExpireCardTransactionRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public int CustomerID { get => F<int>(); set => S(value); }
            /// <summary>
            /// Type is an int column, not nullable.
            /// </summary>
            public int Type { get => F<int>(); set => S(value); }
            public bool IsCustomerIDNull() => IsNull("CustomerID");
        }

        /// <summary>
        /// A row of two longs, MinValue and GiftCharge, with no key column in this class.
        /// </summary>
        public class GiftBasedOnChargeAmountDataTable : TypedTable<GiftBasedOnChargeAmountRow> { }

        public class GiftBasedOnChargeAmountRow : TypedRow
        {
            public GiftBasedOnChargeAmountRow(DataRowBuilder builder) : base(builder) { }
            public long MinValue { get => F<long>(); set => S(value); }
            public long GiftCharge { get => F<long>(); set => S(value); }
        }

        /// <summary>
        /// The GiftCreditTransaction table. It has no UserID, so the reports take the operator from
        /// the charge on the same CardID and DateTime. The card report keeps an unmatched gift as
        /// type 7 with NULL operator and Regarding, while the user report drops it.
        /// </summary>
        public class GiftCreditTransactionDataTable : TypedTable<GiftCreditTransactionRow> { }

        public class GiftCreditTransactionRow : TypedRow
        {
            public GiftCreditTransactionRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            /// <summary>
            /// ValidDuration is a nullable short, like the one on charges.
            /// </summary>
            public short ValidDuration { get => F<short>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public int CustomerID { get => F<int>(); set => S(value); }
            public DateTime GiftExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime FirstGiftDate { get => F<DateTime>(); set => S(value); }
            public bool IsValidDurationNull() => IsNull("ValidDuration");
            public bool IsCustomerIDNull() => IsNull("CustomerID");
            public bool IsGiftExpireDateNull() => IsNull("GiftExpireDate");
            public bool IsFirstGiftDateNull() => IsNull("FirstGiftDate");
        }

        /// <summary>
        /// Target is a non-nullable bool, and Setting is a nullable byte array whose layout this
        /// class does not define.
        /// </summary>
        public class GroupDataTable : TypedTable<GroupRow> { }

        public class GroupRow : TypedRow
        {
            public GroupRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            public bool Target { get => F<bool>(); set => S(value); }
            public byte[] Setting { get => F<byte[]>(); set => S(value); }
            public bool IsSettingNull() => IsNull("Setting");
        }

        /// <summary>
        /// ItemCardsId is a separate int beside ID. CardID is the only nullable column, and
        /// IsPublic is a bool.
        /// </summary>
        public class ItemCardsDataTable : TypedTable<ItemCardsRow> { }

        public class ItemCardsRow : TypedRow
        {
            public ItemCardsRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public int ItemCardsId { get => F<int>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public int RelayID { get => F<int>(); set => S(value); }
            public byte RelayIndex { get => F<byte>(); set => S(value); }
            public int ItemID { get => F<int>(); set => S(value); }
            public bool IsPublic { get => F<bool>(); set => S(value); }
            public bool IsCardIDNull() => IsNull("CardID");
        }

        /// <summary>
        /// Holds ItemRow's columns plus Description and the names of the reader, printer, relay and
        /// group. ReaderName is not nullable, while the other joined names are.
        /// </summary>
        public class ItemListDataTable : TypedTable<ItemListRow> { }

        public class ItemListRow : TypedRow
        {
            public ItemListRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string ItemName { get => F<string>(); set => S(value); }
            public string Description { get => F<string>(); set => S(value); }
            public int ReaderID { get => F<int>(); set => S(value); }
            public byte RelayIndex { get => F<byte>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public long MinimumCredit { get => F<long>(); set => S(value); }
            public short Duration { get => F<short>(); set => S(value); }
            public int PrinterID { get => F<int>(); set => S(value); }
            public int GroupID { get => F<int>(); set => S(value); }
            public int RelayID { get => F<int>(); set => S(value); }
            public int ReaderOutputCode { get => F<int>(); set => S(value); }
            public bool Status { get => F<bool>(); set => S(value); }
            public short StartDelay { get => F<short>(); set => S(value); }
            public bool ItemType { get => F<bool>(); set => S(value); }
            public int ExitReaderID { get => F<int>(); set => S(value); }
            public bool ItemHasWardrobe { get => F<bool>(); set => S(value); }
            public string ReaderName { get => F<string>(); set => S(value); }
            public string PrinterName { get => F<string>(); set => S(value); }
            public string RelayName { get => F<string>(); set => S(value); }
            public string GroupName { get => F<string>(); set => S(value); }
            public bool GroupTarget { get => F<bool>(); set => S(value); }
            public bool IsDescriptionNull() => IsNull("Description");
            public bool IsRelayIndexNull() => IsNull("RelayIndex");
            public bool IsMinimumCreditNull() => IsNull("MinimumCredit");
            public bool IsDurationNull() => IsNull("Duration");
            public bool IsPrinterIDNull() => IsNull("PrinterID");
            public bool IsGroupIDNull() => IsNull("GroupID");
            public bool IsRelayIDNull() => IsNull("RelayID");
            public bool IsStartDelayNull() => IsNull("StartDelay");
            public bool IsExitReaderIDNull() => IsNull("ExitReaderID");
            public bool IsItemHasWardrobeNull() => IsNull("ItemHasWardrobe");
            public bool IsPrinterNameNull() => IsNull("PrinterName");
            public bool IsRelayNameNull() => IsNull("RelayName");
            public bool IsGroupNameNull() => IsNull("GroupName");
            public bool IsGroupTargetNull() => IsNull("GroupTarget");
        }

        /// <summary>
        /// Amount and MinimumCredit are longs, Duration and StartDelay shorts. RelayID, RelayIndex,
        /// PrinterID, GroupID, ExitReaderID and several others are nullable.
        /// </summary>
        public class ItemDataTable : TypedTable<ItemRow> { }

        public class ItemRow : TypedRow
        {
            public ItemRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            public int ReaderID { get => F<int>(); set => S(value); }
            public byte RelayIndex { get => F<byte>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public short Duration { get => F<short>(); set => S(value); }
            public int PrinterID { get => F<int>(); set => S(value); }
            public int GroupID { get => F<int>(); set => S(value); }
            public int RelayID { get => F<int>(); set => S(value); }
            public int ReaderOutputCode { get => F<int>(); set => S(value); }
            public bool Status { get => F<bool>(); set => S(value); }
            public short StartDelay { get => F<short>(); set => S(value); }
            public bool ItemType { get => F<bool>(); set => S(value); }
            public int ExitReaderID { get => F<int>(); set => S(value); }
            public long MinimumCredit { get => F<long>(); set => S(value); }
            public bool ItemHasWardrobe { get => F<bool>(); set => S(value); }
            public bool IsRelayIndexNull() => IsNull("RelayIndex");
            public bool IsDurationNull() => IsNull("Duration");
            public bool IsPrinterIDNull() => IsNull("PrinterID");
            public bool IsGroupIDNull() => IsNull("GroupID");
            public bool IsRelayIDNull() => IsNull("RelayID");
            public bool IsStartDelayNull() => IsNull("StartDelay");
            public bool IsExitReaderIDNull() => IsNull("ExitReaderID");
            public bool IsMinimumCreditNull() => IsNull("MinimumCredit");
            public bool IsItemHasWardrobeNull() => IsNull("ItemHasWardrobe");
        }

        /// <summary>
        /// The ItemTransaction table that ItemUses reads. CreditAmount, GiftAmount and
        /// TransferAmount are the three pools the use drew from, summed in the reports as
        /// TotalAmount, and DiscountAmount is kept apart.
        /// </summary>
        public class ItemTransactionDataTable : TypedTable<ItemTransactionRow> { }

        public class ItemTransactionRow : TypedRow
        {
            public ItemTransactionRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// ItemID is nullable. Every ItemID-filtered report drops uses where it is NULL, while
            /// GetBuffetItemTransactionDenotative and the card union in ReportQueries keep them.
            /// </summary>
            public int ItemID { get => F<int>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            /// <summary>
            /// The amount columns are not nullable in this class, and each has its own expiry and
            /// first-use date, all nullable.
            /// </summary>
            public long CreditAmount { get => F<long>(); set => S(value); }
            public int CustomerID { get => F<int>(); set => S(value); }
            public long GiftAmount { get => F<long>(); set => S(value); }
            public long TransferAmount { get => F<long>(); set => S(value); }
            public DateTime GiftExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime CreditExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime FirstGiftDate { get => F<DateTime>(); set => S(value); }
            public DateTime FirstCreditDate { get => F<DateTime>(); set => S(value); }
            public DateTime TransferExpireDate { get => F<DateTime>(); set => S(value); }
            public long DiscountAmount { get => F<long>(); set => S(value); }
            public int DiscountID { get => F<int>(); set => S(value); }
            /// <summary>
            /// StartTime is nullable. ItemUses derives Duration in minutes from StartTime to
            /// DateTime, so a NULL StartTime leaves Duration NULL.
            /// </summary>
            public DateTime StartTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// A non-NULL BuffetPurchaseFactorID makes the use type 8 instead of 3 in the card
            /// report and puts it in GetBuffetItemTransactionDenotative.
            /// </summary>
            public int BuffetPurchaseFactorID { get => F<int>(); set => S(value); }
            public bool IsItemIDNull() => IsNull("ItemID");
            public bool IsCustomerIDNull() => IsNull("CustomerID");
            public bool IsGiftExpireDateNull() => IsNull("GiftExpireDate");
            public bool IsCreditExpireDateNull() => IsNull("CreditExpireDate");
            public bool IsFirstGiftDateNull() => IsNull("FirstGiftDate");
            public bool IsFirstCreditDateNull() => IsNull("FirstCreditDate");
            public bool IsTransferExpireDateNull() => IsNull("TransferExpireDate");
            public bool IsDiscountIDNull() => IsNull("DiscountID");
            public bool IsStartTimeNull() => IsNull("StartTime");
            public bool IsBuffetPurchaseFactorIDNull() => IsNull("BuffetPurchaseFactorID");
        }

        /// <summary>
        /// ID is a long here, while the other tables use int IDs. The row carries the user's names
        /// and UserName beside UserID.
        /// </summary>
        public class LogDataTable : TypedTable<LogRow> { }

        public class LogRow : TypedRow
        {
            public LogRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => F<long>(); set => S(value); }
            public int UserID { get => F<int>(); set => S(value); }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public string UserName { get => F<string>(); set => S(value); }
            public int EntityID { get => F<int>(); set => S(value); }
            public int ActionID { get => F<int>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public string IPAddress { get => F<string>(); set => S(value); }
            public string ComputerName { get => F<string>(); set => S(value); }
            public string Description { get => F<string>(); set => S(value); }
            public bool IsIPAddressNull() => IsNull("IPAddress");
            public bool IsComputerNameNull() => IsNull("ComputerName");
            public bool IsDescriptionNull() => IsNull("Description");
        }

        /// <summary>
        /// A refund with the card serial, the operator's and customer's full names, and the three
        /// pools with their dates. The names and all dates are nullable.
        /// </summary>
        public class RefundListDataTable : TypedTable<RefundListRow> { }

        public class RefundListRow : TypedRow
        {
            public RefundListRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public string SerialNumber { get => F<string>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public string UserFullName { get => F<string>(); set => S(value); }
            public string CustomerFullName { get => F<string>(); set => S(value); }
            public DateTime GiftExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime TransferExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime CreditExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime FirstGiftDate { get => F<DateTime>(); set => S(value); }
            public DateTime FirstCreditDate { get => F<DateTime>(); set => S(value); }
            public long CreditAmount { get => F<long>(); set => S(value); }
            public long GiftCreditAmount { get => F<long>(); set => S(value); }
            public long TransferCreditAmount { get => F<long>(); set => S(value); }
            public bool IsUserFullNameNull() => IsNull("UserFullName");
            public bool IsCustomerFullNameNull() => IsNull("CustomerFullName");
            public bool IsGiftExpireDateNull() => IsNull("GiftExpireDate");
            public bool IsTransferExpireDateNull() => IsNull("TransferExpireDate");
            public bool IsCreditExpireDateNull() => IsNull("CreditExpireDate");
            public bool IsFirstGiftDateNull() => IsNull("FirstGiftDate");
            public bool IsFirstCreditDateNull() => IsNull("FirstCreditDate");
        }

        /// <summary>
        /// The RefundTransaction table. Both report unions take only CreditAmount as a refund's
        /// Amount, so GiftCreditAmount and TransferCreditAmount enter neither report. For example,
        /// a refund of 1000 credit, 200 gift and 0 transfer is reported as 1000.
        /// </summary>
        public class RefundTransactionDataTable : TypedTable<RefundTransactionRow> { }

        public class RefundTransactionRow : TypedRow
        {
            public RefundTransactionRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public int UserID { get => F<int>(); set => S(value); }
            public int CardID { get => F<int>(); set => S(value); }
            public int CustomerID { get => F<int>(); set => S(value); }
            public DateTime GiftExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime TransferExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime CreditExpireDate { get => F<DateTime>(); set => S(value); }
            public DateTime FirstGiftDate { get => F<DateTime>(); set => S(value); }
            public DateTime FirstCreditDate { get => F<DateTime>(); set => S(value); }
            public long CreditAmount { get => F<long>(); set => S(value); }
            public long GiftCreditAmount { get => F<long>(); set => S(value); }
            public long TransferCreditAmount { get => F<long>(); set => S(value); }
            public bool IsCustomerIDNull() => IsNull("CustomerID");
            public bool IsGiftExpireDateNull() => IsNull("GiftExpireDate");
            public bool IsTransferExpireDateNull() => IsNull("TransferExpireDate");
            public bool IsCreditExpireDateNull() => IsNull("CreditExpireDate");
            public bool IsFirstGiftDateNull() => IsNull("FirstGiftDate");
            public bool IsFirstCreditDateNull() => IsNull("FirstCreditDate");
        }

        /// <summary>
        /// RelayIndex is a byte paired with RelayID, the same pair that ItemRow and ItemCardsRow
        /// carry. Alias is nullable.
        /// </summary>
        public class RelayDetailsDataTable : TypedTable<RelayDetailsRow> { }

        public class RelayDetailsRow : TypedRow
        {
            public RelayDetailsRow(DataRowBuilder builder) : base(builder) { }
            public int RelayID { get => F<int>(); set => S(value); }
            public byte RelayIndex { get => F<byte>(); set => S(value); }
            public string Alias { get => F<string>(); set => S(value); }
            public bool IsAliasNull() => IsNull("Alias");
        }

        /// <summary>
        /// RelayCount is an int per DeviceTypeID, and neither column is nullable.
        /// </summary>
        public class RelayInfoDataTable : TypedTable<RelayInfoRow> { }

        public class RelayInfoRow : TypedRow
        {
            public RelayInfoRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceTypeID { get => F<int>(); set => S(value); }
            public int RelayCount { get => F<int>(); set => S(value); }
        }

        /// <summary>
        /// A name and value pair of strings. Value is nullable, so a setting can exist with no
        /// value.
        /// </summary>
        public class SettingDataTable : TypedTable<SettingRow> { }

        public class SettingRow : TypedRow
        {
            public SettingRow(DataRowBuilder builder) : base(builder) { }
            public string Name { get => F<string>(); set => S(value); }
            public string Value { get => F<string>(); set => S(value); }
            public bool IsValueNull() => IsNull("Value");
        }

        /// <summary>
        /// OutputCode is an int per DeviceTypeID; ItemRow's ReaderOutputCode is an int of the same
        /// type.
        /// </summary>
        public class SupportedOutputDataTable : TypedTable<SupportedOutputRow> { }

        public class SupportedOutputRow : TypedRow
        {
            public SupportedOutputRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceTypeID { get => F<int>(); set => S(value); }
            public int OutputCode { get => F<int>(); set => S(value); }
            public string Description { get => F<string>(); set => S(value); }
            public bool IsDescriptionNull() => IsNull("Description");
        }

        /// <summary>
        /// The column is spelled CheckinTime here but CheckingTime in UserRow, and each IsNull
        /// string follows its own spelling.
        /// </summary>
        public class UserExtraDataTable : TypedTable<UserExtraRow> { }

        public class UserExtraRow : TypedRow
        {
            public UserExtraRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string UserName { get => F<string>(); set => S(value); }
            public bool Status { get => F<bool>(); set => S(value); }
            public DateTime LockoutDate { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// FailCount is a byte, while LockoutDate and LastFailDate are nullable dates.
            /// </summary>
            public byte FailCount { get => F<byte>(); set => S(value); }
            public DateTime LastFailDate { get => F<DateTime>(); set => S(value); }
            public DateTime CheckinTime { get => F<DateTime>(); set => S(value); }
            public byte[] Token { get => F<byte[]>(); set => S(value); }
            public bool IsStatusNull() => IsNull("Status");
            public bool IsLockoutDateNull() => IsNull("LockoutDate");
            public bool IsLastFailDateNull() => IsNull("LastFailDate");
            public bool IsCheckinTimeNull() => IsNull("CheckinTime");
            public bool IsTokenNull() => IsNull("Token");
        }

        /// <summary>
        /// Password and Token are byte arrays, and only Token is nullable. FirstName and LastName
        /// are not nullable here; GetUserTransactionAggregate reads the same columns from [User].
        /// </summary>
        public class UserDataTable : TypedTable<UserRow> { }

        public class UserRow : TypedRow
        {
            public UserRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string UserName { get => F<string>(); set => S(value); }
            public byte[] Password { get => F<byte[]>(); set => S(value); }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public bool Status { get => F<bool>(); set => S(value); }
            public int AccessTemplateID { get => F<int>(); set => S(value); }
            public byte[] Token { get => F<byte[]>(); set => S(value); }
            public DateTime CheckingTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// The amount columns are nullable except DiscountAmount, which has no IsNull helper.
            /// </summary>
            public long CreditAmount { get => F<long>(); set => S(value); }
            public long GiftAmount { get => F<long>(); set => S(value); }
            public long TransferAmount { get => F<long>(); set => S(value); }
            public long TotalAmount { get => F<long>(); set => S(value); }
            public long DiscountAmount { get => F<long>(); set => S(value); }
            public bool IsStatusNull() => IsNull("Status");
            public bool IsTokenNull() => IsNull("Token");
            public bool IsCheckingTimeNull() => IsNull("CheckingTime");
            public bool IsCreditAmountNull() => IsNull("CreditAmount");
            public bool IsGiftAmountNull() => IsNull("GiftAmount");
            public bool IsTransferAmountNull() => IsNull("TransferAmount");
            public bool IsTotalAmountNull() => IsNull("TotalAmount");
        }

        /// <summary>
        /// MinValue is a long and ValidityDuration an int, while ValidDuration on charges and gifts
        /// is a short.
        /// </summary>
        public class ValidityTimeBasedOnChargeAmountDataTable : TypedTable<ValidityTimeBasedOnChargeAmountRow> { }

        public class ValidityTimeBasedOnChargeAmountRow : TypedRow
        {
            public ValidityTimeBasedOnChargeAmountRow(DataRowBuilder builder) : base(builder) { }
            public long MinValue { get => F<long>(); set => S(value); }
            public int ValidityDuration { get => F<int>(); set => S(value); }
        }
    }
}
