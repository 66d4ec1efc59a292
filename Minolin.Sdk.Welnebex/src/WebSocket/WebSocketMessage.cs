namespace Minolin.Sdk.Welnebex.WebSocket
{
}
