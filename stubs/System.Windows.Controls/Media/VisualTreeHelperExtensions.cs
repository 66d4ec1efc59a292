// Stand-in for the Silverlight VisualTreeHelper.GetOpenPopups (the popups open over the
// application). In the WPF host every open popup has a presentation source of its own whose root
// belongs to the Popup. ChildWindow is shown in a window of its own here (see ChildWindow.cs), so
// it is not among them.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls.Primitives;

namespace System.Windows.Media
{
    public static class VisualTreeHelperExtensions
    {
        extension(VisualTreeHelper)
        {
            public static IEnumerable<Popup> GetOpenPopups()
            {
                return PresentationSource.CurrentSources.OfType<PresentationSource>()
                    .Select(source => source.RootVisual as FrameworkElement)
                    .Where(root => root != null)
                    .Select(root => root.Parent as Popup)
                    .Where(popup => popup != null && popup.IsOpen)
                    .ToList();
            }
        }
    }
}
