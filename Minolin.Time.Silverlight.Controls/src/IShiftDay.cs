using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// One day row of the shift timeline; it owns its shift bars, timelines and boundaries, which
    /// are added and removed through these methods.
    /// </summary>
    public interface IShiftDay
    {
        /// <summary>
        /// دریافت یا تنظیم شناسه روز
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// دریافت یا تنظیم شاخص روز
        /// </summary>
        int DayIndex { get; set; }

        /// <summary>
        /// دریافت یا تنظیم پاسخ
        /// </summary>
        object Tag { get; set; }

        /// <summary>
        /// اضافه کردن کار جدید
        /// </summary>
        /// <param name="start">زمان آغاز</param>
        /// <param name="end">زمان پایان</param>
        /// <returns></returns>
        IWorkItem AddShiftBar(Solmevel.Silverlight.Time start, Solmevel.Silverlight.Time end);

        /// <summary>
        /// اضافه کردن کار جدید
        /// </summary>
        /// <param name="start">زمان آغاز</param>
        /// <param name="end">زمان پایان</param>
        /// <returns></returns>
        IWorkItem AddShiftBar(TimeSpan start, TimeSpan end);

        /// <summary>
        /// اضافه کردن کار جدید
        /// </summary>
        /// <param name="start">زمان آغاز</param>
        /// <param name="end">زمان پایان</param>
        /// <returns></returns>
        List<IWorkItem> AddShiftBarAndRow(TimeSpan start, TimeSpan end);

        /// <summary>
        /// پاک کردن نوار شیفت
        /// </summary>
        /// <param name="item">نوار شیفت مورد نظر</param>
        /// <returns>نتایج عملیات</returns>
        bool RemoveShiftBar(IWorkItem item);

        /// <summary>
        /// پاک کردن نوار شیفت
        /// </summary>
        /// <param name="workItemID">شناسه نوار شیفت</param>
        /// <returns>نتایج عملیات</returns>
        bool RemoveShiftBar(int workItemID);

        /// <summary>
        /// اضافه کردن نوار زمانی جدید
        /// </summary>
        /// <param name="start">زمان آغاز</param>
        /// <param name="startType">نوع آغاز نوار زمانی</param>
        /// <param name="end">زمان پایان</param>
        /// <param name="endType">نوع پایان نوار زمانی</param>
        /// <returns></returns>
        ITimeline AddTimeLine(Solmevel.Silverlight.Time start, string startType, Solmevel.Silverlight.Time end, string endType);

        /// <summary>
        /// اضافه کردن نوار زمانی جدید
        /// </summary>
        /// <param name="start">زمان آغاز</param>
        /// <param name="startType">نوع آغاز نوار زمانی</param>
        /// <param name="end">زمان پایان</param>
        /// <param name="endType">نوع پایان نوار زمانی</param>
        /// <returns></returns>
        ITimeline AddTimeLine(TimeSpan start, string startType, TimeSpan end, string endType);

        /// <summary>
        /// پاک کردن نوار زمانی
        /// </summary>
        /// <param name="item">نوار زمانی مورد نظر جهت پاک کردن</param>
        /// <returns>نتیجه عملیات</returns>
        bool RemoveTimeline(ITimeline item);

        /// <summary>
        /// پاک کردن نوار زمانی
        /// </summary>
        /// <param name="index">شاخص نوار زمانی</param>
        /// <returns>نتیجه عملیات</returns>
        bool RemoveTimeline(int index);

        /// <summary>
        /// اضافه کردن مرز فعالیت
        /// </summary>
        /// <param name="position">موقعیت زمانی مرز</param>
        /// <returns>مرز ایجاد شده</returns>
        IBoundary AddBoundary(Solmevel.Silverlight.Time position);

        /// <summary>
        /// حذف کردن مرز فعالیت
        /// </summary>
        /// <param name="boundary">شیء مرز فعالیت</param>
        /// <returns>نتیجه حذف مرز</returns>
        bool RemoveBoundary(IBoundary boundary);

        /// <summary>
        /// حذف کردن مرز فعالیت
        /// </summary>
        /// <param name="position">موقعیت زمانی برای حذف</param>
        /// <returns>نتیجه حذف مرز</returns>
        bool RemoveBoundary(Solmevel.Silverlight.Time position);

        /// <summary>
        /// حذف همه مرزهای فعالیت
        /// </summary>
        void RemoveAllBoundaries();

        /// <summary>
        /// پاک کردن همه شیفت های کار
        /// </summary>
        void ClearShiftBars();

        /// <summary>
        /// پاک کردن همه نوار های زمانی
        /// </summary>
        void ClearTimeLines();

        /// <summary>
        /// تنظیم نمایش اطلاعات در بند زمانی
        /// </summary>
        /// <param name="list">لیست داده‌های نمایشی</param>
        void SetToolTip(List<ToolTip> list);

        /// <summary>
        /// دریافت مجموعه نوار زمانی شیفت ها
        /// </summary>
        /// <returns>مجموعه نوار زمانی شیفت ها</returns>
        IList<IWorkItem> GetWorkItems();

        /// <summary>
        /// دریافت مجموعه نوار زمانی زیر آن
        /// </summary>
        /// <returns>مجموعه نوار زمانی زیر آن</returns>
        IList<ITimeline> GetTimeLines();

        /// <summary>
        /// دریافت مجموعه مرزها
        /// </summary>
        /// <returns>مجموعه مرزها</returns>
        IList<IBoundary> GetBoundaries();

        /// <summary>
        /// دریافت یا تنظیم نشانگر متن
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// دریافت یا تنظیم موقعیت زمانی نشانگر
        /// </summary>
        Solmevel.Silverlight.Time CaretPosition { get; set; }

        /// <summary>
        /// دریافت یا تنظیم نمایش داده نشدن مکان نشانگر
        /// </summary>
        Visibility CaretVisible { get; set; }
    }
}
