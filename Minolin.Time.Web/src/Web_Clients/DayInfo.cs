/*
 * Carries one day's totals as a data contract; DataContractSerializer binds it by the contract
 * name and namespace set on the class, so both must match the service side for values to arrive.
 * Every property is an auto-property with no logic. Members without an explicit Order are written
 * in alphabetical order of name, not in the order shown. TrafficDayInfoShiftItem carries a list of
 * these beside its shift items.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    /// <summary>
    /// [Serializable] sits beside [DataContract], but the data contract serializer follows the
    /// DataContract rules once that attribute is present.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "DayInfo", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class DayInfo
    {
        /// <summary>
        /// A Byte holds only 0 to 255; a larger number in the message fails deserialization rather
        /// than wrapping, and the same holds for TrafficCount and DayStatusID.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte DayInfoID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte TrafficCount { get; set; }

        /// <summary>
        /// Null is allowed here and in LastTraffic, unlike Date, which always has a value and is
        /// left at its default when its element is missing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> FirstTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> LastTraffic { get; set; }

        /// <summary>
        /// The Int32 totals from here down carry no unit in this type; Extension.ToWorkingValue
        /// renders an int as hours and minutes when it holds minutes.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 DutyWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 FirstLackWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 LastLackWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 TotalLackWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 FirstOverWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 MiddleOverWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 LastOverWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 TotalOverWork { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 DailyMission { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 DailyVacation { get; set; }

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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 MedicalVacation { get; set; }
        
        /// <summary>
        /// StatusID is Int32 and DayStatusID is Byte; they are separate members, and this class
        /// does not tie them together.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 StatusID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte DayStatusID { get; set; }

        /// <summary>
        /// Defaults to false when the element is absent, because the serializer does not run a
        /// constructor.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsValid { get; set; }
    }
}
