/*
 * Code-behind for a settings dialog. A SettingWindowViewModel built around the BusyIndicator
 * becomes the DataContext, its CloseWindow event sets DialogResult, and two checkbox handlers copy
 * the box's state onto every daily price.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class SettingsWindow : Window
{
    public SettingWindowViewModel ViewModel { get; set; }
    public SettingsWindow()
    {
        InitializeComponent();

        ViewModel = new SettingWindowViewModel(BusyIndicator);
        DataContext = ViewModel;

        ViewModel.CloseWindow += ViewModel_Close;
    }
    private void ViewModel_Close(object? sender, DialogEventArgs e)
    {
        DialogResult = e.State;
    }

    protected override void OnClosed(EventArgs e)
    {
        ViewModel.CloseWindow -= ViewModel_Close;
    }

    private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
        // When DailyPrices is null, the lifted comparison i < null is false, so the loop does
        // nothing; otherwise every item's PriceType becomes false.
        for (int i = 0; i < ViewModel.DailyPrices?.Count; i++)
        {
            var item = ViewModel.DailyPrices[i];
            item.PriceType = false;
        }
    }

    private void CheckBox_Checked(object sender, RoutedEventArgs e)
    {
        for (int i = 0; i < ViewModel.DailyPrices?.Count; i++)
        {
            var item = ViewModel.DailyPrices[i];
            item.PriceType = true;
        }
    }
}
