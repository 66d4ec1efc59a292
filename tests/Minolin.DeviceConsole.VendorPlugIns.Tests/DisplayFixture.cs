using System;
using System.Diagnostics;
using Xunit;

namespace Minolin.DeviceConsole.VendorPlugIns.Tests
{
    /// <summary>
    /// The Talrilia plug-ins host their SDK objects in Windows Forms, which under Mono needs an X
    /// display: when none is set, an Xvfb server is started for the tests.
    /// </summary>
    public sealed class DisplayFixture : IDisposable
    {
        private readonly Process prvServer;

        public DisplayFixture()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                return;
            prvServer = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 800x600x24 -nolisten tcp") { UseShellExecute = false, RedirectStandardOutput = true });
            Environment.SetEnvironmentVariable("DISPLAY", ":" + prvServer.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            if (prvServer != null && !prvServer.HasExited)
                prvServer.Kill();
        }
    }

    [CollectionDefinition("Display")]
    public class DisplayCollection : ICollectionFixture<DisplayFixture>
    {
    }
}
