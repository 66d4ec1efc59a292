/*
 * Base for GSM addresses read from and written to hex PDU text. Load reads a length byte and a
 * type byte, asks the subclass to turn the raw length into a digit count, then reads digits or GSM
 * 7-bit text depending on the number type. Save checks Data against a regex and writes the same
 * three parts. Subclasses differ only in how the length byte is counted, through GetAddressLength
 * and SetAddressLength.
 */
using System.Text.RegularExpressions;

namespace Minolin.Core.SDK.SMS;

public abstract class GsmAddress
{
    /// <summary>
    /// International numbers are a plus sign and 3 to 12 digits; local numbers are 2 to 11 digits
    /// with no sign.
    /// </summary>
    private static readonly Regex InternationalNumber = new("^\\+[0-9]{3,12}$");
    private static readonly Regex LocalNumber = new("^[0-9]{2,11}$");
    private readonly byte[] prvBuffer = new byte[32];

    protected abstract int GetAddressLength(byte data);

    protected abstract byte SetAddressLength(int length);

    public AddressType AddressType { get; set; }

    public string Data { get; set; }


    public virtual void Load(GsmStringReader dataReader)
    {
        var rawLength = dataReader.ReadByte();
        AddressType = new AddressType(dataReader.ReadByte());
        // AddressType is assigned before this call because both subclass overrides branch on it.
        // For number types the result must be even, since ReadNumber rejects odd lengths.
        var length = GetAddressLength(rawLength);

        switch (AddressType.NumberType)
        {
            case NumberType.Unknown
                when AddressType.NumberingPlan == NumberingPlan.Isdn:

                Data = dataReader.ReadNumber(length);
                break;
            case NumberType.International
                when AddressType.NumberingPlan == NumberingPlan.Isdn:

                Data = "+" + dataReader.ReadNumber(length);
                break;
            case NumberType.Alphanumeric:
                Data = dataReader.ReadGsm7Encoded(length, 0);
                break;
            default:
                throw new NotSupportedException();
        }
    }


    public virtual void Save(GsmStringWriter dataWriter)
    {
        switch (AddressType.NumberType)
        {
            case NumberType.Unknown
                when AddressType.NumberingPlan == NumberingPlan.Isdn:

                if (!LocalNumber.IsMatch(Data))
                    throw new InvalidDataException();

                dataWriter.WriteByte(SetAddressLength(Data.Length));
                dataWriter.WriteByte(AddressType.Value);
                dataWriter.WriteNumber(Data);
                break;
            case NumberType.International
                when AddressType.NumberingPlan == NumberingPlan.Isdn:

                if (!InternationalNumber.IsMatch(Data))
                    throw new InvalidDataException();

                dataWriter.WriteByte(SetAddressLength(Data.Length));
                dataWriter.WriteByte(AddressType.Value);
                // The plus sign is dropped before the digits are written, while SetAddressLength
                // was given the length with the sign, so subclasses subtract it.
                dataWriter.WriteNumber(Data.Substring(1));
                break;
            case NumberType.Alphanumeric:
                // For alphanumeric addresses the length byte comes from the GSM 7-bit byte count
                // of Data rather than from its character count.
                dataWriter.WriteByte(SetAddressLength(Gsm7Utility.GetByteCount(Data, 0)));
                dataWriter.WriteByte(AddressType.Value);
                dataWriter.WriteGsm7Encoding(Data, 0);
                break;
            default:
                throw new NotSupportedException();
        }
    }


    public void InitializeToInternationalNumber(string number)
    {
        if (!InternationalNumber.IsMatch(number))
            throw new ArgumentException("Number must be international number format");

        AddressType = AddressType.International;
        Data = number;
    }

    public void InitializeToLocalNumber(string number)
    {
        if (!LocalNumber.IsMatch(number))
            throw new ArgumentException("Number must be local number");

        AddressType = AddressType.LocalNumber;
        Data = number;
    }

    public override string ToString()
    {
        return Data;
    }
}
