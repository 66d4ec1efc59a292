/*
 * Pins the behaviour of the CRC classes in Minolin.Framework and of product key encoding. Crc
 * instances are checked against a known Modbus frame and catalogue check values, with and without
 * a precalculated table. The CRCBase classes are fed reversed data, because they read the array as
 * one number. SerialInfo is encoded to Base32, decoded back, and then tampered with to pin each
 * error code Decode returns.
 */
using System;
using System.Linq;
using System.Text;
using Minolin.Framework;
using Xunit;

namespace Minolin.Shared.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void ModBusCrcOfKnownFrame()
        {
            // Modbus RTU frame 01 03 00 00 00 01 carries CRC bytes 84 0A.
            var crc = Crc.ModBus.GetCrc(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01 }, true);
            Assert.Equal(new byte[] { 0x84, 0x0A }, crc);
        }

        [Fact]
        public void CrcChecksFramesBothWaysAndWithTable()
        {
            var frame = new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A };
            // CheckCrc takes the frame with its two CRC bytes at the end; changing one data byte
            // makes it fail.
            Assert.True(Crc.ModBus.CheckCrc(frame, true));
            frame[2] = 0x01;
            Assert.False(Crc.ModBus.CheckCrc(frame, true));

            // CRC-16/USB check value of "123456789" is 0xB4C8; fed last byte first it is the same.
            var data = Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(new byte[] { 0xC8, 0xB4 }, Crc.Usb.GetCrc(data, true));
            // The bool picks which end of the array is fed first, since the reversed data with
            // false gives the same result.
            Assert.Equal(new byte[] { 0xC8, 0xB4 }, Crc.Usb.GetCrc(data.Reverse().ToArray(), false));

            var table = new Crc(new byte[] { 0x05, 0x80 }, new byte[] { 0xff, 0xff }, new byte[] { 0xff, 0xff }, true, true);
            // The table path must give the same result as the direct calculation of the same CRC.
            table.GeneratePrecalculatedTable();
            Assert.Equal(new byte[] { 0xC8, 0xB4 }, table.GetCrc(data, true));
        }

        [Fact]
        public void CrcRejectsBadInput()
        {
            Assert.Throws<ArgumentException>(() => Crc.ModBus.GetCrc(new byte[0], true));
            // A range given as 2 and 3 over a 4-byte array is refused with
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => Crc.ModBus.GetCrc(new byte[4], 2, 3, true));
            // Parameter arrays of unequal length, two bytes against one, are refused by the
            // constructor.
            Assert.Throws<ArgumentException>(() => new Crc(new byte[2], new byte[1], null, false, false));
        }

        [Fact]
        public void CrcBaseGivesCatalogueCheckValues()
        {
            // CRCBase reads the array as one little-endian number, so the check string goes in
            // reversed; its results come low byte first.
            var data = Encoding.ASCII.GetBytes("123456789").Reverse().ToArray();
            var copy = (byte[])data.Clone();

            // CRC-8/SMBUS: poly 0x07, check 0xF4.
            Assert.Equal(new byte[] { 0xF4 }, new CRC8 { Poly = new byte[] { 0x07 } }.GetCRC(data));
            // CRC-16/XMODEM: poly 0x1021, check 0x31C3.
            Assert.Equal(new byte[] { 0xC3, 0x31 }, new CRC16 { Poly = new byte[] { 0x21, 0x10 } }.GetCRC(data));
            // CRC-64/ECMA-182: poly 0x42F0E1EBA9EA3693, check 0x6C40DF5F0B497347.
            var crc64 = new CRC64 { Poly = new byte[] { 0x93, 0x36, 0xEA, 0xA9, 0xEB, 0xE1, 0xF0, 0x42 } };
            Assert.Equal(new byte[] { 0x47, 0x73, 0x49, 0x0B, 0x5F, 0xDF, 0x40, 0x6C }, crc64.GetCRC(data));

            // The data is shifted in place while read and must come back whole.
            Assert.Equal(copy, data);
            // Empty input is refused.
            Assert.Throws<ArgumentException>(() => crc64.GetCRC(new byte[0]));
        }

        private static SerialInfo TestSerial()
        {
            // Values made up for the test; not a key of any product.
            return new SerialInfo
            {
                CustomerID = 4321,
                ProductID = 7,
                UserCount = 25,
                Abilities = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 }
            };
        }

        [Fact]
        public void ProductKeyRoundTrip()
        {
            string code;
            // Encode returns 0 on success, and the Base32 code is 32 characters long.
            Assert.Equal(0, TestSerial().Encode(out code, CodeType.Base32));
            Assert.Equal(32, code.Length);

            SerialInfo info;
            // Decode returns 1 on success and restores every field, including all 13 ability
            // bytes.
            Assert.Equal(1, code.Decode(out info, CodeType.Base32));
            Assert.Equal(4321, info.CustomerID);
            Assert.Equal(7, info.ProductID);
            Assert.Equal(25, info.UserCount);
            Assert.Equal(TestSerial().Abilities, info.Abilities);

            var details = SerialManager.GetProductDetails(code);
            Assert.Equal(4321, details.CustomerID);
            // Check32 accepts the code split by a dash after its first 16 characters.
            Assert.Equal(1, Utility.Check32(code.Substring(0, 16) + "-" + code.Substring(16)));
        }

        [Fact]
        public void ProductKeyDecodeRejects()
        {
            string code;
            TestSerial().Encode(out code, CodeType.Base32);
            // Swaps index 10 between 5 and 6, so the replacement always differs from the original
            // character.
            var changed = code.Substring(0, 10) + (code[10] == '5' ? '6' : '5') + code.Substring(11);

            SerialInfo info;
            // A changed character gives -4 and leaves info with default fields.
            Assert.Equal(-4, changed.Decode(out info, CodeType.Base32));
            Assert.Equal(0, info.CustomerID);
            // Each malformed input maps to its own code: shifted characters give -3, an empty code
            // -2, 65 characters -1, and unsupported code types give -100 for both Decode and
            // Encode.
            Assert.Equal(-3, (code.Substring(1) + "Z").Decode(out info, CodeType.Base32));
            Assert.Equal(-2, "".Decode(out info, CodeType.Base32));
            Assert.Equal(-1, new string('0', 65).Decode(out info, CodeType.Base32));
            Assert.Equal(-100, code.Decode(out info, CodeType.Base64));
            Assert.Equal(-100, TestSerial().Encode(out code, CodeType.Base16));
        }
    }
}
