/*
 * Checks an operator's name, national code and password fields. It then creates the operator when
 * no User was given, or updates the given one, and signals the window through CloseWindow.
 * Passwords are read straight from the two PasswordBox controls when OK runs. After a successful
 * save, User holds the saved operator, with the new ID on creation, for the caller to read once
 * the dialog closes.
 */
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel;

/// <summary>
/// Adds (POST User, with a password) or edits (PUT User) an operator.
/// </summary>
public partial class UserWindowViewModel : ObservableObject
{
    private readonly string _Path = "User";

    [ObservableProperty]
    private string? _NationalCode;

    [ObservableProperty]
    private string? _FirstName;

    [ObservableProperty]
    private string? _LastName;

    public User? User { get; private set; }
    private PasswordBox PasswordBox { get; }
    private PasswordBox RepeatedPasswordBox { get; }
    public BusyIndicator BusyIndicator { get; }

    public event EventHandler<DialogEventArgs>? CloseWindow;

    public UserWindowViewModel(User? user, PasswordBox passwordBox, PasswordBox repeatedPasswordBox, BusyIndicator busyIndicator)
    {
        User = user;
        PasswordBox = passwordBox;
        RepeatedPasswordBox = repeatedPasswordBox;
        BusyIndicator = busyIndicator;
        // A null user leaves all three fields empty, which is the add case.
        NationalCode = user?.NationalCode;
        FirstName = user?.FirstName;
        LastName = user?.LastName;
    }

    [RelayCommand]
    private async Task OK()
    {
        if (string.IsNullOrWhiteSpace(NationalCode) || string.IsNullOrWhiteSpace(FirstName) || string.IsNullOrWhiteSpace(LastName))
        {
            MessageBox.Show("نام، نام خانوادگی و کد ملی را وارد کنید");
            return;
        }
        // A password is required only when creating; on edit both boxes may stay empty, and then
        // they pass the match check below.
        if (User == null && string.IsNullOrWhiteSpace(PasswordBox.Password))
        {
            MessageBox.Show("رمز عبور را وارد کنید");
            return;
        }
        if (PasswordBox.Password != RepeatedPasswordBox.Password)
        {
            MessageBox.Show("رمز عبور با تکرار آن یکسان نمی باشد");
            return;
        }
        // For example, editing user 7 sends ID 7 with Password null even if one was typed. A new
        // user goes out with ID 0 and the typed password, and the existing Image is carried over
        // unchanged.
        var user = new User
        {
            ID = User?.ID ?? 0,
            NationalCode = NationalCode,
            FirstName = FirstName,
            LastName = LastName,
            Password = User == null ? PasswordBox.Password : null,
            Image = User?.Image
        };
        BusyIndicator.Show();
        Global.Result<long> r = User == null ? await Global.PostAsync<long>(user, _Path) : await Global.PutAsync<long>(user, _Path);
        BusyIndicator.Hide();
        if (!r.IsSuccess)
        {
            MessageBox.Show(r.Message);
            return;
        }
        // Only POST returns a new ID to keep; on PUT the returned value is ignored.
        if (User == null)
            user.ID = r.Value;
        User = user;
        CloseWindow?.Invoke(this, new DialogEventArgs(true));
    }

    [RelayCommand]
    private void Cancel() => CloseWindow?.Invoke(this, new DialogEventArgs(false));
}
