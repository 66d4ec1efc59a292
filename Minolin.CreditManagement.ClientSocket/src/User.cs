/*
 * User account record holding a key, user name, password bytes, names, an optional status and an
 * access template. AccessTemplate is named as a known type so the data contract serializer accepts
 * the embedded object.
 */
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{   
    /// <summary>
    /// کاربر
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(AccessTemplate))]
    public class User : Solmevel.DataEntity
    {
        /// <summary>
        /// کلید کاربر
        /// </summary>
        [DataMember]
        public int ID
        {
            get { return this.GetValue<int>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }
        /// <summary>
        /// نام کاربری
        /// </summary>
        [DataMember]
        public string UserName
        {
            get { return this.GetValue<string>(nameof(UserName)); }
            set { this.SetValue(nameof(UserName), value); }
        }
        /// <summary>
        /// رمز ورود
        /// </summary>
        [DataMember]
        public byte[] Password
        {
            // Password is a byte array marked DataMember, so the bytes are serialized with the
            // rest of the user whenever a User is sent.
            get { return this.GetValue<byte[]>(nameof(Password)); }
            set { this.SetValue(nameof(Password), value); }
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
        /// وضعیت فعال/غیر فعال
        /// </summary>
        [DataMember]
        public bool? Status
        {
            // Status is bool?, unlike Customer.Status, so null is a third state beside true and
            // false, and code reading it must handle null.
            get { return this.GetValue<bool?>(nameof(Status)); }
            set { this.SetValue(nameof(Status), value); }
        }

        /// <summary>
        /// الگوی دسترسی
        /// </summary>
        [DataMember]
        public AccessTemplate AccessTemplate
        {
            // The AccessTemplate object is held and serialized as a whole inside the user, not as
            // a key.
            get { return this.GetValue<AccessTemplate>(nameof(AccessTemplate)); }
            set { this.SetValue(nameof(AccessTemplate), value); }
        }
    }
}
