using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Moves the discount grid's header row with the grid's horizontal scroll: the offset becomes a
    /// negative left margin.
    /// </summary>
    public class GroupDiscountClient : IValueConverter
    {
        public static readonly GroupDiscountClient Default = new GroupDiscountClient();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new Thickness(-System.Convert.ToDouble(value, culture), 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Shows a card group's name for its ID, from the card groups GroupDiscountWindow loaded; an
    /// unknown ID shows as the ID.
    /// </summary>
    public class CardGroupConverter : IValueConverter
    {
        public static readonly CardGroupConverter Default = new CardGroupConverter();

        public List<GroupEntity> Groups { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var group = Groups?.FirstOrDefault(n => Equals(n.GroupID, value));
            return group == null ? System.Convert.ToString(value, culture) : group.Name;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The discount grid's check cell.
    /// </summary>
    public class CheckItem : CheckBox
    {
    }

    /// <summary>
    /// Shows a bool? as the text of the discount type combo (CommonResource.xaml's
    /// NullableBoolConverter): null as empty text, otherwise True or False, and reads it back.
    /// </summary>
    public class NullableBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? string.Empty : value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result;
            return bool.TryParse(value as string, out result) ? (bool?)result : null;
        }
    }
}
