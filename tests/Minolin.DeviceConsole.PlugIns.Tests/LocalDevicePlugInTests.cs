using System.Linq;
using Minolin.DeviceConsole.UI.PlugIn;
using Xunit;

namespace Minolin.DeviceConsole.PlugIns.Tests
{
    /// <summary>
    /// ILocalDevice hands out a WPF UserControl, which Mono cannot load: an instance cannot be
    /// made here, so these tests go as far as the console's factory finding each plug-in. The
    /// Virdi reader plug-in (057) holds a WPF window, so Mono cannot even list its types.
    /// </summary>
    public class LocalDevicePlugInTests
    {
        [Theory]
        [InlineData("Minolin.DeviceConsolePlugIn.CardComportReader.dll", "Minolin.DeviceConsolePlugIn.CardComportReader.CardComportReader")]
        [InlineData("Minolin.DeviceConsole.PlugIn.VirdiWalkThroue.dll", "Minolin.DeviceConsole.PlugIn.VirdiWalkThroue.VirdiWalkThroue")]
        [InlineData("Minolin.DeviceConsole.PlugIn.TalriliaWalkThroue.dll", "Minolin.DeviceConsole.PlugIn.TalriliaWalkThroue.VirdiWalkThroue")]
        public void ConsoleFactoryFindsTheLocalDevicesByTheirKeys(string assemblyFile, string keys)
        {
            var factory = new LocalDevicePlugInFactory(PlugInFolders.With("PlugIn", assemblyFile));
            factory.QueryPlugIns();
            Assert.Equal(keys.Split(','), factory.GetPlugIns().OrderBy(n => n));
        }
    }
}
