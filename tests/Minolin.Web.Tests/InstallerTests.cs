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
            string folder = Path.Combine(Path.GetTempPath(), "MinolinMobile" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            try
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mobile", "Web.config"), folder + "Web.config");

                InstallerHelper.ChangeMobileConfigFile(folder, "http://127.0.0.1:8080");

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
    }
}
