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
        Custom,
        /// <summary>
        /// The names are the objects' own names (an enum's member names), so no resource list is
        /// read.
        /// </summary>
        ObjectName,
        /// <summary>
        /// Names and integer IDs alternate, read as with Custom.
        /// </summary>
        Integer,
        /// <summary>
        /// Plain texts, numbered from the base ID in list order as with Sequential.
        /// </summary>
        Text,
        /// <summary>
        /// The texts carry no IDs of their own: numbered from the base ID as with Sequential.
        /// </summary>
        None
    }
    /// <summary>
    /// What a created pair is keyed by: ID numbers the pairs from one, in list order.
    /// </summary>
    public enum CreatePairType
    {
        ID
    }
    public enum SortOrder
    {
        None,
        Ascending,
        Descending
    }
}
