namespace Minolin.Core.SDK.SMS;

/// <summary>
/// Conversions the PDU readers and writers share: the GSM 03.38 default alphabet packed in septets,
/// swapped-nibble (semi-octet) numbers, hex or decimal digit pairs and validity periods.
/// </summary>
public static class Gsm7Utility
{
    private const char Escape = '\u001B';

    private const string DefaultAlphabet =
        "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\u001BÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?" +
        "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";

    // Extension table: character, septet that follows the escape.
    private const string ExtensionChars = "\f^{}\\[~]|€";
    private static readonly byte[] ExtensionCodes = { 0x0A, 0x14, 0x28, 0x29, 0x2F, 0x3C, 0x3D, 0x3E, 0x40, 0x65 };

    /// <summary>
    /// Septets of the text; a character outside both tables becomes the replacement septet.
    /// </summary>
    private static IEnumerable<byte> ToSeptets(IEnumerable<char> chars, byte replacement)
    {
        foreach (var c in chars)
        {
            int index = DefaultAlphabet.IndexOf(c);
            if (index >= 0 && c != Escape)
            {
                yield return (byte)index;
                continue;
            }
            index = ExtensionChars.IndexOf(c);
            if (index >= 0)
            {
                yield return (byte)Escape;
                yield return ExtensionCodes[index];
            }
            else
                yield return replacement;
        }
    }

    private static IEnumerable<char> FromSeptets(IEnumerable<byte> septets)
    {
        bool escaped = false;
        foreach (var s in septets)
        {
            if (escaped)
            {
                int index = Array.IndexOf(ExtensionCodes, s);
                yield return index >= 0 ? ExtensionChars[index] : DefaultAlphabet[s];
                escaped = false;
            }
            else if (s == Escape)
                escaped = true;
            else
                yield return DefaultAlphabet[s];
        }
    }

    /// <summary>
    /// Packs septets into octets, the first one starting bitOffset bits into the first octet.
    /// </summary>
    private static IEnumerable<byte> Pack(IEnumerable<byte> septets, int bitOffset)
    {
        int buffer = 0, bits = bitOffset;
        foreach (var s in septets)
        {
            buffer |= s << bits;
            bits += 7;
            while (bits >= 8)
            {
                yield return (byte)buffer;
                buffer >>= 8;
                bits -= 8;
            }
        }
        if (bits > 0)
            yield return (byte)buffer;
    }

    private static IEnumerable<byte> Unpack(IEnumerable<byte> octets, int bitOffset)
    {
        int buffer = 0, bits = 0, count = 0;
        bool skip = bitOffset > 0;
        foreach (var o in octets)
        {
            buffer |= o << bits;
            bits += 8;
            if (skip)
            {
                buffer >>= bitOffset;
                bits -= bitOffset;
                skip = false;
            }
            while (bits >= 7)
            {
                var septet = (byte)(buffer & 0x7F);
                buffer >>= 7;
                bits -= 7;
                count++;
                // Seven spare bits at the end are padding, not an '@'.
                if (bits == 0 && septet == 0 && count % 8 == 0)
                    yield break;
                yield return septet;
            }
        }
    }

    public static IEnumerable<byte> ToGsm7Encoding(this string data, byte bitIndex) => Pack(ToSeptets(data, 0x3F), bitIndex);

    public static IEnumerable<char> FromGsm7Encoding(IEnumerable<byte> data, byte bitOffset) => FromSeptets(Unpack(data, bitOffset));

    public static int GetByteCount(string data, int bitOffset) => GetByteCount(data.ToCharArray(), 0, data.Length, bitOffset);

    public static int GetByteCount(char[] chars, int index, int count, int bitOffset)
    {
        int bits = bitOffset + ToSeptets(chars.Skip(index).Take(count), 0x3F).Count() * 7;
        return bits / 8 + (bits % 8 == 0 ? 0 : 1);
    }

    public static int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex, byte replacement)
    {
        int i = byteIndex;
        foreach (var b in Pack(ToSeptets(chars.Skip(charIndex).Take(charCount), replacement), 0))
            bytes[i++] = b;
        return i - byteIndex;
    }

    public static int GetCharCount(byte[] bytes, int index, int count, byte bitOffset, bool packed)
    {
        var septets = packed ? Unpack(bytes.Skip(index).Take(count), bitOffset) : bytes.Skip(index).Take(count);
        return FromSeptets(septets).Count();
    }

    public static int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
    {
        int i = charIndex;
        foreach (var c in FromGsm7Encoding(bytes.Skip(byteIndex).Take(byteCount), 0))
            chars[i++] = c;
        return i - charIndex;
    }

    /// <summary>
    /// Each byte as two digits: hex for radix 16 ("1F"), decimal for radix 10 ("24").
    /// </summary>
    public static IEnumerable<char> ToNumberChars(this IEnumerable<byte> data, int radix)
    {
        foreach (var b in data)
        {
            var text = radix == 16 ? b.ToString("X2") : (b % 100).ToString("00");
            yield return text[0];
            yield return text[1];
        }
    }

    /// <summary>
    /// Reads digit pairs to the end and turns each pair into a byte.
    /// </summary>
    public static IEnumerable<byte> FromNumberChars(IEnumerable<char> data, int radix)
    {
        using var enumerator = data.GetEnumerator();
        foreach (var b in FromNumberChars(enumerator, radix))
            yield return b;
    }

    public static IEnumerable<byte> FromNumberChars(IEnumerator<char> data, int radix) => FromNumberChars(data, int.MaxValue, radix);

    /// <summary>
    /// Reads up to count characters, two for each byte.
    /// </summary>
    public static IEnumerable<byte> FromNumberChars(IEnumerator<char> data, int count, int radix)
    {
        for (int i = 0; i + 1 < count || (count == int.MaxValue); i += 2)
        {
            if (!data.MoveNext()) yield break;
            var high = data.Current;
            if (!data.MoveNext()) throw new InvalidOperationException("Ran out of sequence");
            yield return Convert.ToByte(new string(new[] { high, data.Current }), radix);
        }
    }

    /// <summary>
    /// Swaps each digit pair ("12345" gives "214365" with the F filler in "F5").
    /// </summary>
    public static IEnumerable<char> ToGsmNumber(IEnumerable<char> number)
    {
        using var enumerator = number.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var first = enumerator.Current;
            yield return enumerator.MoveNext() ? enumerator.Current : 'F';
            yield return first;
        }
    }

    /// <summary>
    /// Reads length semi-octets and swaps each pair back, dropping the F filler.
    /// </summary>
    public static IEnumerable<char> FromGsmNumber(IEnumerator<char> data, int length)
    {
        for (int i = 0; i < length; i += 2)
        {
            if (!data.MoveNext()) throw new InvalidOperationException("Ran out of sequence");
            var low = data.Current;
            if (!data.MoveNext()) throw new InvalidOperationException("Ran out of sequence");
            if (char.ToUpperInvariant(data.Current) != 'F')
                yield return data.Current;
            if (char.ToUpperInvariant(low) != 'F')
                yield return low;
        }
    }

    public static T[] ToArray<T>(IEnumerable<T> data, int length) => data.Take(length).ToArray();

    /// <summary>
    /// Relative validity period octet (GSM 03.40 9.2.3.12.1) as a time span.
    /// </summary>
    public static TimeSpan ToTimeSpanValidityPeriod(byte value) => value switch
    {
        <= 143 => TimeSpan.FromMinutes((value + 1) * 5),
        <= 167 => TimeSpan.FromHours(12) + TimeSpan.FromMinutes((value - 143) * 30),
        <= 196 => TimeSpan.FromDays(value - 166),
        _ => TimeSpan.FromDays((value - 192) * 7)
    };

    /// <summary>
    /// The smallest relative validity octet that covers the span.
    /// </summary>
    public static byte ToByteValidityPeriod(TimeSpan value)
    {
        if (value <= TimeSpan.FromHours(12))
            return (byte)Math.Max(0, Math.Ceiling(value.TotalMinutes / 5) - 1);
        if (value <= TimeSpan.FromHours(24))
            return (byte)(143 + Math.Ceiling((value.TotalMinutes - 720) / 30));
        if (value <= TimeSpan.FromDays(30))
            return (byte)(166 + Math.Ceiling(value.TotalDays));
        return (byte)Math.Min(255, 192 + Math.Ceiling(value.TotalDays / 7));
    }

    /// <summary>
    /// Absolute validity period in the text-mode form "yy/MM/dd,HH:mm:ss+zz" (zone in quarter hours).
    /// </summary>
    public static string ToStringValidityPeriod(DateTime value)
    {
        var zone = (int)(TimeZoneInfo.Local.GetUtcOffset(value).TotalMinutes / 15);
        return $"\"{value:yy/MM/dd,HH:mm:ss}{(zone < 0 ? '-' : '+')}{Math.Abs(zone):00}\"";
    }

    public static DateTime ToDateTimeValidityPeriod(string value)
    {
        var time = DateTime.ParseExact(value.Substring(0, 17), "yy/MM/dd,HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        var zone = int.Parse(value.Substring(17));
        return DateTime.SpecifyKind(time.AddMinutes(-zone * 15), DateTimeKind.Utc).ToLocalTime();
    }
}
