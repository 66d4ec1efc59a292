/*
 * Maps a Boolean to one of two neighbouring entries of a resource list and back, with
 * ListResourceConverter doing the lookup: false picks the pair with ID BaseID and true the pair
 * with BaseID + 1.
 */
using System;
using System.Windows.Markup;
using System.Linq.Expressions;

namespace Solmevel.Silverlight.Markup
{
    /// <summary>
    /// Used for Binding job of a check box to a Dual Value of a resource 
    /// </summary>
    public class DualResourceConverter : ListResourceConverter
    {
        #region Overrides

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // Example: with the default BaseID of 1, true looks up ID 2 and false looks up ID 1; a
            // non-Boolean value throws on this cast.
            Boolean val = (Boolean) value;
            return base.Convert(val ? BaseID + 1 : BaseID, targetType, parameter, culture);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = base.ConvertBack(value, targetType, parameter, culture);
            if (result == null)
            {
                return null;
            }
            // The base returns the pair's boxed ID, so only BaseID + 1 maps back to true and any
            // other ID, BaseID included, gives false.
            return result.Equals(BaseID + 1);
        }
        #endregion Overrides
    }
}
