/*
 * Type of number values 0 to 7 in a byte, with Reserved taking the top value.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum NumberType : byte
    {
        Unknown = 0x00,
        International = 0x01,
        National = 0x02,
        NetworkSpecific = 0x03,
        Subscriber = 0x04,
        Alphanumeric = 0x05,
        Abbreviated = 0x06,
        Reserved = 0x07
    }
}
