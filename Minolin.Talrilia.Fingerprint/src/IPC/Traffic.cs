/*
 * Records one traffic event with person code, time, device, type and authentication, and gives a
 * short text summary.
 */
namespace Minolin.Talrilia.Fingerprint.IPC
{
    using System;

    public class Traffic
    {
        public long PersonelCode { get; set; }

        public DateTime DateTime { get; set; }

        public uint? DeviceID { get; set; }

        public TrafficType TrafficType { get; set; }

        public int TrafficTypeCode { get; set; }

        public AuthenticationType AuthenticationType { get; set; }

        public string DeviceSerial { get; set; }

        public DateTime ReceiveDateTime { get; set; }

        public override string ToString()
        {
            // A null device ID prints as <NULL> rather than as empty text.
            var deviceId = DeviceID.HasValue ? DeviceID.ToString() : "<NULL>";
            // The summary leaves out the traffic type, authentication type and receive time.
            return $"Personel Code:{PersonelCode}, Date and Time:{DateTime}, Device ID:{deviceId}, Device Serial:{DeviceSerial ?? "<NULL>"}";
        }
    }
}
