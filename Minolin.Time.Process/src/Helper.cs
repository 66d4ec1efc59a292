/*
 * Extension helpers that copy an OccuredItem member by member and read optional time limits and
 * two flags from a LawProfile's Detail dictionary into an IrregularLawData.
 */
using System;
namespace Minolin.Time.Process
{
    internal static class Helper
    {
        /// <summary>
        /// Each member is assigned directly, so any reference-typed members stay shared between the
        /// copy and the source item.
        /// </summary>
        public static OccuredItem Clone(this OccuredItem occuredItem)
        {
            OccuredItem result = new OccuredItem();
            result.WorkItem = occuredItem.WorkItem;
            result.DayItem = occuredItem.DayItem;
            result.SpecialTime = occuredItem.SpecialTime;
            result.TrafficItem = occuredItem.TrafficItem;
            result.Start = occuredItem.Start;
            result.End = occuredItem.End;
            result.ShiftItem = occuredItem.ShiftItem;
            result.RequestTypeID = occuredItem.RequestTypeID;
            result.RequestSubTypeID = occuredItem.RequestSubTypeID;

            return result;
        }
        /// <summary>
        /// When keys are absent, the limits stay null and both flags stay false, so an empty Detail
        /// gives an object with no limits. Values are unboxed by direct cast, so a key holding
        /// another type throws InvalidCastException.
        /// </summary>
        public static IrregularLawData CovertIrregularLawData(this LawProfile law)
        {
            bool flag = false;
            bool flag2 = false;

            TimeSpan? maxHurry = null;
            TimeSpan? maxDalay = null;
            TimeSpan? maxPresent = null;


            // Both flags are read only when all three keys exist; if any one is missing, both stay
            // false.
            if (law.Detail.ContainsKey(888) && law.Detail.ContainsKey(890) && law.Detail.ContainsKey(889))
            {
                flag2 = ((bool)law.Detail[890]);

                flag = ((bool)law.Detail[889]);
            }

            // Limits are read only when the whole key group exists; each switch key then decides,
            // e.g. 883 true takes both 886 and 885, while 883 false leaves both null.
            if (law.Detail.ContainsKey(882) && law.Detail.ContainsKey(884) && law.Detail.ContainsKey(887) &&
                law.Detail.ContainsKey(883) && law.Detail.ContainsKey(886) && law.Detail.ContainsKey(883) && law.Detail.ContainsKey(885))
            {
                if ((bool)law.Detail[884])
                {
                    maxHurry = (TimeSpan)law.Detail[887];
                }
                if ((bool)law.Detail[883])
                {
                    maxDalay = (TimeSpan)law.Detail[886];
                    maxPresent = (TimeSpan)law.Detail[885];
                }
            }


            // The 889 flag goes to the overTime parameter and the 890 flag goes to uselessWork.
            return new IrregularLawData(maxPresent, maxDalay, maxHurry, flag, flag2);
        }
    }
}
