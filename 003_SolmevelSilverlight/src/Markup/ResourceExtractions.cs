using System.Windows;
using Solmevel.Silverlight;
using System.Windows.Resources;

namespace Solmevel.Silverlight.Markup
{
    /// <summary>
    /// Declaration order gives Sequential zero and Custom one as underlying values.
    /// </summary>
    public enum ExtractType
    {
        Sequential,
        Custom
    }
    public enum SortOrder
    {
        None,
        Ascending,
        Descending
    }
}
