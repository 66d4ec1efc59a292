/*
 * Represents the service center address, whose length byte counts octets, including the type byte,
 * rather than digits. Load and Save accept only ISDN numbers of unknown or international type.
 * Length gives the size of the whole field in octets, with the length byte included.
 */
namespace Minolin.Core.SDK.SMS;

public class SmscAddress : GsmAddress
{
    public static SmscAddress InitializeToIrancell(SmscAddress s)
    {
        s.InitializeToInternationalNumber("+989350080921");
        return s;
    }

    public static SmscAddress IRMCI => null;

    public override void Save(GsmStringWriter dataWriter)
    {
        base.Save(dataWriter);
        if (AddressType.NumberingPlan != NumberingPlan.Isdn
            || (AddressType.NumberType != NumberType.Unknown
                && AddressType.NumberType != NumberType.International))
            throw new NotSupportedException();
    }


    public override void Load(GsmStringReader dataReader)
    {
        base.Load(dataReader);
        if (AddressType.NumberingPlan != NumberingPlan.Isdn
            || (AddressType.NumberType != NumberType.Unknown
                && AddressType.NumberType != NumberType.International))
            throw new NotSupportedException();
    }


    protected override int GetAddressLength(byte data)
    {
        switch (AddressType.NumberType)
        {
            // The octets after the type byte hold two digits each: a length byte of 7 gives (7 -
            // 1) * 2 = 12 digit slots.
            case NumberType.Unknown or NumberType.International
                when AddressType.NumberingPlan == NumberingPlan.Isdn:
                return (data - 1) * 2;
        }

        return data;
    }


    protected override byte SetAddressLength(int length)
    {
        switch (AddressType.NumberType)
        {
            case NumberType.Unknown
                when AddressType.NumberingPlan == NumberingPlan.Isdn:
                return (byte)(length / 2 + (length % 2) + 1);
            // Drops the plus sign, halves the digit count rounding up and adds the type octet:
            // "+12345" has 5 digits, so 2 + 1 + 1 = 4.
            case NumberType.International
                when AddressType.NumberingPlan == NumberingPlan.Isdn:
                length--;
                return (byte)(length / 2 + (length % 2) + 1);
        }

        return (byte)length;
    }

    public int Length
    {
        get
        {
            var length = 0;
            switch (AddressType.NumberType)
            {
                case NumberType.Unknown or NumberType.International:
                    // Adds one octet for the length byte itself, so "+12345" spans 5 octets; a
                    // plan other than ISDN leaves 0.
                    if (AddressType.NumberingPlan == NumberingPlan.Isdn)
                        length = SetAddressLength(Data.Length) + 1;
                    break;
                default:
                    throw new NotSupportedException();
            }

            return length;
        }
    }
}
