/*
 * Combinable bit flags: each nonzero member occupies its own single bit.
 */
using System;

namespace Minolin.Sdk.Welnebex
{
    [Flags]
    enum DeviceFlags
    {
        None = 0,
        Run = 1,
        Connected = 2,
        Send = 4,
        Busy = 8
    }
}
