/*
 * Delegate signature for events whose handlers receive CancellableEventArgs.
 */
namespace Solmevel.Silverlight.Controls
{
    public delegate void CancellableEventHandler(object sender, CancellableEventArgs e);
}
