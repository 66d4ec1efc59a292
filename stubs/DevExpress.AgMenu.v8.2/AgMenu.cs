// Stand-in for the DevExpress AgMenu v8.2 Silverlight menu bar: a plain WPF Menu that holds
// AgMenuItem entries.
using System.Windows.Controls;

namespace DevExpress.AgMenu
{
    public class AgMenu : Menu
    {
    }
}
