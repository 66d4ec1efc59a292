/*
 * Lets an operator search customers, list them with their card data, and add, edit, remove,
 * activate or deactivate a customer or change its card, talking to the server through one
 * ClientSocketClass. Each button handler checks that a row is selected, asks for confirmation
 * where needed, shows the busy indicator and starts an async request. The matching ...Completed
 * handler hides the indicator, logs and reports a transport error, shows the text for a
 * non-success Result, and otherwise updates the CustomerSearchViewModel bound as DataContext. A
 * status change is a chain of calls. The status button stores the customer in prvStatusCustomer
 * and fetches its card, the card reply asks the operator what to do, and the chain ends either
 * with a direct status change or with a refund followed by one. String UserState values tell the
 * handlers which step a reply belongs to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using Solmevel;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for CustomerListControl.xaml
    /// </summary>

    public partial class CustomerListControl : UserControl
    {

        /// <summary>
        /// Bound as DataContext, it holds the search filters, the Customers list and
        /// SelectedCustomer. uxResetButton_Click swaps it for a fresh instance, so handlers always
        /// read it through this field and never through a saved copy.
        /// </summary>
        private CustomerSearchViewModel prvViewModel;
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// The customer the last status-button click was for. The card, refund and status handlers
        /// read it after the server replies, so a second click before a chain ends changes which
        /// customer the pending replies act on.
        /// </summary>
        private FullCustomerDataViewModel prvStatusCustomer;
        public CustomerListControl()
        {
            this.InitializeComponent();

            // One socket serves the whole control; every request below goes through it, and its
            // replies come back in the handlers subscribed next.
            this.prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            this.prvViewModel = new CustomerSearchViewModel();

            this.DataContext = this.prvViewModel;

            // Each handler is subscribed once and is the only place where a reply of its kind is
            // processed. Replies are told apart only by the UserState passed with the request.
            this.prvClientSocket.GetCustomersCompleted += new System.EventHandler<ClientSocketClass.GetCustomersCompletedEventArgs>(prvClientSocket_GetCustomersCompleted);
            this.prvClientSocket.RemoveCustomerCompleted += new System.EventHandler<ClientSocketClass.RemoveCustomerCompletedEventArgs>(prvClientSocket_RemoveCustomerCompleted);
            this.prvClientSocket.GetCardsCompleted += new System.EventHandler<ClientSocketClass.GetCardsCompletedEventArgs>(prvClientSocket_GetCardsCompleted);
            this.prvClientSocket.CustomerChangeStatusCompleted += new System.EventHandler<ClientSocketClass.CustomerChangeStatusCompletedEventArgs>(prvClientSocket_CustomerChangeStatusCompleted);
            this.prvClientSocket.RefundCardCompleted += new System.EventHandler<ClientSocketClass.RefundCardCompletedEventArgs>(prvClientSocket_RefundCardCompleted);
        }

        /// <summary>
        /// The final step of the status chain. On Success it flips Status on prvStatusCustomer
        /// locally instead of reloading, so the new state shows without another GetCustomers call.
        /// </summary>
        private void prvClientSocket_CustomerChangeStatusCompleted(object sender, ClientSocketClass.CustomerChangeStatusCompletedEventArgs e)
        {

            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // The warning appears only when UserState is exactly "DoNotHaveCard", which
                    // only the no-card path of uxStatusChangeButton_Click sends. It also needs
                    // Status to still be false, meaning the customer has just been activated
                    // without a card.
                    if (e.UserState != null && (((string)e.UserState) == "DoNotHaveCard" && prvStatusCustomer.Status == false))
                    {
                        ExMessageBoxWpf.ShowMessageBox(this,
                            "مشتری مورد نظر فعال  و فاقد کارت میباشد. لطفا در اسرع وقت به مشتری کارت تخصیص دهید.", "هشدار",
                            MessageBoxFaButtons.OK,
                            MessageBoxFaIcon.Information);
                    }
                    // This runs after the check above, so the check sees the status from before
                    // the change. For example, false becomes true here once the server has
                    // accepted the activation.
                    prvStatusCustomer.Status = !prvStatusCustomer.Status;

                }
                else
                {
                    // App.GetMessage turns the non-success Result into the text shown, and Status
                    // stays unchanged.
                    ExMessageBoxWpf.ShowMessageBox(this,
                        App.GetMessage(e.Result), "خطا",
                        MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // A failed call is logged with its exception, and the user sees the generic
                // message from App.GetMessage called without an argument.
                Program.Logger.AddLog("Error in prvClientSocket_CustomerChangeStatus", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this,
                   App.GetMessage(), "خطا",
                   MessageBoxFaButtons.OK,
                   MessageBoxFaIcon.Error);
            }

        }
        /// <summary>
        /// The middle step of the status chain. It acts only on replies tagged "StatusChange" that
        /// contain at least one card. The untagged GetCardsAsync reply that follows every search
        /// falls through, so it only hides the indicator or reports an error.
        /// </summary>
        private void prvClientSocket_GetCardsCompleted(object sender, ClientSocketClass.GetCardsCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    if (e.UserState != null && e.Cards.Count > 0 && e.UserState.ToString() == "StatusChange")
                    {
                        if (prvStatusCustomer != null)
                        {
                            MessageResult result;
                            // The indicator is shown again because each answer except Cancel leads
                            // to another request; the Cancel branches hide it.
                            this.uxBusyIndicator.Show();
                            // Status still holds the current value, so true means the customer is
                            // active and about to be deactivated.
                            if (prvStatusCustomer.Status)
                            {
                                // The prompt gives the customer's name and the credit of the first
                                // card in e.Cards. It asks whether to deactivate that card too
                                // (Yes) or only take it off the customer (No). Only this first
                                // card is used, here and in the refund below.
                                result = ExMessageBoxWpf.ShowMessageBox(this,
                                        string.Format("کارت متعلق به مشتری {0} {1} دارای {2} ریال اعتبار می باشد. کارت مورد نظر هم غیر فعال گردد یا فقط کارت از تخصیص مشتری در بیاید. \n بله:غیر فعال کردن کارت \n خیر :در آوردن از تخصیص ", prvStatusCustomer.FirstName,
                                            prvStatusCustomer.LastName, e.Cards.First().CreditData.CreditAmount),
                                            "سوال",
                                           MessageBoxFaButtons.YesNoCancel,
                                           MessageBoxFaIcon.Question);
                                // Yes sends the status change at once, with the fourth argument
                                // true.
                                if (result == MessageResult.Yes)
                                {
                                    this.prvClientSocket.CustomerChangeStatusAsync(App.Token, prvStatusCustomer.ID, !prvStatusCustomer.Status, true, "DoNHaveCard");
                                }
                                else if (result == MessageResult.No)
                                {
                                    // No refunds the first card's full credit amount. The status
                                    // change follows only in prvClientSocket_RefundCardCompleted,
                                    // and only if the refund succeeds.
                                    this.prvClientSocket.RefundCardAsync(App.Token, e.Cards.First().ID, e.Cards.First().CreditData.CreditAmount);
                                }
                                else
                                {
                                    this.uxBusyIndicator.Hide();
                                }
                            }
                            else
                            {
                                // The customer is inactive and about to be activated, so the
                                // prompt asks whether the card should be activated as well.
                                result = ExMessageBoxWpf.ShowMessageBox(this,
                                       " آیا میخواهید کارت هم فعال شود؟", "سوال",
                                      MessageBoxFaButtons.YesNoCancel,
                                      MessageBoxFaIcon.Question);
                                // Yes sends the fourth argument false and No sends true. Neither
                                // UserState equals "DoNotHaveCard", so
                                // prvClientSocket_CustomerChangeStatusCompleted shows no no-card
                                // warning after either one.
                                if (result == MessageResult.Yes)
                                {
                                    this.prvClientSocket.CustomerChangeStatusAsync(App.Token, prvStatusCustomer.ID, !prvStatusCustomer.Status, false, "DoNHaveCard");
                                }
                                else if (result == MessageResult.No)
                                {
                                    this.prvClientSocket.CustomerChangeStatusAsync(App.Token, prvStatusCustomer.ID, !prvStatusCustomer.Status, true, "DoHaveCard");
                                }
                                else
                                {
                                    this.uxBusyIndicator.Hide();
                                }

                            }

                        }
                    }

                }
                else
                {
                    // A failed card lookup ends the chain here. prvStatusCustomer stays set, but
                    // nothing reads it again before the next status click sets it anew.
                    ExMessageBoxWpf.ShowMessageBox(this,
                        App.GetMessage(e.Result), "خطا",
                        MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);

                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetCards", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this,
                   App.GetMessage(), "خطا",
                   MessageBoxFaButtons.OK,
                   MessageBoxFaIcon.Error);

            }

        }
        /// <summary>
        /// On Success the row is dropped from the list. On DataVersionIsChanged the operator can
        /// pull the server's newer copy from e.Customer into the row. Any other result only shows a
        /// message.
        /// </summary>
        private void prvClientSocket_RemoveCustomerCompleted(object sender, ClientSocketClass.RemoveCustomerCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // UserState is the row that was selected when the request was sent.
                    this.prvViewModel.Customers.Remove((FullCustomerDataViewModel)e.UserState);
                }
                else
                {
                    // The server refused the delete because the customer changed after the list
                    // was loaded, so the row is kept either way.
                    if (e.Result == Result.DataVersionIsChanged)
                    {
                        MessageResult result = ExMessageBoxWpf.ShowMessageBox(this,
                           "در حین عملیات شما، کاربر دیگری این مشتری را ویرایش نموده است، آیا می خواهید آخرین تغییرات را دریافت نمایید", "",
                           MessageBoxFaButtons.YesNo,
                           MessageBoxFaIcon.Question);
                        if (result == MessageResult.Yes)
                        {
                            // First throws if no row with that ID is in the list, for example when
                            // a new search replaced the rows while the delete was pending.
                            var x = this.prvViewModel.Customers.First(n => n.ID == e.Customer.ID);
                            // Fields are copied onto the existing row object rather than replacing
                            // it. Group and CreditData are not among them and keep their old
                            // values.
                            x.FirstName = e.Customer.FirstName;
                            x.LastName = e.Customer.LastName;
                            x.NationalCode = e.Customer.NationalCode;
                            x.SerialNumber = e.Customer.SerialNumber;
                            x.Phone = e.Customer.Phone;
                            x.CellPhone = e.Customer.CellPhone;
                            x.Status = e.Customer.Status;
                            x.CardID = e.Customer.CardID;
                        }

                    }
                    else
                    {
                        ExMessageBoxWpf.ShowMessageBox(this,
                                          App.GetMessage(e.Result), "خطا",
                                          MessageBoxFaButtons.OK,
                                          MessageBoxFaIcon.Error);
                    }
                }

            }
            else
            {
                // A failed call leaves the row in the list; only the log and the generic message
                // follow.
                Program.Logger.AddLog("Error in prvClientSocket_RemoveCustomer", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this,
                   App.GetMessage(), "خطا",
                   MessageBoxFaButtons.OK,
                   MessageBoxFaIcon.Error);
            }
        }
        /// <summary>
        /// On Success it rebuilds the whole list and then sends an untagged card request. On any
        /// failure the rows from the previous search stay visible.
        /// </summary>
        private void prvClientSocket_GetCustomersCompleted(object sender, ClientSocketClass.GetCustomersCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // The list is cleared before the null check, so a Success reply with null
                    // Customers leaves the grid empty.
                    this.prvViewModel.Customers.Clear();
                    if (e.Customers != null)
                    {
                        // When the card list is present, each customer is joined to its card by
                        // CardID to fill SerialNumber, Group and CreditData.
                        if (e.CustomerCardsList != null)
                        {
                            foreach (var item in e.Customers)
                            {

                                // A customer with no matching card gets null here, then an empty
                                // SerialNumber and null Group and CreditData. For example, CardID
                                // 7 with cards 3 and 7 in the list takes card 7's serial, group
                                // and credit.
                                var card = e.CustomerCardsList.Where(n => n.ID == item.CardID).FirstOrDefault();
                                this.prvViewModel.Customers.Add(new FullCustomerDataViewModel
                                {
                                    ID = item.ID,
                                    FirstName = item.FirstName,
                                    LastName = item.LastName,
                                    NationalCode = item.NationalCode,
                                    CellPhone = item.CellPhone,
                                    CardID = item.CardID,
                                    Phone = item.Phone,
                                    SerialNumber = card != null ? card.SerialNumber : "",
                                    Status = item.Status,
                                    Group = card != null ? card.Group : null,
                                    CreditData = card != null ? card.CreditData : null


                                });
                            }
                        }
                        else
                        {

                            // Without a card list, the serial number comes from the customer
                            // record itself, and Group and CreditData keep their defaults.
                            foreach (var item in e.Customers)
                            {
                                this.prvViewModel.Customers.Add(new FullCustomerDataViewModel
                                {
                                    ID = item.ID,
                                    FirstName = item.FirstName,
                                    LastName = item.LastName,
                                    NationalCode = item.NationalCode,
                                    CellPhone = item.CellPhone,
                                    CardID = item.CardID,
                                    Phone = item.Phone,
                                    SerialNumber = item.SerialNumber,
                                    Status = item.Status,

                                });

                            };
                        }
                    }

                    // This request carries no UserState, so prvClientSocket_GetCardsCompleted
                    // skips the status dialogs for its reply.
                    this.prvClientSocket.GetCardsAsync(App.Token);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                        App.GetMessage(e.Result), "خطا",
                        MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetCustomers", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this,
                   App.GetMessage(), "خطا",
                   MessageBoxFaButtons.OK,
                   MessageBoxFaIcon.Error);
            }
        }
        private void prvClientSocket_RefundCardCompleted(object sender, ClientSocketClass.RefundCardCompletedEventArgs e)
        {
            // If the refund fails, the status change is never sent and the chain stops with an
            // error message.
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // This is the second step of the "No" choice for an active customer, and it
                    // runs only after a successful refund, for the customer the status button was
                    // pressed for.
                    this.prvClientSocket.CustomerChangeStatusAsync(App.Token, prvStatusCustomer.ID, !prvStatusCustomer.Status, false, "DoHaveCard");

                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                        App.GetMessage(e.Result), "خطا",
                        MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_RefundCardCompleted", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this,
                   App.GetMessage(), "خطا",
                   MessageBoxFaButtons.OK,
                   MessageBoxFaIcon.Error);
            }
        }
        /// <summary>
        /// Opens the add dialog modally. The list is not refreshed afterwards, so a new customer
        /// shows up only after the next search.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            new CustomerWindow(null).ShowDialog();
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedCustomer != null)
            {
                // The dialog gets a copy of the row, so cancelling it leaves the row untouched.
                var cus = new Customer
                {
                    ID = prvViewModel.SelectedCustomer.ID,
                    FirstName = prvViewModel.SelectedCustomer.FirstName,
                    LastName = prvViewModel.SelectedCustomer.LastName,
                    NationalCode = prvViewModel.SelectedCustomer.NationalCode,
                    CellPhone = prvViewModel.SelectedCustomer.CellPhone,
                    CardID = prvViewModel.SelectedCustomer.CardID,
                    Phone = prvViewModel.SelectedCustomer.Phone,
                    Status = prvViewModel.SelectedCustomer.Status,
                    SerialNumber = prvViewModel.SelectedCustomer.SerialNumber,
                };
                var cw = new CustomerWindow(cus);
                cw.Title = "ویرایش مشتری";
                // Only when the dialog returns true are the five name, code and phone fields
                // copied back. Status, CardID and SerialNumber on the row are left as they were.
                if (cw.ShowDialog() == true)
                {
                    prvViewModel.SelectedCustomer.FirstName = cw.ViewModel.FirstName;
                    prvViewModel.SelectedCustomer.LastName = cw.ViewModel.LastName;
                    prvViewModel.SelectedCustomer.NationalCode = cw.ViewModel.NationalCode;
                    prvViewModel.SelectedCustomer.CellPhone = cw.ViewModel.CellPhone;
                    prvViewModel.SelectedCustomer.Phone = cw.ViewModel.Phone;
                }
            }
            else
            {
                // Without a selected row the dialog is not opened.
                ExMessageBoxWpf.ShowMessageBox(this,
                       "لطفا مشتری را انتخاب نمایید", "",
                       MessageBoxFaButtons.OK,
                       MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Starts the status chain. If the customer has a card, it fetches that card tagged
        /// "StatusChange" and lets prvClientSocket_GetCardsCompleted ask the questions. Otherwise
        /// it asks for confirmation and sends the change directly.
        /// </summary>
        private void uxStatusChangeButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedCustomer != null)
            {
                // Stored before branching, because the completion handlers of both paths read it.
                prvStatusCustomer = prvViewModel.SelectedCustomer;
                if (prvViewModel.SelectedCustomer.CardID != null)
                {
                    // Only the card ID filter is set; the other filters are null and the tag marks
                    // the reply for the status dialogs.
                    prvClientSocket.GetCardsAsync(App.Token, prvViewModel.SelectedCustomer.CardID, null, null, null, null, "StatusChange");
                }
                else
                {
                    // Only Yes goes on; No and Cancel end the click with nothing sent.
                    if (ExMessageBoxWpf.ShowMessageBox(this,
                          "آیا از فعال کردن مشتری اطمینان دارید؟", "تاییدیه",
                          MessageBoxFaButtons.YesNoCancel,
                          MessageBoxFaIcon.Question) == MessageResult.Yes)
                    {
                        this.uxBusyIndicator.Show();
                        // The new status is the negation of the current one. The tag lets the
                        // completion handler warn when an activated customer still has no card.
                        prvClientSocket.CustomerChangeStatusAsync(App.Token, this.prvViewModel.SelectedCustomer.ID,
                            !this.prvViewModel.SelectedCustomer.Status, false, "DoNotHaveCard");
                    }

                }
            }
            else
            {

                ExMessageBoxWpf.ShowMessageBox(this,
                          "لطفا مشتری را انتخاب نمایید", "هشدار",
                          MessageBoxFaButtons.OK,
                          MessageBoxFaIcon.Warning);

            }
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SelectedCustomer != null)
            {
                // Only Yes sends the delete; No leaves the list unchanged.
                if (ExMessageBoxWpf.ShowMessageBox(this,
                            "آیا جهت حذف مشتری اطمینان دارید؟", "هشدار",
                            MessageBoxFaButtons.YesNo,
                            MessageBoxFaIcon.Question) == MessageResult.Yes
                           )
                {
                    this.uxBusyIndicator.Show();
                    // The server gets a snapshot of the row, and its reply is handled in
                    // prvClientSocket_RemoveCustomerCompleted, which gets the row as UserState.
                    var customer = new Customer
                    {
                        ID = prvViewModel.SelectedCustomer.ID,
                        FirstName = prvViewModel.SelectedCustomer.FirstName,
                        LastName = prvViewModel.SelectedCustomer.LastName,
                        NationalCode = prvViewModel.SelectedCustomer.NationalCode,
                        CellPhone = prvViewModel.SelectedCustomer.CellPhone,
                        CardID = prvViewModel.SelectedCustomer.CardID,
                        Phone = prvViewModel.SelectedCustomer.Phone,
                        Status = prvViewModel.SelectedCustomer.Status,
                        SerialNumber = prvViewModel.SelectedCustomer.SerialNumber,
                    };
                    // The selected row is passed as UserState, so the completion handler removes
                    // that exact object even if the selection moves while the request is pending.
                    this.prvClientSocket.RemoveCustomerAsync(App.Token, ref customer, prvViewModel.SelectedCustomer);
                }

            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                            "لطفا مشتری را انتخاب نمایید", "",
                            MessageBoxFaButtons.OK,
                            MessageBoxFaIcon.Warning);
            }
        }

        private void uxCardChangeButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SelectedCustomer != null)
            {
                // A snapshot of the selected row is built for the card dialog.
                var customer = new Customer
                {
                    ID = prvViewModel.SelectedCustomer.ID,
                    FirstName = prvViewModel.SelectedCustomer.FirstName,
                    LastName = prvViewModel.SelectedCustomer.LastName,
                    NationalCode = prvViewModel.SelectedCustomer.NationalCode,
                    CellPhone = prvViewModel.SelectedCustomer.CellPhone,
                    CardID = prvViewModel.SelectedCustomer.CardID,
                    Phone = prvViewModel.SelectedCustomer.Phone,
                    Status = prvViewModel.SelectedCustomer.Status,
                    SerialNumber = prvViewModel.SelectedCustomer.SerialNumber,
                };
                // The row is not updated when the dialog closes, so a changed card shows up only
                // after the next search.
                new ChangeCardWindow(customer).ShowDialog();
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                          "لطفا یک مشتری را انتخاب نمایید", "هشدار",
                          MessageBoxFaButtons.OK,
                          MessageBoxFaIcon.Warning);

            }
        }

        /// <summary>
        /// Replacing the view model clears every filter and the result list at once through the
        /// binding. prvStatusCustomer is kept, and replies still on their way are applied to the
        /// new view model.
        /// </summary>
        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            this.prvViewModel = new CustomerSearchViewModel();
            this.DataContext = this.prvViewModel;
        }

        /// <summary>
        /// Checks the enabled filters in a fixed order and stops at the first incomplete one with
        /// its own warning. Only when all of them pass does it build the filter strings and send
        /// one GetCustomersAsync request.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            // A null is sent for every filter whose checkbox is off.
            string FirstName = null, LastName = null, NationalCode = null, CellPhone = null, Phone = null, SerialNumber = null;
            // With the status filter off, null is sent.
            bool? status = null;
            // A checked field fails when no match mode is chosen (combo index below 0), or when
            // its text is null or blank after Trim.
            if (this.prvViewModel.FirstNameCheckBox && ((this.prvViewModel.FirstNameComboBox < 0 || this.prvViewModel.FirstName == null)
                || this.prvViewModel.FirstName.Trim() == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                    "لطفا فیلدهای مربوط به نام مشتری را تکمیل نمایید", "هشدار",
                    MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Warning);
            }
            else if (this.prvViewModel.LastNameCheckBox && ((this.prvViewModel.LastNameComboBox < 0 || this.prvViewModel.LastName == null)
                 || this.prvViewModel.LastName.Trim() == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                    "لطفا فیلدهای مربوط به نام خانوادگی را تکمیل نمایید", "هشدار",
                    MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Warning);
            }
            else if (this.prvViewModel.SerialNumberCheckBox && (this.prvViewModel.SerialNumber == null
                 || this.prvViewModel.SerialNumber.Trim() == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                    "لطفا فیلدهای مربوط به شماره کارت را تکمیل نمایید", "هشدار",
                    MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Warning);
            }
            else if (this.prvViewModel.NationalCodeCheckBox && ((this.prvViewModel.NationalCodeComboBox < 0 || this.prvViewModel.NationalCode == null)
                 || this.prvViewModel.NationalCode.Trim() == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                    "لطفا فیلدهای مربوط به کد ملی را تکمیل نمایید", "هشدار",
                    MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Warning);
            }
            else if (this.prvViewModel.CellPhoneCheckBox && ((this.prvViewModel.CellPhoneComboBox < 0 || this.prvViewModel.CellPhone == null)
                 || this.prvViewModel.CellPhone.Trim() == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                    "لطفا فیلدهای مربوط به شماره همراه را تکمیل نمایید", "هشدار",
                    MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Warning);
            }
            else if (this.prvViewModel.PhoneCheckBox && ((this.prvViewModel.PhoneComboBox < 0 || this.prvViewModel.Phone == null)
                 || this.prvViewModel.Phone == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                    "لطفا فیلدهای مربوط به شماره تماس را تکمیل نمایید", "هشدار",
                    MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Warning);
            }
            else
            {
                // App.PersianCharacters is applied to the text first. Combo index 0 then wraps it
                // in % on both sides, 1 appends %, and 2 prepends it, so abc gives %abc%, abc% and
                // %abc. Any other index hits default and leaves the filter null even though its
                // box is checked.
                if (this.prvViewModel.FirstNameCheckBox)
                {
                    switch (this.prvViewModel.FirstNameComboBox)
                    {
                        case 0: FirstName = ("%" + App.PersianCharacters(this.prvViewModel.FirstName) + "%"); break;
                        case 1: FirstName = (App.PersianCharacters(this.prvViewModel.FirstName) + "%"); break;
                        case 2: FirstName = ("%" + App.PersianCharacters(this.prvViewModel.FirstName)); break;
                        default: break;
                    }
                }
                if (this.prvViewModel.LastNameCheckBox)
                {
                    switch (this.prvViewModel.LastNameComboBox)
                    {
                        case 0: LastName = ("%" + App.PersianCharacters(this.prvViewModel.LastName) + "%"); break;
                        case 1: LastName = (App.PersianCharacters(this.prvViewModel.LastName) + "%"); break;
                        case 2: LastName = ("%" + App.PersianCharacters(this.prvViewModel.LastName)); break;
                        default: break;
                    }
                }
                // The serial number is sent as typed, with no % added and without
                // PersianCharacters or Trim.
                if (this.prvViewModel.SerialNumberCheckBox)
                {
                    SerialNumber = this.prvViewModel.SerialNumber;
                }
                if (this.prvViewModel.NationalCodeCheckBox)
                {
                    // Only the national code is trimmed before its pattern is built.
                    switch (this.prvViewModel.NationalCodeComboBox)
                    {
                        case 0: NationalCode = ("%" + App.PersianCharacters(this.prvViewModel.NationalCode.Trim()) + "%"); break;
                        case 1: NationalCode = (App.PersianCharacters(this.prvViewModel.NationalCode.Trim()) + "%"); break;
                        case 2: NationalCode = ("%" + App.PersianCharacters(this.prvViewModel.NationalCode.Trim())); break;
                        default: break;
                    }
                }
                if (this.prvViewModel.CellPhoneCheckBox)
                {
                    switch (this.prvViewModel.CellPhoneComboBox)
                    {
                        case 0: CellPhone = ("%" + App.PersianCharacters(this.prvViewModel.CellPhone) + "%"); break;
                        case 1: CellPhone = (App.PersianCharacters(this.prvViewModel.CellPhone) + "%"); break;
                        case 2: CellPhone = ("%" + App.PersianCharacters(this.prvViewModel.CellPhone)); break;
                        default: break;
                    }
                }
                if (this.prvViewModel.PhoneCheckBox)
                {
                    switch (this.prvViewModel.PhoneComboBox)
                    {
                        case 0: Phone = ("%" + App.PersianCharacters(this.prvViewModel.Phone) + "%"); break;
                        case 1: Phone = (App.PersianCharacters(this.prvViewModel.Phone) + "%"); break;
                        case 2: Phone = ("%" + App.PersianCharacters(this.prvViewModel.Phone)); break;
                        default: break;
                    }
                }
                // The view model's Status is sent only when the status box is checked.
                if (this.prvViewModel.StatusCheckBox)
                {
                    status = this.prvViewModel.Status;
                }
                // The indicator is hidden again in prvClientSocket_GetCustomersCompleted, whether
                // the search succeeds or fails.
                this.uxBusyIndicator.Show();
                // The arguments follow the order SerialNumber, NationalCode, Phone, CellPhone,
                // which differs from the order in which the locals are declared.
                this.prvClientSocket.GetCustomersAsync(App.Token, FirstName, LastName, SerialNumber, NationalCode, Phone, CellPhone, status);
            }

        }
    }
}
