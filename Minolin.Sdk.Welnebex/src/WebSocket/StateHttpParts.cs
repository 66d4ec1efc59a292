/*
 * One bit per HTTP request part, so several parts combine into one value.
 */
using System;

namespace Minolin.Sdk.Welnebex.WebSocket
{
    [Flags]
    enum StateHttpParts
    {
        None = 0,
        Method = 1 << 0,
        Url = 1 << 1,
        Version = 1 << 2,
        Header = 1 << 3,
        Body = 1 << 4
    }
}
