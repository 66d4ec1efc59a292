using System;
using System.Collections.Generic;

namespace Minolin.Time.Traffic
{
    /// <summary>
    /// One punch of a person: TrafficTypeID is the kind (1 a plain in/out), TrafficTypeCode the
    /// terminal's own code, Image the face the terminal saw.
    /// </summary>
    public class Traffic
    {
        public long TrafficID { get; set; }
        public int UserID { get; set; }
        public int? DeviceID { get; set; }
        public DateTime Date { get; set; }
        public byte TrafficTypeID { get; set; }
        public short? TrafficTypeCode { get; set; }
        public byte[] Image { get; set; }
    }

    /// <summary>
    /// A punch typed in or imported from a file, by personnel code; ID numbers the rows so that
    /// an answer can name the row it is about.
    /// </summary>
    public class TrafficImport
    {
        public int ID { get; set; }
        public string PersonelCode { get; set; }
        public int DeviceID { get; set; }
        public DateTime TrafficDateTime { get; set; }
        public byte TrafficTypeID { get; set; }
    }

    /// <summary>
    /// A processed in/out pair of a shift item, with the kinds of its two punches.
    /// </summary>
    public class TrafficInfo
    {
        public DateTime StartDate { get; set; }
        public byte StartTypeID { get; set; }
        public DateTime EndDate { get; set; }
        public byte EndTypeID { get; set; }
        public bool IsValidTraffic { get; set; }
        public byte TrafficTypeID { get; set; }
    }

    public class TrafficWorkItem
    {
        public int ItemID { get; set; }
        public byte WorkTypeID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    /// <summary>
    /// A processed shift item with its work items and punches.
    /// </summary>
    public class TrafficShiftItem
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public List<TrafficWorkItem> WorkItems { get; set; }
        public List<TrafficInfo> Traffics { get; set; }
        public bool? IsTemporary { get; set; }
        public int ShiftItemID { get; set; }
    }

    /// <summary>
    /// A person of the traffic screen with the leave balances of their last processed day; the
    /// balances are in minutes.
    /// </summary>
    public class TrafficUser
    {
        public int UserID { get; set; }
        public string PersonelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int OfficeID { get; set; }
        public int WorkGroupID { get; set; }
        public int PositionID { get; set; }
        public byte[] ThumbImage { get; set; }
        public DateTime EmploymentStartDate { get; set; }
        public int RemainingVacation { get; set; }
        public int RemainingVacationToYearEnd { get; set; }
        public int RemainingSavedVacation { get; set; }
        public bool HasInvalidProcess { get; set; }
    }

    /// <summary>
    /// A person of the presence panel with the day's punches: their count, the first and the last
    /// (set only from the second on), and Presence 0 when the person is in, -1 when out.
    /// </summary>
    public class TrafficPanelUser
    {
        public int UserID { get; set; }
        public string PersonelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string OfficeName { get; set; }
        public string WorkGroupName { get; set; }
        public byte[] Image { get; set; }
        public byte Count { get; set; }
        public DateTime? First { get; set; }
        public DateTime? Last { get; set; }
        public int Presence { get; set; }
    }

    /// <summary>
    /// A processed day of a person: its status, its punches and the minutes of each kind the
    /// process booked for it.
    /// </summary>
    public class DayInfo
    {
        public byte DayInfoID { get; set; }
        public DateTime Date { get; set; }
        public bool IsValid { get; set; }
        public byte DayStatusID { get; set; }
        public int StatusID { get; set; }
        public byte TrafficCount { get; set; }
        public DateTime? FirstTraffic { get; set; }
        public DateTime? LastTraffic { get; set; }
        public int DutyWork { get; set; }
        public int EffectiveDutyWork { get; set; }
        public int FirstLackWork { get; set; }
        public int LastLackWork { get; set; }
        public int TotalLackWork { get; set; }
        public int FirstOverWork { get; set; }
        public int MiddleOverWork { get; set; }
        public int LastOverWork { get; set; }
        public int TotalOverWork { get; set; }
        public int TotalImproperWork { get; set; }
        public int TotalIneffectiveWork { get; set; }
        public int DailyMission { get; set; }
        public int HourlyMission { get; set; }
        public int HourlyMissionIn { get; set; }
        public int HourlyMissionOut { get; set; }
        public int DailyVacation { get; set; }
        public int HourlyVacation { get; set; }
        public int MedicalVacation { get; set; }
    }

    /// <summary>
    /// The traffic screen's month of a person: the processed days and the shift items with their
    /// punches.
    /// </summary>
    public class TrafficDayInfoShiftItem
    {
        public List<DayInfo> DayInfos { get; set; }
        public List<TrafficShiftItem> ShiftItems { get; set; }
    }
}
