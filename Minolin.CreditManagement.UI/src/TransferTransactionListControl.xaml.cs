/*
 * Shows a searchable list of credit transfer transactions and lets the user revoke a selected
 * transfer or open a new-transfer window. The search button checks the filter fields on the view
 * model one group at a time. It stops at the first invalid field with a message box, then builds
 * nullable query arguments and starts an asynchronous fetch on the client socket. Each
 * asynchronous call shows the busy indicator first, and the matching completed handler hides it
 * whatever the outcome. The completed handlers then either update the view model's collection or
 * show the server's result message. Both handlers and the buttons share one socket instance and
 * whichever view model the field currently holds.
 */
using Solmevel;
using static Solmevel.Extention;
using Solmevel.Localization;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    public partial class TransferTransactionListControl : UserControl
    {
        /// <summary>
        /// One socket client serves the whole control; its completed events are wired once in the
        /// constructor and are never unhooked.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Replaced on reset, so the completed handlers always write into whichever view model is
        /// current when the reply arrives, not the one active when the request was sent.
        /// </summary>
        private TransferListViewModel prvViewModel;
        public TransferTransactionListControl()
        {
            InitializeComponent();
            // The socket must exist before its completed events are subscribed below, and the view
            // model before it becomes the binding source.
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new TransferListViewModel();
            DataContext = prvViewModel;
            prvClientSocket.GetTransferTransactionCompleted += new EventHandler<ClientSocketClass.GetTransferTransactionCompletedEventArgs>(prvClientSocket_GetTransferTransactionCompleted);
            prvClientSocket.RevokeCreditTransferCompleted += new EventHandler<ClientSocketClass.RevokeCreditTransferCompletedEventArgs>(prvClientSocket_RevokeCreditTransferCompleted);
        }

        /// <summary>
        /// Runs when a revoke request finishes; UserState carries the transaction object passed as
        /// the last argument of RevokeCreditTransferAsync.
        /// </summary>
        private void prvClientSocket_RevokeCreditTransferCompleted(object sender, ClientSocketClass.RevokeCreditTransferCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    // Removes that same object from the bound list; if a search or reset has
                    // replaced the list since the request, the object is not found and nothing is
                    // removed.
                    prvViewModel.CreditTransferList.Remove((CreditTransferTransaction)e.UserState);
                }
                else
                {
                    // The server answered but refused; App.GetMessage maps the result code to the
                    // text shown.
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                // A transport or call failure is logged with its exception, and the user gets the
                // generic message from the parameterless App.GetMessage.
                Program.Logger.AddLog("Error in prvClientSocket_RevokeCreditTransfer", e.Error);
                ExMessageBoxWpf.Show(App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Runs when a search request finishes; on success it replaces the whole collection rather
        /// than merging into it.
        /// </summary>
        private void prvClientSocket_GetTransferTransactionCompleted(object sender, ClientSocketClass.GetTransferTransactionCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    prvViewModel.CreditTransferList = e.CreditTransferTransactions.ToObservableCollection();
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetTransferTransaction", e.Error);
                ExMessageBoxWpf.Show(App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Revoking needs a selected row and a Yes answer in the confirmation box; only then is the
        /// request sent.
        /// </summary>
        private void uxRevokeTransferButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedCreditTransfer != null)
            {
                // The amount is formatted with "C0" and an empty currency symbol, giving grouped
                // digits with no decimals, e.g. 1234567 becomes "1,234,567". The date is shown
                // through ShamsiDate.FromGregorian.
                if (ExMessageBoxWpf.Show("آیا از لغو انتقال با مبلغ " + prvViewModel.SelectedCreditTransfer.Amount.ToString("C0", new NumberFormatInfo { CurrencySymbol = "" }) + " ریال در تاریخ:  " + ShamsiDate.FromGregorian(prvViewModel.SelectedCreditTransfer.DateTime) + " اطمینان دارید؟", "اطلاعیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, Window.GetWindow(this)) == MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    // The selected transaction is passed as user state so the completed handler
                    // knows which row to drop.
                    prvClientSocket.RevokeCreditTransferAsync(App.Token, prvViewModel.SelectedCreditTransfer.ID, prvViewModel.SelectedCreditTransfer);
                }
            }
            else
            {
                ExMessageBoxWpf.Show("لطفا تراکنشی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
        }

        private void uxTransferButton_Click(object sender, RoutedEventArgs e)
        {
            // Shown modally, and the list is not refreshed afterwards; a new search is needed to
            // see the new transfer.
            new TransferTransactionWindow().ShowDialog();
        }

        /// <summary>
        /// Validates every enabled filter in a fixed order, stopping at the first failure, then
        /// sends one query. A null argument leaves that criterion out.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            long? fromAmount = null;
            long? toAmount = null;
            DateTime? fromDate = null;
            DateTime? toDate = null;
            string userFullName = null;
            string customerFullName = null;
            int? fromCardId = null;
            int? toCardId = null;

            #region ErrorMessage
            // A negative combo index means no amount condition has been picked while the amount
            // filter is enabled.
            if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox < 0)
            {
                ExMessageBoxWpf.Show("لطفا شرط مبلغ را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 0 && prvViewModel.FromAmount == null)
            {
                ExMessageBoxWpf.Show("لطفا مبلغ را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            // In range mode both bounds missing gets one combined message; the else branch then
            // reports whichever single bound is still missing.
            if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && prvViewModel.FromAmount == null && prvViewModel.ToAmount == null)
            {
                ExMessageBoxWpf.Show("لطفا مبلغ شروع و پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }
            else
            {
                if ((prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && prvViewModel.FromAmount == null))
                {
                    ExMessageBoxWpf.Show("لطفا مبلغ شروع را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                    return;
                }
                if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && prvViewModel.ToAmount == null)
                {
                    ExMessageBoxWpf.Show("لطفا مبلغ پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                    return;
                }
            }

            if ((prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 2 && prvViewModel.ToAmount == null))
            {
                ExMessageBoxWpf.Show("لطفا مبلغ پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            if ((prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 3 && prvViewModel.FromAmount == null))
            {
                ExMessageBoxWpf.Show("لطفا مبلغ شروع را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            // Range mode also needs From <= To; equal bounds pass and select a single amount.
            if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && prvViewModel.FromAmount != null && prvViewModel.ToAmount != null)
            {
                if (prvViewModel.FromAmount.Value > prvViewModel.ToAmount.Value)
                {
                    ExMessageBoxWpf.Show("لطفا مبلغ شروع را کوچکتر از مبلغ پایانی قرار دهید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                    return;
                }
            }

            #endregion

            #region ProcessQueryData
            // Combo index picks the amount mode. 0 is exact: From 5000 sends 5000..5000. 1 is a
            // closed range, 2 gives an upper bound only, and 3 a lower bound only. Any other index
            // leaves both bounds null.
            if (prvViewModel.AmountCheckBox)
            {
                switch (prvViewModel.AmountComboBox)
                {
                    case 0:
                        fromAmount = prvViewModel.FromAmount;
                        toAmount = prvViewModel.FromAmount;
                        break;
                    case 1:
                        fromAmount = prvViewModel.FromAmount;
                        toAmount = prvViewModel.ToAmount;
                        break;
                    case 2:
                        fromAmount = null;
                        toAmount = prvViewModel.ToAmount;
                        break;
                    case 3:
                        fromAmount = prvViewModel.FromAmount;
                        toAmount = null;
                        break;
                }
            }

            #region Date
            // The date filter needs a start date, but the end date may stay null for an open-ended
            // range.
            if (prvViewModel.DateCheckBox && prvViewModel.FromDate == null)
            {
                ExMessageBoxWpf.Show("لطفا تاریخ شروع را وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            // Years below 1621 are rejected. These year and order checks read FromDate and ToDate
            // even when the date filter is unchecked.
            if (prvViewModel.FromDate != null && prvViewModel.FromDate.Value.Year < 1621)
            {
                ExMessageBoxWpf.Show("لطفا سال شروع را به صورت عدد چهار رقمی وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }

            if (prvViewModel.ToDate != null && prvViewModel.ToDate.Value.Year < 1621)
            {
                ExMessageBoxWpf.Show("لطفا سال پایانی را به صورت عدد چهار رقمی وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
            if (prvViewModel.FromDate != null && prvViewModel.ToDate != null)
            {
                if (prvViewModel.ToDate.Value < prvViewModel.FromDate.Value)
                {
                    ExMessageBoxWpf.Show("لطفا تاریخ انتهایی را بزرگتر یا مساوی تاریخ ابتدایی وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                    return;
                }
            }

            if (prvViewModel.DateCheckBox)
            {
                // FromDate is known to be non-null here because the check above returns otherwise.
                fromDate = prvViewModel.FromDate.Value;
                toDate = prvViewModel.ToDate;
            }
            #endregion

            // As with amounts, a negative index means no match condition has been chosen for the
            // user name.
            if (prvViewModel.UserFullNameCheckBox && prvViewModel.UserFullNameComboBox < 0)
            {
                ExMessageBoxWpf.Show("لطفا شرط نام کاربری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            // Blank or whitespace-only names are rejected, but the untrimmed text is what gets
            // sent.
            if (prvViewModel.UserFullNameCheckBox && (prvViewModel.UserFullName == null || prvViewModel.UserFullName.Trim() == string.Empty))
            {
                ExMessageBoxWpf.Show("لطفا نام کاربری را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            if (prvViewModel.UserFullNameCheckBox)
            {
                // The mode wraps the text in '%' wildcards. With "abc", 0 gives "%abc%"
                // (contains), 1 gives "abc%" (starts with) and 2 gives "%abc" (ends with).
                switch (prvViewModel.UserFullNameComboBox)
                {
                    case 0:
                        userFullName = "%" + prvViewModel.UserFullName + "%";
                        break;
                    case 1:
                        userFullName = prvViewModel.UserFullName + "%";
                        break;
                    case 2:
                        userFullName = "%" + prvViewModel.UserFullName;
                        break;
                }
            }

            // When the card radio button is off, the search is by customer name, so a name and its
            // match condition are required. Exactly one of the customer name or the card pair ends
            // up in the query.
            if (!prvViewModel.CardRadioButton && prvViewModel.CustomerFullNameComboBox < 0)
            {
                ExMessageBoxWpf.Show("لطفا شرط نام مشتری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            if (!prvViewModel.CardRadioButton && (prvViewModel.CustomerFullName == null || prvViewModel.CustomerFullName.Trim() == string.Empty))
            {
                ExMessageBoxWpf.Show("لطفا نام مشتری را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            if (!prvViewModel.CardRadioButton)
            {
                // Same wildcard modes as the user name: 0 contains, 1 starts with, 2 ends with.
                switch (prvViewModel.CustomerFullNameComboBox)
                {
                    case 0:
                        customerFullName = "%" + prvViewModel.CustomerFullName + "%";
                        break;
                    case 1:
                        customerFullName = prvViewModel.CustomerFullName + "%";
                        break;
                    case 2:
                        customerFullName = "%" + prvViewModel.CustomerFullName;
                        break;
                }
            }

            // Card mode needs both the source and destination card IDs.
            if (prvViewModel.CardRadioButton && prvViewModel.FromCardID == null)
            {
                ExMessageBoxWpf.Show("لطفا کارت مبدا را از طریق جستجو و یا کارتخوان وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            if (prvViewModel.CardRadioButton && prvViewModel.ToCardID == null)
            {
                ExMessageBoxWpf.Show("لطفا کارت مقصد را از طریق جستجو و یا کارتخوان وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                return;
            }

            // The two cards must differ, since a transfer from a card to itself is not searched.
            if (prvViewModel.FromCardID != null && prvViewModel.ToCardID != null)
            {
                if (prvViewModel.FromCardID.Value == prvViewModel.ToCardID.Value)
                {
                    ExMessageBoxWpf.Show("لطفا کارت دیگری را جهت جستجو وارد نمایید ", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Asterisk, Window.GetWindow(this));
                    return;
                }
            }

            if (prvViewModel.CardRadioButton)
            {
                fromCardId = prvViewModel.FromCardID;
                toCardId = prvViewModel.ToCardID;
            }
            #endregion

            uxBusyIndicator.Show();
            // The final null is the user state, which the search completed handler does not read.
            prvClientSocket.GetTransferTransactionAsync(App.Token, fromCardId, toCardId, fromDate, toDate, fromAmount, toAmount, customerFullName, userFullName, null);
        }

        /// <summary>
        /// A fresh view model clears every filter and the displayed list in one step, because the
        /// DataContext is swapped rather than each field being reset.
        /// </summary>
        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel = new TransferListViewModel();
            DataContext = prvViewModel;
        }
    }
}
