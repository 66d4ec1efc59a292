using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{

    /// <summary>
    /// این کلاس وضعیت فردی در شناسایی را در دستگاه ها مشخص می کند
    /// </summary>
    [DataContract(Namespace ="http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class DeviceEmployeeStatus
    {
        /// <summary>
        /// Null when the device holds a person the local system does not know by ID.
        /// </summary>
        [DataMember]
        public int? EmployeeID { set; get; }

        /// <summary>
        /// کد کاربر
        /// </summary>
        [DataMember]
        public long EmployeeCode { set; get; }

        [DataMember]
        public string FullName { set; get; }

        /// <summary>
        /// Method by which the device identifies this person.
        /// </summary>
        [DataMember]
        public IdentificationType IdentificationType { get; set; }

        /// <summary>
        /// نشان می دهد که فرد مدیر سیستم هست یا خیر
        /// </summary>
        [DataMember]
        public bool IsAdmin { get; set; }

        /// <summary>
        /// نشان می دهد که فرد درون دستگاه تعریف شده  و یا در حالت مخصوصی قرار دارد
        /// </summary>
        [DataMember]
        public ExistenceState State { set; get; }

        /// <summary>
        /// نشان می دهد که فرد به حالت رمز عبور تعریف شده در دستگاه هست
        /// </summary>
        [DataMember]
        public bool HavePassword { set; get; }

        /// <summary>
        /// نشان می دهد که دستگاه فرد را به حالت کارت عدد تعریف کرده جند عدد شماره برای کارت ثبت کرده است
        /// </summary>
        [DataMember]
        public byte CountCord { set; get; }

        /// <summary>
        /// نشان می دهد که دستگاه فرد را به حالت اثر انگشت تعریف کرده جند عدد انگشت در دستگاه ثبت کرده است
        /// </summary>
        [DataMember]
        public byte CountFinger { set; get; }

        /// <summary>
        /// نشان می دهد که دستگاه فرد را به حالت چهره تعریف کرده جند عدد الگو در دستگاه ثبت کرده است
        /// </summary>
        [DataMember]
        public byte CountFace { set; get; }

        /// <summary>
        /// نشان می دهد که دستگاه فرد را به حالت عنبیه تعریف کرده جند عدد الگو در دستگاه ثبت کرده است
        /// </summary>
        [DataMember]
        public byte CountIris { set; get; }
    }
}
