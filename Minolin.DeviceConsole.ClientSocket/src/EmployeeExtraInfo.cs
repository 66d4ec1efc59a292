using System;
using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{

    /// <summary>
    /// این کلاس اطلاعات مربوط به کاربری را نمایش می دهد
    /// که برای همه دستگاه مشترک بوده و ارتباطی با تجهیزات ندارد
    /// </summary>
    [DataContract(Namespace ="http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class EmployeeExtraInfo
    {
        /// <summary>
        /// شناسه کاربر
        /// </summary>
        [DataMember]
        public int EmployeeID { set; get; }

        /// <summary>
        /// نام کاربری
        /// که با آن در سیستم مدیریت لاگین می کند
        /// </summary>
        [DataMember]
        public string UserName { set; get; }

        /// <summary>
        /// رمز عبور
        /// که با آن در سیستم مدیریت لاگین می کند
        /// به صورت ایجاد شده سیستم به صورت مخفی ذخیره می شود
        /// </summary>
        [DataMember]
        public byte[] Password { set; get; }

        /// <summary>
        /// نشان می دهد که حساب کاربری قفل هست یا خیر
        /// </summary>
        [DataMember]
        public bool IsLocked { set; get; }

        /// <summary>
        /// زمان آخرین قفل شدن حساب
        /// </summary>
        [DataMember]
        public DateTime? LastLockoutDate { set; get; }

        /// <summary>
        /// شماره پرسنلی
        /// </summary>
        [DataMember]
        public string PersonnelCode { get; set; }

        /// <summary>
        /// جنسیت فرد false مرد و 
        /// true زن
        /// </summary>
        [DataMember]
        public bool Gender { get; set; }

        /// <summary>
        /// آدرس پست الکترونیکی فرد
        /// </summary>
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// ریزعکس تصویر فرد
        /// </summary>
        [DataMember]
        public byte[] ThumbImage { get; set; }
    }
}
