/*
 * Holds the data coding scheme byte in a struct, with the message class in bits 0–1, the character
 * set in bits 2–3, the class flag in bit 4, the compression flag in bit 5 and the coding group in
 * bits 6–7. The static presets start from a default value and set only the character set, leaving
 * the class, compression and group bits as they are.
 */
namespace Minolin.Core.SDK.SMS;

public struct DataCodingScheme
{
    private BitVector8 prvDataCodingScheme;

    public DataCodingScheme(byte value)
    {
        prvDataCodingScheme = value;
    }

    public static DataCodingScheme Gsm7
    {
        get { return new DataCodingScheme { Encoding = CharSet.Gsm7 }; }
    }

    public static DataCodingScheme Gsm8
    {
        get { return new DataCodingScheme { Encoding = CharSet.Gsm8 }; }
    }

    public static DataCodingScheme Ucs2
    {
        get { return new DataCodingScheme { Encoding = CharSet.Ucs2 }; }
    }

    public MessageClass? MessageClass
    {
        get
        {
            if (HasClass)
                return (MessageClass)prvDataCodingScheme[0, 1];
            return null;
        }
        set
        {
            // The setter does nothing unless HasClass is already true, so set HasClass first; a
            // null value reaches .Value and throws InvalidOperationException.
            if (HasClass)
                prvDataCodingScheme[0, 1] = (byte)value.Value;
        }
    }

    public CharSet Encoding
    {
        get => (CharSet)prvDataCodingScheme[2, 3];
        set => prvDataCodingScheme[2, 3] = (byte)value;
    }

    public bool HasClass
    {
        get => prvDataCodingScheme[4] && CodingGroup != CodingGroup.Reserved;
        set => prvDataCodingScheme[4] = value;
    }

    public bool IsCompressed
    {
        get => prvDataCodingScheme[5];
        set => prvDataCodingScheme[5] = value;
    }

    public CodingGroup CodingGroup
    {
        get => (CodingGroup)prvDataCodingScheme[6, 7];
        set
        {
            if (value == CodingGroup.Other)
                throw new NotSupportedException();
            prvDataCodingScheme[6, 7] = (byte)value;
        }
    }

    public byte Value => prvDataCodingScheme;
}
