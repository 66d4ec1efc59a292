/*
 * Code-behind for the main window: it builds the window's visuals, then sets a view model tied to
 * this window as the data context.
 */
using System.Windows;
using Minolin.Core.ParkingManagement.UI.ViewModel;

namespace Minolin.Core.ParkingManagement.UI;

public partial class MainWindow : Window
{
    public MainWindowViewModel ViewModel { get; }

    public MainWindow()
    {
        InitializeComponent();
        ViewModel = new MainWindowViewModel(this);
        DataContext = ViewModel;
    }
}
