/*
 * Chooses a tree-node icon from the schedule of the Group behind an ItemTreeEntity. The images are
 * declared in XAML as ImageItem children, which ContentProperty routes into Items, and each is
 * found by its value number: 2 for a days-off schedule and 1 for other groups. Values that are not
 * such nodes, and groups with an Elastic schedule, get no image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.UI
{
    [ContentProperty("Items")]
    public class ImageSorceConvertor : IValueConverter
    {


        public ImageSorceConvertor()
        {
            Items = new List<ImageItem>();
        }

        public List<ImageItem> Items { get; set; }
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ItemTreeEntity item = value as ItemTreeEntity;
            if (item != null)
            {
                Group group = item.ObjectTree as Group;
                if (group != null)
                {
                    
                        // Elastic is tested first, so a schedule with both the Elastic and DaysOff
                        // flags shows no image.
                        if ((group.Scheduling != null) && (((group.Scheduling.Type & ScheduleType.Elastic) == ScheduleType.Elastic)))
                        {
                            return null;
                        }
                        if ((group.Scheduling != null) && (((group.Scheduling.Type & ScheduleType.DaysOff) == ScheduleType.DaysOff)))
                        {
                            // If no item with value 2 is declared, the method falls through to
                            // return null rather than using the value 1 image.
                            var DayOff = Items.FirstOrDefault(n => n.value == 2);
                            if (DayOff != null)
                                return DayOff.Source;
                        }
                        else
                        {
                            // Also taken when Scheduling is null.
                            var Activity = Items.FirstOrDefault(n => n.value == 1);
                            if (Activity != null)
                                return Activity.Source;
                        }
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
    /// <summary>
    /// One image entry for ImageSorceConvertor; value is the key the converter looks up, and when
    /// several entries share a value the first one is used.
    /// </summary>
    public class ImageItem
    {
        public int value { get; set; }
        public System.Windows.Media.ImageSource Source { get; set; }
    }
}
