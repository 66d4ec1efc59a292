/*
 * Hosts the special relay settings dialog for one item: it builds a view model from the original
 * and edited card lists, binds it, and mirrors grid selection into relay checked states. The view
 * model lives in a static field, so each new window replaces the one shared by all instances.
 * ShowDialog reads the resulting item cards from that view model after the window closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for SpecialRelaySettingsWindow.xaml
    /// </summary>
    public partial class SpecialRelaySettingsWindow : Window
    {
        public static SpecialRelaySettingsViewModel specialRelaySettingsViewModel;

        public SpecialRelaySettingsWindow(List<ItemCardsDataModel> originalItemCardsList, List<ItemCardsDataModel> editedItemCardsList, int? itemId, string itemName)
        {
            InitializeComponent();

            specialRelaySettingsViewModel = new SpecialRelaySettingsViewModel(this, originalItemCardsList, editedItemCardsList, itemId, itemName);
            this.DataContext = specialRelaySettingsViewModel;
            
            specialRelaySettingsViewModel.WindowTitle = " تنظیمات ویژه رله های آیتم" + itemName + " ";

            // SelectedRelays starts empty on each open; DataGrid_SelectionChanged adds entries to
            // it and removes them.
            specialRelaySettingsViewModel.SelectedRelays = new Solmevel.Presentation.ObservableCollection<RelayDetailsViewModel>();
        }


        /// <summary>
        /// Blocks until the window closes, then hands back outItemCards from the view model. It
        /// returns true whatever the base dialog result was.
        /// </summary>
        public bool? ShowDialog(out List<ItemCardsDataModel> itemCards)
        {
            base.ShowDialog();
            itemCards = specialRelaySettingsViewModel.outItemCards;
            return true;
        }

        /// <summary>
        /// Only the first added or removed item is handled. Additions are checked first, then
        /// removals, so a change with both handles each.
        /// </summary>
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                var rddm = ((RelayDetailsViewModel)e.AddedItems[0]);
                // Rows with DisableRelayEdit set are ignored: they are neither checked nor
                // tracked.
                if (rddm.DisableRelayEdit == false)
                {
                    rddm.RelayChecked = true;
                    // The matching entry in RelayDetailsList is found by RelayId and RelayIndex.
                    // One must exist, since a null from FirstOrDefault would throw here.
                    specialRelaySettingsViewModel.RelayDetailsList
                        .Where(n => n.RelayId == rddm.RelayId && n.RelayIndex == rddm.RelayIndex)
                        .FirstOrDefault().RelayChecked = true;

                    specialRelaySettingsViewModel.SelectedRelays.Add(rddm);
                }
            }
            if (e.RemovedItems.Count > 0)
            {
                var rddm = ((RelayDetailsViewModel)e.RemovedItems[0]);
                if (rddm.DisableRelayEdit == false)
                {
                    specialRelaySettingsViewModel.RelayDetailsList
                        .Where(n => n.RelayId == rddm.RelayId && n.RelayIndex == rddm.RelayIndex)
                        .FirstOrDefault().RelayChecked = false;
                    // The tracked entry is matched by key rather than by reference, so a different
                    // instance with the same RelayId and RelayIndex is still removed.
                    var selectedItems = specialRelaySettingsViewModel.SelectedRelays
                        .Where(n => n.RelayId == rddm.RelayId && n.RelayIndex == rddm.RelayIndex)
                        .FirstOrDefault();
                    specialRelaySettingsViewModel.SelectedRelays.Remove(selectedItems);
                }
            }
        }
    }
}
