/*
 * Four kinds of action: send, receive, both, or none.
 */
namespace Minolin.DeviceConsole.Service.PlugIn
{
    public enum ActionType
    {
        Send,
        Receive,
        SendAndReceive,
        None,
    }
}
