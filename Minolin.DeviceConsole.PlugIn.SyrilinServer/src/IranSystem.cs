/*
 * Converts bytes of a single-byte code page into a Unicode string. A static constructor fills two
 * parallel lookup tables and a Windows-1256 decoder. IranToUnicod reads the input from last byte
 * to first and decodes each byte through those tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
    class IranSystem
    {
        /// <summary>
        /// Parallel to IransysChar: UnicodeChar[i] is the code point written out for byte
        /// IransysChar[i].
        /// </summary>
        static ushort[] UnicodeChar;
        /// <summary>
        /// Holds 128 entries covering each byte value from 128 to 255 exactly once, in column
        /// order, so only bytes 0 to 127 miss the table.
        /// </summary>
        static byte[] IransysChar;
        static Encoding EncodWindow1256;
        static IranSystem()
        {
            UnicodeChar = new ushort[] {
            1776, 65165, 65189, 9617, 9492, 9576, 65221, 64404,
            1777, 65166, 65191, 9618, 9524, 9572, 65225, 65245,
            1778, 65167, 65193, 9619, 9516, 9573, 65226, 65275,
            1779, 65169, 65195, 9474, 9500, 9561, 65228, 65247,
            1780, 64342, 65197, 9508, 9472, 9560, 65227, 65249,
            1781, 64344, 65199, 9569, 9532, 9554, 65229, 65251,
            1782, 65173, 64394, 9570, 9566, 9555, 65230, 65253,
            1783, 65175, 65201, 9558, 9567, 9579, 65232, 65255,
            1784, 65177, 65203, 9557, 9562, 9578, 65231, 65261,
            1785, 65179, 65205, 9571, 9556, 9496, 65233, 65257,
            1548, 65181, 65207, 9553, 9577, 9484, 65235, 65260,
            1600, 65183, 65209, 9559, 9574, 9608, 65237, 65259,
            1567, 64378, 65211, 9565, 9568, 9604, 65239, 64509,
            65153, 64380, 65213, 9564, 9552, 9612, 64398, 64508,
            65163, 65185, 65215, 9563, 9580, 9616, 64400, 64510,
            65152, 65187, 65217, 9488, 9575, 9600, 64402, 160
            };
            IransysChar = new byte[] {
            128,144,160,176,192,208,224,240,
            129,145,161,177,193,209,225,241,
            130,146,162,178,194,210,226,242,
            131,147,163,179,195,211,227,243,
            132,148,164,180,196,212,228,244,
            133,149,165,181,197,213,229,245,
            134,150,166,182,198,214,230,246,
            135,151,167,183,199,215,231,247,
            136,152,168,184,200,216,232,248,
            137,153,169,185,201,217,233,249,
            138,154,170,186,202,218,234,250,
            139,155,171,187,203,219,235,251,
            140,156,172,188,204,220,236,252,
            141,157,173,189,205,221,237,253,
            142,158,174,190,206,222,238,254,
            143,159,175,191,207,223,239,255
            };

            // Decoder for the bytes the table does not cover, which are 0 to 127.
            EncodWindow1256 = Encoding.GetEncoding(1256);
        }

        /// <summary>
        /// Returns the characters in reverse byte order. For example, input {129, 65} yields 'A'
        /// followed by char 1777. A null input makes Reverse throw ArgumentNullException, and an
        /// empty input returns "".
        /// </summary>
        public static string IranToUnicod(byte[] irancode)
        {
            string s = "";
            foreach (byte ss in ((IEnumerable<byte>)irancode).Reverse())
            {
                bool f = false;
                // Linear search. For example, byte 129 sits at index 8, which selects
                // UnicodeChar[8] = 1777.
                for (int i = 0; i < IransysChar.Length; i++)
                {
                    if (IransysChar[i] == ss)
                    {
                        s += ((char)UnicodeChar[i]).ToString();
                        f = true;
                        break;
                    }
                }

                // Bytes found in the table never reach the Windows-1256 decoder.
                if (!f)
                {
                    char[] ch = EncodWindow1256.GetChars(new[] { ss });
                    s += ch.First().ToString();
                }
            }
            return s;
        }
    }
}
