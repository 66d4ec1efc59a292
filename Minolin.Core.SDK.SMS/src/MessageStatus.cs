/*
 * Stored message status filters numbered 0 to 3, with All as 4.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum MessageStatus : int
    {
        ReceivedUnread = 0,
        ReceivedRead = 1,
        StoredUnsent = 2,
        StoredSent = 3,
        All = 4
    }
}
