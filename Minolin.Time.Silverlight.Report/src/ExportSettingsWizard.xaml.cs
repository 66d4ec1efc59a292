/*
 * Settings page of the export wizard that edits the ExtendExportTemplate passed in and binds it as
 * DataContext once the control has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ReportServiceReference;
namespace Minolin.Time.Silverlight.Report
{
    /// <summary>
    /// Interaction logic for ExportSettingWizard.xaml
    /// </summary>
    public partial class ExportSettingWizard : UserControl
    {
        private ExtendExportTemplate prvExtendExport;
        private Solmevel.Silverlight.Markup.ItemConverter prvDateFormatTypeConverter;
        private Solmevel.Silverlight.Markup.ItemConverter prvTimeFormatTypeConverter;
        public ExportSettingWizard(ExtendExportTemplate extend)
        {
            InitializeComponent();

            prvExtendExport = extend;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Both converters are declared in this control's resources and take their Source lists
            // from the template object; they are set before DataContext so bindings are first
            // evaluated against the template's own time and date format types.
            prvTimeFormatTypeConverter = this.Resources["TimeFormatTypeConverter"] as Solmevel.Silverlight.Markup.ItemConverter;
            prvDateFormatTypeConverter = this.Resources["DateFormatTypeConverter"] as Solmevel.Silverlight.Markup.ItemConverter;

            prvTimeFormatTypeConverter.Source = this.prvExtendExport.TimeFormatTypes;
            prvDateFormatTypeConverter.Source = this.prvExtendExport.DateFormatTypes;

            this.DataContext = prvExtendExport;
        }
    }
}
