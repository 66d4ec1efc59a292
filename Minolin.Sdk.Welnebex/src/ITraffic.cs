using System;

namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// ترافیک
    /// </summary>
    public interface ITraffic
    {
        /// <summary>
        /// دستگاه
        /// </summary>
        IDevice Device { get; }
        /// <summary>
        /// شماره کاربر بر روی سیستم
        /// </summary>
        Int64 UserID { get; }
        /// <summary>
        /// تاریخ حضور یا غیاب
        /// </summary>
        DateTime Date { get; }
        /// <summary>
        /// روش شناسایی
        /// </summary>
        IdentificationMode Mode { get; }
        /// <summary>
        /// تردد
        /// </summary>
        Int32 InOut { get; }
        /// <summary>
        /// رویداد
        /// </summary>
        Int32 Event { get; }
        /// <summary>
        /// حداکثر تعاد تمامی حضوری های ثبت شده
        /// </summary>
        Int32 MaxCount { get; }
        /// <summary>
        /// نمره ترافیک
        /// </summary>
        Int32 Count { get; }
        /// <summary>
        /// تصویر
        /// </summary>
        Byte[] Image { get; }
        /// <summary>
        /// متن وارد شده با کارت های دارای حافظه بیش از 1 کیلوبایت
        /// </summary>
        String Message { get; set; }
        /// <summary>
        /// اجاره بازکردن رله
        /// </summary>
        Boolean Access { get; set; }
        /// <summary>
        /// نشانه گذاری
        /// </summary>
        Boolean Mark { get; set; }
    }
}
