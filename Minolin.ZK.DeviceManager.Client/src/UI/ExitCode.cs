/*
 * Names process exit codes: Success is 0 and the rest follow in order from 1 to 9.
 */
namespace Minolin.ZK.DeviceManager.Client.UI
{
    public enum ExitCode
    {
        Success,
        IncorrectParameter,
        ServiceNotFound,
        InvalidCommand,
        UnknownError,
        Permission,
        InvalidOperation,
        AlreadyStopped,
        AlreadyStarted,
        AlreadyPaused,
    }
}
