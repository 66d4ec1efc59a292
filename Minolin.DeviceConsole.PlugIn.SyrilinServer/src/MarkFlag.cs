/*
 * Defines combinable bit flags; each member is a distinct power of two.
 */
using Minolin.DeviceConsole.Service.PlugIn;
using System;

namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
    [Flags]
    public enum MarkFlag
    {
        Close = 1, CreateThread = 2, Start = 4, New =8, CheckClose =16
    }
}
