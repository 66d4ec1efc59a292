// Hand-written ReportDataSet (the designer-generated typed DataSet is not in the source): the
// report tables and the queries the service calls, over the ServiceDataSet.sql schema.
using System;
using System.Data;

namespace Minolin.CreditManagement.Service
{
    public partial class ReportDataSet : DataSet
    {
        /// <summary>
        /// Filled by CardTransactionDetailedDenotativeReportTableAdapter from
        /// ReportQueries.ItemUses. It holds one row per item use whose ItemID is set. Like every
        /// table class in this file, it adds no members of its own to TypedTable and only pairs the
        /// table with its row type.
        /// </summary>
        public class CardTransactionDetailedDenotativeReportDataTable : TypedTable<CardTransactionDetailedDenotativeReportRow> { }
        public class CardTransactionDetailedDenotativeReportRow : TypedRow
        {
            public CardTransactionDetailedDenotativeReportRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// ID is the ItemTransaction ID of the use.
            /// </summary>
            public int ID { get => F<int>(); set => S(value); }
            /// <summary>
            /// Amount is the use's TotalAmount, that is CreditAmount + GiftAmount + TransferAmount.
            /// For example, 300 credit, 200 gift and 0 transfer read as 500. DiscountAmount is not
            /// part of it.
            /// </summary>
            public long Amount { get => F<long>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// FirstName and LastName belong to the customer stored on the use, found through a
            /// LEFT JOIN on CustomerID. Both are NULL when the use has no customer or the ID
            /// matches no Customer row.
            /// </summary>
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public string ItemName { get => F<string>(); set => S(value); }
            public DateTime StartTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// Duration is DATEDIFF(minute, StartTime, DateTime), which counts minute boundaries
            /// crossed rather than elapsed seconds. For example, 10:00:50 to 10:01:10 gives 1,
            /// while 10:00:00 to 10:00:59 gives 0. A NULL StartTime makes Duration NULL as well.
            /// </summary>
            public int Duration { get => F<int>(); set => S(value); }
            /// <summary>
            /// Each string passed to IsNull in this file is spelled exactly as its property, so
            /// renaming a property means renaming that string with it.
            /// </summary>
            public bool IsAmountNull() => IsNull("Amount");
            public bool IsDateTimeNull() => IsNull("DateTime");
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsStartTimeNull() => IsNull("StartTime");
            public bool IsDurationNull() => IsNull("Duration");
        }

        /// <summary>
        /// Filled by ItemTransactionDetailedDenotativeReportTableAdapter from the same ItemUses
        /// rows as the table above. It has no card filter, and it carries the card's SerialNumber
        /// and the DiscountAmount where the other table carries ID and ItemName.
        /// </summary>
        public class ItemTransactionDetailedDenotativeReportDataTable : TypedTable<ItemTransactionDetailedDenotativeReportRow> { }
        public class ItemTransactionDetailedDenotativeReportRow : TypedRow
        {
            public ItemTransactionDetailedDenotativeReportRow(DataRowBuilder builder) : base(builder) { }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// Amount is again TotalAmount, the three credit pools added. DiscountAmount comes
            /// straight from the use and is kept apart from it.
            /// </summary>
            public long Amount { get => F<long>(); set => S(value); }
            public long DiscountAmount { get => F<long>(); set => S(value); }
            public DateTime StartTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// SerialNumber comes from an inner JOIN on Card inside ItemUses. A use whose CardID
            /// has no Card row is therefore left out of the report rather than shown with a NULL
            /// serial, and the row has no IsSerialNumberNull.
            /// </summary>
            public string SerialNumber { get => F<string>(); set => S(value); }
            public int Duration { get => F<int>(); set => S(value); }
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsStartTimeNull() => IsNull("StartTime");
            public bool IsDurationNull() => IsNull("Duration");
        }

        /// <summary>
        /// Filled by both methods of ItemTransactionDenotativeReportTableAdapter.
        /// GetBuffetItemTransactionDenotative gives buffet-linked uses, and
        /// GetItemTransactionDenotative gives uses that have an item.
        /// </summary>
        public class ItemTransactionDenotativeReportDataTable : TypedTable<ItemTransactionDenotativeReportRow> { }
        public class ItemTransactionDenotativeReportRow : TypedRow
        {
            public ItemTransactionDenotativeReportRow(DataRowBuilder builder) : base(builder) { }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// TransferAmount, GiftAmount and CreditAmount are the three pools the use drew from,
            /// each reported on its own.
            /// </summary>
            public long TransferAmount { get => F<long>(); set => S(value); }
            /// <summary>
            /// TotalAmount is the SQL sum of the three pools, and SQL addition with a NULL operand
            /// yields NULL. That is why this column has an IsTotalAmountNull while the parts here
            /// do not.
            /// </summary>
            public long TotalAmount { get => F<long>(); set => S(value); }
            public string SerialNumber { get => F<string>(); set => S(value); }
            public long GiftAmount { get => F<long>(); set => S(value); }
            public long CreditAmount { get => F<long>(); set => S(value); }
            public long DiscountAmount { get => F<long>(); set => S(value); }
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsTotalAmountNull() => IsNull("TotalAmount");
        }

        /// <summary>
        /// Filled by GetItemTransactionAggregate, one row per item. Each column is the SUM of that
        /// column over the item's uses within the date range.
        /// </summary>
        public class ItemTransactionAggregateReportDataTable : TypedTable<ItemTransactionAggregateReportRow> { }
        public class ItemTransactionAggregateReportRow : TypedRow
        {
            public ItemTransactionAggregateReportRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Name is the item's ItemName. The query groups by ItemID and ItemName, so two items
            /// with the same name still come out as separate rows.
            /// </summary>
            public string Name { get => F<string>(); set => S(value); }
            public long CreditAmount { get => F<long>(); set => S(value); }
            public long GiftAmount { get => F<long>(); set => S(value); }
            /// <summary>
            /// SUM skips NULLs, so a use whose TotalAmount is NULL is left out of this sum while
            /// its non-NULL CreditAmount still counts in CreditAmount.
            /// </summary>
            public long TotalAmount { get => F<long>(); set => S(value); }
            public long TransferAmount { get => F<long>(); set => S(value); }
            public long DiscountAmount { get => F<long>(); set => S(value); }
            /// <summary>
            /// A sum is NULL only when every value summed in the group is NULL. That is the case
            /// these IsNull helpers report.
            /// </summary>
            public bool IsCreditAmountNull() => IsNull("CreditAmount");
            public bool IsGiftAmountNull() => IsNull("GiftAmount");
            public bool IsTotalAmountNull() => IsNull("TotalAmount");
            public bool IsTransferAmountNull() => IsNull("TransferAmount");
        }

        /// <summary>
        /// Filled by GetCardTransactionDenotative with one card's rows from
        /// ReportQueries.CardTransactions, in date order.
        /// </summary>
        public class CardTransactionDenotativeReportDataTable : TypedTable<CardTransactionDenotativeReportRow> { }
        public class CardTransactionDenotativeReportRow : TypedRow
        {
            public CardTransactionDenotativeReportRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// ID is the row's ID in its own source table: refund, expiry, item use, transfer,
            /// charge or gift. Rows of different TransactionType can therefore share an ID, and
            /// only ID together with TransactionType picks out a source row.
            /// </summary>
            public int ID { get => F<int>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// FirstName and LastName are the operator's, taken from [User] on UserID, not the
            /// customer's. They are NULL on expiries (2), item uses (3) and buffet purchases (8),
            /// whose UserID the union sets to NULL. On gifts (7), the operator comes from the
            /// matching charge.
            /// </summary>
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            /// <summary>
            /// FromCard and ToCard are card serials set only on transfers. For example, a transfer
            /// from card 10 to card 20 shows as type 4 under card 10 and type 5 under card 20, and
            /// both rows name 10 as FromCard and 20 as ToCard.
            /// </summary>
            public string FromCard { get => F<string>(); set => S(value); }
            public string ToCard { get => F<string>(); set => S(value); }
            /// <summary>
            /// Item is the item's name, set only on item uses (3) and buffet purchases (8).
            /// </summary>
            public string Item { get => F<string>(); set => S(value); }
            /// <summary>
            /// ValidDuration is set only on charges (6) and gifts (7).
            /// </summary>
            public short ValidDuration { get => F<short>(); set => S(value); }
            public byte TransactionType { get => F<byte>(); set => S(value); }
            /// <summary>
            /// Regarding is set only on gifts (7). It holds the ID of the charge on the same card
            /// with exactly the same DateTime, and it is NULL when no such charge exists.
            /// </summary>
            public int Regarding { get => F<int>(); set => S(value); }
            /// <summary>
            /// BuffetPurchaseFactorID is set only on type 8, and its presence is what turns an item
            /// use from type 3 into type 8.
            /// </summary>
            public int BuffetPurchaseFactorID { get => F<int>(); set => S(value); }
            public bool IsAmountNull() => IsNull("Amount");
            public bool IsDateTimeNull() => IsNull("DateTime");
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsFromCardNull() => IsNull("FromCard");
            public bool IsToCardNull() => IsNull("ToCard");
            public bool IsItemNull() => IsNull("Item");
            public bool IsValidDurationNull() => IsNull("ValidDuration");
            public bool IsRegardingNull() => IsNull("Regarding");
            public bool IsBuffetPurchaseFactorIDNull() => IsNull("BuffetPurchaseFactorID");
        }

        /// <summary>
        /// Filled by GetUserTransactionDenotative with one operator's rows from
        /// ReportQueries.UserTransactions, in date order.
        /// </summary>
        public class UserTransactionDenotativeReportDataTable : TypedTable<UserTransactionDenotativeReportRow> { }
        public class UserTransactionDenotativeReportRow : TypedRow
        {
            public UserTransactionDenotativeReportRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// As in the card report, ID comes from the row's own source table and identifies the
            /// row only together with TransactionType.
            /// </summary>
            public int ID { get => F<int>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// The From names belong to the customer on FromCustomerID. That is the customer of a
            /// refund, charge, gift or buffet purchase, or the sending customer of a transfer. On
            /// settlements (2), every name and card column is NULL.
            /// </summary>
            public string FromFirstName { get => F<string>(); set => S(value); }
            public string FromLastName { get => F<string>(); set => S(value); }
            /// <summary>
            /// The To names and ToCard are set only on transfers (3).
            /// </summary>
            public string ToFirstName { get => F<string>(); set => S(value); }
            public string ToLastName { get => F<string>(); set => S(value); }
            /// <summary>
            /// FromCard is the card of a refund, charge, gift or buffet purchase, or the sending
            /// card of a transfer.
            /// </summary>
            public string FromCard { get => F<string>(); set => S(value); }
            public string ToCard { get => F<string>(); set => S(value); }
            public short ValidDuration { get => F<short>(); set => S(value); }
            public byte TransactionType { get => F<byte>(); set => S(value); }
            /// <summary>
            /// Regarding is set only on gifts (5) and holds the ID of the matching charge. Gifts
            /// are inner-joined to charges here, so a gift with no charge at the same card and
            /// DateTime is missing from this report. In the card report, such a gift still appears
            /// with a NULL Regarding.
            /// </summary>
            public int Regarding { get => F<int>(); set => S(value); }
            public bool IsIDNull() => IsNull("ID");
            public bool IsAmountNull() => IsNull("Amount");
            public bool IsDateTimeNull() => IsNull("DateTime");
            public bool IsFromFirstNameNull() => IsNull("FromFirstName");
            public bool IsFromLastNameNull() => IsNull("FromLastName");
            public bool IsToFirstNameNull() => IsNull("ToFirstName");
            public bool IsToLastNameNull() => IsNull("ToLastName");
            public bool IsFromCardNull() => IsNull("FromCard");
            public bool IsToCardNull() => IsNull("ToCard");
            public bool IsValidDurationNull() => IsNull("ValidDuration");
            public bool IsRegardingNull() => IsNull("Regarding");
        }

        /// <summary>
        /// Filled by GetUserTransactionAggregate with one row per operator and TransactionType,
        /// ordered by last name, first name, then type. The inner JOIN on [User] drops transactions
        /// whose UserID is NULL or matches no user.
        /// </summary>
        public class UserTransactionAggregateReportDataTable : TypedTable<UserTransactionAggregateReportRow> { }
        public class UserTransactionAggregateReportRow : TypedRow
        {
            public UserTransactionAggregateReportRow(DataRowBuilder builder) : base(builder) { }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public byte TransactionType { get => F<byte>(); set => S(value); }
            /// <summary>
            /// Amount is SUM(r.Amount) over the group, and it is NULL only when every summed amount
            /// is NULL.
            /// </summary>
            public long Amount { get => F<long>(); set => S(value); }
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsAmountNull() => IsNull("Amount");
        }

        /// <summary>
        /// Filled by GetCradTransactionAggregate with one row per card, customer and
        /// TransactionType. The customer is found through Customer.CardID rather than the
        /// CustomerID stored on each transaction. A card with no linked customer gives NULL names.
        /// </summary>
        public class CradTransactionAggregateReportsDataTable : TypedTable<CradTransactionAggregateReportsRow> { }
        public class CradTransactionAggregateReportsRow : TypedRow
        {
            public CradTransactionAggregateReportsRow(DataRowBuilder builder) : base(builder) { }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            /// <summary>
            /// SerialNumber comes from an inner JOIN on Card, and the method's GroupID filter tests
            /// this card's group.
            /// </summary>
            public string SerialNumber { get => F<string>(); set => S(value); }
            public byte TransactionType { get => F<byte>(); set => S(value); }
            /// <summary>
            /// Amount sums the union's Amount per type. A refund contributes only its CreditAmount,
            /// and an item use contributes all three pools.
            /// </summary>
            public long Amount { get => F<long>(); set => S(value); }
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsSerialNumberNull() => IsNull("SerialNumber");
            public bool IsAmountNull() => IsNull("Amount");
        }
    }
}

namespace Minolin.CreditManagement.Service.ReportDataSetTableAdapters
{
    using DS = ReportDataSet;

    // Item uses: the credit taken from each part of the card, the customer at that time, and the
    // stay (StartTime to DateTime, in minutes) for gate items.
    internal static class ReportQueries
    {
        /// <summary>
        /// The date window is applied inside this query, so every adapter that wraps it must still
        /// pass FromDate and ToDate, even when its outer WHERE names neither. The query does not
        /// itself require ItemID; each wrapper adds its own ItemID or BuffetPurchaseFactorID
        /// condition.
        /// </summary>
        internal const string ItemUses = "SELECT t.ID, t.DateTime, t.ItemID, t.CardID, i.Name AS ItemName, c.SerialNumber, cu.FirstName, cu.LastName, t.StartTime, DATEDIFF(minute, t.StartTime, t.DateTime) AS Duration, t.CreditAmount, t.GiftAmount, t.TransferAmount, t.CreditAmount + t.GiftAmount + t.TransferAmount AS TotalAmount, t.DiscountAmount, t.BuffetPurchaseFactorID, i.GroupID"
            + " FROM ItemTransaction t JOIN Card c ON c.ID = t.CardID LEFT JOIN Item i ON i.ID = t.ItemID LEFT JOIN Customer cu ON cu.ID = t.CustomerID"
            + " WHERE (@FromDate IS NULL OR t.DateTime >= @FromDate) AND (@ToDate IS NULL OR t.DateTime < @ToDate)";

        // A card's money movements, numbered as CardTransactionType: refund 1, expiry 2, item use 3,
        // transfer to another card 4, transfer from another card 5, charge 6, gift 7 (tied to its
        // charge by card and time) and buffet purchase 8.
        internal const string CardTransactions = "SELECT CAST(1 AS tinyint) AS TransactionType, ID, CardID, CreditAmount AS Amount, DateTime, UserID, CAST(NULL AS int) AS FromCardID, CAST(NULL AS int) AS ToCardID, CAST(NULL AS int) AS ItemID, CAST(NULL AS smallint) AS ValidDuration, CAST(NULL AS int) AS Regarding, CAST(NULL AS int) AS BuffetPurchaseFactorID FROM RefundTransaction"
            + " UNION ALL SELECT 2, ID, CardID, Amount, DateTime, NULL, NULL, NULL, NULL, NULL, NULL, NULL FROM ExpireCardTransaction"
            + " UNION ALL SELECT CASE WHEN BuffetPurchaseFactorID IS NULL THEN 3 ELSE 8 END, ID, CardID, CreditAmount + GiftAmount + TransferAmount, DateTime, NULL, NULL, NULL, ItemID, NULL, NULL, BuffetPurchaseFactorID FROM ItemTransaction"
            + " UNION ALL SELECT 4, ID, FromCardID, Amount, DateTime, UserID, FromCardID, ToCardID, NULL, NULL, NULL, NULL FROM CreditTransferTransaction"
            + " UNION ALL SELECT 5, ID, ToCardID, Amount, DateTime, UserID, FromCardID, ToCardID, NULL, NULL, NULL, NULL FROM CreditTransferTransaction"
            + " UNION ALL SELECT 6, ID, CardID, Amount, DateTime, UserID, NULL, NULL, NULL, ValidDuration, NULL, NULL FROM ChargeTransaction"
            + " UNION ALL SELECT 7, g.ID, g.CardID, g.Amount, g.DateTime, c.UserID, NULL, NULL, NULL, g.ValidDuration, c.ID, NULL FROM GiftCreditTransaction g LEFT JOIN ChargeTransaction c ON c.CardID = g.CardID AND c.DateTime = g.DateTime";

        // An operator's transactions, numbered as UserTransactionType: refund 1, settlement 2,
        // transfer 3, charge 4, gift 5 (the operator of its charge) and buffet purchase 6.
        internal const string UserTransactions = "SELECT CAST(1 AS tinyint) AS TransactionType, ID, UserID, CreditAmount AS Amount, DateTime, CardID AS FromCardID, CAST(NULL AS int) AS ToCardID, CustomerID AS FromCustomerID, CAST(NULL AS int) AS ToCustomerID, CAST(NULL AS smallint) AS ValidDuration, CAST(NULL AS int) AS Regarding FROM RefundTransaction"
            + " UNION ALL SELECT 2, ID, UserID, Amount, DateTime, NULL, NULL, NULL, NULL, NULL, NULL FROM Settlement"
            + " UNION ALL SELECT 3, ID, UserID, Amount, DateTime, FromCardID, ToCardID, FromCustomerID, ToCustomerID, NULL, NULL FROM CreditTransferTransaction"
            + " UNION ALL SELECT 4, ID, UserID, Amount, DateTime, CardID, NULL, CustomerID, NULL, ValidDuration, NULL FROM ChargeTransaction"
            + " UNION ALL SELECT 5, g.ID, c.UserID, g.Amount, g.DateTime, g.CardID, NULL, g.CustomerID, NULL, g.ValidDuration, c.ID FROM GiftCreditTransaction g JOIN ChargeTransaction c ON c.CardID = g.CardID AND c.DateTime = g.DateTime"
            + " UNION ALL SELECT 6, ID, UserID, PurchasePrice, PurchaseDateTime, CardID, NULL, CustomerID, NULL, NULL, NULL FROM BuffetPurchaseFactor";

        /// <summary>
        /// A NULL parameter switches its own condition off. The window is half-open: a transaction
        /// at exactly FromDate is included and one at exactly ToDate is not, so a ToDate at
        /// midnight leaves out that whole day. The text names alias r with TransactionType and
        /// DateTime columns, so each caller wraps its union as "(...) r".
        /// </summary>
        internal const string Filter = "(@TransactionType IS NULL OR r.TransactionType = @TransactionType) AND (@FromDate IS NULL OR r.DateTime >= @FromDate) AND (@ToDate IS NULL OR r.DateTime < @ToDate)";
    }

    public class CardTransactionDenotativeReportTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// CardID is required and matched against the union's CardID. That is FromCardID for type 4
        /// and ToCardID for type 5, so a card sees its outgoing and incoming transfers as different
        /// types. A charge and its gift share a DateTime, and ORDER BY sets no order between rows
        /// with equal DateTime. Each anonymous-object property is named like the @ parameter it
        /// stands for.
        /// </summary>
        public DS.CardTransactionDenotativeReportDataTable GetCardTransactionDenotative(byte? TransactionType, DateTime? FromDate, DateTime? ToDate, int CardID)
            => Fill<DS.CardTransactionDenotativeReportDataTable>("SELECT r.ID, r.Amount, r.DateTime, u.FirstName, u.LastName, fc.SerialNumber AS FromCard, tc.SerialNumber AS ToCard, i.Name AS Item, r.ValidDuration, r.TransactionType, r.Regarding, r.BuffetPurchaseFactorID FROM (" + ReportQueries.CardTransactions + ") r"
                + " LEFT JOIN [User] u ON u.ID = r.UserID LEFT JOIN Card fc ON fc.ID = r.FromCardID LEFT JOIN Card tc ON tc.ID = r.ToCardID LEFT JOIN Item i ON i.ID = r.ItemID WHERE r.CardID = @CardID AND " + ReportQueries.Filter + " ORDER BY r.DateTime", new { TransactionType, FromDate, ToDate, CardID });
    }

    public class CradTransactionAggregateReportsTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Covers all cards, or only those in GroupID when it is given; GroupID is the card's group
        /// here. Sums are split by card, customer and type and ordered by serial number, then type.
        /// </summary>
        public DS.CradTransactionAggregateReportsDataTable GetCradTransactionAggregate(int? GroupID, DateTime? FromDate, DateTime? ToDate, byte? TransactionType)
            => Fill<DS.CradTransactionAggregateReportsDataTable>("SELECT cu.FirstName, cu.LastName, c.SerialNumber, r.TransactionType, SUM(r.Amount) AS Amount FROM (" + ReportQueries.CardTransactions + ") r JOIN Card c ON c.ID = r.CardID LEFT JOIN Customer cu ON cu.CardID = c.ID"
                + " WHERE (@GroupID IS NULL OR c.GroupID = @GroupID) AND " + ReportQueries.Filter + " GROUP BY c.ID, c.SerialNumber, cu.ID, cu.FirstName, cu.LastName, r.TransactionType ORDER BY c.SerialNumber, r.TransactionType", new { GroupID, FromDate, ToDate, TransactionType });
    }

    public class UserTransactionDenotativeReportTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// UserID is required and matched against the operator column of the union. FromDate,
        /// ToDate and TransactionType are optional through ReportQueries.Filter.
        /// </summary>
        public DS.UserTransactionDenotativeReportDataTable GetUserTransactionDenotative(int UserID, DateTime? FromDate, DateTime? ToDate, byte? TransactionType)
            => Fill<DS.UserTransactionDenotativeReportDataTable>("SELECT r.ID, r.Amount, r.DateTime, fcu.FirstName AS FromFirstName, fcu.LastName AS FromLastName, tcu.FirstName AS ToFirstName, tcu.LastName AS ToLastName, fc.SerialNumber AS FromCard, tc.SerialNumber AS ToCard, r.ValidDuration, r.TransactionType, r.Regarding FROM (" + ReportQueries.UserTransactions + ") r"
                + " LEFT JOIN Card fc ON fc.ID = r.FromCardID LEFT JOIN Card tc ON tc.ID = r.ToCardID LEFT JOIN Customer fcu ON fcu.ID = r.FromCustomerID LEFT JOIN Customer tcu ON tcu.ID = r.ToCustomerID WHERE r.UserID = @UserID AND " + ReportQueries.Filter + " ORDER BY r.DateTime", new { UserID, FromDate, ToDate, TransactionType });
    }

    public class UserTransactionAggregateReportTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Has no user parameter and returns every operator's sums. TransactionType narrows the
        /// output to one type number of the UserTransactions numbering.
        /// </summary>
        public DS.UserTransactionAggregateReportDataTable GetUserTransactionAggregate(DateTime? FromDate, DateTime? ToDate, byte? TransactionType)
            => Fill<DS.UserTransactionAggregateReportDataTable>("SELECT u.FirstName, u.LastName, r.TransactionType, SUM(r.Amount) AS Amount FROM (" + ReportQueries.UserTransactions + ") r JOIN [User] u ON u.ID = r.UserID WHERE " + ReportQueries.Filter
                + " GROUP BY u.ID, u.FirstName, u.LastName, r.TransactionType ORDER BY u.LastName, u.FirstName, r.TransactionType", new { FromDate, ToDate, TransactionType });
    }

    public class CardTransactionDetailedDenotativeReportTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// ItemID and CardID are optional and match every use when NULL. Uses with a NULL ItemID
        /// never appear. FromDate and ToDate take effect inside ItemUses.
        /// </summary>
        public DS.CardTransactionDetailedDenotativeReportDataTable GetCardTransactionDetailedDenotativeReport(int? ItemID, DateTime? FromDate, DateTime? ToDate, int? CardID)
            => Fill<DS.CardTransactionDetailedDenotativeReportDataTable>("SELECT ID, TotalAmount AS Amount, DateTime, FirstName, LastName, ItemName, StartTime, Duration FROM (" + ReportQueries.ItemUses + ") r WHERE ItemID IS NOT NULL AND (@ItemID IS NULL OR ItemID = @ItemID) AND (@CardID IS NULL OR CardID = @CardID) ORDER BY DateTime", new { ItemID, FromDate, ToDate, CardID });
    }

    public class ItemTransactionDetailedDenotativeReportTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Same ItemID rule as the card-detailed report but with no card filter, so the output
        /// covers every card that used the item in the window.
        /// </summary>
        public DS.ItemTransactionDetailedDenotativeReportDataTable GetItemTransactionDetailedDenotativeReport(int? ItemID, DateTime? FromDate, DateTime? ToDate)
            => Fill<DS.ItemTransactionDetailedDenotativeReportDataTable>("SELECT FirstName, LastName, DateTime, TotalAmount AS Amount, DiscountAmount, StartTime, SerialNumber, Duration FROM (" + ReportQueries.ItemUses + ") r WHERE ItemID IS NOT NULL AND (@ItemID IS NULL OR ItemID = @ItemID) ORDER BY DateTime", new { ItemID, FromDate, ToDate });
    }

    public class ItemTransactionDenotativeReportTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The column list shared by both methods below; each appends its own WHERE and ORDER BY.
        /// </summary>
        private const string Columns = "SELECT FirstName, LastName, DateTime, TransferAmount, TotalAmount, SerialNumber, GiftAmount, CreditAmount, DiscountAmount FROM (" + ReportQueries.ItemUses + ") r";
        /// <summary>
        /// Selects uses tied to a buffet purchase factor, whether or not their ItemID is set, with
        /// no item filter.
        /// </summary>
        public DS.ItemTransactionDenotativeReportDataTable GetBuffetItemTransactionDenotative(DateTime? FromDate, DateTime? ToDate)
            => Fill<DS.ItemTransactionDenotativeReportDataTable>(Columns + " WHERE BuffetPurchaseFactorID IS NOT NULL ORDER BY DateTime", new { FromDate, ToDate });
        /// <summary>
        /// Selects uses that have an item, optionally only those of ItemID. Buffet-linked uses that
        /// also carry an ItemID appear here too.
        /// </summary>
        public DS.ItemTransactionDenotativeReportDataTable GetItemTransactionDenotative(int? ItemID, DateTime? FromDate, DateTime? ToDate)
            => Fill<DS.ItemTransactionDenotativeReportDataTable>(Columns + " WHERE ItemID IS NOT NULL AND (@ItemID IS NULL OR ItemID = @ItemID) ORDER BY DateTime", new { ItemID, FromDate, ToDate });
    }

    public class ItemTransactionAggregateReportTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// GroupID here is the item's group (i.GroupID), whereas in GetCradTransactionAggregate it
        /// is the card's group. Uses without an item are excluded before grouping.
        /// </summary>
        public DS.ItemTransactionAggregateReportDataTable GetItemTransactionAggregate(int? GroupID, DateTime? FromDate, DateTime? ToDate)
            => Fill<DS.ItemTransactionAggregateReportDataTable>("SELECT ItemName AS Name, SUM(CreditAmount) AS CreditAmount, SUM(GiftAmount) AS GiftAmount, SUM(TotalAmount) AS TotalAmount, SUM(TransferAmount) AS TransferAmount, SUM(DiscountAmount) AS DiscountAmount FROM (" + ReportQueries.ItemUses + ") r WHERE ItemID IS NOT NULL AND (@GroupID IS NULL OR GroupID = @GroupID) GROUP BY ItemID, ItemName ORDER BY ItemName", new { GroupID, FromDate, ToDate });
    }
}
