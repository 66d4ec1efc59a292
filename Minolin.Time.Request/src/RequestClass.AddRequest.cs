/*
 * Reads request lists and single requests for display and verification, and adds new requests, all
 * through typed table adapters over a SQL database. The list query merges several adapter queries
 * chosen by category, verifier mode and delegation, then collapses rows to one per request. The
 * single read joins the request row with its referrals and its targets. Adding a request opens a
 * connection, checks the actor's grant for the request type, and starts a transaction. It then
 * takes the shared RequestSync lock, validates and checks conflicts, inserts, and may approve or
 * refer before it commits.
 */
using Minolin.Time.Framework;
using static Minolin.Time.Framework.Result;
using Minolin.Time.Log;
using Minolin.Time.Process;
using Minolin.Time.Request.RequestDataSetTableAdapters;
using Minolin.Time.Setting;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using Minolin.Time.General;

namespace Minolin.Time.Request
{
    /// <summary>
    /// Static class of Request Management
    /// </summary>
    public static partial class RequestClass
    {
        #region Request Section

        /// <summary>
        /// Get request datas inside the timespan and depending on the category, request type and subtype for verify
        /// </summary>
        /// <param name="categoryID">Category of the Request (null: All; 3: Subsidiary; 4: Self; 9: Delegated to me)</param>
        /// <param name="requestTypeID">Request type</param>
        /// <param name="requestSubTypeID">Request subtype</param>
        /// <param name="personnelCode">Personnel Code</param>
        /// <param name="startDate">Start date of request</param>
        /// <param name="endDate">End date of request</param>
        /// <returns>Request data infos inside the timespan</returns>
        public static List<RequestDataInfo> GetRequestDataInfos(byte? categoryID, byte? requestTypeID, int? requestSubTypeID, string personnelCode, DateTime? startDate, DateTime? endDate, int actorID)
        {
            // Errors anywhere below are caught and turned into a one-item list whose RequestID is
            // -1, so callers can tell a failure from an empty result.
            RequestDataSetTableAdapters.RequestDataInfoTableAdapter requestDataInfoTableAdapter = new RequestDataSetTableAdapters.RequestDataInfoTableAdapter();
            List<RequestDataInfo> requestDataInfos;
            RequestDataSet.RequestDataInfoDataTable requestDataInfoDataTable = null;
            try
            {
                // Personnel codes are normalised to the zero-padded width from settings before
                // querying; with a width of 6, "42" becomes "000042". A non-numeric code makes
                // long.Parse throw, which lands in the catch and yields the -1 sentinel.
                if (!string.IsNullOrEmpty(personnelCode))
                    personnelCode = long.Parse(personnelCode).ToString("D" + TimeSettings.Instance.MaxPersonelCodeLength);
                // Any category value other than 3, 4, 9 or null leaves the table null, which
                // produces an empty list further down.
                switch (categoryID)
                {
                    case 3:
                        // In choice-verifier mode, requests are looked up through GetDataByTarget.
                        // Otherwise GetData3 is used for the same actor-and-related-users pattern.
                        if (TimeSettings.Instance.IsChoiceVerifierMode)
                        {
                            // Starts from the actor's own rows, then merges in the rows of every
                            // user returned by UserIDTableAdapter for this actor.
                            requestDataInfoDataTable = requestDataInfoTableAdapter.GetDataByTarget(requestSubTypeID, actorID, personnelCode, requestTypeID, startDate, endDate);
                            RequestDataSetTableAdapters.UserIDTableAdapter userIDTableAdapter = new RequestDataSetTableAdapters.UserIDTableAdapter();
                            var userIDDt = userIDTableAdapter.GetData(actorID);
                            // Each related user costs one extra query, so the number of round
                            // trips grows with the rows UserIDTableAdapter returns.
                            foreach (RequestDataSet.UserIDRow userIDRow in userIDDt)
                                requestDataInfoDataTable.Merge(requestDataInfoTableAdapter.GetDataByTarget(requestSubTypeID, userIDRow.UserID, personnelCode, requestTypeID, startDate, endDate));

                        }
                        else
                        {
                            // Same merge pattern as the choice-verifier branch, but built on
                            // GetData3 for the actor and each related user.
                            requestDataInfoDataTable = requestDataInfoTableAdapter.GetData3(requestSubTypeID, actorID, personnelCode, requestTypeID, startDate, endDate);
                            RequestDataSetTableAdapters.UserIDTableAdapter userIDTableAdapter = new RequestDataSetTableAdapters.UserIDTableAdapter();
                            var userIDDt = userIDTableAdapter.GetData(actorID);
                            foreach (RequestDataSet.UserIDRow userIDRow in userIDDt)
                                requestDataInfoDataTable.Merge(requestDataInfoTableAdapter.GetData3(requestSubTypeID, userIDRow.UserID, personnelCode, requestTypeID, startDate, endDate));

                        }
                        break;
                    // Category 4 uses only GetData4 for the actor, with no related users and no
                    // delegation.
                    case 4:
                        requestDataInfoDataTable = requestDataInfoTableAdapter.GetData4(requestSubTypeID, actorID, personnelCode, requestTypeID, startDate, endDate);
                        break;
                    case 9:
                        // Category 9 works on behalf of the user returned by
                        // GetUserIDDelegatedToMe, combining that user's GetData4 and GetData3
                        // rows.
                        int? nonDelegatedUserID = UserUtil.GetUserIDDelegatedToMe(actorID);
                        // When no user is returned, the table stays null and the method returns an
                        // empty list.
                        if (nonDelegatedUserID != null)
                        {
                            requestDataInfoDataTable = requestDataInfoTableAdapter.GetData4(requestSubTypeID, nonDelegatedUserID.Value, personnelCode, requestTypeID, startDate, endDate);
                            requestDataInfoDataTable.Merge(requestDataInfoTableAdapter.GetData3(requestSubTypeID, nonDelegatedUserID.Value, personnelCode, requestTypeID, startDate, endDate));
                        }
                        break;
                }

                // A null category builds the union of every category: the category 3 query, then
                // the actor's GetData4 rows, then the delegated user's rows when one exists.
                if (categoryID == null)
                {
                    if (TimeSettings.Instance.IsChoiceVerifierMode)
                    {
                        requestDataInfoDataTable = requestDataInfoTableAdapter.GetDataByTarget(requestSubTypeID, actorID, personnelCode, requestTypeID, startDate, endDate);
                        RequestDataSetTableAdapters.UserIDTableAdapter userIDTableAdapter = new RequestDataSetTableAdapters.UserIDTableAdapter();
                        var userIDDt = userIDTableAdapter.GetData(actorID);
                        foreach (RequestDataSet.UserIDRow userIDRow in userIDDt)
                            requestDataInfoDataTable.Merge(requestDataInfoTableAdapter.GetDataByTarget(requestSubTypeID, userIDRow.UserID, personnelCode, requestTypeID, startDate, endDate));
                    }
                    else
                    {
                        requestDataInfoDataTable = requestDataInfoTableAdapter.GetData3(requestSubTypeID, actorID, personnelCode, requestTypeID, startDate, endDate);
                        RequestDataSetTableAdapters.UserIDTableAdapter userIDTableAdapter = new RequestDataSetTableAdapters.UserIDTableAdapter();
                        var userIDDt = userIDTableAdapter.GetData(actorID);
                        foreach (RequestDataSet.UserIDRow userIDRow in userIDDt)
                            requestDataInfoDataTable.Merge(requestDataInfoTableAdapter.GetData3(requestSubTypeID, userIDRow.UserID, personnelCode, requestTypeID, startDate, endDate));
                    }
                    // Merged after the verifier-mode branch, so the table is already non-null
                    // here.
                    requestDataInfoDataTable.Merge(requestDataInfoTableAdapter.GetData4(requestSubTypeID, actorID, personnelCode, requestTypeID, startDate, endDate));
                    int? nonDelegatedUserID = UserUtil.GetUserIDDelegatedToMe(actorID);
                    if (nonDelegatedUserID != null)
                    {
                        requestDataInfoDataTable.Merge(requestDataInfoTableAdapter.GetData4(requestSubTypeID, nonDelegatedUserID.Value, personnelCode, requestTypeID, startDate, endDate));
                        requestDataInfoDataTable.Merge(requestDataInfoTableAdapter.GetData3(requestSubTypeID, nonDelegatedUserID.Value, personnelCode, requestTypeID, startDate, endDate));
                    }
                }
                // The table is only null when a category produced no query, which is handled in
                // the else branch as an empty list.
                if (requestDataInfoDataTable != null)
                {
                    LawUtility lawUtility = new LawUtility(LawType.HourToHour);
                    requestDataInfos = new List<RequestDataInfo>();
                    // The merged queries can return several rows for one RequestID, so rows are
                    // grouped and each request yields exactly one entry.
                    foreach (IGrouping<int, RequestDataSet.RequestDataInfoRow> item in from n in requestDataInfoDataTable group n by n.RequestID)
                    {
                        // Only the first row of each group is read; values that differ between
                        // duplicate rows are taken from that row alone.
                        RequestDataSet.RequestDataInfoRow requestDataInfoRow = item.First();
                        // RequestTypeID is remapped for display: a Mission whose subtype is a
                        // daily or hourly mission becomes DailyMission, and a Vacation with a
                        // daily or hourly subtype becomes DailyVacation. All other types pass
                        // through unchanged. AddRequest maps these two display types back before
                        // inserting.
                        requestDataInfos.Add(new RequestDataInfo()
                        {
                            EndDate = (!requestDataInfoRow.IsEndDateNull()) ? new DateTime?(requestDataInfoRow.EndDate) : null,
                            StartDate = (!requestDataInfoRow.IsStartDateNull()) ? new DateTime?(requestDataInfoRow.StartDate) : null,
                            RequestDate = requestDataInfoRow.RequestDate,
                            RequestID = requestDataInfoRow.RequestID,
                            RequestTypeID = (requestDataInfoRow.RequestTypeID == (byte)Process.RequestType.Mission && (lawUtility.IsDailyMission(requestDataInfoRow.RequestSubTypeID) || lawUtility.IsHourlyMission(requestDataInfoRow.RequestSubTypeID))) ? ((byte)Process.RequestType.DailyMission) : ((requestDataInfoRow.RequestTypeID == (byte)Process.RequestType.Vacation && (lawUtility.IsDailyVacation(requestDataInfoRow.RequestSubTypeID) || lawUtility.IsHourlyVacation(requestDataInfoRow.RequestSubTypeID))) ? ((byte)Process.RequestType.DailyVacation) : (requestDataInfoRow.RequestTypeID)),
                            RequestSubTypeID = requestDataInfoRow.RequestSubTypeID,
                            FullName = requestDataInfoRow.FullName,
                            PersonelCode = requestDataInfoRow.PersonelCode
                        });
                    }
                }
                else
                {
                    // Reached for unknown categories or a missing delegated user, so the caller
                    // gets an empty list, not the -1 sentinel.
                    requestDataInfos = new List<RequestDataInfo>();
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed; the returned list carries the single
                // RequestID -1 entry instead of rethrowing.
                Logger.AddLog("GetRequestData :", exception, Solmevel.LoggingLevel.Errors);
                requestDataInfos = new List<RequestDataInfo>();
                requestDataInfos.Add(new RequestDataInfo
                {
                    RequestID = -1
                });
            }
            // The list is never null, because every path assigns a new list.
            return requestDataInfos;
        }

        /// <summary>
        /// Get request data
        /// </summary>
        /// <param name="requestID">Primary key of the selected request</param>
        /// <returns>The selected request</returns>
        public static RequestData GetRequestData(int requestID)
        {
            // Three adapters are read separately: the main request row, its referral history and
            // its target users.
            RequestDataSetTableAdapters.RequestData2TableAdapter requestDataTableAdapter = new RequestData2TableAdapter();
            RequestDataSetTableAdapters.ReferDataTableAdapter referDataTableAdapter = new ReferDataTableAdapter();
            RequestDataSetTableAdapters.RequestTargetDataTableAdapter requestTargetDataTableAdapter = new RequestTargetDataTableAdapter();
            RequestData requestData;
            try
            {
                requestData = new RequestData();
                LawUtility lawUtility = new LawUtility(LawType.HourToHour);
                // First() throws when no row exists for the ID; the catch then returns null, so
                // callers must treat null as not found or failed.
                RequestDataSet.RequestData2Row requestDataRow = requestDataTableAdapter.GetRequestData(requestID).First();

                requestData.ConcurrencyData = requestDataRow.IsConcurrencyDataNull() ? null : requestDataRow.ConcurrencyData;

                requestData.Comment = requestDataRow.IsCommentsNull() ? null : requestDataRow.Comments;
                requestData.Duration = (requestDataRow.IsDurationNull()) ? new int?() : requestDataRow.Duration;
                requestData.EndDate = (requestDataRow.IsEndDateNull()) ? new DateTime?() : requestDataRow.EndDate;
                requestData.StartDate = (requestDataRow.IsStartDateNull()) ? new DateTime?() : requestDataRow.StartDate;
                requestData.Month = (requestDataRow.IsMonthNull()) ? new byte?() : requestDataRow.Month;
                requestData.ObjectID = (requestDataRow.IsObjectIDNull()) ? new long?() : requestDataRow.ObjectID;
                requestData.RequestDate = requestDataRow.RequestDate;
                requestData.RequestID = requestDataRow.RequestID;
                // Uses the same daily and hourly remapping of Mission and Vacation as
                // GetRequestDataInfos, so a request shows the same type in the list and in its
                // detail view.
                requestData.RequestTypeID = (requestDataRow.RequestTypeID == (byte)Process.RequestType.Mission && (lawUtility.IsDailyMission(requestDataRow.RequestSubTypeID) || lawUtility.IsHourlyMission(requestDataRow.RequestSubTypeID)))
                    ? (byte)Process.RequestType.DailyMission : (
                    (requestDataRow.RequestTypeID == (byte)Process.RequestType.Vacation && (lawUtility.IsDailyVacation(requestDataRow.RequestSubTypeID) || lawUtility.IsHourlyVacation(requestDataRow.RequestSubTypeID)))
                    ? (byte)Process.RequestType.DailyVacation : requestDataRow.RequestTypeID);
                requestData.RequestSubTypeID = requestDataRow.RequestSubTypeID;
                requestData.TrafficDate = (requestDataRow.IsTrafficDateNull()) ? new DateTime?() : requestDataRow.TrafficDate;
                requestData.TrafficTypeID = (requestDataRow.IsTrafficeTypeIDNull()) ? new byte?() : requestDataRow.TrafficeTypeID;
                requestData.Office = requestDataRow.IsOfficeNull() ? null : requestDataRow.Office;
                requestData.TransportService = requestDataRow.IsTransportServiceNameNull() ? null : requestDataRow.TransportServiceName;
                requestData.WorkGroup = requestDataRow.IsWorkGroupNameNull() ? null : requestDataRow.WorkGroupName;
                requestData.FullName = requestDataRow.FullName;
                requestData.PersonelCode = requestDataRow.PersonelCode;
                requestData.RequesterFullName = requestDataRow.IsRequesterFullNameNull() ? null : requestDataRow.RequesterFullName;
                requestData.IsGroup = requestDataRow.IsGroup;
                requestData.VerifierFullName = requestDataRow.IsVerifierFullNameNull() ? null : requestDataRow.VerifierFullName;
                requestData.RequestStatus = requestDataRow.IsStatusNull() ? new bool?() : requestDataRow.Status;
                requestData.VerifyDate = (requestDataRow.IsRequestVerifyDateNull()) ? new DateTime?() : requestDataRow.RequestVerifyDate;
                requestData.VerifyDescription = requestDataRow.IsRequestVerifyDescriptionNull() ? null : requestDataRow.RequestVerifyDescription;
                // Runs after the earlier VerifierFullName assignment, so a missing verifier name
                // ends up as an empty string, not null.
                requestData.VerifierFullName = requestDataRow.IsVerifierFullNameNull() ? String.Empty : requestDataRow.VerifierFullName;
                // Each referral row becomes a ReferData; a null message becomes a null
                // Description.
                requestData.ReferDatas = referDataTableAdapter.GetReferData(requestDataRow.RequestID).Select(m =>
                    new ReferData()
                    {
                        RefereeName = m.RefereeName,
                        Description = m.IsMessageNull() ? null : m.Message,
                        ReferDate = m.ReferDateTime,
                    }).ToList();
                // Targets are queried with DateTime.Today as the date parameter, so the office and
                // workgroup values reflect the query's answer for today rather than the request
                // dates. A missing thumbnail becomes a null Image.
                requestData.RequestTargets = requestTargetDataTableAdapter.GetRequestTargetData(requestDataRow.RequestID, DateTime.Today).Select(m => new RequestTargetData()
                {
                    FullName = m.FullName,
                    Office = m.Office,
                    PersonelCode = m.PersonelCode,
                    Selected = m.Selected,
                    UserID = m.UserID,
                    WorkGroup = m.WorkGroupName,
                    Image = m.IsThumbImageNull() ? null : m.ThumbImage
                }).ToList();
            }
            catch (Exception exception)
            {
                // Any failure, including a missing row, results in null after logging.
                requestData = null;
                Logger.AddLog("GetRequestData :", exception, Solmevel.LoggingLevel.Errors);
            }

            return requestData;
        }

        /// <summary>
        /// Add new request
        /// </summary>
        /// <param name="request">The request to add</param>
        /// <param name="actorID">UserID of the requester</param>
        /// <param name="confirmed">If it is true, validation does not perform</param>
        /// <returns>Result</returns>
        public static Result AddRequest(Request request, int actorID, bool confirmed, bool fromCustomerService = false)
        {
            // Starts as success, and each stage that fails flips IsSucceeded and fills ErrorType
            // or Value. Later stages run only while it stays true.
            Result result = new Result() { IsSucceeded = true };
            // Tracks whether this call currently holds the RequestSync lock, so that the lock is
            // released exactly once. It is cleared at each explicit Monitor.Exit and checked in
            // the outer finally.
            bool relock = false;
            RequestDataSetTableAdapters.RequestTableAdapter requestTableAdapter = new RequestTableAdapter();
            RequestDataSetTableAdapters.RequestUserDetailTableAdapter requestUserDetailTableAdapter = new RequestUserDetailTableAdapter();
            RequestDataSetTableAdapters.TrafficTableAdapter trafficTableAdapter = new TrafficTableAdapter();
            // The request and user-detail adapters share one connection so their inserts can join
            // the same transaction. The traffic adapter is attached later, just before the
            // transaction is assigned.
            SqlConnection sqlConnection = requestTableAdapter.Connection;
            requestUserDetailTableAdapter.Connection = sqlConnection;
            try
            {
                // If opening fails, the exception is mapped into the result, and the open-state
                // check below skips all further work.
                sqlConnection.Open();
            }
            catch (Exception ex)
            {
                Logger.AddLog("AddRequest :", ex, Solmevel.LoggingLevel.Errors);
                Utility.SetResultByException(result, Entity.Request, ex);
            }
            // With a closed connection the method returns the result as set by
            // SetResultByException.
            if (sqlConnection.State == System.Data.ConnectionState.Open)
            {
                // Request types outside the six checked below keep userRight true and need no
                // specific grant.
                bool userRight = true;
                if (request.RequestTypeID == (byte)Process.RequestType.Mission)
                    userRight = UserUtil.HasGrantAccess(actorID, Action.AddRequestMission);
                else if (request.RequestTypeID == (byte)Process.RequestType.Extra)
                    userRight = UserUtil.HasGrantAccess(actorID, Action.AddRequestExtra);
                else if (request.RequestTypeID == (byte)Process.RequestType.Vacation)
                    userRight = UserUtil.HasGrantAccess(actorID, Action.AddRequestVacation);
                else if (request.RequestTypeID == (byte)Process.RequestType.Sickness)
                    userRight = UserUtil.HasGrantAccess(actorID, Action.AddRequestSickness);
                else if (request.RequestTypeID == (byte)Process.RequestType.DailyVacation)
                    userRight = UserUtil.HasGrantAccess(actorID, Action.AddRequestDailyVacation);
                else if (request.RequestTypeID == (byte)Process.RequestType.DailyMission)
                    userRight = UserUtil.HasGrantAccess(actorID, Action.AddRequestDailyMission);

                // Without the grant, the else branch closes the connection and returns
                // RequestDeniedByUserRight without starting a transaction.
                if (userRight)
                {
                    // ReadCommitted transaction covering the request insert, the target details,
                    // the log entry, and any approval or referral made below.
                    SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                    try
                    {
                    try
                    {
                        // Work groups are processed for the first target over the day that starts
                        // at StartDate. A null StartDate throws here and is handled by the inner
                        // catch, which rolls back. The last processed group's ShiftTypeID decides
                        // whether validation and conflict checks run.
                        List<ProcessedWorkGroup> processedWorkGroups = ProcessClass.ProcessWorkGroups(request.RequestTargets[0].UserID, request.StartDate.Value, request.StartDate.Value.AddDays(1));

                        // Every adapter must carry the same transaction, or its commands would
                        // fail or run outside it.
                        trafficTableAdapter.Connection = sqlConnection;
                        requestUserDetailTableAdapter.Transaction = sqlTransaction;
                        requestTableAdapter.Transaction = sqlTransaction;
                        trafficTableAdapter.Transaction = sqlTransaction;

                        // RequestSync serialises request creation across threads from the
                        // validation checks through to the commit.
                        Monitor.Enter(RequestSync);
                        relock = true;

                        LawUtility lawUtility = new LawUtility(LawType.HourToHour);

                        List<ConflictInfo> conflictInfos = new List<ConflictInfo>();
                        List<ValidationInfo> validationInfos = new List<ValidationInfo>();
                        // Validation applies only to single, unconfirmed requests; group requests
                        // and confirmed ones skip it.
                        if (!request.IsGroup)
                        {
                            if (!confirmed)
                            {
                                // CanHaveRequest runs only when the last work group's ShiftTypeID
                                // is 1; otherwise the list stays empty and validation passes.
                                if (processedWorkGroups.Last().ShiftTypeID == 1)
                                    validationInfos = ProcessClass.CanHaveRequest(request.RequestTargets[0].UserID, request.RequestSubTypeID, request.StartDate.Value, request.EndDate.Value);
                                if (validationInfos.Count > 0)
                                {
                                    // Only the first failure is reported, as "code;detail". The
                                    // code is 0 for work group, 1 for office, daytime, city,
                                    // frequency or shift, 2 for month, holiday or count, and 3 for
                                    // on-the-hour. For example, a Holiday failure with detail "X"
                                    // gives "2;X".
                                    switch (validationInfos.First().Reason)
                                    {
                                        case InvalidReason.WorkGroup:
                                            result.Value = 0 + ";" + validationInfos.First().Value;
                                            break;
                                        case InvalidReason.OutOfOffice:
                                        case InvalidReason.OutOfDaytime:
                                        case InvalidReason.InvalidCity:
                                        case InvalidReason.InvalidFrequency:
                                        case InvalidReason.OutOfShift:
                                            result.Value = 1 + ";" + validationInfos.First().Value;
                                            break;
                                        case InvalidReason.InvalidMonth:
                                        case InvalidReason.Holiday:
                                        case InvalidReason.InvalidCount:
                                            result.Value = 2 + ";" + validationInfos.First().Value;
                                            break;
                                        case InvalidReason.OnTheHour:
                                            result.Value = 3 + ";" + validationInfos.First().Value;
                                            break;
                                    }
                                    // Failure here skips everything below, leaving the lock to the
                                    // outer finally and the connection to the inner finally.
                                    result.IsSucceeded = false;
                                }
                            }
                        }
                        // Conflict checks, like validation, apply only to single unconfirmed
                        // requests whose last work group's ShiftTypeID is 1.
                        if (result.IsSucceeded)
                        {
                            if (!request.IsGroup && !confirmed)
                            {
                                // Null is passed as the second argument because the new request
                                // has no ID yet.
                                if (processedWorkGroups.Last().ShiftTypeID == 1)
                                    conflictInfos = ProcessClass.CheckConflicts(request.RequestTargets[0].UserID, null, request.RequestTypeID, request.RequestSubTypeID, request.StartDate.Value, request.EndDate.Value, lawUtility);
                                if (conflictInfos.Count > 0)
                                {
                                    // A conflict with a referred request takes priority over a
                                    // plain request conflict. Value then reports the conflicting
                                    // "type;subtype".
                                    ConflictInfo conflictInfo = conflictInfos.FirstOrDefault(n => n.ConflictType == ConflictType.ReferedRequest);
                                    if (conflictInfo != null)
                                    {
                                        result.ErrorType = ErrorType.ReferedRequestConflict;
                                        result.Value = conflictInfo.RequestType + ";" + conflictInfo.RequestSubTypeID;
                                    }
                                    else
                                    {
                                        conflictInfo = conflictInfos.FirstOrDefault(n => n.ConflictType == ConflictType.Request);
                                        result.ErrorType = ErrorType.RequestConflict;
                                        result.Value = conflictInfo.RequestType + ";" + conflictInfo.RequestSubTypeID;
                                    }
                                    // The lock is released early on conflict, and relock is
                                    // cleared so the outer finally does not exit it a second time.
                                    Monitor.Exit(RequestSync);
                                    relock = false;
                                    result.IsSucceeded = false;
                                }
                            }
                            if (result.IsSucceeded)
                            {
                                // Set only when an immediate approval returns a date. It drives
                                // InvalidRequestProcess after the commit.
                                DateTime? effectDate = null;
                                Tuple<ErrorType, string> insertRequestResult = Tuple.Create(ErrorType.NoError, "");
                                if (insertRequestResult.Item1 == ErrorType.NoError)
                                {
                                    bool referedAutomatically = false;
                                    // Auto-approval depends on the actor holding a root position,
                                    // or else on the first target doing so. positionID.Value
                                    // throws when no position is found, which is handled by the
                                    // catch.
                                    int? positionID = UserUtil.GetPositionIDByUserID(actorID);
                                    var isRootPosition = UserUtil.IsRootPosition(positionID.Value);
                                    if (!isRootPosition)
                                    {
                                        positionID = UserUtil.GetPositionIDByUserID(request.RequestTargets[0].UserID);
                                        isRootPosition = UserUtil.IsRootPosition(positionID.Value);
                                    }


                                    // Display types are mapped back to their stored types before
                                    // insert: DailyMission becomes Mission and DailyVacation
                                    // becomes Vacation.
                                    if (request.RequestTypeID == (byte)Process.RequestType.DailyMission)
                                    {
                                        request.RequestTypeID = (byte)Process.RequestType.Mission;
                                    }
                                    else
                                    if (request.RequestTypeID == (byte)Process.RequestType.DailyVacation)
                                    {
                                        request.RequestTypeID = (byte)Process.RequestType.Vacation;
                                    }
                                    // Outside choice-verifier mode, the verifier target is always
                                    // the upper-position user of the first target, replacing any
                                    // TargetID the caller set.
                                    if (!TimeSettings.Instance.IsChoiceVerifierMode)
                                        request.TargetID = UserUtil.GetUpperPositionUserID(request.RequestTargets[0].UserID);
                                    // A daily vacation or daily mission is refused when the first
                                    // target already has traffic recorded on the start date. A
                                    // null count compares as false and lets the request through.
                                    if (request.RequestSubTypeID == (int)VacationSubType.DailyVacation || request.RequestSubTypeID == (int)VacationSubType.DailyMission)
                                    {
                                        int? todayTraffic = trafficTableAdapter.GetTrafficByDateAndUser(request.StartDate.Value, request.RequestTargets[0].UserID);
                                        if (todayTraffic > 0)
                                        {
                                            result.IsSucceeded = false;
                                            result.ErrorType = ErrorType.ExistDailyVactionForTodayTraffic;
                                        }
                                    }

                                    if (result.IsSucceeded)
                                    {
                                        // The insert returns the new request ID as a scalar that
                                        // is converted to int. The request date is always today,
                                        // not a caller value.
                                        int requestID = Convert.ToInt32(requestTableAdapter.InsertRequest(request.RequesterID, DateTime.Today, request.RequestTypeID, request.StartDate, request.EndDate, request.RequestSubTypeID, request.ObjectID, request.Comment, request.Month, request.Duration, request.IsGroup, request.TargetID, request.Attachment));
                                        // One detail row is written per target, keeping each
                                        // target's Selected flag.
                                        foreach (RequestTarget requestTarget in request.RequestTargets)
                                            requestUserDetailTableAdapter.Insert(requestID, requestTarget.UserID, requestTarget.Selected);
                                        // The audit log entry joins the transaction, so a rollback
                                        // also removes it.
                                        LogClass.AddLog(actorID, LogAction.AddRequest, new Framework.Entity?(Entity.Request), new int?(requestID), sqlTransaction);

                                        result.IsSucceeded = true;

                                        // Customer-service requests are approved at once inside
                                        // the same transaction, whatever the position or verifier
                                        // mode. A successful approval returns an effect date
                                        // string in Value.
                                        if (fromCustomerService)
                                        {
                                            result = ApproveRequest(new StatusInfo()
                                            {
                                                Message = null,
                                                RequestID = requestID,
                                                RequestSubTypeID = request.RequestSubTypeID,
                                                Targets = request.RequestTargets,

                                            }, true, true, actorID, sqlTransaction);
                                            if (result.IsSucceeded)
                                            {
                                                if (!string.IsNullOrEmpty(result.Value))
                                                {
                                                    // DateTime.Parse throws on a value it cannot read;
                                                    // the catch then rolls back the whole insert.
                                                    effectDate = DateTime.Parse(result.Value);
                                                }
                                            }
                                        }
                                        else
                                        if (!TimeSettings.Instance.IsChoiceVerifierMode)
                                        {
                                            // In hierarchy mode, a root position means nobody sits
                                            // above to verify, so the request is approved
                                            // immediately inside the transaction.
                                            if (isRootPosition)
                                            {
                                                result = ApproveRequest(new StatusInfo()
                                                {
                                                    Message = null,
                                                    RequestID = requestID,
                                                    RequestSubTypeID = request.RequestSubTypeID,
                                                    Targets = request.RequestTargets
                                                }, true, true, actorID, sqlTransaction);
                                                if (result.IsSucceeded)
                                                {
                                                    if (!string.IsNullOrEmpty(result.Value))
                                                    {
                                                        effectDate = DateTime.Parse(result.Value);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Otherwise the upper-position user of the first
                                                // target is looked up. When that user has auto-refer
                                                // enabled, the request is referred to them
                                                // immediately.
                                                int? upperUserID = UserUtil.GetUpperPositionUserID(request.RequestTargets[0].UserID);
                                                if (upperUserID != null)
                                                {
                                                    RequestDataSetTableAdapters.UserTableAdapter userTableAdapter = new RequestDataSetTableAdapters.UserTableAdapter();
                                                    bool? autoRefere = userTableAdapter.IsAutoRefer(upperUserID.Value);
                                                    // When auto-refer is false or null, the request
                                                    // stays pending with no referral, and
                                                    // referedAutomatically stays false.
                                                    if (autoRefere == true)
                                                    {
                                                        referedAutomatically = true;
                                                        result = ReferRequest(new StatusInfo() { RequestID = requestID, RequestSubTypeID = request.RequestSubTypeID, Targets = request.RequestTargets }, true, upperUserID.Value, sqlTransaction);
                                                    }
                                                }
                                                else
                                                {
                                                    // With no upper user, the request is referred to the
                                                    // first target user.
                                                    referedAutomatically = true;
                                                    result = ReferRequest(new StatusInfo() { RequestID = requestID, RequestSubTypeID = request.RequestSubTypeID, Targets = request.RequestTargets }, true, request.RequestTargets[0].UserID, sqlTransaction);
                                                }
                                            }
                                        }

                                        // A failed approval or referral leaves result false and
                                        // rolls back the insert with it. In choice-verifier mode,
                                        // without customer service, result is still the true set
                                        // after the insert.
                                        if (result.IsSucceeded)
                                        {
                                            //---InvalidRequestProcess---
                                            if (UserUtil.CanUpdateHistory(request.StartDate.Value))
                                            {
                                                // The lock is released before the commit, and relock
                                                // is cleared so the outer finally skips it.
                                                Monitor.Exit(RequestSync);
                                                relock = false;
                                                // On success Value becomes
                                                // "requestID;referedAutomatically", for example
                                                // "1234;True", replacing any effect date an approval
                                                // placed there.
                                                result.Value = requestID + ";" + referedAutomatically;
                                                // InvalidRequestProcess runs after the commit,
                                                // outside the transaction, so a failure there cannot
                                                // undo the saved request.
                                                sqlTransaction.Commit();
                                                if (effectDate.HasValue)
                                                {
                                                    UserUtil.InvalidRequestProcess(requestID, effectDate.Value);
                                                }
                                            }
                                            else
                                            {
                                                // When history for the start date may not be
                                                // updated, everything written in this call is rolled
                                                // back and HistoryDenied is reported.
                                                result.IsSucceeded = false;
                                                result.ErrorType = ErrorType.HistoryDenied;
                                                sqlTransaction.Rollback();
                                            }
                                        }
                                        else
                                        {
                                            sqlTransaction.Rollback();
                                        }
                                    }
                                }
                                else
                                {
                                    result.IsSucceeded = false;
                                    result.ErrorType = insertRequestResult.Item1;
                                    result.Value = insertRequestResult.Item2;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception after the transaction starts rolls everything back.
                        // SetResultByException then fills the error details and reports whether
                        // the exception was a SQL error.
                        Logger.AddLog("AddRequest :", ex, Solmevel.LoggingLevel.Errors);
                        result.IsSucceeded = false;
                        sqlTransaction.Rollback();
                        bool sqlException = false;
                        // A failed-add audit entry is written only for SQL exceptions, and it is
                        // written without the rolled-back transaction.
                        Utility.SetResultByException(result, Entity.Request, ex, out sqlException);
                        if (sqlException)
                            LogClass.AddLog(actorID, LogAction.AddRequestFailed, Entity.Request);
                    }
                    finally
                    {
                        // The connection is closed on every path through the transactional block,
                        // including validation and conflict failures.
                        sqlConnection.Close();
                    }
                    }
                    finally
                    {
                    // Releases the lock only if this call still holds it, covering validation
                    // failures and exceptions raised while the lock is held.
                    if (relock)
                        Monitor.Exit(RequestSync);
                    }
                }
                else
                {
                    // Denied requests never open a transaction, so only the connection has to be
                    // closed here.
                    result.IsSucceeded = false;
                    result.ErrorType = ErrorType.RequestDeniedByUserRight;
                    sqlConnection.Close();
                }
            }
            return result;
        }
        #endregion
    }
}
