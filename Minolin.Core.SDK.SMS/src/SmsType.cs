/*
 * Two-bit message type values, kept at first-octet indices 0–1 by SmsFirstOctet.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum SmsType : byte
    {
        DeliverOrReport = 0x00,
        SubmitOrReport = 0x01,
        CommandOrStatusReport = 0x02,
        Reserved = 0x03
    }
}
