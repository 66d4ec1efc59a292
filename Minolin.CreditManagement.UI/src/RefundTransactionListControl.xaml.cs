/*
 * Lists refund transactions found by a filtered search and lets the user revoke a selected one.
 * The search button checks the filter fields of a RefundListViewModel, turns them into nullable
 * bounds and % patterns, and starts an asynchronous request on a ClientSocketClass. The completion
 * handlers, subscribed once in the constructor, hide the busy indicator and then either load the
 * result into the view model or show a message. Revoking asks for confirmation, sends the selected
 * transaction's ID with the transaction itself as user state, and removes that row on success. The
 * view model is the DataContext and is read by every handler; reset replaces it.
 */
using System;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using Minolin.CreditManagement.ClientSocket;
using Solmevel;

namespace Minolin.CreditManagement.UI
{
    public partial class RefundTransactionListControl : UserControl
    {
        /// <summary>
        /// One socket client per control, created in the constructor; both request kinds and their
        /// completion events go through it.
        /// </summary>
        ClientSocketClass prvClientSocket;
        /// <summary>
        /// Holds the filter inputs, the result list and the selection; the XAML binds to it through
        /// DataContext. The handlers read this field when they run, so results that arrive after a
        /// reset land in the new model.
        /// </summary>
        RefundListViewModel prvViewModel;


        public RefundTransactionListControl()
        {
            InitializeComponent();

            // The client is built from the configured server address and the application's binding
            // options before any button can be clicked, so the click handlers can use it without a
            // null check.
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            this.prvViewModel = new RefundListViewModel();
            this.DataContext = this.prvViewModel;

            // Subscribed once here; the control never unsubscribes, so the handlers live as long
            // as the client does.
            prvClientSocket.GetRefundTransactionCompleted += prvClientSocket_GetRefundTransactionCompleted;
            prvClientSocket.RevokeRefundCompleted += prvClientSocket_RevokeRefundCompleted;
        }

        private void prvClientSocket_RevokeRefundCompleted(object sender, ClientSocketClass.RevokeRefundCompletedEventArgs e)
        {
            // Hidden first so the indicator shown in uxRevokeRefundButton_Click goes away on every
            // path, success, server refusal or transport error alike.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // The state codes below are only consulted when the server answered but did not
                // return OK.
                if (e.Result == ClientSocket.Result.OK)
                {
                    // Drops the row locally instead of running the search again. It removes
                    // the row that was sent with the request.
                    prvViewModel.RefundTransactions.Remove((RefundTransaction)e.UserState);
                }
                else
                {
                    // State 0 and any code above 3 fall back to the generic text for e.Result;
                    // states 1, 2 and 3 each show their own fixed message.
                    if (e.State == 0)
                    {
                        Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);

                    }
                    else if (e.State == 1)
                    {
                        Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "امکان لغو استرداد وجود ندارد کارت به مشتری دیگری اختصاص داده شده است", "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                    }
                    else if (e.State == 2)
                    {
                        Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "امکان لغو استرداد به دلیل شارژ مجدد پس از استرداد وجود ندارد", "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);

                    }
                    else if (e.State == 3)
                    {
                        Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "امکان لغو استرداد وجود ندارد  مشتری داری کارت می باشد", "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);

                    }
                    else
                    {
                        Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                    }
                }
            }
            else
            {
                // A transport or call error is logged with the exception, and the user gets the
                // generic message from App.GetMessage() with no result code.
                Program.Logger.AddLog("Error in prvClientSocket_RevokeRefundCompleted(", e.Error);
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
            }
        }

        private void prvClientSocket_GetRefundTransactionCompleted(object sender, ClientSocketClass.GetRefundTransactionCompletedEventArgs e)
        {
            // Matches the Show() in uxSearchButton_Click; it runs before any branch so a failed
            // search still unblocks the UI.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.OK)
                {
                    // The whole collection is replaced by the server's list rather than merged, so
                    // rows from an earlier search disappear.
                    this.prvViewModel.RefundTransactions = e.RefundTransaction.ToObservableCollection();
                }
                else
                {
                    Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // Same error path as the revoke handler: log the exception, then show the generic
                // message.
                Program.Logger.AddLog("prvClientSocket_GetRefundTransactionCompleted(", e.Error);
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
            }
        }


        private void uxRevokeRefundButton_Click(object sender, RoutedEventArgs e)
        {
            // Without a selection nothing is sent and a warning is shown instead.
            if (this.prvViewModel.SelectedRefundTransAction != null)
            {
                // C0 with an empty currency symbol gives grouped digits and no decimals; for
                // example 1500000 becomes "1,500,000", which the confirmation text follows with
                // the currency word.
                var vMessage = this.prvViewModel.SelectedRefundTransAction.CreditAmount.ToString("C0", new System.Globalization.NumberFormatInfo { CurrencySymbol = "" });
                // The request goes out only when the user answers Yes; No or closing the box
                // leaves everything as it was.
                if (Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "آیا از لغو استرداد با مبلغ" + vMessage + " ریال در تاریخ:  " + Solmevel.Localization.ShamsiDate.FromGregorian(this.prvViewModel.SelectedRefundTransAction.DateTime) + " اطمینان دارید؟", "تاییدیه", Presentation.Controls.MessageBoxFaButtons.YesNo, Presentation.Controls.MessageBoxFaIcon.Question) == Presentation.Controls.MessageResult.Yes)
                {
                    uxBusyIndicator.Show();

                    // The selected transaction is passed as user state so that
                    // prvClientSocket_RevokeRefundCompleted removes that exact object, even if the
                    // selection changes while the call is pending.
                    prvClientSocket.RevokeRefundAsync(App.Token, this.prvViewModel.SelectedRefundTransAction.ID, this.prvViewModel.SelectedRefundTransAction);
                }
            }
            else
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا تراکنشی را انتخاب نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Exclamation);
            }
        }

        private void uxRefundButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal window; the list is not reloaded when it closes, so a new refund shows
            // up only after another search.
            new RefundTransactionWindow().ShowDialog();
        }

        /// <summary>
        /// Checks the three filter groups in order (amount, date, user name) and then the
        /// customer-or-card choice, returning at the first failure with a warning. Only when every
        /// check passes does it show the busy indicator and send one request; filters that are
        /// switched off stay null.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            int? vCardID = null;

            string vCustomerFullName = null;
            DateTime? vFromDate = null;
            DateTime? vToDate = null;
            string vUserFullName = null;
            long? vFromAmount = null;
            long? vToAmount = null;

            // A negative combo index means no amount condition was picked while the amount filter
            // is on.
            if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox < 0)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا شرط مبلغ را انتخاب نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            // Index 0 needs FromAmount, index 1 needs both bounds, index 2 needs ToAmount, and
            // index 3 needs FromAmount. The both-missing case for index 1 is checked before the
            // single-missing ones so the user gets one combined message.
            if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 0 && !prvViewModel.FromAmount.HasValue)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && !prvViewModel.FromAmount.HasValue && !prvViewModel.ToAmount.HasValue)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع و پایانی را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && !prvViewModel.FromAmount.HasValue)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && !prvViewModel.ToAmount.HasValue)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ پایانی را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 2 && !prvViewModel.ToAmount.HasValue)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ پایانی را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 3 && !prvViewModel.FromAmount.HasValue)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && prvViewModel.FromAmount.HasValue && prvViewModel.ToAmount.HasValue && prvViewModel.FromAmount.Value > prvViewModel.ToAmount.Value)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع را کوچکتر از مبلغ پایانی قرار دهید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
				return;
			}
			if (prvViewModel.AmountCheckBox)
			{
                switch (prvViewModel.AmountComboBox)
                {
                    // Index 0 sends FromAmount as both bounds, so FromAmount 5000 searches exactly
                    // 5000.
                    case 0:
                        vFromAmount = prvViewModel.FromAmount;
                        vToAmount = prvViewModel.FromAmount;
                        break;
                    case 1:
                        vFromAmount = prvViewModel.FromAmount;
                        vToAmount = prvViewModel.ToAmount;
                        break;
                    // Indexes 2 and 3 leave one side null, giving an open range: 2 keeps only the
                    // upper bound and 3 only the lower.
                    case 2:
                        vFromAmount = null;
                        vToAmount = prvViewModel.ToAmount;
                        break;
                    case 3:
                        vFromAmount = prvViewModel.FromAmount;
                        vToAmount = null;
                        break;
                }
            }
            // Only the start date is required when the date filter is on; a missing end date is
            // allowed.
            if (prvViewModel.DateCheckBox && !prvViewModel.FromDate.HasValue)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا تاریخ شروع را وارد نمایید", "", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }

            else if (prvViewModel.FromDate.HasValue && prvViewModel.FromDate.Value.Year < 1621)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا سال شروع را به صورت عدد چهار رقمی وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Exclamation);
                return;
            }
            else if (prvViewModel.ToDate.HasValue && prvViewModel.ToDate.Value.Year < 1621)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا سال پایانی را به صورت عدد چهار رقمی وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Exclamation);
                return;
            }
            else if (prvViewModel.FromDate.HasValue && prvViewModel.ToDate.HasValue && prvViewModel.ToDate.Value < prvViewModel.FromDate.Value)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا تاریخ انتهایی را بزرگتر یا مساوی تاریخ ابتدایی وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Exclamation);
                return;
            }

            if (prvViewModel.DateCheckBox)
            {
                // Value is safe here because the check above returned whenever the date filter was
                // on with no FromDate. ToDate may stay null, leaving the upper end open.
                vFromDate = prvViewModel.FromDate.Value;
                vToDate = prvViewModel.ToDate;
            }
            if (prvViewModel.UserFullNameCheckBox && prvViewModel.UserFullNameComboBox < 0)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا شرط نام کاربری را انتخاب نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            // A name made only of spaces counts as empty, but the untrimmed text is what goes into
            // the pattern.
            if (prvViewModel.UserFullNameCheckBox && (prvViewModel.UserFullName == null || prvViewModel.UserFullName.Trim() == string.Empty))
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا نام کاربری را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            if (prvViewModel.UserFullNameCheckBox)
            {
                // The % marks are put around the typed name according to the combo index: 0 puts
                // them on both sides, 1 only after and 2 only before; for example "Ali" with index
                // 1 becomes "Ali%". Any other index leaves the user name null.
                switch (prvViewModel.UserFullNameComboBox)
                {
                    case 0:
                        vUserFullName = "%" + prvViewModel.UserFullName + "%";
                        break;
                    case 1:
                        vUserFullName = prvViewModel.UserFullName + "%";
                        break;
                    case 2:
                        vUserFullName = "%" + prvViewModel.UserFullName;
                        break;
                }
            }
            // When the card option is not chosen, a customer-name condition and name are required
            // instead, so every search carries either a card ID or a customer-name pattern.
            if (!prvViewModel.CardRadioButton && prvViewModel.CustomerFullNameComboBox < 0)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا شرط نام مشتری را انتخاب نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            if (!prvViewModel.CardRadioButton && (prvViewModel.CustomerFullName == null || prvViewModel.CustomerFullName.Trim() == string.Empty))
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا به نام مشتری را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            if (!prvViewModel.CardRadioButton)
            {
                // Same % placement by index as the user-name filter above.
                switch (prvViewModel.CustomerFullNameComboBox)
                {
                    case 0:
                        vCustomerFullName = "%" + prvViewModel.CustomerFullName + "%";
                        break;
                    case 1:
                        vCustomerFullName = prvViewModel.CustomerFullName + "%";
                        break;
                    case 2:
                        vCustomerFullName = "%" + prvViewModel.CustomerFullName;
                        break;
                }
            }
            // With the card option chosen, the card ID must already be filled in; the name fields
            // are ignored in that case.
            if (prvViewModel.CardRadioButton && !prvViewModel.CardID.HasValue)
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا کارت خود را از طریق جستجو و یا کارتخوان وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                return;
            }
            if (this.prvViewModel.CardRadioButton && this.prvViewModel.CardID.HasValue)
            {
                vCardID = this.prvViewModel.CardID;
            }

            // Shown only after all checks have passed;
            // prvClientSocket_GetRefundTransactionCompleted hides it again.
            uxBusyIndicator.Show();

            // Arguments go in the order the client method expects: token, card, date range, amount
            // range, customer pattern, user pattern.
            prvClientSocket.GetRefundTransactionAsync(App.Token, vCardID, vFromDate, vToDate, vFromAmount, vToAmount, vCustomerFullName, vUserFullName);
        }

        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            // Clears every filter and the result list at once by replacing the model; rebinding
            // DataContext makes the XAML pick up the fresh instance.
            this.prvViewModel = new RefundListViewModel();
            this.DataContext = this.prvViewModel;
        }
    }
}
