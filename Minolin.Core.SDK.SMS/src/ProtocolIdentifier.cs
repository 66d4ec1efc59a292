/*
 * Protocol identifier byte values; SmsSubmit writes and reads these as one byte.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum ProtocolIdentifier : byte
    {
        Default = 0x00,
        Telex = 0x01,
        Group3Telefax = 0x02,
        Group4Telefax = 0x03
    }
}
