/*
 * Named signal levels whose numeric values rise from 1 to 30.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum SignalStrength : int
    {
        NoSignal = 0x01,
        Low = 0x09,
        Normal = 0x0F,
        Good = 0x13,
        Excellent = 30
    }
}
