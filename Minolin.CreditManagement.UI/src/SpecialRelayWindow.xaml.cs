using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for SpecialRelayWindow.xaml
    /// </summary>
    public partial class SpecialRelayWindow : Window
    {
        #region Field
        SpecialRelayViewModel specialRelayViewModel;
        List<RelayDetailsDataModel> prvEditedRelayDetailsList;
        #endregion

        #region Constructor
        public SpecialRelayWindow(int relayId,int relayCount,List<RelayDetailsDataModel> originalRelayDetailsList,
            List<RelayDetailsDataModel> editedRelayDetailsList)
        { 
            InitializeComponent();
            prvEditedRelayDetailsList = editedRelayDetailsList ?? originalRelayDetailsList;
            specialRelayViewModel = new SpecialRelayViewModel(relayId, 
                relayCount, this, originalRelayDetailsList, editedRelayDetailsList);
            this.DataContext = specialRelayViewModel;
        }
        #endregion
        #region Private Function
        /// <summary>
        /// Compares the selected row's alias with every other row. A non-empty match warns and
        /// clears the selected alias. Empty aliases never count as duplicates.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            foreach (var item in specialRelayViewModel.RelayDetailsList)
            {
                if (!string.IsNullOrEmpty(item.Alias) && specialRelayViewModel.SelectedRelayDetail.Alias == item.Alias &&
                    specialRelayViewModel.SelectedRelayDetail.RelayIndex != item.RelayIndex)
                {
                    MessageBox.Show("شرح نمی تواند تکراری باشد!", "اخطار", MessageBoxButton.OK, MessageBoxImage.Warning);
                    specialRelayViewModel.SelectedRelayDetail.Alias = "";
                }
            }
        }
        #endregion
        #region Public Function
        /// <summary>
        /// The edited list is the output when the dialog was saved; a cancelled or closed dialog
        /// hands back the edited list it was given (an existing device's original
        /// list when it was given none). Returns the dialog result.
        /// </summary>
        public bool? ShowDialog(out List<RelayDetailsDataModel> relayDetailsList)
        {
            var result = base.ShowDialog();

            // Read after the dialog closes, so Save must fill the list before it sets DialogResult.
            relayDetailsList = result == true ? specialRelayViewModel.EditedRelayDetailsList : prvEditedRelayDetailsList;

            return result;
        }
        #endregion
    }
}
