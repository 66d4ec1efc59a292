/*
 * Loads vendor plug-in assemblies through PlugInFolder and checks the factory's keys, each
 * instance's key, parameter names and category, and the address:port unique key. A second test
 * runs the Suprema parameter check against a DataTable of other devices.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.PlugInManagement;
using Xunit;

namespace Minolin.DeviceConsole.VendorPlugIns.Tests
{
    /// <summary>
    /// Sharing the "Display" collection with TalriliaTests keeps xunit from running the two classes
    /// in parallel.
    /// </summary>
    [Collection("Display")]
    public class FactoryTests
    {
        const string SupremaFile = "Minolin.DeviceConsole.PlugIn.Suprema.dll";

        [Fact]
        public void FactoryFindsEachVendorPlugInAndCreatesItByItsKeyWithItsParameters()
        {
            // Three assemblies together must yield exactly the five keys below.
            var factory = PlugInFolder.Load("Minolin.DeviceConsole.PlugIn.Talrilia.dll", "Minolin.DeviceConsole.PlugIn.TalriliaDFace.dll", SupremaFile);
            var expected = new Dictionary<string, string[]>
            {
                ["T601"] = new[] { "checkperiod", "deviceid", "ipaddress", "onlineport", "port" },
                ["TAI"] = new[] { "checkperiod", "deviceid", "ipaddress", "onlineport", "port" },
                ["DFace"] = new[] { "checkperiod", "deviceid", "ipaddress", "onlineport", "port" },
                ["Suprema(BioLiteNet)"] = new[] { "checkperiod", "deviceport", "ipaddress", "port" },
                ["Suprema(BioLiteN2)"] = new[] { "ipaddress", "port" },
            };
            // Both sides are sorted, so the order in which plug-ins are found does not matter.
            Assert.Equal(expected.Keys.OrderBy(n => n), factory.GetPlugIns().OrderBy(n => n));

            foreach (var key in expected.Keys)
            {
                IDevicePlugIn device = factory.CreatePlugInInstance(key);
                Assert.Equal(key, device.PlugInKey);
                // The parameter names are sorted before the compare, so each expected list is kept
                // in sorted order.
                Assert.Equal(expected[key], device.GetParameterNames().Select(n => n.Key).OrderBy(n => n));
                Assert.NotEmpty(device.GetCategoty());
            }
            var t601 = factory.CreatePlugInInstance("T601");
            t601.SetParameterVaue("IPAddress", "127.0.0.1");
            t601.SetParameterVaue("Port", "5005");
            // UniqueKey joins the address and port with a colon.
            Assert.Equal("127.0.0.1:5005", t601.UniqueKey);
        }

        /// <summary>
        /// All Suprema terminals share the one listener, so another device on a different port is
        /// refused as well as one at the same address and port.
        /// </summary>
        [Fact]
        public void SupremaRefusesASecondListenerPortAndTheSameAddress()
        {
            var device = PlugInFolder.Load(SupremaFile).CreatePlugInInstance("Suprema(BioLiteN2)");
            device.SetParameterVaue("IPAddress", "127.0.0.1");
            device.SetParameterVaue("Port", "51212");
            var others = new DataTable();
            others.Columns.Add("IPAddress");
            others.Columns.Add("Port");

            // Same port at another address raises no conflict.
            others.Rows.Add("127.0.0.2", "51212");
            device.CheckParameter(others, out var results);
            Assert.Empty(results);

            // A second listener port among the others marks both fields AlreadyExists.
            others.Rows.Add("127.0.0.3", "51300");
            device.CheckParameter(others, out results);
            Assert.Equal(new[] { "IPAddress", "Port" }, results.Select(n => n.Key));
            Assert.All(results, n => Assert.Equal(CheckResult.AlreadyExists, n.Result));

            // Removes the 51300 row and adds one with this device's own address and port, which
            // again gives two results.
            others.Rows.RemoveAt(1);
            others.Rows.Add("127.0.0.1", "51212");
            device.CheckParameter(others, out results);
            Assert.Equal(2, results.Count);
        }
    }
}
