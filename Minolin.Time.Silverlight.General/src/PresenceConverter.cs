/*
 * Turns an integer presence code into display text: the two special codes come from a localized
 * list, and every other code is looked up among GlobalData.RequestTypes.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Silverlight.Framework;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Silverlight.Markup;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// تبدیل حضور به متن 
    /// بصورت عادی، مرخصی، ماموریت و ...
    /// </summary>
    public class PresenceConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int style = (int)value;
            // Code 0 takes the second entry of the PresenceTrafficStatuses list and -1 takes the
            // first; the NameIDPair object itself is returned, not a string.
            if (style == 0 || style == -1)
            {
                List<NameIDPair> names = ResourceUtility.CreateNameIDPair((System.Type)null, "PresenceTrafficStatuses", 1);
                return style == 0 ? names[1] : names[0];
            }
            else 
            {
                // A request type id with no match yields null.
                return GlobalData.RequestTypes.FirstOrDefault(n => n.RequestTypeID == style)?.RequestTypeName;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
