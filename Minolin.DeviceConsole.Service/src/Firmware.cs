/*
 * Pairs an open firmware file stream with an address, plus settable fields for the last part and
 * an optional last-send value.
 */
namespace Minolin.DeviceConsole.Service
{
    class Firmware
    {
        public Firmware(System.IO.FileStream file, string address)
        {
            this.StreamFirmware = file;
            this.Address = address;
        }
        public System.IO.FileStream StreamFirmware { get; }
        public int LastPart { get; set; }
        public long? LastSend { get; set; }

        public string Address { get; set; }
    }
}
