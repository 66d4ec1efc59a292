/*
 * Two-bit character set codes; SmsSubmit picks its encoder and length limit from these.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum CharSet : byte
    {
        Gsm7 = 0x00,
        Gsm8 = 0x01,
        Ucs2 = 0x02,
        Reserved = 0x03
    }
}
