namespace Minolin.Core.SDK.SMS;

/// <summary>
/// The modem answered a command with a plain ERROR.
/// </summary>
public class GeneralErrorException : Exception
{
    public GeneralErrorException() : base("The modem answered ERROR") { }
}

/// <summary>
/// The modem answered +CMS ERROR: code (message service failure).
/// </summary>
public class GsmServiceErrorException : Exception
{
    public int Code { get; }

    public GsmServiceErrorException(int code) : base($"+CMS ERROR: {code}") => Code = code;
}

/// <summary>
/// The modem answered +CME ERROR: code (equipment failure).
/// </summary>
public class GsmEquipmentErrorException : Exception
{
    public int Code { get; }

    public GsmEquipmentErrorException(int code) : base($"+CME ERROR: {code}") => Code = code;
}
