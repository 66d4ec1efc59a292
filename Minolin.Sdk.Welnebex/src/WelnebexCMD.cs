using System;

namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// Bit flags meant to be combined, for example SET | USER is 1 | 64 = 65. Each member takes one
    /// bit, so sixteen groups fill the low sixteen bits. A new group must take the next unused
    /// shift, or it would collide with an existing bit.
    /// </summary>
    [Flags]
    enum WelnebexCMD
    {
        /// <summary>
        /// بدون دستور
        /// </summary>
        None = 0,
        /// <summary>
        /// دستور نوشتن اطلاعات
        /// </summary>
        SET = 1 << 0,
        /// <summary>
        /// دستور خواندن اطلاعات
        /// </summary>
        GET = 1 << 1,
        /// <summary>
        /// دستور مربوط به زمان و تاریخ
        /// </summary>
        DATETIME = 1 << 2,
        /// <summary>
        /// دستور مربوط به ترافیک
        /// </summary>
        TRAFFIC = 1 << 3,
        /// <summary>
        /// دستور مربوط به تنظیمات
        /// </summary>
        DEVICESETTING = 1 << 4,
        /// <summary>
        /// دستور مربوط به تعداد , لیست تاریخ و زمان
        /// </summary>
        LIST = 1 << 5,
        /// <summary>
        /// دستور مربوط به کاربر
        /// </summary>
        USER = 1 << 6,
        /// <summary>
        /// دستور حذف
        /// </summary>
        DELETE = 1 << 7,
        /// <summary>
        /// دستور پاکسازی
        /// </summary>
        CLEAN = 1 << 8,
        /// <summary>
        /// دستور کنترل ترددی
        /// </summary>
        ACCESS = 1 << 9,
        /// <summary>
        /// دستور اطلاعات دستگاه
        /// </summary>
        DEVICEINFO = 1 << 10,
        /// <summary>
        /// دستور مربوط به تعطیلات
        /// </summary>
        HOLIDAY = 1 << 11,
        /// <summary>
        /// دستورات ریموت
        /// </summary>
        REMOTE = 1 << 12,
        /// <summary>
        /// دستورات درب کنترل
        /// </summary>
        DOOR = 1 << 13,
        /// <summary>
        /// دستورت کیپد
        /// </summary>
        KEYPAD = 1 << 14,
        /// <summary>
        /// دستورات ویژه فرانت لاین ها
        /// </summary>
        VOICE = 1 << 15
    }
}
