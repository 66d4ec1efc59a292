/*
 * Delegate signature for handlers of events carrying DataRequestEventArgs.
 */
namespace Solmevel.Silverlight.Controls
{
    public delegate void DataRequestEventHandler(object sender, DataRequestEventArgs e);
}
