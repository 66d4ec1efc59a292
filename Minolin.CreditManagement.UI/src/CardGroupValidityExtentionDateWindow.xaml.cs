/*
 * Modal dialog that asks for a new credit expiry date. It creates its own view model as
 * DataContext and exposes it through the public prvViewModel field. OK closes with DialogResult
 * true only when NewCreditExpireDate is set; otherwise a warning is shown and the dialog stays
 * open. Cancel closes with false.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for CardGroupValidityExtentionDateWindow.xaml
    /// </summary>
    public partial class CardGroupValidityExtentionDateWindow : Window
    {
        public CardGroupValidityExtentionDateViewModel prvViewModel;
        public CardGroupValidityExtentionDateWindow()
        {
            InitializeComponent();
            prvViewModel = new CardGroupValidityExtentionDateViewModel();
            this.DataContext = prvViewModel;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Only a missing date is refused; any date that is set is accepted without checking
            // its value.
            if (prvViewModel.NewCreditExpireDate == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا تاریخ انقضا جدید را وارد نمایید", "", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, GetWindow(this));
                return;
            }
            // Setting DialogResult closes a window opened with ShowDialog and returns true to its
            // caller.
            DialogResult = true;
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
