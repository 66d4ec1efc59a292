/*
 * Holds the shapes that the JSON service and the mobile client exchange, plus the user profile
 * kept in the session. DataContract types send only their DataMember properties. Dates in these
 * contracts are long counts of milliseconds since 1970-01-01 UTC, worked out against
 * Global.UnixEpochTicks: 86,400,000 stands for 1970-01-02 00:00 UTC. Request rows, forms and
 * details each carry ConcurrencyData, which a listed or loaded request passes on into an edited
 * Request or a RequestStatusInfo. UserProfile is not a data contract; it stays on the server.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Minolin.Time.Web.Web_Clients;

namespace Minolin.Time.Web.Web_Services
{
    /// <summary>The answer of an operation: IsSuccess, a message for the user, and any values.</summary>
    [DataContract]
    public class Result
    {
        /// <summary>
        /// False means the operation did not succeed, and Message then carries the text to show the
        /// user.
        /// </summary>
        [DataMember]
        public bool IsSuccess { get; set; }
        [DataMember]
        public string Message { get; set; }
        /// <summary>
        /// Typed as object[], so each operation decides which kinds of values it puts here; nothing
        /// in this type fixes their number or order.
        /// </summary>
        [DataMember]
        public object[] Values { get; set; }
    }

    /// <summary>A name with its number, as the lists of the mobile client show them.</summary>
    [DataContract]
    public class NameIDPair
    {
        /// <summary>
        /// Declaring the two-argument constructor removes the implicit parameterless one, so this
        /// empty constructor keeps new NameIDPair() and object initializers working.
        /// </summary>
        public NameIDPair()
        {
        }

        public NameIDPair(int id, string name)
        {
            ID = id;
            Name = name;
        }

        /// <summary>
        /// An int, so byte IDs such as TrafficPanel.DayStatusID or RequestTypeID widen into it
        /// without loss when they are looked up in lists like Global.DayStatuses.
        /// </summary>
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>The sign-in form: user name, password and the captcha's ID and typed text.</summary>
    [DataContract]
    public class UserInfo
    {
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        /// <summary>
        /// With Text, this is the captcha the user answers; Global.IsCaptchaEnabled reads from
        /// GeneralService whether sign-in asks for one.
        /// </summary>
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string Text { get; set; }
    }

    /// <summary>The change-password form.</summary>
    [DataContract]
    public class Password
    {
        [DataMember]
        public string CurrentPassword { get; set; }
        [DataMember]
        public string NewPassword { get; set; }
    }

    /// <summary>A row of the request lists; dates are milliseconds since the Unix epoch.</summary>
    [DataContract]
    public class RequestInfo
    {
        [DataMember]
        public int RequestID { get; set; }
        /// <summary>
        /// A byte, so type IDs run from 0 to 255; RequestData and Request use the same width.
        /// </summary>
        [DataMember]
        public byte RequestTypeID { get; set; }
        [DataMember]
        public int RequestSubTypeID { get; set; }
        [DataMember]
        public string RequestTypeName { get; set; }
        /// <summary>
        /// Milliseconds since the Unix epoch, as the class summary says; EndDateTime uses the same
        /// scale.
        /// </summary>
        [DataMember]
        public long StartDateTime { get; set; }
        [DataMember]
        public long EndDateTime { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public NameIDPair Status { get; set; }
        [DataMember]
        public bool CanRevoke { get; set; }
        /// <summary>
        /// Kept as the server sent it and passed back in a Request or RequestStatusInfo for the
        /// same request.
        /// </summary>
        [DataMember]
        public byte[] ConcurrencyData { get; set; }
    }

    /// <summary>A request as the mobile form edits it; dates and times are milliseconds since the Unix epoch.</summary>
    [DataContract]
    public class Request
    {
        [DataMember]
        public int RequestID { get; set; }
        [DataMember]
        public byte RequestTypeID { get; set; }
        [DataMember]
        public int RequestSubTypeID { get; set; }
        /// <summary>
        /// The date parts and the time parts are separate fields, each a millisecond count of its
        /// own.
        /// </summary>
        [DataMember]
        public long StartDate { get; set; }
        [DataMember]
        public long EndDate { get; set; }
        [DataMember]
        public long StartTime { get; set; }
        [DataMember]
        public long EndTime { get; set; }
        [DataMember]
        public string Traffic { get; set; }
        /// <summary>
        /// A long, matching Traffic.ID, so it can name one of the day's punches.
        /// </summary>
        [DataMember]
        public long TrafficID { get; set; }
        [DataMember]
        public byte TrafficTypeID { get; set; }
        [DataMember]
        public string TargetID { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public byte[] ConcurrencyData { get; set; }
    }

    /// <summary>A referral of a request; ReferDate is milliseconds since the Unix epoch.</summary>
    [DataContract]
    public class ReferData
    {
        [DataMember]
        public string RefereeName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public long ReferDate { get; set; }
    }

    /// <summary>A request's details; dates are milliseconds since the Unix epoch.</summary>
    [DataContract]
    public class RequestData
    {
        [DataMember]
        public int RequestID { get; set; }
        [DataMember]
        public byte RequestTypeID { get; set; }
        [DataMember]
        public int RequestSubTypeID { get; set; }
        [DataMember]
        public string RequestTypeName { get; set; }
        [DataMember]
        public string RequestSubTypeName { get; set; }
        [DataMember]
        public long RequestDate { get; set; }
        [DataMember]
        public long StartDate { get; set; }
        [DataMember]
        public long EndDate { get; set; }
        /// <summary>
        /// The nullable members of RequestData (ObjectID, Month, Duration, TrafficTypeID,
        /// RequestStatus) are sent as null when they have no value.
        /// </summary>
        [DataMember]
        public int? ObjectID { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public byte? Month { get; set; }
        [DataMember]
        public int? Duration { get; set; }
        [DataMember]
        public bool IsGroup { get; set; }
        [DataMember]
        public RequestTargetData RequestTarget { get; set; }
        [DataMember]
        public List<ReferData> ReferDatas { get; set; }
        [DataMember]
        public byte[] ConcurrencyData { get; set; }
        [DataMember]
        public byte? TrafficTypeID { get; set; }
        /// <summary>
        /// Unlike TrafficTypeID, this is not nullable, so a request with no traffic still sends a
        /// number here.
        /// </summary>
        [DataMember]
        public long TrafficDate { get; set; }
        [DataMember]
        public string Office { get; set; }
        [DataMember]
        public string WorkGroup { get; set; }
        [DataMember]
        public string TransportService { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string PersonelCode { get; set; }
        [DataMember]
        public string VerifierFullName { get; set; }
        /// <summary>
        /// Has three states, null, true and false, so code reading it must handle null as well as
        /// both booleans.
        /// </summary>
        [DataMember]
        public bool? RequestStatus { get; set; }
        [DataMember]
        public long VerifyDate { get; set; }
        [DataMember]
        public string VerifyDescription { get; set; }
        [DataMember]
        public string RequesterFullName { get; set; }
    }

    /// <summary>An approval, referral or revocation of a request.</summary>
    [DataContract]
    public class RequestStatusInfo
    {
        [DataMember]
        public int RequestID { get; set; }
        [DataMember]
        public int RequestSubTypeID { get; set; }
        [DataMember]
        public bool IsConfirmed { get; set; }
        [DataMember]
        public string Message { get; set; }
        /// <summary>
        /// Null when the request is not being referred to anyone.
        /// </summary>
        [DataMember]
        public int? ReferTo { get; set; }
        /// <summary>
        /// A list of Web_Clients RequestTarget items, passed on as they are and not mapped to
        /// RequestTargetData.
        /// </summary>
        [DataMember]
        public List<RequestTarget> Targets { get; set; }
        [DataMember]
        public byte[] ConcurrencyData { get; set; }
    }

    /// <summary>A punch of a day: its ID and time (hh:mm).</summary>
    [DataContract]
    public class Traffic
    {
        [DataMember]
        public long ID { get; set; }
        /// <summary>
        /// Text in hh:mm form, not a millisecond count, so 08:05 arrives as that string.
        /// </summary>
        [DataMember]
        public string Time { get; set; }
    }

    /// <summary>A day of the traffic panel; Date is milliseconds since the Unix epoch, works are minutes.</summary>
    [DataContract]
    public class TrafficPanel
    {
        [DataMember]
        public long Date { get; set; }
        [DataMember]
        public string Day { get; set; }
        [DataMember]
        public byte DayInfoID { get; set; }
        /// <summary>
        /// A byte ID; its name comes from the pairs in Global.DayStatuses, matched against their
        /// int IDs.
        /// </summary>
        [DataMember]
        public byte DayStatusID { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// A byte, so no more than 255 punches can be counted for one day.
        /// </summary>
        [DataMember]
        public byte TrafficCount { get; set; }
        [DataMember]
        public string FirstTraffic { get; set; }
        [DataMember]
        public string LastTraffic { get; set; }
        /// <summary>
        /// This and every later int work field up to HourlyVacation hold minutes: 90 means one hour
        /// and thirty minutes.
        /// </summary>
        [DataMember]
        public int DutyWork { get; set; }
        [DataMember]
        public int FirstLackWork { get; set; }
        [DataMember]
        public int LastLackWork { get; set; }
        [DataMember]
        public int TotalLackWork { get; set; }
        [DataMember]
        public int FirstOverWork { get; set; }
        [DataMember]
        public int MiddleOverWork { get; set; }
        [DataMember]
        public int LastOverWork { get; set; }
        [DataMember]
        public int TotalOverWork { get; set; }
        [DataMember]
        public int DailyMission { get; set; }
        [DataMember]
        public int DailyVacation { get; set; }
        [DataMember]
        public int HourlyMission { get; set; }
        [DataMember]
        public int HourlyMissionIn { get; set; }
        [DataMember]
        public int HourlyMissionOut { get; set; }
        [DataMember]
        public int HourlyVacation { get; set; }
        [DataMember]
        public bool IsValid { get; set; }
    }

    /// <summary>A user's traffic panel for a month.</summary>
    [DataContract]
    public class UserTrafficPanel
    {
        [DataMember]
        public string PersonnelCode { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public TrafficPanel[] Traffics { get; set; }
    }

    /// <summary>The month's totals of the signed-in user, formatted for display.</summary>
    [DataContract]
    public class UserTrafficPanelSummary
    {
        /// <summary>
        /// Every total here is text that is already formatted, so the client shows it without doing
        /// any arithmetic.
        /// </summary>
        [DataMember]
        public string TotalMonthLackWork { get; set; }
        [DataMember]
        public string TotalMonthOverWork { get; set; }
        [DataMember]
        public string TotalMonthMission { get; set; }
        [DataMember]
        public string TotalMonthVacation { get; set; }
        [DataMember]
        public string TotalMedicalVacation { get; set; }
        [DataMember]
        public string IncompleteTrafficCount { get; set; }
        [DataMember]
        public string AbsenceCount { get; set; }
        [DataMember]
        public string RemainingVacation { get; set; }
        [DataMember]
        public string RemainingSavedVacation { get; set; }
        [DataMember]
        public string RemainingVacationToYearEnd { get; set; }
    }

    /// <summary>A day of the traffic report with up to 16 punches (hh:mm); Date is milliseconds since the Unix epoch.</summary>
    [DataContract]
    public class ReportTraffic
    {
        [DataMember]
        public long Date { get; set; }
        [DataMember]
        public string Day { get; set; }
        /// <summary>
        /// The sixteen properties give the day a fixed shape; a day with fewer punches leaves the
        /// later ones unset, and there is no slot beyond Traffic16.
        /// </summary>
        [DataMember]
        public string Traffic1 { get; set; }
        [DataMember]
        public string Traffic2 { get; set; }
        [DataMember]
        public string Traffic3 { get; set; }
        [DataMember]
        public string Traffic4 { get; set; }
        [DataMember]
        public string Traffic5 { get; set; }
        [DataMember]
        public string Traffic6 { get; set; }
        [DataMember]
        public string Traffic7 { get; set; }
        [DataMember]
        public string Traffic8 { get; set; }
        [DataMember]
        public string Traffic9 { get; set; }
        [DataMember]
        public string Traffic10 { get; set; }
        [DataMember]
        public string Traffic11 { get; set; }
        [DataMember]
        public string Traffic12 { get; set; }
        [DataMember]
        public string Traffic13 { get; set; }
        [DataMember]
        public string Traffic14 { get; set; }
        [DataMember]
        public string Traffic15 { get; set; }
        [DataMember]
        public string Traffic16 { get; set; }
    }

    /// <summary>A user's punches for a month.</summary>
    [DataContract]
    public class UserTrafficReport
    {
        [DataMember]
        public string PersonnelCode { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public ReportTraffic[] Traffics { get; set; }
    }

    /// <summary>A user of the user lists.</summary>
    [DataContract]
    public class UserData
    {
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string PersonnelCode { get; set; }
    }

    /// <summary>The signed-in user, kept in the session under "UserProfile" with the token of 102.</summary>
    [Serializable]
    public class UserProfile
    {
        /// <summary>
        /// UserProfile is marked Serializable so that session state stored outside the process can
        /// save it; it has no DataContract, so the JSON service never sends it as it is. Token
        /// holds the token from 102.
        /// </summary>
        public byte[] Token { get; set; }
        public int UserID { get; set; }
        public int PositionID { get; set; }
        public bool IsLeaf { get; set; }
        public byte RoleID { get; set; }
        public string PersonnelCode { get; set; }
        public string FullName { get; set; }
        public byte OrganizationID { get; set; }
        /// <summary>
        /// Kept as a DateTime, unlike the millisecond longs of the contracts, because it stays on
        /// the server.
        /// </summary>
        public DateTime EmploymentStartDate { get; set; }
    }
}
