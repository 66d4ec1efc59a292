/*
 * Runs the built parking service as a child dotnet process for the UI client tests. The fixture
 * copies the service's output folder to a unique temporary folder and rewrites appsettings.json
 * there with free ports. It then starts the process and points the client's static server address
 * at it. The constructor returns only once the API port accepts a TCP connection. Dispose kills
 * the process tree and deletes the copy, so the real output folder is never changed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Minolin.Core.ParkingManagement.UI.Classes;
using Newtonsoft.Json.Linq;

namespace Minolin.ParkingUI.Tests;

/// <summary>
/// Starts the built parking service (020) on a free loopback port, from a copy of its output
/// folder whose appsettings.json names that port, and points the client's server setting at it.
/// </summary>
public sealed class ServiceFixture : IDisposable
{
    private readonly Process prvProcess;
    private readonly string prvFolder;

    public ServiceFixture()
    {
        // service.path, placed next to the test binaries, holds the path of the service dll; its
        // folder is what gets copied.
        var dll = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "service.path")).Trim();
        // A new GUID per run keeps parallel or leftover copies from colliding.
        prvFolder = Path.Combine(Path.GetTempPath(), "parking-service-" + Guid.NewGuid().ToString("N"));
        CopyFolder(Path.GetDirectoryName(dll)!, prvFolder);
        int port = FreePort();
        var settingsFile = Path.Combine(prvFolder, "appsettings.json");
        var settings = JObject.Parse(File.ReadAllText(settingsFile));
        // The copied settings must already contain a WebApi section; the null-forgiving operator
        // makes a missing one fail here.
        settings["WebApi"]!["ApiPort"] = port;
        settings["WebApi"]!["SendPort"] = FreePort();
        settings["WebApi"]!["ReceivePort"] = FreePort();
        // Written before the process starts, so the service reads the new ports at startup.
        File.WriteAllText(settingsFile, settings.ToString());

        var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(prvFolder, Path.GetFileName(dll))}\"")
        {
            WorkingDirectory = prvFolder,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        prvProcess = Process.Start(info)!;
        // Redirected output and error streams are drained asynchronously and thrown away, so the
        // child does not stall once a pipe buffer fills.
        prvProcess.OutputDataReceived += (s, e) => { };
        prvProcess.ErrorDataReceived += (s, e) => { };
        prvProcess.BeginOutputReadLine();
        prvProcess.BeginErrorReadLine();

        Global.ServerIP = "127.0.0.1";
        // Global is static, so every client call in the test process goes to this service from now
        // on.
        Global.ServerPort = port.ToString();
        // 300 attempts 100 ms apart give the service roughly 30 seconds before the fixture gives
        // up.
        for (int i = 0; i < 300; i++)
        {
            try
            {
                using var client = new TcpClient();
                // A successful connect means the service is listening; returning ends the
                // constructor with the fixture ready.
                client.Connect(IPAddress.Loopback, port);
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
        throw new TimeoutException("The parking service did not start.");
    }

    private static int FreePort()
    {
        // Port 0 lets the operating system choose an unused port, which is read back before the
        // listener is released.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Copies recursively; File.Copy without overwrite suits a freshly created target.
    /// </summary>
    private static void CopyFolder(string source, string target)
    {
        Directory.CreateDirectory(target);
        foreach (var file in Directory.GetFiles(source))
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
        foreach (var folder in Directory.GetDirectories(source))
            CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
    }

    public void Dispose()
    {
        // Kill(true) also ends child processes, and waiting for exit releases file handles before
        // the folder is deleted.
        prvProcess.Kill(true);
        prvProcess.WaitForExit();
        Directory.Delete(prvFolder, true);
    }
}
