/*
 * Bindable state for settling one user's cash: the previous settlement date, the new settlement
 * date, the collected total, the carried remainder, the payable sum and the amount entered, all
 * kept through DataEntity's GetValue and SetValue.
 */
using Solmevel;
using System;

namespace Minolin.CreditManagement.UI
{
    public class SettlementViewModel : DataEntity
    {
        /// <summary>
        /// Runs before any caller can set ToDate, so it only shifts a value the store already
        /// holds; a null ToDate is left untouched.
        /// </summary>
        public SettlementViewModel()
        {
            if (ToDate != null)
            {
                ToDate = ToDate.Value.AddDays(-1);
            }
        }
        public DateTime? FromDate
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public DateTime? ToDate
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public long? SettlementPayableAmount
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }

        public long? SettlementAmount
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }

        public int UserID
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Added to TotalTransactionAmount to give SettlementPayableAmount; while this is null,
        /// that sum is null too.
        /// </summary>
        public long? RemaningAmount
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }

        public long? TotalTransactionAmount
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }
    }
}
