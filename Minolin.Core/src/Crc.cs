/*
 * Computes a CRC of configurable width, holding the register as a byte array whose index 0 is the
 * least significant byte. GetCrc seeds the register, feeds each byte through Calculate, then may
 * bit-reverse the register and apply the final XOR; CheckCrc accepts an all-zero result. Calculate
 * works bit by bit until GeneratePrecalculatedTable fills the lookup table, then takes a byte per
 * step.
 */
using System;

namespace Minolin.Core
{
    public class Crc
    {
        /// <summary>
        /// Null until built; entry n is the register after feeding byte n into an all-zero
        /// register.
        /// </summary>
        private byte[][] prvPrecalcTable;
        
        
        /// <summary>
        /// Polynomial without its top bit, least significant byte first, so { 0x05, 0x80 } is
        /// 0x8005. Held by reference, like the other arrays.
        /// </summary>
        private readonly byte[] prvPoly;
        private readonly byte[] prvInitial;
        private readonly byte[] prvFinalXor;
        private readonly bool prvReverseDataBits;
        private readonly bool prvReverseResult;

        #region Machine

        #region Helpers


        /// <summary>
        /// Runs over buffer's length, so poly must be at least as long.
        /// </summary>
        private static void XOR(byte[] buffer, byte[] poly)
        {
            for (int idx = 0; idx < buffer.Length; idx++)
            {
                //XOR each byte with the polynomial
                buffer[idx] = (byte)(buffer[idx] ^ poly[idx]);
            }
        }

        /// <summary>
        /// Reverses the bit order of the whole array, so { 0x01, 0x00 } becomes { 0x00, 0x80 }.
        /// </summary>
        private static void ReverseBits(byte[] inBytes)
        {
            //Loop to the middle-1 of the array
            byte tByte;
            int revIdx;
            for (int idx = 0; idx < (inBytes.Length / 2); idx++)
            {
                tByte = ReverseBits(inBytes[idx]);
                inBytes[idx] = ReverseBits(inBytes[inBytes.Length - idx - 1]);
                inBytes[inBytes.Length - idx - 1] = tByte;
            }
            //If there is an uneven number, also reverse the bits of the middle byte
            if ((inBytes.Length % 2) == 1)
            {
                revIdx = inBytes.Length / 2;
                inBytes[revIdx] = ReverseBits(inBytes[revIdx]);
            }
        }

        /// <summary>
        /// Bit i moves to bit 7 - i, so 0x06 becomes 0x60.
        /// </summary>
        private static byte ReverseBits(byte inByte)
        {
            byte tByte = 0;
            byte pos = 1;
            for (byte mask = 0x80; mask != 0; mask >>= 1)
            {
                if ((inByte & pos) != 0)
                {
                    tByte |= mask;
                }
                pos <<= 1;
            }

            return tByte;
        }

        /// <summary>
        /// Puts lsb in bit 0 and returns the old bit 7, so 0x81 with lsb true gives 0x03 and
        /// returns true.
        /// </summary>
        private static bool LeftShift(ref byte buffer, bool lsb)
        {
            var msb = ((buffer & 0x80) != 0);
            //Left shift, the msb is lost but it is "saved" in lsb (right shift)
            buffer = (byte)(((buffer << 1) | (lsb ? 1 : 0)));
            //Return the lost msb so it can be placed in the next byte.
            return msb;
        }

        /// <summary>
        /// Carries each byte's top bit into the next index and returns the bit pushed out of the
        /// top byte.
        /// </summary>
        private static bool LeftShift(byte[] buffer, bool lsb)
        {
            //Iterate shifting each byte of the buffer
            for (var byteIdx = 0; byteIdx < buffer.Length; byteIdx++)
            {
                lsb = LeftShift(ref buffer[byteIdx], lsb);
            }
            return lsb;
        }

        /// <summary>
        /// Shifts by a whole byte toward the top, dropping the top byte and zeroing index 0.
        /// </summary>
        private static void LeftShift(byte[] buffer)
        {
            //Displace all bytes right
            for (int bufferIdx = buffer.Length - 1; bufferIdx > 0; bufferIdx--)
            {
                buffer[bufferIdx] = buffer[bufferIdx - 1];
            }
            buffer[0] = 0;
        }

        #endregion




        #endregion

        #region Init
        public Crc
        (
            byte[] poly,
            byte[] initial,
            byte[] finalXor,
            bool reverseDataBits,
            bool reverseResult
        )
        {
            // A null initial means a zero start, and a null finalXor means no final XOR.
            if (poly == null)
            {
                throw new ArgumentNullException(nameof(poly));
            }
            if ((initial != null) && (poly.Length != initial.Length))
            {
                throw new ArgumentException("poly and init must be the same size");
            }
            if ((finalXor != null) && (poly.Length != finalXor.Length))
            {
                throw new ArgumentException("poly and finalXor must be the same size");
            }
            prvPoly = poly;
            prvInitial = initial;
            prvReverseDataBits = reverseDataBits;
            prvReverseResult = reverseResult;
            prvFinalXor = finalXor;
        }
        #endregion


        /// <summary>
        /// Shared presets with polynomial 0x8005, an all-ones start and reflected input and output;
        /// Usb also inverts the result.
        /// </summary>
        public static readonly Crc ModBus = new(new byte[] { 0x05, 0x80 }, new byte[] { 0xFF, 0xFF }, null, true, true);
        public static readonly Crc Usb = new(new byte[] { 0x05, 0x80 }, new byte[] { 0xFF, 0xFF }, new byte[] { 0xFF, 0xFF }, true, true);
        public bool CheckCrc(byte[] dataAndCrc, bool fromFirst)
        {
            return CheckCrc(dataAndCrc, 0, dataAndCrc.Length, fromFirst);
        }
        /// <summary>
        /// True only when every byte of the computed value is zero, checked by ORing them together.
        /// </summary>
        public bool CheckCrc(byte[] dataAndCrc, int start, int length, bool fromFirst)
        {
            var generatedCrc = GetCrc(dataAndCrc, start, length, fromFirst);
            byte valide = 0;
            foreach (var c in generatedCrc)
            {
                valide |= c;
            }
            return valide == 0;
        }

        public byte[] GetCrc(byte[] data, bool fromFirst)
        {
            return GetCrc(data, 0, data.Length, fromFirst);
        }

        public byte[] GetCrc(byte[] data, int start, int length, bool fromFirst)
        {
            if ((data == null) || (data.Length == 0))
            {
                throw new ArgumentException("Empty data");
            }
            // The range must be non-empty and lie inside the array.
            if ((start < 0) || (length < 1) || ((start + length) > data.Length))
            {
                throw new ArgumentOutOfRangeException();
            }

            //Initialize buffer with initial value
            byte[] crc = new byte[prvPoly.Length];
            if (prvInitial != null)
            {
                Array.Copy(prvInitial, crc, crc.Length);
            }

            //Calculate for all bytes
            if (fromFirst)
            {
                for (int idx = 0; idx < length; idx++)
                {
                    //Calculate based on the byte
                    //Calculate the crc without using the precalculated table
                    Calculate(data[(idx + start)], crc, false);
                }
            }
            else
            {
                // With fromFirst false the range is fed from its end back to its start.
                for (int idx = length - 1; idx >= 0; idx--)
                {
                    //Calculate based on the byte
                    //Calculate the crc without using the precalculated table
                    Calculate(data[(idx + start)], crc, false);
                }
            }

            // The reversal comes before the final XOR.
            if (prvReverseResult)
            {
                ReverseBits(crc);
            }
            //XOR buffer with final value
            if (prvFinalXor != null)
            {
                XOR(crc, prvFinalXor);
            }

            return crc;
        }

        /// <summary>
        /// Builds the table once; afterwards every GetCrc on this instance takes the table path.
        /// </summary>
        public void GeneratePrecalculatedTable()
        {
            if (prvPrecalcTable == null)
            {
                prvPrecalcTable = new byte[256][];
                for (int idx = 0; idx < 256; idx++)
                {
                    prvPrecalcTable[idx] = new byte[prvPoly.Length];
                    Calculate((byte)idx, prvPrecalcTable[idx], true);
                }
            }
        }

        /// <summary>
        /// forTable true skips input reversal and forces the bitwise path, which is needed because
        /// prvPrecalcTable is already non-null while its entries are still being filled.
        /// </summary>
        private void Calculate(byte data, byte[] buffer, bool forTable)
        {
            if (prvReverseDataBits && !forTable)
            {
                data = ReverseBits(data);
            }
            if ((prvPrecalcTable == null) || forTable)
            {
                // Eight single-bit shifts follow, each XORing in the polynomial when a set bit
                // leaves the top.
                buffer[buffer.Length - 1] ^= data; //XOR the msb
                for (int bitIdx = 0; bitIdx < 8; bitIdx++)
                {
                    if (LeftShift(buffer, false))
                    {
                        XOR(buffer, prvPoly);		//XOR buffer with polynomial
                    }
                }
            }
            else
            {
                //Get the precalculated table byte
                byte b = (byte)(buffer[buffer.Length - 1] ^ data); //XOR table with most significan byte
                // b selects the entry that stands for the eight bit steps of the dropped top byte.
                LeftShift(buffer); //Left shift the array
                XOR(buffer, prvPrecalcTable[b]); //XOR the shifted array with the entry in the precalculated table
            }
        }

        /// <summary>
        /// Returns the internal table itself, or null before it is generated.
        /// </summary>
        public byte[][] PreCalcTable { get => prvPrecalcTable; }
    }
}
