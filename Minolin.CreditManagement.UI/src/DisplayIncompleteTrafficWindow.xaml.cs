/*
 * Window that passes itself to the constructor of a DisplayIncompleteTrafficViewModel and then
 * sets that view model as its DataContext; the code-behind holds no other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for DisplayIncompleteTrafficWindow.xaml
    /// </summary>
    public partial class DisplayIncompleteTrafficWindow : Window
    {
        public DisplayIncompleteTrafficWindow()
        {
            InitializeComponent();
            DisplayIncompleteTrafficViewModel displayIncompleteTrafficViewModel =
                new DisplayIncompleteTrafficViewModel(this);
            DataContext = displayIncompleteTrafficViewModel;
        }
    }
}
