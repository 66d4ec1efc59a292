/*
 * Named address-type octet values for phone numbers, stored as int.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum AddressTypeEnum : int
    {
        Unknown = 0x81,
        National = 0xA1,
        International = 0x91,
        NetworkSpecific = 0xB1,
    }
}
