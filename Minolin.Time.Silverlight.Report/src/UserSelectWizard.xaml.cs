/*
 * Hosts a wizard control whose bindings read the export template passed to the constructor, which
 * becomes the data context once the control has loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Time.Silverlight.Report
{
    public partial class UserSelectWizard : UserControl
    {
        ExtendExportTemplate prvExtendExport;

        public UserSelectWizard(ExtendExportTemplate extend)
        {
            InitializeComponent();
            prvExtendExport = extend;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = prvExtendExport;
        }
    }
}
