using System.Windows;
using System.Windows.Media;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// سک مربوط به نوار زمانی
    /// </summary>
    public interface ITimeline
    {
        /// <summary>
        /// دریافت یا تنظیم رنگ دایره اول
        /// </summary>
        Color FirstArrowColor { get; set; }

        /// <summary>
        /// دریافت یا تنظیم رنگ دایره دوم
        /// </summary>
        Color SecondArrowColor { get; set; }

        /// <summary>
        /// دریافت یا تنظیم موقعیت آغاز نوار زمانی
        /// </summary>
        Visibility FirstArrowVisible { get; set; }

        /// <summary>
        /// دریافت یا تنظیم موقعیت پایان نوار زمانی
        /// </summary>
        Visibility SecondArrowVisible { get; set; }

        /// <summary>
        /// دریافت یا تنظیم موقعیت آغاز نوار زمانی
        /// </summary>
        Solmevel.Silverlight.Time Start { get; set; }

        /// <summary>
        /// دریافت یا تنظیم موقعیت پایان نوار زمانی
        /// </summary>
        Solmevel.Silverlight.Time End { get; set; }

        /// <summary>
        /// دریافت یا تنظیم رنگ پیش زمینه نوار زمانی
        /// </summary>
        Color ForeColor { get; set; }

        /// <summary>
        /// دریافت یا تنظیم رنگ پس زمینه نوار زمانی
        /// </summary>
        Color BackColor { get; set; }

        /// <summary>
        /// دریافت یا تنظیم متن نوار زمانی
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// دریافت یا تنظیم پاسخ
        /// </summary>
        object Tag { get; set; }
    }
}
