using System;
using System.IO;

namespace Minolin.DeviceConsole.PlugIns.Tests
{
    /// <summary>
    /// A folder of its own holding one built plug-in, as the service's PlugIns/ and SearchEngine/
    /// and the console's PlugIn/ folders hold them.
    /// </summary>
    internal static class PlugInFolders
    {
        public static string With(string kind, string assemblyFile)
        {
            var folder = Path.Combine(Path.GetTempPath(), kind + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, kind, assemblyFile), Path.Combine(folder, assemblyFile));
            return folder;
        }
    }
}
