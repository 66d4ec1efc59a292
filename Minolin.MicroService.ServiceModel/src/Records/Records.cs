using Minolin.MicroService.ServiceModel.Interfaces;

namespace Minolin.MicroService.ServiceModel.Records;

/// <summary>
/// Status code and message of a call to another service.
/// </summary>
public record Result(int StatusCode, string Message);

/// <summary>
/// The JSON error body services answer with (problem-details shape).
/// </summary>
public record HttpError(int? Status, string? Title, string? Detail);

/// <summary>
/// The caller as the user service describes it when it validates a token.
/// </summary>
public record UserInfo : IUserInfo
{
    public int UserID { get; set; }
    public string UserName { get; set; } = string.Empty;
    public string FirsName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;
    public string PersonnelCode { get; set; } = string.Empty;
    public byte StatusID { get; set; }
}
