// Stand-in for the Silverlight SDK System.Windows.Data.PagedCollectionView; WPF's ListCollectionView
// does the grouping, sorting and filtering.
using System.Collections;
using System.Linq;

namespace System.Windows.Data
{
    public class PagedCollectionView : ListCollectionView
    {
        public PagedCollectionView(IEnumerable source)
            : base(source as IList ?? source.Cast<object>().ToList())
        {
        }
    }
}
