using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.Windows;

/// <summary>
/// Signs the operator in to the parking service at IP:Port (POST login). The same screen can have
/// the service create its database (POST Settings) from the SQL Server settings.
/// </summary>
public partial class LoginWindowViewModel : ObservableObject
{
    [ObservableProperty]
    private string? _IP = Global.ServerIP;

    [ObservableProperty]
    private string? _Port = Global.ServerPort;

    [ObservableProperty]
    private string? _NationalCode = UserSettings.Instanse.UserName;

    public string? DBPassword { get; set; }

    private PasswordBox PasswordBox { get; }
    public BusyIndicator BusyIndicator { get; }

    public event EventHandler<DialogEventArgs>? Close;
    public event EventHandler<string>? Password;

    public LoginWindowViewModel(PasswordBox passwordBox, BusyIndicator busyIndicator)
    {
        PasswordBox = passwordBox;
        BusyIndicator = busyIndicator;
    }

    /// <summary>
    /// Hands the saved database password to the screen.
    /// </summary>
    public void TriggerPasswordEvent() => Password?.Invoke(this, UserSettings.Instanse.DbPassword);

    [RelayCommand]
    private async Task Login()
    {
        if (string.IsNullOrWhiteSpace(IP) || !int.TryParse(Port, out _))
        {
            MessageBox.Show("آدرس و پورت سرور را وارد کنید");
            return;
        }
        if (string.IsNullOrWhiteSpace(NationalCode) || string.IsNullOrEmpty(PasswordBox.Password))
        {
            MessageBox.Show("نام کاربری و رمز عبور را وارد کنید");
            return;
        }
        Global.SaveServerAddress(IP, Port!);
        BusyIndicator.Show();
        var r = await Global.PostAsync<User>(new Minolin.ParkingManagement.Definition.Login(NationalCode, PasswordBox.Password), "login");
        BusyIndicator.Hide();
        if (r.IsSuccess && r.Value != null)
        {
            Global.CurrentUser = r.Value;
            UserSettings.Instanse.UserName = NationalCode;
            UserSettings.Instanse.SaveData();
            Close?.Invoke(this, new DialogEventArgs(true));
        }
        else
            MessageBox.Show(r.Message ?? "ورود ناموفق بود");
    }

    /// <summary>
    /// Sends the connection string of the saved SQL Server settings to the service, which creates
    /// its database there and keeps the connection string.
    /// </summary>
    [RelayCommand]
    private async Task CreateDatabase()
    {
        var settings = UserSettings.Instanse;
        settings.DbPassword = DBPassword;
        settings.SaveData();
        var connection = new System.Data.Common.DbConnectionStringBuilder
        {
            ["Data Source"] = settings.ServerName,
            ["Initial Catalog"] = settings.DbName ?? "master"
        };
        if (settings.AuthenticationMode)
            connection["Integrated Security"] = true;
        else
        {
            connection["User ID"] = settings.DbUserName;
            connection["Password"] = DBPassword;
        }
        Global.SaveServerAddress(IP!, Port!);
        BusyIndicator.Show();
        var r = await Global.PostAsync<object>(connection.ConnectionString, "Settings");
        BusyIndicator.Hide();
        MessageBox.Show(r.IsSuccess ? "پایگاه داده ایجاد شد" : r.Message);
    }
}
