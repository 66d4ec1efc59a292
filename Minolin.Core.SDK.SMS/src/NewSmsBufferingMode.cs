/*
 * Four buffering choices for new message indications, numbered 0 to 3.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum NewSmsBufferingMode : int
    {
        Buffer = 0,
        DiscardIfInUse = 1,
        BufferIfInUse = 2,
        Forward = 3
    }
}
