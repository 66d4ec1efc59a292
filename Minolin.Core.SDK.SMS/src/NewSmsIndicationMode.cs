/*
 * Four choices for how new message arrival is indicated, 0 to 3.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum NewSmsIndicationMode : int
    {
        NoIndication = 0,
        IndicateIfStored = 1,
        IndicateDirectlyExceptClass2 = 2,
        IndicateClass3Directly = 3
    }
}
