/*
 * Adapts the GSM 7-bit packing in Gsm7Utility to System.Text.Encoding: each override forwards to
 * the matching Gsm7Utility routine with fixed extra arguments.
 */
using System.Text;

namespace Minolin.Core.SDK.SMS;

public class Gsm7Encoding : Encoding
{
    public override int GetByteCount(char[] chars, int index, int count)
    {
        return Gsm7Utility.GetByteCount(chars, index, count, 0);
    }

    public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
    {
        return Gsm7Utility.GetBytes(chars, charIndex, charCount, bytes, byteIndex, 63);
    }

    public override int GetCharCount(byte[] bytes, int index, int count)
    {
        return Gsm7Utility.GetCharCount(bytes, index, count, 0, true);
    }

    public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
    {
        return Gsm7Utility.GetChars(bytes, byteIndex, byteCount, chars, charIndex);
    }

    public override int GetMaxByteCount(int charCount)
    {
        // Allows 14 bits per character, two septets, and rounds up to whole bytes: 3 characters
        // give 42 bits, so 5 + 1 = 6 bytes.
        return charCount * 14 / 8 + (charCount * 14 % 8 == 0 ? 0 : 1);
    }

    public override int GetMaxCharCount(int byteCount)
    {
        // Every 7 bytes hold 8 septets, so 7 bytes give 8 characters and 10 bytes give 11.
        return byteCount * 8 / 7;
    }
}
