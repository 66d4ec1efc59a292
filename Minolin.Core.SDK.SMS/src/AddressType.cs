/*
 * Wraps the one-byte type of a GSM address in a BitVector8, with the numbering plan in bits 0–3
 * and the number type in bits 4–6. The static properties build ready-made ISDN types, and Value
 * returns the byte that is written to the PDU.
 */
namespace Minolin.Core.SDK.SMS;

public class AddressType
{
    private BitVector8 prvAddressType;

    public AddressType(byte value)
    {
        prvAddressType = value;
    }

    /// <summary>
    /// Initializes a new address type using specific cmdata
    /// </summary>
    public AddressType(NumberingPlan numberingPlan, NumberType numberType)
    {
        NumberingPlan = numberingPlan;
        NumberType = numberType;
        // Bit 7 of the type-of-address octet must be 1, so types built from parts set it here; the
        // byte constructor keeps whatever byte was read.
        prvAddressType[7] = true;
    }

    public static AddressType International
    {
        get { return new AddressType(NumberingPlan.Isdn, NumberType.International); }
    }

    public static AddressType NationalNumber
    {
        get { return new AddressType(NumberingPlan.Isdn, NumberType.National); }
    }

    public static AddressType LocalNumber
    {
        get { return new AddressType(NumberingPlan.Isdn, NumberType.Unknown); }
    }

    public static AddressType NetworkSpecific
    {
        get { return new AddressType(NumberingPlan.Isdn, NumberType.NetworkSpecific); }
    }


    public NumberingPlan NumberingPlan
    {
        get => (NumberingPlan)prvAddressType[0, 3];
        private set => prvAddressType[0, 3] = (byte)value;
    }

    public NumberType NumberType
    {
        get => (NumberType)prvAddressType[4, 6];
        private set => prvAddressType[4, 6] = (byte)value;
    }


    public byte Value => prvAddressType;
}
