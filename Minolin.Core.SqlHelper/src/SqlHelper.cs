/*
 * Runs SQL scripts embedded in the entry assembly as .sql resources and maps their results onto
 * caller types. The static constructor loads every script once, keyed by its bare file name,
 * records the column names of its first SELECT list, and builds one batch that creates the table
 * types the scripts declare. Each instance owns one lazily opened connection and an optional
 * transaction, and every Execute method goes through RunCommandPrivate to build a parameterised
 * SqlCommand before running it. Script names default to the calling member's name, so a method
 * named GetUsers runs GetUsers.sql. Commit keeps transactional work, while Dispose rolls back any
 * uncommitted transaction and closes the connection.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Configuration;
using Minolin.Core.SqlHelper.Entity;

namespace Minolin.Core.SqlHelper;

public partial class SqlHelper : IDisposable
{
    /// <summary>
    /// Case-insensitive and spanning lines, the lazy group captures the text after "select" up to
    /// the first "from" whose preceding character is neither a comma nor '['. That character is
    /// consumed outside the group. Only group 1 is used, as the column list.
    /// </summary>
    private const string SelectPatern = "(?i)(?s)select(.*?)[^,[]from";
    /// <summary>
    /// Used in pairs: the text from the first marker through the second is hidden from column
    /// detection only, while the stored script keeps it.
    /// </summary>
    private const string SelectIgnore = "--IGNORESELECT--";
    /// <summary>
    /// Static and shared by all instances, so after one successful run the table-type batch is not
    /// sent again in this process.
    /// </summary>
    private static bool IsCreateTableTypePrivate = false;
    /// <summary>
    /// One IF TYPE_ID ... CREATE TYPE statement per distinct table type across all scripts; stays
    /// empty when no script declares one.
    /// </summary>
    private static readonly string QuaryCreateTableTypePrivate;
    /// <summary>
    /// Filled only by the static constructor, keyed by resource name without namespace and
    /// extension; a duplicate name makes Add throw during type initialisation.
    /// </summary>
    private static readonly Dictionary<string, Query> QueryPrivate = new();
    /// <summary>
    /// Holds an entry only for scripts whose text matched SelectPatern; the readers index it
    /// directly.
    /// </summary>
    private static readonly Dictionary<string, List<string>?> QueriesColumnPrivate = new();
    /// <summary>
    /// Per result type, property name to PropertyInfo, used when the first public constructor takes
    /// no arguments.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>> ClassTypeInfosPrivate = new();
    /// <summary>
    /// Per result type, constructor parameter name to ParameterInfo, used for positional
    /// (record-style) construction.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, Dictionary<string, ParameterInfo>> RecordTypeInfosPrivate = new();
    private SqlConnection? prvConnection;
    private SqlTransaction? prvTransaction;
    /// <summary>
    /// Set by BeginTransaction before a connection exists, so the next command starts the
    /// transaction right after opening.
    /// </summary>
    private bool prvStartByTransaction;
    private ConcurrentQueue<IDataReader>? prvQueueReader;
    private bool prvIsDisposed;
    [GeneratedRegex(SelectPatern, RegexOptions.None, "en-US")]
    private static partial Regex SelectRegex();
    static SqlHelper()
    {
        Regex selecteRegex = SelectRegex();
        Assembly assembly = Assembly.GetEntryAssembly();
        // The extension test lowercases the name, so ".SQL" resources load too.
        string[] sqlFiles = assembly.GetManifestResourceNames().Where(n => n.ToLower().EndsWith(".sql")).ToArray();
        foreach (string file in sqlFiles)
        {
            byte[] b;
            using (Stream stream = assembly.GetManifestResourceStream(file))
            {
                if (stream == null) throw new NullReferenceException("The script file not accessible." + file);
                b = new byte[stream.Length];
                // The buffer is sized to the whole resource and decoded as UTF-8 below.
                stream.Read(b, 0, (int)stream.Length);
            }
            var quary = Encoding.UTF8.GetString(b);
            string quaryInspect = quary;
            var start = quary.IndexOf(SelectIgnore);
            // The closing marker is searched after the opening one; with only one marker, end is
            // -1 and nothing is hidden.
            var end = start == -1 ? -1 : quary.IndexOf(SelectIgnore, start + SelectIgnore.Length);
            if (start != -1 && end != -1)
            {
                // Example: "--IGNORESELECT--select a from x--IGNORESELECT--select b from y" leaves
                // "select b from y" for inspection, so the columns come from the second SELECT.
                quaryInspect = quary.Remove(start, end - start + SelectIgnore.Length);
            }
            // Example: "App.Scripts.GetUsers.sql" has length 24; searching back from index 19
            // finds the dot at 11, and Substring(12, 8) yields "GetUsers".
            var st = file.LastIndexOf('.', file.Length - 5);
            var match = selecteRegex.Match(quaryInspect);
            var name = file.Substring(st + 1, file.Length - (st + 5));
            if (match.Success)
                QueriesColumnPrivate.Add(name, match.Groups[1].Value.Split(',').Select(n => GetExpressionName(n.Replace("[", "").Replace("]", "").Trim()).Trim(System.Environment.NewLine.ToCharArray())).ToList());

            QueryPrivate.Add(name, new(quary));
        }
        // Flattens every table type used by any script into (type, query) pairs grouped by type,
        // so each type appears once in the create batch.
        var list = QueryPrivate.Values
            .Where(n => n.TableTypes.Count > 0)
            .SelectMany(n => n.TableTypes
                .Select(type => new { type, Query = n }))
            .GroupBy(n => n.type).ToList();
        QuaryCreateTableTypePrivate = string.Empty;
        foreach (var item in list)
        {
            QuaryCreateTableTypePrivate += $"\nIF TYPE_ID(N'{item.Key.Name}') IS NULL \nCREATE TYPE {item.Key.Name} AS {item.Key.Table}";
            foreach (var query in item)
            {
                // A table-valued parameter is linked to its type by equal names; the matching
                // parameter receives the type name used later as SqlParameter.TypeName.
                var param = query.Query.Parameters.FirstOrDefault(n => n.Name == query.type.Name);
                if (param != null)
                    param.TypeName = item.Key.Name;
            }
        }
    }
    /// <summary>
    /// Returns the text after the first " as " (searched case-insensitively, original casing kept),
    /// e.g. "u.Name AS UserName" gives "UserName"; text without an alias is returned unchanged.
    /// </summary>
    private static string GetExpressionName(string value)
    {
        if (value.ToLower().Contains(" as "))
        {
            var index = value.ToLower().IndexOf(" as ") + 4;
            return value.Substring(index, value.Length - index).Trim();
        }
        return value;
    }
    /// <summary>
    /// Branches on whether the runtime type is a constructed generic whose definition is assignable
    /// from Nullable&lt;&gt;, reading HasValue and Value by reflection.
    /// </summary>
    private static object? ChangeType(object? value, out bool isNullable)
    {
        Type? type = value?.GetType();
        if (type is not null && type.IsGenericType && type.GetGenericTypeDefinition()?.IsAssignableFrom(typeof(Nullable<>)) == true)
        {
            isNullable = true;
            if (type is not null && (bool)(type?.GetProperty("HasValue")?.GetValue(value) ?? false))
            {
                return type?.GetProperty("Value")?.GetValue(value);
            }
            return null;
        }
        // Values outside that branch pass through unchanged with isNullable false, which
        // RunCommandPrivate copies to SqlParameter.IsNullable.
        isNullable = false;
        return value;
    }
    public static SqlConnectionString SqlConnectionString { get; private set; }

    /// <summary>
    /// A null name takes the first child of the ConnectionStrings section.
    /// </summary>
    public static void ConfigureConnectionString(string? name)
    {
        var config = new ConfigurationBuilder()
            .AddJsonFile("appsettings.json").Build();
        string value;
        if (name != null)
        {
            value = config.GetSection("ConnectionStrings")[name];
        }
        else
        {
            //get first item as connection string
            value = config.GetSection("ConnectionStrings").GetChildren().FirstOrDefault()?.Value;
        }
        // A fresh object is assigned even when no value is found, and Refresh is skipped, so later
        // calls do not retry configuration.
        SqlConnectionString = new();
        if (value != null)
            SqlConnectionString.Refresh(value);
    }


    private void RunCommandPrivate(string name, out SqlCommand sqlCommand)
    {
        // A plain null argument resolves to the dictionary overload, so every script parameter is
        // sent as DBNull.
        RunCommandPrivate(null, name, out sqlCommand);
    }
    private void RunCommandPrivate<In>(In parameter, string name, out SqlCommand sqlCommand) where In : class
    {
        // Keys are the model's public property names; they must match script parameter names
        // exactly, as the default dictionary comparer is case-sensitive.
        RunCommandPrivate(parameter.GetType().GetProperties().ToDictionary(n => n.Name, n => n.GetValue(parameter)), name, out sqlCommand);
    }
    private void RunCommandPrivate(Dictionary<string, object?>? parameters, string name, out SqlCommand sqlCommand)
    {
        // Configuration is loaded lazily on first command when ConfigureConnectionString was never
        // called.
        if (SqlConnectionString == null)
        {
            ConfigureConnectionString(null);
        }
        prvConnection ??= new SqlConnection(SqlConnectionString.ToString());
        // The transaction is begun only here, on the open that follows a deferred
        // BeginTransaction.
        if (prvConnection.State != ConnectionState.Open)
        {
            prvConnection.Open();
            if (prvStartByTransaction)
            {
                prvTransaction ??= prvConnection.BeginTransaction();
            }
        }

        if (QueryPrivate.TryGetValue(name, out Query query))
        {
            sqlCommand = new(query.Command, prvConnection) { Transaction = prvTransaction };
            // Parameters come from the parsed script, not from the caller; caller keys with no
            // script parameter are ignored.
            foreach (var item in query.Parameters)
            {
                var param = new SqlParameter()
                {
                    ParameterName = "@" + item.Name
                };
                object? value = null;
                // Starts true, so parameters the caller omits or passes as null are marked
                // nullable and sent as DBNull.
                bool isNullable = true;
                if (parameters != null && parameters.ContainsKey(item.Name))
                {
                    //in C# struct type default value can't be null so need switching to nullable when input is null
                    if (parameters[item.Name] != null)
                    {
                        value = ChangeType(parameters[item.Name], out isNullable);
                    }
                }
                param.SqlDbType = item.Type;
                if (item.Type == SqlDbType.Structured)
                {
                    // The type batch runs before the first table-valued parameter is bound, so the
                    // types exist when the command executes.
                    if (!IsCreateTableTypePrivate)
                    {
                        if (prvTransaction == null)
                        {
                            SqlCommand sqlCommandCreateType = new(QuaryCreateTableTypePrivate, prvConnection);
                            sqlCommandCreateType.ExecuteNonQuery();
                            IsCreateTableTypePrivate = true;
                        }
                        else
                        {
                            if (SqlConnectionString == null)
                            {
                                ConfigureConnectionString(null);
                            }
                            var newConnection = new SqlConnection(SqlConnectionString.ToString());
                            newConnection.Open();
                            SqlCommand sqlCommandCreateType = new(QuaryCreateTableTypePrivate, newConnection);
                            sqlCommandCreateType.ExecuteNonQuery();
                            IsCreateTableTypePrivate = true;
                            newConnection.Close();
                        }
                    }
                    //Fix problem when order of colum in structur not same defined in type.
                    if (value != null)
                    {
                        // First throws if the parsed script has no table type named like this
                        // parameter.
                        var paramType = query.TableTypes.First(n => n.Name == item.Name);
                        if (paramType.Types.Count > 1)
                        {
                            if (value is DataTable dataTable)
                            {
                                var index = 0;
                                // Moves each named DataTable column to the next position in the
                                // type's declared order, e.g. type (B, A) with table columns A, B
                                // reorders them to B, A; names the table lacks are skipped without
                                // using a position.
                                foreach (var paramTable in paramType.Types.ToList())
                                {
                                    var column = dataTable.Columns[paramTable.Name.Replace('[', ' ').Replace(']', ' ').Trim()];
                                    if (column != null)
                                    {
                                        column?.SetOrdinal(index);
                                        index++;
                                    }
                                }
                            }
                        }
                    }
                    param.TypeName = item.TypeName;
                }
                param.IsNullable = isNullable;
                // A Length parsed from the script sets the parameter size; otherwise SqlClient
                // infers it.
                if (item.Length.HasValue)
                {
                    param.Size = item.Length.Value;
                }
                if (value == null)
                {
                    param.Value = DBNull.Value;
                }
                else
                {
                    param.Value = value;
                }
                sqlCommand.Parameters.Add(param);
            }
        }
        else
        {
            // An unknown script name rolls back and drops the current transaction before throwing,
            // so earlier work in it is lost.
            prvTransaction?.Rollback();
            prvTransaction = null;
            throw new InvalidOperationException("The script file " + name + " not found.");
        }
    }
    public int ExecuteNonQuery(long id, [CallerMemberName] string name = "")
    {
        // Binds the id to a script parameter named exactly "ID".
        RunCommandPrivate(new() { { "ID", id } }, name, out SqlCommand sqlCommand);
        return sqlCommand.ExecuteNonQuery();
    }

    public int ExecuteNonQuery<In>(In parameter, [CallerMemberName] string name = "") where In : class
    {
        RunCommandPrivate(parameter, name, out SqlCommand sqlCommand);
        return sqlCommand.ExecuteNonQuery();
    }
    /// <summary>
    /// Execute store procedure with parameter model
    /// </summary>
    /// <param name="extraParameters">key is name parameter in store procedure</param>
    public int ExecuteNonQuery<In>(In parameter, Dictionary<string, object?>? extraParameters = null, [CallerMemberName] string name = "") where In : class
    {
        SqlCommand sqlCommand;
        if (extraParameters == null)
        {
            RunCommandPrivate(parameter, name, out sqlCommand);
        }
        else
        {
            var parameters = parameter.GetType().GetProperties().ToDictionary(n => n.Name, n => n.GetValue(parameter));
            foreach (var kvp in extraParameters)
            {
                // TryAdd keeps the model's value when a key appears in both, so extras only fill
                // names the model lacks.
                parameters.TryAdd(kvp.Key, kvp.Value);
            }
            RunCommandPrivate(parameters, name, out sqlCommand);
        }
        var result = sqlCommand.ExecuteNonQuery();
        return result;
    }
    /// <summary>
    /// Execute store procedure with parameter dictionary
    /// </summary>
    /// <param name="parameters">key only name parameter in store</param>
    public int ExecuteNonQuery(Dictionary<string, object?>? parameters, [CallerMemberName] string name = "")
    {
        RunCommandPrivate(parameters, name, out SqlCommand sqlCommand);
        return sqlCommand.ExecuteNonQuery();
    }

    /// <summary>
    /// Execute store procedure with parameter model
    /// </summary>
    public IEnumerable<Out> ExecuteReader<Out, In>(In parameter, [CallerMemberName] string name = "") where In : class
    {
        // The first public constructor decides the mapping: any parameters mean positional
        // construction, none means property assignment. First throws if the type has no public
        // constructor.
        var outType = typeof(Out);
        var outCons = outType.GetConstructors().First().GetParameters();
        bool isRecord = outCons.Any();
        if (isRecord)
        {
            // TryAdd inserts an empty map and fills it only for the first caller, so reflection
            // runs once per type.
            if (RecordTypeInfosPrivate.TryAdd(outType, []))
            {
                var pars = RecordTypeInfosPrivate[outType];
                foreach (var item in outCons)
                {
                    if (item != null)
                    {
                        pars.Add(item.Name, item);
                    }
                }
            }
        }
        else
        {
            if (ClassTypeInfosPrivate.TryAdd(outType, []))
            {
                var pars = ClassTypeInfosPrivate[outType];
                foreach (var item in outType.GetProperties())
                {
                    if (item != null)
                    {
                        pars.Add(item.Name, item);
                    }
                }
            }
        }

        // The iterator defers everything below until enumeration; the command runs and the reader
        // opens on the first MoveNext, and the reader is disposed when enumeration finishes or is
        // abandoned.
        RunCommandPrivate(parameter, name, out SqlCommand cmd);
        using var reader = cmd.ExecuteReader();
        // Throws KeyNotFoundException for scripts whose column list was not detected.
        var cols = QueriesColumnPrivate[name];
        if (isRecord)
        {
            var pars = RecordTypeInfosPrivate[outType];
            // One argument array is reused across rows; every slot up to cols.Count is rewritten
            // each row.
            var paraArr = new object[outCons.Length];
            while (reader.Read())
            {
                // The i-th detected column fills the i-th constructor argument, so the SELECT list
                // must follow constructor order, and each column name must also equal a
                // constructor parameter name for the type lookup.
                for (int i = 0; i < cols.Count; i++)
                {
                    if (!reader.IsDBNull(cols[i]))
                    {
                        paraArr[i] = SqlValue.ChangeType(reader.GetValue(cols[i]), pars[cols[i]].ParameterType);
                    }
                    else
                    {
                        paraArr[i] = null;
                    }
                }
                // A null column passes null, which fails for non-nullable value-type arguments.
                Out obj = (Out)Activator.CreateInstance(outType, paraArr);
                yield return obj;
            }
        }
        else
        {
            var pars = ClassTypeInfosPrivate[outType];
            while (reader.Read())
            {
                Out obj = Activator.CreateInstance<Out>();
                foreach (var col in cols)
                {
                    if (!reader.IsDBNull(col))
                    {
                        // Values are assigned without conversion, so property types must accept
                        // the reader's types; null columns leave the property's default.
                        pars[col].SetValue(obj, reader.GetValue(col));
                    }
                }
                yield return obj;
            }
        }
    }
    /// <summary>
    /// Execute store procedure with parameter dictionary
    /// </summary>
    /// <param name="parameters">key only name parameter in store</param>
    public IEnumerable<Out> ExecuteReader<Out>(Dictionary<string, object?> parameters, [CallerMemberName] string name = "")
    {
        // Same mapping as the model overload, with caller-supplied parameter values.
        var outType = typeof(Out);
        var outCons = outType.GetConstructors().First().GetParameters();
        bool isRecord = outCons.Any();
        if (isRecord)
        {
            if (RecordTypeInfosPrivate.TryAdd(outType, []))
            {
                var pars = RecordTypeInfosPrivate[outType];
                foreach (var item in outCons)
                {
                    if (item != null)
                    {
                        pars.Add(item.Name, item);
                    }
                }
            }
        }
        else
        {
            if (ClassTypeInfosPrivate.TryAdd(outType, []))
            {
                var pars = ClassTypeInfosPrivate[outType];
                foreach (var item in outType.GetProperties())
                {
                    if (item != null)
                    {
                        pars.Add(item.Name, item);
                    }
                }
            }
        }
        // Runs lazily, like the model overload; nothing executes until the result is enumerated.
        RunCommandPrivate(parameters, name, out SqlCommand cmd);
        using var reader = cmd.ExecuteReader();
        var cols = QueriesColumnPrivate[name];
        if (isRecord)
        {
            var pars = RecordTypeInfosPrivate[outType];
            var paraArr = new object[outCons.Length];
            while (reader.Read())
            {
                for (int i = 0; i < cols.Count; i++)
                {
                    if (!reader.IsDBNull(cols[i]))
                    {
                        paraArr[i] = SqlValue.ChangeType(reader.GetValue(cols[i]), pars[cols[i]].ParameterType);
                    }
                    else
                    {
                        paraArr[i] = null;
                    }
                }
                Out obj = (Out)Activator.CreateInstance(outType, paraArr);
                yield return obj;
            }
        }
        else
        {
            var pars = ClassTypeInfosPrivate[outType];
            while (reader.Read())
            {
                Out obj = Activator.CreateInstance<Out>();
                foreach (var item in cols)
                {
                    if (!reader.IsDBNull(item))
                    {
                        pars[item].SetValue(obj, reader.GetValue(item));
                    }
                }
                yield return obj;
            }
        }
    }

    /// <summary>
    /// Execute store procedure with parameter name, no pramater use
    /// </summary>
    public IEnumerable<Out> ExecuteReader<Out>([CallerMemberName] string name = "")
    {
        // Same mapping as the other readers; every script parameter is sent as DBNull.
        var outType = typeof(Out);
        var outCons = outType.GetConstructors().First().GetParameters();
        bool isRecord = outCons.Any();
        if (isRecord)
        {
            if (RecordTypeInfosPrivate.TryAdd(outType, []))
            {
                var pars = RecordTypeInfosPrivate[outType];
                foreach (var item in outCons)
                {
                    if (item != null)
                    {
                        pars.Add(item.Name, item);
                    }
                }
            }
        }
        else
        {
            if (ClassTypeInfosPrivate.TryAdd(outType, []))
            {
                var pars = ClassTypeInfosPrivate[outType];
                foreach (var item in outType.GetProperties())
                {
                    if (item != null)
                    {
                        pars.Add(item.Name, item);
                    }
                }
            }
        }
        // Passing the name alone binds no caller values.
        RunCommandPrivate(name, out SqlCommand cmd);
        using var reader = cmd.ExecuteReader();
        var cols = QueriesColumnPrivate[name];
        if (isRecord)
        {
            var pars = RecordTypeInfosPrivate[outType];
            var paraArr = new object[outCons.Length];
            while (reader.Read())
            {
                for (int i = 0; i < cols.Count; i++)
                {
                    if (!reader.IsDBNull(cols[i]))
                    {
                        paraArr[i] = SqlValue.ChangeType(reader.GetValue(cols[i]), pars[cols[i]].ParameterType);
                    }
                    else
                    {
                        paraArr[i] = null;
                    }
                }
                Out obj = (Out)Activator.CreateInstance(outType, paraArr);
                yield return obj;
            }
        }
        else
        {
            var pars = ClassTypeInfosPrivate[outType];
            while (reader.Read())
            {
                Out obj = Activator.CreateInstance<Out>();
                foreach (var item in cols)
                {
                    if (!reader.IsDBNull(item))
                    {
                        pars[item].SetValue(obj, reader.GetValue(item));
                    }
                }
                yield return obj;
            }
        }
    }
    /// <summary>
    /// Execute store procedure with parameter model and return one item
    /// </summary>
    public Out ExecuteReaderSingleRow<Out, In>(In parameter, [CallerMemberName] string name = "") where In : class
    {
        // FirstOrDefault stops after one row and disposes the reader; with no rows the result is
        // default(Out).
        return ExecuteReader<Out, In>(parameter, name).FirstOrDefault();
    }
    /// <summary>
    /// Execute store procedure with parameter dictionary and return one item
    /// </summary>
    /// <param name="parameters">key only name parameter in store</param>
    public Out ExecuteReaderSingleRow<Out>(Dictionary<string, object?> parameters, [CallerMemberName] string name = "")
    {
        // Returns default(Out) when the query yields no rows.
        return ExecuteReader<Out>(parameters, name).FirstOrDefault();
    }

    /// <summary>
    /// return first row and column of query
    /// </summary>
    /// <param name="extraParameters">key is name parameter in store procedure</param>
    public Out ExecuteScalar<Out, In>(In parameter, Dictionary<string, object?>? extraParameters = null, [CallerMemberName] string scriptName = "") where In : class
    {
        SqlCommand sqlCommand;
        if (extraParameters == null)
        {
            RunCommandPrivate(parameter, scriptName, out sqlCommand);
        }
        else
        {
            var parameters = parameter.GetType().GetProperties().ToDictionary(n => n.Name, n => n.GetValue(parameter));
            foreach (var kvp in extraParameters)
            {
                parameters.TryAdd(kvp.Key, kvp.Value);
            }
            RunCommandPrivate(parameters, scriptName, out sqlCommand);
        }
        // The first column of the first row is converted to Out by SqlValue.ChangeType.
        var result = SqlValue.ChangeType<Out>(sqlCommand.ExecuteScalar());
        return result;
    }
    /// <summary>
    /// return first row and column of query
    /// </summary>
    /// <param name="parameters">key only name parameter in store</param>
    public Out ExecuteScalar<Out>(Dictionary<string, object?> parameters, [CallerMemberName] string name = "")
    {
        RunCommandPrivate(parameters, name, out SqlCommand sqlCommand);
        return SqlValue.ChangeType<Out>(sqlCommand.ExecuteScalar());
    }

    public void BeginTransaction()
    {
        if (prvTransaction == null)
        {
            // On an open connection the transaction starts now; otherwise the flag defers it to
            // the next command's open.
            if (prvConnection != null && prvConnection.State == ConnectionState.Open)
            {
                prvTransaction = prvConnection.BeginTransaction();
            }
            else
            {
                prvStartByTransaction = true;
            }
        }
        else
        {
            // A second BeginTransaction before Commit or Dispose throws instead of nesting.
            throw new InvalidOperationException("Transaction is Already running");
        }
    }
    public void Commit()
    {
        // Does nothing when no transaction is active; after committing, a new BeginTransaction is
        // allowed.
        if (prvTransaction != null)
        {
            prvTransaction.Commit();
            prvStartByTransaction = false;
            prvTransaction = null;
        }
    }
    #region DisposePattern
    protected virtual void Dispose(bool disposing)
    {
        if (!prvIsDisposed)
        {
            if (disposing)
            {
                // Uncommitted work is rolled back on Dispose.
                if (prvTransaction != null)
                {
                    prvTransaction.Rollback();
                    prvTransaction = null;
                    prvStartByTransaction = false;
                }
                if (prvQueueReader != null)
                {
                    // Drains the queue, closing each reader still open, before the connection
                    // closes.
                    if (prvQueueReader?.IsEmpty == false) while (true)
                        {
                            if (!prvQueueReader.TryDequeue(out IDataReader reader))
                            {
                                break;
                            }
                            if (!reader.IsClosed)
                            {
                                reader.Close();
                            }
                        }
                }
                if (prvConnection != null)
                {
                    if (prvConnection.State == ConnectionState.Open)
                    {
                        prvConnection.Close();
                    }
                }
            }

            prvIsDisposed = true;
        }
    }
    /// <summary>
    /// Passes false, so only the disposed flag is set: managed objects are left untouched from the
    /// finaliser.
    /// </summary>
    ~SqlHelper()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: false);
    }
    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
        // Suppresses the finaliser, since cleanup has already run.
        GC.SuppressFinalize(this);
    }
    #endregion
}
