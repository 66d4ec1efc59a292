using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.WebSockets;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Minolin.Core;
using Minolin.Core.DependencyInjection;
using Minolin.Core.SqlHelper.Entity;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService;
using Minolin.ParkingManagement.MicroService.Classes;
using Minolin.ParkingManagement.MicroService.Controllers;
using Xunit;

namespace Minolin.Parking.Tests
{
    /// <summary>
    /// The parking service 020: its fee rules on tariffs the test gives, its licence gate, and the
    /// service itself started on loopback.
    /// </summary>
    public class ParkingServiceTests
    {
        static readonly FileLogger prvLogger = new(LoggingLevel.Error, false, "Parking Tests");

        static ServiceController Service() =>
            new(prvLogger, WebApiSettings.CreateDefaultSettings(), new WritableOptions<ConfigurationJson>(null, null, null, null, null));

        /// <summary>A tariff with no prices set; each test sets the ones its rule reads.</summary>
        static Tariff Tariff(TariffTimingType timing, bool fixedTime) =>
            new(1, "T", (byte)timing, 0, 0, fixedTime, false, false, null, null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, false, false, null);

        static List<Setting> Settings(int tax = 0, params (DayOfWeek Day, string Value, bool Percent)[] weights)
        {
            var settings = new List<Setting> { new(1, "Tax", tax.ToString()) };
            foreach (DayOfWeek day in Enum.GetValues<DayOfWeek>())
            {
                var weight = weights.FirstOrDefault(n => n.Day == day);
                settings.Add(new(0, day.ToString(), weight.Value ?? "0"));
                settings.Add(new(0, day + "PriceType", weight.Percent ? "true" : "false"));
            }
            return settings;
        }

        // A Monday morning.
        static readonly DateTime prvStart = new(2026, 12, 14, 10, 0, 0);

        [Fact]
        public void HourlyTariffChargesHoursPlusEntranceFeeAndTax()
        {
            var tariff = Tariff(TariffTimingType.HourlyTariff, true) with { FixedPrice = 1000, EntranceFee = 500 };

            Assert.Equal(3850, Service().CalculatePrice(tariff, Settings(tax: 10), prvStart, prvStart.AddHours(3)));
        }

        [Fact]
        public void HourlyTariffOverADayChargesTheDayThenTheHourPriceAndRoundsToTenThousands()
        {
            var tariff = Tariff(TariffTimingType.HourlyTariff, true) with { FixedPrice = 1000, HourlyPrice = 500 };

            // 24 h at 1000 and 6 h at 500 make 27000, which rounds up to 30000.
            Assert.Equal(30000, Service().CalculatePrice(tariff, Settings(), prvStart, prvStart.AddHours(30)));
        }

        [Fact]
        public void IncreasingHourlyTariffChargesEachStartedStepAndStairCaseAddsThemUp()
        {
            var details = new List<TariffDetail> { new(1, 1, 0, 50, 1000, null, false), new(2, 1, 50, 100, 2000, null, false) };
            var tariff = Tariff(TariffTimingType.HourlyTariff, false) with { TariffDetails = details };

            Assert.Equal(3000, Service().CalculatePrice(tariff, Settings(), prvStart, prvStart.AddMinutes(90)));
            Assert.Equal(4000, Service().CalculatePrice(tariff with { StairCaseType = true }, Settings(), prvStart, prvStart.AddMinutes(90)));
        }

        [Fact]
        public void IncreasingHourlyTariffOverADayChargesTheStepsThenTheHourPrice()
        {
            var details = new List<TariffDetail> { new(1, 1, 0, 60, 1000, null, false), new(2, 1, 60, 120, 1500, null, false), new(3, 1, 120, 1440, 4000, null, false) };
            var tariff = Tariff(TariffTimingType.HourlyTariff, false) with { TariffDetails = details, HourlyPrice = 500 };

            Assert.Equal(9500, Service().CalculatePrice(tariff, Settings(), prvStart, prvStart.AddHours(30)));
        }

        [Fact]
        public void IncreasingDailyAndWeeklyTariffsChargeEveryWholePeriodOfTheStayThenTheLeftTime()
        {
            var details = new List<TariffDetail> { new(1, 1, 0, 1, 1000, null, false), new(2, 1, 1, 9, 500, null, false) };

            Assert.Equal(2000, Service().CalculatePrice(Tariff(TariffTimingType.DailyTariff, false) with { TariffDetails = details },
                Settings(), prvStart, prvStart.AddDays(3).AddHours(2)));
            // 1000, 500 and 500 for the days, 23 left hours at 20 and the entrance fee.
            Assert.Equal(2510, Service().CalculatePrice(Tariff(TariffTimingType.DailyTariff, false) with { TariffDetails = details, DailyLessThanWeekHourPrice = 20, EntranceFee = 50 },
                Settings(), prvStart, prvStart.AddDays(3).AddHours(23)));
            Assert.Equal(1600, Service().CalculatePrice(Tariff(TariffTimingType.WeeklyTariff, false) with { TariffDetails = details, WeeklyDayPrice = 100, WeeklyHourPrice = 60 },
                Settings(), prvStart, prvStart.AddDays(15)));
        }

        [Fact]
        public void DailyTariffChargesDaysThenLeftHours()
        {
            var tariff = Tariff(TariffTimingType.DailyTariff, true) with { FixedPrice = 2000, DailyLessThanWeekHourPrice = 100 };

            Assert.Equal(4500, Service().CalculatePrice(tariff, Settings(), prvStart, prvStart.AddDays(2).AddHours(5)));
        }

        [Fact]
        public void WeeklyTariffChargesWeeksThenLeftDaysAndHours()
        {
            var tariff = Tariff(TariffTimingType.WeeklyTariff, true) with { FixedPrice = 3000, WeeklyDayPrice = 500, WeeklyHourPrice = 100 };

            Assert.Equal(7300, Service().CalculatePrice(tariff, Settings(), prvStart, prvStart.AddDays(16).AddHours(3)));
        }

        [Fact]
        public void MonthlyTariffChargesThirtyDayMonthsThenLeftDays()
        {
            var tariff = Tariff((TariffTimingType)3, true) with { FixedPrice = 6000, MonthlyDayPrice = 200, MonthlyHourPrice = 60 };

            Assert.Equal(8000, Service().CalculatePrice(tariff, Settings(), prvStart, prvStart.AddDays(40)));
        }

        [Fact]
        public void WeekDayWeightsAddAPercentOrAnAmountForEachDayOfTheStay()
        {
            var tariff = Tariff(TariffTimingType.HourlyTariff, true) with { FixedPrice = 1000, WeeklyType = true };
            var settings = Settings(0, (DayOfWeek.Monday, "10", true), (DayOfWeek.Tuesday, "200", false), (DayOfWeek.Wednesday, "100", false));

            // Monday alone: 3000 and its 10 %.
            Assert.Equal(3300, Service().CalculatePrice(tariff, settings, prvStart, prvStart.AddHours(3)));
            // Monday 10:00 to Wednesday 02:00: 24 h at 100 and 16 h at 50 make 3200, with 10 % for Monday, 200 for Tuesday and 100 for Wednesday.
            Assert.Equal(3820, Service().CalculatePrice(tariff with { FixedPrice = 100, HourlyPrice = 50 }, settings, prvStart, prvStart.AddHours(40)));
        }

        [Fact]
        public void AnExitAtTheDoorOfADisplayThatHasGoneDropsItsSocket()
        {
            // The display's connection has dropped, leaving the service's side of its socket aborted.
            var socket = WebSocket.CreateFromStream(Stream.Null, true, null, Timeout.InfiniteTimeSpan);
            socket.Abort();
            // Joined with no synchronization context, as the /ws request joins it: xunit's would wait
            // for the registration's call, which stays pending.
            SynchronizationContext.SetSynchronizationContext(null);
            SocketListener.AddWebViewSocketAsync(socket, 1, 38);

            // The exit's price is sent as ServiceController sends it, waiting for the send.
            SocketListener.SendWebViewAsync(38, new(prvStart, prvStart.AddHours(1), 1000)).Wait();

            var sockets = (IDictionary)typeof(SocketListener).GetField("_WebViewSockets", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.False(sockets.Contains(38L));
        }

        [Fact]
        public void APlateReadReachesTheOperatorsLeftWhenOneHasGone()
        {
            // One operator's connection has dropped; another still watches the same door.
            var gone = WebSocket.CreateFromStream(Stream.Null, true, null, Timeout.InfiniteTimeSpan);
            gone.Abort();
            var stream = new MemoryStream();
            SynchronizationContext.SetSynchronizationContext(null);
            SocketListener.AddSocketAsync(gone, 901, new() { 39 });
            SocketListener.AddSocketAsync(WebSocket.CreateFromStream(stream, true, null, Timeout.InfiniteTimeSpan), 902, new() { 39 });

            SocketListener.SendAsync(new PlateInfo("12A34511", null, null, null, 1, 1, 39, null)).Wait();

            Assert.True(stream.Length > 0);
        }

        [Fact]
        public void TheDisplayPageStopsItsClockWhenItIsRemoved()
        {
            // The page's clock, a one-shot timer that its callback re-arms each minute.
            var home = new Minolin.ParkingManagement.MicroService.Components.Pages.Home();
            using var clock = new Timer(_ => { }, null, Timeout.Infinite, Timeout.Infinite);
            typeof(Minolin.ParkingManagement.MicroService.Components.Pages.Home).GetField("_Timer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(home, clock);

            home.Dispose();

            // A disposed timer can no longer be re-armed.
            Assert.False(clock.Change(1000, Timeout.Infinite));
        }

        [Fact]
        public void ADuplicateAnswerOfAnAddScriptIsRefused()
        {
            // SQL Server does not run here: the add scripts' SELECT -2 is taken as SqlHelper hands it
            // to AddParking, AddDevice and AddUser, which read it as long?.
            var result = Global.CheckSqlResult(SqlValue.ChangeType<long?>(-2), "Name", "P1", out long parkingID);

            Assert.Equal(409, Assert.IsAssignableFrom<IStatusCodeHttpResult>(result).StatusCode);
            Assert.Equal(0, parkingID);
        }

        [Fact]
        public void WithoutALicenceLoginAndEveryTokenCheckRefuse()
        {
            // No licence can be read here, so the program's abilities stay empty.
            Assert.Null(Global.Abilities);

            var login = new LoginController(prvLogger).Login(new Login("admin", "admin"), out var user);
            Assert.Null(user);
            Assert.Equal("لایسنس برنامه یافت نشد", Assert.IsType<ProblemHttpResult>(login).ProblemDetails.Detail);

            var blackList = new BlackListController(prvLogger).GetBlackList(null, null, "12A34511", "dG9rZW4=", out var list);
            Assert.Null(list);
            Assert.Equal("خطای دسترسی", Assert.IsType<ProblemHttpResult>(blackList).ProblemDetails.Detail);
            var lastTraffic = new TrafficLogController(prvLogger).GetLastTraffic("12A34511", null, "dG9rZW4=", out var trafficLog);
            Assert.Null(trafficLog);
            Assert.Equal("خطای دسترسی", Assert.IsType<ProblemHttpResult>(lastTraffic).ProblemDetails.Detail);
        }

        [Fact]
        public async Task ServiceStartedOnLoopbackRendersTheDisplayAndAnswersItsApi()
        {
            // The built service as it runs, with settings of its own: the port is the test's, and
            // SQL Server, which does not run here, is looked for on a closed port.
            var output = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../Minolin.ParkingManagement.MicroService/bin",
                new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net10.0"));
            var root = Directory.CreateTempSubdirectory("parking").FullName;
            // The service's own files are copied, as the host takes its base folder from where they
            // really lie; its dependencies are linked.
            foreach (var entry in new DirectoryInfo(output).EnumerateFileSystemInfos()
                .Where(n => n.Extension is not ".log" and not ".txt" && n.Name is not "appsettings.json"))
            {
                if (entry.Name.StartsWith("Minolin.ParkingManagement.MicroService"))
                    File.Copy(entry.FullName, Path.Combine(root, entry.Name));
                else if (entry is DirectoryInfo)
                    Directory.CreateSymbolicLink(Path.Combine(root, entry.Name), entry.FullName);
                else
                    File.CreateSymbolicLink(Path.Combine(root, entry.Name), entry.FullName);
            }
            var settingsFile = Path.Combine(root, "appsettings.json");
            File.WriteAllText(settingsFile, """
                { "WebApi": { "IPAddress": "127.0.0.1", "ApiPort": 12940, "UseListening": false, "UseRefresh": false, "UseAuthentication": false },
                  "ConnectionStrings": { "MinolinParkingService": "Data Source=127.0.0.1,1;Initial Catalog=MinolinParkingService;User ID=sa;Password=none;" },
                  "Log": { "EnableLogging": false } }
                """);

            using var process = Process.Start(new ProcessStartInfo("dotnet", "Minolin.ParkingManagement.MicroService.dll")
            {
                WorkingDirectory = root,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            process.OutputDataReceived += (_, _) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            try
            {
                using var client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:12940/"), Timeout = TimeSpan.FromSeconds(60) };
                string page = null;
                for (var i = 0; i < 120 && page == null && !process.HasExited; i++)
                {
                    try { page = await client.GetStringAsync(""); }
                    catch (HttpRequestException) { await Task.Delay(500); }
                }

                // The customer display, rendered on the server although the database can't be reached.
                Assert.NotNull(page);
                Assert.Contains("مبلغ قابل پرداخت", page);
                Assert.Contains("_framework/blazor.web.js", page);

                var login = await client.PostAsJsonAsync("login", new Login("admin", "admin"));
                Assert.Equal(HttpStatusCode.InternalServerError, login.StatusCode);
                Assert.Equal("لایسنس برنامه یافت نشد", (string)JsonNode.Parse(await login.Content.ReadAsStringAsync())["detail"]);

                // The operator client's reserve price goes through the same token check.
                var reserve = await client.GetAsync("Service/CalculateReserve?tariffID=1&start=2026/12/14 10:00:00.000000&end=2026/12/14 12:00:00.000000");
                Assert.Equal("خطای دسترسی", (string)JsonNode.Parse(await reserve.Content.ReadAsStringAsync())["detail"]);

                // A customer display registers its door's socket, and the service keeps it open.
                using (var socket = new ClientWebSocket())
                {
                    await socket.ConnectAsync(new Uri("ws://127.0.0.1:12940/ws?parkingID=1&doorID=2"), default);
                    Assert.Equal(WebSocketState.Open, socket.State);
                    await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, default);
                }

                // The settings page's controller reads and rewrites the file the service started from.
                var config = await client.GetFromJsonAsync<ServiceConfig>("WebView/GetServiceConfig");
                Assert.Equal(12940, config.Port);
                Assert.Equal("127.0.0.1,1", config.ServerName);
                var edit = await client.PutAsJsonAsync("webview", config with { ServerName = "127.0.0.1,2" });
                Assert.Equal(HttpStatusCode.OK, edit.StatusCode);
                Assert.StartsWith("Data Source=127.0.0.1,2;",
                    (string)JsonNode.Parse(File.ReadAllText(settingsFile))["ConnectionStrings"]["MinolinParkingService"]);
            }
            finally
            {
                process.Kill();
                await process.WaitForExitAsync();
                Directory.Delete(root, true);
            }
        }
    }
}
