/*
 * Data holder pairing a processed start and end with keyed detail values and keyed four-float
 * coefficient tuples.
 */
using System;
using System.Collections.Generic;

namespace Minolin.Time.Process
{
    public class LawProfile
    {
        public DateTime ProcessedStart;
        public DateTime ProcessedEnd;
        public Dictionary<int, ValueType> Detail;
        public Dictionary<int, Tuple<float, float, float, float>> HourlyMissionsCoef;

    }
}
