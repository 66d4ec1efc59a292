/*
 * Backs a window that creates or edits one buffet purchase invoice for a card. The constructor
 * loads the buffet item list synchronously and copies card and customer details; in edit mode it
 * also requests the invoice's detail lines asynchronously. Rows live in PurchasedItems, and each
 * added row's PropertyChanged is wired to CalculateSum so TotalPrice follows the rows. Save
 * validates and merges the rows, then starts an async insert or edit on the shared
 * ClientSocketClass. The completion handlers start a print when a default printer is set, and the
 * print completion resets the form to a blank invoice.
 */
using Solmevel;
using Solmevel.Presentation;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Minolin.CreditManagement.UI
{
    public class NewBuffetPurchaseViewModel : PresentationEntity
    {
        /// <summary>
        /// Backing field for AddRowCommand, created on first access and then reused.
        /// </summary>
        private ICommand prvAddCommand;
        /// <summary>
        /// Used both for synchronous calls (item list, lookup by serial number) and for async
        /// requests whose completion events are handled by the methods below.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private NewBuffetPurchaseWindow prvNewBuffetPurchaseWindow;
        /// <summary>
        /// Working invoice: SaveToObject fills it on Save, and it is then sent to the server. It is
        /// replaced by a fresh instance after a print completes or when NewFactor runs.
        /// </summary>
        private BuffetPurchaseFactor prvBuffetPurchaseFactor;
        /// <summary>
        /// Invoice as last loaded from the server, passed next to the edited copy in
        /// EditBuffetPurchaseTransactionAsync; it stays null in insert mode and is reset to null
        /// after printing or NewFactor.
        /// </summary>
        private BuffetPurchaseFactor prvOriginalBuffetPurchaseFactor;
        /// <summary>
        /// Kept so the post-save print can use this card's ID.
        /// </summary>
        private Card prvCard;
        public NewBuffetPurchaseViewModel(BuffetPurchaseFactor buffetPurchaseTransactionItem, ClientSocketClass clientSocket, NewBuffetPurchaseWindow newBuffetPurchaseWindow, Card card)
        {
            prvClientSocket = clientSocket;
            prvNewBuffetPurchaseWindow = newBuffetPurchaseWindow;
            PurchasedItems = new ObservableCollection<PurchasedItemsViewModel>();
            prvBuffetPurchaseFactor = new BuffetPurchaseFactor();
            BuffetItemsSource = new List<BuffetItem>();
            // The handlers are attached before the details request further down, so that request's
            // completion cannot arrive unobserved.
            prvClientSocket.EditBuffetPurchaseTransactionCompleted += PrvClientSocket_EditBuffetPurchaseTransactionCompleted;
            prvClientSocket.InsertBuffetPurchaseTransactionCompleted += PrvClientSocket_InsertBuffetPurchaseTransactionCompleted;
            prvClientSocket.GetPurchaseTransactionDetailsListCompleted += PrvClientSocket_GetPurchaseTransactionDetailsListCompleted; ;
            prvClientSocket.BuffetPurchaseTransactionPrintCompleted += PrvClientSocket_BuffetPurchaseTransactionPrintCompleted; ;

            // Hooked before any rows are added, so rows built from loaded detail lines also get
            // their PropertyChanged wired to CalculateSum.
            PurchasedItems.CollectionChanged += PurchasedItems_CollectionChanged;
            // Synchronous call; a null list leaves BuffetItemsSource empty rather than failing.
            prvClientSocket.GetBuffetItems(App.Token, null, out List<BuffetItem> buffetItems);
            if (buffetItems != null)
            {
                BuffetItemsSource.AddRange(buffetItems);
            }


            // A non-null invoice puts the model in edit mode; null means a new invoice in insert
            // mode.
            if (buffetPurchaseTransactionItem != null)
            {
                prvOriginalBuffetPurchaseFactor = buffetPurchaseTransactionItem;
                LoadObject(buffetPurchaseTransactionItem);
                IsEditMode = true;

                // The passed invoice must have an ID, since .Value is read. Its rows arrive later
                // through PrvClientSocket_GetPurchaseTransactionDetailsListCompleted.
                prvClientSocket.GetPurchaseTransactionDetailsListAsync(App.Token, buffetPurchaseTransactionItem.ID.Value, null);
            }

            prvCard = card;

            // card must be non-null; its fields are read without a check.
            CreditData = card.CreditData;
            CustomerFullName = card.CustomerFullName;
            SerialNumber = card.SerialNumber;
            CardID = card.ID;

            // The full name is split on single spaces. For "A B C" the first name is "A" and the
            // last name is "B". For "A" both are "A". For "A  B" (two spaces) the last name is the
            // empty middle segment.
            if (!string.IsNullOrEmpty(CustomerFullName))
            {
                var nameNodes = CustomerFullName.Split(' ');
                CustomerFirstName = nameNodes[0];
                CustomerLastName = nameNodes.Length > 1 ? nameNodes[1] : nameNodes[0];
            }

        }

        /// <summary>
        /// Clears the form back to insert mode before looking at the result, so the reset happens
        /// even when printing failed. The window closes only on OK when IsOnSave is true: Save sets
        /// it to true, while PrintLatestTransaction sets it to false.
        /// </summary>
        private void PrvClientSocket_BuffetPurchaseTransactionPrintCompleted(object sender, ClientSocketClass.BuffetPurchaseTransactionPrintCompletedEventArgs e)
        {
            prvOriginalBuffetPurchaseFactor = null;
            IsEditMode = false;
            PurchasedItems.Clear();
            prvBuffetPurchaseFactor = new BuffetPurchaseFactor();
            // With the list now empty this sets TotalPrice to 0.
            CalculateSum(this, null);
            // Hides the indicator that Save showed; on the print path the insert and edit handlers
            // left it visible.
            prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    if (IsOnSave)
                    {
                        prvNewBuffetPurchaseWindow.Close();
                    }
                }
                else
                {
                    Program.Logger.AddLog($"Error in PrvClientSocket_EditBuffetPurchaseTransactionCompleted {e.Result}", LoggingLevel.Normal);
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, "خطا در پرینت فاکتور رخ داده است!", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog($"Error in PrvClientSocket_EditBuffetPurchaseTransactionCompleted", e.Error, LoggingLevel.Normal);
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, "خطا در پرینت فاکتور رخ داده است!", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Only Add and Remove attach or detach CalculateSum. Clear raises Reset, which falls
        /// through here, so rows dropped by Clear keep their subscription. Adding or removing a row
        /// does not recompute TotalPrice by itself; the total changes only when a row raises
        /// PropertyChanged or CalculateSum is called directly.
        /// </summary>
        private void PurchasedItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach (var item in e.NewItems)
                    {
                        (item as PurchasedItemsViewModel).PropertyChanged += CalculateSum;
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems)
                    {
                        (item as PurchasedItemsViewModel).PropertyChanged -= CalculateSum;
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:

                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:

                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Appends rather than replaces: on OK each returned detail becomes a row, and these rows
        /// join whatever is already in PurchasedItems. A non-OK result or a transport error is
        /// logged and shown to the user, and the rows stay as they were.
        /// </summary>
        public void PrvClientSocket_GetPurchaseTransactionDetailsListCompleted(object sender, ClientSocketClass.GetPurchaseTransactionDetailsListCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {

                    if (e.PurchaseDetailsList != null)
                    {

                        // Each new row gets a reference to this model and to the window.
                        PurchasedItems.AddRange(e.PurchaseDetailsList.Select(n => new PurchasedItemsViewModel(n, this, prvNewBuffetPurchaseWindow)));
                    }
                }
                else
                {
                    Program.Logger.AddLog($"Error in PrvClientSocket_GetPurchaseTransactionDetailsListCompleted {e.Result}", LoggingLevel.Normal);
                    ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog($"Error in PrvClientSocket_GetPurchaseTransactionDetailsListCompleted", e.Error, LoggingLevel.Normal);
                ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// On OK with a default printer, the print is chained and the busy indicator stays visible
        /// until the print completion hides it. Without a printer the window closes at once. Any
        /// failure hides the indicator and shows the mapped message, leaving the window open so the
        /// user can retry.
        /// </summary>
        public void PrvClientSocket_InsertBuffetPurchaseTransactionCompleted(object sender, ClientSocketClass.InsertBuffetPurchaseTransactionCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    if (LocalSetting.Instance.DefaultPrinterID != null)
                    {
                        // Uses the stored card's ID and this model's CustomerID, not values read
                        // back from the server.
                        prvClientSocket.BuffetPurchaseTransactionPrintAsync(App.Token, prvCard.ID, LocalSetting.Instance.DefaultPrinterID.Value, CustomerID, null);
                    }
                    else
                    {
                        prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();
                        prvNewBuffetPurchaseWindow.Close();
                    }
                }
                else
                {
                    prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();
                    Program.Logger.AddLog($"Error in PrvClientSocket_InsertBuffetPurchaseTransactionCompleted {e.Result}", LoggingLevel.Normal);
                    ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();
                Program.Logger.AddLog($"Error in PrvClientSocket_InsertBuffetPurchaseTransactionCompleted", e.Error, LoggingLevel.Normal);
                ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Handles an OK result the same way as the insert completion. A concurrency conflict lets
        /// the user reload the server's current invoice. Every other result only hides the
        /// indicator, logs and shows a message.
        /// </summary>
        public void PrvClientSocket_EditBuffetPurchaseTransactionCompleted(object sender, ClientSocketClass.EditBuffetPurchaseTransactionCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {

                    if (LocalSetting.Instance.DefaultPrinterID != null)
                    {
                        prvClientSocket.BuffetPurchaseTransactionPrintAsync(App.Token, prvCard.ID, LocalSetting.Instance.DefaultPrinterID.Value, CustomerID, null);
                    }
                    else
                    {
                        prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();
                        prvNewBuffetPurchaseWindow.Close();
                    }

                }
                else if (e.Result == Result.BuffetPurchaseTransactionHasBeenChanged)
                {
                    prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();
                    // Yes replaces the rows and the original invoice with the server's current
                    // ones taken from the event args, so the next Save compares against that
                    // state. No closes the window and discards the edits.
                    if (ExMessageBoxWpf.Show("بروزرسانی ناموفق! در حین ویرایش شما، کاربر دیگری تغییراتی را روی فاکتور اعمال نموده است. آیا مایلید آخرین تغییرات را دریافت نمایید؟", string.Empty, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, Window.GetWindow(prvNewBuffetPurchaseWindow)) == MessageResult.Yes)
                    {
                        // Cleared first so the reloaded detail lines do not mix with the rejected
                        // rows.
                        PurchasedItems.Clear();
                        prvOriginalBuffetPurchaseFactor = e.BuffetPurchaseFactor;
                        LoadObject(e.BuffetPurchaseFactor);
                        IsEditMode = true;

                        if (e.EditedPurchaseDetailsList != null)
                        {
                            PurchasedItems.AddRange(e.EditedPurchaseDetailsList.Select(n => new PurchasedItemsViewModel(n, this, prvNewBuffetPurchaseWindow)));
                        }
                    }
                    else
                    {
                        prvNewBuffetPurchaseWindow.Close();
                    }
                   
                }
                else if (e.Result == Result.NoCredit)
                {
                    prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();
                    Program.Logger.AddLog($"Error in PrvClientSocket_EditBuffetPurchaseTransactionCompleted {e.Result}", LoggingLevel.Normal);
                    ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

                }
                else if (e.Result == Result.UnknownError)
                {
                    prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();
                    Program.Logger.AddLog($"Error in PrvClientSocket_EditBuffetPurchaseTransactionCompleted {e.Result}", LoggingLevel.Normal);
                    ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

                }
                else if (e.Result == Result.BeginCashierNotFound)
                {
                    prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();
                    Program.Logger.AddLog($"Error in PrvClientSocket_EditBuffetPurchaseTransactionCompleted {e.Result}", LoggingLevel.Normal);
                    ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

                }
                else
                {
                    // Any result not named above is reported in the same way as the named failure
                    // results.
                    prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();
                    Program.Logger.AddLog($"Error in PrvClientSocket_EditBuffetPurchaseTransactionCompleted {e.Result}", LoggingLevel.Normal);
                    ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // Transport-level failure: App.GetMessage(null) supplies the general message.
                prvNewBuffetPurchaseWindow.uxBusyIndicator.Hide();
                Program.Logger.AddLog($"Error in PrvClientSocket_EditBuffetPurchaseTransactionCompleted", e.Error, LoggingLevel.Normal);
                ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Resets to a blank new invoice in insert mode. CalculateSum is called explicitly because
        /// Clear does not trigger it.
        /// </summary>
        public void NewFactor()
        {
            prvOriginalBuffetPurchaseFactor = null;
            IsEditMode = false;

            PurchasedItems.Clear();
            prvBuffetPurchaseFactor = new BuffetPurchaseFactor();
            CalculateSum(this, null);
        }

        /// <summary>
        /// Looks up one invoice and its detail lines by SerialNumber in a single synchronous call
        /// and loads them for editing. A non-OK result shows the mapped message. An OK result with
        /// no invoice shows a "not found" message and leaves the form unchanged.
        /// </summary>
        private void EditLastFactor()
        {
            var result = prvClientSocket.GetBuffetPurchaseTransactionsBySerialNumber(App.Token, SerialNumber, out BuffetPurchaseFactor buffetPurchaseFactor, out List<BuffetPurchaseDetail> buffetPurchaseDetails);
            if (result != Result.OK)
            {
                ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
            else if (buffetPurchaseFactor == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("هیچ تراکنشی پیدا نشد!", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, prvNewBuffetPurchaseWindow);
            }
            else
            {
                // Cleared before loading so the rows of the previous invoice are not kept.
                PurchasedItems.Clear();
                prvOriginalBuffetPurchaseFactor = buffetPurchaseFactor;
                LoadObject(buffetPurchaseFactor);
                IsEditMode = true;

                if (buffetPurchaseDetails != null)
                {
                    PurchasedItems.AddRange(buffetPurchaseDetails.Select(n => new PurchasedItemsViewModel(n, this, prvNewBuffetPurchaseWindow)));
                }
            }
        }

        /// <summary>
        /// Closes the search popup of every existing row and collapses its display-name block, then
        /// appends a blank row and selects it.
        /// </summary>
        public void Add()
        {
            foreach (var purchasedItem in PurchasedItems)
            {
                purchasedItem.SearchableComboBoxInstance.PopupIsOpen = false;
                purchasedItem.SearchableComboBoxInstance.uxDisplayNameTextBlock.Visibility = Visibility.Collapsed;
            }

            // A null detail makes an empty row for the user to fill in.
            var item = new PurchasedItemsViewModel(null, this, prvNewBuffetPurchaseWindow);
            PurchasedItems.Add(item);

            SelectedPurchaseItem = item;
        }

        /// <summary>
        /// Validates the rows, merges them per item, computes the totals, then sends an insert or
        /// an edit depending on IsEditMode. Either way the busy indicator stays up until a
        /// completion handler hides it.
        /// </summary>
        private void Save()
        {
            if (PurchasedItems.Count == 0)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لیست آیتم های خریداری شده خالی است!", "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, prvNewBuffetPurchaseWindow);

                return;
            }

            // Rows with no item chosen are dropped silently. The empty-list check above runs
            // before this removal, so when no row has an item the save goes on with no rows.
            var itemsToRemove = PurchasedItems.Where(n => n.SelectedListBoxItem == null)?.ToList();
            if (itemsToRemove != null)
            {
                foreach (var itemToRemove in itemsToRemove)
                {
                    PurchasedItems.Remove(itemToRemove);
                }
            }

            // Runs after the removal, so only rows that have an item are checked for a zero count.
            if (PurchasedItems.Any(n => n.ItemCount == 0))
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("تعداد آیتم خریداری شده نمی تواند صفر باشد!", "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, prvNewBuffetPurchaseWindow);
                return;
            }

            SaveToObject(prvBuffetPurchaseFactor);
            // The timestamp is taken on this machine at save time and overrides whatever
            // SaveToObject set.
            prvBuffetPurchaseFactor.PurchaseDateTime = DateTime.Now;

            // Rows for the same BuffetItemID are merged into one detail, which keeps the first
            // row's ID. For example, two rows for item 5 with counts 2 and 3 become one detail
            // with count 5.
            var list = new List<BuffetPurchaseDetail>();           
            foreach (var item in PurchasedItems)
            {
                var obj = list.Where(n => n.BuffetItemID == item.BuffetItemID).FirstOrDefault();
                if (obj == null)
                {
                    list.Add(new BuffetPurchaseDetail
                    {
                        ID = item.ID,
                        BuffetItemID = item.BuffetItemID,
                        ItemCount = item.ItemCount
                    });

                }
                else
                {
                    obj.ItemCount = obj.ItemCount + item.ItemCount;
                }
            }

            // The totals are taken over the unmerged rows, which gives the same sums as the merged
            // list. For example, 2 × 1500 plus 3 × 800 gives an amount of 5400 and a count of 5.
            long amount = 0;
            int count = 0;
            foreach (var item in PurchasedItems)
            {
                count += item.ItemCount;
                amount += item.UnitPrice * item.ItemCount;
            }

            prvBuffetPurchaseFactor.PurchasePrice = amount;
            prvBuffetPurchaseFactor.PurchasedItemCount = count;
            // Makes the later print completion close the window on success.
            IsOnSave = true;
            prvNewBuffetPurchaseWindow.uxBusyIndicator.Show();

            if (IsEditMode)
            {
                // In edit mode the original invoice goes along with the edited one, and the
                // server's answer is handled by
                // PrvClientSocket_EditBuffetPurchaseTransactionCompleted.
                prvClientSocket.EditBuffetPurchaseTransactionAsync(App.Token, ref prvBuffetPurchaseFactor, ref list, prvOriginalBuffetPurchaseFactor, null);
            }
            else
            {
                prvClientSocket.InsertBuffetPurchaseTransactionAsync(App.Token, prvBuffetPurchaseFactor, list, null);
            }

        }

        /// <summary>
        /// Reprints the invoice found by SerialNumber, using that invoice's own CardID and
        /// CustomerID. When no default printer is configured nothing happens and no message
        /// appears.
        /// </summary>
        private void PrintLatestTransaction()
        {           
            var result = prvClientSocket.GetBuffetPurchaseTransactionsBySerialNumber(App.Token, SerialNumber, out BuffetPurchaseFactor buffetPurchaseFactor, out List<BuffetPurchaseDetail> buffetPurchaseDetails);
            if (result != Result.OK)
            {
                ExMessageBoxWpf.ShowMessageBox(prvNewBuffetPurchaseWindow, App.GetMessage(result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else if (buffetPurchaseFactor == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("هیچ تراکنشی پیدا نشد!", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, prvNewBuffetPurchaseWindow);
            }
            else if (LocalSetting.Instance.DefaultPrinterID != null)
            {
                prvClientSocket.BuffetPurchaseTransactionPrintAsync(App.Token, buffetPurchaseFactor.CardID, LocalSetting.Instance.DefaultPrinterID.Value, buffetPurchaseFactor.CustomerID, null);
                // Set right after the print starts so that its completion keeps the window open.
                IsOnSave = false;
            }
        }

        /// <summary>
        /// The signature matches PropertyChangedEventHandler so it can be attached to rows
        /// directly; e is ignored, so direct calls pass null. It recomputes the whole total from
        /// every row's TotalPrice. With no rows the total is 0.
        /// </summary>
        public void CalculateSum(object sender, PropertyChangedEventArgs e)
        {
            TotalPrice = 0;
            foreach (var item in PurchasedItems)
            {
                TotalPrice += item.TotalPrice;
            }
        }

        /// <summary>
        /// Returns true only when a row is selected and no other row has the same item. The
        /// selected row counts itself, so a count of 2 means one other row has the same item. With
        /// no selection it returns false. Every row must have a SelectedListBoxItem, because the
        /// comparison dereferences it.
        /// </summary>
        public bool CheckDuplicateItem()
        {
            if (SelectedPurchaseItem != null)
            {
                var itemCount = PurchasedItems.Where(n => n.SelectedListBoxItem.ID == SelectedPurchaseItem.SelectedListBoxItem.ID).Count();
                if (itemCount > 1)
                {
                    // The warning and the clearing of the selection are queued through the thread
                    // pool onto the dispatcher, so they run after the caller has received false.
                    // SelectedPurchaseItem is read again at that point.
                    ThreadPool.QueueUserWorkItem(n =>
                    {
                        prvNewBuffetPurchaseWindow.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Minolin.Presentation.Controls.ExMessageBoxWpf.Show("شما قبلا این آیتم را انتخاب کرده اید!", "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, prvNewBuffetPurchaseWindow);
                            SelectedPurchaseItem.SelectedListBoxItem = null;
                            SelectedPurchaseItem.SearchText = "";
                        }));
                    });

                    return false;
                }
                else
                    return true;
            }

            return false;
        }

        private void Cancel()
        {
            prvNewBuffetPurchaseWindow.Close();
        }

        /// <summary>
        /// Only the add-row action is exposed as a command here.
        /// </summary>
        public ICommand AddRowCommand => prvAddCommand ?? (prvAddCommand = new AddCommand(Add));

        public List<BuffetItem> BuffetItemsSource
        {
            get { return GetValue<List<BuffetItem>>(nameof(BuffetItemsSource)); }
            set { SetValue(nameof(BuffetItemsSource), value); }
        }

        public PurchasedItemsViewModel SelectedPurchaseItem
        {
            get { return GetValue<PurchasedItemsViewModel>(nameof(SelectedPurchaseItem)); }
            set { SetValue(nameof(SelectedPurchaseItem), value); }
        }

        public ObservableCollection<PurchasedItemsViewModel> PurchasedItems
        {
            get { return GetValue<ObservableCollection<PurchasedItemsViewModel>>(nameof(PurchasedItems)); }
            set { SetValue(nameof(PurchasedItems), value); }
        }

        /// <summary>
        /// Live sum of the rows' TotalPrice, maintained by CalculateSum. Save computes the stored
        /// price separately from UnitPrice × ItemCount.
        /// </summary>
        public long TotalPrice
        {
            get { return GetValue<long>(nameof(TotalPrice)); }
            set { SetValue(nameof(TotalPrice), value); }
        }

        public int? ID { get { return GetValue<int?>(nameof(ID)); } set { SetValue(nameof(ID), value); } }

        public string CustomerFullName { get { return GetValue<string>(nameof(CustomerFullName)); } set { SetValue(nameof(CustomerFullName), value); } }

        public string CustomerFirstName { get { return GetValue<string>(nameof(CustomerFirstName)); } set { SetValue(nameof(CustomerFirstName), value); } }

        public string CustomerLastName { get { return GetValue<string>(nameof(CustomerLastName)); } set { SetValue(nameof(CustomerLastName), value); } }

        public int CardID { get { return GetValue<int>(nameof(CardID)); } set { SetValue(nameof(CardID), value); } }

        public int? CustomerID { get { return GetValue<int?>(nameof(CustomerID)); } set { SetValue(nameof(CustomerID), value); } }

        public string SerialNumber { get { return GetValue<string>(nameof(SerialNumber)); } set { SetValue(nameof(SerialNumber), value); } }

        public int PurchasedItemCount { get { return GetValue<int>(nameof(PurchasedItemCount)); } set { SetValue(nameof(PurchasedItemCount), value); } }

        public long PurchaseAmount { get { return GetValue<long>(nameof(PurchaseAmount)); } set { SetValue(nameof(PurchaseAmount), value); } }

        public DateTime PurchaseDateTime { get { return GetValue<DateTime>(nameof(PurchaseDateTime)); } set { SetValue(nameof(PurchaseDateTime), value); } }

        public CardCreditData CreditData { get { return GetValue<CardCreditData>(nameof(CreditData)); } set { SetValue(nameof(CreditData), value); } }


        /// <summary>
        /// Chooses between edit and insert in Save. It is set when an invoice is loaded and cleared
        /// after printing or NewFactor.
        /// </summary>
        public bool IsEditMode { get { return GetValue<bool>(nameof(IsEditMode)); } set { SetValue(nameof(IsEditMode), value); } }

        /// <summary>
        /// True after Save and false after PrintLatestTransaction; the print completion closes the
        /// window only when it is true.
        /// </summary>
        public bool IsOnSave { get { return GetValue<bool>(nameof(IsOnSave)); } set { SetValue(nameof(IsOnSave), value); } }


    }
}
