/*
 * Holds the editable details of one customer: names, national code, phones and an optional card
 * ID. OrginalCustomer is an ordinary auto-property outside GetValue and SetValue, and the
 * save-and-exit button's visibility is worked out from it.
 */
using System;
using System.Windows;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
    ///<summary>
    ///مدل جزئیات مشتری
    ///</summary>
    public class CustomerViewModel : DataEntity
    {
        /// <summary>
        /// The card field starts enabled.
        /// </summary>
        public CustomerViewModel()
        {
            CardEnabled = true;
        }

        ///<summary>
        ///مشتری اصلی
        ///</summary>
        public Customer OrginalCustomer { get; set; }

        public String FirstName
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public String LastName
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public String NationalCode
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public String CellPhone
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public String Phone
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Nullable, so a customer can be held with no card ID.
        /// </summary>
        public Int32? CardID
        {
            get { return GetValue<Int32?>(); }
            set { SetValue(value);}
        }

        public Boolean CardEnabled
        {
            get { return GetValue<Boolean>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Visible only while OrginalCustomer is null and collapsed once one is attached; there is
        /// no setter and nothing is stored, so it is worked out again on each read.
        /// </summary>
        public Visibility SaveExitButtonVisibility
        {
            get { return OrginalCustomer == null ? Visibility.Visible : Visibility.Collapsed; }
        }
    }
}
