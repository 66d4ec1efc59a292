/*
 * Declares the result, network-state, traffic-kind and authentication enumerations shared across
 * the IPC namespace. AuthenticationType is a byte flags enum. Unknown sets all eight bits, and
 * each other member clears exactly one low bit, running from bit 0 for Password to bit 4 for Iris.
 */
using System;
using LogLevel = Solmevel.LoggingLevel;

namespace Minolin.Talrilia.Fingerprint.IPC
{
    public enum ActionResult
    {
        Success,
        NoHandler,
        NotSupported,
        InternalError,
        IncorrectPassword,
        InvalidSerialNumber,
        DeviceConnectionError
    }
    public enum DeviceNetworkState
    {
        Unknown,
        Reachable,
        Unreachable,
        Connecting,
        Connected,
        Error
    }
    public enum TrafficType
    {
        Normal,
        Enter,
        Exit,
        Mission,
        Vacation,
        ServiceDelay,
        Custom,
        AccessDenied,
        Nothing
    }
    [Flags]
    public enum AuthenticationType : byte
    {
        Unknown = 0xFF,
        Password = 0xFE,
        Card = 0xFD,
        Fingerprint = 0xFB,
        Face = 0xF7,
        Iris = 0xEF
    }
}
