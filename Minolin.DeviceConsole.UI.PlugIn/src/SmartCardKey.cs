/*
 * Holds one card sector's number, key type byte and key bytes.
 */
namespace Minolin.DeviceConsole.UI.PlugIn
{
    public class SmartCardKey
    {
        public byte SectorNumber { get; set; }
        public byte KeyType { get; set; }
        public byte[] Value { get; set; }
    }
}
