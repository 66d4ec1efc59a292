using System;
using System.IO;
using Minolin.DeviceConsole.Service.PlugIn;

namespace Minolin.DeviceConsole.VendorPlugIns.Tests
{
    /// <summary>
    /// A PlugIns folder of its own holding the given plug-in assemblies, as the service's folder
    /// holds the device plug-ins, queried by the service's factory.
    /// </summary>
    static class PlugInFolder
    {
        public static DevicePlugInFactory Load(params string[] files)
        {
            var folder = Path.Combine(Path.GetTempPath(), "VendorPlugIns" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (var file in files)
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlugIns", file), Path.Combine(folder, file));
            var factory = new DevicePlugInFactory(folder);
            factory.QueryPlugIns();
            return factory;
        }
    }
}
