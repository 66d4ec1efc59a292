/*
 * Code-behind for the main window. After loading its XAML, it creates a MainWindowViewModel that
 * holds a reference back to this window and uses it as the binding context.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Talrilia.Fingerprint
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

    #region Constructor
        public MainWindow()
        {
            InitializeComponent();
            MainWindowViewModel viewModel = new MainWindowViewModel(this);
            DataContext = viewModel;
        }
    #endregion

    }
}
