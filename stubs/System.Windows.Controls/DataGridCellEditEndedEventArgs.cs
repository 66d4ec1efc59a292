// Stand-in for the Silverlight SDK DataGridCellEditEndedEventArgs: the cell's column and row and
// whether the edit was committed or cancelled.
namespace System.Windows.Controls
{
    public class DataGridCellEditEndedEventArgs : EventArgs
    {
        public DataGridCellEditEndedEventArgs(DataGridColumn column, DataGridRow row, DataGridEditAction editAction)
        {
            Column = column;
            Row = row;
            EditAction = editAction;
        }

        public DataGridColumn Column { get; private set; }
        public DataGridRow Row { get; private set; }
        public DataGridEditAction EditAction { get; private set; }
    }
}
