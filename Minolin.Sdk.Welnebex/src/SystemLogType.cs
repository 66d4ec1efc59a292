/*
 * Two severities for SystemLog messages: Error is zero, Info is one.
 */
namespace Minolin.Sdk.Welnebex
{
    public enum SystemLogType
    {
        Error = 0,
        Info = 1
    }
}
