using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.Principal;
using System.Threading;

namespace Solmevel
{
    /// <summary>
    /// Start-up helpers: one instance per program, and re-running as administrator.
    /// </summary>
    public static class ProgramHelper
    {
        // Held for the life of the process: a released mutex would let a second instance start.
        private static readonly Dictionary<string, Mutex> Instances = new Dictionary<string, Mutex>();

        /// <summary>
        /// Raised in the first instance, on a background thread, each time another instance
        /// started with CheckForSingleInstanceAndNotify.
        /// </summary>
        public static event EventHandler<OnNotifyEventArgs> OnNotifyNewInstance;

        /// <summary>
        /// True when no other process holds the instance named key; the name then stays taken
        /// until this process ends.
        /// </summary>
        public static bool CheckForSingleInstance(string key)
        {
            lock (Instances)
            {
                if (Instances.ContainsKey(key))
                    return true;
                bool createdNew;
                var mutex = new Mutex(true, "Solmevel.Instance." + key, out createdNew);
                if (!createdNew)
                {
                    mutex.Dispose();
                    return false;
                }
                Instances.Add(key, mutex);
                return true;
            }
        }

        /// <summary>
        /// As CheckForSingleInstance; the first instance then listens for later ones, and a later
        /// one sends its command line there (raising OnNotifyNewInstance) and gets false.
        /// </summary>
        public static bool CheckForSingleInstanceAndNotify(string key)
        {
            var pipeName = "Solmevel.Notify." + key;
            if (CheckForSingleInstance(key))
            {
                var listener = new Thread(() => Listen(pipeName));
                listener.IsBackground = true;
                listener.Start();
                return true;
            }
            try
            {
                using (var client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
                {
                    client.Connect(2000);
                    using (var writer = new StreamWriter(client))
                        writer.Write(string.Join("\n", Environment.GetCommandLineArgs().Skip(1).ToArray()));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is TimeoutException || ex is NotSupportedException || ex is PlatformNotSupportedException || ex is UnauthorizedAccessException)
            {
                // The running instance is not listening; it is still running, so this one stops.
            }
            return false;
        }

        private static void Listen(string pipeName)
        {
            while (true)
            {
                string text;
                try
                {
                    using (var server = new NamedPipeServerStream(pipeName, PipeDirection.In))
                    {
                        server.WaitForConnection();
                        using (var reader = new StreamReader(server))
                            text = reader.ReadToEnd();
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is NotSupportedException || ex is PlatformNotSupportedException || ex is UnauthorizedAccessException || ex is NotImplementedException)
                {
                    return;
                }
                var handler = OnNotifyNewInstance;
                if (handler != null)
                    handler(null, new OnNotifyEventArgs(text.Length == 0 ? new string[0] : text.Split('\n')));
            }
        }

        /// <summary>
        /// True when the process may go on: it runs as administrator, or the system has no such
        /// elevation (not Windows). Otherwise the program is started again elevated with the same
        /// arguments and false is returned, so this instance ends.
        /// </summary>
        public static bool CheckAndRerunInAdmin(string[] args)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return true;
            using (var identity = WindowsIdentity.GetCurrent())
            {
                if (new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator))
                    return true;
            }
            var info = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName)
            {
                Arguments = string.Join(" ", (args ?? new string[0]).Select(n => "\"" + n.Replace("\"", "\\\"") + "\"").ToArray()),
                UseShellExecute = true,
                Verb = "runas",
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            try
            {
                Process.Start(info);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // The user refused the elevation prompt.
            }
            return false;
        }
    }
}
