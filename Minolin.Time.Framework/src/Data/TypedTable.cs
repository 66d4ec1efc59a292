using System;
using System.Data;

namespace Minolin.Time.Framework.Data
{
    /// <summary>
    /// Base of the hand-written typed tables: the columns come as name/type pairs and every row
    /// is created as TRow.
    /// </summary>
    public abstract class TypedTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        protected TypedTable(string name, params object[] columns)
        {
            TableName = name;
            for (int i = 0; i + 1 < columns.Length; i += 2)
                Columns.Add((string)columns[i], (Type)columns[i + 1]);
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        public TRow NewTypedRow()
        {
            return (TRow)NewRow();
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return (DataRow)Activator.CreateInstance(typeof(TRow), builder);
        }
    }

    /// <summary>
    /// Base of the hand-written typed rows: reads a column as T (throwing on NULL, as generated rows
    /// do) and tells whether it is NULL.
    /// </summary>
    public abstract class TypedRow : DataRow
    {
        protected TypedRow(DataRowBuilder builder)
            : base(builder)
        {
        }

        protected T Get<T>(string column)
        {
            var value = this[column];
            if (value is DBNull)
                throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.", null);
            return (T)value;
        }

        protected void Set(string column, object value)
        {
            this[column] = value ?? DBNull.Value;
        }
    }
}
