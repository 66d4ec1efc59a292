// Hand-written plumbing shared by ServiceDataSet and ReportDataSet (the designer-generated
// typed DataSets are not in the source): typed tables, typed rows and the adapters' connection,
// transaction, fill and execute.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Minolin.CreditManagement.Service
{
    /// <summary>A typed table whose columns are the public properties its row class declares.</summary>
    public class TypedTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        /// <summary>
        /// The table name is the row class name minus its last three characters (CardRow gives
        /// Card), so a row class name needs at least three characters or Substring throws.
        /// DeclaredOnly keeps DataRow's own properties out, so only the row class's properties
        /// become columns. An int? property becomes an int column because DataColumn does not take
        /// Nullable&lt;T&gt;; its null is stored as DBNull.
        /// </summary>
        public TypedTable()
        {
            this.TableName = typeof(TRow).Name.Substring(0, typeof(TRow).Name.Length - 3);
            foreach (var property in typeof(TRow).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                this.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
        }

        public int Count { get { return this.Rows.Count; } }

        /// <summary>
        /// The cast holds because NewRowFromBuilder creates every row of this table as TRow.
        /// </summary>
        public TRow this[int index] { get { return (TRow)this.Rows[index]; } }

        protected override Type GetRowType() { return typeof(TRow); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            // Activator finds a public constructor taking a DataRowBuilder at run time; a row
            // class without one fails here, when a row is created, rather than at compile time.
            return (TRow)Activator.CreateInstance(typeof(TRow), builder);
        }
    }

    /// <summary>A typed row: a property reads and writes the column of its own name.</summary>
    public abstract class TypedRow : DataRow
    {
        protected TypedRow(DataRowBuilder builder) : base(builder) { }

        /// <summary>
        /// CallerMemberName makes the calling property's name the column name, so a property Status
        /// reads the column Status.
        /// </summary>
        protected T F<T>([CallerMemberName] string column = null)
        {
            var value = this[column];
            if (value == DBNull.Value)
            {
                // default(T) is null only for reference types and Nullable<T>, so an int? property
                // returns null for DBNull while an int property throws.
                if (default(T) == null) return default(T);
                throw new StrongTypingException("The value for column '" + column + "' in table '" + this.Table.TableName + "' is DBNull.", null);
            }
            // This is an unboxing cast, so T must match the column's stored type; an int column
            // read as int? still works.
            return (T)value;
        }

        protected void S(object value, [CallerMemberName] string column = null)
        {
            // Null is written as DBNull, the counterpart of F returning null.
            this[column] = value ?? DBNull.Value;
        }
    }

    /// <summary>What every table adapter shares: connection, transaction, fill and execute.</summary>
    public abstract class TableAdapterBase : System.ComponentModel.Component
    {
        private SqlConnection prvConnection;

        public SqlConnection Connection
        {
            // The connection is created on first use from the configured connection string and
            // then reused by every call on this adapter.
            get { return this.prvConnection ?? (this.prvConnection = new SqlConnection(Properties.Settings.Default.MinolinCreditManagementConnectionString)); }
            set { this.prvConnection = value; }
        }

        public SqlTransaction Transaction { get; set; }

        /// <summary>Every value is a parameter; the names are the properties of <paramref name="values"/>, e.g. new { ID } gives @ID.</summary>
        private SqlCommand Command(string sql, object values)
        {
            // When Transaction is set, it must belong to Connection for the command to run.
            var command = new SqlCommand(sql, this.Connection, this.Transaction);
            if (values != null)
                foreach (var property in values.GetType().GetProperties())
                    command.Parameters.AddWithValue("@" + property.Name, property.GetValue(values) ?? DBNull.Value);
            return command;
        }

        private T Run<T>(string sql, object values, Func<SqlCommand, T> run)
        {
            using (var command = this.Command(sql, values))
            {
                // Only a closed connection is opened, and only that one is closed again, so a
                // connection the caller opened (for example for a transaction) stays open across
                // calls.
                bool open = this.Connection.State == ConnectionState.Closed;
                if (open) this.Connection.Open();
                try { return run(command); }
                finally { if (open) this.Connection.Close(); }
            }
        }

        protected TTable Fill<TTable>(string sql, object values = null) where TTable : DataTable, new()
        {
            var table = new TTable();
            // The 0 only satisfies Run's Func signature.
            this.Run(sql, values, command => { using (var reader = command.ExecuteReader()) table.Load(reader); return 0; });
            return table;
        }

        protected int Execute(string sql, object values = null)
        {
            return this.Run(sql, values, command => command.ExecuteNonQuery());
        }

        protected T? Scalar<T>(string sql, object values = null) where T : struct
        {
            var value = this.Run(sql, values, command => command.ExecuteScalar());
            // ExecuteScalar gives null when there are no rows; Convert.ChangeType widens other
            // numeric results, so an int COUNT read as long gives 5L.
            return value == null || value == DBNull.Value ? (T?)null : (T)Convert.ChangeType(value, typeof(T));
        }

        protected string Text(string sql, object values = null)
        {
            var value = this.Run(sql, values, command => command.ExecuteScalar());
            // A non-string result makes this cast throw.
            return value == null || value == DBNull.Value ? null : (string)value;
        }

        protected object Value(string sql, object values = null)
        {
            var value = this.Run(sql, values, command => command.ExecuteScalar());
            return value == DBNull.Value ? null : value;
        }
    }
}
