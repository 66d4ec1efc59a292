/*
 * Packs a list of MAC values into a Base64 string and reads it back. The text of each value is
 * ended with a newline, and every ASCII byte is widened to 16 bits and shifted by a random 16-bit
 * offset. That offset is stored as the first word, and FromBase64 undoes these steps in reverse.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Minolin.Sdk.Welnebex
{
    internal static class Extensions
    {
        public static string ToBase64(this IEnumerable<MAC> macs)
        {
            #region base
            StringBuilder stringBuilder = new StringBuilder();
            foreach (var item in macs)
            {
                stringBuilder.Append(item.ToString());
                stringBuilder.Append("\n");
            }


            var json = Encoding.ASCII.GetBytes(stringBuilder.ToString());

            ushort[] data = new ushort[json.Length + 1];

            // Seeds from the clock ticks masked to a non-negative int, so two calls within the
            // same tick get the same offset.
            var gn = new Random((int)(DateTime.Now.Ticks & 0x7fffffff));
            ushort nonse = (ushort)(gn.Next() % ushort.MaxValue - 256);
            data[0] = nonse;

            for (int i = 0; i < json.Length; i++)
            {
                // Example: byte 65 with offset 1000 is stored as the word 1065.
                data[i + 1] = (ushort)(json[i] + nonse);
            }
            string result = Convert.ToBase64String(data.SelectMany(n => BitConverter.GetBytes(n)).ToArray());
            #endregion
            return result;
        }

        public static IEnumerable<MAC> FromBase64(this string macs)
        {
            var result = new List<MAC>();
            var bytes = Convert.FromBase64String(macs);
            var ns = bytes.Length / 2;
            var cs = new byte[ns];
            var nonse = BitConverter.ToUInt16(bytes, 0);
            for (int i = 0; i < ns; i++)
            {
                // Subtracting the offset and cutting the result to a byte restores the original
                // byte, even when the earlier addition wrapped past 65535.
                cs[i] = (byte)(BitConverter.ToUInt16(bytes, i * 2) - nonse);
            }
            var jj = Encoding.ASCII.GetString(cs, 0, cs.Length);

            var parts = jj.Split(new char[] { '\n' });
            foreach (var p in parts)
            {
                // The newline after the last value leaves an empty final part, which is skipped
                // here.
                if (string.IsNullOrEmpty(p))
                    continue;
                result.Add((MAC)p);
            }
            return result;
        }

    }
}
