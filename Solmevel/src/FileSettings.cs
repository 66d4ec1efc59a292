/*
 * Saves a DataEntity subclass's properties to a line-based text file and reads them back. The
 * constructor reads the property and class attributes once: which properties are ignored, their
 * defaults, the file path and the serialization format. SaveData writes one Name=value line for
 * each non-ignored property whose value is not null. LoadData reads those lines into a dictionary
 * and then assigns every non-ignored property, from the file, its default or its type's default.
 * Plain types travel as invariant-culture text and other types as data contract JSON or XML, with
 * Escape and Unescape keeping each value on one line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Solmevel
{
    /// <summary>
    /// Settings kept in an INI-style file beside the program ([IniFile] names it, [UserDependent]
    /// makes it per user): one "Name=value" line per property. Plain values (text, numbers,
    /// enums, dates, addresses) are written as text; collections and objects as JSON, or as XML
    /// when the class is marked [Serialization(SerializationType.XML / XmlSerialization)].
    /// [IgnoreSaving] properties are neither written nor read; a property the file lacks takes
    /// its [Default] value.
    /// </summary>
    public abstract class FileSettings : DataEntity
    {
        /// <summary>
        /// The path is fixed once in the constructor and stays the same for the object's life.
        /// </summary>
        private readonly string prvFile;
        private readonly SerializationType prvSerializationType;
        /// <summary>
        /// Ignored properties never get an entry here, because the default is only looked up in the
        /// else branch.
        /// </summary>
        private readonly Dictionary<string, DefaultAttribute> prvDefaultValues = new Dictionary<string, DefaultAttribute>();
        private readonly HashSet<string> prvIgnoredProperties = new HashSet<string>();

        protected FileSettings()
        {
            foreach (var item in GetProperties().Values)
            {
                if (item.IsDefined(typeof(IgnoreSavingAttribute), true))
                    prvIgnoredProperties.Add(item.Name);
                else
                {
                    var attr = (DefaultAttribute)item.GetCustomAttributes(typeof(DefaultAttribute), true).FirstOrDefault();
                    if (attr != null)
                        prvDefaultValues.Add(item.Name, attr);
                }
            }
            var type = GetType();
            var ini = (IniFileAttribute)type.GetCustomAttributes(typeof(IniFileAttribute), true).FirstOrDefault();
            // Without [IniFile], the file is named after the program, so "App.exe" gives "App" and
            // then "App.ini" in the base directory.
            var fileName = ini == null ? Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName) : ini.FileName;
            var user = (UserDependentAttribute)type.GetCustomAttributes(typeof(UserDependentAttribute), true).FirstOrDefault();
            prvFile = user == null ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName + ".ini") : user.GetFullPath(fileName);
            var serialization = (SerializationAttribute)type.GetCustomAttributes(typeof(SerializationAttribute), true).FirstOrDefault();
            if (serialization != null)
                prvSerializationType = serialization.SerializationType;
        }

        /// <summary>
        /// True while LoadData assigns the values read.
        /// </summary>
        protected bool IsLoading { get; private set; }

        public virtual void SaveData()
        {
            var folder = Path.GetDirectoryName(prvFile);
            // GetDirectoryName gives an empty string for a bare file name, and CreateDirectory
            // would throw on it, hence the check.
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            // FileMode.Create truncates an existing file, so lines for settings that are no longer
            // written do not linger.
            using (var file = new FileStream(prvFile, FileMode.Create, FileAccess.Write, FileShare.None))
                SaveData(file);
        }

        public virtual void SaveData(Stream stream)
        {
            // UTF8Encoding(false) writes no byte order mark. The writer is not disposed, so the
            // caller's stream stays open.
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            foreach (var item in GetProperties().Values.Where(n => !prvIgnoredProperties.Contains(n.Name)))
            {
                var value = this[item.Name];
                // A null value writes no line, so on the next load the property takes its
                // [Default] or type default rather than null. For example, a string set to null
                // with [Default("x")] comes back as "x".
                if (value == null)
                    continue;
                writer.Write(item.Name);
                writer.Write('=');
                // Escaping comes after ToText, so line breaks inside serialized JSON or XML cannot
                // split the entry.
                writer.WriteLine(Escape(ToText(value, item.PropertyType)));
            }
            // Without Flush, text buffered in the undisposed writer would never reach the stream.
            writer.Flush();
        }

        public virtual void LoadData()
        {
            // A missing file is not an error; every setting just takes its default.
            if (File.Exists(prvFile))
            {
                using (var file = new FileStream(prvFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    LoadData(file);
            }
            else
                LoadData(null);
        }

        /// <summary>
        /// Reads the settings from a stream (null: none stored, so every setting takes its
        /// default).
        /// </summary>
        public virtual void LoadData(Stream stream)
        {
            var stored = new Dictionary<string, string>();
            if (stream != null)
            {
                // The reader is left undisposed, like the writer in SaveData, so the caller owns
                // the stream.
                var reader = new StreamReader(stream, Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int eq = line.IndexOf('=');
                    // Lines with no '=' or a leading '=' are skipped, which includes blank lines
                    // and "[Section]" headers. Only the first '=' splits a line, so values may
                    // contain '='. A repeated name keeps its last value.
                    if (eq > 0)
                        stored[line.Substring(0, eq).Trim()] = Unescape(line.Substring(eq + 1));
                }
            }
            // IsLoading is reset in the finally block even when a conversion throws partway
            // through.
            IsLoading = true;
            try
            {
                foreach (var item in GetProperties().Values.Where(n => !prvIgnoredProperties.Contains(n.Name)))
                {
                    string text;
                    DefaultAttribute attr;
                    // Values are taken in order: text from the file, then [Default], then 0 or
                    // false for value types and null for reference types and nullables.
                    if (stored.TryGetValue(item.Name, out text))
                        this[item.Name] = FromText(text, item.PropertyType);
                    else if (prvDefaultValues.TryGetValue(item.Name, out attr))
                        this[item.Name] = attr.GetValue(item.PropertyType);
                    else
                        this[item.Name] = item.PropertyType.IsValueType ? Activator.CreateInstance(item.PropertyType) : null;
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Settings objects are single instances; they are not cloned.
        /// </summary>
        protected sealed override DataEntity CreateInstance()
        {
            throw new NotSupportedException();
        }

        private static bool IsPlain(Type type)
        {
            // Unwrapping Nullable makes int? count as plain just as int does.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(TimeSpan) || type == typeof(Guid))
                return true;
            // Any type with a public static Parse(string), such as IPv4, counts as plain. It is
            // written with ToString and read back through ChangeTypeTo, which calls that Parse.
            return type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null) != null;
        }

        private bool UsesXml
        {
            get { return prvSerializationType == SerializationType.XML || prvSerializationType == SerializationType.XmlSerialization; }
        }

        private string ToText(object value, Type type)
        {
            if (IsPlain(type))
            {
                // The "o" round-trip format keeps DateTimeKind, which ChangeTypeTo restores by
                // parsing with RoundtripKind.
                if (value is DateTime)
                    return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
                var formattable = value as IFormattable;
                // Numbers use the invariant culture, so 1.5 is always written "1.5". Enums skip
                // IFormattable and are written by name.
                return formattable != null && !(value is Enum) ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
            }
            using (var ms = new MemoryStream())
            {
                if (UsesXml)
                    new DataContractSerializer(type).WriteObject(ms, value);
                else
                    new DataContractJsonSerializer(type).WriteObject(ms, value);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private object FromText(string text, Type type)
        {
            if (IsPlain(type))
                return text.ChangeTypeTo(type, CultureInfo.InvariantCulture);
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(text)))
            {
                if (UsesXml)
                    return new DataContractSerializer(type).ReadObject(ms);
                return new DataContractJsonSerializer(type).ReadObject(ms);
            }
        }

        private static string Escape(string text)
        {
            // Backslashes are doubled first so the escapes added next are not doubled again. A
            // real line break becomes the two characters "\n".
            return text.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string text)
        {
            var sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                // A backslash at the very end of the line has nothing to escape and is kept as it
                // is.
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    // "\n" and "\r" become line breaks again; any other escaped character stands
                    // for itself, so "\\" gives one backslash.
                    sb.Append(text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i]);
                }
                else
                    sb.Append(text[i]);
            }
            return sb.ToString();
        }
    }
}
