/*
 * Copies real config files into a unique temporary folder, runs the InstallerHelper methods that
 * rewrite them, and reads the results back with LINQ to XML. One test checks that the mobile
 * site's six client endpoints point at the given site address, each at its own service; the other
 * checks connection strings and the addresses the site and the two Windows services use to reach
 * each other. Each test deletes its folder in finally, so a failed assertion leaves nothing
 * behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Minolin.Time.Installer;
using Xunit;

namespace Minolin.Web.Tests
{
    public class InstallerTests
    {
        [Fact]
        public void InstallerPointsTheMobileSiteAtTheTimeSite()
        {
            // A new GUID keeps the folder unique per run, and the trailing separator lets the code
            // append file names with plain concatenation.
            string folder = Path.Combine(Path.GetTempPath(), "MinolinMobile" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            try
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mobile", "Web.config"), folder + "Web.config");

                // The site address is given without a trailing slash; the expected endpoint
                // addresses append the service path to it.
                InstallerHelper.ChangeMobileConfigFile(folder, "http://127.0.0.1:8080");

                // The config must have exactly one client element; all of its endpoint elements
                // are checked.
                var endpoints = XDocument.Load(folder + "Web.config").Descendants("client").Single().Elements("endpoint").ToList();
                Assert.Equal(6, endpoints.Count);
                foreach (var endpoint in endpoints)
                {
                    // Each contract keeps its own service: the installer rewrites them by position.
                    string service = endpoint.Attribute("contract").Value.Split('.').Last().Substring(1).Replace("Traffice", "Traffic");
                    Assert.Equal("http://127.0.0.1:8080/Web%20Services/" + service + ".svc", endpoint.Attribute("address").Value);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void InstallerPointsTheTimeServicesAndTheSiteAtEachOther()
        {
            string folder = Path.Combine(Path.GetTempPath(), "MinolinTime" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            // The three config paths are relative to the install folder, matching the layout the
            // installer expects.
            const string site = @"Web\Web.config", device = @"Win Services\Device Service\Minolin.Time.Device.Service.exe.config",
                commander = @"Win Services\Commander Service\Minolin.Time.Commander.Service.exe.config";
            Directory.CreateDirectory(folder + @"Web");
            Directory.CreateDirectory(folder + @"Win Services\Device Service");
            Directory.CreateDirectory(folder + @"Win Services\Commander Service");
            try
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Time", "Web.config"), folder + site);
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Time", "Device.config"), folder + device);
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Time", "Commander.config"), folder + commander);

                // Passes the connection string and the install folder; everything else is expected
                // to be derived from the folder's files.
                InstallerHelper.ChangeConfigFiles("Data Source=db;Initial Catalog=MinolinTime", folder);

                // Reads the value of the one add element with the given key; Single fails if the
                // key is missing or repeated.
                string Setting(string file, string key) => XDocument.Load(folder + file).Descendants("add").Single(n => (string)n.Attribute("key") == key).Attribute("value").Value;
                // Every connection string in the site config is expected to become the given one.
                Assert.All(XDocument.Load(folder + site).Descendants("connectionStrings").Elements("add"), n => Assert.Equal("Data Source=db;Initial Catalog=MinolinTime", n.Attribute("connectionString").Value));
                Assert.EndsWith(":8888/hellopaliz", Setting(site, "WinServiceAddress"));
                Assert.EndsWith(":8888/hellopaliz", Setting(device, "WinServiceAddress"));
                Assert.EndsWith(":8888/Web%20Services/WinServiceTargetService.svc", Setting(device, "IISServiceAddress"));
                Assert.EndsWith(":8888/hellocommander", Setting(commander, "WinServiceAddress"));
                Assert.EndsWith(":8888/Web%20Services/CommanderControlService.svc", Setting(commander, "RemoteServiceAddress"));
            }
            finally
            {
                // Deletes the whole tree, with the three copied files in it.
                Directory.Delete(folder, true);
            }
        }
    }
}
