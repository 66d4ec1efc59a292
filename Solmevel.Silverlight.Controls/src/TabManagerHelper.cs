/*
 * Finds the TabManager hosting a page through its parent TabManagerItem; the casts throw for any
 * other parent.
 */
using System.Windows.Controls;
using System.Windows;

namespace Solmevel.Silverlight.Controls
{
    public static class TabManagerHelper
    {
        public static TabManager Tab(this UserControl control)
        {
            return (TabManager)((TabManagerItem)control.Parent).Parent;
        }
    } 
}
