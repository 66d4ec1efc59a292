namespace Minolin.Core.SDK.SMS;

/// <summary>
/// The modem's answer to AT+CMGD=?: the message index range and the delete options it accepts.
/// </summary>
public record DeleteParams(int MinIndex, int MaxIndex, DeleteOption[] Options);
