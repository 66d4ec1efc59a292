/*
 * Four indication modes, 0 to 3, which SmsReciveSetting uses as its first field.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum SmsIndicationMode : int
    {
        Buffer = 0,
        DiscardAndFoward = 1,
        BufferAndForward = 2,
        Forward = 3
    }
}
