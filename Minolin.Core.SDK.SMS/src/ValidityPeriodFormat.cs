/*
 * Two-bit validity period format codes, kept at first-octet indices 3–4.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum ValidityPeriodFormat : byte
    {
        NotPresent = 0x00,
        Enhanced = 0x01,
        Relative = 0x02,
        Absolute = 0x03
    }
}
