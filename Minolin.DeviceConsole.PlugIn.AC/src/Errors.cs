/*
 * Numeric error codes, with PasswordToBig pinned to the value 1.
 */
namespace Minolin.DeviceConsole.PlugIn.AC
{
    public enum Errors
    {
        PasswordToBig = 1,
    }
}
