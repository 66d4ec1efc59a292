/*
 * Code-behind for the export dialog. It hands itself to its view model, and that view model fills
 * the exposed ExportTraffic object with the chosen dates before setting DialogResult.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Talrilia.Fingerprint
{
    /// <summary>
    /// Interaction logic for ExportTrafficWindow.xaml
    /// </summary>
    public partial class ExportTrafficWindow : Window
    {

        #region Constructor
        public ExportTrafficWindow()
        {
            InitializeComponent();
            DataContext = new ExportTrafficViewModel(this);
        }
        #endregion

        #region Public
        /// <summary>
        /// Created once with the window. A caller can read the chosen date range here after the
        /// dialog returns true.
        /// </summary>
        public ExportTraffic PeriodDataEntity { get; } = new ExportTraffic();
        #endregion

    }
}
