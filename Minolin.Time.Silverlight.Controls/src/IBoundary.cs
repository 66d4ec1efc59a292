using System.Windows.Media;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// A time marker on a shift-day timeline; the line colour can only be set, not read back.
    /// </summary>
    public interface IBoundary
    {
        //دریافت یا تنظیم موقعیت زمانی مرز
        Solmevel.Silverlight.Time Position { get; set; }

        //دریافت یا تنظیم رنگ نوار زمانی
        Color LineColor { set; }

        //دریافت یا تنظیم شناسه مرز
        int ID { get; set; }

        //دریافت یا تنظیم پاسخ
        object Tag { get; set; }
    }
}
