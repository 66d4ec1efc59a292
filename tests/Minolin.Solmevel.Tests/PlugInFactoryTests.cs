/*
 * Checks that a factory pointed at a folder loads the plug-in assembly it finds there, lists its
 * key once however often the folder is queried, and creates instances whose caption comes from the
 * folder's XML file when the thread culture matches. FolderFactory changes only PlugInsPath, so
 * every other step is the base factory's own. The test changes the thread culture and puts it back
 * afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Solmevel;
using Solmevel.PlugInManagement;
using Xunit;

namespace Minolin.Solmevel.Tests
{
    public class PlugInFactoryTests
    {
        private class FolderFactory : AdvancedPlugInFactory<global::Solmevel.PlugInManagement.PlugIn>
        {
            private readonly string prvPath;

            public FolderFactory(string path)
            {
                prvPath = path;
            }

            protected override string PlugInsPath
            {
                get { return prvPath; }
            }
        }

        [Fact]
        public void LoadsPlugInsFromAFolderAndCreatesThemByKey()
        {
            // A fresh folder name on each run keeps the copy and the XML file from meeting files
            // left by an earlier run.
            var folder = Path.Combine(Path.GetTempPath(), "SolmevelPlugIns" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlugIns", "Minolin.Solmevel.Tests.PlugIn.dll"), Path.Combine(folder, "Minolin.Solmevel.Tests.PlugIn.dll"));
            File.WriteAllText(Path.Combine(folder, "Minolin.Solmevel.Tests.PlugIn.xml"),
                "<captions><caption key=\"Sample\" fieldname=\"Caption\" culture=\"fa-IR\" value=\"Door reader\" /></captions>");
            // The culture is kept here and restored in finally, because later code on this thread
            // would otherwise run under fa-IR or en-US.
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                var factory = new FolderFactory(folder);
                factory.QueryPlugIns();
                // Querying the folder again, to pick up new plug-ins, keeps each one once.
                factory.QueryPlugIns();
                Assert.Equal(new[] { "Sample" }, factory.GetPlugIns());

                // The XML caption row is for fa-IR only, so this culture must be set before the
                // instance is created for "Door reader" to be read.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fa-IR");
                var plugIn = factory.CreatePlugInInstance("Sample");
                Assert.Equal("Sample", plugIn.PlugInKey);
                Assert.Equal("Door reader", plugIn.GetType().GetField("Caption").GetValue(plugIn));
                Assert.Equal("127.0.0.1", plugIn.GetParameterValue("IPAddress"));
                plugIn.SetParameterVaue("port", "5005");
                Assert.Equal("127.0.0.1:5005", plugIn.UniqueKey);
                Assert.Equal(new IPv4(127, 0, 0, 1), plugIn.GetType().GetProperty("Address").GetValue(plugIn, null));

                // The XML file has no en-US row, so this instance keeps a caption other than the
                // fa-IR one.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Assert.Equal("Sample device", factory.CreatePlugInInstance("Sample").GetType().GetField("Caption").GetValue(factory.CreatePlugInInstance("Sample")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
