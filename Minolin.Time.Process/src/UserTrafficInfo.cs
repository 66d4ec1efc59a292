/*
 * Per-user traffic summary: presence, a byte count, and optional first and last timestamps.
 */
using System;

namespace Minolin.Time.Process
{
    public class UserTrafficInfo
    {
        public int UserID { get; set; }
        public int Presence { get; set; }
        public byte Count { get; set; }
        public DateTime? Last { get; set; }
        public DateTime? First { get; set; }
    }
}
