using System;


namespace Minolin.Framework
{
    /// <summary>
    /// Bitwise or table-driven CRC of any width. The register is a byte array with index 0 as the
    /// least significant byte, and poly, initial and finalXor use the same byte order.
    /// </summary>
    public class Crc
    {
        /// <summary>
        /// Null until GeneratePrecalculatedTable runs, and while it is null Calculate takes the
        /// bit-by-bit path.
        /// </summary>
        private byte[][] prvPrecalcTable;
        private readonly byte[] prvPoly;
        private readonly byte[] prvInitial;
        private readonly byte[] prvFinalXor;

        private readonly bool prvReverseDataBits;
        private readonly bool prvReverseResult;

        /// <summary>
        /// These instances are shared, so building the table on one changes the path every caller
        /// takes, though not the results.
        /// </summary>
        public static readonly Crc ModBus = new Crc(new byte[] { 0x05, 0x80 }, new byte[] { 0xff, 0xff }, null, true, true);
        public static readonly Crc Usb = new Crc(new byte[] { 0x05, 0x80 }, new byte[] { 0xff, 0xff }, new byte[] { 0xff, 0xff }, true, true);

       
        
        private static void XOR(byte[] buffer, byte[] poly)
        {
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = (byte)(buffer[i] ^ poly[i]);
            }
        }

        /// <summary>
        /// Reverses the bit order of the whole register by swapping byte order and mirroring each
        /// byte. An odd middle byte is only mirrored.
        /// </summary>
        private static void ReverseBits(byte[] inBytes)
        {
            byte temp;
            for (int i = 0; i < inBytes.Length / 2; i++)
            {
                temp = ReverseBits(inBytes[i]);
                inBytes[i] = ReverseBits(inBytes[inBytes.Length - i - 1]);
                inBytes[inBytes.Length - i - 1] = temp;
            }

            if ((inBytes.Length % 2) == 1)
            {
                inBytes[inBytes.Length / 2] = ReverseBits(inBytes[inBytes.Length / 2]);
            }
        }

        private static byte ReverseBits(byte inByte)
        {
            byte temp = 0;
            byte bit = 0x01;
            for (byte i = 0x80; i != 0; i >>= 1)
            {
                if ((inByte & bit) != 0)
                {
                    temp |= i;
                }

                bit <<= 1;
            }

            return temp;
        }

        private static bool LeftShift(ref byte buffer, bool lsb)
        {
            bool result = ((buffer & 0x80) != 0);
            buffer = (byte)((buffer << 1) | (lsb ? 1 : 0));

            return result;
        }

        /// <summary>
        /// Shifts the register left one bit, carrying each byte's top bit into the next higher
        /// index. Returns the bit pushed out of the last byte.
        /// </summary>
        private static bool LeftShift(byte[] buffer, bool lsb)
        {
            for (int i = 0; i < buffer.Length; i++)
            {
                lsb = LeftShift(ref buffer[i], lsb);
            }

            return lsb;
        }

        /// <summary>
        /// Moves the register up one whole byte and drops the top byte, which is the table path's
        /// multiply by 256.
        /// </summary>
        private static void LeftShift(byte[] buffer)
        {
            for (int i = buffer.Length - 1; i > 0; i--)
            {
                buffer[i] = buffer[i - 1];
            }

            buffer[0] = 0;
        }

        // This constructor sets the Poly to be used and sets if the Inital for
        // the CRC. The init, is the default of crc.
        public Crc(byte[] poly, byte[] initial, byte[] finalXor, bool reverseDataBits, bool reverseResult)
        {
            if (poly == null)
            {
                throw new ArgumentNullException("poly");
            }

            if ((initial != null) && (poly.Length != initial.Length))
            {
                throw new ArgumentException("poly and init must be the same size");
            }

            if ((finalXor != null) && (poly.Length != finalXor.Length))
            {
                throw new ArgumentException("poly and finalXor must be the same size");
            }

            // The arrays are kept by reference, so changing them later changes this instance's
            // CRC. A null initial starts from zero and a null finalXor skips the final XOR.
            this.prvPoly = poly;
            this.prvInitial = initial;
            this.prvReverseDataBits = reverseDataBits;
            this.prvReverseResult = reverseResult;
            this.prvFinalXor = finalXor;
        }

        /// <summary>
        /// This method calculates the CRC of the data and returns true or false. 
        /// The data is supposed to contain the CRC calculated with the GetCrc 
        /// and appended on the data in the appended bytes.
        /// </summary>
        /// <param name="dataAndCrc">The CRC is appended in the data bytes.</param>
        /// <returns>Returns true if the data has no errors. False otherwise.</returns>
        public bool CheckCrc(byte[] dataAndCrc, bool fromFirst)
        {
            return CheckCrc(dataAndCrc, 0, dataAndCrc.Length, fromFirst);
        }

        /// <summary>
        /// This method calculates the CRC of the data in the specified range
        /// and returns true or false. The data is supposed to contain the CRC 
        /// calculated with the GetCrc and appended on the data in the appended 
        /// bytes.
        /// </summary>
        /// <param name="dataAndCrc">The CRC is appended in the data bytes.</param>
        /// <param name="start">The starting index of the data.</param>
        /// <param name="length">The length of the data.</param>
        /// <returns>Returns true if the data has no errors. False otherwise.</returns>
        public bool CheckCrc(byte[] dataAndCrc, int start, int length, bool fromFirst)
        {
            // True exactly when every byte of the computed value is zero. The argument rules are
            // those of GetCrc.
            byte[] crc = GetCrc(dataAndCrc, start, length, fromFirst);
            byte val = 0;

            foreach (byte temp in crc)
            {
                val |= temp;
            }

            return val == 0;
        }

        /// <summary>
        /// This method calculates the CRC of the data and return the crc result. This
        /// method is used to calculate CRC for send data. For checking the CRC of received
        /// data use CheckCrc method.
        /// </summary>
        /// <param name="data">Data to be calculated for its CRC.</param>
        /// <returns>Returns CRC of data.</returns>
        public byte[] GetCrc(byte[] data, bool fromFirst)
        {
            return GetCrc(data, 0, data.Length, fromFirst);
        }

        /// <summary>
        /// This method calculates the CRC of the data and return the crc result. This
        /// method is used to calculate CRC for send data. For checking the CRC of received
        /// data use CheckCrc method.
        /// </summary>
        /// <param name="data">Data to be calculated for its CRC.</param>
        /// <param name="start">The starting index of the data.</param>
        /// <param name="length">The length of the data.</param>
        /// <returns>Returns CRC of data.</returns>
        public byte[] GetCrc(byte[] data, int start, int length, bool fromFirst)
        {
            // Null or empty data throws ArgumentException, not ArgumentNullException. A zero
            // length throws ArgumentOutOfRangeException.
            if ((data == null) || (data.Length == 0))
            {
                throw new ArgumentException("Empty data");
            }
            
            if ((start < 0) || (length < 1) || ((start + length) > data.Length))
            {
                throw new ArgumentOutOfRangeException();
            }

            // A fresh register per call lets one instance serve many calls.
            byte[] buffer = new byte[this.prvPoly.Length];
            if (this.prvInitial != null)
            {
                Array.Copy(this.prvInitial, buffer, buffer.Length);
            }

            if (fromFirst)
            {
                for (int i = 0; i < length; i++)
                {
                    this.Calculate(data[i + start], buffer, false);
                }
            }
            else
            {
                // Feeds the range from its last byte back to start.
                for (int i = length - 1; i >= 0; i--)
                {
                    this.Calculate(data[i + start], buffer, false);
                }
            }
              

            // Reversal comes before the final XOR, so finalXor applies to the reversed register.
            if (this.prvReverseResult)
            {
                ReverseBits(buffer);
            }

            if (this.prvFinalXor != null)
            {
                XOR(buffer, this.prvFinalXor);
            }

            return buffer;
        }
        
        /// <summary>
        /// Builds the table only once, and later calls do nothing. Each entry is the register after
        /// feeding its index byte into a zero register.
        /// </summary>
        public void GeneratePrecalculatedTable()
        {
            if (this.prvPrecalcTable == null)
            {
                this.prvPrecalcTable = new byte[256][];
                for (int i = 0; i < 256; i++)
                {
                    this.prvPrecalcTable[i] = new byte[this.prvPoly.Length];
                    this.Calculate((byte)i, this.prvPrecalcTable[i], true);
                }
            }
        }

        private void Calculate(byte data, byte[] buffer, bool forTable)
        {
            // Table entries are built from raw index bytes, so reversal applies only to real data,
            // before it is fed in or used as an index.
            if (this.prvReverseDataBits && !forTable)
            {
                data = ReverseBits(data);
            }

            if (this.prvPrecalcTable == null || forTable)
            {
                // Data enters the top byte. Each of the 8 shifts that pushes a 1 out of the top
                // folds in the poly, whose top bit is implied.
                buffer[buffer.Length - 1] ^= data;

                for (int k = 0; k < 8; k++)
                {
                    if (LeftShift(buffer, false))
                    {
                        XOR(buffer, this.prvPoly);
                    }
                }
            }
            else
            {
                // The top byte XOR data picks the entry standing for eight bit steps on that byte,
                // while the rest of the register moves up one byte.
                byte index = (byte)(buffer[buffer.Length - 1] ^ data);
                LeftShift(buffer);
                XOR(buffer, prvPrecalcTable[index]);
            }
        }

        /// <summary>
        /// Returns the internal array, not a copy, and it is null until generated.
        /// </summary>
        public byte[][] PreCalcTable
        {
            get { return this.prvPrecalcTable; }
        }
    }
}
