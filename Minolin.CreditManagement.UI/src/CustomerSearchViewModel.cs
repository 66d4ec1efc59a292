/*
 * Holds the criteria and the results of a customer search screen, with every property stored
 * through the inherited GetValue and SetValue rather than a backing field. Each searchable field
 * has a bool check-box flag and a text value, and first name, last name, national code, phone and
 * cell phone also have an Int32 combo-box value. The search hits go into Customers as
 * FullCustomerDataViewModel items, and SelectedCustomer holds the one picked. The class only holds
 * state and does no searching or filtering itself.
 */
using System;
using System.Collections.ObjectModel;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
    public class CustomerSearchViewModel : DataEntity
    {
        /// <summary>
        /// Sets the starting state of the form, with the status filter switched on and the result
        /// list ready to use.
        /// </summary>
        public CustomerSearchViewModel()
        {
            StatusCheckBox = true;
            // Each combo-box value starts at -1, which lies outside any zero-based list index, so
            // no option counts as chosen until one is picked.
            FirstNameComboBox = -1;
            LastNameComboBox = -1;
            NationalCodeComboBox = -1;
            CellPhoneComboBox = -1;
            PhoneComboBox = -1;
            Status = true;
            // Customers starts as an empty collection rather than null, so results can be added to
            // it without a null check unless it is later replaced.
            Customers = new ObservableCollection<FullCustomerDataViewModel>();
        }

        public ObservableCollection<FullCustomerDataViewModel> Customers
        {
            get { return GetValue<ObservableCollection<FullCustomerDataViewModel>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Nothing is assigned here, so this stays at whatever an unset value reads as until a
        /// result is selected.
        /// </summary>
        public FullCustomerDataViewModel SelectedCustomer
        {
            get { return GetValue<FullCustomerDataViewModel>(); }
            set { SetValue(value); }
        }

        public bool FirstNameCheckBox
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public Int32 FirstNameComboBox
        {
            get { return GetValue<Int32>(); }
            set { SetValue(value); }
        }

        public String FirstName
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public bool LastNameCheckBox
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public Int32 LastNameComboBox
        {
            get { return GetValue<Int32>(); }
            set { SetValue(value); }
        }

        public String LastName
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Serial number has only a check box and text, with no combo-box value as the name and
        /// phone fields have.
        /// </summary>
        public bool SerialNumberCheckBox
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public String SerialNumber
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public bool NationalCodeCheckBox
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public Int32 NationalCodeComboBox
        {
            get { return GetValue<Int32>(); }
            set { SetValue(value); }
        }

        public String NationalCode
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public bool PhoneCheckBox
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public Int32 PhoneComboBox
        {
            get { return GetValue<Int32>(); }
            set { SetValue(value); }
        }

        public String Phone
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public bool CellPhoneCheckBox
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public Int32 CellPhoneComboBox
        {
            get { return GetValue<Int32>(); }
            set { SetValue(value); }
        }

        public String CellPhone
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Status is the only criterion whose check box starts checked.
        /// </summary>
        public bool StatusCheckBox
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Status is a bool with no text or combo-box value, and it starts as true.
        /// </summary>
        public bool Status
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

    }
}
