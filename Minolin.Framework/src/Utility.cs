/*
 * Turns a SerialInfo record into a text key and back. Encode32 marshals the record to bytes,
 * stamps a weighted checksum into the last two bytes, then repeatedly shifts the array left five
 * bits with SHL and maps each group to a BaseChar32 character. Decode32 shifts each character's
 * table index into a zeroed array, verifies the checksum and marshals the bytes back. Encode and
 * Decode choose by CodeType, and only Base32 is handled; the others return -100.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Minolin.Framework
{
    public static class Utility
    {
        static byte[] BaseChar16 = new byte[] { 0x49, 0x4A, 0x4B, 0x4C, 0x4D, 0x4E, 0x4F, 0x50, 
            0x51, 0x52, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58 };
        static byte[] BaseChar32 = new byte[] { 0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37,
            0x38, 0x39, 0x41, 0x42, 0x43, 0x44, 0x45, 0x46,
            0x47, 0x48, 0x49, 0x4A, 0x4B, 0x4C, 0x4D, 0x4E,
            0x4F, 0x50, 0x51, 0x52, 0x53, 0x54, 0x55, 0x56,
            0x57, 0x58, 0x59, 0x5A };
        static byte[] BaseChar64 = new byte[] { 0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 
            0x38, 0x39, 0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 
            0x47, 0x48, 0x49, 0x4A, 0x4B, 0x4C, 0x4D, 0x4E, 
            0x4F, 0x50, 0x51, 0x52, 0x53, 0x54, 0x55, 0x56, 
            0x57, 0x58, 0x59, 0x5A, 0x61, 0x62, 0x63, 0x64, 
            0x65, 0x66, 0x67, 0x68, 0x69, 0x6A, 0x6B, 0x6C, 
            0x6D, 0x6E, 0x6F, 0x70, 0x71, 0x72, 0x73, 0x74, 
            0x75, 0x76, 0x77, 0x78, 0x79, 0x7A, 0x23, 0x40 };

        /// <summary>
        /// Treats info as one little-endian number, with the last element most significant. It
        /// shifts the number left by shl - rshl bits, feeds right &gt;&gt; rshl into the low bits
        /// of info[0], and returns the bits pushed out of the top. With shl 5 and rshl 0 the result
        /// is 0 to 31; a top byte of 0xF8 returns 31.
        /// </summary>
        public static byte SHL(byte[] info, byte right, byte shl, byte rshl)
        {
            byte msb = 0;
            ushort ushortSection;
            byte temp = 0;

            for (int i = info.Length - 1; i >= 0; i--)
            {
                ushortSection = info[i];
                ushortSection <<= (shl - rshl);
                if (i == info.Length - 1)
                {
                    msb = (byte)(ushortSection >> 8);
                }

                // Each byte is rebuilt from the bits carried up from the byte below, joined with
                // its own shifted low part kept in temp, so the array is rewritten from the top
                // down.
                if (i < info.Length - 1)
                {
                    info[i + 1] = (byte)(temp | (ushortSection >> 8));
                }

                if (i == 0)
                {
                    info[i] = (byte)((ushortSection & 0xFF) | (right >> rshl));
                }
                else
                {
                    temp = (byte)(ushortSection & 0xFF);
                }
            }

            return msb;
        }

        /// <summary>
        /// Weights every byte except the last two by its 1-based position and stores the sum modulo
        /// 65536 in those two bytes, in BitConverter's byte order. Leading bytes 2 and 3 contribute
        /// 2*1 + 3*2 = 8.
        /// </summary>
        public static void SetSignature(byte[] c)
        {
            UInt32 aggregation = 0;
            for (UInt32 i = 0; i < (c.Length - 2); i++)
            {
                aggregation += ((UInt32)c[i] * (i + 1));
            }

            byte[] temp = BitConverter.GetBytes((ushort)(aggregation % 0x10000));
            Array.Copy(temp, 0, c, c.Length - 2, 2);
        }

        /// <summary>
        /// Returns false whenever the stored two bytes differ from the recomputed weighted sum.
        /// </summary>
        public static bool CheckSignature(byte[] c)
        {
            UInt32 aggregation = 0;
            for (UInt32 i = 0; i < (c.Length - 2); i++)
            {
                aggregation += ((UInt32)c[i] * (i + 1));
            }

            UInt16 signature = BitConverter.ToUInt16(c, c.Length - 2);

            if (signature == (ushort)(aggregation % 0x10000))
                return true;
            return false;
        }

        public static int Decode(this String serialCode,
            out SerialInfo serialInfo, CodeType type)
        {
            switch (type)
            {
                case CodeType.Base16:
                    serialInfo = new SerialInfo();
                    return -100;
                case CodeType.Base32:
                    return Decode32(serialCode, out serialInfo);
                case CodeType.Base64:
                    serialInfo = new SerialInfo();
                    return -100;
                default:
                    serialInfo = new SerialInfo();
                    return -100;
            }
        }

        public static int Encode(this SerialInfo serialInfo, out string code, CodeType type)
        {
            switch (type)
            {
                case CodeType.Base16:
                    code = string.Empty;
                    return -100;
                case CodeType.Base32:
                    return Encode32(serialInfo, out code);
                case CodeType.Base64:
                    code = string.Empty;
                    return -100;
                default:
                    code = string.Empty;
                    return -100;
            }
        }

        /// <summary>
        /// For the 20-byte SerialInfo, 160 bits give exactly 32 characters. A size whose bits do
        /// not split evenly into 5-bit groups adds one more character.
        /// </summary>
        private static int Encode32(SerialInfo structInfo,
            out string code)
        {
            byte msb = 0;
            int size = Marshal.SizeOf(structInfo);
            int tempSize = (size * 8) / 5;
            StringBuilder sb = new StringBuilder();

            if (((size * 8) % 5) > 0)
                tempSize++;


            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(structInfo, ptr, true);

            byte[] data = new byte[size];
            try
            {
                for (int i = 0; i < size; i++)
                {
                    data[i] = Marshal.ReadByte(ptr, i);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }

            // The signature must be stamped before shifting, because SHL consumes data. It
            // overwrites whatever Signature held.
            SetSignature(data);
            for (int i = 0; i < tempSize; i++)
            {
                msb = SHL(data, 0, 0x05, 0x0);                
                sb.Append((char)BaseChar32[msb]);
            }

            code = sb.ToString();
            return 0;
        }

        /// <summary>
        /// Returns 1 on success, -2 for null or empty input, -1 for more than 64 characters, -3 for
        /// a character outside the first 32 table entries, and -4 on a signature mismatch. On every
        /// failure structInfo stays a new, empty SerialInfo.
        /// </summary>
        private static int Decode32(string serial,
            out SerialInfo structInfo)
        {
            int success;
            int size = Marshal.SizeOf(typeof(SerialInfo));
            
            structInfo = new SerialInfo();
            if (string.IsNullOrEmpty(serial))
                return -2;
            
            if (serial.Length > 64) return -1;

            byte[] sn = new byte[size];

            for (int i = 0; i < serial.Length; i++)
            {
                success = 0;
                for (int j = 0; j < 32; j++)
                {
                    if (serial[i] == BaseChar32[j])
                    {
                        success = -1;

                        // The last character shifts in fewer bits when the total bit count is not
                        // a multiple of 8. With 31 characters, 155 % 8 = 3, so the array moves 2
                        // bits and only j >> 3 enters; with 32 characters the adjustment is 0.
                        if (i == serial.Length - 1)
                        {
                            SHL(sn, (byte)j, 0x05, (byte)(((serial.Length * 5) % 0x08)));                            
                        }
                        else
                        {                            
                            SHL(sn, (byte)j, 0x05, 0x0);                            
                        }
                        break;
                    }
                }

                if (success == 0) return -3;
            }

            // The bytes are marshaled back into a SerialInfo only when the checksum matches.
            if (CheckSignature(sn))
            {
                IntPtr ptr = Marshal.AllocHGlobal(size);
                try
                {
                    for (int i = 0; i < sn.Length; i++)
                    {
                        Marshal.WriteByte(ptr, i, sn[i]);
                    }

                    structInfo = (SerialInfo)Marshal.PtrToStructure(ptr, typeof(SerialInfo));
                }
                finally
                {
                    Marshal.FreeHGlobal(ptr);
                }
                return 1;
            }

            return -4;
        }

        /// <summary>
        /// Strips hyphens so grouped keys are accepted, and returns Decode32's status code without
        /// the record.
        /// </summary>
        public static int Check32(string serial)
        {
            serial = serial.Replace("-", "");
            SerialInfo info;
            return Decode32(serial,out info);
        }

    }
}
