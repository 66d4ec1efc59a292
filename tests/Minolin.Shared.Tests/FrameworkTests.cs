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
    }
}
