/*
 * Three PIN state results numbered 0 to 2, with Ready as 0.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum ResponsePinCode : int
    {
        Ready = 0,
        SimPin = 1,
        SimPUK = 2,
    }
}
