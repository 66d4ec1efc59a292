/*
 * Delegate signature for handlers of events carrying ReportDataRequestEventArgs.
 */
namespace Solmevel.Silverlight.Controls
{
    public delegate void ReportDataRequestEventHandler(object sender, ReportDataRequestEventArgs e);
}
