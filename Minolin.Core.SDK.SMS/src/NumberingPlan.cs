/*
 * Numbering plan identifiers as byte values; some values in between, such as 2 and 7, have no
 * member, and Reserved is 0x0F.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum NumberingPlan : byte
    {
        Unknown = 0x00,
        Isdn = 0x01,
        Data = 0x03,
        Telex = 0x04,
        ServiceCenterSpecific1 = 0x05,
        ServiceCenterSpecific2 = 0x06,
        National = 0x08,
        Private = 0x09,
        Ermes = 0x0A,
        Reserved = 0x0F
    }
}
