using System;
using System.IO;
using System.Threading.Tasks;
using Solmevel.PlugInManagement;

namespace Minolin.DeviceConsole.ManagedPlugIns.Tests
{
    /// <summary>
    /// A plug-in folder of its own holding one built plug-in, as the service's PlugIns and
    /// SearchEngine folders hold them, queried by the given factory.
    /// </summary>
    static class PlugInFolder
    {
        public static T Load<T>(string folder, string file, Func<string, T> factory) where T : IPlugInFactory
        {
            var path = Path.Combine(Path.GetTempPath(), folder + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder, file), Path.Combine(path, file));
            var result = factory(path);
            result.QueryPlugIns();
            return result;
        }

        public static async Task<T> WithTimeout<T>(this Task<T> task)
        {
            if (await Task.WhenAny(task, Task.Delay(10000)) != task)
                throw new TimeoutException();
            return await task;
        }
    }
}
