namespace Minolin.ParkingManagement.Definition;

/// <summary>
/// An operator; the one whose NationalCode is "admin" is the administrator. Password is sent in
/// clear by the client and stored hashed; Token is issued at login.
/// </summary>
public record User(long ID, string NationalCode, string FirstName, string LastName, string? Password, byte[]? Image, byte[]? Token, DateTime? LastLoginCheck);

public record Login(string NationalCode, string Password);

/// <summary>
/// A plate that is refused entry.
/// </summary>
public record BlackList(long ID, string CarPlate, string? Description);
