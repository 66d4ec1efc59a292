/*
 * Bit flags for device event kinds that can be combined because of [Flags]. ALL is 65535, which
 * sets all sixteen low bits.
 */
using System;

namespace Minolin.DeviceConsole.PlugIn.VF600Server
{
    [Flags]
    enum EventType
    {
        None = 0,
        OnAttTransactionEx = 1,
        OnFinger = 2,
        OnNewUser = 4,
        OnEnrollFinger = 8,
        OnKeyPress = 16,
        OnVerify = 256,
        OnFingerFeature = 512,
        OnDoorOrAlarm = 1024,
        OnHIDNum = 2048,
        OnWriteCard = 4096,
        OnEmptyCard = 8192,
        OnDeleteTemplate = 16384,
        ALL = 65535
    }
}
