/*
 * One traffic span: start and end times with their types, a presence flag and an extra meaning.
 */
using System;

namespace Minolin.Time.Process
{
    public class TrafficItem
    {
        public DateTime Start;
        public TrafficType StartType;
        public DateTime End;
        public TrafficType EndType;
        public Boolean IsPresent;
        public TrafficExtraMeaning ExtraMeaning;
    }
}
