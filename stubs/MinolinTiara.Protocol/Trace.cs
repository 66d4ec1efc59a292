// Stand-in for the trace switch of the maker's Tiara protocol library: the level mask and the
// listener that the plug-in points at its own log.
using System;

namespace MinolinTiara.Protocol.Utility
{
    [Flags]
    public enum TraceLevel
    {
        Default = 1,
        Error = 2,
        Protocol = 4,
        Connection = 8,
    }

    public static class Trace
    {
        public static TraceLevel TraceLevel { get; set; }
        public static Action<string, object[]> TraceListener { get; set; }

        public static void Write(TraceLevel level, string format, params object[] args)
        {
            if ((TraceLevel & level) != 0)
                TraceListener?.Invoke(format, args);
        }
    }
}
