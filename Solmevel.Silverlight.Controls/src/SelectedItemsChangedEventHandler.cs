/*
 * Delegate signature for handlers of events carrying SelectedItemsChangedEventArgs.
 */
namespace Solmevel.Silverlight.Controls
{
    public delegate void SelectedItemsChangedEventHandler(object sender, SelectedItemsChangedEventArgs e);
}
