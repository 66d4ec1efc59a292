/*
 * Delegate types for property-changing and sub-property-changed events, each taking sender and
 * arguments.
 */
namespace Solmevel.Silverlight
{
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
    public delegate void SubPropertyChangedEventHandler(object sender, SubPropertyChangedEventArgs e);
}
