using System;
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

        private static string Quote(string identifier)
        {
            return "[" + identifier.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// The stored value converted to T; default(T) when the option has no row or is NULL.
        /// </summary>
        protected T GetOption<T>(string name)
        {
            using (var connection = new SqlConnection(GetConnectionString()))
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT " + Quote(ValueParameterName) + " FROM " + Quote(TableName) + " WHERE " + Quote(NameParameterName) + " = @name";
                command.Parameters.AddWithValue("@name", name);
                connection.Open();
                var value = command.ExecuteScalar();
                if (value == null || value is DBNull)
                    return default(T);
                return (T)value.ChangeTypeTo(typeof(T), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Stores the value, adding the option's row when it has none.
        /// </summary>
        protected void SetOption(string name, object value)
        {
            var text = value == null ? (object)DBNull.Value : value.ChangeTypeTo(typeof(string), CultureInfo.InvariantCulture);
            using (var connection = new SqlConnection(GetConnectionString()))
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "UPDATE " + Quote(TableName) + " SET " + Quote(ValueParameterName) + " = @value WHERE " + Quote(NameParameterName) + " = @name;"
                    + " IF @@ROWCOUNT = 0 INSERT INTO " + Quote(TableName) + " (" + Quote(NameParameterName) + ", " + Quote(ValueParameterName) + ") VALUES (@name, @value);";
                command.Parameters.AddWithValue("@name", name);
                command.Parameters.AddWithValue("@value", text);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
