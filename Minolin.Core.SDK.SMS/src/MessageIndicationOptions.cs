/*
 * Groups the new-message buffering mode, the new-message indication mode and the broadcast-message
 * indication mode into one settable options object.
 */
namespace Minolin.Core.SDK.SMS;

public class MessageIndicationOptions
{
    public NewSmsBufferingMode NewSmsBufferingMode { get; set; }
    public NewSmsIndicationMode NewSmsIndicationMode { get; set; }
    public CbmIndicationMode CbmIndicationMode { get; set; }
}
