/*
 * Bit flags stored in a byte; six single-bit members plus None, so any combination stays at or
 * below 63.
 */
using System;


namespace Minolin.DeviceConsole.PlugIn.ZK
{
    [Flags]
    enum State : byte
    {
        None,
        Enable = 1,
        InvokeStartBacthUpdate = 1 << 1,
        InvokedReadAllTemplate = 1 << 2,
        InvokeEndBacthUpdate = 1 << 3,

        IsRealConnect = 1 << 4,
        StayConnect = 1 << 5,

    }
}
