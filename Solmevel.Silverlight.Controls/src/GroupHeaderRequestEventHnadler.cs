/*
 * Delegate signature for handlers of events carrying GroupHeaderRequestEventArgs.
 */
namespace Solmevel.Silverlight.Controls
{
    public delegate void GroupHeaderRequestEventHnadler(object sender, GroupHeaderRequestEventArgs e);
}
