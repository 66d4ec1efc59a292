/*
 * The signed-in operator's record; Token holds the bytes that Global sends, base64-encoded, in the
 * token header of each request while this user is CurrentUser.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class User : ObservableObject
{
    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private string _NationalCode;

    [ObservableProperty]
    private string _FirstName;

    [ObservableProperty]
    private string _LastName;

    [ObservableProperty]
    private string? _Password;

    [ObservableProperty]
    private byte[]? _Image;

    [ObservableProperty]
    private byte[]? _Token;

    [ObservableProperty]
    private DateTime? _LastLoginCheck;
}
