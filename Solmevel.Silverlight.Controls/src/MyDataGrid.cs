using System.Windows.Controls;
using System.Windows.Input;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// The SearchBox drop-down grid. MyKeyDown reports every key, including the arrow and Enter
    /// keys that the grid itself handles; a handler that sets Handled keeps the key from the grid.
    /// </summary>
    public class MyDataGrid : DataGrid
    {
        public event KeyEventHandler MyKeyDown;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            KeyEventHandler handler = MyKeyDown;
            if (handler != null)
                handler(this, e);
            if (!e.Handled)
                base.OnKeyDown(e);
        }
    }
}
