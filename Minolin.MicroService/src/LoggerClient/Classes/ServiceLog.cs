/*
 * Holds one service log entry: its time, level text, source, caller IP address, thread ID and
 * description, serialized as JSON.
 */
using System;

namespace Minolin.MicroService.LoggerClient.Classes
{
    public class ServiceLog
    {
        public DateTime DateTime { get; set; }
        public string Level { get; set; }
        public string Source { get; set; }
        public string IPAddress { get; set; }
        public int ThreadID { get; set; }
        public string Description { get; set; }
    }
}
