using System;

namespace Minolin.Time.Silverlight.Request
{
    /// <summary>
    /// A traffic the request window offers as a time ("hh:mm - type"): Value is its time of day.
    /// </summary>
    public class TrafficItem
    {
        public long TrafficID { get; set; }
        public string TrafficDescription { get; set; }
        public TimeSpan Value { get; set; }
    }
}
