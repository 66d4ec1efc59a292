/*
 * Message mode choice: Pdu is 0 and Text is 1.
 */
namespace Minolin.Core.SDK.SMS
{
    public enum MessageFormat : int
    {
        Pdu = 0,
        Text = 1
    }
}
