/*
 * Values match the four-bit frame opcodes defined for WebSocket frames.
 */
namespace Minolin.Sdk.Welnebex.WebSocket
{
    enum WebSocketDataType
    {
        Continue = 0x0,
        Text = 0x1,
        Binary = 0x2,
        Close = 0x8,
        Ping = 0x9,
        Pong = 0xa
    }
}
