using System;
using System.Windows.Markup;

namespace Solmevel.Silverlight.Markup
{
    #region ResourceBind

    /// <summary>
    /// Return a resource data (String) as a DataSource for a ComboBox
    /// </summary>
    public class ResourceBind : ResourceMarkup
    {

        protected override object ProvideValueOverride()
        {
            object result = base.ProvideValueOverride();
            // A missing resource shows as "<NULL>" rather than an empty value.
            return result == null ? "<NULL>" : result;
        }
    }

    #endregion
}
