/*
 * Card list screen: it loads card groups, searches cards by serial pattern, group and status,
 * changes a card's status, deletes a card, regroups selected cards, and extends validity or adds
 * credit for many cards at once. Requests go through one ClientSocketClass. Button handlers show
 * the busy indicator and call its Async methods, passing a user-state object that the matching
 * Completed handler reads back to update the bound CardSearchViewModel. Every Completed handler
 * hides the indicator, logs and reports transport errors, and shows a message for non-success
 * results. The bulk validity and charge actions instead call blocking socket methods one card at a
 * time on a thread-pool thread, update a progress value and each row's result text, then hide the
 * progress grid through the Dispatcher. The reset button can swap out the view model, so every
 * handler reaches it through the field.
 */
using Solmevel;
using static Solmevel.ProgramHelper;
using Solmevel.Presentation;
using Minolin.Presentation.Controls;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.ServiceModel;


namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for CardListControl.xaml
    /// </summary>
    public partial class CardListControl : UserControl
    {
        #region Fields
        private const int FrameLength = 16;
        /// <summary>
        /// Single client used for every request from this control; its Completed events, wired in
        /// the constructor, deliver the replies that update the grid.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Bound as DataContext; uxResetButton_Click replaces it with a fresh instance, and all
        /// handlers read this field, so they act on whichever model is current.
        /// </summary>
        private CardSearchViewModel prvViewModel;
        #endregion

        #region Constructor
        public CardListControl()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new CardSearchViewModel();
            this.DataContext = prvViewModel;
            // Handlers are attached before any request is started, so every reply has a handler,
            // including the groups request below.
            prvClientSocket.GetGroupsCompleted += prvClientSocket_GetGroupsCompleted;
            prvClientSocket.GetCardsCompleted += prvClientSocket_GetCardsCompleted;
            prvClientSocket.RemoveCardCompleted += prvClientSocket_RemoveCardCompleted;
            prvClientSocket.CardChangeStatusCompleted += prvClientSocket_CardChangeStatusCompleted;
            prvClientSocket.SetCardsGroupCompleted += prvClientSocket_SetCardsGroupCompleted;


            // The indicator stays up until prvClientSocket_GetGroupsCompleted hides it, whatever
            // the outcome.
            uxBusyIndicator.Show();
            prvClientSocket.GetGroupsAsync(App.Token);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Searches by a card read from a physical reader: a ReadFormCardReaderWindow wraps a fresh
        /// CardUserControl and, when it closes with true, supplies the card whose serial is
        /// searched.
        /// </summary>
        private void uxCardReaderSearchButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var prvUserControl = new UserControls.CardUserControl();
            // A reader setting is required: either an RF reader port or a default reader ID must
            // be set; the user is stopped only when both are missing.
            if (string.IsNullOrEmpty(LocalSetting.Instance.RFReaderPort) &&
                LocalSetting.Instance.DefaultReaderID == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا از طریق تنظیمات، کارتخوان پیش فرض یا پورت مربوط به کارتخوان RF را انتخاب نمایید.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            else
            {
                var prvWindow = new UserControls.ReadFormCardReaderWindow(prvUserControl);
                var prvResult = prvWindow.ShowDialog();
                if (prvResult == true)
                {
                    // The serial read from the card is also written to the search field, then sent
                    // as an exact serial filter with no % wildcards, unlike uxSearchButton_Click;
                    // the reply lands in prvClientSocket_GetCardsCompleted.
                    var prvCardSerialNumber = prvViewModel.CardSerialNumber = prvWindow.Card.SerialNumber;
                    prvClientSocket.GetCardsAsync(App.Token, null, prvCardSerialNumber);
                }
            }
        }

        /// <summary>
        /// Reports a non-success card-data callback with the message mapped from its result; a
        /// successful callback changes nothing here.
        /// </summary>
        private void prvCallBackServer_OnCardDataReceived(object sender, ApplicationCallback.OnCardDataReceivedEventArgs e)
        {
            if (e.ReturnValue != Result.Success)
            {
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.ReturnValue), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Completes uxGroupingButton_Click: UserState is the group chosen there, or null when the
        /// cards were taken out of any group.
        /// </summary>
        private void prvClientSocket_SetCardsGroupCompleted(object sender, ClientSocketClass.SetCardsGroupCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            // e.Error is a transport failure and is logged before the generic message; a reply
            // whose Result is not Success only shows the message. The other Completed handlers
            // follow the same split.
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    var prvChangedGroup = (Group)e.UserState;
                    // The rows to update are taken from the grid's selection at the moment the
                    // reply arrives, and matched to model rows by ID.
                    var prvCardIDs = uxCardsDataGrid.SelectedItems.Cast<CardsViewModel>().Select(n => n.ID).ToList();
                    // Each matched row gets its own copy of the group (ID, Name, Target), so rows
                    // do not share one Group instance; a null group clears the row's Group.
                    prvViewModel.Cards.Where(n => prvCardIDs.Any(m => m == n.ID)).ForEach(n => n.Group = prvChangedGroup != null ? new Group()
                    {
                        ID = prvChangedGroup.ID,
                        Name = prvChangedGroup.Name,
                        Target = prvChangedGroup.Target
                    } :
                    null);
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_SetCardsGroup", e.Error, LoggingLevel.Info);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// UserState is the last argument of CardChangeStatusAsync: the card row and the requested
        /// status, applied to that row when the reply arrives.
        /// </summary>
        private void prvClientSocket_CardChangeStatusCompleted(object sender, ClientSocketClass.CardChangeStatusCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    var state = (Tuple<CardsViewModel, bool>)e.UserState;
                    state.Item1.Status = state.Item2;
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_CardChangeStatus", e.Error, LoggingLevel.Info);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// UserState is the row passed by uxRemoveButton_Click; on Success that exact instance is
        /// removed from Cards.
        /// </summary>
        private void prvClientSocket_RemoveCardCompleted(object sender, ClientSocketClass.RemoveCardCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    prvViewModel.Cards.Remove((CardsViewModel)e.UserState);
                }
                else if (e.Result == Result.RecordNeedRefresh)
                {
                    // RecordNeedRefresh means the card changed on the server in the meantime; if
                    // the user agrees, the row with the same ID takes the server's serial, group
                    // and status from e.Card.
                    if (ExMessageBoxWpf.Show("در حین عملیات شما، کاربر دیگری کارت موردنظر شما را ویرایش نمود." +
                        "آیا می خواهید آخرین تغییرات را دریافت نمایید؟", "", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, Window.GetWindow(this)) == MessageResult.Yes)
                    {
                        // This local shadows the field, hence this.prvViewModel; First throws
                        // InvalidOperationException if no row with e.Card.ID is in Cards.
                        var prvViewModel = this.prvViewModel.Cards.First(n => n.ID == e.Card.ID);
                        prvViewModel.SerialNumber = e.Card.SerialNumber;
                        prvViewModel.Group = e.Card.Group;
                        prvViewModel.Status = e.Card.Status;
                    }
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_RemoveCard", e.Error, LoggingLevel.Info);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Replaces the whole result list. SelectedCards is cleared as well, so the bulk actions do
        /// not keep rows from an earlier search.
        /// </summary>
        private void prvClientSocket_GetCardsCompleted(object sender, ClientSocketClass.GetCardsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    prvViewModel.Cards.Clear();
                    prvViewModel.SelectedCards.Clear();
                    // A successful reply with zero cards simply leaves the list empty.
                    prvViewModel.Cards.AddRange(e.Cards.Select(n => new CardsViewModel(n)));
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetCards", e.Error, LoggingLevel.Info);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Fills prvViewModel.Groups; the request is made at construction and on reset.
        /// </summary>
        private void prvClientSocket_GetGroupsCompleted(object sender, ClientSocketClass.GetGroupsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // Only groups whose Target is false are kept: of a group A with Target false
                    // and a group B with Target true, only A reaches Groups.
                    prvViewModel.Groups = e.Groups.Where(n => n.Target == false).ToList();
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetGroups", e.Error, LoggingLevel.Info);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Opens the add-card dialog modally; its result is not read and the list is not reloaded
        /// afterwards.
        /// </summary>
        private void uxAddCardButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            new CardWindow().ShowDialog();
        }

        /// <summary>
        /// Toggles the selected card's active status on the server.
        /// </summary>
        private void uxStatusChangeButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (prvViewModel.SelectedCard != null)
            {
                // Deactivating an active card asks for confirmation first; activating an inactive
                // one is sent right away.
                if (prvViewModel.SelectedCard.Status == true)
                {
                    if (ExMessageBoxWpf.Show("آیا برای غیر فعال کردن کارت موردنظر اطمینان دارید؟", "هشدار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, Window.GetWindow(this)) == MessageResult.Yes)
                    {
                        uxBusyIndicator.Show();
                        // The tuple (row, new status) comes back as UserState, so the row's Status
                        // changes only after the server reports success.
                        prvClientSocket.CardChangeStatusAsync(App.Token, prvViewModel.SelectedCard.ID, false, Tuple.Create(prvViewModel.SelectedCard, false));
                    }
                }
                else
                {
                    uxBusyIndicator.Show();
                    prvClientSocket.CardChangeStatusAsync(App.Token, prvViewModel.SelectedCard.ID, true, Tuple.Create(prvViewModel.SelectedCard, true));
                }
            }
            else
            {
                ExMessageBoxWpf.Show("لطفا کارتی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Deletes the selected card after confirmation; the grid changes only in
        /// prvClientSocket_RemoveCardCompleted.
        /// </summary>
        private void uxRemoveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (prvViewModel.SelectedCard != null)
            {
                if (ExMessageBoxWpf.Show("آیا جهت حذف کارت اطمینان دارید؟", "هشدار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, Window.GetWindow(this)) == MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    // The row's data model is passed by ref, and the row itself goes as user state
                    // for the completion handler.
                    var prvCard = prvViewModel.SelectedCard.CardDataModel;
                    prvClientSocket.RemoveCardAsync(App.Token, ref prvCard, prvViewModel.SelectedCard);
                }
            }
            else
            {
                ExMessageBoxWpf.Show("لطفا کارتی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
        }

        private void uxGroupingButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (uxCardsDataGrid.SelectedItems.Count >= 1)
            {
                // prvOldGroupID preselects a group in GroupingWindow only when every selected card
                // is in the same group. Groups 5,5,5 give 5, while 5,5,none or 5,7 give null.
                int? prvOldGroupID = null;
                var prvFirstCard = uxCardsDataGrid.SelectedItems.Cast<CardsViewModel>().First();
                if (prvFirstCard.Group != null)
                {
                    if (uxCardsDataGrid.SelectedItems.Cast<CardsViewModel>().All(n => n.Group != null && n.Group.ID == prvFirstCard.Group.ID))
                        prvOldGroupID = prvFirstCard.Group.ID;
                }
                var prvWindow = new GroupingWindow(false, prvOldGroupID);
                var prvResult = prvWindow.ShowDialog();
                if (prvResult == true)
                {
                    uxBusyIndicator.Show();
                    // IDs come from the grid selection at the time of sending; the chosen group
                    // object rides along as UserState, and no chosen group sends a null ID.
                    prvClientSocket.SetCardsGroupAsync(App.Token,
                                                       uxCardsDataGrid.SelectedItems.Cast<CardsViewModel>().Select(n => n.ID).ToList(),
                                                       prvWindow.ViewModel.SelectedGroup != null ? (int?)prvWindow.ViewModel.SelectedGroup.ID : null,
                                                       prvWindow.ViewModel.SelectedGroup);
                }
            }
            else
            {
                ExMessageBoxWpf.Show("لطفا کارت و یا کارت هایی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Builds the search filters from the view model's checkboxes and sends one GetCardsAsync
        /// request; prvClientSocket_GetCardsCompleted refills the grid.
        /// </summary>
        private void uxSearchButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string prvSerialNumber = null;
            bool? prvStatus = null;
            int? prvGroupID = null;
            // Checks run in order, and the first one that fails shows its message and sends
            // nothing. A serial filter needs a match mode (index 0 or above) and non-blank text,
            // and a group filter needs a group.
            if (prvViewModel.CardSerialNumberCheckBox == true && prvViewModel.CardSerialNumberComboBox < 0)
            {
                ExMessageBoxWpf.Show("لطفا شرط مربوط به شماره کارت را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            else if (prvViewModel.CardSerialNumberCheckBox == true && (prvViewModel.CardSerialNumber == null || prvViewModel.CardSerialNumber.Trim() == string.Empty))
            {
                ExMessageBoxWpf.Show("لطفا شماره سریال کارت را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            else if (prvViewModel.GroupCheckBox == true && prvViewModel.SelectedGroup == null)
            {
                ExMessageBoxWpf.Show("لطفا گروهی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            else
            {
                if (prvViewModel.CardSerialNumberCheckBox == true)
                {
                    // Match modes place % around the text. With "12", index 0 gives "%12%", 1
                    // gives "12%" and 2 gives "%12"; any other index leaves the serial filter
                    // null.
                    switch (prvViewModel.CardSerialNumberComboBox)
                    {
                        case 0:
                            prvSerialNumber = "%" + prvViewModel.CardSerialNumber + "%";
                            break;

                        case 1:
                            prvSerialNumber = prvViewModel.CardSerialNumber + "%";
                            break;

                        case 2:
                            prvSerialNumber = "%" + prvViewModel.CardSerialNumber;
                            break;
                    }
                }
                // Unchecked filters stay null, so each one is sent to GetCardsAsync as null.
                if (prvViewModel.GroupCheckBox == true)
                {
                    prvGroupID = prvViewModel.SelectedGroup.ID;
                }
                if (prvViewModel.StatusCheckBox == true)
                {
                    prvStatus = prvViewModel.Status;
                }

                uxBusyIndicator.Show();
                prvClientSocket.GetCardsAsync(App.Token, null, prvSerialNumber, prvGroupID, prvStatus);
            }
        }
        /// <summary>
        /// Rebinding to a new model clears the search inputs, results and selection shown. Groups
        /// are fetched again because the list loaded earlier belonged to the old model.
        /// </summary>
        private void uxResetButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            prvViewModel = new CardSearchViewModel();
            this.DataContext = prvViewModel;

            uxBusyIndicator.Show();
            prvClientSocket.GetGroupsAsync(App.Token);
        }

        /// <summary>
        /// Extends the credit expiry of every selected card to one date chosen in a dialog,
        /// reporting progress and a result text per row.
        /// </summary>
        private void uxGroupValidation_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Requires a non-empty result list and at least one selected card.
            if (prvViewModel.Cards == null || prvViewModel.Cards.Count == 0)
            {
                ExMessageBoxWpf.Show("لیست جستجو خالی است، لطفا ابتدا کارتهای مورد نظر خود را جستجو نمایید و پس از انتخاب موارد مورد نظر دکمه تمدید را کلیک کنید.", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
                return;
            }
            if (prvViewModel.SelectedCards.Count == 0)
            {
                ExMessageBoxWpf.Show(" لطفا پس از انتخاب کارتهای مورد نظر دکمه تمدید را کلیک کنید.", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
                return;
            }

            var prvWindow = new CardGroupValidityExtentionDateWindow();
            var prvResult = prvWindow.ShowDialog();
            // The date is copied before the dialog result is checked, so it is overwritten even on
            // cancel; a cancelled dialog sends nothing.
            prvViewModel.NewValidityExpireDate = prvWindow.prvViewModel.NewCreditExpireDate;

            if (prvResult.HasValue && prvResult.Value == true)
            {
                int totalItemsCount = prvViewModel.SelectedCards.Count;
                int itemsDone = 0;
                prvViewModel.ProgressBarValue = 0;
                uxProgressBarGrid.Visibility = System.Windows.Visibility.Visible;
                // Blocking calls run on a thread-pool thread so the UI stays responsive; the
                // selected cards are extended one after another, and each row gets a result text.
                System.Threading.ThreadPool.QueueUserWorkItem((s) =>
                {
                    foreach (var item in prvViewModel.SelectedCards)
                    {
                        CardCreditData prvData = null;
                        // NewValidityExpireDate.Value throws InvalidOperationException if the
                        // dialog left no date.
                        var result = prvClientSocket.CardValidityExtention(App.Token, item.ID, prvViewModel.NewValidityExpireDate.Value, out prvData);
                        itemsDone++;
                        // Integer percentage: with 3 cards, progress reads 33, 66, then 100.
                        // Math.Floor changes nothing because the value is already whole.
                        var percentage = (itemsDone * 100) / totalItemsCount;
                        prvViewModel.ProgressBarValue = Math.Floor((double)percentage);
                        switch (result)
                        {
                            case Result.Success:
                                item.ValidityExtentionResult = "موفق";
                                if (prvData != null)
                                {
                                    // CreditData is rebuilt from the server's values, except
                                    // CreditExpireDate, which takes the requested new date.
                                    item.CreditData = new CardCreditData()
                                    {
                                        GiftCreditAmount = prvData.GiftCreditAmount,
                                        GiftExpireDate = prvData.GiftExpireDate,
                                        TransferCreditAmount = prvData.TransferCreditAmount,
                                        TransferExpireDate = prvData.TransferExpireDate,
                                        CreditAmount = prvData.CreditAmount,
                                        CreditExpireDate = prvViewModel.NewValidityExpireDate.Value,
                                        FirstCreditDate = prvData.FirstCreditDate,
                                        FirstGiftDate = prvData.FirstGiftDate
                                    };
                                }
                                break;
                            case Result.CommunicationError:
                                item.ValidityExtentionResult = "خطای ارتباط با سرور";
                                break;
                            case Result.DataAccessError:
                                item.ValidityExtentionResult = "خطای پایگاه داده";
                                break;
                            case Result.RecordStateInvalid:
                                item.ValidityExtentionResult = "کارت غیر فعال است";
                                break;
                            case Result.CreditExpireValidationFailed:
                                item.ValidityExtentionResult = "عدم امکان تمدید اعتبار";
                                break;
                            case Result.ChargeNotFound:
                                item.ValidityExtentionResult = "مبلغ اعتبار صفر است";
                                break;
                            case Result.CreditExpireIsNull:
                                item.ValidityExtentionResult = "CreditExpireIsNull";
                                break;
                            // Any result code not listed gets the same text as DataAccessError.
                            default:
                                item.ValidityExtentionResult = "خطای پایگاه داده";
                                break;
                        }
                    }

                    // The progress grid is a UI element, so hiding it is marshalled to the UI
                    // thread; Invoke blocks the worker until that is done.
                    this.Dispatcher.Invoke(() =>
                    {
                        uxProgressBarGrid.Visibility = System.Windows.Visibility.Hidden;
                    });
                });
            }
        }

        /// <summary>
        /// Adds the same credit amount to every selected card using two server calls per card, on a
        /// background thread with the same progress and result reporting as
        /// uxGroupValidation_Click.
        /// </summary>
        private void uxGroupCharge_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (prvViewModel.Cards == null || prvViewModel.Cards.Count == 0)
            {
                ExMessageBoxWpf.Show("لیست جستجو خالی است، لطفا ابتدا کارتهای مورد نظر خود را جستجو نمایید و پس از انتخاب موارد مورد نظر دکمه شارژ گروهی را کلید کنید.", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
                return;
            }
            if (prvViewModel.SelectedCards.Count == 0)
            {
                ExMessageBoxWpf.Show(" لطفا پس از انتخاب کارتهای مورد نظر دکمه شارژ گروهی را کلیک کنید.", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
                return;
            }
            var prvWindow = new CardGroupChargeCreditAmountWindow();
            var prvResult = prvWindow.ShowDialog();
            // As with the validity date, the amount is copied before the dialog result is checked;
            // .Value below throws if it is null.
            prvViewModel.NewCreditAmount = prvWindow.prvViewModel.Amount;

            if (prvResult.HasValue && prvResult.Value == true)
            {
                int totalItemsCount = prvViewModel.SelectedCards.Count;
                int itemsDone = 0;
                prvViewModel.ProgressBarValue = 0;
                uxProgressBarGrid.Visibility = System.Windows.Visibility.Visible;
                System.Threading.ThreadPool.QueueUserWorkItem((s) =>
                {
                    foreach (var item in prvViewModel.SelectedCards)
                    {
                        CardCreditData prvData = null;
                        byte checkResult;
                        int? validDuration;
                        DateTime? creditExpirationDateTime;
                        DateTime? firstCreditDateTime;
                        // Step one checks each card against the amount. On success, its out values
                        // validDuration, creditExpirationDateTime and firstCreditDateTime feed the
                        // actual charge below.
                        var result = prvClientSocket.CheckCardCreditExtention(App.Token, item.ID, prvViewModel.NewCreditAmount.Value, out checkResult, out validDuration, out creditExpirationDateTime, out firstCreditDateTime, out prvData);
                        switch (result)
                        {
                            case Result.Success:
                                // CreditData is first set from the check's data and is replaced
                                // below only if the charge succeeds.
                                if (prvData != null)
                                {
                                    item.CreditData = new CardCreditData()
                                    {
                                        GiftCreditAmount = prvData.GiftCreditAmount,
                                        GiftExpireDate = prvData.GiftExpireDate,
                                        TransferCreditAmount = prvData.TransferCreditAmount,
                                        TransferExpireDate = prvData.TransferExpireDate,
                                        CreditAmount = prvData.CreditAmount,
                                        CreditExpireDate = prvData.CreditExpireDate,
                                        FirstCreditDate = prvData.FirstCreditDate,
                                        FirstGiftDate = prvData.FirstGiftDate
                                    };
                                }
                                // Step two performs the charge, passing null for the other
                                // optional arguments; prvData then holds the post-charge data.
                                result = prvClientSocket.CardCreditExtention(App.Token, item.ID, prvViewModel.NewCreditAmount.Value, null, validDuration, null, creditExpirationDateTime, null, firstCreditDateTime, null, out prvData);
                                // Every branch advances the progress once per card, so it reaches
                                // 100 after the last one: 4 cards give 25, 50, 75, 100.
                                itemsDone++;
                                var percentage = (itemsDone * 100) / totalItemsCount;
                                prvViewModel.ProgressBarValue = Math.Floor((double)percentage);
                                if (result == Result.Success)
                                {
                                    item.ValidityExtentionResult = "موفق";
                                    item.CreditData = new CardCreditData()
                                    {
                                        GiftCreditAmount = prvData.GiftCreditAmount,
                                        GiftExpireDate = prvData.GiftExpireDate,
                                        TransferCreditAmount = prvData.TransferCreditAmount,
                                        TransferExpireDate = prvData.TransferExpireDate,
                                        CreditAmount = prvData.CreditAmount,
                                        CreditExpireDate = prvData.CreditExpireDate,
                                        FirstCreditDate = prvData.FirstCreditDate,
                                        FirstGiftDate = prvData.FirstGiftDate
                                    };
                                }
                                else if (result == Result.DataAccessError)
                                {
                                    item.ValidityExtentionResult = "خطای پایگاه داده";
                                }
                                else
                                {
                                    // Any other result of the charge, not just CommunicationError,
                                    // gets the server-connection text.
                                    item.ValidityExtentionResult = "خطای ارتباط با سرور";
                                }
                                break;
                            case Result.CommunicationError:
                                itemsDone++;
                                percentage = (itemsDone * 100) / totalItemsCount;
                                prvViewModel.ProgressBarValue = Math.Floor((double)percentage);
                                item.ValidityExtentionResult = "خطای ارتباط با سرور";
                                break;
                            case Result.RecordStateInvalid:
                                itemsDone++;
                                percentage = (itemsDone * 100) / totalItemsCount;
                                prvViewModel.ProgressBarValue = Math.Floor((double)percentage);
                                item.ValidityExtentionResult = "کارت غیر فعال است";
                                break;
                            case Result.ConfigurationError:
                                itemsDone++;
                                percentage = (itemsDone * 100) / totalItemsCount;
                                prvViewModel.ProgressBarValue = Math.Floor((double)percentage);
                                item.ValidityExtentionResult = "کارت مورد نظر پیدا نشد";
                                break;
                            case Result.MinChargeInvailid:
                                itemsDone++;
                                percentage = (itemsDone * 100) / totalItemsCount;
                                prvViewModel.ProgressBarValue = Math.Floor((double)percentage);
                                item.ValidityExtentionResult = "مبلغ اعتبار نامعتبر است";
                                break;
                            default:
                                itemsDone++;
                                percentage = (itemsDone * 100) / totalItemsCount;
                                prvViewModel.ProgressBarValue = Math.Floor((double)percentage);
                                item.ValidityExtentionResult = "خطای پایگاه داده";
                                break;
                        }
                    }

                    // Hides the progress grid on the UI thread once every selected card has been
                    // processed.
                    this.Dispatcher.Invoke(() =>
                    {
                        uxProgressBarGrid.Visibility = System.Windows.Visibility.Hidden;
                    });
                });
            }
        }

        /// <summary>
        /// Mirrors the grid's multi-selection into SelectedCards, rebuilding it from scratch on
        /// every change; an item that is not a CardsViewModel is added as null.
        /// </summary>
        private void uxCardsDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var prvDataGrid = sender as DataGrid;
            if (prvDataGrid != null)
            {
                prvViewModel.SelectedCards.Clear();
                foreach (var item in prvDataGrid.SelectedItems)
                {
                    var prvCardsViewModel = item as CardsViewModel;
                    prvViewModel.SelectedCards.Add(prvCardsViewModel);
                }
            }
        }
        #endregion
    }
}
