/*
 * Connection states; None, being zero, is what an unset field holds.
 */
namespace Minolin.Sdk.Welnebex.WebSocket
{
    enum WebSocketState
    {
        None = 0,
        Open = 1,
        Close = 2
    }
}
