/*
 * Four message class values, numbered 0 to 3 in a byte.
 */
namespace Minolin.Core.SDK.SMS
{

    public enum MessageClass : byte
    {
        FlashMessage = 0x00,
        MeSpecific = 0x01,
        SimSpecific = 0x02,
        TeSpecific = 0x03
    }
}
