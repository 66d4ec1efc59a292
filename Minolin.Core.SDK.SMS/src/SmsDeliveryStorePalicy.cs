/*
 * Four delivery storage choices, 0 to 3, which SmsReciveSetting parses and writes.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum SmsDeliveryStorePalicy : int
    {
        NoDelivery = 0,
        DeliveryStoreAll = 1,
        DeliveryStoreClass2 = 2,
        DeliveryStoreCalss3 = 3
    }
}
