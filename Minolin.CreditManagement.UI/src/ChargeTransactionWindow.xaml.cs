/*
 * Runs a WPF dialog that charges credit onto a card through a chain of asynchronous server calls.
 * Setting CardID on the view model loads the card and its owner. The OK button starts a credit
 * check, then a gift check, then the charge itself, and each step begins only from the completion
 * handler of the step before. The user confirms at each check, depending on the result code the
 * server returns. After a successful charge the card is reloaded, and a receipt is printed when a
 * default printer is set.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.CreditManagement.ClientSocket;
using Solmevel;
using Solmevel.Localization;
using Minolin.Presentation.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for ChargeTransactionWindow.xaml
    /// </summary>
    public partial class ChargeTransactionWindow : Window
    {
        /// <summary>
        /// Each window creates its own client in the constructor. Every server call and completion
        /// event in this window goes through this one client.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Set as the window's DataContext, so the XAML reads and writes card, amount and balance
        /// values here. The handlers also use it to carry credit validity data from the first check
        /// to the final charge.
        /// </summary>
        private ChargeTransactionViewModel prvViewModel;

        /// <summary>
        /// InitializeComponent must run first, because the handlers touch uxBusyIndicator. All
        /// completion events are subscribed here, once per window, before any call can be started.
        /// </summary>
        public ChargeTransactionWindow()
        {
            InitializeComponent();
            // The server address and binding options come from local settings and the App class,
            // so every window talks to the same configured server.
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new ChargeTransactionViewModel();
            // Any change to CardID from the bound UI goes through prvViewModel_PropertyChanged,
            // which starts a card lookup.
            prvViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(prvViewModel_PropertyChanged);
            this.DataContext = prvViewModel;
            prvClientSocket.CardCreditExtentionCompleted += new EventHandler<ClientSocketClass.CardCreditExtentionCompletedEventArgs>(prvClientSocket_CardCreditExtentionCompleted);
            prvClientSocket.GetCardsCompleted += new EventHandler<ClientSocketClass.GetCardsCompletedEventArgs>(prvClientSocket_GetCardsCompleted);
            prvClientSocket.CheckCardCreditExtentionCompleted += new EventHandler<ClientSocketClass.CheckCardCreditExtentionCompletedEventArgs>(prvClientSocket_CheckCardCreditExtentionCompleted);
            prvClientSocket.CheckGiftCardCreditExtentionCompleted += new EventHandler<ClientSocketClass.CheckGiftCardCreditExtentionCompletedEventArgs>(prvClientSocket_CheckGiftCardCreditExtentionCompleted);
            prvClientSocket.ChargeTransactionPrintCompleted += new EventHandler<ClientSocketClass.ChargeTransactionPrintCompletedEventArgs>(prvClientSocket_ChargeTransactionPrintCompleted);
        }

        /// <summary>
        /// Only a server result other than success is reported, as a right-to-left error box. When
        /// e.Error is set, the handler does nothing.
        /// </summary>
        void prvClientSocket_ChargeTransactionPrintCompleted(object sender, ClientSocketClass.ChargeTransactionPrintCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != Result.OperationIsSuccessfullCompleted)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, System.Windows.FlowDirection.RightToLeft);
                }
            }
        }

        /// <summary>
        /// First step of the charge. It receives the server's verdict on how the new amount affects
        /// the card's time-limited credit.
        /// </summary>
        void prvClientSocket_CheckCardCreditExtentionCompleted(object sender, ClientSocketClass.CheckCardCreditExtentionCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OperationIsSuccessfullCompleted)
                {
                    // These three values are kept on the view model because the later charge call
                    // must send them. The gift-check handler has no other source for them.
                    prvViewModel.CreditValidDuration = e.ValidDuration;
                    prvViewModel.CreditExpirationDate = e.CreditExpirationDate;
                    prvViewModel.FirstExpireDate = e.FirstCreditDate;

                    // Starts as Cancel, so a code in the default branch leaves nothing to
                    // continue.
                    MessageResult msgResult = MessageResult.Cancel;
                    // Code 0 goes on without a prompt. Codes 1 to 6 each show a Yes/No prompt, and
                    // codes 1 and 2 share the same text, as do 3 and 5. For example, CheckResult 4
                    // shows its prompt, and answering No leaves msgResult as No, so no gift check
                    // is sent.
                    switch (e.CheckResult)
                    {
                        case 0:
                            msgResult = MessageResult.Yes;
                            break;
                        case 1:
                            msgResult = ExMessageBoxWpf.Show("در صورتیکه شارژ جدید ثبت گردد مجموع مبالغ قبلی و جدید دارای محدویت زمانی خواهند شد، آیا ادامه میدهید؟ ", "اطلاعیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, this);
                            break;
                        case 2:
                            msgResult = ExMessageBoxWpf.Show("در صورتیکه شارژ جدید ثبت گردد مجموع مبالغ قبلی و جدید دارای محدویت زمانی خواهند شد، آیا ادامه میدهید؟ ", "اطلاعیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, this);
                            break;
                        case 3:
                            msgResult = ExMessageBoxWpf.Show("کارت  دارای اعتبار زمانی محدود است . در صورتیکه شارژ جدید ثبت گردد مجموع مبالغ قبلی و جدید بدون محدودیت زمانی قابل استفاده میباشند آیا تایید میکنید؟", "اطلاعیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, this);
                            break;
                        case 4: msgResult = ExMessageBoxWpf.Show("کارت دارای اعتبار زمانی محدود است که تاریخ انقضای آن از اولین استفاده شروع میشود. در صورتیکه شارژ جدید ثبت شود، تاریخ انقضای مجموع اعتبار موجود در کارت و شارژ جدید، از لحظه ی شارژ شروع میشود.آیا تایید میکنید؟ ", "اطلاعیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, this);
                            break;
                        case 5: msgResult = ExMessageBoxWpf.Show("کارت  دارای اعتبار زمانی محدود است . در صورتیکه شارژ جدید ثبت گردد مجموع مبالغ قبلی و جدید بدون محدودیت زمانی قابل استفاده میباشند آیا تایید میکنید؟", "اطلاعیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, this);
                            break;
                        case 6: msgResult = ExMessageBoxWpf.Show(@"کارت دارای اعتبار زمانی محدود است که در تاریخ انقضای مربوطه منقضی میگردد. در صورتیکه شارژ جدید ثبت شود، تاریخ انقضای مجموع اعتبار موجود در کارت و شارژ جدید، از اولین استفاده شروع میشود.آیا تایید میکنید", "اطلاعیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, this);
                            break;
                        // An unknown code is logged and shown as a plain message. msgResult stays
                        // Cancel, so the charge stops here.
                        default: Program.Logger.AddLog("In CheckCardCreditExtentionCompleted CheckResult Out Of renge", LoggingLevel.Error);
                            MessageBox.Show("In CheckCardCreditExtentionCompleted CheckResult Out Of renge");
                            break;
                    }

                    if (msgResult == MessageResult.Yes)
                    {
                        // Continues to the gift check with the card and amount read again from the
                        // view model. Those values are the ones checked for null in
                        // uxOKButton_Click.
                        prvClientSocket.CheckGiftCardCreditExtentionAsync(App.Token, prvViewModel.CardID.Value, prvViewModel.Amount.Value, null);
                    }
                }
                else
                {
                    // The server answered but refused; App.GetMessage turns the result code into
                    // the text shown.
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                // A transport or call failure is logged together with the exception. The user sees
                // the generic message for a null result.
                Program.Logger.AddLog("Error in prvClientSocket_CheckCardCreditExtention", e.Error, LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
            // Runs on every path that reaches this point: success, refusal, error, or a prompt the
            // user declined.
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Second step. It decides whether gift credit is added to the charge, and it sends the
        /// charge itself.
        /// </summary>
        private void prvClientSocket_CheckGiftCardCreditExtentionCompleted(object sender, ClientSocketClass.CheckGiftCardCreditExtentionCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OperationIsSuccessfullCompleted)
                {
                    MessageResult msgResult = MessageResult.Yes;
                    // Codes 0 to 7 are handled. Here the prompts offer Yes, No and Cancel, and
                    // code 7 exists only for gifts.
                    switch (e.CheckResult)
                    {
                        case 0:
                            msgResult = MessageResult.Yes;
                            break;
                        case 1:
                            msgResult = ExMessageBoxWpf.Show("در صورتیکه شارژ هدیه جدید ثبت گردد مجموع مبالغ قبلی و جدید دارای محدویت زمانی خواهند شد،آیا تایید میدهید؟ ", "اطلاعیه", MessageBoxFaButtons.YesNoCancel, MessageBoxFaIcon.Question, this);
                            break;
                        case 2:
                            msgResult = ExMessageBoxWpf.Show("در صورتیکه شارژ هدیه جدید ثبت گردد مجموع مبالغ قبلی و جدید دارای محدویت زمانی خواهند شد،آیا تایید میدهید؟ ", "اطلاعیه", MessageBoxFaButtons.YesNoCancel, MessageBoxFaIcon.Question, this);
                            break;
                        case 3:
                            msgResult = ExMessageBoxWpf.Show("کارت  دارای اعتبار زمانی محدود است . در صورتیکه شارژ هدیه جدید ثبت گردد مجموع مبالغ قبلی و جدید بدون محدودیت زمانی قابل استفاده میباشند، آیا تایید میکنید؟", "اطلاعیه", MessageBoxFaButtons.YesNoCancel, MessageBoxFaIcon.Question, this);
                            break;
                        case 4: msgResult = ExMessageBoxWpf.Show("کارت دارای اعتبار زمانی محدود است که تاریخ انقضای آن از اولین استفاده شروع میشود. در صورتیکه شارژ هدیه جدید ثبت شود، تاریخ انقضای مجموع اعتبار موجود در کارت و شارژ جدید، از لحظه ی شارژ هدیه شروع میشود،آیا تایید میکنید؟  ", "اطلاعیه", MessageBoxFaButtons.YesNoCancel, MessageBoxFaIcon.Question, this);
                            break;
                        case 5: msgResult = ExMessageBoxWpf.Show("کارت  دارای اعتبار زمانی محدود است . در صورتیکه شارژ هدیه جدید ثبت گردد مجموع مبالغ قبلی و جدید بدون محدودیت زمانی قابل استفاده میباشند، آیا تایید میکنید؟", "اطلاعیه", MessageBoxFaButtons.YesNoCancel, MessageBoxFaIcon.Question, this);
                            break;
                        case 6: msgResult = ExMessageBoxWpf.Show(@"کارت دارای اعتبار زمانی محدود است که در تاریخ انقضای مربوطه منقضی میگردد. در صورتیکه شارژ هدیه جدید ثبت شود، تاریخ انقضای مجموع اعتبار موجود در کارت و شارژ هدیه جدید، از اولین استفاده شروع میشود،آیا تایید می کنید", "اطلاعیه", MessageBoxFaButtons.YesNoCancel, MessageBoxFaIcon.Question, this);
                            break;
                        case 7:
                            msgResult = ExMessageBoxWpf.Show("برای این مبلغ شارژ اعتبار هدیه در نظر گرفته نمی شود، آیا تایید می کنید؟", "اطلاعیه", MessageBoxFaButtons.YesNoCancel, MessageBoxFaIcon.Question, this);
                            break;
                        default: Program.Logger.AddLog("In CheckCardCreditExtentionCompleted CheckResult Out Of renge", LoggingLevel.Error);
                            // Unlike the credit check, an unknown code here is logged and then
                            // thrown as an exception.
                            throw new IndexOutOfRangeException("In CheckCardCreditExtentionCompleted CheckResult Out Of renge");
                    }

                    // Yes charges with the gift values from this check, No charges without gift,
                    // and any other answer sends nothing.
                    if (msgResult == MessageResult.Yes)
                    {
                        // Credit validity, expiry and first-use dates come from the view model,
                        // stored there by the first check. The gift counterparts come from this
                        // event. The trailing GiftAmount comes back as the user state of the
                        // completion event.
                        prvClientSocket.CardCreditExtentionAsync(App.Token, prvViewModel.CardID.Value, prvViewModel.Amount.Value, e.GiftAmount, prvViewModel.CreditValidDuration, e.GiftValidDuration
                                                                    , prvViewModel.CreditExpirationDate, e.GiftExpirationDate, prvViewModel.FirstExpireDate, e.FirstGiftDate, e.GiftAmount);
                    }
                    else if (msgResult == MessageResult.No)//charge with out gift amount
                    {
                        // Every gift argument is null, including the trailing user state. The
                        // receipt later printed therefore shows no gift amount.
                        prvClientSocket.CardCreditExtentionAsync(App.Token, prvViewModel.CardID.Value, prvViewModel.Amount.Value, null, prvViewModel.CreditValidDuration, null
                                                                    , prvViewModel.CreditExpirationDate, null, prvViewModel.FirstExpireDate, null, null);
                    }
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_CheckGiftCardCreditExtention", e.Error, LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
            uxBusyIndicator.Hide();
        }
        /// <summary>
        /// Serves two lookups: the first one after CardID changes, and the refresh after a charge.
        /// The second is marked by its user state.
        /// </summary>
        void prvClientSocket_GetCardsCompleted(object sender, ClientSocketClass.GetCardsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OperationIsSuccessfullCompleted)
                {
                    // Only exactly one returned card is shown. An empty or multi-card result
                    // leaves the view model as it was, with no message.
                    if (e.Cards != null && e.Cards.Count == 1)
                    {
                        // The marker string is set only by the call in
                        // prvClientSocket_CardCreditExtentionCompleted, so End is reset only after
                        // a registered charge.
                        if ((string)e.UserState == "NewChargeRegistered")
                            prvViewModel.End = false;
                        prvViewModel.CardInfo = e.Cards.First();
                        prvViewModel.CreditAmount = prvViewModel.CardInfo.CreditData.CreditAmount;
                        prvViewModel.GiftCreditAmount = prvViewModel.CardInfo.CreditData.GiftCreditAmount;
                        // A first-use date with no expiry date shows a fixed label instead of a
                        // date. Otherwise the expiry is shown as a Shamsi date, or null when there
                        // is none.
                        if (prvViewModel.CardInfo.CreditData.FirstCreditDate.HasValue && !prvViewModel.CardInfo.CreditData.CreditExpireDate.HasValue)
                        {
                            prvViewModel.CreditExpireDate = string.Format("شروع از تاریخ اولین استفاده");
                        }
                        else
                        {
                            prvViewModel.CreditExpireDate = (prvViewModel.CardInfo.CreditData.CreditExpireDate.HasValue) ? ShamsiDate.FromGregorian(prvViewModel.CardInfo.CreditData.CreditExpireDate.Value).ToString() : null;
                        }
                        // Same rule as for credit, applied to the gift balance and its dates.
                        if (prvViewModel.CardInfo.CreditData.FirstGiftDate.HasValue && !prvViewModel.CardInfo.CreditData.GiftExpireDate.HasValue)
                        {
                            prvViewModel.GiftExpireDate = string.Format("شروع از تاریخ اولین استفاده");
                        }
                        else
                        {
                            prvViewModel.GiftExpireDate = (prvViewModel.CardInfo.CreditData.GiftExpireDate.HasValue) ? ShamsiDate.FromGregorian(prvViewModel.CardInfo.CreditData.GiftExpireDate.Value).ToString() : null;
                        }
                        Customer c;
                        // This call is synchronous with an out parameter, so it runs on the UI
                        // thread inside the handler. A null customer keeps whatever name was shown
                        // before.
                        prvClientSocket.GetCustomerWithCardId(App.Token, e.Cards.FirstOrDefault().ID, out c);
                        if (c != null)
                        {
                            prvViewModel.CustomerFullName = c.FirstName + " " + c.LastName;
                        }
                    }
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetCards", e.Error, LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Reacts only to CardID. Setting it to null starts no lookup and clears no shown data.
        /// </summary>
        void prvViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CardID")
            {
                if (prvViewModel.CardID != null)
                {
                    uxBusyIndicator.Show();
                    // Only the card ID is given, so the lookup asks for that one card. A null user
                    // state marks it as a plain lookup, not a post-charge refresh.
                    prvClientSocket.GetCardsAsync(App.Token, prvViewModel.CardID.Value, null, null, null, null, null);
                }
            }
        }

        /// <summary>
        /// Final step. On success it refreshes the card to show the new balances and prints a
        /// receipt.
        /// </summary>
        void prvClientSocket_CardCreditExtentionCompleted(object sender, ClientSocketClass.CardCreditExtentionCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OperationIsSuccessfullCompleted)
                {
                    uxBusyIndicator.Show();
                    // The marker user state tells prvClientSocket_GetCardsCompleted that this
                    // reload follows a charge.
                    prvClientSocket.GetCardsAsync(App.Token, prvViewModel.CardID, null,null,null,null,"NewChargeRegistered");

                    // Printing starts right after the refresh request, without waiting for it. It
                    // happens only when a default printer ID is configured.
                    if (LocalSetting.Instance.DefaultPrinterID != null)
                    {
                        // The gift figure printed is the gift amount this charge granted, carried as
                        // the call's user state, or none when the charge was made without gift credit.
                        prvClientSocket.ChargeTransactionPrintAsync(App.Token, LocalSetting.Instance.DefaultPrinterID.Value, prvViewModel.CardID.Value, prvViewModel.Amount.Value, (long?)e.UserState, null);
                    }
                }
                else
                {
                    // The charge was refused, so no refresh or print is started.
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_CardCreditExtention", e.Error, LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Checks the card and then the amount, and shows only the first missing one. Only when
        /// both are set does it start the check chain at the credit check.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.CardID == null)
            {
                ExMessageBoxWpf.Show("لطفا کارت خود را از طریق جستجو و یا کارتخوان وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            else if (prvViewModel.Amount == null)
            {
                ExMessageBoxWpf.Show("لطفا مبلغ شارژ را وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            else
            {
                uxBusyIndicator.Show();
                prvClientSocket.CheckCardCreditExtentionAsync(App.Token, prvViewModel.CardID.Value, prvViewModel.Amount.Value, null);
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and returns false to the
            // caller.
            DialogResult = false;
        }
    }
}
