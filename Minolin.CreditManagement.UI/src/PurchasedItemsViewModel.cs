/*
 * Backs one row of a buffet purchase, holding the chosen item's id, unit price, count and total,
 * plus a searchable list of the parent view model's buffet items. The constructor copies the
 * parent's items into a full list and a filtered list, and for an existing purchase detail it
 * loads that detail's values and reselects its item. OnPropertyChanged keeps the fields
 * consistent: choosing an item copies its price and id, a change of count or price recomputes the
 * total, and new search text refilters the list. Removal commands and duplicate checks call back
 * into the parent view model and its window.
 */
using Solmevel.Presentation;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.UI.UserControls;
using Minolin.Presentation.Controls;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Minolin.CreditManagement.UI
{
    public class PurchasedItemsViewModel : PresentationEntity
    {
        /// <summary>
        /// Shared by every row. Each time a row is given a non-null combo box instance, the counter
        /// goes up and becomes that control's ControlID, so the first control assigned gets 1 and
        /// the next gets 2, for the life of the process.
        /// </summary>
        private static int InitialID = 0;
        NewBuffetPurchaseViewModel prvNewBuffetPurchaseViewModel;
        NewBuffetPurchaseWindow prvNewBuffetPurchaseWindow;
        public SearchableComboBox SearchableComboBoxInstance
        {
            get { return GetValue<SearchableComboBox>("SearchableComboBoxInstance"); }
            set { SetValue("SearchableComboBoxInstance", value); }
        }
        public bool PopupIsOpen
        {
            get { return GetValue<bool>("PopupIsOpen"); }
            set { SetValue("PopupIsOpen", value); }
        }
        public string DisplayNameTextBlock
        {
            get { return GetValue<string>("DisplayNameTextBlock"); }
            set { SetValue("DisplayNameTextBlock", value); }
        }
        public bool ContentSelected
        {
            get { return GetValue<bool>("ContentSelected"); }
            set { SetValue("ContentSelected", value); }
        }
        public string SearchText
        {
            get { return GetValue<string>("SearchText"); }
            set { SetValue("SearchText", value); }
        }
        public ObservableCollection<BuffetItem> BuffetItemsSource
        {
            get { return GetValue<ObservableCollection<BuffetItem>>("BuffetItemsSource"); }
            set { SetValue("BuffetItemsSource", value); }
        }
        public BuffetItem SelectedListBoxItem
        {
            get { return GetValue<BuffetItem>("SelectedListBoxItem"); }
            set { SetValue("SelectedListBoxItem", value); }
        }
        public ObservableCollection<BuffetItem> ListBoxSourceItems
        {
            get { return GetValue<ObservableCollection<BuffetItem>>("ListBoxSourceItems"); }
            set { SetValue("ListBoxSourceItems", value); }
        }
        public int? ID
        {
            get { return GetValue<int?>("ID"); }
            set { SetValue("ID", value); }
        }
        public int BuffetPurchaseTransactionID
        {
            get { return GetValue<int>("BuffetPurchaseTransactionID"); }
            set { SetValue("BuffetPurchaseTransactionID", value); }
        }
        public int BuffetItemID
        {
            get { return GetValue<int>("BuffetItemID"); }
            set { SetValue("BuffetItemID", value); }
        }
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue("Name", value); }
        }
        public long UnitPrice
        {
            get { return GetValue<long>("UnitPrice"); }
            set { SetValue("UnitPrice", value); }
        }
        public int ItemCount
        {
            get { return GetValue<int>("ItemCount"); }
            set { SetValue("ItemCount", value); }
        }
        public long TotalPrice
        {
            get { return GetValue<long>("TotalPrice"); }
            set { SetValue("TotalPrice", value); }
        }

        /// <summary>
        /// Both collections are filled from the parent before any detail is loaded, because the
        /// ItemCount and SearchText branches of OnPropertyChanged read them. Passing a null detail
        /// builds a row that holds only the item lists.
        /// </summary>
        public PurchasedItemsViewModel(BuffetPurchaseDetail buffetPurchaseDetail, NewBuffetPurchaseViewModel viewModel, NewBuffetPurchaseWindow newBuffetPurchaseWindow)
        {
            prvNewBuffetPurchaseViewModel = viewModel;
            prvNewBuffetPurchaseWindow = newBuffetPurchaseWindow;
            ListBoxSourceItems = new ObservableCollection<BuffetItem>();
            BuffetItemsSource = new ObservableCollection<BuffetItem>();

            foreach (var iItem in prvNewBuffetPurchaseViewModel.BuffetItemsSource)
            {
                ListBoxSourceItems.Add(iItem);
                BuffetItemsSource.Add(iItem);
            }
            if (buffetPurchaseDetail != null)
            {
                LoadObject(buffetPurchaseDetail);
                SelectedListBoxItem = prvNewBuffetPurchaseViewModel.BuffetItemsSource.Where(n => n.ID == BuffetItemID).FirstOrDefault();

                // ItemCount is an int and UnitPrice a long, so the product is computed as a long;
                // for example, 3 items at 25000 give 75000.
                TotalPrice = ItemCount * UnitPrice;
                // The detail's BuffetItemID must exist in the parent's items, because
                // FirstOrDefault otherwise returns null and reading Name then throws.
                SearchText = prvNewBuffetPurchaseViewModel.BuffetItemsSource.Where(n => n.ID == BuffetItemID).FirstOrDefault().Name;
            }
        }

        protected override void OnExecuteCommand(object parameters)
        {
            // The IndexOf result must be greater than zero, so only a parameter with 'Remove'
            // after its first character matches: 'ItemRemove' gives 4 and matches, while 'Remove'
            // gives 0 and does not. No other command reaches the base class.
            if (parameters.ToString().IndexOf("Remove") > 0)
            {
                base.OnExecuteCommand(parameters);
                // After the base class handles the removal, the parent's sum is recalculated and
                // every row in PurchasedItems has its combo popup closed and display text hidden.
                // Each of those rows must already have its SearchableComboBoxInstance set.
                prvNewBuffetPurchaseViewModel.CalculateSum(this, null);
                foreach (PurchasedItemsViewModel iItem in prvNewBuffetPurchaseViewModel.PurchasedItems)
                {
                    iItem.SearchableComboBoxInstance.PopupIsOpen = false;
                    iItem.SearchableComboBoxInstance.uxDisplayNameTextBlock.Visibility = Visibility.Hidden;
                }
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            base.OnPropertyChanged(arg);

            if (arg.PropertyName == "ItemCount")
            {
                TotalPrice = ItemCount * UnitPrice;
                // The selection is re-resolved from BuffetItemID. When no item has that id,
                // FirstOrDefault leaves it null and the SelectedListBoxItem branch copies nothing.
                SelectedListBoxItem = BuffetItemsSource.Where(n => n.ID == BuffetItemID).FirstOrDefault();
            }
            if (arg.PropertyName == "SelectedListBoxItem")
            {
                if (SelectedListBoxItem != null)
                {
                    // Copying the price, id and name ties this row to the chosen item, and the
                    // UnitPrice branch below recomputes the total when the new price is reported.
                    // The item's ID must have a value, because .Value throws on null.
                    UnitPrice = SelectedListBoxItem.Price;
                    BuffetItemID = SelectedListBoxItem.ID.Value;
                    DisplayNameTextBlock = SelectedListBoxItem.Name;
                }
            }
            if (arg.PropertyName == "ListBoxSourceItems" && ListBoxSourceItems != null)
            {
            }
            if (arg.PropertyName == "UnitPrice")
            {
                TotalPrice = ItemCount * UnitPrice;
            }
            if (arg.PropertyName == "ContentSelected")
            {
                if (ContentSelected == true)
                {
                    try
                    {
                        // When the row is selected, a missing selection is resolved from
                        // BuffetItemID and the search text is set to that item's name.
                        if (SelectedListBoxItem == null)
                            SelectedListBoxItem = BuffetItemsSource.Where(n => n.ID == BuffetItemID).FirstOrDefault();
                        if (SelectedListBoxItem != null)
                            SearchText = SelectedListBoxItem.Name;

                        // If the parent reports a duplicate, focus goes to the list view row of
                        // the parent's SelectedPurchaseItem and then moves to the next element.
                        if (prvNewBuffetPurchaseViewModel.CheckDuplicateItem() == true)
                        {
                            ListViewItem listviewitem_focus = (ListViewItem)prvNewBuffetPurchaseWindow.uxPurchasedItemsListView.ItemContainerGenerator.ContainerFromItem(prvNewBuffetPurchaseViewModel.SelectedPurchaseItem);
                            if (listviewitem_focus != null)
                                listviewitem_focus.Focus();

                            TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                            UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;
                            if (keyboardFocus != null)
                                keyboardFocus.MoveFocus(tRequest);

                            // A second move to the next element is sent through the thread pool
                            // onto the window's dispatcher, so it runs after the work already
                            // queued on the UI thread.
                            ThreadPool.QueueUserWorkItem(delegate
                            {
                                prvNewBuffetPurchaseWindow.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                                    keyboardFocus = Keyboard.FocusedElement as UIElement;
                                    if (keyboardFocus != null)
                                        keyboardFocus.MoveFocus(tRequest);

                                }), null);
                            });
                        }
                    }
                    catch (Exception when)
                    {
                        // Failures here are only logged, so the exception does not leave
                        // OnPropertyChanged.
                        Program.Logger.AddLog("PurchasedItemsViewModel-OnPropertyChanged-ContentSelected ", when);
                    }
                }
            }
            if (arg.PropertyName == "SearchText")
            {
                if (!string.IsNullOrEmpty(SearchText))
                {
                    ListBoxSourceItems.Clear();
                    // Matching is a case-sensitive substring test on the trimmed text, so 'Tea '
                    // finds 'Green Tea' but not 'green tea'. Empty text restores the full list.
                    var buffetItems = BuffetItemsSource.Where(n => n.Name.IndexOf(SearchText.Trim()) > -1).ToList();
                    ListBoxSourceItems.AddRange(buffetItems);
                }
                else
                {
                    ListBoxSourceItems.Clear();
                    ListBoxSourceItems.AddRange(BuffetItemsSource);
                }
            }
            if (arg.PropertyName == "SearchableComboBoxInstance")
            {
                if (SearchableComboBoxInstance != null)
                {
                    InitialID++;
                    SearchableComboBoxInstance.ControlID = InitialID; ;
                }
            }
        }
    }
}
