/*
 * Choices for deleting stored messages, either one index or whole groups.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum DeleteOption : int
    {
        Index = 0,
        AllRead = 1,
        AllReadUnsent = 2,
        AllReadSentUnsent = 3,
        All = 4
    }
}
