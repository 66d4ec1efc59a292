using System.Windows.Media;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// A single work bar inside a shift day, placed between its Start and End times.
    /// </summary>
    public interface IWorkItem
    {
        //دریافت یا تنظیم شناسه نوار کار
        int WorkItemID { get; set; }

        //دریافت یا تنظیم زمان آغاز فعالیت
        Solmevel.Silverlight.Time Start { get; set; }

        // دریافت یا تنظیم  زمان پایان فعالیت
        Solmevel.Silverlight.Time End { get; set; }

        // دریافت یا تنظیم رنگ پیش زمینه
        Color ForeColor { get; set; }

        // دریافت یا تنظیم رنگ پس زمینه
        Color BackColor { get; set; }

        // دریافت یا تنظیم متن زمینه نوار کار
        string Text { get; set; }

        // دریافت یا تنظیم پاسخ
        object Tag { get; set; }
    }
}
