/*
 * Plain data classes with no behavior describe devices, device types, per-zone device counts and
 * per-user data for a device; they share integer DeviceID, DeviceTypeID and ZoneID properties but
 * hold no references to each other.
 */
using System;
using System.Collections.Generic;

namespace Minolin.Time.Device
{
    public class Device
    {
        public int DeviceID { get; set; }
        public int DeviceTypeID { get; set; }
        public int ZoneID { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// Not initialized here, so this stays null until a caller assigns a list.
        /// </summary>
        public List<DeviceParameter> Parameters { get; set; }
    }

    public class DeviceInfo
    {
        public int DeviceID { get; set; }
        public int DeviceTypeID { get; set; }
        public string DeviceName { get; set; }
        public string DeviceTypeName { get; set; }
        public string DeviceIP { get; set; }
        /// <summary>
        /// Nullable, so a missing port is distinct from zero; set values fit 0 to 65535.
        /// </summary>
        public ushort? DevicePort { get; set; }
        public bool DevicStatus { get; set; }
    }

    public class DeviceTree
    {
        public int ZoneID { get; set; }
        public int DeviceID { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// Null when no update time has been set.
        /// </summary>
        public DateTime? LastUpdate { get; set; }
    }

    public class DeviceType
    {
        public int DeviceTypeID { get; set; }
        public string DeviceTypeName { get; set; }
    }

    public class ZoneDeviceUsedCount
    {
        public int ZoneID { get; set; }
        public int Count { get; set; }
    }

    public class UserDeviceInformation
    {
        public int AuthenticationTypeID { get; set; }
        public byte[] FaceImage { get; set; }
        /// <summary>
        /// Each list entry is one card's raw bytes; like FingerPrints, the list is null until
        /// assigned.
        /// </summary>
        public List<byte[]> Cards { get; set; }
        public List<byte[]> FingerPrints { get; set; }
        public byte[] Password { get; set; }
        public bool IsDeviceAdmin { get; set; }

        public int UserID { get; set; }
        public string UserName { get; set; }
    }
}
