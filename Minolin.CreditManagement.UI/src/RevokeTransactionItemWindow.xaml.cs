/*
 * Revokes a card's last item transaction in two service round trips. A CardChange from the card
 * control records the card ID, clears any loaded transaction and asks for that card's last item
 * transaction, and the reply fills the view model bound as DataContext. OK then sends the loaded
 * TransactionID to be revoked, and success closes the dialog with DialogResult true. Both
 * completion handlers hide the busy indicator and treat a transport error apart from a non-Ok
 * Result.
 */
using System.Windows;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.UI.UserControls;
using Minolin.Presentation.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Revokes a card's last item (service) transaction: the card is read or searched, its last
    /// item transaction is shown, and OK asks the service to revoke it.
    /// </summary>
    public partial class RevokeTransactionItemWindow : Window
    {
        private readonly ClientSocketClass prvClientSocket;
        /// <summary>
        /// TransactionID also serves as the mark that a revocable transaction is loaded; while it
        /// is null, OK refuses to send anything.
        /// </summary>
        private readonly RevokeTransactionItemViewModel prvViewModel;

        public RevokeTransactionItemWindow()
        {
            InitializeComponent();
            this.prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            this.prvViewModel = new RevokeTransactionItemViewModel();
            this.DataContext = this.prvViewModel;
            this.prvClientSocket.GetLastItemTransactionCompleted += this.prvClientSocket_GetLastItemTransactionCompleted;
            this.prvClientSocket.RevokeItemTransactionCompleted += this.prvClientSocket_RevokeItemTransactionCompleted;
        }

        private void CardUserControl_CardChange(object sender, CardChangeEventArg e)
        {
            this.prvViewModel.CardID = e.Card.ID;
            // Cleared before the request so that while it runs, or if it fails, OK cannot revoke
            // the previous card's transaction.
            this.prvViewModel.TransactionID = null;
            this.uxBusyIndicator.Show();
            this.prvClientSocket.GetLastItemTransactionAsync(App.Token, e.Card.ID);
        }

        private void prvClientSocket_GetLastItemTransactionCompleted(object sender, ClientSocketClass.GetLastItemTransactionCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            // A transport error shows a fixed message and a non-Ok Result shows App.GetMessage's
            // text; the view model is filled only on success, so after a failure TransactionID
            // stays null.
            if (e.Error != null)
                ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            else if (e.Result != Result.Ok)
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            else
            {
                this.prvViewModel.TransactionID = e.TransactionID;
                this.prvViewModel.ItemName = e.ItemName;
                this.prvViewModel.Date = e.TransactionDateTime;
                this.prvViewModel.Amount = e.Amount;
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Guards against OK with no card read or no transaction found, and shows a warning
            // instead of calling the service.
            if (!this.prvViewModel.TransactionID.HasValue)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کارت را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            this.uxBusyIndicator.Show();
            this.prvClientSocket.RevokeItemTransactionAsync(App.Token, this.prvViewModel.TransactionID.Value);
        }

        private void prvClientSocket_RevokeItemTransactionCompleted(object sender, ClientSocketClass.RevokeItemTransactionCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            // On either failure the window stays open for another try; on success, setting
            // DialogResult closes it and ShowDialog returns true.
            if (e.Error != null)
                ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            else if (e.Result != Result.Ok)
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            else
                this.DialogResult = true;
        }
    }
}
