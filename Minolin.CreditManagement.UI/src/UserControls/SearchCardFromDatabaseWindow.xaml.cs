/*
 * Searches the service's cards by serial number and lets the user pick one. The search button
 * sends the trimmed serial with two optional filters taken from the constructor, the reply fills
 * the grid, and OK takes the grid's selected card into Card and closes with DialogResult true.
 */
using System.Windows;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;

namespace Minolin.CreditManagement.UI.UserControls
{
    /// <summary>
    /// Picks a card from the service's card list, searched by serial number, with the same
    /// filters as ReadFormCardReaderWindow; the chosen card is in Card after ShowDialog returns true.
    /// </summary>
    public partial class SearchCardFromDatabaseWindow : Window
    {
        private readonly ClientSocketClass prvClientSocket;
        /// <summary>
        /// Null sends no filter; otherwise the value goes out negated, so showDisableCard false
        /// sends status true and true sends status false.
        /// </summary>
        private readonly bool? prvShowDisableCard;
        private readonly bool? prvShowAssignCard;

        public SearchCardFromDatabaseWindow(CardUserControl cardControl, bool? showDisableCard, bool? showAssignCard)
        {
            InitializeComponent();
            this.prvShowDisableCard = showDisableCard;
            this.prvShowAssignCard = showAssignCard;
            this.prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            this.prvClientSocket.GetCardsCompleted += this.prvClientSocket_GetCardsCompleted;
        }

        public Card Card { get; private set; }

        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            this.uxBusyIndicator.Show();
            // Trimmed, and a blank box is sent as null rather than an empty string.
            var serial = this.uxSerialNumberTextBox.Text.Trim();
            // isAssigned follows the same rule: showAssignCard null sends null, while true sends
            // false and false sends true.
            this.prvClientSocket.GetCardsAsync(App.Token, serialNumber: serial.Length == 0 ? null : serial, status: this.prvShowDisableCard == null ? null : (bool?)!this.prvShowDisableCard, isAssigned: this.prvShowAssignCard == null ? null : (bool?)!this.prvShowAssignCard);
        }

        private void prvClientSocket_GetCardsCompleted(object sender, ClientSocketClass.GetCardsCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error != null)
                ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            else if (e.Result != Result.Ok)
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            else
                this.uxCardsDataGrid.ItemsSource = e.Cards;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Card is set even when nothing is selected; in that case it is null and the dialog
            // stays open.
            this.Card = this.uxCardsDataGrid.SelectedItem as Card;
            if (this.Card != null)
                this.DialogResult = true;
        }
    }
}
