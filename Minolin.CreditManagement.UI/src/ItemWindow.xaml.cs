/*
 * Adds a new item or edits an existing one, and also picks the reader, printer, group, relay and
 * relay index it uses. The constructor binds an ItemViewModel, subscribes to the client socket's
 * completion events and requests devices and groups, plus the item's cards when an item is passed
 * in. The completion handlers fill the view model; the device handler offers only relay indexes
 * that no card and no other item already uses. Apply checks the form, builds an Item and sends it
 * with AddItemAsync or EditItemAsync, and their handlers then close the dialog, reset it or report
 * the server's result. OriginalItemCardsList and EditedItemCardsList hold the special relay
 * settings loaded from the server and those returned by SpecialRelaySettingsWindow, and they
 * affect both validation and what is saved.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using Minolin.Presentation.Controls;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for ItemWindow.xaml
    /// </summary>
    public partial class ItemWindow : Window
    {
        /// <summary>
        /// Category IDs compared with DeviceType.CategoryID in prvClientSocket_GetDevicesCompleted
        /// to split the device list into printers, readers and relays.
        /// </summary>
        const int prvPrinter = 1;
        const int prvReader = 2;
        const int PrvRelay = 3;
        /// <summary>
        /// Every server request in this window goes through this one socket, created in the
        /// constructor for the configured server address.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        public ItemViewModel ViewModel { get; private set; }
        /// <summary>
        /// Cards the server returned for the item being edited. It stays null for a new item, and
        /// also when the server returns an empty list, because the handler only assigns it when
        /// Count &gt; 0. It is sent as the original list to EditItemAsync and to the special relay
        /// dialog.
        /// </summary>
        public List<ItemCardsDataModel> OriginalItemCardsList;
        /// <summary>
        /// Cards returned by SpecialRelaySettingsWindow through its out parameter. It is null until
        /// that dialog runs, is reset to null after an add that keeps the window open, and is
        /// emptied or nulled in Apply when a plain relay replaces the special settings.
        /// </summary>
        public List<ItemCardsDataModel> EditedItemCardsList;

        /// <summary>
        /// نمایش دیالوگ جدید
        /// </summary>
        /// <param name="item"> آیتم جهت مشاهده یا ویرایش - اگر ارسال نشود عملیات ایجاد آیتم صورت خواهد گرفت </param>
        public ItemWindow(Item item)
        {
            InitializeComponent();
            // The socket is created before the events are subscribed and before any request is
            // made, so no completion can arrive without a handler.
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);

            //ویوامدل
            ViewModel = new ItemViewModel(this);
            // The view model is also given the window itself, and the XAML bindings read from it
            // through DataContext.
            DataContext = ViewModel;

            //event ها
            prvClientSocket.GetDevicesCompleted += prvClientSocket_GetDevicesCompleted;
            prvClientSocket.GetGroupsCompleted += prvClientSocket_GetGroupsCompleted;

            prvClientSocket.AddItemCompleted += prvClientSocket_AddItemCompleted;
            prvClientSocket.EditItemCompleted += prvClientSocket_EditItemCompleted;
            prvClientSocket.GetItemCardsByItemIdCompleted += PrvClientSocket_GetItemCardsByItemIdCompleted;

            //لودینگ
            uxBusyIndicator.Show();

            //صف برای جلوگیری از هنگ کردن دیالوگ جدید
            ThreadPool.QueueUserWorkItem(s =>
            {
                // Dispatcher.Invoke from the pool thread waits for the UI thread, and that thread
                // is busy running this constructor. The requests therefore start only after the
                // window has finished building, including the OriginalItem assignment below that
                // the handlers read.
                Dispatcher.Invoke(new Action(() =>
                {
                    // Only this request's handler hides the busy indicator shown above. The groups
                    // request that follows does not touch the indicator.
                    prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, false);
                    prvClientSocket.GetGroupsAsync(App.Token);
                }));
            });

            // A non-null item means edit mode. OriginalItem is the marker that later handlers and
            // Apply use to choose between preselecting values and calling EditItemAsync or
            // AddItemAsync.
            if (item != null)
            {
                ViewModel.OriginalItem = item;
                ViewModel.Name = item.Name;
                ViewModel.Duration = item.Duration != null ? item.Duration : null;
                ViewModel.Amount = item.Amount;
                ViewModel.ItemType = item.ItemType;
                ViewModel.MinimumCredit = item.MinimumCredit != null ? item.MinimumCredit : null;
                // A null wardrobe flag is stored as false, so the .Value read just below cannot
                // meet a null.
                ViewModel.ItemHasWardrobe = item.ItemHasWardrobe.HasValue ? item.ItemHasWardrobe : false;

                //در صورت عدم استفاده از کمد لباس تنظیمات ویژه رله انجام نمی شود
                if(!ViewModel.ItemHasWardrobe.Value)
                {
                    // Without a wardrobe, SingleRelaySelection is set to true.
                    ViewModel.SingleRelaySelection = true;
                }

                uxBusyIndicator.Show();
                ThreadPool.QueueUserWorkItem(s =>
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        // This fetches the cards already linked to the item, which fill
                        // OriginalItemCardsList in PrvClientSocket_GetItemCardsByItemIdCompleted.
                        prvClientSocket.GetItemCardsByItemIdAsync(App.Token, item.ID);
                    }));
                });
            }

            else
            {
                // New items start with the wardrobe flag off, so Apply's wardrobe check does not
                // demand special relay settings by default.
                ViewModel.ItemHasWardrobe = false;
            }

        }

        /// <summary>
        /// On success with at least one card, this copies the cards into a new list object. In
        /// every other case OriginalItemCardsList keeps its earlier value. A server-side failure
        /// shows the message for its result code, and a transport error is logged and shows a
        /// generic message.
        /// </summary>
        private void PrvClientSocket_GetItemCardsByItemIdCompleted(object sender, ClientSocketClass.GetItemCardsByItemIdCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.Success)
                {
                    if(e.itemCardsList.Count > 0)
                    {
                        OriginalItemCardsList = new List<ItemCardsDataModel>();
                        for(int i = 0; i < e.itemCardsList.Count; i++)
                        {
                            OriginalItemCardsList.Add(e.itemCardsList.ElementAt(i));
                        }
                    }
                }

                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.ReturnedValue), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_GetGroups", e.Error, Solmevel.LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
        }

        private void prvClientSocket_GetGroupsCompleted(object sender, ClientSocketClass.GetGroupsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // Only groups whose Target flag is true are offered.
                    ViewModel.Groups = e.Groups.Where(n => n.Target == true).ToList();
                    if (ViewModel.OriginalItem != null && ViewModel.OriginalItem.Group != null)
                    {
                        // The group is matched by ID because the item's Group object is a
                        // different instance from those in the loaded list. If no target group has
                        // that ID, SelectedGroup is null.
                        ViewModel.SelectedGroup = ViewModel.Groups.FirstOrDefault(n => n.ID == ViewModel.OriginalItem.Group.ID);
                    }
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_GetGroups", e.Error, Solmevel.LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// This handler builds every device-based choice: printers, readers and the relay/index
        /// tree. It then preselects the edited item's values in it. The busy indicator is hidden
        /// first, so it disappears whatever the outcome.
        /// </summary>
        private void prvClientSocket_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    ViewModel.Printers = e.Devices.Where(n => n.DeviceType.CategoryID == prvPrinter).Select(n => new DeviceViewModel { ID = n.ID, Name = n.Name, IP = n.IP, Device = n }).ToList();
                    ViewModel.Readers = e.Devices.Where(n => n.DeviceType.CategoryID == prvReader).Select(n => new DeviceViewModel { ID = n.ID, Name = n.Name, IP = n.IP, Device = n }).ToList();
                    List<RelayDetailsDataModel> relaysDetailsList;
                    List<ItemCardsDataModel> itemCardsList;
                    // Gathers the relay details (index slots) of every relay into one flat list.
                    List<RelayDetailsDataModel> relaysListToDisplay = new List<RelayDetailsDataModel>();
                    // Gathers every card linked to any relay, so the slots those cards already
                    // hold can be filtered out.
                    List<ItemCardsDataModel> itemCardsList2 = new List<ItemCardsDataModel>();
                    List<RelayDetailsViewModel> relayIndexesToDisplay = new List<RelayDetailsViewModel>();
                    ViewModel.Relays = new List<DeviceViewModel>();

                    List<Item> items;
                    // All items are fetched to find the relay slots other items hold. If this call
                    // fails, ViewModel.Relays stays the empty list made above and no relay can be
                    // chosen.
                    if (prvClientSocket.GetItems(App.Token, null, null, null, null, null, null, null, out items) == Result.Success)
                    {
                        List<Device> relaysList = e.Devices.Where(n => n.DeviceType.CategoryID == PrvRelay).ToList();

                        foreach (Device dev in relaysList)
                        {
                            // Both per-relay lookups return their data through out parameters, and
                            // their result codes are not checked here.
                            prvClientSocket.GetItemCardsByRelayId(App.Token, dev.ID, out itemCardsList);

                            prvClientSocket.GetRelayDetailsById(App.Token, dev.ID, out relaysDetailsList);

                            if (relaysDetailsList.Count > 0)
                            {
                                foreach (RelayDetailsDataModel relayDetails in relaysDetailsList)
                                {
                                    relaysListToDisplay.Add(relayDetails);
                                }
                            }

                            if (itemCardsList.Count > 0)
                            {


                                foreach (ItemCardsDataModel itemCard in itemCardsList)
                                {
                                    itemCardsList2.Add(itemCard);
                                }
                            }

                        }

                        // First filter: a slot stays only if no card uses the same RelayId and
                        // RelayIndex. The loop ends with f equal to the count only when it did not
                        // break. Example: if a card holds relay 5 index 2, slot (5,2) is dropped
                        // and (5,3) stays.
                        foreach (RelayDetailsDataModel element in relaysListToDisplay)
                        {
                            int f;
                            for (f = 0; f < itemCardsList2.Count; f++)
                            {
                                //بررسی وجود شماره رله
                                if (element.RelayId == itemCardsList2.ElementAt(f).RelayID && element.RelayIndex == itemCardsList2.ElementAt(f).RelayIndex)
                                {
                                    break;
                                }
                            }

                            if (f == itemCardsList2.Count)
                            {
                                var tempRelayDetails = new RelayDetailsViewModel(element);
                                // The view model gets the relay device's name so the slot can be
                                // shown under its device.
                                tempRelayDetails.DeviceName = e.Devices.FirstOrDefault(n => n.ID == element.RelayId).Name;
                                relayIndexesToDisplay.Add(tempRelayDetails);
                            }
                        }

                        //حذف رله هایی که آیتم برای آنها تعریف شده است
                        if (relayIndexesToDisplay != null && relayIndexesToDisplay.Count > 0)
                        {
                            // Matches are collected first and removed afterwards, because removing
                            // from relayIndexesToDisplay while a foreach runs over it would throw
                            // InvalidOperationException.
                            List<RelayDetailsViewModel> tempModel = new List<RelayDetailsViewModel>();
                            foreach (var element in relayIndexesToDisplay)
                            {
                                int f;
                                for (f = 0; f < items.Count(); f++)
                                {
                                    if (ViewModel.OriginalItem == null || (ViewModel.OriginalItem != null && items.ElementAt(f).ID != ViewModel.OriginalItem.ID))
                                    {
                                        if (element.RelayId == items.ElementAt(f).RelayID && element.RelayIndex == items.ElementAt(f).RelayIndex)
                                        {
                                            break;
                                        }
                                    }
                                }

                                if (f != items.Count())
                                {
                                    tempModel.Add(element);
                                }
                            }

                            foreach (var element in tempModel)
                            {
                                relayIndexesToDisplay.Remove(element);
                            }

                            relaysList = e.Devices.Where(n => n.DeviceType.CategoryID == PrvRelay).ToList();

                            foreach (var dev in relaysList)
                            {
                                // The remaining slots are grouped per relay device. A relay with
                                // no free slot is not added at all, so it cannot be selected.
                                List<RelayDetailsViewModel> relayIndexesList = relayIndexesToDisplay.Where(n => n.RelayId == dev.ID).ToList();
                                if (relayIndexesList.Count > 0)
                                {
                                    var relay = new DeviceViewModel();
                                    relay.RelayIndexesList = new List<RelayDetailsViewModel>();

                                    relay.ID = dev.ID;
                                    relay.Name = dev.Name;
                                    relay.IP = dev.IP;
                                    relay.Port = dev.Port;
                                    relay.Device = dev;

                                    foreach (var tempElement in relayIndexesList)
                                    {
                                        // The label is the alias, a dash and the index number,
                                        // e.g. alias "A" with index 3 gives "A-3".
                                        tempElement.DisplayName = tempElement.Alias + "-";
                                        tempElement.DisplayName = tempElement.DisplayName + tempElement.RelayIndex;
                                        relay.RelayIndexesList.Add(tempElement);
                                    }

                                    ViewModel.Relays.Add(relay);
                                }
                            }
                        }
                    }

                    // In edit mode, the stored IDs are mapped back onto the freshly built lists.
                    // Any ID that is not found leaves its selection null.
                    if (ViewModel.OriginalItem != null)
                    {
                        ViewModel.SelectedReader = ViewModel.Readers.FirstOrDefault(n => n.ID == ViewModel.OriginalItem.ReaderID);
                        ViewModel.SelectedRelay = ViewModel.Relays.FirstOrDefault(m => m.ID == ViewModel.OriginalItem.RelayID);
                        ViewModel.SelectedExitReader = ViewModel.Readers.FirstOrDefault(n => n.ID == ViewModel.OriginalItem.ExitReaderID);
                        if (ViewModel.SelectedRelay != null)
                        {
                            // The index list shown in the form follows the selected relay, so the
                            // item's own slot, kept by the second filter, can be preselected.
                            ViewModel.RelayIndexesList = ViewModel.SelectedRelay.RelayIndexesList;
                            ViewModel.SelectedRelayIndex = ViewModel.SelectedRelay.RelayIndexesList.Where(n => n.RelayIndex == ViewModel.OriginalItem.RelayIndex)
                                .FirstOrDefault();
                        }
                    // This statement and those after it sit inside the OriginalItem check, so they
                    // only run when editing.
                    ViewModel.SelectedPrinter = ViewModel.Printers.FirstOrDefault(s => s.ID == ViewModel.OriginalItem.PrinterID);
                    ViewModel.RelayIndex = ViewModel.OriginalItem.RelayIndex;

                    ViewModel.SelectedSupportedOutput = new SupportedOutput();
                    // This overwrites the placeholder from the line above. It ends null when no
                    // supported output has the stored ReaderOutputCode.
                    ViewModel.SelectedSupportedOutput = ViewModel.SupportedOutputs.FirstOrDefault(n => n.OutputCode == ViewModel.OriginalItem.ReaderOutputCode);
                    ViewModel.StartDelay = ViewModel.OriginalItem.StartDelay;
                    }
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_GetDevices", e.Error, Solmevel.LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Handles the result of EditItemAsync. Success closes the dialog with DialogResult true.
        /// Reader-in-use and relay-index-in-use results keep the window open so the user can pick
        /// again.
        /// </summary>
        private void prvClientSocket_EditItemCompleted(object sender, ClientSocketClass.EditItemCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    DialogResult = true;
                }
                else if (e.Result == Result.ReaderIsInUse)
                {
                    ExMessageBoxWpf.Show("دستگاه کارتخوان برای آیتم دیگری ثبت شده است!", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                }
                else if(e.Result == Result.RelayIndexIsInUse)
                {
                    ExMessageBoxWpf.Show("ایندکس رله مورد نظر استفاده شده است.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                }
                else if (e.Result == Result.DataChanged)
                {
                    // DataChanged means the item changed on the server during this edit. Yes loads
                    // the server's version (e.Item) into the form and keeps the window open. No
                    // closes the dialog as if saved.
                    if (ExMessageBoxWpf.Show("بروزرسانی ناموفق! در حین ویرایش شما، کاربر دیگری تغییراتی را روی ایتم اعمال نمود. آیا مایلید آخرین تغییرات را دریافت نمایید؟", "", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, Window.GetWindow(this)) == MessageResult.Yes)
                    {
                        // Replacing OriginalItem means the next EditItemAsync compares against the
                        // newer server copy and not the stale one.
                        ViewModel.OriginalItem = e.Item;
                        ViewModel.Name = e.Item.Name;
                        ViewModel.Duration = e.Item.Duration != null ? e.Item.Duration : null;
                        ViewModel.Amount = e.Item.Amount;
                        ViewModel.SelectedGroup = e.Item.Group != null ? e.Item.Group : null;
                        ViewModel.SelectedReader = ViewModel.Readers.FirstOrDefault(n => n.ID == e.Item.ReaderID);
                        ViewModel.SelectedReader.ID = e.Item.ReaderID;
                        ViewModel.SelectedReader.Name = ViewModel.Readers.FirstOrDefault(n => n.ID == e.Item.ReaderID).Name;
                        ViewModel.MinimumCredit = e.Item.MinimumCredit != null ? e.Item.MinimumCredit : null;
                        ViewModel.ItemHasWardrobe = e.Item.ItemHasWardrobe.HasValue ? e.Item.ItemHasWardrobe.Value : false;
                        // The relay is only reselected when the server item has a RelayID.
                        // Otherwise SelectedRelay keeps the value the form already had.
                        if (e.Item.RelayID != null)
                        {
                            ViewModel.SelectedRelay = ViewModel.Relays.FirstOrDefault(m => m.ID == e.Item.RelayID);
                        }
                        if (ViewModel.SelectedRelay != null)
                        {
                            ViewModel.RelayIndexesList = ViewModel.SelectedRelay.RelayIndexesList;
                            ViewModel.SelectedRelayIndex = ViewModel.SelectedRelay.RelayIndexesList.FirstOrDefault(n => n.RelayIndex == e.Item.RelayIndex);
                        }
                        ViewModel.RelayIndex = e.Item.RelayIndex;
                        ViewModel.SelectedPrinter = ViewModel.Printers.FirstOrDefault(s => s.ID == e.Item.PrinterID);

                        // A null result here is allowed, because Apply later substitutes output
                        // code 0.
                        ViewModel.SelectedSupportedOutput = ViewModel.SupportedOutputs.FirstOrDefault(n => n.OutputCode == e.Item.ReaderOutputCode);
                        ViewModel.StartDelay = e.Item.StartDelay;

                        ViewModel.ItemType = e.Item.ItemType;
                        if (e.Item.ExitReaderID != null)
                        {
                            ViewModel.SelectedExitReader = ViewModel.Readers.FirstOrDefault(n => n.ID == e.Item.ExitReaderID);
                            ViewModel.SelectedExitReader.ID = e.Item.ExitReaderID.Value;
                            ViewModel.SelectedExitReader.Name = ViewModel.Readers.FirstOrDefault(n => n.ID == e.Item.ExitReaderID).Name;
                        }
                    }
                    else
                    {
                        DialogResult = true;
                    }
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_EditItem", e.Error, Solmevel.LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Handles the result of AddItemAsync. UserState is read as the save-and-exit choice: true
        /// closes the dialog, and false clears the form for another new item.
        /// </summary>
        private void prvClientSocket_AddItemCompleted(object sender, ClientSocketClass.AddItemCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    if ((bool)e.UserState)
                    {
                        DialogResult = true;
                    }
                    else
                    {
                        // A fresh view model drops every entered value. EditedItemCardsList is
                        // cleared so special relay settings from the saved item do not carry over
                        // to the next one.
                        ViewModel = new ItemViewModel(this);
                        DataContext = ViewModel;
                        EditedItemCardsList = null;
                        uxBusyIndicator.Show();
                        // Unlike the constructor, these requests are started directly. The device
                        // handler again hides the indicator and rebuilds the free relay slots,
                        // which now exclude the slot just saved.
                        prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, null);
                        uxBusyIndicator.Show();
                        prvClientSocket.GetGroupsAsync(App.Token);
                    }
                }
                else if (e.Result == Result.ReaderIsInUse)
                {
                    ExMessageBoxWpf.Show("دستگاه کارتخوان برای آیتم دیگری ثبت شده است!", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                }
                else if(e.Result == Result.RelayIndexIsInUse)
                {
                    ExMessageBoxWpf.Show("ایندکس رله مورد نظر استفاده شده است.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                }
                else
                {
                    ExMessageBoxWpf.Show("خطا در ثبت آیتم جدید!", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_AddItem", e.Error, Solmevel.LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Passing false keeps the window open after adding a new item. EditItemAsync receives no
        /// such flag, so edits close on success either way.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            Apply(false);
        }

        private void uxSaveExitButton_Click(object sender, RoutedEventArgs e)
        {
            Apply(true);
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, which shows a message and sends
        /// nothing. Only a fully valid form reaches the else branch, where the item is built and
        /// sent.
        /// </summary>
        private void Apply(bool exit)
        {
            if (ViewModel.Name == null || ViewModel.Name.Trim() == string.Empty)
            {
                ExMessageBoxWpf.Show("لطفا نام آیتم را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }

            else if (!ViewModel.Amount.HasValue)
            {
                ExMessageBoxWpf.Show("لطفا مبلغ آیتم را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }

            else if (ViewModel.SelectedReader == null)
            {
                ExMessageBoxWpf.Show("لطفا کارتخوان را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }

            else if (ViewModel.ItemType && !ViewModel.MinimumCredit.HasValue)
            {
                ExMessageBoxWpf.Show("لطفا حداقل اعتبار را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            else if((ViewModel.ItemHasWardrobe == true) && ((OriginalItemCardsList == null && EditedItemCardsList == null) ||
                    ((OriginalItemCardsList != null && OriginalItemCardsList.Count == 0) && (EditedItemCardsList != null && EditedItemCardsList.Count == 0))))
            {
                ExMessageBoxWpf.Show("در صورتی که آیتم دارای کمد لباس می باشد، تعیین تنظیمات ویژه رله اجباری است.","هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            else if (ViewModel.SelectedRelay != null && !ViewModel.Duration.HasValue)
            {
                ExMessageBoxWpf.Show("لطفا مدت آیتم را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            else if (ViewModel.SelectedRelay != null && ViewModel.SelectedRelayIndex == null)
            {
                ExMessageBoxWpf.Show("لطفا شماره رله را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            else if(ViewModel.Duration == null && (ViewModel.SelectedRelay != null || 
                    (EditedItemCardsList != null && EditedItemCardsList.Count > 0)))
            {
                ExMessageBoxWpf.Show("لطفا مدت آیتم را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            else if ((ViewModel.ItemType == true && ViewModel.SelectedExitReader == null) ||
                    (ViewModel.ItemType == false && EditedItemCardsList != null && EditedItemCardsList.Count > 0 && ViewModel.SelectedExitReader == null))
            {
                ExMessageBoxWpf.Show("لطفا کارتخوان خروجی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information, Window.GetWindow(this));
            }
            
            //در صورتی که اطلاعات ورودی صحیح باشد
            else
            {
                // Wardrobe off while cards exist means the cards will be saved but not used, so
                // the user confirms. No returns without sending.
                if (ViewModel.ItemHasWardrobe == false)
                {
                    if ((OriginalItemCardsList != null && OriginalItemCardsList.Count > 0 && EditedItemCardsList != null && EditedItemCardsList.Count > 0) ||
                        (OriginalItemCardsList != null && OriginalItemCardsList.Count > 0 && EditedItemCardsList == null) ||
                        (OriginalItemCardsList == null && EditedItemCardsList != null && EditedItemCardsList.Count > 0))
                    {
                        if (ExMessageBoxWpf.Show("شما برای آیتم کمد تعریف کرده اید اما تیک استفاده از کمد لباس را فعال نکرده اید و در نتیجه برنامه از کمد لباس استفاده نخواهد کرد، آیا میخواهید ادامه دهید؟",
                        "اخطار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, Window.GetWindow(this)) == MessageResult.No)
                        {
                            return;
                        }
                    }
                }

                // Status is always set to true. Optional fields are only copied when the form has
                // a value, and otherwise keep the Item's defaults.
                Item item = new Item();
                    item.Name = ViewModel.Name;
                    item.Amount = ViewModel.Amount.Value;
                    item.ReaderID = ViewModel.SelectedReader.ID;
                    // This is overwritten below with the selected slot's index whenever a relay is
                    // chosen.
                    item.RelayIndex = ViewModel.RelayIndex;
                    item.Status = true;
                    item.ExitReaderID = ViewModel.SelectedExitReader != null ? (int?)ViewModel.SelectedExitReader.ID : null;
                    item.ItemType = ViewModel.ItemType;
                    item.ItemHasWardrobe = ViewModel.ItemHasWardrobe != null ? ViewModel.ItemHasWardrobe : null;
                    if (ViewModel.Duration != null)
                    {
                        item.Duration = ViewModel.Duration.Value;
                    }
                    if (ViewModel.StartDelay != null)
                    {
                        item.StartDelay = ViewModel.StartDelay.Value;
                    }
                    if (ViewModel.SelectedGroup != null)
                    {
                        item.Group = ViewModel.SelectedGroup;
                    }
                    if (ViewModel.SelectedPrinter != null)
                    {
                        item.PrinterID = ViewModel.SelectedPrinter.ID;
                    }
                    if (ViewModel.MinimumCredit != null)
                    {
                        item.MinimumCredit = ViewModel.MinimumCredit;
                    }
                    // With no output chosen, code 0 is used and also written back into the view
                    // model.
                    if (ViewModel.SelectedSupportedOutput == null)
                    {
                        ViewModel.SelectedSupportedOutput = new SupportedOutput();
                        ViewModel.SelectedSupportedOutput.OutputCode = 0;
                    }

                    item.ReaderOutputCode = ViewModel.SelectedSupportedOutput.OutputCode;

                    // A plain relay and special relay settings cannot both be kept. The user
                    // confirms dropping the settings, and No clears the relay choice and aborts.
                    if (ViewModel.SelectedRelay != null)
                    {
                        //در صورت انتخاب رله و تنظیمات ویژه رله حذف نمایش دیالوگ هشدار
                        if(OriginalItemCardsList != null || EditedItemCardsList != null)
                        {
                            if (ExMessageBoxWpf.Show("با انتخاب رله، تنظیمات ویژه رله از بین می رود، آیا میخواهید ادامه دهید؟",
                                        "اخطار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, Window.GetWindow(this)) == MessageResult.No)
                            {
                                ViewModel.SelectedRelay = null;
                                ViewModel.RelayIndex = null;
                                ViewModel.SelectedRelayIndex = null;
                                return;
                            }
                            // When editing an item that had cards, an empty edited list is sent
                            // next to the original list. Otherwise the edited list is set to null.
                            if (OriginalItemCardsList != null && OriginalItemCardsList.Count > 0)
                            {
                                if (EditedItemCardsList == null)
                                {
                                    EditedItemCardsList = new List<ItemCardsDataModel>();
                                }
                                else
                                {
                                    EditedItemCardsList.Clear();
                                }
                            }
                            else
                            {
                                EditedItemCardsList = null;
                            }
                            // The exit reader goes with the special settings, so it is cleared
                            // too.
                            item.ExitReaderID = null;
                            ViewModel.SelectedExitReader = null;
                        }


                        item.RelayID = ViewModel.SelectedRelay.ID;
                        // SelectedRelayIndex is non-null here because validation already rejected
                        // a relay without an index.
                        item.RelayIndex = ViewModel.SelectedRelayIndex.RelayIndex;
                    }

                    // No OriginalItem means create; otherwise the edited item takes the original's
                    // ID.
                    if (ViewModel.OriginalItem == null)
                    {
                        uxBusyIndicator.Show();
                        prvClientSocket.AddItemAsync(App.Token, item, EditedItemCardsList, exit);
                    }
                    else
                    {
                        uxBusyIndicator.Show();
                        item.ID = ViewModel.OriginalItem.ID;
                        // The item and the edited card list are passed by ref, so the call may
                        // replace them. The original item and original cards let the server
                        // compare against the state this edit began from.
                        prvClientSocket.EditItemAsync(App.Token, ref item, ViewModel.OriginalItem, ref EditedItemCardsList, OriginalItemCardsList);
                    }
               
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window closes it and returns false to the caller.
            DialogResult = false;
        }


        private void uxOKButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The click handlers ignore their arguments, so they are passed null.
                uxOKButton_Click(null, null);
            }
        }

        private void uxSaveExitButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                uxSaveExitButton_Click(null, null);
            }
        }

        private void uxCancelButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape cancels the dialog only while the Cancel button has focus, because this is
            // that button's KeyDown handler.
            if (e.Key == Key.Escape)
            {
                uxCancelButton_Click(null, null);
            }

        }

        private void uxSpecialRelaySettings_Click(object sender, RoutedEventArgs e)
        {
            // The relay and special settings exclude each other, so choosing a relay first asks
            // whether to clear it. The dialog opens whether the answer is Yes or No.
            if(ViewModel.SelectedRelay != null)
            {
                // This compares the MessageBoxResult's name, so only the Yes result clears the
                // relay fields.
                if(MessageBox.Show("برای انجام تنظیمات ویژه رله اطلاعات وارد شده در قسمت رله و شماره رله از بین می رود. آیا تایید می کنید؟", "اخطار", MessageBoxButton.YesNo, MessageBoxImage.Warning).ToString() == "Yes")
                {
                    //در صورت انتخاب رله و شماره رله، در صورت زدن دکمه تنظیمات ویژه رله اطلاعات غیر فعال می گردد
                    ViewModel.RelayIndex = null;
                    ViewModel.SelectedRelay = null;
                    ViewModel.SelectedRelayIndex = null;
                }
            }
            
            // The dialog gets both card lists, the item ID (null for a new item) and the name
            // typed so far.
            SpecialRelaySettingsWindow dialog = new SpecialRelaySettingsWindow(OriginalItemCardsList,
                                                                EditedItemCardsList,
                                                                ViewModel.OriginalItem != null ? ViewModel.OriginalItem.ID : (int?)null,
                                                                ViewModel.Name);
            // The out parameter replaces EditedItemCardsList with whatever the dialog returns.
            dialog.ShowDialog(out EditedItemCardsList);

            //در صورتی که تنظیمات ویژه رله تعریف نشود، تیک استفاده از کمد لباس نیز برداشته می شود
            if (EditedItemCardsList != null && EditedItemCardsList.Count == 0)
            {
                ViewModel.ItemHasWardrobe = false;
            }
        }
    }
}
