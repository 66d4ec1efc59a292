/*
 * Holds three optional time limits and two conversion flags, set only through the constructor and
 * read-only afterward.
 */
using System;
namespace Minolin.Time.Process
{
    class IrregularLawData
    {
        public IrregularLawData(TimeSpan? maxHurry, TimeSpan? maxDalay, TimeSpan? maxPresent, bool overTime, bool uselessWork)
        {
            MaxHurry = maxHurry;
            MaxDalay = maxDalay;
            MaxPresent = maxPresent;
            CovertToOverTime = overTime;
            CovertToUselessWork = uselessWork;
        }

        /// <summary>
        /// Null means the source profile did not supply or enable this limit.
        /// </summary>
        public TimeSpan? MaxHurry { get; private set; }
        public TimeSpan? MaxDalay { get; private set; }
        public TimeSpan? MaxPresent { get; private set; }
        public bool CovertToOverTime { get; private set; }
        public bool CovertToUselessWork { get; private set; }

    }
}
