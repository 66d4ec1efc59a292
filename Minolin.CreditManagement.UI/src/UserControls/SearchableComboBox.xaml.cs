using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI.UserControls
{
    /// <summary>
    /// The item picker of a purchase row: a search box whose list (the row's ListBoxSourceItems,
    /// filtered by SearchText) opens in a popup. The control hands itself to the row through
    /// SearchableComboBoxInstance; ControlID tells the rows' pickers apart.
    /// </summary>
    public partial class SearchableComboBox : UserControl
    {
        public static readonly DependencyProperty PopupIsOpenProperty =
            DependencyProperty.Register("PopupIsOpen", typeof(bool), typeof(SearchableComboBox), new PropertyMetadata(false));

        public static readonly DependencyProperty SearchableComboBoxInstanceProperty =
            DependencyProperty.Register("SearchableComboBoxInstance", typeof(SearchableComboBox), typeof(SearchableComboBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public SearchableComboBox()
        {
            InitializeComponent();
            // Set once the bindings are in place, so that the row receives it.
            Loaded += (sender, e) => SearchableComboBoxInstance = this;
        }

        public int ControlID { get; set; }

        public bool PopupIsOpen
        {
            get { return (bool)GetValue(PopupIsOpenProperty); }
            set { SetValue(PopupIsOpenProperty, value); }
        }

        public SearchableComboBox SearchableComboBoxInstance
        {
            get { return (SearchableComboBox)GetValue(SearchableComboBoxInstanceProperty); }
            set { SetValue(SearchableComboBoxInstanceProperty, value); }
        }

        private void uxSearchTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            PopupIsOpen = true;
        }

        private void uxItemsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PopupIsOpen = false;
            uxDisplayNameTextBlock.Visibility = Visibility.Visible;
        }
    }
}
