/*
 * Appends PDU fields to a StringBuilder supplied by the caller, as hex text. Each method writes
 * one kind of field and returns the writer so calls can be chained. Output follows call order,
 * with no separators.
 */
using System.Text;

namespace Minolin.Core.SDK.SMS;

public class GsmStringWriter
{
    private readonly StringBuilder prvBuffer;

    /// <summary>
    /// Initializes a new Gsm hex writer
    /// </summary>
    public GsmStringWriter(StringBuilder buffer)
    {
        prvBuffer = buffer;
    }

    /// <summary>
    /// Converts specified byte ro a hex string
    /// </summary>
    public GsmStringWriter WriteByte(byte b)
    {
        // Convert.ToString gives lowercase hex without padding, so 10 becomes "a" and is written
        // as "0a"; every byte takes exactly two characters.
        var hex = Convert.ToString(b, 16);
        if (hex.Length == 1)
            prvBuffer.Append('0');
        prvBuffer.Append(hex);
        return this;
    }

    public GsmStringWriter WriteBytes(byte[] bytes, bool reverse)
    {
        for (var i = reverse ? bytes.Length - 1 : 0;
             reverse ? i >= 0 : i < bytes.Length;
             i += (reverse ? -1 : 1))
            WriteByte(bytes[i]);
        return this;
    }


    /// <summary>
    /// Writes specified number in gsm format
    /// </summary>
    public GsmStringWriter WriteNumber(string number)
    {
        foreach (var c in Gsm7Utility.ToGsmNumber(number))
            prvBuffer.Append(c);
        return this;
    }

    /// <summary>
    /// Writes specified data in Gsm7 format
    /// </summary>
    public GsmStringWriter WriteGsm7Encoding(string data, byte bitIndex)
    {
        foreach (var b in Gsm7Utility.ToGsm7Encoding(data, bitIndex))
            WriteByte(b);
        return this;
    }

    public GsmStringWriter WriteGsm8Encoding(string data)
    {
        var bytes = Encoding.UTF8.GetBytes(data);
        foreach (var b in bytes)
            WriteByte(b);

        return this;
    }


    public GsmStringWriter WriteUcs2Encoding(string data)
    {
        var bytes = Encoding.BigEndianUnicode.GetBytes(data);
        foreach (var b in bytes)
            WriteByte(b);

        return this;
    }


    /// <summary>
    /// Writes specified date time
    /// </summary>
    public GsmStringWriter WriteTiemStamp(DateTime timeStamp)
    {
        // Years before 2000 keep two digits counted from 1900, others from 2000: 1999 gives 99 and
        // 2024 gives 24. ReadTimeStamp maps values below 50 to the 2000s, so only years 1950 to
        // 2049 read back unchanged.
        var dd = new[]
        {
            (byte)(timeStamp.Year < 2000 ? timeStamp.Year - 1900 : timeStamp.Year - 2000),
            (byte)timeStamp.Month,
            (byte)timeStamp.Day,
            (byte)timeStamp.Hour,
            (byte)timeStamp.Minute,
            (byte)timeStamp.Second,
            (byte)(TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes / 15)
        };

        // The last field counts 15-minute steps of the machine's standard UTC offset, not the
        // offset of timeStamp, and BaseUtcOffset leaves out daylight saving; UTC+3:30 gives 14.
        prvBuffer.Append(
            Gsm7Utility.ToArray(
                Gsm7Utility.ToGsmNumber(
                    Gsm7Utility.ToNumberChars(dd, 10)), 14));

        return this;
    }
}
