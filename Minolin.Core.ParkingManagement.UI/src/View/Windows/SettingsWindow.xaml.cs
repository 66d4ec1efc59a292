/*
 * Code-behind for the settings dialog. It creates the view model with the busy indicator and maps
 * the view model's CloseWindow event to the dialog result. It also handles a checkbox that sets
 * the PriceType flag on every daily price entry at once: checking sets each entry to true, and
 * unchecking sets each to false.
 */
using Minolin.Core.ParkingManagement.UI.View.UserControls;
using Minolin.Core.ParkingManagement.UI.View.Windows;
using Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View.Windows
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public SettingWindowViewModel ViewModel { get; set; }
        public SettingsWindow()
        {
            InitializeComponent();
            ViewModel = new SettingWindowViewModel(BusyIndicator);
            this.DataContext = ViewModel;
            ViewModel.CloseWindow += ViewModel_Close;
        }

        private void ViewModel_Close(object? sender, Classes.DialogEventArgs e)
        {
            this.DialogResult = e.State;
        }

        protected override void OnClosed(EventArgs e)
        {
            ViewModel.CloseWindow -= ViewModel_Close;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // If DailyPrices is null, the lifted comparison with a null count is false, so the
            // loop never runs. With three entries, i runs from 0 to 2 and clears each one.
            for (int i = 0; i < ViewModel.DailyPrices?.Count; i++)
            {
                ViewModel.DailyPrices[i].PriceType = false;
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < ViewModel.DailyPrices?.Count; i++)
            {
                // Each entry is set one by one through the same index. An empty list leaves
                // nothing to change.
                ViewModel.DailyPrices[i].PriceType = true;
            }
        }
    }
}
