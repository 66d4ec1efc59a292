/*
 * Lets the user search a list of items, open them for editing, and remove, enable, disable or
 * regroup them through a socket client to the server. Each server action follows the same pattern.
 * A button handler checks the selection or the filter inputs, shows the busy indicator and starts
 * an Async call. The matching Completed handler, wired in the constructor, hides the indicator and
 * then applies the result to the view model or reports the error. The client and the view model
 * are the shared state. The view model is also the DataContext and is replaced on reset.
 */
namespace Minolin.CreditManagement.UI;

using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Solmevel;
using Solmevel.Presentation.Controls;


/// <summary>
/// Interaction logic for ItemListControl.xaml
/// </summary>
public partial class ItemListControl : UserControl
{
    #region Fields
    /// <summary>
    /// Created once in the constructor and kept for the control's lifetime, so every request goes
    /// through the same instance and raises the handlers attached there.
    /// </summary>
    private ClientSocketClass prvClientSocket;
    /// <summary>
    /// Read afresh by each handler when it runs, so a reply that arrives after a reset writes into
    /// the new view model, not the one that was current when the request started.
    /// </summary>
    private ItemSearchViewModel prvViewModel;
    #endregion

    #region Constructor
    public ItemListControl()
    {
        // Must run first: uxBusyIndicator and uxItemsDataGrid come from the XAML and are null
        // until the component is initialized.
        InitializeComponent();

        prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
        prvViewModel = new ItemSearchViewModel();
        DataContext = prvViewModel;


        // Handlers are attached before any Async call is started, so no completion can fire
        // without a listener.
        prvClientSocket.GetItemsCompleted += new EventHandler<ClientSocketClass.GetItemsCompletedEventArgs>(prvClientSocket_GetItemsCompleted);
        prvClientSocket.ItemChangeStatusCompleted += new EventHandler<ClientSocketClass.ItemChangeStatusCompletedEventArgs>(prvClientSocket_ItemChangeStatusCompleted);
        prvClientSocket.GetGroupsCompleted += new EventHandler<ClientSocketClass.GetGroupsCompletedEventArgs>(prvClientSocket_GetGroupsCompleted);
        prvClientSocket.SetItemsGroupCompleted += new EventHandler<ClientSocketClass.SetItemsGroupCompletedEventArgs>(prvClientSocket_SetItemsGroupCompleted);
        prvClientSocket.RemoveItemCompleted += new EventHandler<ClientSocketClass.RemoveItemCompletedEventArgs>(prvClientSocket_RemoveItemCompleted);

        // Only the group list is requested at start-up; the item grid stays empty until the user
        // runs a search.
        uxBusyIndicator.Show();
        prvClientSocket.GetGroupsAsync(App.Token);
    }
    #endregion
    #region prvClientSocket_RemoveItem
    /// <summary>
    /// Handles the reply to uxRemoveButton_Click. Whatever the outcome, it first hides the busy
    /// indicator. UserState is the same Item instance that was passed in, so removing it from Items
    /// drops exactly that grid row. On a transaction conflict, e.Item holds the server's current
    /// copy of the item, and the user may choose to pull its values into the existing row.
    /// </summary>
    private void prvClientSocket_RemoveItemCompleted(object sender, ClientSocketClass.RemoveItemCompletedEventArgs e)
    {
        uxBusyIndicator.Hide();
        if (e.Error == null)
        {
            // On success the row is removed locally instead of reloading the whole list.
            if (e.Result == Result.Success)
            {
                prvViewModel.Items.Remove((Item)e.UserState);
                
            }
            else if(e.Result == Result.TransactionConflict)
            {
                if(ExMessageBoxWpf.ShowMessageBox(this, "در حین عملیات شما، کاربر دیگری آیتم موردنظر شما را ویرایش نمود." +
                    "آیا می خواهید آخرین تغییرات را دریافت نمایید؟", "تاییدیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                {
                    // The row is located by ID because e.Item is a separate object from the row in
                    // the collection. Updating the existing instance in place keeps the grid row
                    // and its selection.
                    Item selectedItem = prvViewModel.Items.First(n=> n.ID == e.Item.ID);
                    selectedItem.Name = e.Item.Name;
                    selectedItem.ID = e.Item.ID;
                    // When the server copy has no group, the local Group is left as it was. A
                    // local row with no Group gets a new Group object before the ID and name are
                    // copied onto it.
                    if (e.Item.Group != null)
                    {
                        if (selectedItem.Group == null)
                        {
                            selectedItem.Group = new Group();
                        }
                        selectedItem.Group.ID = e.Item.Group.ID;
                        selectedItem.Group.Name = e.Item.Group.Name;
                    }
                    selectedItem.Amount = e.Item.Amount;
                    selectedItem.Duration = e.Item.Duration;
                    selectedItem.PrinterID = e.Item.PrinterID;
                    selectedItem.PrinterName = e.Item.PrinterName;
                    selectedItem.ReaderID = e.Item.ReaderID;
                    selectedItem.ReaderName = e.Item.ReaderName;
                    selectedItem.ReaderOutputCode = e.Item.ReaderOutputCode;
                    selectedItem.RelayID = e.Item.RelayID;
                    selectedItem.RelayName = e.Item.RelayName;
                    selectedItem.RelayIndex = e.Item.RelayIndex;
                    selectedItem.Status = e.Item.Status;
                    selectedItem.ItemType = e.Item.ItemType;
                    selectedItem.MinimumCredit = e.Item.MinimumCredit != null ? e.Item.MinimumCredit : null;
                    // A null flag from the server is stored as false.
                    selectedItem.ItemHasWardrobe = e.Item.ItemHasWardrobe != null ? e.Item.ItemHasWardrobe : false;
                }
            }
            else
            {
                // Other result codes are turned into user text by App.GetMessage.
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        else
        {
            // Transport or call failures arrive in e.Error. They are logged with their exception
            // and then shown with the generic message.
            Program.Logger.AddLog("Error in prvClientSocket_RemoveItem", e.Error);
            ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
        }
    }
    #endregion
    #region prvClientSocket_SetItemsGroup
    /// <summary>
    /// Handles the reply to uxGroupingButton_Click. UserState is the Group chosen in the dialog, or
    /// null when the group was cleared. The rows that get updated are the ones selected in the grid
    /// when this reply arrives.
    /// </summary>
    private void prvClientSocket_SetItemsGroupCompleted(object sender, ClientSocketClass.SetItemsGroupCompletedEventArgs e)
    {
        uxBusyIndicator.Hide();
        if (e.Error == null)
        {
            if (e.Result == Result.Success)
            {
                var group = (Group)e.UserState;
                // The IDs are collected first, so the rows in Items are matched by ID and not by
                // object identity.
                var selectedIDs = uxItemsDataGrid.SelectedItems.Cast<Item>().Select(n => n.ID).ToList();

                // Each matching row gets its own new Group copy, so rows never share one Group
                // instance. A null choice sets Group to null on every matched row.
                prvViewModel.Items.Where(n => selectedIDs.Any(m => m == n.ID))
                                  .ForEach(n => n.Group = group != null ? new Group()
                                  {
                                      ID = group.ID,
                                      Name = group.Name,
                                      Target = group.Target,
                                  } : null);
            }
            else
            {
                // This branch shows the generic message without passing e.Result, unlike the other
                // handlers.
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        else
        {
            Program.Logger.AddLog("Error in prvClientSocket_SetItemsGroup", e.Error);
            ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
        }
    }
    #endregion

    #region prvClientSocket_GetGroups
    /// <summary>
    /// Handles the group list requested at start-up and on reset.
    /// </summary>
    private void prvClientSocket_GetGroupsCompleted(object sender, ClientSocketClass.GetGroupsCompletedEventArgs e)
    {
        uxBusyIndicator.Hide();
        if (e.Error == null)
        {
            if (e.Result == Result.Success)
            {
                // Only groups whose Target flag is true are kept. The list replaces the view
                // model's Groups as a whole.
                prvViewModel.Groups = e.Groups.Where(n => n.Target).ToList();
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        else
        {
            Program.Logger.AddLog("Error in prvClientSocket_GetGroups", e.Error);
            ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
        }
    }
    #endregion
    #region prvClientSocket_ItemChangeStatus
    /// <summary>
    /// Handles the reply to uxStatusChangeButton_Click. The local Status is changed only after the
    /// server reports success, so a failed request leaves the row showing its old state.
    /// </summary>
    private void prvClientSocket_ItemChangeStatusCompleted(object sender, ClientSocketClass.ItemChangeStatusCompletedEventArgs e)
    {
        uxBusyIndicator.Hide();
        if (e.Error == null)
        {
            if (e.Result == Result.Success)
            {
                // UserState is the last argument given to ItemChangeStatusAsync: the item row and
                // the status that was requested.
                var state = (Tuple<Item, bool>)e.UserState;
                state.Item1.Status = state.Item2;
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        else
        {
            Program.Logger.AddLog("Error in prvClientSocket_ItemChangeStatus", e.Error);
            ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
        }
    }
    #endregion
    #region prvClientSocket_GetItems
    /// <summary>
    /// Handles the reply to uxSearchButton_Click.
    /// </summary>
    private void prvClientSocket_GetItemsCompleted(object sender, ClientSocketClass.GetItemsCompletedEventArgs e)
    {
        uxBusyIndicator.Hide();
        if (e.Error == null)
        {
            if(e.Result == Result.Success)
            {
                // The whole Items collection is replaced with the server's result, not merged with
                // it. Every search therefore shows only what the server returned.
                prvViewModel.Items = e.Items.ToObservableCollection();
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        else
        {
            Program.Logger.AddLog("Error in prvClientSocket_GetItems", e.Error);
            ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
        }
    }
    #endregion

    #region uxAddButton_Click
    /// <summary>
    /// Opens the item dialog with no item, in create mode. The dialog result is not used, so a new
    /// item appears in the grid only after the next search.
    /// </summary>
    private void uxAddButton_Click(object sender, RoutedEventArgs e)
    {
        var window = new ItemWindow(null);
        window.ShowDialog();
    }
    #endregion
    #region uxEditButton_Click
    /// <summary>
    /// Opens the dialog on the selected row. When the dialog returns true, its view model's values
    /// are copied onto that same row, so the grid shows the edit without a new search.
    /// </summary>
    private void uxEditButton_Click(object sender, RoutedEventArgs e)
    {
        if (prvViewModel.SelectedItem != null)
        {
            var window = new ItemWindow(prvViewModel.SelectedItem);
            window.Title = "ویرایش آیتم";
            if (window.ShowDialog() == true)
            {
                prvViewModel.SelectedItem.Name = window.ViewModel.Name;
                prvViewModel.SelectedItem.Duration = window.ViewModel.Duration != null ? window.ViewModel.Duration : null;
                prvViewModel.SelectedItem.ItemType = window.ViewModel.ItemType;
                prvViewModel.SelectedItem.MinimumCredit = window.ViewModel.MinimumCredit != null ? window.ViewModel.MinimumCredit : null;
                // An edited item is always marked active here, whatever its status was before.
                prvViewModel.SelectedItem.Status = true;
                prvViewModel.SelectedItem.ItemHasWardrobe = window.ViewModel.ItemHasWardrobe != null ? window.ViewModel.ItemHasWardrobe : false;             
                // A null amount from the dialog leaves the row's previous amount in place. For
                // example, a row at 5000 with no amount entered stays at 5000.
                if (window.ViewModel.Amount != null)
                {
                    prvViewModel.SelectedItem.Amount = (long)window.ViewModel.Amount;                    
                }
                prvViewModel.SelectedItem.Group = window.ViewModel.SelectedGroup;
                prvViewModel.SelectedItem.ReaderID = window.ViewModel.SelectedReader.ID;
                prvViewModel.SelectedItem.ReaderName = window.ViewModel.SelectedReader.Name;
                
                // The exit reader is copied only when one is chosen, so clearing it in the dialog
                // leaves the old ExitReaderID on the row.
                if(window.ViewModel.SelectedExitReader != null)
                {
                    prvViewModel.SelectedItem.ExitReaderID = window.ViewModel.SelectedExitReader.ID;
                }
                // With a relay chosen, the index comes from SelectedRelayIndex. Without one, the
                // relay ID and name are cleared and the index is taken from the view model's
                // RelayIndex.
                if (window.ViewModel.SelectedRelay != null)
                {
                    prvViewModel.SelectedItem.RelayID = window.ViewModel.SelectedRelay.ID;
                    prvViewModel.SelectedItem.RelayName = window.ViewModel.SelectedRelay.Name;
                    prvViewModel.SelectedItem.RelayIndex = window.ViewModel.SelectedRelayIndex.RelayIndex;
                }
                else
                {
                    prvViewModel.SelectedItem.RelayID = null;
                    prvViewModel.SelectedItem.RelayName = null;
                    prvViewModel.SelectedItem.RelayIndex =  window.ViewModel.RelayIndex;
                }
                // With no printer chosen, the printer ID and name are both cleared to null.
                if (window.ViewModel.SelectedPrinter != null)
                {
                    prvViewModel.SelectedItem.PrinterID = window.ViewModel.SelectedPrinter.ID;
                    prvViewModel.SelectedItem.PrinterName = window.ViewModel.SelectedPrinter.Name;
                }
                else
                {
                    prvViewModel.SelectedItem.PrinterID = null;
                    prvViewModel.SelectedItem.PrinterName = null;
                }
                // The output code and the authentication type name both come from the chosen
                // supported output.
                prvViewModel.SelectedItem.ReaderOutputCode = window.ViewModel.SelectedSupportedOutput.OutputCode;
                prvViewModel.SelectedItem.AuthenticationTypeName = window.ViewModel.SelectedSupportedOutput.Description;
                prvViewModel.SelectedItem.StartDelay = window.ViewModel.StartDelay;
            }
        }
        else
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا آیتمی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
        }
    }
    #endregion

    #region uxRemoveButton_Click
    /// <summary>
    /// Asks for confirmation and then requests deletion of the selected item. The row is removed
    /// only in prvClientSocket_RemoveItemCompleted, once the server replies.
    /// </summary>
    private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
    {
        if (prvViewModel.SelectedItem != null)
        {
            if(ExMessageBoxWpf.ShowMessageBox(this, "آیا از حذف آیتم اطمینان دارید؟", "هشدار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
            {
                uxBusyIndicator.Show();
                // A local copy is needed because a property cannot be passed by ref. The same
                // instance also goes in as UserState, so the completion handler can remove that
                // exact row.
                var selectedItem = prvViewModel.SelectedItem;
                prvClientSocket.RemoveItemAsync(App.Token, ref selectedItem, selectedItem);
            }
        }
        else
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا آیتمی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
        }
    }
    #endregion
    #region uxStatusChangeButton_Click
    /// <summary>
    /// Flips the selected item's active state. Only deactivation asks for confirmation; activation
    /// is sent straight away.
    /// </summary>
    private void uxStatusChangeButton_Click(object sender, RoutedEventArgs e)
    {
        if (prvViewModel.SelectedItem != null)
        {
            if (prvViewModel.SelectedItem.Status)
            {
                if(ExMessageBoxWpf.ShowMessageBox(this, "آیا از غیر فعال کردن آیتم موردنظر اطمینان دارید؟", "هشدار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    // The tuple carries the row and the requested state, so the completion handler
                    // can apply the state to that row without looking it up again.
                    prvClientSocket.ItemChangeStatusAsync(App.Token, prvViewModel.SelectedItem.ID, false, Tuple.Create(prvViewModel.SelectedItem, false));
                }
            }
            else
            {
                uxBusyIndicator.Show();
                prvClientSocket.ItemChangeStatusAsync(App.Token, prvViewModel.SelectedItem.ID, true, Tuple.Create(prvViewModel.SelectedItem, true));
            }
        }
        else
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا آیتمی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
        }
    }
    #endregion
    #region uxGroupingButton_Click
    /// <summary>
    /// Sends the IDs of every selected grid row, along with the group picked in the dialog, in one
    /// request.
    /// </summary>
    private void uxGroupingButton_Click(object sender, RoutedEventArgs e)
    {
        // This is the same as checking that at least one row is selected. An empty selection falls
        // through to the warning.
        if ( ! (uxItemsDataGrid.SelectedItems.Count < 1))
        {
            int? groupID = null;

            // The dialog is preselected with a group only when every selected row has the same
            // non-null group. For example, three rows in group 4 give 4, while one row in group 4
            // plus one ungrouped row gives null. Because firstItem is itself in the selection, a
            // null Group on it makes All return false at that row, before firstItem.Group.ID is
            // read.
            Item firstItem = uxItemsDataGrid.SelectedItems.Cast<Item>().First();
            if(uxItemsDataGrid.SelectedItems.Cast<Item>().All(n=> n.Group != null && n.Group.ID == firstItem.Group.ID))
            {
                groupID = firstItem.Group.ID;
            }
            
            var window = new GroupingWindow(true, groupID);
            if (window.ShowDialog() == true)
            {
                uxBusyIndicator.Show();
                // The chosen Group object is also passed as UserState, so the completion handler
                // can copy its ID, Name and Target onto the rows. A null choice sends a null group
                // ID.
                prvClientSocket.
                SetItemsGroupAsync(App.Token, uxItemsDataGrid.SelectedItems.Cast<Item>().Select(n => n.ID).ToList(), (window.ViewModel.SelectedGroup != null) ? window.ViewModel.SelectedGroup.ID : (int?)null, window.ViewModel.SelectedGroup);
            }
        }
        else
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا آیتم و یا آیتم هایی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
        }
    }
    #endregion

    #region uxSearchButton_Click
    /// <summary>
    /// Builds the server filter from the view model's check boxes and combo boxes. The order is
    /// duration, amount, name, group, status. At the first invalid input a warning is shown and the
    /// method returns, so no request is sent. A criterion whose check box is off stays null in the
    /// call.
    /// </summary>
    private void uxSearchButton_Click(object sender, RoutedEventArgs e)
    {
        Boolean? status = null;
        int? groupID = null;
        string name = null;
        TimeSpan? durationFrom = null;
        TimeSpan? durationTo = null;
        long? amountFrom = null;
        long? amountTo = null;

        #region Duration
        // A negative combo value means no condition was chosen while its check box is on.
        if (prvViewModel.DurationCheckBox && prvViewModel.DurationComboBox < 0)
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا شرط مدت را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.DurationCheckBox && prvViewModel.DurationComboBox == 0 && (!prvViewModel.FromDuration.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مدت را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.DurationCheckBox && prvViewModel.DurationComboBox == 1 && (!prvViewModel.FromDuration.HasValue) && (!prvViewModel.ToDuration.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مدت شروع و پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.DurationCheckBox && prvViewModel.DurationComboBox == 1 && (!prvViewModel.FromDuration.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مدت شروع را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.DurationCheckBox && prvViewModel.DurationComboBox == 1 && (!prvViewModel.ToDuration.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مدت پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.DurationCheckBox && prvViewModel.DurationComboBox == 2 && (!prvViewModel.ToDuration.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مدت انتهایی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.DurationCheckBox && prvViewModel.DurationComboBox == 3 && (!prvViewModel.FromDuration.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مدت ابتدایی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.DurationCheckBox && prvViewModel.DurationComboBox == 1 && prvViewModel.FromDuration.HasValue && prvViewModel.ToDuration.HasValue && prvViewModel.FromDuration.Value > prvViewModel.ToDuration.Value)
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مدت ابتدایی را کوچکتر از مدت انتهایی قرار دهید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        
        // Combo values outside 0–3 send no duration filter at all.
        if (prvViewModel.DurationCheckBox && (prvViewModel.DurationComboBox == 0 || prvViewModel.DurationComboBox == 1 || prvViewModel.DurationComboBox == 2 || prvViewModel.DurationComboBox == 3))
        {
            switch (prvViewModel.DurationComboBox)
            {
                // Options 0 and 3 both send only the lower bound; option 2 sends only the upper
                // bound.
                case 0:
                    durationFrom = prvViewModel.FromDuration;
                    break;
                case 1:
                    durationFrom = prvViewModel.FromDuration;
                    durationTo = prvViewModel.ToDuration;
                    break;
                case 2:
                    durationTo = prvViewModel.ToDuration;
                    break;
                case 3:
                    durationFrom = prvViewModel.FromDuration;
                    break;
            }
        }
        #endregion
        #region Amount
        if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox < 0)
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا شرط مبلغ را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 0 && (!prvViewModel.FromAmount.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && (!prvViewModel.FromAmount.HasValue) && (!prvViewModel.ToAmount.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع و پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && (!prvViewModel.FromAmount.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && (!prvViewModel.ToAmount.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 2 && (!prvViewModel.ToAmount.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ پایانی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 3 && (!prvViewModel.FromAmount.HasValue))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.AmountCheckBox && prvViewModel.AmountComboBox == 1 && prvViewModel.FromAmount.HasValue && prvViewModel.ToAmount.HasValue && prvViewModel.FromAmount.Value > prvViewModel.ToAmount.Value)
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا مبلغ شروع را کوچکتر از مبلغ پایانی قرار دهید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }

        // There is no separate 0–3 guard here as there is for duration, but an unmatched combo
        // value reaches no case and leaves both amounts null.
        if (prvViewModel.AmountCheckBox)
        {
            switch (prvViewModel.AmountComboBox)
            {
                // Option 0 sends FromAmount as both bounds. For example, FromAmount 5000 gives
                // amountFrom = amountTo = 5000. Duration option 0 sends only the lower bound.
                case 0:
                    amountFrom = prvViewModel.FromAmount;
                    amountTo = prvViewModel.FromAmount;
                    break;
                case 1:
                    amountFrom = prvViewModel.FromAmount;
                    amountTo = prvViewModel.ToAmount;
                    break;
                case 2:
                    amountTo = prvViewModel.ToAmount;
                    break;
                case 3:
                    amountFrom = prvViewModel.FromAmount;
                    break;
            }
        }
        #endregion
        #region Name
        if (prvViewModel.NameCheckBox && prvViewModel.NameComboBox < 0)
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا شرط نام آیتم را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }
        else if (prvViewModel.NameCheckBox && (prvViewModel.Name == null || prvViewModel.Name.Trim() == string.Empty))
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا نام آیتم را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }

        if (prvViewModel.NameCheckBox)
        {
            // The name is sent in LIKE-style form with % markers. For example, "Gym" becomes
            // "%Gym%" for option 0, "Gym%" for 1 and "%Gym" for 2. Any other combo value leaves
            // the name null.
            switch (prvViewModel.NameComboBox)
            {
                case 0:
                    name = "%" + prvViewModel.Name + "%";
                    break;
                case 1:
                    name = prvViewModel.Name + "%";
                    break;
                case 2:
                    name = "%" + prvViewModel.Name;
                    break;
            }
        }
        #endregion
        #region Group
        // An enabled group filter needs a selected group, because its ID is read just below.
        if (prvViewModel.GroupCheckBox && prvViewModel.SelectedGroup == null)
        {
            ExMessageBoxWpf.ShowMessageBox(this, "لطفا گروهی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            return;
        }

        if (prvViewModel.GroupCheckBox)
        {
            groupID = prvViewModel.SelectedGroup.ID;
        }
        #endregion
        #region Status
        // With the check box off, status stays null and is sent as null.
        if (prvViewModel.StatusCheckBox)
        {
            status = prvViewModel.Status;
        }
        #endregion

        uxBusyIndicator.Show();
        prvClientSocket.GetItemsAsync(App.Token, name, amountFrom, amountTo, durationFrom, durationTo, groupID, status);
    }
    #endregion
    #region uxResetButton_Click
    /// <summary>
    /// Replaces the view model, so every filter field and the item list go back to the new view
    /// model's defaults. The groups are fetched again because the list lived on the discarded view
    /// model.
    /// </summary>
    private void uxResetButton_Click(object sender, RoutedEventArgs e)
    {
        prvViewModel = new ItemSearchViewModel();
        DataContext = prvViewModel;
        uxBusyIndicator.Show();
        prvClientSocket.GetGroupsAsync(App.Token);
    }
    #endregion

    #region uxSearchButton_KeyDown
    /// <summary>
    /// Enter on the button runs the same search as a click. Passing null arguments is fine because
    /// the click handler reads neither sender nor e.
    /// </summary>
    private void uxSearchButton_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            uxSearchButton_Click(null, null);
        }
    }
    #endregion
    #region uxResetButton_KeyDown
    /// <summary>
    /// Enter on the button runs the same reset as a click. Null arguments are fine because the
    /// click handler reads neither sender nor e.
    /// </summary>
    private void uxResetButton_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            uxResetButton_Click(null, null);
        }
    }
    #endregion
}
