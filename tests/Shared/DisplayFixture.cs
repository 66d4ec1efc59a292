using System;
using System.Diagnostics;
using Xunit;

namespace Minolin.Tests
{
    /// <summary>
    /// Mono's Windows Forms needs an X display even for controls that are never shown: when none
    /// is set, an Xvfb server is started for the tests (the xvfb package must be installed). Test
    /// projects link this file; their classes join it with [Collection("Display")].
    /// </summary>
    public sealed class DisplayFixture : IDisposable
    {
        private readonly Process prvServer;

        public DisplayFixture()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                return;
            // -displayfd writes the number of a free display once the server accepts clients.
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
