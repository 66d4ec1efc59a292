/*
 * Default button choices, where Second is an alias equal to Button2.
 */
namespace Solmevel.Silverlight.Controls
{
    public enum MessageBoxDefaultButton
    {
        Button1,
        Button2,
        Button3,
        Second = Button2
    }
}
