/*
 * Holds a snapshot of one device: its model, firmware and fingerprint algorithm strings, a storage
 * capacity and a stored count for each kind of record, a clock value and a MAC. The copy
 * constructor lets a caller take a separate DeviceInfo whose properties can then be changed
 * without changing the source object's properties.
 */
using System;

namespace Minolin.Sdk.Welnebex
{
    public class DeviceInfo
    {
        /// <summary>
        /// Leaves the strings null, every int zero and Time at DateTime.MinValue until a caller
        /// sets them.
        /// </summary>
        public DeviceInfo()
        {
        }

        /// <summary>
        /// Copies all nineteen properties one at a time, and a null argument throws
        /// NullReferenceException on the first read. A property added to the class must also be
        /// copied here, or copies will keep its default value.
        /// </summary>
        public DeviceInfo(DeviceInfo deviceInfo)
        {
            ModelName = deviceInfo.ModelName;
            MaxUserStorage = deviceInfo.MaxUserStorage;
            MaxFaceStorage = deviceInfo.MaxFaceStorage;
            MaxFingerStorage = deviceInfo.MaxFingerStorage;
            MaxCardStorage = deviceInfo.MaxCardStorage;
            MaxPasswordStorage = deviceInfo.MaxPasswordStorage;
            MaxTrafficStorage = deviceInfo.MaxTrafficStorage;

            UserCount = deviceInfo.UserCount;
            FaceCount = deviceInfo.FaceCount;
            FingerCount = deviceInfo.FingerCount;
            CardCount = deviceInfo.CardCount;
            PasswordCount = deviceInfo.PasswordCount;
            TrafficCount = deviceInfo.TrafficCount;
            NewTrafficCount = deviceInfo.NewTrafficCount;
            NetInUse = deviceInfo.NetInUse;
            FpALgo = deviceInfo.FpALgo;
            Firmware = deviceInfo.Firmware;
            Time = deviceInfo.Time;
            Mac = deviceInfo.Mac;
        }



        public string ModelName { get; set; }
        public int MaxUserStorage { get; set; }
        public int MaxFaceStorage { get; set; }
        public int MaxFingerStorage { get; set; }
        public int MaxCardStorage { get; set; }
        public int MaxPasswordStorage { get; set; }
        public int MaxTrafficStorage { get; set; }

        public int UserCount { get; set; }
        public int FaceCount { get; set; }
        public int FingerCount { get; set; }
        public int CardCount { get; set; }
        public int PasswordCount { get; set; }
        public int TrafficCount { get; set; }
        public int NewTrafficCount { get; set; }
        public int NetInUse { get; set; }
        public string FpALgo { get; set; }
        public string Firmware { get; set; }
        public DateTime Time { get; set; }
        public MAC Mac { get; set; }
    }


}
