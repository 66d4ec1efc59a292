/*
 * Hosts a WPF list of charge transactions: it collects search filters from a ChargeListViewModel,
 * validates them and asks the server for matching charges, and lets the user revoke a selected
 * charge. Server calls go through one ClientSocketClass instance and are asynchronous: each click
 * handler shows the busy indicator and starts a call, and the matching Completed handler hides it,
 * then updates the view model or shows an error. Both completion handlers read the prvViewModel
 * field when they run, so they act on whatever view model is current at that moment.
 */
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Localization;
using Solmevel;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for ChargeTransactionListControl.xaml
    /// </summary>
    public partial class ChargeTransactionListControl : UserControl
    {
        /// <summary>
        /// One socket per control instance; its two completion events are subscribed once in the
        /// constructor and serve every search and revoke request made from this control.
        /// </summary>
        ClientSocketClass prvClientSocket;
        /// <summary>
        /// Also assigned as DataContext, so bindings and handlers share it; uxResetButton_Click
        /// replaces both together.
        /// </summary>
        ChargeListViewModel prvViewModel;
        public ChargeTransactionListControl()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);          
            prvViewModel = new ChargeListViewModel();
            DataContext = prvViewModel;
            // Subscriptions must exist before any Async call is made, otherwise the busy indicator
            // shown by a click would never be hidden.
            prvClientSocket.GetChargeTransactionCompleted += prvClientSocket_GetChargeTransactionCompleted;
            prvClientSocket.RevokeCreditExtentionCompleted += prvClientSocket_RevokeCreditExtentionCompleted;
        }

        void prvClientSocket_RevokeCreditExtentionCompleted(object sender, ClientSocketClass.RevokeCreditExtentionCompletedEventArgs e)
        {
            // The indicator is hidden first so that it closes on success, on a server-side refusal
            // and on a transport error alike.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    // UserState carries the exact ChargeTransaction passed to
                    // RevokeCreditExtentionAsync, so the revoked row is removed even if the
                    // selection changed while the call was pending.
                    prvViewModel.Charges.Remove((ChargeTransaction)e.UserState);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // A transport or call failure is logged with its exception, and the user only sees
                // the generic message from App.GetMessage().
                Program.Logger.AddLog("Error in prvClientSocket_RevokeCreditExtention", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        void prvClientSocket_GetChargeTransactionCompleted(object sender, ClientSocketClass.GetChargeTransactionCompletedEventArgs e)
        {
            // Follows the same pattern as the revoke handler: hide the indicator, then split into
            // call error, non-OK result and success.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    // The whole Charges collection is replaced rather than edited, so each search
                    // result fully overwrites the previous list.
                    prvViewModel.Charges = e.ChargeTransactions.ToObservableCollection();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetChargeTransaction", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void uxRevokeCharge_Click(object sender, RoutedEventArgs e)
        {
            // Without a selection, only a warning is shown and no request is sent.
            if (prvViewModel.SelectedCharge != null)
            {
                // The confirmation shows the amount formatted as "C0" with an empty currency
                // symbol and the default NumberFormatInfo, so 1500000 appears as "1,500,000", and
                // the date converted through ShamsiDate; of the three buttons only Yes continues.
                if (ExMessageBoxWpf.ShowMessageBox(this, "آیا از لغو شارژ با مبلغ:  " + prvViewModel.SelectedCharge.Amount.ToString("C0", new NumberFormatInfo() { CurrencySymbol = "" })
                    + " ریال در تاریخ:  " + ShamsiDate.FromGregorian(prvViewModel.SelectedCharge.DateTime) + " اطمینان دارید؟", "هشدار", MessageBoxFaButtons.YesNoCancel, MessageBoxFaIcon.Question)==MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    // The selected charge's ID is sent to the server, and the charge object itself
                    // is passed as user state for the completion handler.
                    prvClientSocket.RevokeCreditExtentionAsync(App.Token, prvViewModel.SelectedCharge.ID, prvViewModel.SelectedCharge);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا تراکنشی را انتخاب نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }

        private void uxChargeButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the charge window modally, so this handler blocks until that window closes.
            new ChargeTransactionWindow().ShowDialog();
        }

        /// <summary>
        /// Builds the search arguments through nested validation stages: amount, then date, then
        /// user name, then customer name or card. Each stage either shows one message and stops, or
        /// fills its arguments and moves on, and the request is sent only when every stage passes.
        /// Arguments left null are sent as null.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            long? amountFrom = null;
            long? amountTo = null;
            DateTime? dateFrom = null;
            DateTime? dateTo = null;
            string userName = null;
            string customerName = null;
            int? CardId = null;

            #region CheckingValue
            // The AmountComboBox values mean: 0 is an exact amount from FromAmount, 1 a range from
            // both fields, 2 an upper bound only and 3 a lower bound only. A negative value means
            // no condition was chosen. These checks require the fields each mode reads.
            if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox < 0)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا شرط مبلغ را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }    
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 0 && prvViewModel.FromAmount == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && prvViewModel.FromAmount == null && prvViewModel.ToAmount == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع و پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && prvViewModel.FromAmount == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && prvViewModel.ToAmount == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 2 && prvViewModel.ToAmount == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 3 && prvViewModel.FromAmount == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && prvViewModel.FromAmount != null && prvViewModel.ToAmount != null 
                && prvViewModel.FromAmount.Value > prvViewModel.ToAmount.Value)
            {
                // Only in range mode are both bounds compared; equal bounds pass.
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع را کوچکتر از مبلغ پایانی قرار دهید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            else
            {
                #region AmountCheckBoxIsValid
                if (prvViewModel.AmountCheckBox)
                {
                    switch (prvViewModel.AmountComboBox)
                    {
                        // Exact match sends FromAmount as both bounds, for example 5000 becomes
                        // from 5000 to 5000.
                        case 0:
                            amountFrom = prvViewModel.FromAmount;
                            amountTo = prvViewModel.FromAmount;
                            break;
                        case 1:
                            amountFrom = prvViewModel.FromAmount;
                            amountTo = prvViewModel.ToAmount;
                            break;
                        // Upper bound only: amountFrom stays null.
                        case 2:
                            amountTo = prvViewModel.ToAmount;
                            break;
                        // Lower bound only: amountTo stays null.
                        case 3:
                            amountFrom = prvViewModel.FromAmount;
                            break;
                        default:
                            break;
                    }
                }
                #endregion

                // A ticked date filter needs a start date, while the end date may be left empty.
                if (prvViewModel.DateCheckBox && prvViewModel.FromDate == null)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "لطفا تاریخ شروع را وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                }
                else if (prvViewModel.FromDate != null && prvViewModel.FromDate.Value.Year < 1621)
                {
                    // The year checks and the order check below test FromDate and ToDate whenever
                    // they hold a value, whether or not DateCheckBox is ticked.
                    ExMessageBoxWpf.ShowMessageBox(this, "لطفا سال شروع را به صورت عدد چهار رقمی وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
                else if (prvViewModel.ToDate != null && prvViewModel.ToDate.Value.Year < 1621)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "لطفا سال پایانی را به صورت عدد چهار رقمی وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
                else if (prvViewModel.FromDate != null && prvViewModel.ToDate != null && prvViewModel.ToDate.Value < prvViewModel.FromDate.Value)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "لطفا تاریخ انتهایی را بزرگتر یا مساوی تاریخ ابتدایی وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
                else
                {
                    if (prvViewModel.DateCheckBox)
                    {
                        // FromDate.Value cannot throw here, because a ticked box with a null
                        // FromDate was rejected above; ToDate is passed on as it is, possibly
                        // null.
                        dateFrom = prvViewModel.FromDate.Value;
                        dateTo = prvViewModel.ToDate;
                    }

                    // A ticked user-name filter needs both a chosen match mode and non-blank text;
                    // text made only of spaces counts as blank.
                    if (prvViewModel.UserFullNameCheckBox && prvViewModel.UserFullNameComboBox < 0)
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "لطفا شرط نام کاربری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    }
                    else if(prvViewModel.UserFullNameCheckBox && 
                        (prvViewModel.UserFullName == null || prvViewModel.UserFullName.Trim() == string.Empty))
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "لطفا نام کاربری را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    }
                    else
                    {
                        if (prvViewModel.UserFullNameCheckBox)
                        {
                            switch (prvViewModel.UserFullNameComboBox)
                            {
                                // Mode 0 puts % on both sides ("Ali" becomes "%Ali%"), mode 1 only
                                // after ("Ali%") and mode 2 only before ("%Ali"). The text itself
                                // is not trimmed.
                                case 0:
                                    userName = "%" + prvViewModel.UserFullName + "%";
                                    break;
                                case 1:
                                    userName = prvViewModel.UserFullName + "%";
                                    break;
                                case 2:
                                    userName = "%" + prvViewModel.UserFullName;
                                    break;
                                default:
                                    break;
                            }
                        }

                        // When the card radio button is not set, the customer name is required,
                        // with the same blank and match-mode rules as the user name.
                        if (!prvViewModel.CardRadioButton && prvViewModel.CustomerFullNameComboBox < 0)
                        {
                            ExMessageBoxWpf.ShowMessageBox(this, "لطفا شرط نام مشتری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                        }
                        else if (!prvViewModel.CardRadioButton &&
                            (prvViewModel.CustomerFullName == null || prvViewModel.CustomerFullName.Trim() == string.Empty))
                        {
                            ExMessageBoxWpf.ShowMessageBox(this, "لطفا به نام مشتری را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                        }
                        else
                        {
                            // The name is turned into a % pattern using the same three modes as
                            // userName.
                            if (!prvViewModel.CardRadioButton)
                            {
                                switch (prvViewModel.CustomerFullNameComboBox)
                                {
                                    case 0:
                                        customerName = "%" + prvViewModel.CustomerFullName + "%";
                                        break;
                                    case 1:
                                        customerName = prvViewModel.CustomerFullName + "%";
                                        break;
                                    case 2:
                                        customerName = "%" + prvViewModel.CustomerFullName;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // In card mode a card ID must already be set in the view model;
                            // customerName stays null, so either a card or a customer name is
                            // sent, never both.
                            if (prvViewModel.CardRadioButton && prvViewModel.CardID == null)
                            {
                                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کارت خود را از طریق جستجو و یا کارتخوان وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                            }
                            else
                            {
                                if (prvViewModel.CardRadioButton && prvViewModel.CardID != null)
                                {
                                    CardId = prvViewModel.CardID.Value;
                                }

                                // The indicator is shown just before the call;
                                // GetChargeTransactionCompleted hides it.
                                uxBusyIndicator.Show();
                                prvClientSocket.GetChargeTransactionAsync(App.Token, CardId, dateFrom, dateTo, amountFrom, amountTo, customerName, userName);
                            }
                        }
                    }
                }
            }
            #endregion
        }

        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh view model clears every filter, the selection and the list, and replacing
            // the field as well as DataContext keeps the handlers working on the same model the
            // bindings display.
            prvViewModel = new ChargeListViewModel();
            DataContext = prvViewModel;
        }
    }
}
