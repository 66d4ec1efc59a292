/*
 * Holds what the validity extension form works with: the card and customer name, plus regular,
 * gift and transfer credit amounts, each with its own expiry date. It also keeps both the old and
 * the new expiry date for the regular credit, and a flag about extending after expiry. Every
 * property reads and writes through DataEntity's GetValue and SetValue.
 */
using Solmevel;
using System;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// The card whose validity is extended, its credit and expiry dates, and the new expiry date.
    /// </summary>
    public class ValidityTimeExtensionViewModel : DataEntity
    {
        /// <summary>
        /// Nullable, so the model can hold no card at all.
        /// </summary>
        public int? CardID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }
        public string CustomerFullName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Amounts are non-nullable long, while each expiry date is a nullable DateTime, so a
        /// missing date can be told apart from a set one.
        /// </summary>
        public long CreditAmount
        {
            get { return GetValue<long>(); }
            set { SetValue(value); }
        }
        public DateTime? OldCreditExpireDate
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Kept apart from OldCreditExpireDate so the form holds the current date and the chosen
        /// one side by side.
        /// </summary>
        public DateTime? NewCreditExpireDate
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
        public long GiftCreditAmount
        {
            get { return GetValue<long>(); }
            set { SetValue(value); }
        }
        public DateTime? GiftExpireDate
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
        public long TransferCreditAmount
        {
            get { return GetValue<long>(); }
            set { SetValue(value); }
        }
        public DateTime? TransferExpireDate
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// A plain bool with no unset state, unlike the nullable dates above.
        /// </summary>
        public bool ExtensionCreditAfterExpirationIsAllowed
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
    }
}
