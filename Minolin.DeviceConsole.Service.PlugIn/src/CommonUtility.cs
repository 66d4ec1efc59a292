/*
 * Packs card numbers into one byte array and reads them back: a count byte, then for each card a
 * two-byte little-endian length and its bytes. The text and long forms go through ASCII and build
 * on the byte forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    public static class CommonUtility
    {
        /// <summary>
        /// For the cards "12" and "5" the result is 8 bytes: 02, then 02 00 '1' '2', then 01 00
        /// '5'; an empty list gives just 00.
        /// </summary>
        public static byte[] ConvertCardsToBinary(IEnumerable<byte[]> cards)
        {
            byte[] result;
            using (var ms = new MemoryStream())
            {
                BinaryWriter bw = new BinaryWriter(ms);
                Byte count = 0x0;
                bw.Write(count);
                foreach (var item in cards)
                {
                    // The count is a byte, so a 256th card cannot be counted and raises an
                    // OverflowException instead of wrapping.
                    count = checked((Byte)(count + 1));
                    var data = item;
                    bw.Write((UInt16)data.Length);
                    bw.Write(data);
                }
                // The count is known only after the loop, so the zero written first is a
                // placeholder, overwritten here by rewinding the stream.
                ms.Position = 0;
                bw.Write(count);
                result = ms.ToArray();
            }
            return result;
        }

        public static byte[] ConvertCardsToBinary(string[] cards)
        {
            return ConvertCardsToBinary(cards.Select(n => Encoding.ASCII.GetBytes(n)));
        }

        public static byte[] ConvertCardsToBinary(long[] cards)
        {
            // Each number goes as its decimal text, so 42 is stored as the bytes '4' '2'.
            return ConvertCardsToBinary(cards.Select(n => n.ToString()).ToArray());
        }

        public static IEnumerable<string> ConvertCardsFromBinaryStrings(byte[] data)
        {
            foreach (var item in ConvertCardsFromBinaryBytes(data))
            {
                yield return Encoding.ASCII.GetString(item);
            }
        }

        public static IEnumerable<long> ConvertCardsFromBinaryLong(byte[] data)
        {
            foreach (var item in ConvertCardsFromBinaryStrings(data))
            {
                long result;
                // Entries that are not decimal numbers are skipped, not reported.
                if (long.TryParse(item, out result))
                    yield return result;
            }
        }

        public static IEnumerable<byte[]> ConvertCardsFromBinaryBytes(this byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                BinaryReader br = new BinaryReader(ms);
                var count = br.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    UInt16 length = br.ReadUInt16();
                    // Reading is lazy; on a truncated array ReadUInt16 throws
                    // EndOfStreamException, while ReadBytes returns whatever bytes remain.
                    yield return br.ReadBytes(length);
                }
            }
        }

        /// <summary>
        /// One card number, stored as the one-card list of ConvertCardsToBinary(string[]).
        /// </summary>
        public static byte[] ConvertCardsToBinary(string card)
        {
            return ConvertCardsToBinary(new[] { card });
        }
    }
}
