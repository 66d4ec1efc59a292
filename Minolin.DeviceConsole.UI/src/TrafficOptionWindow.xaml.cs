/*
 * Code-behind for a modal dialog that collects traffic-download options into a
 * TrafficOptionWindowViewModel. The caller reads ViewModel after the dialog returns.
 */
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Markup;
using System.Linq;
using System.Windows;
namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for TrafficOptionWindow.xaml
    /// </summary>
    public partial class TrafficOptionWindow : Window
    {
        public TrafficOptionWindowViewModel ViewModel
        {
            get;
            private set;
        }

        public TrafficOptionWindow()
        {
            // InitializeComponent must run first, because the combo box and its XAML ItemsSource
            // do not exist before it. If ItemsSource is null or empty, Cast or First throws here.
            InitializeComponent();

            this.ViewModel = new TrafficOptionWindowViewModel();
            this.ViewModel.SelectedTrafficType = Enumerable.Cast<Minolin.Presentation.Markup.NameIDPair>(this.uxTrafficTypeComboBox.ItemsSource).First();

            // DataContext is assigned only after the default selection is made, so the bindings
            // start from a view model that already has a traffic type.
            this.DataContext = this.ViewModel;
        }

        private void uxCancelButten_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, and ShowDialog then
            // returns this value.
            this.DialogResult = false;
        }

        private void uxOKButten_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

    }
}
