/*
 * Checks that writable options bound from appsettings.json can be changed in code, with the change
 * both saved to the file and reloaded into configuration. Each test writes its own
 * appsettings.json into a fresh temporary content root, builds a host over it and registers the
 * options type, either under a named section or at the root. Update must rewrite only the matching
 * keys and leave unrelated sections and get-only properties out of the file. After the update,
 * both IConfiguration and options.Value must show the new value.
 */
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
            // Each test gets its own directory, so the two tests never share or race on one
            // settings file.
            var root = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(root, "appsettings.json"),
                "{ \"WebApi\": { \"IPAddress\": \"127.0.0.1\", \"ApiPort\": 12910 }, \"Log\": { \"Prefix\": \"P\" } }");
            var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { ContentRootPath = root });
            // Binds WebApi to the "WebApi" section only. The "Log" section must come through an
            // update untouched.
            builder.Services.ConfigureWritable<WebApi>("WebApi");
            using var host = builder.Build();

            var options = host.Services.GetRequiredService<IWritableOptions<WebApi>>();
            Assert.Equal(12910, options.Value.ApiPort);
            // The lambda changes the bound instance; Update then writes it back to the section in
            // the file.
            options.Update(o => o.ApiPort = 13000);

            var json = JsonNode.Parse(File.ReadAllText(Path.Combine(root, "appsettings.json")));
            Assert.Equal(13000, (int)json["WebApi"]["ApiPort"]);
            Assert.Equal("127.0.0.1", (string)json["WebApi"]["IPAddress"]);
            Assert.Equal("P", (string)json["Log"]["Prefix"]);
            // The file change has reached the configuration system, not just the in-memory options
            // object.
            Assert.Equal("13000", host.Services.GetRequiredService<Microsoft.Extensions.Configuration.IConfiguration>()["WebApi:ApiPort"]);
            Assert.Equal(13000, options.Value.ApiPort);
        }

        public class Station
        {
            public WebApi WebApi { get; set; }
            /// <summary>
            /// A get-only computed property. When WebApi is null, it yields ":".
            /// </summary>
            public string Address => WebApi?.IPAddress + ":" + WebApi?.ApiPort;
        }

        [Fact]
        public void OptionsWithoutSectionSkipGetOnlyPropertiesAndShowUpdates()
        {
            var root = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(root, "appsettings.json"), "{ \"WebApi\": { \"IPAddress\": \"127.0.0.1\", \"ApiPort\": 12910 } }");
            var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { ContentRootPath = root });
            // With no section name, Station binds at the root, so its WebApi property picks up the
            // file's "WebApi" section.
            builder.Services.ConfigureWritable<Station>();
            using var host = builder.Build();

            var options = host.Services.GetRequiredService<IWritableOptions<Station>>();
            Assert.Equal("127.0.0.1:12910", options.Value.Address);
            options.Update(o => o.WebApi.ApiPort = 13000);

            Assert.Equal("127.0.0.1:13000", options.Value.Address);
            // The get-only Address must not be saved as a root key when the object is written
            // back.
            Assert.Null(JsonNode.Parse(File.ReadAllText(Path.Combine(root, "appsettings.json")))["Address"]);
        }
    }
}
