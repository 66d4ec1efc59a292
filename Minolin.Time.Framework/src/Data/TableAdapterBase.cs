using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace Minolin.Time.Framework.Data
{
    /// <summary>
    /// The plumbing the hand-written Time table adapters share: the connection (from the
    /// MinolinTimeConnectionString setting unless the caller sets one), the caller's transaction,
    /// and fill, execute and scalar helpers. Arguments are name/value pairs and go to SQL Server as
    /// parameters; null goes as DBNull.
    /// </summary>
    public abstract class TableAdapterBase : Component
    {
        private SqlConnection prvConnection;

        public SqlConnection Connection
        {
            get
            {
                if (prvConnection == null)
                    prvConnection = new SqlConnection(Properties.Settings.Default.MinolinTimeConnectionString);
                return prvConnection;
            }
            set { prvConnection = value; }
        }

        public SqlTransaction Transaction { get; set; }

        private SqlCommand CreateCommand(string sql, object[] args)
        {
            var command = new SqlCommand(sql, Connection, Transaction);
            for (int i = 0; i + 1 < args.Length; i += 2)
                command.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
            return command;
        }

        private T Run<T>(Func<T> action)
        {
            bool close = Connection.State == ConnectionState.Closed;
            if (close)
                Connection.Open();
            try
            {
                return action();
            }
            finally
            {
                if (close)
                    Connection.Close();
            }
        }

        protected TTable Fill<TTable>(TTable table, string sql, params object[] args) where TTable : DataTable
        {
            return Run(() =>
            {
                using (var adapter = new SqlDataAdapter(CreateCommand(sql, args)))
                    adapter.Fill(table);
                return table;
            });
        }

        protected int Execute(string sql, params object[] args)
        {
            return Run(() => CreateCommand(sql, args).ExecuteNonQuery());
        }

        /// <summary>
        /// The first column of the first row converted to T; default(T) for no row or NULL.
        /// </summary>
        protected T Scalar<T>(string sql, params object[] args)
        {
            object value = Run(() => CreateCommand(sql, args).ExecuteScalar());
            if (value == null || value is DBNull)
                return default(T);
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, type);
        }
    }
}
