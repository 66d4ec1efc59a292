/*
 * Starts the parking web API in-process as a class fixture that every test in the class shares,
 * with the test assembly set as the entry assembly so the service model finds VehicleController
 * and routes requests to its methods. The tests send HTTP requests and check three things: how
 * query strings, headers and JSON bodies bind to method parameters; how a method's out parameter
 * becomes the response body; and which status codes come back for bad input. The last tests read
 * the settings class and the discovery service from the host's service provider. Setup has to run
 * in order: set the entry assembly, build the app, add the service middleware, then start it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Minolin.MicroService.ServiceModel;
using Minolin.MicroService.ServiceModel.Records;
using Xunit;

// The micro-service host requires the entry assembly to carry a service GUID.
[assembly: Guid("6f1d3c52-8a40-4d8e-9a51-3f0c2b7e91aa")]

namespace Minolin.Parking.Tests
{
    /// <summary>
    /// Used both as the JSON request body of AddVehicle and as the element type of GetVehicles'
    /// JSON response.
    /// </summary>
    public record Vehicle(long ID, string Plate, int Capacity);

    /// <summary>
    /// A controller of the test, found in the entry assembly and routed by the service model.
    /// </summary>
    [Controller("Vehicle")]
    public class VehicleController
    {
        /// <summary>
        /// Fixed data for the assertions: plate lookups, id filters and capacity counts all resolve
        /// against these two vehicles.
        /// </summary>
        readonly List<Vehicle> prvVehicles = [new(1, "12A34511", 4), new(2, "22B55522", 2)];

        [HttpGet]
        public IResult GetVehicles(string plate, long[] ids, [Header] string token, out List<Vehicle> vehicles)
        {
            // A null plate or null ids list drops that filter. With ids [2,3], only vehicle 2
            // matches, because no vehicle has ID 3. The out list is filled before the token check,
            // yet the failure test expects an empty body on 401.
            vehicles = prvVehicles.Where(n => (plate == null || n.Plate == plate) && (ids == null || ids.Contains(n.ID))).ToList();
            // The Request helper sends the expected token, while plain GetAsync calls send none
            // and so get 401.
            return token == "secret" ? Results.Ok() : Results.Unauthorized();
        }

        [HttpGet(produces: "application/json")]
        public IResult CountVehicles(int minCapacity, out int count)
        {
            // With minCapacity 3, only vehicle 1 (capacity 4) qualifies, so the body is "1".
            count = prvVehicles.Count(n => n.Capacity >= minCapacity);
            return Results.Ok();
        }

        [HttpGet(produces: ContentTypes.ApplicationOctetStream)]
        public IResult Plate(long id, out byte[] plate)
        {
            // The response is the plate's raw ASCII bytes, which the test reads back as text.
            // Single throws if no vehicle has the id.
            plate = System.Text.Encoding.ASCII.GetBytes(prvVehicles.Single(n => n.ID == id).Plate);
            return Results.Ok();
        }

        [HttpPost]
        public IResult AddVehicle(UserInfo userInfo, Vehicle vehicle, [Header("token")] string token, out long vehicleID)
        {
            // Worked example: capacity 6 and plate "33C77733" (8 characters) give 6*10+8 = 68, the
            // body the POST test expects.
            vehicleID = vehicle.Capacity * 10 + vehicle.Plate.Length;
            return token == "secret" ? Results.Ok() : Results.Unauthorized();
        }
    }

    static class TestEntry
    {
        /// <summary>
        /// The service model and the SQL helper look for controllers, the service GUID and scripts in
        /// the entry assembly, which the program itself is; here it is the test assembly.
        /// </summary>
        public static void Set() => Assembly.SetEntryAssembly(typeof(TestEntry).Assembly);
    }

    public sealed class WebApiHost : IAsyncLifetime
    {
        public WebApplication App { get; private set; }
        /// <summary>
        /// The tests assume the service listens on this loopback port. InitializeAsync does not set
        /// it, so a change here must match the service's default settings.
        /// </summary>
        public HttpClient Client { get; } = new() { BaseAddress = new Uri("http://127.0.0.1:12930/") };

        public async Task InitializeAsync()
        {
            // Must come before the builder is created and configured; otherwise the service model
            // would search the test runner's entry assembly and find no controllers.
            TestEntry.Set();
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.ConfigureDefaultWebApiService();
            App = builder.Build();
            // The middleware is added after Build and before StartAsync, so the routes exist
            // before the first request arrives.
            App.UseWebApiService();
            await App.StartAsync();
        }

        public async Task DisposeAsync() => await App.DisposeAsync();
    }

    public class WebApiServiceTests : IClassFixture<WebApiHost>
    {
        readonly HttpClient prvClient;
        readonly IServiceProvider prvServices;

        public WebApiServiceTests(WebApiHost host) => (prvClient, prvServices) = (host.Client, host.App.Services);

        /// <summary>
        /// Every request built here carries the token header, so only requests sent without this
        /// helper hit the unauthorized path.
        /// </summary>
        HttpRequestMessage Request(HttpMethod method, string uri, object body = null)
        {
            var request = new HttpRequestMessage(method, uri);
            request.Headers.Add("token", "secret");
            if (body != null)
                request.Content = JsonContent.Create(body);
            return request;
        }

        [Fact]
        public async Task GetBindsQueryListAndHeaderAndReturnsOutAsJson()
        {
            // A bare "vehicle" GET reaches GetVehicles, and the bracketed query value binds to the
            // long[] ids parameter.
            var response = await prvClient.SendAsync(Request(HttpMethod.Get, "vehicle?ids=[2,3]"));
            response.EnsureSuccessStatusCode();
            var vehicles = await response.Content.ReadFromJsonAsync<List<Vehicle>>();
            Assert.Equal("22B55522", Assert.Single(vehicles).Plate);
        }

        [Fact]
        public async Task NamedGetRoutesByMethodNameAndWritesValueOut()
        {
            // The second path segment picks the method by name. Lower-case "vehicle/countvehicles"
            // in the failure test shows that routing ignores case.
            Assert.Equal("1", await prvClient.GetStringAsync("Vehicle/CountVehicles?minCapacity=3"));
        }

        [Fact]
        public async Task BinaryGetWritesByteArrayOut()
        {
            Assert.Equal("22B55522", await prvClient.GetStringAsync("Vehicle/Plate?id=2"));
        }

        [Fact]
        public async Task PostBindsJsonBodyAndHeader()
        {
            var response = await prvClient.SendAsync(Request(HttpMethod.Post, "vehicle", new Vehicle(0, "33C77733", 6)));
            response.EnsureSuccessStatusCode();
            Assert.Equal("68", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task FailuresAnswerWithStatusAndNoOut()
        {
            var noToken = await prvClient.GetAsync("vehicle?plate=12A34511");
            Assert.Equal(HttpStatusCode.Unauthorized, noToken.StatusCode);
            // A failed result writes no body, even though GetVehicles had set its out list.
            Assert.Equal(0, (await noToken.Content.ReadAsByteArrayAsync()).Length);
            // "many" cannot convert to int, so binding fails with 400. An unknown method name
            // gives 404, and a non-JSON POST body gives 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await prvClient.GetAsync("vehicle/countvehicles?minCapacity=many")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await prvClient.GetAsync("vehicle/missing")).StatusCode);
            var text = new HttpRequestMessage(HttpMethod.Post, "vehicle") { Content = new StringContent("x") };
            Assert.Equal(HttpStatusCode.BadRequest, (await prvClient.SendAsync(text)).StatusCode);
        }

        [Fact]
        public async Task WildcardLanguageIsServed()
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "Vehicle/CountVehicles?minCapacity=3");
            request.Headers.Add("Accept-Language", "*");
            var response = await prvClient.SendAsync(request);
            Assert.Equal("1", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public void SettingsReadConfiguredDescriptors()
        {
            // The indexed keys bind as the first element of the Descriptors list; CodePage
            // converts from the string "1256" to the int 1256.
            var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["WebApi:Descriptors:0:Culture"] = "fa",
                ["WebApi:Descriptors:0:CodePage"] = "1256",
                ["WebApi:Descriptors:0:Description"] = "Parking"
            }).Build();
            var descriptor = Assert.Single(new WebApiSettings(config).Descriptors);
            Assert.Equal("Parking", descriptor.Description);
            Assert.Equal(1256, descriptor.CodePage);
        }

        [Fact]
        public async Task RefreshRunsAgainAfterAFailedOne()
        {
            var discovery = prvServices.GetRequiredService<IServiceDiscovery>();
            // Holding a UDP socket on the send port makes the refresh fail with SocketException;
            // the socket is released when the using block ends.
            using (new UdpClient(new IPEndPoint(IPAddress.Loopback, prvServices.GetRequiredService<IWebApiSettings>().SendPort)))
                await Assert.ThrowsAnyAsync<SocketException>(() => discovery.RefreshAsync(100));
            // The second refresh must finish within 5 seconds. WhenAny returns whichever task
            // completes first, so Assert.Same fails if the delay wins, meaning the failed refresh
            // left discovery stuck.
            var again = discovery.RefreshAsync(100);
            Assert.Same(again, await Task.WhenAny(again, Task.Delay(5000)));
        }

        [Fact]
        public async Task WebControllerServesEmbeddedIndexPage()
        {
            // The "web" path returns an HTML page held as an embedded resource; the test checks
            // only for an html tag.
            var page = await prvClient.GetStringAsync("web");
            Assert.Contains("<html", page);
        }
    }
}
