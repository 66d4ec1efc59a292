using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// دستگاه
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(DeviceType))]
    [KnownType(typeof(IPv4))]
    public class Device : Solmevel.DataEntity
    {
        /// <summary>
        /// کلید دستگاه
        /// </summary>
        [DataMember]
        public int ID
        {
            // Embeds the full DeviceType, including its outputs, plus a Solmevel IPv4 value. Both are
            // listed as known types so the serializer accepts them.
            get { return this.GetValue<int>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }
        /// <summary>
        /// نام دستگاه
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return this.GetValue<string>(nameof(Name)); }
            set { this.SetValue(nameof(Name), value); }
        }
        /// <summary>
        /// نوع دستگاه
        /// </summary>
        [DataMember]
        public DeviceType DeviceType
        {
            // Each Device carries its own copy of the type data on the wire, so lists of devices
            // repeat it.
            get { return this.GetValue<DeviceType>(nameof(DeviceType)); }
            set { this.SetValue(nameof(DeviceType), value); }
        }
        /// <summary>
        /// آدرس IP دستگاه
        /// </summary>
        [DataMember]
        public IPv4 IP
        {
            get { return this.GetValue<IPv4>(nameof(IP)); }
            set { this.SetValue(nameof(IP), value); }
        }
        /// <summary>
        /// پورت
        /// </summary>
        [DataMember]
        public int Port
        {
            // A plain int with no range check. Port numbers run from 0 to 65535, so values outside
            // that range are not rejected here.
            get { return this.GetValue<int>(nameof(Port)); }
            set { this.SetValue(nameof(Port), value); }
        }
        /// <summary>
        /// وضعیت دستگاه از نظر محلی بودن
        /// </summary>
        [DataMember]
        public bool IsLocalDevice
        {
            get { return this.GetValue<bool>(nameof(IsLocalDevice)); }
            set { this.SetValue(nameof(IsLocalDevice), value); }
        }
        /// <summary>
        /// وضعیت دستگاه از نظر اتصال به سرورهم 
        /// </summary>
        [DataMember]
        public bool IsConnected
        {
            // A serialized bool is a snapshot of the flag at the moment the sender serialized it.
            // It does not track the live connection afterwards.
            get { return this.GetValue<bool>(nameof(IsConnected)); }
            set { this.SetValue(nameof(IsConnected), value); }
        }
    }
}
