/*
 * Tests the Solmevel extension helpers: type conversion by target type, collection helpers, XML
 * escaping, bit extraction and IPv4 byte order. Each assertion pairs an input with the value the
 * helper is expected to return.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Solmevel;
using Xunit;

namespace Minolin.Solmevel.Tests
{
    public class ExtentionTests
    {
        [Fact]
        public void ChangeTypeToConvertsByTargetType()
        {
            // Enums convert by name regardless of case ("friday") or by number (1 is Monday).
            Assert.Equal(DayOfWeek.Friday, "friday".ChangeTypeTo(typeof(DayOfWeek)));
            Assert.Equal(DayOfWeek.Monday, 1.ChangeTypeTo(typeof(DayOfWeek)));
            // An empty string becomes null for a nullable target and 0 for int.
            Assert.Null("".ChangeTypeTo(typeof(int?)));
            Assert.Equal(0, "".ChangeTypeTo(typeof(int)));
            Assert.Equal((ushort)4370, "4370".ChangeTypeTo(typeof(ushort)));
            // The culture argument sets the decimal separator, so "1,5" is 1.5 under de-DE.
            Assert.Equal(1.5, "1,5".ChangeTypeTo(typeof(double), new CultureInfo("de-DE")));
            Assert.Equal(TimeSpan.FromHours(20), "20:00".ChangeTypeTo(typeof(TimeSpan)));
            Assert.Equal(new IPv4(192, 168, 1, 20), "192.168.1.20".ChangeTypeTo(typeof(IPv4)));
            Assert.Equal((byte)7, 7L.CastDir<byte>());
        }

        [Fact]
        public void TryChangeTypeToRefusesWhatDoesNotConvert()
        {
            object result;
            // Out-of-range or malformed input returns false instead of throwing. A nullable int
            // target yields a boxed int, here 12.
            Assert.False("300".TryChangeTypeTo(typeof(byte), CultureInfo.InvariantCulture, out result));
            Assert.False("1.2.3".TryChangeTypeTo(typeof(IPv4), CultureInfo.InvariantCulture, out result));
            Assert.True("12".TryChangeTypeTo(typeof(int?), CultureInfo.InvariantCulture, out result));
            Assert.Equal(12, result);
        }

        [Fact]
        public void CollectionHelpers()
        {
            var items = new ObservableCollection<int> { 1, 2, 3, 4 };
            // RemoveBy returns the count removed: the even items 2 and 4.
            Assert.Equal(2, items.RemoveBy(n => n % 2 == 0));
            Assert.Equal(new[] { 1, 3 }, items);
            Assert.Equal(1, new[] { "/a", "/td", "x" }.IndexOf("/td"));
            Assert.Equal(-1, new List<int> { 5 }.IndexOf(n => n > 5));
            // &, <, > and " are replaced by their XML entities.
            Assert.Equal("a&amp;&lt;b&gt;&quot;", "a&<b>\"".Escape());
        }

        [Fact]
        public void BitVectorExtractsLowBitsFirst()
        {
            // 0xB is binary 1011, so low bit first it reads true, true, false, true, then false
            // for the fifth bit.
            Assert.Equal(new[] { true, true, false, true, false }, BitVector.Extract(0xB, 5));
            Assert.Equal(32, BitVector.Extract(uint.MaxValue, 32).Length);
            // The highest bit lands at index 31.
            Assert.True(BitVector.Extract(0x80000000, 32)[31]);
        }

        [Fact]
        public void IPv4KeepsItsOctetOrder()
        {
            var ip = IPv4.Parse("10.1.2.3");
            // The first octet is the most significant byte: 10 becomes 0x0A. BinaryReverse flips
            // the byte order, and the constructor given true reads that reversed form back.
            Assert.Equal(0x0A010203u, ip.ToUInt32());
            Assert.Equal(0x0302010Au, ip.BinaryReverse);
            Assert.Equal(ip, new IPv4(ip.BinaryReverse, true));
            Assert.Equal("10.1.2.3", ip.ToString());
            Assert.True(IPv4.Parse("224.0.0.1").IsMulticast);
            // An address in the 0.x.x.x range cannot be assigned to a node.
            Assert.False(IPv4.Parse("0.1.2.3").IsValidForNodeAssignment);
            // TryParse returns false because 256 does not fit in an octet.
            Assert.False(IPv4.TryParse("256.1.1.1"));
        }
    }
}
