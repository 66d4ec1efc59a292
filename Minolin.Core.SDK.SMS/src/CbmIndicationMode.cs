/*
 * Two indication choices for CBM messages, valued 0 and 2.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum CbmIndicationMode : int
    {
        NoIndication = 0,
        IndicateDirectly = 2
    }
}
