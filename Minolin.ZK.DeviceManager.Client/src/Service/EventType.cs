/*
 * Flags for device events, combined with bitwise OR. ALL is 65535, which sets all 16 low bits, so
 * it covers every named flag and also unnamed bits such as 32, 64 and 128.
 */
using System;

namespace Minolin.ZK.DeviceManager.Client.Service
{
    [Flags()]
    public enum EventType : int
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
        ALL = 65535,
    }
}
