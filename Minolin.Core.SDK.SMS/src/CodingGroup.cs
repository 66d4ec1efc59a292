/*
 * Two-bit coding group values, numbered 0 to 3 in a byte.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum CodingGroup : byte
    {
        General = 0x00,
        AutoDelete = 0x01,
        Reserved = 0x02,
        Other = 0x03
    }
}
