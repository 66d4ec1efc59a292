using System.Runtime.InteropServices;
using Blazored.LocalStorage;
using Microsoft.FluentUI.AspNetCore.Components;
using Minolin.Core;
using Minolin.Core.DependencyInjection;
using Minolin.MicroService.Logger;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.MicroService;
using Minolin.ParkingManagement.MicroService.Classes;
using Minolin.ParkingManagement.MicroService.Components;
using Minolin.ParkingManagement.MicroService.Services;

// The service's identity in 067's UDP discovery.
[assembly: Guid("3b8e5f0a-6c1d-4e27-9f43-20d7a1c9e512")]

// The licence decides what the API allows: Login and every token check refuse while Abilities is empty.
if (ActivationHelper.GetAbilitiesLimitations(Global.ProductID, Global.AbLimitation, out var abilities, out var limitations) == HResult.Succeed)
{
    Global.Abilities = abilities;
    Global.Limitations = limitations;
}

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureDefaultWebApiService();
// blazor.web.js, the FluentUI scripts and app.css come from the build output's static web assets.
builder.WebHost.UseStaticWebAssets();
// The controllers' own log file, filtered by the "Log" section as 066's client is.
builder.Services.AddSingleton(sp =>
{
    var log = sp.GetRequiredService<ILoggerClientSettings>();
    return new FileLogger(log.Level, log.EnableLogging, "Parking Service");
});
builder.Services.ConfigureWritable<ConfigurationJson>();
builder.Services.AddScoped<WebViewServices>();
builder.Services.AddHostedService<DeviceBackgroundService>();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddFluentUIComponents();
builder.Services.AddBlazoredLocalStorage();
// The pages call this service's own WebView controller.
builder.Services.AddScoped(sp =>
{
    var settings = sp.GetRequiredService<IWebApiSettings>();
    return new HttpClient { BaseAddress = new Uri($"http{(settings.UseHttps ? "s" : "")}://{settings.IPAddress}:{settings.ApiPort}/") };
});

var app = builder.Build();
app.UseWebSockets();
// Operators register for the doors they watch (ws?userID=1&doorIDs=[2,3]), a customer display for its door (ws?parkingID=1&doorID=2).
app.Map("/ws", async context =>
{
    if (!context.WebSockets.IsWebSocketRequest)
    {
        context.Response.StatusCode = StatusCodes.Status400BadRequest;
        return;
    }
    var query = context.Request.Query;
    var socket = await context.WebSockets.AcceptWebSocketAsync();
    if (long.TryParse(query["userID"], out var userID))
        SocketListener.AddSocketAsync(socket, userID, query["doorIDs"].ToString().Trim('[', ']').Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList());
    else
        SocketListener.AddWebViewSocketAsync(socket, long.Parse(query["parkingID"]!), long.Parse(query["doorID"]!));
    // The socket stays open while the listener holds it; the request ends when the client closes.
    var buffer = new byte[1024];
    while (socket.State == System.Net.WebSockets.WebSocketState.Open)
    {
        var received = await socket.ReceiveAsync(buffer, context.RequestAborted);
        if (received.MessageType == System.Net.WebSockets.WebSocketMessageType.Close)
            await socket.CloseAsync(System.Net.WebSockets.WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
    }
});
app.UseWebApiService();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();

public partial class Program;
