/*
 * Runs a dialog that records a cash settlement for one user against the server. Construction
 * requests the user's last settlement, which supplies the earliest allowed date and a carried
 * remainder. The Check button validates the chosen date and asks for the cash amount up to it, and
 * the reply sets the total and the payable sum. Changing the date clears both figures, so OK only
 * sends a settlement that matches a check for the current date, and success closes the dialog with
 * a true result. Each request shows the busy indicator and each reply hides it.
 */
using Minolin.CreditManagement.ClientSocket;
using System.Windows;
using Minolin.Presentation.Controls;
using System.ComponentModel;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for SettlementWindow.xaml
    /// </summary>
    public partial class SettlementWindow : Window
    {
        /// <summary>
        /// One socket per window; all three completion events are hooked in the constructor before
        /// the first request is sent, so no reply arrives unhandled.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private SettlementViewModel prvViewModel;

        public SettlementWindow(int userID)
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new SettlementViewModel();
            prvViewModel.PropertyChanged += prvViewModel_PropertyChanged;
            this.DataContext = prvViewModel;
            prvClientSocket.GetCashAmountCompleted += prvClientSocket_GetCashAmountCompleted;
            prvClientSocket.SetSettlementCompleted += prvClientSocket_SetSettlementCompleted;
            prvClientSocket.GetUserLastSettlementCompleted += prvClientSocket_GetUserLastSettlementCompleted;
            uxBusyIndicator.Show();
            // The userID parameter is passed directly, so this request does not depend on the view
            // model's UserID, which is only set afterwards.
            prvClientSocket.GetUserLastSettlementAsync(App.Token, userID, null);
            prvViewModel.UserID = userID;
            prvViewModel.ToDate = System.DateTime.Today;
        }

        void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Amounts fetched for an earlier date no longer apply once the date changes, including
            // when it becomes null.
            if (e.PropertyName == "ToDate")
            {
                prvViewModel.TotalTransactionAmount = null;
                prvViewModel.SettlementPayableAmount = null;
            }
        }

        void prvClientSocket_GetUserLastSettlementCompleted(object sender, ClientSocketClass.GetUserLastSettlementCompletedEventArgs e)
        {
            // On success FromDate becomes the last settlement date and RemaningAmount the
            // remainder carried from it; both the Check date rule and the payable sum read these.
            // A server-side failure shows the message for its result code, while a transport error
            // is logged and gets the generic message.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.ExecutedSuccessfully)
                {
                    prvViewModel.FromDate = e.DateTime;
                    prvViewModel.RemaningAmount = e.RemainingAmount;
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetUserLastSettlement", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            }
        }

        void prvClientSocket_SetSettlementCompleted(object sender, ClientSocketClass.SetSettlementCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.ExecutedSuccessfully)
                {
                    // Setting DialogResult closes the modal window; on any failure the window
                    // stays open with its values kept, so the user can retry.
                    DialogResult = true;
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);

            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_SetSettlement", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            }
        }

        void prvClientSocket_GetCashAmountCompleted(object sender, ClientSocketClass.GetCashAmountCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.ExecutedSuccessfully)
                {
                    prvViewModel.TotalTransactionAmount = e.Amount;
                    // Example: an Amount of 500 with a RemaningAmount of 200 gives 700. If
                    // RemaningAmount is null, for instance when the last-settlement reply failed,
                    // the lifted sum is null and OK keeps asking for a check.
                    prvViewModel.SettlementPayableAmount = prvViewModel.TotalTransactionAmount + prvViewModel.RemaningAmount;
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetCashAmount", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            }
        }

        private void uxCheckButton_Click(object sender, RoutedEventArgs e)
        {
            // The date is compared with the day part of FromDate, so a new settlement on the same
            // day as the last one passes whatever the time of day. A null ToDate skips this branch
            // and is caught by the next one; today is the latest date accepted.
            if (prvViewModel.FromDate != null && prvViewModel.ToDate != null && 
                prvViewModel.ToDate.Value < prvViewModel.FromDate.Value.Date)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا تاریخ تسویه را بزرگتر از تاریخ تسویه قبلی وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
            else if (prvViewModel.ToDate == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا تاریخ تسویه را به طور صحیح وارد و یا انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
            else if (prvViewModel.ToDate > System.DateTime.Today)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا تاریخ تسویه را کوچکتر یا برابر امروز انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
            else
            {
                uxBusyIndicator.Show();
                prvClientSocket.GetCashAmountAsync(App.Token, prvViewModel.UserID, prvViewModel.ToDate.Value, null);
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Both amounts are cleared together on a date change and set together by the
            // cash-amount reply. Null here means no check has run for the current date, or the
            // payable amount could not be computed.
            if (prvViewModel.TotalTransactionAmount == null || prvViewModel.SettlementPayableAmount == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا دکمه بررسی را زده و سپس مبلغ تسویه را وارد نمایید",
                   "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
            }
            else if (prvViewModel.SettlementPayableAmount == 0)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "مبلغ قابل تسویه صفر می باشد!",
                  "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
            }
            else if (prvViewModel.SettlementAmount == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ تسویه را وارد نمایید",
                   "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
            }
            else if (prvViewModel.SettlementAmount != null && prvViewModel.SettlementAmount.Value == 0)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ تسویه را بزرگتر از صفر وارد نمایید",
                   "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
            }
            else if (prvViewModel.SettlementAmount > prvViewModel.SettlementPayableAmount)
            {
                // Example: with a payable sum of 700, an entry of 800 is refused and 700 is sent.
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ تسویه را کوچکتر یا مساوی مبلغ قابل تسویه وارد نمایید",
                   "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
            }
            else
            {
                uxBusyIndicator.Show();
                // ToDate.Value holds here: any change to ToDate, null included, clears the payable
                // amount, so reaching this branch means ToDate still has the date the check ran
                // with, and that date is sent as the settlement date.
                prvClientSocket.SetSettlementAsync(App.Token, prvViewModel.UserID, 
                    prvViewModel.SettlementAmount.Value, prvViewModel.ToDate.Value, null);
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // A false result closes the dialog without sending anything.
            DialogResult = false;
        }
    }
}
