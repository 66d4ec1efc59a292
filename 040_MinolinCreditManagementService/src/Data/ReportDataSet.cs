// Hand-written ReportDataSet (the designer-generated typed DataSet is not in the source): the
// report tables and the queries the service calls, over the ServiceDataSet.sql schema. The
// report adapters that only MinolinCreditManagementService.27/.28 call are not here (those
// files stay out of the build).
using System;
using System.Data;

namespace Minolin.CreditManagement.Service
{
    public partial class ReportDataSet : DataSet
    {
        public class CardTransactionDetailedDenotativeReportDataTable : TypedTable<CardTransactionDetailedDenotativeReportRow> { }
        public class CardTransactionDetailedDenotativeReportRow : TypedRow
        {
            public CardTransactionDetailedDenotativeReportRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public string ItemName { get => F<string>(); set => S(value); }
            public DateTime StartTime { get => F<DateTime>(); set => S(value); }
            public int Duration { get => F<int>(); set => S(value); }
            public bool IsAmountNull() => IsNull("Amount");
            public bool IsDateTimeNull() => IsNull("DateTime");
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsStartTimeNull() => IsNull("StartTime");
            public bool IsDurationNull() => IsNull("Duration");
        }

        public class ItemTransactionDetailedDenotativeReportDataTable : TypedTable<ItemTransactionDetailedDenotativeReportRow> { }
        public class ItemTransactionDetailedDenotativeReportRow : TypedRow
        {
            public ItemTransactionDetailedDenotativeReportRow(DataRowBuilder builder) : base(builder) { }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public long Amount { get => F<long>(); set => S(value); }
            public long DiscountAmount { get => F<long>(); set => S(value); }
            public DateTime StartTime { get => F<DateTime>(); set => S(value); }
            public string SerialNumber { get => F<string>(); set => S(value); }
            public int Duration { get => F<int>(); set => S(value); }
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsStartTimeNull() => IsNull("StartTime");
            public bool IsDurationNull() => IsNull("Duration");
        }

        public class ItemTransactionDenotativeReportDataTable : TypedTable<ItemTransactionDenotativeReportRow> { }
        public class ItemTransactionDenotativeReportRow : TypedRow
        {
            public ItemTransactionDenotativeReportRow(DataRowBuilder builder) : base(builder) { }
            public string FirstName { get => F<string>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public DateTime DateTime { get => F<DateTime>(); set => S(value); }
            public long TransferAmount { get => F<long>(); set => S(value); }
            public long TotalAmount { get => F<long>(); set => S(value); }
            public string SerialNumber { get => F<string>(); set => S(value); }
            public long GiftAmount { get => F<long>(); set => S(value); }
            public long CreditAmount { get => F<long>(); set => S(value); }
            public long DiscountAmount { get => F<long>(); set => S(value); }
            public bool IsFirstNameNull() => IsNull("FirstName");
            public bool IsLastNameNull() => IsNull("LastName");
            public bool IsTotalAmountNull() => IsNull("TotalAmount");
        }

        public class ItemTransactionAggregateReportDataTable : TypedTable<ItemTransactionAggregateReportRow> { }
        public class ItemTransactionAggregateReportRow : TypedRow
        {
            public ItemTransactionAggregateReportRow(DataRowBuilder builder) : base(builder) { }
            public string Name { get => F<string>(); set => S(value); }
            public long CreditAmount { get => F<long>(); set => S(value); }
            public long GiftAmount { get => F<long>(); set => S(value); }
            public long TotalAmount { get => F<long>(); set => S(value); }
            public long TransferAmount { get => F<long>(); set => S(value); }
            public long DiscountAmount { get => F<long>(); set => S(value); }
            public bool IsCreditAmountNull() => IsNull("CreditAmount");
            public bool IsGiftAmountNull() => IsNull("GiftAmount");
            public bool IsTotalAmountNull() => IsNull("TotalAmount");
            public bool IsTransferAmountNull() => IsNull("TransferAmount");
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
        internal const string ItemUses = "SELECT t.ID, t.DateTime, t.ItemID, t.CardID, i.Name AS ItemName, c.SerialNumber, cu.FirstName, cu.LastName, t.StartTime, DATEDIFF(minute, t.StartTime, t.DateTime) AS Duration, t.CreditAmount, t.GiftAmount, t.TransferAmount, t.CreditAmount + t.GiftAmount + t.TransferAmount AS TotalAmount, t.DiscountAmount, t.BuffetPurchaseFactorID, i.GroupID"
            + " FROM ItemTransaction t JOIN Card c ON c.ID = t.CardID LEFT JOIN Item i ON i.ID = t.ItemID LEFT JOIN Customer cu ON cu.ID = t.CustomerID"
            + " WHERE (@FromDate IS NULL OR t.DateTime >= @FromDate) AND (@ToDate IS NULL OR t.DateTime < @ToDate)";
    }

    public class CardTransactionDetailedDenotativeReportTableAdapter : TableAdapterBase
    {
        public DS.CardTransactionDetailedDenotativeReportDataTable GetCardTransactionDetailedDenotativeReport(int? ItemID, DateTime? FromDate, DateTime? ToDate, int? CardID)
            => Fill<DS.CardTransactionDetailedDenotativeReportDataTable>("SELECT ID, TotalAmount AS Amount, DateTime, FirstName, LastName, ItemName, StartTime, Duration FROM (" + ReportQueries.ItemUses + ") r WHERE ItemID IS NOT NULL AND (@ItemID IS NULL OR ItemID = @ItemID) AND (@CardID IS NULL OR CardID = @CardID) ORDER BY DateTime", new { ItemID, FromDate, ToDate, CardID });
    }

    public class ItemTransactionDetailedDenotativeReportTableAdapter : TableAdapterBase
    {
        public DS.ItemTransactionDetailedDenotativeReportDataTable GetItemTransactionDetailedDenotativeReport(int? ItemID, DateTime? FromDate, DateTime? ToDate)
            => Fill<DS.ItemTransactionDetailedDenotativeReportDataTable>("SELECT FirstName, LastName, DateTime, TotalAmount AS Amount, DiscountAmount, StartTime, SerialNumber, Duration FROM (" + ReportQueries.ItemUses + ") r WHERE ItemID IS NOT NULL AND (@ItemID IS NULL OR ItemID = @ItemID) ORDER BY DateTime", new { ItemID, FromDate, ToDate });
    }

    public class ItemTransactionDenotativeReportTableAdapter : TableAdapterBase
    {
        private const string Columns = "SELECT FirstName, LastName, DateTime, TransferAmount, TotalAmount, SerialNumber, GiftAmount, CreditAmount, DiscountAmount FROM (" + ReportQueries.ItemUses + ") r";
        public DS.ItemTransactionDenotativeReportDataTable GetBuffetItemTransactionDenotative(DateTime? FromDate, DateTime? ToDate)
            => Fill<DS.ItemTransactionDenotativeReportDataTable>(Columns + " WHERE BuffetPurchaseFactorID IS NOT NULL ORDER BY DateTime", new { FromDate, ToDate });
        public DS.ItemTransactionDenotativeReportDataTable GetItemTransactionDenotative(int? ItemID, DateTime? FromDate, DateTime? ToDate)
            => Fill<DS.ItemTransactionDenotativeReportDataTable>(Columns + " WHERE ItemID IS NOT NULL AND (@ItemID IS NULL OR ItemID = @ItemID) ORDER BY DateTime", new { ItemID, FromDate, ToDate });
    }

    public class ItemTransactionAggregateReportTableAdapter : TableAdapterBase
    {
        public DS.ItemTransactionAggregateReportDataTable GetItemTransactionAggregate(int? GroupID, DateTime? FromDate, DateTime? ToDate)
            => Fill<DS.ItemTransactionAggregateReportDataTable>("SELECT ItemName AS Name, SUM(CreditAmount) AS CreditAmount, SUM(GiftAmount) AS GiftAmount, SUM(TotalAmount) AS TotalAmount, SUM(TransferAmount) AS TransferAmount, SUM(DiscountAmount) AS DiscountAmount FROM (" + ReportQueries.ItemUses + ") r WHERE ItemID IS NOT NULL AND (@GroupID IS NULL OR GroupID = @GroupID) GROUP BY ItemID, ItemName ORDER BY ItemName", new { GroupID, FromDate, ToDate });
    }
}
