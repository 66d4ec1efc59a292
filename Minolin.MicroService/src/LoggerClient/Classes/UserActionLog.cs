/*
 * Holds one user action record: when it happened, which user ID, extra text.
 */
using System;

namespace Minolin.MicroService.LoggerClient.Classes
{
    public class UserActionLog
    {
        public DateTime DateTime { get; set; }
        public int UserID { get; set; }
        public string ExtraInfo { get; set; }
    }
}
