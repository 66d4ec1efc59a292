/*
 * Dialog for adding a new customer or editing an existing one, depending on whether the
 * constructor receives a customer. The constructor copies that customer into a CustomerViewModel
 * bound as DataContext and subscribes to two completion events on a ClientSocketClass. Both save
 * buttons call Apply, which validates the view model, builds a Customer and starts an asynchronous
 * add or edit while a busy indicator is shown. The matching completed handler hides the indicator
 * and then closes the dialog, clears the form, reloads changed data or reports the error.
 * ValidateNationalCode is a separate ten-digit checksum test.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for CustomerWindow.xaml
    /// </summary>
    public partial class CustomerWindow : Window
    {
        private ClientSocketClass prvClientSocket;

        #region Constructors

        /// <summary>
        /// سازنده کلاس
        /// </summary>
        /// <param name="customer"> مشتری</param>
        public CustomerWindow(Customer customer)
        {
            InitializeComponent();
            // The client uses the configured server address and shared binding options, and its
            // events are subscribed below before Apply can send any request.
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);

            ViewModel = new CustomerViewModel();
            this.DataContext = ViewModel;

            // اضافه کردن هندلر  برای رخدادها
            prvClientSocket.AddCustomerCompleted += new EventHandler<ClientSocketClass.AddCustomerCompletedEventArgs>(prvClientSocket_AddCustomerCompleted);
            prvClientSocket.EditCustomerCompleted += new EventHandler<ClientSocketClass.EditCustomerCompletedEventArgs>(prvClientSocket_EditCustomerCompleted);
            // A null customer means add mode; otherwise OrginalCustomer being set marks edit mode
            // for Apply and both completion handlers.
            if (customer != null)
            {
                ViewModel.OrginalCustomer = customer;
                ViewModel.FirstName = customer.FirstName;
                ViewModel.LastName = customer.LastName;
                // CardEnabled is cleared in edit mode, and Apply then takes CardID from
                // OrginalCustomer, so the view model's CardID is only displayed here.
                ViewModel.CardEnabled = false;
                ViewModel.NationalCode = customer.NationalCode;
                ViewModel.Phone = customer.Phone;
                ViewModel.CellPhone = customer.CellPhone;
                ViewModel.CardID = customer.CardID;
            }
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// رخداد ویرایش مشتری 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void prvClientSocket_EditCustomerCompleted(object sender, ClientSocketClass.EditCustomerCompletedEventArgs e)
        {
            // Hidden first so the indicator shown in Apply is cleared on every outcome, including
            // errors.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Operation_Success)
                {
                    // Setting DialogResult closes the dialog and returns true to the caller.
                    DialogResult = true;

                }
                else if (e.Result == Result.DataHasChanged)
                {
                    // On DataHasChanged the server returns its current record in e.Customer. On
                    // Yes the form is refilled from it and stays open so the user can reapply
                    // edits; that record becomes OrginalCustomer, which the next Apply sends as
                    // the original and uses for ID and CardID. CardID itself is not copied into
                    // the view model.
                    if (ExMessageBoxWpf.ShowMessageBox(this, "در حین ویرایش شما، کاربر دیگری تغییراتی را روی مشتری شمااعمال نمود. آیا مایلید آخرین تغییرات را دریافت نمایید؟", "", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                    {
                        ViewModel.OrginalCustomer = e.Customer;
                        ViewModel.FirstName = e.Customer.FirstName;
                        ViewModel.LastName = e.Customer.LastName;
                        ViewModel.CardEnabled = false;
                        ViewModel.NationalCode = e.Customer.NationalCode;
                        ViewModel.Phone = e.Customer.Phone;
                        ViewModel.CellPhone = e.Customer.CellPhone;
                    }
                    else
                    {
                      // Declining the reload closes the dialog with false, discarding the edit.
                      DialogResult = false;
                    }
                }
                else
                {
                    // Other result codes are logged and shown through App.GetMessage; the window
                    // stays open so the user can retry.
                    Program.Logger.AddLog("Error in prvClientSocket_EditCustomer " + e.Result);
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // A call-level error has no result code, so a generic message is shown after
                // logging the exception.
                Program.Logger.AddLog("Error in prvClientSocket_EditCustomer", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// رخداد افزودن مشتری جدید
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void prvClientSocket_AddCustomerCompleted(object sender, ClientSocketClass.AddCustomerCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Operation_Success)
                {
                    // UserState carries the exit flag that Apply passed to AddCustomerAsync: true
                    // from save-and-exit closes the dialog, false from OK keeps it open.
                    if ((bool)e.UserState == true)
                    {
                        DialogResult = true;
                    }
                    else
                    {
                        // A fresh view model and rebind clear the form for another customer;
                        // OrginalCustomer stays null, so the window remains in add mode.
                        ViewModel = new CustomerViewModel();
                        this.DataContext = ViewModel;
                    }
                }
                else
                {
                    // The form is kept unchanged so the user can correct it and try again.
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_AddCustomer", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// رخداد کلیک بر روی دکمه تایید
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // In edit mode the exit flag is not passed on, and a successful edit closes the window
            // whichever button was used.
            Apply(false);
        }

        /// <summary>
        /// رخداد کلیک بر روی دکمه ذخیره مشتری و بازگشت
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxSaveExitButton_Click(object sender, RoutedEventArgs e)
        {
            Apply(true);
        }

        /// <summary>
        /// رخداد کلیک بر روی دکمه انصراف
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to false closes the dialog without saving.
            DialogResult = false;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Checks run in order and stop at the first failure with a warning, so nothing is sent
        /// until all pass. First name, last name and national code must be non-blank after
        /// trimming. Phone must be non-empty but may be whitespace. Cell phone is checked only for
        /// null, so an empty string passes. A card is required only when adding.
        /// </summary>
        private void Apply(bool exit)
        {
            if (ViewModel.FirstName == null || ViewModel.FirstName.Trim() == string.Empty)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا نام مشتری را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (ViewModel.LastName == null || ViewModel.LastName.Trim() == string.Empty)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا نام خانوادگی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (ViewModel.NationalCode == null || ViewModel.NationalCode.Trim() == string.Empty)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کد ملی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }

            if (ViewModel.OrginalCustomer == null)
            {
                if (ViewModel.CardID == null)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "لطفا کارتی را به مشتری اختصاص دهید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                    return;
                }
            }
            if (string.IsNullOrEmpty(ViewModel.Phone))
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا شماره تماس مشتری را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (ViewModel.CellPhone == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا شماره همراه مشتری را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            var customer = new Customer();

            // Only the names pass through App.PersianCharacters; the other fields are sent as
            // entered.
            customer.FirstName = App.PersianCharacters(ViewModel.FirstName);
            customer.LastName = App.PersianCharacters(ViewModel.LastName);
            customer.NationalCode = ViewModel.NationalCode;
            if (ViewModel.OrginalCustomer == null) { 
                // In add mode CardID was checked above, so it is not null here.
                customer.CardID = ViewModel.CardID.Value;
            }
            else {
                customer.CardID = ViewModel.OrginalCustomer.CardID;
            }
            customer.Phone = ViewModel.Phone;
            customer.CellPhone = ViewModel.CellPhone;
            // Status is set true on every add and edit.
            customer.Status = true;

            if (ViewModel.OrginalCustomer == null)
            {
                uxBusyIndicator.Show();
                // The exit flag travels as user state and returns as e.UserState in
                // prvClientSocket_AddCustomerCompleted.
                prvClientSocket.AddCustomerAsync(App.Token, customer, exit);
            }
            else
            {
                uxBusyIndicator.Show();
                // The ID comes from the loaded customer so the edit targets the existing record.
                // That customer is passed alongside the edited copy, with null user state.
                customer.ID = ViewModel.OrginalCustomer.ID;
                prvClientSocket.EditCustomerAsync(App.Token, ref customer, ViewModel.OrginalCustomer, null);
            }
        }


        /// <summary>
        /// Returns true only for exactly ten ASCII digits whose last digit passes a weighted check.
        /// The first nine digits are weighted 10 down to 2 and summed. With r = sum % 11, the tenth
        /// digit must equal r when r is 0 or 1, and 11 - r otherwise.
        /// </summary>
        public bool ValidateNationalCode(String nationalCode)
        {
            if (nationalCode == null || nationalCode.Trim() == string.Empty)
                return false;

            if (nationalCode.Length != 10 || !nationalCode.All(n => n >= '0' && n <= '9'))
                return false;

            // Each character is turned into its numeric digit value; the test above guarantees
            // every character is 0 to 9.
            byte[] allDigitsOfNationalCode = nationalCode.Select(n => Convert.ToByte(n.ToString())).ToArray();
            int sum = allDigitsOfNationalCode[0] * 10 +
                      allDigitsOfNationalCode[1] * 9 +
                      allDigitsOfNationalCode[2] * 8 +
                      allDigitsOfNationalCode[3] * 7 +
                      allDigitsOfNationalCode[4] * 6 +
                      allDigitsOfNationalCode[5] * 5 +
                      allDigitsOfNationalCode[6] * 4 +
                      allDigitsOfNationalCode[7] * 3 +
                      allDigitsOfNationalCode[8] * 2;
            // Example: 1234567891 gives sum 10+18+24+28+30+30+28+24+18 = 210 and 210 % 11 = 1, so
            // the check digit must be 1, which it is. A remainder of 5 would require 6.
            int remainder = sum % 11;

            if (remainder >= 2 && 11 - remainder != allDigitsOfNationalCode[9])
                return false;

            if ((remainder == 1 || remainder == 0) && remainder != allDigitsOfNationalCode[9])
                return false;

            return true;
        }
        #endregion

        #region Properites
        /// <summary>
        /// مدل ویوی وابسته
        /// </summary>
        public CustomerViewModel ViewModel { get; private set; }
        #endregion
    }
}
