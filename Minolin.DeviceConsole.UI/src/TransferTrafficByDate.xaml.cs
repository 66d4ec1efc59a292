/*
 * Asks for an optional date range and a flag, then closes with true unless both dates are set and
 * the end date comes before the start date. The caller reads the choices from the public ViewModel
 * field after the dialog closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Solmevel;
using Minolin.Presentation.Controls;
using Minolin.DeviceConsole.Resource.Properties;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for TransferTrafficByDate.xaml
    /// </summary>
    public partial class TransferTrafficByDate : Window
    {

        #region Fields

        /// <summary>
        /// Public so the opener can read DateFrom, DateTo and OnlyNonTransferredTraffic once the
        /// dialog returns.
        /// </summary>
        public TransferTrafficByDateViewModel ViewModel;

        #endregion
        #region constructor
	       public TransferTrafficByDate()
        {

            ViewModel = new TransferTrafficByDateViewModel();

            this.InitializeComponent();
	        this.DataContext = this.ViewModel;
        }
	    #endregion

        #region Methods
        private void uxTransferTrafficByDateButtun_Click(object sender, RoutedEventArgs e)
        {
            // Either date may be left empty for an open-ended range, and the order is checked only
            // when both are set. Example: from the 10th to the 9th shows a warning and keeps the
            // dialog open, while the same day for both dates passes.
            if (this.ViewModel.DateFrom != null && this.ViewModel.DateTo != null)
            {
                if (this.ViewModel.DateTo < this.ViewModel.DateFrom)
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                      Minolin.DeviceConsole.Resource.Properties.Resources.Err_InvalidData,
                      Minolin.DeviceConsole.Resource.Properties.Resources.Information,
                      MessageBoxFaButtons.OK,
                      MessageBoxFaIcon.Warning);
                    return;
                }
            }
            this.DialogResult = true;
        }

        private void uxCancel_click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion
    }

    public class TransferTrafficByDateViewModel : DataEntity
    {
        #region constructor

        public TransferTrafficByDateViewModel()
        {
        }

        #endregion

        #region Properties


        public DateTime? DateFrom { get { return GetValue<DateTime?>("DateFrom"); } set { SetValue("DateFrom", value); } }

        public DateTime? DateTo { get { return GetValue<DateTime?>("DateTo"); } set { SetValue("DateTo", value); } }

        /// <summary>
        /// This flag is not validated and is passed to the caller as it stands.
        /// </summary>
        public bool OnlyNonTransferredTraffic { get { return GetValue<bool>("OnlyNonTransferredTraffic"); } set { SetValue("OnlyNonTransferredTraffic", value); } }

        #endregion
    }
}
