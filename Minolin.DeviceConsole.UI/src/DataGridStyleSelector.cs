using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// یک استایل سجعه جهت رنگ گذاری بر روی ردیف های دیتاگرید هنگام مشخص نمودن استعتباری یا عدم اعتبار ردیف
    /// </summary>
    public class DataGridStyleSelector : StyleSelector
    {
        public Color Warning { get; set; }
        /// <summary>
        /// Invalid rows get a fresh style with a Warning-coloured background. All other rows, and
        /// items that are not OnlineTrafficDataModel, get the default style.
        /// </summary>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // به دست اواردن داده مربوط به سطر هایی که قرار است مشخص شوند
            OnlineTrafficDataModel dataRow = item as OnlineTrafficDataModel;
            if (dataRow != null)
            {
                if (dataRow.IsValid == false)
                {
                    Style DataGridItemStyle = new Style(typeof(DataGridRow));
                    DataGridItemStyle.Setters.Add(new Setter { Property = DataGridRow.BackgroundProperty, Value = new SolidColorBrush(this.Warning) });
                    return DataGridItemStyle;
                }
            }
            return base.SelectStyle(item, container);
        }
    }
}
