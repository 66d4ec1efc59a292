/*
 * Read mode choice: 0 for normal, 1 to leave the status unchanged.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum RetrieveMessageMode : int
    {
        Normal = 0,
        NoStatusChange = 1
    }
}
