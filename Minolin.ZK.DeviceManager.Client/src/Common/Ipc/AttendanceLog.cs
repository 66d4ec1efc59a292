/*
 * Describes one attendance record from a device, with its user, verification method, in/out mode
 * and time, as a DataEntity whose properties are stored through GetValue/SetValue. KnownType lists
 * the two enum types for the data contract serializer.
 */
using Solmevel;
using System;
using System.Runtime.Serialization;

namespace Minolin.ZK.DeviceManager.Client.Common.Ipc
{
    [DataContract(Namespace = "http://www.devices.example/zk/client/entities")]
    [KnownType(typeof(VerifyMode))]
    [KnownType(typeof(InOutMode))]
    [Serializable]
    public class AttendanceLog : DataEntity
    {
        public int DeviceID { get => GetValue<int>(); set => SetValue(value); }
        /// <summary>
        /// UserID is a long, unlike the int DeviceID.
        /// </summary>
        public long UserID { get => GetValue<long>(); set=> SetValue(value); }
        public VerifyMode VerifyMode { get => GetValue<VerifyMode>(); set => SetValue(value); }
        public InOutMode InOutMode { get => GetValue<InOutMode>(); set => SetValue(value); }
        public DateTime DateTime { get => GetValue<DateTime>(); set => SetValue(value); }

        public bool IsChecked { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// Overrides the base factory so it returns an AttendanceLog, not another DataEntity type.
        /// </summary>
        protected override DataEntity CreateInstance() => new AttendanceLog();
    }
}
