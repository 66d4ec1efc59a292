/*
 * Calls the service's client operations over a real endpoint and through its private handlers.
 * WithProxy makes a service, opens its client endpoint through InitializeClientsService and reads
 * the port from the BindingAddress setting. It hands the test a proxy on loopback and closes
 * prvClientSocketService afterwards. The other tests call private handlers directly through
 * Members, passing the event-args object an incoming call would carry, then read results back from
 * it. With no database present, handlers that reach it answer InvalidDatabase.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.ServiceModel;
using Xunit;
using DeviceIdentificationType = Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType;
using Employee = Minolin.DeviceConsole.ClientSocket.Employee;
using IdentificationType = Minolin.DeviceConsole.ClientSocket.IdentificationType;
using Result = Minolin.DeviceConsole.ClientSocket.Result;
using Traffic = Minolin.DeviceConsole.ClientSocket.Traffic;

namespace Minolin.DeviceConsole.Service.Tests
{
    /// <summary>The employee, traffic, device-setting and device-data operations through 045's proxy, against the endpoint as OnStart opens it.</summary>
    public class JoinedHandlerTests
    {
        private static void WithProxy(Action<ClientSocketClass> calls)
        {
            var service = new MinolinDeviceConsoleService();
            // InitializeClientsService returns true once the endpoint is open.
            Assert.True((bool)Members.Call(service, "InitializeClientsService"));
            try
            {
                // Only the port is taken from BindingAddress; the proxy always dials loopback.
                var port = new Uri((string)Members.Setting("BindingAddress")).Port;
                calls(new ClientSocketClass("http://127.0.0.1:" + port, new BindingOptionsClass { SendTimeout = TimeSpan.FromSeconds(60) }));
            }
            finally
            {
                // Closed in finally, so the endpoint does not stay open after a failed assert
                // inside calls.
                Members.Field<ClientSocketService>(service, "prvClientSocketService").Close();
            }
        }

        /// <summary>Each family reaches its handler, which ends at the database (no SQL Server here) with the handlers' own answer.</summary>
        [Fact]
        public void EveryJoinedOperationFamilyReachesItsHandler()
        {
            var token = new byte[8];
            WithProxy(proxy =>
            {
                // Each call stops at the database and answers InvalidDatabase, which shows the
                // request got through the proxy to a handler.
                Assert.Equal(Result.InvalidDatabase, proxy.GetSummaryEmployees(token, null, null, null, null, null, null, null, false, 1, out List<Employee> employees, out int total, out bool last));
                var employee = new Employee { Code = 7, FullName = "E", IdentificationType = IdentificationType.Card };
                Assert.Equal(Result.InvalidDatabase, proxy.AddEmployee(token, ref employee));
                Assert.Equal(Result.InvalidDatabase, proxy.GetTrafficLogs(token, null, null, null, null, false, true, 1, out List<Traffic> traffics, out int totalLogs, out bool lastPage));
                Assert.Equal(Result.InvalidDatabase, proxy.GetGeneralSetting(token, 1, out DeviceSetting setting));
                Assert.Equal(Result.InvalidDatabase, proxy.GetDeviceExtraSetting(token, 1, new List<string> { "A" }, out Dictionary<string, string> specials));
                Assert.Equal(Result.InvalidDatabase, proxy.SendEmployeeToDevice(token, 1, 1));
                Assert.Equal(Result.InvalidDatabase, proxy.OverwriteDevice(token, 1));
            });
        }

        /// <summary>Without a token the check refuses, and the operations answer what it set.</summary>
        [Fact]
        public void ARefusedLicenceInfoCallAnswersRefused()
        {
            WithProxy(proxy =>
            {
                // A null token is refused with NotLoggedIn, and the out list stays null.
                Assert.Equal(Result.NotLoggedIn, proxy.GetLicenseInfos(null, out List<LicenseInfo> licenseInfos));
                Assert.Null(licenseInfos);
                Assert.Equal(Result.NotLoggedIn, proxy.GetEmployeeExtraPropartySchema(null, "en", out var schema));
            });
        }

        /// <summary>
        /// A device's traffic file goes to the plug-in the factory made for the device (051's
        /// server mode reads its text export) and comes back as the contract's traffic of that device.
        /// </summary>
        [Fact]
        public void ATrafficFileIsConvertedByTheDevicesPlugIn()
        {
            // A folder of its own holding only this plug-in, so the factory finds only this
            // plug-in.
            var folder = Path.Combine(Path.GetTempPath(), "plugins-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Minolin.DeviceConsole.PlugIn.SyrilinServer.dll"), Path.Combine(folder, "Minolin.DeviceConsole.PlugIn.SyrilinServer.dll"));
            var factory = new DevicePlugInFactory(folder);
            factory.QueryPlugIns();
            var service = new MinolinDeviceConsoleService();
            // DeviceProfile is reached by name, then built from a number, the plug-in key and the
            // plug-in instance.
            var profileType = typeof(MinolinDeviceConsoleService).Assembly.GetType("Minolin.DeviceConsole.Service.DeviceProfile");
            // Registering it under device ID 70002 in prvPlugIns makes the service treat the
            // device as one it runs.
            Members.Field<System.Collections.IDictionary>(service, "prvPlugIns")[70002] = Activator.CreateInstance(profileType, 1, "SyrilinServerMode", factory.CreatePlugInInstance("SyrilinServerMode"));

            // One line of the text export: quoted, comma-separated fields ending in CRLF.
            var file = Encoding.ASCII.GetBytes("\"12345\",\"08:30:00\",\"1402/01/15\",\"E2\",\"20\",\"\"\r\n");
            // The last argument, 70002, is the device ID that the service looks up in prvPlugIns.
            var e = new ClientSocketService.OnConvertFileTrafficEventArgs(null, new byte[8], file, 1, 0, 70002);
            // Converted traffics are written back onto e.Traffics.
            Assert.Equal(Result.Successfull, (Result)Members.Call(service, "ConvertFileTraffic", 1, false, e));

            var traffic = Assert.Single(e.Traffics);
            Assert.Equal(12345, traffic.EmployeeCode);
            // DeviceID comes from the request, not from the file line.
            Assert.Equal(70002, traffic.DeviceID);
            Assert.Equal(Minolin.DeviceConsole.ClientSocket.TrafficType.CheckOut, traffic.TrafficType);
            // The file's date comes back converted to the Gregorian calendar, combined with the
            // time field.
            Assert.Equal(new DateTime(2023, 4, 4, 8, 30, 0), traffic.TrafficDate);
        }

        /// <summary>A file for a device the service does not run is refused.</summary>
        [Fact]
        public void ATrafficFileForAnUnknownDeviceIsRefused()
        {
            var e = new ClientSocketService.OnConvertFileTrafficEventArgs(null, new byte[8], new byte[] { 1 }, 1, 0, 70003);
            // No plug-in is registered under 70003 on a fresh service, so the file is refused with
            // DeviceIDNotFound.
            Assert.Equal(Result.DeviceIDNotFound, (Result)Members.Call(new MinolinDeviceConsoleService(), "ConvertFileTraffic", 2, false, e));
        }

        /// <summary>A firmware update for a device the service does not run answers that device as not existing.</summary>
        [Fact]
        public void AFirmwareUpdateForAnUnknownDeviceAnswersItDoesNotExist()
        {
            // The interface map gives the ClientSocketService method behind UpdateFirmWare, which
            // the event args need.
            var map = typeof(ClientSocketService).GetInterfaceMap(typeof(IClientSocket));
            var method = map.TargetMethods[Array.FindIndex(map.InterfaceMethods, m => m.Name == "UpdateFirmWare")];
            var e = new ClientSocketService.OnUpdateFirmWareEventArgs(method, new byte[8], new List<int> { 70004 });
            // The call as a whole answers Ok; the device's own outcome is reported separately in
            // resultUpdate.
            Assert.Equal(Result.Ok, (Result)Members.Call(new MinolinDeviceConsoleService(), "OnUpdateFirmWare", e, 1, false));
            var result = Assert.Single(e.resultUpdate);
            Assert.Equal(70004, result.DeviceID);
            Assert.Equal(Result.DeviceIsNotExist, result.UpdateResult);
        }
    }
}
