// Types the service code names that are defined nowhere in the source: written from their uses.
using System;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService
    {
        /// <summary>The licence's product number (the registry serial ActivationHelper reads); not in the source.</summary>
        private const int ProductID = 65797;

        /// <summary>The product's ability/limitation length, as PrepareService passes it (the same 8 that .TransactionPrint and Program use).</summary>
        private enum Product : byte
        {
            CreditManagement = 8,
        }

        /// <summary>Indexes into Program.Abilities: 0 gates advanced schedules (1, the buffet, is read by number).</summary>
        private enum Abilities
        {
            WorkTimeConfiguration = 0,
        }

        /// <summary>What a log row is about (Log.EntityID); the numbers are the UI's log filter (044 LogListControl).</summary>
        public enum Entity
        {
            Item = 0,
            Device = 1,
            Group = 2,
            AccessTemplate = 3,
            Setting = 4,
            Customer = 5,
            Card = 6,
            User = 7,
            Settlement = 8,
            Refund = 9,
            Charge = 10,
            CreditTransfer = 11,
            RelayDetail = 12,
        }

        /// <summary>What was done (Log.ActionID); the numbers are the UI's log filter (044 LogListControl).</summary>
        public enum Action
        {
            Add = 0,
            Edit = 1,
            Remove = 2,
            ChangePassword = 3,
            ResetPassword = 4,
            ChangeStatus = 5,
            Grouping = 6,
            Enter = 7,
            ChangeCard = 8,
            ValidityExtention = 9,
        }
    }

    /// <summary>Which part of a card's credit an ExpireCardTransaction row took away (its Type column).</summary>
    public enum ExpireType
    {
        Credit = 1,
        GiftCredit = 2,
        TransferCredit = 3,
    }

    /// <summary>How ReportTemplate.Alignment places a line on the receipt.</summary>
    public enum AlignmentText
    {
        LeftAlign,
        RightAlign,
        Center,
    }

    /// <summary>One line of a printed buffet receipt.</summary>
    public class PrintableBuffetPurchaseDetail
    {
        public string BuffetItemName { get; set; }
        public int ItemCount { get; set; }
        public long UnitPrice { get; set; }
    }
}

namespace Minolin.CreditManagement.ClientSocket
{
    // The service names these two in the contract's namespace (the aliases in
    // MinolinCreditManagementService.Lifecycle.cs, ClientSocket.CreditType in .ExtensionRules); 039 does not hold them.

    /// <summary>A part of a card's credit; the numbers are ExpireType's (the expire queries' Type).</summary>
    public enum CreditType : byte
    {
        MainCredit = 1,
        GiftCredit = 2,
        TransferCredit = 3,
        Credit = MainCredit,
        Normal = MainCredit,
        Gift = GiftCredit,
    }

    /// <summary>The kind of a card's last transaction.</summary>
    public enum Transaction
    {
        Charge,
        Item,
        Refund,
        Transfer,
        ExpireCredit,
    }
}

namespace Minolin.CreditManagement.ClientSocket
{
    // The row types the wired report handlers (MinolinCreditManagementService.TransactionPrint/.ItemTransactions) build; 039
    // does not hold them.

    /// <summary>The kind of money transaction in a card or user report (the report's TranType).</summary>
    public enum TransactionType
    {
        Charge = 1,
        Transfer = 2,
        Refund = 3,
        Item = 4,
    }

    public class UserTransactionReportItem
    {
        public long Amount { get; set; }
        public TransactionType TransactionType { get; set; }
    }

    public class CardTransactionReportItem
    {
        public long Amount { get; set; }
        public TransactionType TransactionType { get; set; }
    }

    public class ItemTransactionAggregateReportForUser
    {
        public int UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public long? CreditAmount { get; set; }
        public long? GiftCreditAmount { get; set; }
        public long? TransferAmount { get; set; }
        public long? TotalAmount { get; set; }
        public long DiscountAmount { get; set; }
    }

    public class ItemTransactionAggregateReportForCard
    {
        public int CardNumber { get; set; }
        public string CardSerialNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public long? CreditAmount { get; set; }
        public long? GiftCreditAmount { get; set; }
        public long? TransferAmount { get; set; }
        public long? TotalAmount { get; set; }
        public long DiscountAmount { get; set; }
    }
}
