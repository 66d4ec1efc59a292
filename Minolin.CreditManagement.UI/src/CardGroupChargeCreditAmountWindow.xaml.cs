/*
 * Modal dialog that asks for a charge amount. It creates its own view model as DataContext and
 * exposes it through the public prvViewModel field. OK closes with DialogResult true only when
 * Amount has a value; otherwise a warning is shown and the dialog stays open. Cancel closes with
 * false.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for CardGroupChargeCreditAmountWindow.xaml
    /// </summary>
    public partial class CardGroupChargeCreditAmountWindow : Window
    {
        public CardGroupChargeCreditAmountViewModel prvViewModel;
        public CardGroupChargeCreditAmountWindow()
        {
            InitializeComponent();
            prvViewModel = new CardGroupChargeCreditAmountViewModel();
            this.DataContext = prvViewModel;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Only null is refused, so an amount of 0 is accepted.
            if (prvViewModel.Amount == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا مبلغ شارژ را وارد نمایید", "", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, GetWindow(this));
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
