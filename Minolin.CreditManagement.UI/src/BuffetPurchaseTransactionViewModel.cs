/*
 * Wraps one BuffetPurchaseFactor for display in the buffet transaction list. The constructor
 * stores the source object in BuffetPurchaseTransactionDataModel, hands it to LoadObject, and then
 * builds CustomerFullName from the first and last names. Whenever PurchaseDateTime changes,
 * OnPropertyChanged derives PurchaseDate as a Shamsi yyyy/MM/dd string and PurchaseTime as the
 * time of day; nowhere else in this class are those two set.
 */
using Solmevel;
using Solmevel.Localization;
using Solmevel.Presentation;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Minolin.CreditManagement.UI
{
    public class BuffetPurchaseTransactionViewModel : PresentationEntity
    {
        public BuffetPurchaseTransactionViewModel(Minolin.CreditManagement.ClientSocket.BuffetPurchaseFactor buffetPurchaseFactor)
        {
            // A null factor leaves every property at its default, so CustomerFullName stays null
            // and the date fields stay unset.
            if (buffetPurchaseFactor != null)
            {
                BuffetPurchaseTransactionDataModel = buffetPurchaseFactor;
                LoadObject(buffetPurchaseFactor);
                // A null name part concatenates as empty text, so a record with only a first name
                // gives that name followed by a trailing space.
                CustomerFullName = CustomerFirstName + " " + CustomerLastName;
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            // The base call raises the PurchaseDateTime change first. Setting PurchaseDate and
            // PurchaseTime below re-enters this method with other property names, which skip the
            // branch, so there is no loop.
            base.OnPropertyChanged(arg);
            if (arg.PropertyName == nameof(PurchaseDateTime))
            {
                // .Date drops the time part before the calendar conversion; the time goes into
                // PurchaseTime instead, so 14:30 becomes a TimeSpan of 14:30:00.
                PurchaseDate = ShamsiDate.FromGregorian(PurchaseDateTime.Date).ToString("yyyy/MM/dd");
                PurchaseTime = PurchaseDateTime.TimeOfDay;
            }
        }

        #region Properties

        /// <summary>
        /// The unchanged source object, handed to the purchase window when the row is edited.
        /// </summary>
        public BuffetPurchaseFactor BuffetPurchaseTransactionDataModel
        {
            get { return GetValue<BuffetPurchaseFactor>(); }
            set { SetValue(value); }
        }


        /// <summary>
        /// Delete reads ID.Value and matches rows by it.
        /// </summary>
        public int? ID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public string CustomerFullName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string CustomerFirstName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string CustomerLastName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public int CardID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public int? CustomerID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Edit looks up the card by this value.
        /// </summary>
        public string SerialNumber
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public int PurchasedItemCount
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public long PurchasePrice
        {
            get { return GetValue<long>(); }
            set { SetValue(value); }
        }

        public DateTime PurchaseDateTime
        {
            get { return GetValue<DateTime>(); }
            set { SetValue(value); }
        }

        public string PurchaseDate
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public TimeSpan PurchaseTime
        {
            get { return GetValue<TimeSpan>(); }
            set { SetValue(value); }
        }

        public List<BuffetPurchaseDetail> PurchaseDetailsList
        {
            get { return GetValue<List<BuffetPurchaseDetail>>(); }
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

        public long CreditAmount
        {
            get { return GetValue<long>(); }
            set { SetValue(value); }
        }

        public DateTime? CreditExpireDate
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
        #endregion
    }
}
