using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;

namespace Solmevel.OptionsManagement
{
    /// <summary>
    /// Options kept as name/value rows of a SQL Server table. The subclass names the connection,
    /// the table and its name and value columns; values are stored as invariant text.
    /// </summary>
    public abstract class SqlOptionsManager
    {
        protected abstract string GetConnectionString();

        protected abstract string TableName { get; }

        /// <summary>
        /// The column holding the option name.
        /// </summary>
        protected abstract string NameParameterName { get; }

        /// <summary>
        /// The column holding the option value.
        /// </summary>
        protected abstract string ValueParameterName { get; }

        /// <summary>
        /// The caller's own connection, made by InitializeConnection; while it is open the options
        /// are read and written through it, inside Transaction when one is set.
        /// </summary>
        public DbConnection Connection { get; private set; }

        public SqlTransaction Transaction { get; set; }

        public void InitializeConnection()
        {
            Connection = new SqlConnection(GetConnectionString());
        }

        private T Run<T>(string sql, Func<SqlCommand, T> action)
        {
            var own = Connection as SqlConnection;
            if (own != null && own.State == ConnectionState.Open)
            {
                using (var command = new SqlCommand(sql, own, Transaction))
                    return action(command);
            }
            using (var connection = new SqlConnection(GetConnectionString()))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                return action(command);
            }
        }

        private static string Quote(string identifier)
        {
            return "[" + identifier.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// The stored value converted to T; default(T) when the option has no row or is NULL.
        /// </summary>
        protected T GetOption<T>(string name)
        {
            return Run("SELECT " + Quote(ValueParameterName) + " FROM " + Quote(TableName) + " WHERE " + Quote(NameParameterName) + " = @name", command =>
            {
                command.Parameters.AddWithValue("@name", name);
                var value = command.ExecuteScalar();
                if (value == null || value is DBNull)
                    return default(T);
                return (T)value.ChangeTypeTo(typeof(T), CultureInfo.InvariantCulture);
            });
        }

        /// <summary>
        /// Stores the value, adding the option's row when it has none.
        /// </summary>
        protected void SetOption(string name, object value)
        {
            var text = value == null ? DBNull.Value : value.ChangeTypeTo(typeof(string), CultureInfo.InvariantCulture);
            Run("UPDATE " + Quote(TableName) + " SET " + Quote(ValueParameterName) + " = @value WHERE " + Quote(NameParameterName) + " = @name;"
                + " IF @@ROWCOUNT = 0 INSERT INTO " + Quote(TableName) + " (" + Quote(NameParameterName) + ", " + Quote(ValueParameterName) + ") VALUES (@name, @value);", command =>
            {
                command.Parameters.AddWithValue("@name", name);
                command.Parameters.AddWithValue("@value", text);
                return command.ExecuteNonQuery();
            });
        }
    }
}
