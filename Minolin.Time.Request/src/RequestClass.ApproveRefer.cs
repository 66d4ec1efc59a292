/*
 * Approves, refers and reverses requests inside SQL transactions, and changes the matching traffic
 * rows along with the request status. The approve, refer and cancel-approve methods either open
 * their own connection and transaction or join one the caller passes in. tr1 records which of the
 * two applies, and only an owning call commits, rolls back, closes the connection or takes the
 * RequestSync lock. Before an owning call commits, it passes a date derived from the request to
 * UserUtil.CanUpdateHistory and rolls back with InvalidDateInRefer when that check refuses. Errors
 * caught inside the methods are turned into Result fields instead of being rethrown.
 */
using Solmevel.Localization;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Setting;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

namespace Minolin.Time.Request
{
    public static partial class RequestClass
    {
        /// <summary>
        /// Reverses an approval. It resets the request's approval fields, undoes the traffic change
        /// made for its sub-type, and returns in res.Value the date from which history is affected.
        /// With a caller transaction nothing is committed, rolled back or closed here, so the
        /// caller decides the outcome.
        /// </summary>
        public static Result CancelApproveRequest(int requestID, int actorID, SqlTransaction tr = null)
        {
            Result res = new Result();
            RequestDataSetTableAdapters.RequestTableAdapter requestTableAdapter = new RequestDataSetTableAdapters.RequestTableAdapter();
            RequestDataSetTableAdapters.TrafficTableAdapter trafficTableAdapter = new RequestDataSetTableAdapters.TrafficTableAdapter();
            // Starts from the adapter's own connection. When the caller supplies a transaction,
            // its connection replaces this one so that both adapters share one session.
            SqlConnection conn = requestTableAdapter.Connection;
            // True when this call owns the transaction; it guards every Commit, Rollback and Close
            // below.
            bool tr1 = tr == null;
            try {
                if(tr == null)
                    conn.Open();
                else {
                    conn = tr.Connection;
                    requestTableAdapter.Connection = conn;
                }
            } catch (Exception ex) {
                // A failed open is only recorded in res. The State check below then skips all
                // work, and res is returned as set here.
                Result.Logger.AddLog("CancelApproveRequest :", ex, Solmevel.LoggingLevel.Error);
                Utility.SetResultByException(res, Entity.Request, ex);
            }
            if (conn.State == ConnectionState.Open) {
                if (tr == null)
                    tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                // The traffic adapter is bound after the open step, so both adapters work within
                // tr whichever path supplied the connection.
                trafficTableAdapter.Connection = conn;
                trafficTableAdapter.Transaction = tr;
                try {
                    requestTableAdapter.Transaction = tr;
                    // Clears the approval flag and date under actorID. Zero affected rows is
                    // treated as failure and ends the call with FailByUpdateError.
                    if (requestTableAdapter.UpdateRequestStatus(default(bool?), default(DateTime?), null, actorID, requestID) == 0) {
                        res.IsSucceeded = false;
                        res.ErrorType = ErrorType.FailByUpdateError;
                        if (tr1)
                            tr.Rollback();
                        // The failure path logs RejectApproveRequest, while the success path logs
                        // RejectApprove.
                        LogClass.AddLog(actorID, LogAction.RejectApproveRequest, Entity.Request, requestID);
                    } else {
                        // Fallback history date. Sub-types -10005, -10004, -10008 and -10009 break
                        // without replacing it, so they use the current time.
                        DateTime startDate = DateTime.Now;
                        requestTableAdapter.UpdateVerifier(requestID);
                        // Re-reads the stored row to get sub-type, ObjectID and dates. First
                        // throws if no row comes back, and that throw lands in the catch below.
                        RequestDataSet.RequestRow viewState = (from requestRow in requestTableAdapter.GetData(requestID)
                                                               select requestRow).First();
                        // Each listed sub-type undoes what the matching branch of ApproveRequest
                        // did and picks the date whose history is affected.
                        switch (viewState.RequestSubTypeID) {
                            case -10001:
                                // Restores traffic row ObjectID, which approval marked deleted,
                                // then removes the row that approval inserted under this request
                                // ID. EndDate is the date that insert used.
                                trafficTableAdapter.SetDeletedTraffic(false, viewState.ObjectID);
                                trafficTableAdapter.DeleteTrafficByRequestID(new int?(viewState.RequestID));
                                startDate = viewState.EndDate;
                                break;
                            case -10002:
                                // Only the inserted row is removed, because approval marked
                                // nothing deleted for this sub-type.
                                trafficTableAdapter.DeleteTrafficByRequestID(new int?(viewState.RequestID));
                                startDate = viewState.StartDate;
                                break;
                            case -10003:
                                trafficTableAdapter.SetDeletedTraffic(false, viewState.ObjectID);
                                // ObjectID is a traffic row ID here, and its date is read through
                                // the request adapter. .Value throws when the lookup returns null.
                                DateTime? selectedMonth = new DateTime?(requestTableAdapter.GetTrafficDateByTrafficID(viewState.ObjectID).Value);
                                startDate = selectedMonth.Value;
                                break;
                            case -10005:
                            case -10004:
                            case -10008:
                            case -10009:
                                break;
                            default:
                                // Without a start date, the start of the period that
                                // UserUtil.GetCurrentMonthByUserID gives for the first target user
                                // is used. The call receives viewState.Month and ObjectID narrowed
                                // to ushort, in the argument position where ApproveRequest passes
                                // the current year.
                                if (!viewState.IsStartDateNull())
                                    startDate = viewState.StartDate;
                                else {
                                    int? num = requestTableAdapter.GetFirstTargetID(requestID);
                                    UserUtil.GetCurrentMonthByUserID(num.Value, viewState.Month, (ushort)viewState.ObjectID, tr, out DateTime cuStartDate, out DateTime cuEndDate);
                                    startDate = cuStartDate;
                                }

                                break;
                        }

                        // Success and the date string are set even when tr1 is false, so a caller
                        // with its own transaction receives the date.
                        res.IsSucceeded = true;
                        res.Value = startDate.ToString();
                        LogClass.AddLog(actorID, LogAction.RejectApprove, Entity.Request, requestID, tr);
                        if(tr1){
                            // The history check runs only for an owned transaction. On refusal
                            // every update made through tr is undone.
                            if (UserUtil.CanUpdateHistory(startDate)) {
                                res.IsSucceeded = true;
                                tr.Commit();
                                // Called only after Commit, so it runs only for a reversal that
                                // was kept.
                                UserUtil.InvalidRequestProcess(requestID, startDate);
                            } else {
                                res.IsSucceeded = false;
                                res.ErrorType = ErrorType.InvalidDateInRefer;
                                tr.Rollback();
                            }
                        }
                    
                    }
                } catch (Exception ex) {
                    // Any error rolls back an owned transaction. SetResultByException fills the
                    // error fields, and handled errors are logged without a request ID.
                    Result.Logger.AddLog("CancelApproveRequest :", ex, Solmevel.LoggingLevel.Error);
                    res.IsSucceeded = false;
                    if (tr1)
                        tr.Rollback();
                    Utility.SetResultByException(res, Entity.Request, ex, out bool handled);
                    if (handled)
                        LogClass.AddLog(actorID, LogAction.RejectApproveRequest, Entity.Request, null);
                } finally {
                    // Only an owned connection is closed; a caller's connection stays open for its
                    // transaction.
                    if (tr1)
                        conn.Close();
                }
            }
            return res;
        }
        /// <summary>
        /// Public entry for approving an existing request. isNewRequest is fixed to false, so the
        /// concurrency check in the private overload runs.
        /// </summary>
        public static Result ApproveRequest(StatusInfo info, bool isConfirmed, int actorID, SqlTransaction tr = null)
        {
            return ApproveRequest(info, isConfirmed, false, actorID, tr);
        }

        /// <summary>
        /// Approves a request. It checks the actor's grant for the request type, checks
        /// concurrency, stores each target's Selected flag, marks the request approved and applies
        /// the sub-type's traffic change. It commits only when the derived date passes the history
        /// check. With a caller transaction it commits nothing and returns the derived date in
        /// res.Value instead.
        /// </summary>
        private static Result ApproveRequest(StatusInfo info, bool isConfirmed, bool isNewRequest, int actorID, SqlTransaction tr = null)
        {
            // Records whether this call holds RequestSync, so that the outer finally releases the
            // lock exactly once on every exit path, exceptions included.
            bool locked = false;
            Result res = new Result();
            RequestDataSetTableAdapters.RequestTableAdapter requestTableAdapter = new RequestDataSetTableAdapters.RequestTableAdapter();
            RequestDataSetTableAdapters.TrafficTableAdapter trafficTableAdapter = new RequestDataSetTableAdapters.TrafficTableAdapter();
            SqlConnection conn = requestTableAdapter.Connection;
            bool tr1 = tr == null;
            try {
            // Only the open step is caught here. Later lookups that throw outside the inner try
            // leave the method through the outer finally.
            try {
                if (tr == null)
                    conn.Open();
                else {
                    conn = tr.Connection;
                    requestTableAdapter.Connection = conn;
                }
            } catch (Exception ex) {
                Result.Logger.AddLog("ApproveRequest :", ex, Solmevel.LoggingLevel.Error);
                Utility.SetResultByException(res, Entity.Request, ex);
            }
            if (conn.State == ConnectionState.Open) {
                // Position and grant lookups run before any transaction begins. .Value throws when
                // the actor has no position, and that exception propagates to the caller.
                int? positionID = UserUtil.GetPositionIDByUserID(actorID);
                bool isRoot = UserUtil.IsRootPosition(positionID.Value);
                bool grandAccess = true;
                // Root positions skip the grant check. Other actors need the grant tied to their
                // RequestTypeID, and request types not listed keep grandAccess true.
                if(!isRoot){
                    if(info.RequestTypeID == 1)
                        grandAccess = UserUtil.HasGrantAccess(actorID, 192);
                    else if(info.RequestTypeID == 2)
                        grandAccess = UserUtil.HasGrantAccess(actorID, 193);
                    else if(info.RequestTypeID == 3)
                        grandAccess = UserUtil.HasGrantAccess(actorID, 194);
                    else if(info.RequestTypeID == 4)
                        grandAccess = UserUtil.HasGrantAccess(actorID, 195);
                    else if(info.RequestTypeID == 7)
                        grandAccess = UserUtil.HasGrantAccess(actorID, 196);
                    else if(info.RequestTypeID == 8)
                        grandAccess = UserUtil.HasGrantAccess(actorID, 197);
                }
                if(grandAccess){
                    if (tr == null)
                        tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                
                    try {
                        // Set by the three traffic sub-types and read afterwards as the history
                        // date. It stays null for every other sub-type, which takes the default
                        // date branch instead.
                        DateTime? minStartDate = null;

                        trafficTableAdapter.Connection = conn;
                        trafficTableAdapter.Transaction = tr;
                        requestTableAdapter.Transaction = tr;
                        // Only an owning call takes RequestSync. It is taken after the transaction
                        // begins and held across the concurrency check and all updates, until just
                        // before commit or rollback.
                        if (tr1) {
                            Monitor.Enter(RequestSync);
                            locked = true;
                        }
                        // CheckConcurrency returning true makes the call fail with
                        // FailByUpdateError before any change. New requests (isNewRequest) skip
                        // the check.
                        if (!isNewRequest && CheckConcurrency(info.RequestID, info.ConcurrencyData, requestTableAdapter)) {
                            res.ErrorType = ErrorType.FailByUpdateError;
                            if (tr1) {
                                tr.Rollback();
                                Monitor.Exit(RequestSync);
                                locked = false;
                            }
                            
                        } else {
                            res.IsSucceeded = true;
                            if (!isConfirmed) {
                                Tuple<ErrorType, string> tup = Tuple.Create(ErrorType.Unknown, "");
                                if (tup.Item1 != ErrorType.Unknown) {
                                    res.IsSucceeded = false;
                                    res.ErrorType = tup.Item1;
                                    res.Value = tup.Item2;
                                }
                            }

                            if (res.IsSucceeded) {
                                // Every target is updated even after one fails. A single zero-row
                                // update still fails the whole approval and blocks the status
                                // update below.
                                foreach (RequestTarget target in info.Targets) {
                                    if (requestTableAdapter.UpdateUserDetail(target.Selected, info.RequestID, target.UserID) == 0) {
                                        res.IsSucceeded = false;
                                        res.ErrorType = ErrorType.FailByUpdateError;
                                    }
                                }
                                // Marks the request approved with the current time, the message
                                // and the approver. This is skipped once any target update has
                                // failed.
                                if (res.IsSucceeded && requestTableAdapter.UpdateRequestStatus(true, DateTime.Now, info.Message, actorID, info.RequestID) == 0){
                                    res.IsSucceeded = false;
                                    res.ErrorType = ErrorType.FailByUpdateError;
                                }
                                if (res.IsSucceeded) {
                                    // Only sub-types -10001, -10002 and -10003 touch traffic rows.
                                    // The others pass through with no traffic change.
                                    switch (info.RequestSubTypeID) {
                                        case -10001:
                                            RequestDataSet.RequestRow exchangeRequestRow = (from requestRow in requestTableAdapter.GetData(info.RequestID)
                                                                                            select requestRow).First();
                                            // Only the first target is checked, and Targets[0]
                                            // throws when Targets is empty. The branch proceeds
                                            // only when the lookup returns exactly 0; null or any
                                            // other value fails with DublicatedTraffic.
                                            int? isTrafficExist = trafficTableAdapter.GetTrafficByDateAndUser(exchangeRequestRow.StartDate, info.Targets[0].UserID);
                                            if (isTrafficExist != null && isTrafficExist == 0) {
                                                // Marks row ObjectID deleted and inserts a row for
                                                // EndDate tagged with this request ID.
                                                // CancelApproveRequest later deletes that row by the
                                                // same request ID.
                                                trafficTableAdapter.SetDeletedTraffic(true, exchangeRequestRow.ObjectID);
                                                trafficTableAdapter.InsertTraffic(info.Targets[0].UserID, exchangeRequestRow.EndDate, (byte)exchangeRequestRow.Duration, info.RequestID, null);
                                                minStartDate = exchangeRequestRow.EndDate;
                                            } else {
                                                res.IsSucceeded = false;
                                                res.ErrorType = ErrorType.DublicatedTraffic;
                                            }
                                            break;
                                        case -10002:
                                            RequestDataSet.RequestRow ovetimeRequestRow = (from requestRow in requestTableAdapter.GetData(info.RequestID)
                                                                                           select requestRow).First();
                                            int? trafficExist = trafficTableAdapter.GetTrafficByDateAndUser(ovetimeRequestRow.StartDate, info.Targets[0].UserID);
                                            if (trafficExist != null && trafficExist == 0) {
                                                // The inserted row uses StartDate and passes
                                                // ObjectID narrowed to byte, in the argument where
                                                // the -10001 branch passes Duration.
                                                trafficTableAdapter.InsertTraffic(info.Targets[0].UserID, ovetimeRequestRow.StartDate, (byte)ovetimeRequestRow.ObjectID, info.RequestID, null);
                                                minStartDate = ovetimeRequestRow.StartDate;
                                            } else {
                                                res.IsSucceeded = false;
                                                res.ErrorType = ErrorType.DublicatedTraffic;
                                            }
                                            break;
                                        case -10003:
                                            RequestDataSet.RequestRow deleteRequestRow = (from requestRow in requestTableAdapter.GetData(info.RequestID)
                                                                                          select requestRow).First();
                                            // ObjectID names an existing traffic row. Its date is
                                            // read before the row is marked deleted and becomes
                                            // the history date.
                                            minStartDate = requestTableAdapter.GetTrafficDateByTrafficID(deleteRequestRow.ObjectID);
                                            trafficTableAdapter.SetDeletedTraffic(true, deleteRequestRow.ObjectID);
                                            break;
                                    }
                                }
                                if (res.IsSucceeded) {
                                    // Every branch below replaces today's date. For the three
                                    // traffic sub-types, minStartDate.Value throws if the traffic
                                    // date lookup returned null.
                                    DateTime date = DateTime.Today;
                                    LogClass.AddLog(actorID, LogAction.Approve, Entity.Request, info.RequestID, tr);
                                    switch (info.RequestSubTypeID) {
                                        case -10003:
                                        case -10002:
                                        case -10001:
                                            date = minStartDate.Value;
                                            break;
                                        default:
                                            // The remaining sub-types use the request's start
                                            // date. When that is null, they use the start of the
                                            // first target user's period for the stored month in
                                            // the current Shamsi year.
                                            DateTime? requestStartDate = requestTableAdapter.GetRequestStartDate(info.RequestID);
                                            if (requestStartDate != null) {
                                                date = requestStartDate.Value;
                                            } else {
                                                byte? month = requestTableAdapter.GetMonthByRequestID(info.RequestID);
                                                ushort year = ShamsiDate.Today.Year;
                                                int? num = requestTableAdapter.GetFirstTargetID(info.RequestID);
                                                UserUtil.GetCurrentMonthByUserID(num.Value, month.Value, year, tr, out DateTime cuStartDate, out DateTime cuEndDate);
                                                date = cuStartDate;
                                            }
                                            break;
                                    }
                                    // With a joined transaction neither the history check nor a
                                    // commit happens here, and the date string goes back in
                                    // res.Value.
                                    if (tr1) {
                                        // On refusal the lock is still held. The outer finally
                                        // releases it because locked stays true.
                                        if (UserUtil.CanUpdateHistory(date)) {
                                            // The lock is released just before the commit, and
                                            // locked is cleared so the release in the outer finally
                                            // does not run a second time.
                                            Monitor.Exit(RequestSync);
                                            locked = false;
                                            tr.Commit();
                                            // Runs only after a successful commit, with the same
                                            // derived date that passed the history check.
                                            UserUtil.InvalidRequestProcess(info.RequestID, date);
                                        } else {
                                            res.IsSucceeded = false;
                                            res.ErrorType = ErrorType.InvalidDateInRefer;
                                            tr.Rollback();
                                        }
                                    } else
                                        res.Value = date.ToString();
                                } else {
                                    // On this failure path the lock is released before the
                                    // rollback, and the log entry is written without tr.
                                    if (tr1) {
                                        Monitor.Exit(RequestSync);
                                        locked = false;
                                        tr.Rollback();
                                    }
                                    LogClass.AddLog(actorID, LogAction.ApproveRequest, Entity.Request, info.RequestID);
                                }
                            }
                        }
                    } catch (Exception ex) {
                        // An exception rolls back an owned transaction. A lock still held is
                        // released by the outer finally, after the inner finally has closed the
                        // connection.
                        Result.Logger.AddLog("ApproveRequest :", ex, Solmevel.LoggingLevel.Error);
                        res.IsSucceeded = false;
                        if (tr1)
                            tr.Rollback();
                        Utility.SetResultByException(res, Entity.Request, ex, out bool handled, out int errorNumber);
                        if (handled)
                            LogClass.AddLog(actorID, LogAction.ApproveRequest, Entity.Request, null);
                    } finally {
                        if (tr1)
                            conn.Close();
                    }
                }else{
                    // Refused grant: the call returns NoGrantAccess without beginning a
                    // transaction.
                    res.IsSucceeded = false;
                    res.ErrorType = ErrorType.NoGrantAccess;
                }
            }
            } finally {
            // Runs after the inner finally and releases RequestSync whenever an exception or
            // refusal path left it held.
            if(locked)
                Monitor.Exit(RequestSync);
            }
            return res;
        }

        /// <summary>
        /// Undoes the latest refer of a request, always in its own transaction. It deletes the last
        /// refer record and calls UpdateLastRefer with false, the counterpart of the true that
        /// ReferRequest passes. It commits only when the request's start date passes the history
        /// check.
        /// </summary>
        public static Result CancelReferRequest(int requestID, int actorID)
        {
            Result res = new Result();
            RequestDataSetTableAdapters.RequestTableAdapter requestTableAdapter = new RequestDataSetTableAdapters.RequestTableAdapter();
            SqlConnection conn = requestTableAdapter.Connection;

            try {
                conn.Open();
            } catch (Exception ex) {
                Result.Logger.AddLog("CancelReferRequest :", ex, Solmevel.LoggingLevel.Error);
                Utility.SetResultByException(res, Entity.Request, ex);
            }
            if (conn.State == ConnectionState.Open) {
                SqlTransaction tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                try {
                    requestTableAdapter.Transaction = tr;
                    res.IsSucceeded = true;
                    // Zero deleted rows fails the call, but the two updates below still run; the
                    // rollback in the failure branch then undoes them.
                    if (requestTableAdapter.DeleteLastRefer(requestID) == 0) {
                        res.IsSucceeded = false;
                        res.ErrorType = ErrorType.FailByUpdateError;
                    } 
                    requestTableAdapter.UpdateLastRefer(false, requestID);
                    requestTableAdapter.UpdateVerifier(requestID);
                    if (res.IsSucceeded) {
                        LogClass.AddLog(actorID, LogAction.RejectRefer, Entity.Request, requestID, tr);
                        RequestDataSet.RequestRow referRequestRow = (from requestRow in requestTableAdapter.GetData(requestID)
                                         select requestRow).First();
                        // StartDate is read as a non-nullable value, so a null start date throws
                        // and ends in the catch.
                        if (UserUtil.CanUpdateHistory(referRequestRow.StartDate))
                            tr.Commit();
                        else {
                            res.IsSucceeded = false;
                            res.ErrorType = ErrorType.InvalidDateInRefer;
                            tr.Rollback();
                        }
                    } else {
                        // The failure path rolls back first, then logs RejectReferRequest, while
                        // the success path logs RejectRefer.
                        tr.Rollback();
                        LogClass.AddLog(actorID, LogAction.RejectReferRequest, Entity.Request, requestID);
                    }
                } catch (Exception ex) {
                    Result.Logger.AddLog("CancelReferRequest :", ex, Solmevel.LoggingLevel.Error);
                    res.IsSucceeded = false;
                    // The transaction here is always owned, so every exception rolls it back
                    // before the error fields are filled.
                    tr.Rollback();
                    Utility.SetResultByException(res, Entity.Request, ex, out bool handled);
                    if (handled)
                        LogClass.AddLog(actorID, LogAction.RejectReferRequest, Entity.Request, null);
                } finally {
                    // The connection is always closed because this method never joins a caller's
                    // transaction.
                    conn.Close();
                }
            }
            return res;
        }

        /// <summary>
        /// Public entry for referring an existing request. isNewRequest is false, so the
        /// concurrency check runs.
        /// </summary>
        public static Result ReferRequest(StatusInfo referInfo, int actorID, SqlTransaction tr = null)
        {
            return ReferRequest(referInfo, false, actorID, tr);
        }
        /// <summary>
        /// Passes a request to the next verifier and follows auto-refer users. It commits only when
        /// the request's start date passes the history check. With a caller transaction no lock,
        /// commit or Close happens here.
        /// </summary>
        private static Result ReferRequest(StatusInfo referInfo, bool isNewRequest, int actorID, SqlTransaction tr = null)
        {
            // Set while this call holds RequestSync. The outer finally releases the lock only when
            // it is set and the transaction is owned.
            bool canUpdate = false;
            Result res = new Result();
            RequestDataSetTableAdapters.RequestTableAdapter requestTableAdapter = new RequestDataSetTableAdapters.RequestTableAdapter();
            SqlConnection conn = requestTableAdapter.Connection;
            bool tr1 = tr == null;
            try {
            try {
                if (tr == null)
                    conn.Open();
                else {
                    conn = tr.Connection;
                    requestTableAdapter.Connection = conn;
                }
            } catch (Exception ex) {
                Result.Logger.AddLog("ReferRequest :", ex, Solmevel.LoggingLevel.Error);
                Utility.SetResultByException(res, Entity.Request, ex);
            }
            if (conn.State == ConnectionState.Open) {
                // IsAutoRefer reads through this adapter, which is not bound to conn or tr.
                RequestDataSetTableAdapters.UserTableAdapter userTableAdapter = new RequestDataSetTableAdapters.UserTableAdapter();
                int? referToID;
                if (tr == null)
                    tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                try {
                    requestTableAdapter.Transaction = tr;
                    if (tr1) {
                        Monitor.Enter(RequestSync);
                        canUpdate = true;
                    }
                    // A concurrency mismatch releases the lock first, then fails with
                    // FailByUpdateError and rolls back an owned transaction.
                    if (!isNewRequest && CheckConcurrency(referInfo.RequestID, referInfo.ConcurrencyData, requestTableAdapter)) {
                        if (tr1) {
                            Monitor.Exit(RequestSync);
                            canUpdate = false;
                        }
                        res.ErrorType = ErrorType.FailByUpdateError;
                        if (tr1) {
                            tr.Rollback();
                        }
                    } else {
                        // GetReferUserID gives the verifier after actorID, read within tr. Null
                        // means there is no one to refer to, and the call fails with ReferTo.
                        referToID = GetReferUserID(actorID, tr);
                        if (referToID != null) {
                            res.IsSucceeded = true;
                            // Each pass refers the request one step. When the receiver is set to
                            // auto-refer, the loop carries on with that receiver as the actor, so
                            // a chain of auto-refer users is skipped in one transaction. A missing
                            // next step for an auto-refer user fails the whole refer.
                            // In choice-verifier mode the caller's chosen verifier replaces
                            // the one from the refer chain for the first step.
                            if (TimeSettings.Instance.IsChoiceVerifierMode)
                                referToID = referInfo.ReferTo;
                            // Example: actor A refers to B, B is auto-refer and the next verifier
                            // after B is C, who is not. Pass one records A to B and sets actorID
                            // to B; pass two records B to C and then ends, so actorID stays B for
                            // the log below.
                            do {
                                foreach (RequestTarget target in referInfo.Targets) {
                                    int result = requestTableAdapter.UpdateUserDetail(target.Selected, referInfo.RequestID, target.UserID);
                                    // Target failures count only for an owned transaction. With a
                                    // caller transaction a zero-row target update is ignored.
                                    if (tr1 && result == 0) {
                                        res.IsSucceeded = false;
                                        res.ErrorType = ErrorType.FailByUpdateError;
                                    }
                                }
                                // The verifier and last-refer updates run on every pass, even
                                // after a failure; an owned transaction's rollback undoes them.
                                requestTableAdapter.UpdateVerifierByUserID(actorID, referInfo.RequestID);
                                requestTableAdapter.UpdateLastRefer(true, referInfo.RequestID);
                                // Skipped once a failure is recorded. Zero affected rows from
                                // ReferTo fails the call.
                                if (res.IsSucceeded && requestTableAdapter.ReferTo(referInfo.RequestID, referToID.Value, DateTime.Now, referInfo.Message, actorID) == 0) {
                                    res.IsSucceeded = false;
                                    res.ErrorType = ErrorType.FailByUpdateError;
                                }
                                // Compared to true, so a null result counts as not auto-refer and
                                // ends the chain.
                                bool? isAutoRefer = userTableAdapter.IsAutoRefer(referToID.Value);
                                if (isAutoRefer == true) {
                                    actorID = referToID.Value;
                                    referToID = GetReferUserID(actorID, tr);
                                    if (referToID == null) {
                                        res.IsSucceeded = false;
                                        res.ErrorType = ErrorType.ReferTo;
                                    }
                                } else
                                    referToID = null;
                            } while (referToID != null && res.IsSucceeded);
                            if (res.IsSucceeded) {
                                RequestDataSet.RequestRow requestRow = (from row in requestTableAdapter.GetData(referInfo.RequestID)
                                                                                       select row).First();
                                // actorID here is the last auto-refer user the loop moved to,
                                // which differs from the original actor whenever an auto-refer
                                // step ran.
                                LogClass.AddLog(actorID, LogAction.Refer, Entity.Request, referInfo.RequestID, tr);
                                if (tr1) {
                                    // On refusal the lock stays held here, and the outer finally
                                    // releases it because canUpdate is still true.
                                    if (UserUtil.CanUpdateHistory(requestRow.StartDate)) {
                                        Monitor.Exit(RequestSync);
                                        canUpdate = false;
                                        tr.Commit();
                                    } else {
                                        res.IsSucceeded = false;
                                        res.ErrorType = ErrorType.InvalidDateInRefer;
                                        tr.Rollback();
                                    }
                                }
                            } else {
                                if (tr1) {
                                    tr.Rollback();
                                }
                                // Failure path logs ReferRequest without tr, while success logs
                                // Refer with tr.
                                LogClass.AddLog(actorID, LogAction.ReferRequest, Entity.Request, referInfo.RequestID);
                            }
                        } else {
                            // No next verifier: the call fails with ReferTo, and nothing is
                            // committed here. For an owned transaction, the Close in the finally
                            // ends the pending transaction, which rolls it back.
                            res.IsSucceeded = false;
                            res.ErrorType = ErrorType.ReferTo;
                        }
                    }
                } catch (Exception ex) {
                    Result.Logger.AddLog("ReferRequest :", ex, Solmevel.LoggingLevel.Error);
                    res.IsSucceeded = false;
                    if (tr1) {
                        tr.Rollback();
                    }
                    Utility.SetResultByException(res, Entity.Request, ex, out bool handled);
                    if (handled)
                        LogClass.AddLog(actorID, LogAction.ReferRequest, Entity.Request, null);
                } finally {
                    // Only an owned connection is closed; a joined transaction keeps its
                    // connection open.
                    if (tr1)
                        conn.Close();
                }
            }
            } finally {
            // Runs after the inner finally and releases the lock on any path that left canUpdate
            // set, exceptions included.
            if (canUpdate && tr1)
                Monitor.Exit(RequestSync);
            }
            return res;
        }
    }
}
