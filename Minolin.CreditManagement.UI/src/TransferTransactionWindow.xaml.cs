/*
 * Runs a dialog that moves credit from one card to another through the server client built in the
 * constructor. Choosing a card ID in the view model looks up its holder's name, and a card-control
 * change stores the source card's credit for checking the amount. OK checks the inputs and calls
 * CheckCreditTransferAsync. Its completion handler reads the server's check code, may ask the
 * operator to confirm, and then calls CreditTransferAsync. That completion closes the dialog with
 * a true result and, if a default printer is configured, starts a receipt print whose completion
 * reports only failures.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.UI.UserControls;
using Minolin.Presentation.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    public partial class TransferTransactionWindow : Window
    {

        /// <summary>
        /// Server client owned by this window; its three completion events drive the check,
        /// transfer and print chain.
        /// </summary>
        ClientSocketClass prvClientSocket;
        /// <summary>
        /// Bound view model holding both card IDs, the amount and the source card's credit; it is
        /// the only input the server calls read.
        /// </summary>
        TransferTransactionViewModel prvViewModel;

        /// <summary>
        /// Handlers are attached once here, so each async call started later reports back through
        /// the matching completion method below.
        /// </summary>
        public TransferTransactionWindow()
        {
            InitializeComponent();

            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new TransferTransactionViewModel();
            prvViewModel.PropertyChanged += PrvViewModel_PropertyChanged;
            DataContext = prvViewModel;

            prvClientSocket.CreditTransferCompleted += prvClientSocket_CreditTransferCompleted;
            prvClientSocket.CheckCreditTransferCompleted += prvClientSocket_CheckCreditTransferCompleted;
            prvClientSocket.TransferTransactionPrintCompleted += prvClientSocket_TransferTransactionPrintCompleted;


        }

        /// <summary>
        /// Fills the holder name each time a card ID property changes. The lookup is a blocking
        /// call with an out result on the UI thread. A null ID or an unknown card leaves the
        /// previous name in place.
        /// </summary>
        private void PrvViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(prvViewModel.FromCardID))
            {
                if (prvViewModel.FromCardID.HasValue)
                {
                    Customer lresult;
                    prvClientSocket.GetCustomerWithCardId(App.Token, prvViewModel.FromCardID.Value, out lresult);

                    if (lresult != null)
                    {
                        prvViewModel.FromCustomerFullName = lresult.FirstName + " " + lresult.LastName;
                    }
                }
            }

            if (e.PropertyName == nameof(prvViewModel.ToCardID))
            {
                if (prvViewModel.ToCardID.HasValue)
                {
                    Customer lresult;
                    prvClientSocket.GetCustomerWithCardId(App.Token, prvViewModel.ToCardID.Value, out lresult);

                    if (lresult != null)
                    {
                        prvViewModel.ToCustomerFullName = lresult.FirstName + " " + lresult.LastName;
                    }
                }
            }
        }



        /// <summary>
        /// Runs after a successful transfer has already set the dialog result. It shows an error
        /// only when the server returns a non-success result; a transport error is ignored.
        /// </summary>
        private void prvClientSocket_TransferTransactionPrintCompleted(object sender, ClientSocketClass.TransferTransactionPrintCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != Result.Success)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, System.Windows.FlowDirection.RightToLeft);
                }
            }
        }

        /// <summary>
        /// Turns the server's check code into either a warning, a confirmation or the real
        /// transfer. The busy indicator is hidden first so each dialog is usable, and it is shown
        /// again only when a transfer is started.
        /// </summary>
        private void prvClientSocket_CheckCreditTransferCompleted(object sender, ClientSocketClass.CheckCreditTransferCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    int lcheckResult = e.CheckResult;

                    // Bit 8 is a separate flag tested on the raw code. OR-ing with 8 leaves the
                    // value unchanged only when that bit is already set. For example, 11 | 8 = 11,
                    // so the flag is set and 11 & ~8 gives 3 for the checks below.
                    if ((e.CheckResult | 8) == e.CheckResult)
                    {
                        lcheckResult = (e.CheckResult & ~8);

                        // Declining here ends the flow before the remaining code is looked at, so
                        // no transfer starts. Accepting moves on, with the flag cleared, to the
                        // code checks. A raw 8 becomes 0 and goes straight to the transfer.
                        if (ExMessageBoxWpf.ShowMessageBox(this, "تاریخ انقضای کارت مبدا از اولین استفاده شروع می شود، در صورتیکه تراکنش انتقال ثبت شود، تاریخ انقضای شارژ انتقالی از لحظه ی ثبت تراکنش شروع می شود. آیا تایید میکنید؟", "تاییدیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.No)
                        {
                            return;
                        }
                    }

                    // Codes 1 to 4 block the transfer with a warning only. Codes 5 to 7 need a Yes
                    // first. Code 0 transfers at once. Any other value does nothing.
                    if (lcheckResult == 1)
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "متاسفانه کارت مبدا غیرفعال است، امکان انجام تراکنش انتقال وجود ندارد", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
                    }
                    else if (lcheckResult == 2)
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "متاسفانه کارت مقصد غیرفعال است، امکان انجام تراکنش انتقال وجود ندارد", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
                    }
                    else if (lcheckResult == 3)
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "متاسفانه میزان اعتبار کارت مبدا جهت انتقال کافی نمی باشد", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
                    }
                    else if (lcheckResult == 4)
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "متاسفانه مجوز انتقال از اعتبار محدود به نامحدود در تنظیمات صادر نشده است", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
                    }
                    else if (lcheckResult == 5)
                    {

                        if (ExMessageBoxWpf.ShowMessageBox(this, "اعتبار زمانی اعتبار انتقالی جدید محدود است و اعتبار انتقالی موجود در کارت مقصد، نامحدود است. در صورتیکه شارژ انتقالی جدید ثبت شود اعتبار انتقالی موجود در کارت مقصد نیز محدود می شود.آیا تایید می کنید؟", "تاییدیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, this) == MessageResult.Yes)
                        {
                            uxBusyIndicator.Show();
                            // Passes on the expiry date that the check returned, so the transfer
                            // uses what the server worked out and not a value computed here.
                            prvClientSocket.CreditTransferAsync(App.Token, prvViewModel.FromCardID.Value, prvViewModel.ToCardID.Value, prvViewModel.Amount.Value, e.TransferExpireDate);
                        }
                    }
                    else if (lcheckResult == 6)
                    {
                        if (ExMessageBoxWpf.ShowMessageBox(this, "اعتبار زمانی اعتبار انتقالی جدید، نامحدود است و اعتبار انتقالی موجود در کارت مقصد محدود است. در صورتیکه شارژ انتقالی جدید ثبت شود، انقضای اعتبار انتقالی موجود در کارت مقصد، تغییری نمی کند. آیا تایید می کند؟", "تاییدیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, this) == MessageResult.Yes)
                        {
                            uxBusyIndicator.Show();
                            prvClientSocket.CreditTransferAsync(App.Token, prvViewModel.FromCardID.Value, prvViewModel.ToCardID.Value, prvViewModel.Amount.Value, e.TransferExpireDate);
                        }
                    }
                    else if (lcheckResult == 7)
                    {
                        if (ExMessageBoxWpf.ShowMessageBox(this, "کارت مبدا دارای اعتبار زمانی محدود است، اعتبار زمانی اعتبار انتقالی بر اساس اعتبار زمانی مقصدمحاسبه میگردد، در صورت ثبت تراکنش، اعتبار انتقالی بصورت نامحدود قابل استفاده خواهد بود آیا تایید میکنید؟", "تاییدیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, this) == MessageResult.Yes)
                        {
                            uxBusyIndicator.Show();
                            prvClientSocket.CreditTransferAsync(App.Token, prvViewModel.FromCardID.Value, prvViewModel.ToCardID.Value, prvViewModel.Amount.Value, e.TransferExpireDate);
                        }
                    }
                    else if (lcheckResult == 0)
                    {
                        uxBusyIndicator.Show();
                        prvClientSocket.CreditTransferAsync(App.Token, prvViewModel.FromCardID.Value, prvViewModel.ToCardID.Value, prvViewModel.Amount.Value, e.TransferExpireDate);
                    }

                }
                else
                {
                    // The server answered, but with a failure result; its message is looked up
                    // from that result.
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                }
            }
            else
            {
                // A transport or client error is logged, and a generic message is shown by passing
                // null to GetMessage.
                Program.Logger.AddLog("Error in prvClientSocket_CheckCreditTransfer", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

            }

        }

        /// <summary>
        /// Final step of the transfer. On success, setting DialogResult to true closes a window
        /// opened with ShowDialog, and printing is started afterwards using the IDs and amount
        /// still held in the view model.
        /// </summary>
        private void prvClientSocket_CreditTransferCompleted(object sender, ClientSocketClass.CreditTransferCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    DialogResult = true;

                    // Printing is optional; with no default printer set, the transfer still
                    // succeeds with no receipt.
                    if (LocalSetting.Instance.DefaultPrinterID != null)
                    {
                        prvClientSocket.TransferTransactionPrintAsync(App.Token, LocalSetting.Instance.DefaultPrinterID.Value, prvViewModel.FromCardID.Value, prvViewModel.ToCardID.Value, prvViewModel.Amount.Value);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                }

            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_CreditTransfer", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: both cards chosen, cards different,
        /// amount given, amount not zero, and amount no more than the source credit. Only then does
        /// the server check start.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.FromCardID == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کارت مبدا را از طریق کارتخوان و یا جستجو وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);

                return;
            }

            if (prvViewModel.ToCardID == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کارت مقصد را از طریق کارتخوان و یا جستجو وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);

                return;
            }

            // Sending credit from a card to itself is refused before any server call is made.
            if (prvViewModel.FromCardID.Value == prvViewModel.ToCardID.Value)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "کارت وارد شده تکراری می باشد، لطفا کارت دیگری را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);

                return;
            }


            if (prvViewModel.Amount == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ انتقال را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);

                return;
            }

            if ((prvViewModel.Amount != null) && (prvViewModel.Amount == 0))
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ انتقال را بزرگتر از صفر وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);

                return;
            }

            // Compares the amount with the credit stored by CardUserControl_CardChange. For
            // example, an amount of 500 against a credit of 400 is refused here.
            if (prvViewModel.Amount.Value > prvViewModel.SourceCardCreditAmount.Value)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ انتقالی را کوچکتر یا مساوی مبلغ قابل انتقال وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);

                return;
            }


            // The busy indicator stays up until the check completion handler hides it.
            uxBusyIndicator.Show();
            prvClientSocket.CheckCreditTransferAsync(App.Token, prvViewModel.FromCardID.Value, prvViewModel.ToCardID.Value, prvViewModel.Amount.Value);

        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the dialog with a false result; no server call is made.
            DialogResult = false;
        }




        /// <summary>
        /// Keeps the source card's credit for the limit check in the OK handler, updated whenever
        /// the card control reports a new card.
        /// </summary>
        private void CardUserControl_CardChange(object sender, CardChangeEventArg e)
        {
            prvViewModel.SourceCardCreditAmount = e.Card.CreditData.CreditAmount;
        }
    }






}
