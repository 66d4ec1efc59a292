using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Solmevel
{
    /// <summary>
    /// Writes time-stamped lines to a log file under the program's folder. The name given may hold
    /// a sub-folder ("Trace Program Log\\Service"); ".log" is added unless the name already ends
    /// with it.
    /// </summary>
    public class Logger
    {
        private static readonly Dictionary<string, object> FileLocks = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly string prvFilePath;
        private readonly object prvLock;

        /// <summary>
        /// Logs to a file named after the program.
        /// </summary>
        public Logger()
            : this(DefaultName())
        {
        }

        public Logger(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                fileName = DefaultName();
            fileName = fileName.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            if (!fileName.EndsWith(".log", StringComparison.OrdinalIgnoreCase))
                fileName += ".log";
            prvFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            lock (FileLocks)
            {
                if (!FileLocks.TryGetValue(prvFilePath, out prvLock))
                {
                    prvLock = new object();
                    FileLocks.Add(prvFilePath, prvLock);
                }
            }
        }

        /// <summary>
        /// Written in every line after the level, to tell apart the parts of a program (service,
        /// UI, command line) that share one file.
        /// </summary>
        public string Prefix { get; set; }

        public void AddLog(string message)
        {
            Write(message, null, LoggingLevel.Normal);
        }

        public void AddLog(string message, LoggingLevel level)
        {
            Write(message, null, level);
        }

        public void AddLog(string message, Exception exception)
        {
            Write(message, exception, LoggingLevel.Error);
        }

        public void AddLog(string message, Exception exception, LoggingLevel level)
        {
            Write(message, exception, level);
        }

        private void Write(string message, Exception exception, LoggingLevel level)
        {
            var sb = new StringBuilder();
            sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));
            sb.Append(" [").Append(level).Append(']');
            if (!string.IsNullOrEmpty(Prefix))
                sb.Append(" [").Append(Prefix).Append(']');
            sb.Append(' ').Append(message);
            if (exception != null)
                sb.AppendLine().Append(exception);
            sb.AppendLine();
            lock (prvLock)
            {
                try
                {
                    var folder = Path.GetDirectoryName(prvFilePath);
                    if (!Directory.Exists(folder))
                        Directory.CreateDirectory(folder);
                    File.AppendAllText(prvFilePath, sb.ToString(), new UTF8Encoding(false));
                }
                catch (IOException)
                {
                    // A log line that cannot be written must not stop the program.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private static string DefaultName()
        {
            var entry = Assembly.GetEntryAssembly();
            return entry != null ? entry.GetName().Name : Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
        }
    }
}
