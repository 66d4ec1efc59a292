using System.Collections.Generic;
using System.Text;

namespace Minolin.Core.SDK.SMS;

/// <summary>
/// Reads hex character and converts them to specific
/// </summary>
public class GsmStringReader
{
    private readonly IEnumerator<char> prvEnumerator;
    private readonly StringBuilder prvTempBuffer;
    private readonly byte[] prvTempByteBuffer;


    /// <summary>
    /// Initialize GsmStringReader
    /// </summary>
    public GsmStringReader(IEnumerable<char> data)
    {
        prvTempBuffer = new StringBuilder(200);
        prvTempByteBuffer = new byte[200];
        prvEnumerator = data.GetEnumerator();
    }

    /// <summary>
    /// Resets the reader and starts from beginning
    /// </summary>
    public void Reset()
    {
        // Reset relies on the enumerator supporting it; a string enumerator does, and
        // SmsBase.Parse depends on this to read the same PDU twice.
        prvEnumerator.Reset();
    }


    /// <summary>
    /// Reads hexed byte like 00-FF
    /// </summary>
    public byte ReadByte()
    {
        // Two hex characters are taken from the shared enumerator, so each call moves forward by
        // one octet.
        return Gsm7Utility.FromNumberChars(prvEnumerator, 2, 16).First();
    }

    /// <summary>
    /// Reads specified string length
    /// </summary>
    public string ReadString(int length)
    {
        var data = new char[length];

        for (var i = 0; i < length; i++)
        {
            if (!prvEnumerator.MoveNext())
                throw new InvalidOperationException("Ran out of sequence");
            data[i] = prvEnumerator.Current;
        }

        return new string(data);
    }

    /// <summary>
    /// Read specified number of bytes
    /// </summary>
    public string ReadNumber(int length)
    {
        // Semi-octet numbers come in digit pairs, so an odd length would split a byte; callers
        // round odd lengths up before they get here.
        if (length % 2 != 0)
            throw new ArgumentException("Length must be an even number");
        return GetString(this, Gsm7Utility.FromGsmNumber(prvEnumerator, length));
    }

    /// <summary>
    /// Reads gsm7 encoded data with specific bit offset
    /// </summary>
    public string ReadGsm7Encoded(byte bitOffset)
    {
        // Reads to the end of the input with no length limit, so the user data must be the last
        // field.
        return GetString(this,
            Gsm7Utility.FromGsm7Encoding(
                Gsm7Utility.FromNumberChars(prvEnumerator, 16), bitOffset));
    }

    /// <summary>
    /// Reads gsm8 encoded data
    /// </summary>
    public string ReadGsm8Encoded()
    {
        var size = LoadByteBuffer(this,
            Gsm7Utility.FromNumberChars(prvEnumerator, 16));

        // Only the bytes loaded by this call are decoded; anything left in the buffer from earlier
        // calls past size is ignored.
        return Encoding.UTF8.GetString(prvTempByteBuffer, 0, size);
    }


    /// <summary>
    /// Reads ucs2 encoded data
    /// </summary>
    public string ReadUcs2Encoded()
    {
        var size = LoadByteBuffer(this,
            Gsm7Utility.FromNumberChars(prvEnumerator, 16));

        return Encoding.BigEndianUnicode.GetString(prvTempByteBuffer, 0, size);
    }

    /// <summary>
    /// Reads specified length of bytes (normal byte like FF)
    /// </summary>
    public byte[] ReadBytes(int length, bool reverse)
    {
        // The length is in bytes, so twice as many hex characters are consumed.
        var data = Gsm7Utility.ToArray(Gsm7Utility.FromNumberChars(prvEnumerator, length * 2, 16), length);
        if (reverse)
            Array.Reverse(data);
        return data;
    }

    /// <summary>
    /// Reads specific bytes gsm7 encoded
    /// </summary>
    public string ReadGsm7Encoded(int length, byte bitOffset)
    {
        return GetString(this,
            Gsm7Utility.FromGsm7Encoding(
                Gsm7Utility.FromNumberChars(prvEnumerator, length, 16), bitOffset));
    }

    public DateTime ReadTimeStamp()
    {
        // Seven octets in swapped-nibble decimal form: year, month, day, hour, minute, second and
        // zone in quarter hours.
        var dd = Gsm7Utility.ToArray(Gsm7Utility.FromNumberChars(Gsm7Utility.FromGsmNumber(prvEnumerator, 14), 10),
            7);

        // Two-digit years below 50 count as 20xx and the rest as 19xx, so 49 gives 2049 and 50
        // gives 1950.
        var dt = new DateTime(dd[0] < 50 ? dd[0] + 2000 : dd[0] + 1900, dd[1], dd[2], dd[3], dd[4], dd[5],
            DateTimeKind.Utc);

        // The zone octet counts 15-minute steps, with the top bit of its tens digit marking a
        // negative zone; the offset is taken away to turn local time into UTC.
        var zone = dd[6] >= 80 ? -(dd[6] - 80) : dd[6];
        return dt.AddMinutes(-zone * 15);
    }

    /// <summary>
    /// The shared StringBuilder is reused, so this reader cannot be used from several threads at
    /// once.
    /// </summary>
    private static string GetString(GsmStringReader instance, IEnumerable<char> data)
    {
        instance.prvTempBuffer.Clear();
        foreach (var c in data)
            instance.prvTempBuffer.Append(c);
        return instance.prvTempBuffer.ToString();
    }


    /// <summary>
    /// Bytes are copied into the fixed 200-byte buffer; longer input throws instead of growing it.
    /// </summary>
    private static int LoadByteBuffer(GsmStringReader instance, IEnumerable<byte> data)
    {
        var i = 0;

        foreach (var b in data)
        {
            if (i >= instance.prvTempByteBuffer.Length)
                throw new InvalidDataException("Encoded data exceeds the maximum supported length");
            instance.prvTempByteBuffer[i] = b;
            i++;
        }

        return i;
    }
}
