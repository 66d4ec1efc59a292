using System.Threading.Tasks;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.ParkingManagement.Definition;
using Xunit;

namespace Minolin.ParkingUI.Tests;

/// <summary>
/// The client layer's calls, as the view models make them, against the parking service on
/// loopback. The service runs here without a licence, so it refuses them with its own errors.
/// </summary>
public class ClientTests(ServiceFixture service) : IClassFixture<ServiceFixture>
{
    [Fact]
    public async Task Login_WithoutLicence_IsRefusedWithTheServiceMessage()
    {
        var r = await Global.PostAsync<Minolin.Core.ParkingManagement.UI.Model.User>(new Login("admin", "admin"), "login");

        Assert.False(r.IsSuccess);
        Assert.Equal(500, r.StatusCode);
        Assert.Equal("لایسنس برنامه یافت نشد", r.Message);
        Assert.Null(r.Value);
    }

    [Fact]
    public async Task GetParkings_WithoutLicence_ReturnsTheServiceError()
    {
        var r = await Global.GetAsync<System.Collections.ObjectModel.ObservableCollection<Minolin.Core.ParkingManagement.UI.Model.Parking>>("Parking?hasFloors=true");

        Assert.False(r.IsSuccess);
        Assert.Equal("خطای دسترسی", r.Message);
        Assert.Null(r.Value);
    }

    [Fact]
    public async Task CreateDatabase_ReachesTheSettingsEndpointBeforeLogin()
    {
        // The database path of the login screen: the service tries the SQL Server it is given.
        var r = await Global.PostAsync<object>("Data Source=127.0.0.1,1;Initial Catalog=master;User ID=sa;Password=x;Connect Timeout=2", "Settings");

        Assert.False(r.IsSuccess);
        Assert.Equal("خطا در ایجاد پایگاه داده", r.Message);
    }

    [Fact]
    public async Task UnreachableServer_GivesAFailedResultInsteadOfThrowing()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var servicePort = Global.ServerPort;
        Global.ServerPort = port.ToString();
        try
        {
            var r = await Global.GetAsync<System.Collections.Generic.List<Setting>>("Settings");

            Assert.False(r.IsSuccess);
            Assert.False(string.IsNullOrEmpty(r.Message));
        }
        finally
        {
            Global.ServerPort = servicePort;
        }
    }
}
