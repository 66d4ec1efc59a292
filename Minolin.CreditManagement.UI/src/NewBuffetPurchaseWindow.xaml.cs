/*
 * Code-behind for a WPF window that creates or edits a buffet purchase. The constructor builds a
 * view model from the purchase factor, socket, card and the window itself, then binds it as the
 * DataContext. The other handlers manage keyboard flow and the SearchableComboBox popups on each
 * purchased-item row, keeping at most the focused row's popup open. On closing, the window
 * detaches three socket completion handlers that belong to the view model.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.UI.UserControls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for NewBuffetPurchaseWindow.xaml
    /// </summary>
    public partial class NewBuffetPurchaseWindow : Window
    {
        /// <summary>
        /// Kept so OnClosing can detach the view model's handlers from this same socket instance.
        /// </summary>
        readonly ClientSocketClass prvClientSocket;

        readonly NewBuffetPurchaseViewModel prvViewModel;

        public NewBuffetPurchaseWindow(BuffetPurchaseFactor buffetPurchaseTransactionItem, ClientSocketClass clientSocket, Card card)
        {
            InitializeComponent();

            prvClientSocket = clientSocket;

            prvViewModel = new NewBuffetPurchaseViewModel(buffetPurchaseTransactionItem, prvClientSocket, this, card);

            DataContext = prvViewModel;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The socket is passed in from outside this window, so removing these handlers stops
            // it from calling into this window's view model after the window closes.
            prvClientSocket.EditBuffetPurchaseTransactionCompleted -= prvViewModel.PrvClientSocket_EditBuffetPurchaseTransactionCompleted;
            prvClientSocket.InsertBuffetPurchaseTransactionCompleted -= prvViewModel.PrvClientSocket_InsertBuffetPurchaseTransactionCompleted;
            prvClientSocket.GetPurchaseTransactionDetailsListCompleted -= prvViewModel.PrvClientSocket_GetPurchaseTransactionDetailsListCompleted;

            base.OnClosing(e);
        }

        private void uxPurchasedItemsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Deselection raises this event with an empty AddedItems, so scrolling happens only
            // when an item is newly selected.
            if (e.AddedItems.Count > 0)
            {
                (sender as ListView).ScrollIntoView(e.AddedItems[0]);
            }
        }

        private void uxItemCountTextBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {

                // When Return is pressed, focus moves on to the next control first, and only then
                // does Add run.
                TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);

                UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;
                if (keyboardFocus != null)
                {
                    keyboardFocus.MoveFocus(tRequest);
                }

                prvViewModel.Add();

                // Marking the event handled stops Return from being routed any further.
                e.Handled = true;
            }
        }

        private void uxBuffetItemsCombobox_Initialized(object sender, EventArgs e)
        {
            ComboBox comboBoxInstane = sender as ComboBox;
            // The drop-down opens as soon as the control is created, so an item can be picked
            // without clicking first.
            comboBoxInstane.IsDropDownOpen = true;
            comboBoxInstane.Focus();
        }

        private void uxItemCountTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox senderInstance = sender as TextBox;

            if (senderInstance != null)
            {
                // Selecting the whole count means that typed digits replace the old value instead
                // of being added to it.
                senderInstance.SelectAll();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button senderButton = sender as Button;
            // A click on the button opens that button's own context menu.
            senderButton.ContextMenu.IsOpen = true;
        }

        private void SearchableComboBox_Initialized(object sender, EventArgs e)
        {
            SearchableComboBox comboBoxInstane = sender as SearchableComboBox;
            comboBoxInstane.Focus();
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Any left-button release on the window closes every row's popup and hides its
            // display-name text.
            foreach (var item in prvViewModel.PurchasedItems)
            {
                item.SearchableComboBoxInstance.PopupIsOpen = false;
                item.SearchableComboBoxInstance.uxDisplayNameTextBlock.Visibility = Visibility.Collapsed;
            }
        }

        private void SearchableComboBox_LostMouseCapture(object sender, MouseEventArgs e)
        {
            FrameworkElement keyboardParentControl = Keyboard.FocusedElement as FrameworkElement;

            //Find Parent Control
            int currRecursionCount = 8;
            // Walks up the logical parents of the focused element, at most 8 steps, and stops
            // early at null. For example, if the combo box is 3 levels above the focused text box,
            // the loop runs 3 times. A combo box more than 8 levels up is not found, so the else
            // branch closes every popup.
            while (!(keyboardParentControl is SearchableComboBox) && currRecursionCount > 0 && keyboardParentControl != null)
            {
                keyboardParentControl = keyboardParentControl.Parent as FrameworkElement;
                currRecursionCount--;
            }

            if (keyboardParentControl is SearchableComboBox)
            {
                //FoundParentControl
                SearchableComboBox currElement = keyboardParentControl as SearchableComboBox;
                // Rows are matched by ControlID. If no row matches, FirstOrDefault returns null
                // and the selection is cleared.
                PurchasedItemsViewModel selectedItemViewModel = prvViewModel.PurchasedItems.Where(n => n.SearchableComboBoxInstance.ControlID == currElement.ControlID).FirstOrDefault();
                prvViewModel.SelectedPurchaseItem = selectedItemViewModel;

                //Close Other Comboboxes
                foreach (var item in prvViewModel.PurchasedItems)
                {
                    // Every row except the focused one has its popup closed, so only one stays
                    // open.
                    if (item.SearchableComboBoxInstance.ControlID != currElement.SearchableComboBoxInstance.ControlID)
                    {
                        item.SearchableComboBoxInstance.PopupIsOpen = false;
                        item.SearchableComboBoxInstance.uxDisplayNameTextBlock.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                //Could Not Find The Parent Control !!! : 
                //Close All Comboboxes
                foreach (var item in prvViewModel.PurchasedItems)
                {
                    item.SearchableComboBoxInstance.PopupIsOpen = false;
                    item.SearchableComboBoxInstance.uxDisplayNameTextBlock.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void uxItemCountTextBox_LostMouseCapture(object sender, MouseEventArgs e)
        {
            //Close All Comboboxes
            foreach (var item in prvViewModel.PurchasedItems)
            {
                // Capturing the mouse in the count box closes every popup, including the popup on
                // the box's own row.
                item.SearchableComboBoxInstance.PopupIsOpen = false;
                item.SearchableComboBoxInstance.uxDisplayNameTextBlock.Visibility = Visibility.Collapsed;
            }
        }
    }
}
