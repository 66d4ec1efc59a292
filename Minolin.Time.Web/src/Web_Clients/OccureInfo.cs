/*
 * Holds per-shift results as a data contract: a count, ten separate nullable timestamps and a set
 * of Int32 totals, with no logic. TrafficShiftItem carries one of these in its OccureInfo
 * property. Its totals share names with those on DayInfo, but the two are distinct contracts and
 * this class does nothing to keep them in step.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "OccureInfo", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class OccureInfo
    {
        /// <summary>
        /// Nothing in this class ties TrafficCount to how many of the ten timestamp slots below are
        /// non-null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte TrafficCount { get; set; }

        /// <summary>
        /// The timestamps are ten fixed members rather than a list, so at most ten can be carried;
        /// adding another slot would change the contract on both sides.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> FirstTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> SecondTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ThirdTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> FourthTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> FifthTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> SixthTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> SeventhTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> EighthTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> NinthTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> TenthTraffic { get; set; }

        /// <summary>
        /// DutyWork and the totals after it are plain stored numbers, set by whoever builds the
        /// message.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 DutyWork { get; set; }

        /// <summary>
        /// EffectiveDutyWork has no counterpart on DayInfo; it is sent alongside DutyWork as a
        /// separate value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 EffectiveDutyWork { get; set; }

        /// <summary>
        /// FirstLackWork, LastLackWork and TotalLackWork are independent members; TotalLackWork is
        /// not computed from the other two here, so any sum must come from the sender.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 FirstLackWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 LastLackWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 TotalLackWork { get; set; }

        /// <summary>
        /// The four OverWork values follow the same rule: TotalOverWork is stored, not derived from
        /// First, Middle and Last.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 FirstOverWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 MiddleOverWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 LastOverWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 TotalOverWork { get; set; }

        /// <summary>
        /// HourlyMission, HourlyMissionIn and HourlyMissionOut are likewise separate values, with
        /// no sum enforced between them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 HourlyMission { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 HourlyMissionIn { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 HourlyMissionOut { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 HourlyVacation { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 TotalImproperWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 TotalIneffectiveWork { get; set; }
    }
}
