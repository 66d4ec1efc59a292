/*
 * Runs a dialog that extends a card's credit expiry date through a client socket. The constructor
 * attaches two completion handlers and requests the server settings, whose reply sets whether
 * extension is allowed after expiry. Choosing a card in the card control fills the view model with
 * that card's credit data and its customer's name. The OK handler checks this state and, only if
 * every check passes, shows the busy indicator and sends the extension request, whose success
 * closes the dialog with a true result, while Cancel closes it with false. Both completion
 * handlers hide the busy indicator and show an error box on failure.
 */
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for ValidityTimeExtensionWindow.xaml
    /// </summary>
    public partial class ValidityTimeExtensionWindow : Window
    {
        /// <summary>
        /// Connection to the server address from local settings; the settings request, the customer
        /// lookup and the extension request all go through it, and its completion events come back
        /// to this window.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Also set as the DataContext, so values the handlers write here reach the bindings, and
        /// the OK checks read what the bindings wrote.
        /// </summary>
        ValidityTimeExtensionViewModel prvViewModel;

        public ValidityTimeExtensionWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);

            prvViewModel = new ValidityTimeExtensionViewModel();
            this.DataContext = prvViewModel;

            // The handlers are attached before the settings request below is sent, so its
            // completion is not raised with no subscriber.
            prvClientSocket.CardValidityExtentionCompleted += prvClientSocket_CardValidityExtentionCompleted;
            prvClientSocket.GetSettingsCompleted += prvClientSocket_GetSettingsCompleted;

            prvClientSocket.GetSettingsAsync(App.Token);
        }

        /// <summary>
        /// Copies the allow-after-expiry flag into the view model only when there was no transport
        /// error and the result is Successful; until then the OK checks use whatever value the view
        /// model already holds. A server result code is turned into text by App.GetMessage, while a
        /// transport error gets a fixed message.
        /// </summary>
        private void prvClientSocket_GetSettingsCompleted(object sender, ClientSocketClass.GetSettingsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Successful)
                {
                    prvViewModel.ExtensionCreditAfterExpirationIsAllowed = e.Setting.ExtensionCreditAfterExpirationIsAllowed;
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// On success, setting DialogResult to true closes a window opened with ShowDialog. Only
        /// the transport-error branch logs, under a fixed tag, before showing a generic message.
        /// </summary>
        private void prvClientSocket_CardValidityExtentionCompleted(object sender, ClientSocketClass.CardValidityExtentionCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Successful)
                {
                    this.DialogResult = true;
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_CardValidityExtention", e.Error);
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(), "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(this));

            }
        }



        /// <summary>
        /// The checks run in this order, and the first one that fails shows a warning and returns
        /// without sending a request.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            if (!prvViewModel.CardID.HasValue)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا کارت خود را از طریق کارتخوان و یا جستجو وارد نمایید", "هشدار", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }

            // When there is no old expiry and the allow flag is false, a zero credit amount and a
            // positive one are each blocked here and at the next check, with different warnings;
            // when the flag is true, both go on to the later checks.
            if (prvViewModel.OldCreditExpireDate == null && prvViewModel.CreditAmount == 0
                && !prvViewModel.ExtensionCreditAfterExpirationIsAllowed)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("به علت منقضی شدن کارت امکان تمدید اعتبار زمانی وجود ندارد", "هشدار", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }

            if (prvViewModel.OldCreditExpireDate == null && prvViewModel.CreditAmount > 0
                && !prvViewModel.ExtensionCreditAfterExpirationIsAllowed)
            {

                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("امکان تمدید اعتبار زمانی برای شارژ با اعتبار زمانی نامحدود وجود ندارد", "هشدار", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }

            if (!prvViewModel.NewCreditExpireDate.HasValue)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا تاریخ انقضا جدید را وارد نمایید", "", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }


            // Rejected when the new date is on or before today, whatever the old expiry. With
            // the old expiry on the 20th and today the 15th, the 12th is rejected and the 18th
            // passes. A card with no old expiry skips this check.
            if (prvViewModel.OldCreditExpireDate != null &&
                prvViewModel.NewCreditExpireDate <= DateTime.Today)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا تاریخ انقضا جدید را بزرگتر از امروز وارد نمایید", "", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
            // The extension completion handler hides this indicator again.
            uxBusyIndicator.Show();
            // Both .Value reads come after the HasValue checks above, so neither the card nor the
            // new date is empty here.
            prvClientSocket.CardValidityExtentionAsync(App.Token, prvViewModel.CardID.Value, prvViewModel.NewCreditExpireDate.Value);

        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Runs on each card change and overwrites every credit field, so the OK checks see the
        /// most recently chosen card. The lookup fills its out value before it returns; when that
        /// value is null, the name from the previous card stays in place.
        /// </summary>
        private void CardUserControl_CardChange(object sender, UserControls.CardChangeEventArg e)
        {
            prvViewModel.CreditAmount = e.Card.CreditData.CreditAmount;
            prvViewModel.OldCreditExpireDate = e.Card.CreditData.CreditExpireDate;
            prvViewModel.GiftCreditAmount = e.Card.CreditData.GiftCreditAmount;
            prvViewModel.GiftExpireDate = e.Card.CreditData.GiftExpireDate;
            prvViewModel.TransferCreditAmount = e.Card.CreditData.TransferCreditAmount;
            prvViewModel.TransferExpireDate = e.Card.CreditData.TransferExpireDate;
            Customer wCustomer;
            prvClientSocket.GetCustomerWithCardId(App.Token, e.Card.ID, out wCustomer);
            if (wCustomer != null)
                prvViewModel.CustomerFullName = wCustomer.FirstName + " " + wCustomer.LastName;
        }


    }


}
