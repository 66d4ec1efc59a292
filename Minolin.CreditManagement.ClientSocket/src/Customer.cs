/*
 * Customer record sent under the same data contract namespace as the other entities. Each property
 * is a DataMember whose getter and setter go through GetValue and SetValue on the
 * Solmevel.DataEntity base, keyed with nameof. This keeps the store key, the property name and the
 * default serialized member name the same string. No KnownType attributes are needed because every
 * member is a primitive, a nullable primitive or a string.
 */
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// مشتری
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    public class Customer : Solmevel.DataEntity
    {
        /// <summary>
        /// کلید ملاک کارت
        /// </summary>
        [DataMember]
        public int ID
        {
            // Renaming this property changes both the base store key, through nameof, and the
            // default data member name on the wire, so old and new peers would no longer match.
            get { return this.GetValue<int>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }
        /// <summary>
        /// نام
        /// </summary>
        [DataMember]
        public string FirstName
        {
            get { return this.GetValue<string>(nameof(FirstName)); }
            set { this.SetValue(nameof(FirstName), value); }
        }
        /// <summary>
        /// نام خانوادگی
        /// </summary>
        [DataMember]
        public string LastName
        {
            get { return this.GetValue<string>(nameof(LastName)); }
            set { this.SetValue(nameof(LastName), value); }
        }
        /// <summary>
        /// کد ملی
        /// </summary>
        [DataMember]
        public string NationalCode
        {
            // NationalCode, CellPhone and Phone are plain strings with no format check in this
            // class; whatever string is set is stored and serialized as is.
            get { return this.GetValue<string>(nameof(NationalCode)); }
            set { this.SetValue(nameof(NationalCode), value); }
        }
        /// <summary>
        /// شماره همراه
        /// </summary>
        [DataMember]
        public string CellPhone
        {
            get { return this.GetValue<string>(nameof(CellPhone)); }
            set { this.SetValue(nameof(CellPhone), value); }
        }
        /// <summary>
        /// کلید کارت بانکی
        /// </summary>
        [DataMember]
        public int? CardID
        {
            // CardID is int?, so a customer can exist with no card key; null is a distinct value
            // from 0 here.
            get { return this.GetValue<int?>(nameof(CardID)); }
            set { this.SetValue(nameof(CardID), value); }
        }
        /// <summary>
        /// تلفن ثابت
        /// </summary>
        [DataMember]
        public string Phone
        {
            get { return this.GetValue<string>(nameof(Phone)); }
            set { this.SetValue(nameof(Phone), value); }
        }
        /// <summary>
        /// وضعیت فعال/غیر فعال
        /// </summary>
        [DataMember]
        public bool Status
        {
            // Status is a plain bool, so it has no unset state as seen from this type, unlike
            // User.Status, which is bool?.
            get { return this.GetValue<bool>(nameof(Status)); }
            set { this.SetValue(nameof(Status), value); }
        }
        /// <summary>
        /// شماره سریال کارت
        /// </summary>
        [DataMember]
        public string SerialNumber
        {
            // SerialNumber is kept as its own string beside CardID; nothing in this class keeps
            // the two in agreement.
            get { return this.GetValue<string>(nameof(SerialNumber)); }
            set { this.SetValue(nameof(SerialNumber), value); }
        }
    }
}
