/*
 * Holds one scheduled time of day and its position in the list.
 */
using Solmevel;
using System;
using TimeSpan = System.TimeSpan;

namespace Minolin.DeviceConsole.UI
{
    public class TimeCalss : DataEntity
    {
        /// <summary>
        /// Numbered from 1 in insertion order; rows are only removed from the end, so the numbers
        /// stay contiguous.
        /// </summary>
        public int Counter
        {
            get
            {
                return this.GetValue<int>("Counter");
            }
            set
            {
                this.SetValue("Counter", value);
            }
        }
        public TimeSpan Time
        {
            get
            {
                return this.GetValue<TimeSpan>("Time");
            }
            set
            {
                this.SetValue("Time", value);
            }
        }
    }
}
