/*
 * Checks request dates against per-user settings laws, and defines the property-bag classes that
 * carry requests, targets, categories, traffic and in/out summaries. The two validators in the
 * partial RequestClass follow one pattern. A survey flag bypasses everything; otherwise they load
 * the first target's settings for the request date, let a boolean law switch the check on, and
 * compare the request date with the request's start and end dates. Each returns an ErrorType
 * paired with a string, and that string is non-empty only for IntervalDays, where it holds the day
 * limit. The other classes have no logic.
 */
using Solmevel;
using Minolin.Common;
using Minolin.Time.Framework;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Minolin.Time.Request
{
    public static partial class RequestClass
    {
        /// <summary>
        /// Validates a group request using law 525 as the switch and law 527 as the day limit.
        /// RequestTargets must hold at least one entry. StartDate is read whenever the switch is
        /// on, and EndDate whenever the start check passes, so both need values then or .Value
        /// throws.
        /// </summary>
        private static Tuple<ErrorType, string> ValidateGroupRequest(Request request, bool isSurvey)
            {
            // A survey returns Normal at once, without building a Settings object or touching the
            // targets.
            if (isSurvey)
                return Tuple.Create<ErrorType, string>(ErrorType.Normal, string.Empty);
            // Settings come from the first target only, so in a group request the other targets'
            // laws play no part.
            Minolin.Time.Process.Settings settingProcess = new Minolin.Time.Process.Settings(request.RequestTargets[0].UserID);
            var laws = settingProcess.GetCurrentLaws(request.RequestDate.Date);
            // The law value is unboxed as bool; when false, no date rule applies and the request
            // passes as Normal.
            if ((bool)laws[525])
            {
                // Comparing .Date values ignores the time of day. The start check comes first, so
                // a request dated before its start reports MinDate even if it would also break the
                // interval rule.
                if (request.RequestDate.Date < request.StartDate.Value.Date)
                   return Tuple.Create<ErrorType, string>(ErrorType.MinDate, string.Empty);
                // Only a request dated after its end date is measured. For example, end on the
                // 5th, request on the 10th and law 527 = 3 gives 5 days > 3, so IntervalDays is
                // returned with "3" for the message. A gap equal to the limit passes.
                if (request.RequestDate.Date>request.EndDate.Value.Date && (request.RequestDate.Date - request.EndDate.Value.Date).Days > (int)laws[527])
                    return Tuple.Create<ErrorType, string>(ErrorType.IntervalDays, laws[527].ToString());
            }
            return Tuple.Create<ErrorType, string>(ErrorType.Normal, string.Empty);
        }

        /// <summary>
        /// Same rule shape as ValidateGroupRequest, but switched by law 520 and limited by law 521,
        /// with the same preconditions on RequestTargets, StartDate and EndDate.
        /// </summary>
        private static Tuple<ErrorType, string> ValidatePunitiveAndHortatory(Request request, bool isSurvey)
        {
            if (isSurvey)
                return Tuple.Create<ErrorType, string>(ErrorType.Normal, string.Empty);
            Minolin.Time.Process.Settings settingProcess = new Minolin.Time.Process.Settings(request.RequestTargets[0].UserID);
            var laws = settingProcess.GetCurrentLaws(request.RequestDate.Date);
            if ((bool)laws[520])
            {
                DateTime startDate, endDate;
                byte year, month;
                settingProcess.GetCurrentMonth(request.StartDate.Value.Date, out startDate, out endDate, out year, out month);
                // As in the group check, an early request date fails before the interval is
                // examined.
                if (request.RequestDate.Date < request.StartDate.Value.Date)
                    return Tuple.Create<ErrorType, string>(ErrorType.MinDate, string.Empty);
                // A request on or before its end date never fails here; after it, the whole-day
                // gap must not exceed law 521, whose value is also returned as text.
                if (request.RequestDate.Date > request.EndDate.Value.Date && (request.RequestDate.Date - request.EndDate.Value.Date).Days > (int)laws[521])
                    return Tuple.Create<ErrorType, string>(ErrorType.IntervalDays, laws[521].ToString());
            }
            return Tuple.Create<ErrorType, string>(ErrorType.Normal, string.Empty);
        }

    }

    /// <summary>
    /// One traffic record: a 64-bit id, its date and a byte type code.
    /// </summary>
    public class Traffic
    {
        public long TrafficID { get; set; }
        public DateTime Date { get; set; }
        public byte TrafficTypeID { get; set; }
    }

    /// <summary>
    /// Request type metadata. ParentID is nullable so a type can stand without a parent, and the
    /// boolean flags are named after request fields.
    /// </summary>
    public class RequestType
    {
        public int RequestTypeID { get; set; }
        public string RequestTypeName { get; set; }
        public int? ParentID { get; set; }
        public bool IsGroup { get; set; }
        public bool EditableForTarget { get; set; }
        public bool FromDate { get; set; }
        public bool ToDate { get; set; }
        public bool ToDateEnability { get; set; }
        public bool FromTime { get; set; }
        public bool ToTime { get; set; }
        public bool Value { get; set; }
        public bool MonthList { get; set; }
        public bool TrafficList { get; set; }
        public bool TrafficType { get; set; }
        public bool Description { get; set; }
    }

    public class RequestCategory
    {
        /// <summary>
        /// The two cartable categories of requests waiting for the user: not referred (3) and
        /// referred to them (4).
        /// </summary>
        public const byte MonthlyLeave = 3;
        public const byte WeeklyLeave = 4;

        /// <summary>
        /// A category code paired with the number of requests counted under it.
        /// </summary>
        public byte RequestCategoryID { get; set; }
        public int RequestCount { get; set; }
    }

    public class RequestInfo
    {
        public int RequestID { get; set; }
        public byte RequestTypeID { get; set; }
        public int RequestSubTypeID { get; set; }
        public DateTime RequestDate { get; set; }
        public string Requester { get; set; }
        public int RequesterID { get; set; }
        public string TargetPersonel { get; set; }
        public bool IsGroup { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public byte[] ConcurrencyData { get; set; }
        /// <summary>
        /// Nullable, so a listed request can carry no status as well as true or false.
        /// </summary>
        public bool? Status { get; set; }
        public string InCartable { get; set; }
    }

    /// <summary>
    /// The editable request that the validators take. Although StartDate and EndDate are nullable,
    /// they must be set whenever a date law is switched on, and RequestTargets must not be empty.
    /// </summary>
    public class Request
    {
        /// <summary>
        /// RequestTypeID values GetRequest maps: other vacations and missions are reported as 7
        /// and 8, the parents the client gives them (law type + 6).
        /// </summary>
        public enum RequestType : byte
        {
            Mission = 2,
            Vacation = 3,
            /// <summary>
            /// Enum values are explicit and not contiguous, so a byte RequestTypeID only matches a
            /// member when it equals one of these numbers.
            /// </summary>
            OfficialVacation = 7,
            MissionAdm = 8,
        }

        public int RequestID { get; set; }
        public byte RequestTypeID { get; set; }
        public int RequesterID { get; set; }
        public int RequestSubTypeID { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public long? ObjectID { get; set; }
        public string Comment { get; set; }
        public byte? Month { get; set; }
        public int? Duration { get; set; }
        public bool IsGroup { get; set; }
        public List<RequestTarget> RequestTargets { get; set; }
        public List<RequestTargetInfo> RequestTargetInfos { get; set; }
        public byte[] ConcurrencyData { get; set; }
        public int? TargetID { get; set; }
        public int? VerifierID { get; set; }
        public DateTime? VerifyDate { get; set; }
        public byte[] Attachment { get; set; }
    }

    public class StatusInfo
    {
        public int RequestTypeID { get; set; }
        public byte[] ConcurrencyData { get; set; }
        public int RequestID { get; set; }
        public string Message { get; set; }
        public int RequestSubTypeID { get; set; }
        public List<RequestTarget> Targets { get; set; }
        public int? ReferTo { get; set; }
    }

    /// <summary>
    /// Read model of one request for display. Unlike Request, its targets are RequestTargetData
    /// with names and image bytes, and it adds refer history, verifier fields and a CanRevoke flag.
    /// </summary>
    public class RequestData
    {
        public int RequestID { get; set; }
        public byte RequestTypeID { get; set; }
        public int RequestSubTypeID { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public long? ObjectID { get; set; }
        public string Comment { get; set; }
        public byte? Month { get; set; }
        public int? Duration { get; set; }
        public bool IsGroup { get; set; }
        public List<RequestTargetData> RequestTargets { get; set; }
        public List<ReferData> ReferDatas { get; set; }
        public byte[] ConcurrencyData { get; set; }
        public byte? TrafficTypeID { get; set; }
        public DateTime? TrafficDate { get; set; }
        public string Office { get; set; }
        public string WorkGroup { get; set; }
        public string TransportService { get; set; }
        public string FullName { get; set; }
        public string PersonelCode { get; set; }
        public string VerifierFullName { get; set; }
        public bool? RequestStatus { get; set; }
        public DateTime? VerifyDate { get; set; }
        public List<Minolin.Time.Traffic.TrafficShiftItem> TrafficShiftItems { get; set; }
        public string RequestSubTypeText { get; set; }
        public string VerifyDescription { get; set; }
        public bool CanRevoke { get; set; }
        public string RequesterFullName { get; set; }
        public bool HasAttachment { get; set; }
    }

    /// <summary>
    /// A lighter listing shape holding identity, type, dates and name fields only.
    /// </summary>
    public class RequestDataInfo
    {
        public int RequestID { get; set; }
        public byte RequestTypeID { get; set; }
        public int RequestSubTypeID { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string FullName { get; set; }
        public string PersonelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    /// <summary>
    /// Minimal target entry; the validators read only UserID, and only from the first entry.
    /// </summary>
    public class RequestTarget
    {
        public int UserID { get; set; }
        public bool Selected { get; set; }
    }

    /// <summary>
    /// Fuller target shape carrying office, work group and name details along with the selection
    /// flag.
    /// </summary>
    public class RequestTargetInfo
    {
        public int UserID { get; set; }
        public string PersonelCode { get; set; }
        public int WorkGroupID { get; set; }
        public int OfficeID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool IsFloated { get; set; }
        public bool Selected { get; set; }
    }

    public class RequestTargetData
    {
        public string FullName { get; set; }
        public string PersonelCode { get; set; }
        public string WorkGroup { get; set; }
        public string Office { get; set; }
        public bool Selected { get; set; }
        public int UserID { get; set; }
        /// <summary>
        /// Raw image bytes stored with the target; nothing here checks their format.
        /// </summary>
        public byte[] Image { get; set; }
    }

    /// <summary>
    /// One step in a request's refer history, with who it went to, a note and when.
    /// </summary>
    public class ReferData
    {
        public string RefereeName { get; set; }
        public string Description { get; set; }
        public DateTime ReferDate { get; set; }
    }

    public class InOutUser
    {
        public int UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int OfficeID { get; set; }
        public int RequestSubTypeID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public byte[] Image { get; set; }
    }

    /// <summary>
    /// The two counts are separate properties and are not derived from InOutUsers here, so whoever
    /// fills this object keeps them consistent.
    /// </summary>
    public class InOutControl
    {
        public int InVacationCount { get; set; }
        public int InMissionCount { get; set; }
        public List<InOutUser> InOutUsers { get; set; }
    }

    public class ParentTarget
    {
        public int UserID { get; set; }
        public string FullName { get; set; }
        public string PositionName { get; set; }
    }

    /// <summary>
    /// Per-user row under a position, with a plain Count set by whoever builds it.
    /// </summary>
    public class RequestTrackingInfo
    {
        public int PositionID { get; set; }
        public int UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int Count { get; set; }
    }

}
