using System;
using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{
    /// <summary>
    /// A scan the device could not match to a known person.
    /// </summary>
    [DataContract(Namespace ="http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class UnknownLog
    {
        [DataMember]
        public int DeviceID { set; get; }

        /// <summary>
        /// Time recorded for the scan.
        /// </summary>
        [DataMember]
        public DateTime CheckTime { set; get; }

        /// <summary>
        /// تصویر فردی که اثر نا مشخصی از او ثبت شده
        /// </summary>
        [DataMember]
        public byte[] FaceShot { set; get; }

        /// <summary>
        /// شناسه کاربر
        /// این خاصیت اگر عدم شناسایی به دلیل عدم وجود شماره کارت باشد مقدار پر شده دارد
        /// </summary>
        [DataMember]
        public int? EmployeeID { set; get; }

        /// <summary>
        /// کد کاربر
        /// این خاصیت اگر عدم شناسایی به دلیل عدم وجود شماره کارت باشد مقدار پر شده دارد
        /// </summary>
        [DataMember]
        public long EmployeeCode { set; get; }

    }
}
