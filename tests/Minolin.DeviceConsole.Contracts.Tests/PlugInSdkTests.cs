/*
 * Loads the test terminal through DevicePlugInFactory from a fresh folder, as the service loads
 * its device plug-ins, and checks what the host sees. The checks cover the key, description,
 * parameters and categories read from attributes, the unique key formed from parameter values, the
 * traffic event and its marking path back to the device, and CheckAndReconnect choosing not to
 * reconnect. TestTerminal members outside the IDevicePlugIn contract are reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Minolin.DeviceConsole.Service.PlugIn;
using Xunit;

namespace Minolin.DeviceConsole.Contracts.Tests
{
    public class PlugInSdkTests
    {
        /// <summary>
        /// The built test plug-in assembly, expected under the PlugIns folder of the test output.
        /// </summary>
        private const string PlugInFile = "Minolin.DeviceConsole.Contracts.Tests.PlugIn.dll";

        /// <summary>
        /// A PlugIns folder of its own, holding the test terminal, as the service's folder holds the
        /// device plug-ins.
        /// </summary>
        private static DevicePlugInFactory LoadFactory()
        {
            // A new GUID in the folder name gives each call its own folder, so the factory sees
            // only this one assembly and tests share no files.
            var folder = Path.Combine(Path.GetTempPath(), "DeviceConsolePlugIns" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlugIns", PlugInFile), Path.Combine(folder, PlugInFile));
            var factory = new DevicePlugInFactory(folder);
            // QueryPlugIns runs before the factory is returned, so every test gets a factory that
            // has already scanned the folder.
            factory.QueryPlugIns();
            return factory;
        }

        [Fact]
        public void FactoryCreatesADeviceByItsKeyWithItsParametersAndCategories()
        {
            var factory = LoadFactory();
            Assert.Equal(new[] { "TestTerminal" }, factory.GetPlugIns());

            IDevicePlugIn device = factory.CreatePlugInInstance("TestTerminal");
            Assert.Equal("TestTerminal", device.PlugInKey);
            Assert.Equal("Test terminal", device.Description);
            // The terminal's own parameters and the IPAddress and Port of ServerDevicePlugIn.
            var parameters = device.GetParameterNames().ToDictionary(n => n.Key);
            // Parameter keys come back lower-cased, so "Password" is looked up as "password".
            Assert.Equal(new[] { "checkperiod", "ipaddress", "password", "port" }, parameters.Keys.OrderBy(n => n));
            Assert.Equal("0", parameters["password"].DefaultValue);
            Assert.Equal("IP Address", parameters["ipaddress"].Description);

            var categories = device.GetCategoty().OrderBy(n => n.ID).ToArray();
            Assert.Equal(new[] { 1, 2 }, categories.Select(n => n.ID));
            // A key with a resource text takes it; one without keeps the key.
            Assert.Equal(new[] { "Card reader", "Fingerprint" }, categories.Select(n => n.Description));
            Assert.Equal(new[] { DeviceIdentificationType.Fingerprint, DeviceIdentificationType.Card }, categories[1].IdentificationTypes);

            device.SetParameterVaue("IPAddress", "127.0.0.1");
            device.SetParameterVaue("Port", "4370");
            Assert.Equal("127.0.0.1:4370", device.UniqueKey);
        }

        [Fact]
        public void TrafficReachesTheHostAndIsMarkedOnItsDevice()
        {
            var device = LoadFactory().CreatePlugInInstance("TestTerminal");
            var received = new List<TrafficData>();
            device.TrafficReceived += (s, e) => received.Add(e.TrafficData);
            var date = new DateTime(2025, 3, 20, 8, 30, 0);
            var mark = new object();

            // Report is not part of IDevicePlugIn, so it is invoked by reflection on the loaded
            // instance.
            device.GetType().GetMethod("Report").Invoke(device, new object[] { 1001L, date, mark });

            var traffic = Assert.Single(received);
            Assert.Equal(1001L, traffic.EmployeeCode);
            Assert.Equal(date, traffic.TrafficDate);
            Assert.Equal(TrafficType.Enter, traffic.TrafficType);
            Assert.Equal(IdentificationMode.Card, traffic.IdentificationType);
            // Marking the received traffic is expected to hand Report's mark object back to the
            // device's MarkTraffic, which the next lines check by reference.
            traffic.Mark(null);
            var marked = (List<object>)device.GetType().GetField("MarkedTraffics").GetValue(device);
            Assert.Same(mark, Assert.Single(marked));
            traffic.Release();
        }

        [Fact]
        public void AReachableTerminalIsNotReconnected()
        {
            var device = LoadFactory().CreatePlugInInstance("TestTerminal");
            device.SetParameterVaue("IPAddress", "127.0.0.1");

            // With an IPAddress set, the test expects Succeed and a Reconnects count still at 0.
            Assert.Equal(Result.Succeed, device.CheckAndReconnect());
            Assert.Equal(0, device.GetType().GetField("Reconnects").GetValue(device));
        }
    }
}
