/*
 * Device type description that Device embeds. Besides its key, name and plug-in key string, it
 * carries a plain category key and a list of SupportedOutput entries. The KnownType attribute
 * names List<SupportedOutput> so the data contract serializer accepts that list when a DeviceType
 * is sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// نوع دستگاه
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(List<SupportedOutput>))]
    public class DeviceType : Solmevel.DataEntity
    {
        /// <summary>
        /// کد نوع دستگاه
        /// </summary>
        [DataMember]
        public int ID
        {
            get { return this.GetValue<int>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }
        /// <summary>
        /// نام نوع دستگاه
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return this.GetValue<string>(nameof(Name)); }
            set { this.SetValue(nameof(Name), value); }
        }
        /// <summary>
        /// افزونه آن دستگاه
        /// </summary>
        [DataMember]
        public string PlugInKey
        {
            get { return this.GetValue<string>(nameof(PlugInKey)); }
            set { this.SetValue(nameof(PlugInKey), value); }
        }
        /// <summary>
        /// کد گروه دستگاه
        /// </summary>
        [DataMember]
        public int CategoryID
        {
            // CategoryID holds a category key as a plain int rather than an embedded
            // DeviceCategory object, so only the number travels with this type.
            get { return this.GetValue<int>(nameof(CategoryID)); }
            set { this.SetValue(nameof(CategoryID), value); }
        }
        /// <summary>
        /// پشتیبانی چاپگر کوچک
        /// </summary>
        [DataMember]
        public List<SupportedOutput> SupportedOutputs
        {
            // No list is created in this class; the value is whatever was last set or deserialized
            // into the base store.
            get { return this.GetValue<List<SupportedOutput>>(nameof(SupportedOutputs)); }
            set { this.SetValue(nameof(SupportedOutputs), value); }
        }
    }
}
