/*
 * Carries the full data of one customer as a single bindable object: ID, names, national code,
 * phones, card ID, serial number, status, group and card credit data. It is the item type of
 * CustomerSearchViewModel.Customers, so each search result and the selected customer take this
 * shape. Each property goes through the inherited GetValue and SetValue.
 */
using System;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{

    public class FullCustomerDataViewModel : DataEntity
    {
        public Int32 ID
        {
            get { return GetValue<Int32>(); }
            set { SetValue(value); }
        }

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

        /// <summary>
        /// Nullable, so a record can have no card ID.
        /// </summary>
        public Int32? CardID
        {
            get { return GetValue<Int32?>(); }
            set { SetValue(value); }
        }

        public String Phone
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public String SerialNumber
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public bool Status
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Group and CreditData are held as whole objects rather than split into separate
        /// properties.
        /// </summary>
        public Group Group
        {
            get { return GetValue<Group>(); }
            set { SetValue(value); }
        }

        public CardCreditData CreditData
        {
            get { return GetValue<CardCreditData>(); }
            set { SetValue(value); }
        }
        
        /// <summary>
        /// Unlike the other view models, the constructor assigns nothing, so every property stays
        /// unset until the caller fills it.
        /// </summary>
        public FullCustomerDataViewModel()
        {

        }
    }
}
