/*
 * Holds enums for the UI layer: process exit codes and the modes of the password window.
 */
namespace Minolin.ZK.DeviceManager.Server.UI
{
    public enum ExitCode
    {
        /// <summary>
        /// Zero signals success, and every other value names a specific failure.
        /// </summary>
        Success = 0,
        IncorrectParameter = 1,
        ServiceNotFound = 2,
        InvalidCommand = 3,
        UnknownError = 4,
        Permission = 5,
        InvalidOperation = 6,
        AlreadyStopped = 7,
        AlreadyStarted = 8,
        AlreadyPaused = 9
    }

    public enum PasswordWindowType
    {
        Authenticate,
        ChangePassword,
        FirstTime
    }
}
