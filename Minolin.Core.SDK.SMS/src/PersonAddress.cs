/*
 * Counts the length byte of a message address in digits, unlike SmscAddress, which counts octets.
 */
namespace Minolin.Core.SDK.SMS;

public class PersonAddress : GsmAddress
{
    protected override int GetAddressLength(byte data)
    {
        switch (AddressType.NumberType)
        {
            // Odd digit counts are rounded up to even so that ReadNumber accepts them: 5 digits
            // give 6.
            case NumberType.Unknown or NumberType.International or NumberType.Alphanumeric
                when AddressType.NumberingPlan == NumberingPlan.Isdn:
                return data + (data % 2);
        }

        return data;
    }


    protected override byte SetAddressLength(int length)
    {
        switch (AddressType.NumberType)
        {
            case NumberType.Unknown
                when AddressType.NumberingPlan == NumberingPlan.Isdn:
                return (byte)length;
            // The plus sign is not a digit, so "+12345" gives a length byte of 5.
            case NumberType.International
                when AddressType.NumberingPlan == NumberingPlan.Isdn:
                return (byte)(length - 1);
        }

        return (byte)length;
    }
}
