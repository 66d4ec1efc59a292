/*
 * Lets the user pick a card and refund its credit to the server through a socket client. Picking a
 * card stores it in the view model, fills in the refund amount from its credit and asks the server
 * for the customer by the card's serial number. The reply fills in the customer's name. The OK
 * button checks the card, shows the busy indicator and starts an asynchronous refund. A successful
 * reply closes the dialog with a true result.
 */
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.UI.UserControls;
using Minolin.Presentation.Controls;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    public partial class RefundTransactionWindow : Window
    {
        /// <summary>
        /// Each window creates its own client in the constructor, and that client's completion
        /// events drive the handlers below.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        RefundTransactionViewModel prvViewModel;

        public RefundTransactionWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new RefundTransactionViewModel();
            this.DataContext = prvViewModel;
            // The handlers are attached before any request is made, so no reply is missed.
            prvClientSocket.GetCustomersCompleted += prvClientSocket_GetCustomersCompleted;
            prvClientSocket.RefundCardCompleted += prvClientSocket_RefundCardCompleted;
        }

        /// <summary>
        /// Handles the reply to the customer lookup started in CardChange. Only the first customer
        /// is used, and an empty or null list leaves the name unchanged.
        /// </summary>
        private void prvClientSocket_GetCustomersCompleted(object sender, ClientSocketClass.GetCustomersCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    if (e.Customers != null && e.Customers.Count > 0)
                    {
                        prvViewModel.CustomerFullName = e.Customers.First().FirstName + " " + e.Customers.First().LastName;
                        if (prvViewModel.CardInfo != null && prvViewModel.CardInfo.CreditData != null)
                        {
                            // Applies the card's credit again, so a card with a credit of 500
                            // shows a refund amount of 500 after the lookup.
                            prvViewModel.RefundAmount = prvViewModel.CardInfo.CreditData.CreditAmount;
                        }
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا",
                        MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // For transport errors, the exception is logged before the generic message is
                // shown.
                Program.Logger.AddLog("Error in prvClientSocket_GetCustomers", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا",
                                    MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void prvClientSocket_RefundCardCompleted(object sender, ClientSocketClass.RefundCardCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // Setting DialogResult to true closes the window and makes ShowDialog return
                    // true to the caller.
                    DialogResult = true;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا",
                        MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_RefundCard", e.Error);
                // A communication failure shows the text App.GetMessage returns for null.
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا",
                                    MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // A null CardID means no card has been chosen yet.
            if (prvViewModel.CardID == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کارت خود را از طریق کارتخوان و یا جستجو وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
            else if (!prvViewModel.CardInfo.Status)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "شما نمی توانید کارت غیر فعالی را که در تخصیص مشتری است،استرداد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
            else
            {
                uxBusyIndicator.Show();
                // A null refund amount is sent as 0. The indicator stays visible until
                // RefundCardCompleted hides it.
                prvClientSocket.RefundCardAsync(App.Token, prvViewModel.CardID.Value, prvViewModel.RefundAmount.GetValueOrDefault());
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window and makes ShowDialog return false.
            DialogResult = false;
        }

        private void CardChange(object sender, CardChangeEventArg e)
        {
            prvViewModel.CardInfo = e.Card;
            if (e.Card.CreditData != null)
            {
                // If the card has no credit data, the previous refund amount is kept.
                prvViewModel.RefundAmount = e.Card.CreditData.CreditAmount;
            }
            // Looks up the customer by serial number only, with every other filter left null.
            prvClientSocket.GetCustomersAsync(App.Token, null, null, e.Card.SerialNumber, null, null, null, null);

        }
    }
}
