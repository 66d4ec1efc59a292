/*
 * Selects one of three password window modes: authenticate, change password or first time.
 */
namespace Minolin.ZK.DeviceManager.Client.UI
{
    public enum PasswordWindowType
    {
        Authenticate,
        ChangePassword,
        FirstTime,
    }
}
