using System.IO;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Minolin.Core.DependencyInjection;
using Xunit;

namespace Minolin.Parking.Tests
{
    public class WritableOptionsTests
    {
        public class WebApi
        {
            public string IPAddress { get; set; }
            public int ApiPort { get; set; }
        }

        [Fact]
        public void UpdateRewritesOnlyItsSectionAndReloads()
        {
            var root = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(root, "appsettings.json"),
                "{ \"WebApi\": { \"IPAddress\": \"127.0.0.1\", \"ApiPort\": 12910 }, \"Log\": { \"Prefix\": \"P\" } }");
            var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { ContentRootPath = root });
            builder.Services.ConfigureWritable<WebApi>("WebApi");
            using var host = builder.Build();

            var options = host.Services.GetRequiredService<IWritableOptions<WebApi>>();
            Assert.Equal(12910, options.Value.ApiPort);
            options.Update(o => o.ApiPort = 13000);

            var json = JsonNode.Parse(File.ReadAllText(Path.Combine(root, "appsettings.json")));
            Assert.Equal(13000, (int)json["WebApi"]["ApiPort"]);
            Assert.Equal("127.0.0.1", (string)json["WebApi"]["IPAddress"]);
            Assert.Equal("P", (string)json["Log"]["Prefix"]);
            Assert.Equal("13000", host.Services.GetRequiredService<Microsoft.Extensions.Configuration.IConfiguration>()["WebApi:ApiPort"]);
        }
    }
}
