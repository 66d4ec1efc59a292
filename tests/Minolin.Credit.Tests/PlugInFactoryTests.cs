/*
 * Checks that the reader and printer plug-in factories each pick only their own kind out of a
 * shared folder and create instances by key. PlugInFolder finds the service's build output
 * relative to the test's base directory. The test copies both kinds' DLLs into a fresh temporary
 * folder before querying each factory.
 */
using System;
using System.IO;
using System.Linq;
using Minolin.CreditManagement.Service.PlugIn;
using Xunit;

namespace Minolin.Credit.Tests
{
    public class PlugInFactoryTests
    {
        /// <summary>The plug-in folders of 040's own build output, of the same configuration as the tests.</summary>
        internal static string PlugInFolder(string kind)
        {
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs five levels from the test base directory into the service project's bin
            // folder. It then adds the configuration folder name, taken from the parent of the
            // base directory, so the test and the service use the same configuration.
            return Path.GetFullPath(Path.Combine(baseDirectory, "../../../../../Minolin.CreditManagement.Service/bin",
                new DirectoryInfo(baseDirectory).Parent.Name, "net48", "PlugIns", kind));
        }

        [Fact]
        public void EachFactoryLoadsOnlyItsOwnKindAndCreatesByKey()
        {
            // One folder holding readers and a printer, as a mixed deployment would.
            var folder = Path.Combine(Path.GetTempPath(), "CreditPlugIns" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(PlugInFolder("Reader"), "*.dll").Concat(Directory.GetFiles(PlugInFolder("Printer"), "*.dll")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));

            var readers = new ReaderPlugInFactory(folder);
            readers.QueryPlugIns();
            // Names are sorted before comparing, since the factory's listing order is not relied
            // on.
            Assert.Equal(new[] { "ACSeries", "SyrilinSeries" }, readers.GetPlugIns().OrderBy(n => n).ToArray());
            IReaderPlugIn reader = readers.CreatePlugInInstance("SyrilinSeries");
            Assert.Equal("SyrilinSeries", reader.PlugInKey);

            var printers = new PrinterPlugInFactory(folder);
            printers.QueryPlugIns();
            Assert.Equal(new[] { "BixolonSeries" }, printers.GetPlugIns().ToArray());
            IPrinterPlugIn printer = printers.CreatePlugInInstance("BixolonSeries");
            Assert.True(printer.SupportsCutting);
            // A key held only by the reader factory is unknown to the printer factory, so creation
            // throws KeyNotFoundException.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => printers.CreatePlugInInstance("ACSeries"));
        }
    }
}
