/*
 * Callback type that receives one log message and its SystemLogType severity.
 */
namespace Minolin.Sdk.Welnebex
{
    public delegate void SystemLog(string log, SystemLogType logType);
}
