/*
 * Recovers a stopped request inside one SQL transaction, reports request counts and rows under
 * users, finds a superior user by walking up position parents, and routes request validation by
 * type. RecoverRequest clears the request's refers and status and resets its target. It then
 * approves or refers the request again, logs, and commits only when the request succeeded and its
 * history can still be updated. The tracking methods each merge two adapter queries, and on any
 * exception they log and return null. Validation dispatches on RequestTypeID and RequestSubTypeID,
 * and unknown types get a default error type with an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Solmevel;
using Minolin.Time.Framework;
using Minolin.Time.Setting;
using Minolin.Time.Process;
using Minolin.Time.General;
using Minolin.Time.Request.RequestDataSetTableAdapters;
using Minolin.Time.Log;

namespace Minolin.Time.Request
{
    public static partial class RequestClass
    {
        #region Recover

        /// <summary>
        /// Returns a Result whose IsSucceeded and ErrorType report the outcome. If the connection
        /// cannot be opened, the result is filled from the exception and returned without starting
        /// a transaction.
        /// </summary>
        public static Result RecoverRequest(int requestID, int actorID)
        {
            Result result = new Result();

            var adapter = new RequestTableAdapter();
            SqlConnection conn = adapter.Connection;
            try
            {
                conn.Open();
            }
            catch (System.Exception ex)
            {
                Result.Logger.AddLog("RecoverRequest :", ex, LoggingLevel.Error);
                Minolin.Time.Framework.Utility.SetResultByException(result, Entity.Request, ex);
            }

            // Skipped when Open failed, so the error result set above is returned as is.
            if (conn.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction tr = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;
                    // Set up front so paths that neither approve nor refer (verifier mode, or a
                    // superior without auto refer) still commit.
                    result.IsSucceeded = true;

                    // Getting tracking info
                    var request = GetRequest(requestID, tr);
                    // Only the first target is used, so the request must have at least one target
                    // or the index throws and the catch rolls back.
                    var trackingInfo = UserUtil.GetPositionIDByUserID(request.RequestTargets[0].UserID);
                    var referInfo = UserUtil.GetUpperPositionUserID(request.RequestTargets[0].UserID);

                    // Clearing its refers
                    adapter.DeleteRequestRefers(requestID);

                    // Passes null for the four status values of this request, inside the same
                    // transaction.
                    adapter.UpdateRequestStatus(null, null, null, null, requestID);

                    // Request is stopped wrongly in its final state.
                    // So when you are attemping to recover it, Stops state should have been recovered
                    adapter.UpdateRequestTargetID(referInfo, requestID);

                    // False whenever the target user has no position, which sends control to the
                    // refer branch.
                    bool isRootPosition = trackingInfo.HasValue && UserUtil.IsRootPosition(trackingInfo.Value);
                    DateTime? finalStopDate = null;

                    // In choice verifier mode the request is neither approved nor referred, and
                    // result keeps IsSucceeded = true.
                    if (!TimeSettings.Instance.IsChoiceVerifierMode)
                    {
                        // Applying last inference
                        if (trackingInfo.HasValue && isRootPosition)
                        {
                            // Approval runs on the same transaction. A non-empty result.Value is
                            // parsed as the final stop date for processing after commit.
                            result = ApproveRequest(new StatusInfo { Message = null, RequestID = requestID, RequestSubTypeID = request.RequestSubTypeID, Targets = request.RequestTargets }, true, true, request.RequestTargets[0].UserID, tr);
                            if (result.IsSucceeded)
                            {
                                if (!string.IsNullOrEmpty(result.Value))
                                    finalStopDate = DateTime.Parse(result.Value);
                            }
                        }
                        else
                        {
                            // With no superior found, the request is referred back to its own
                            // target user. With a superior that is not auto refer, nothing is
                            // called and result stays succeeded.
                            if (referInfo != null)
                            {
                                var isAutoRefer = new UserTableAdapter().IsAutoRefer(referInfo.Value);
                                // IsAutoRefer returns a nullable bool, so null and false both skip
                                // the refer.
                                if (isAutoRefer != null && isAutoRefer == true)
                                {
                                    result = ReferRequest(new StatusInfo { RequestID = requestID, RequestSubTypeID = request.RequestSubTypeID, Targets = request.RequestTargets }, true, referInfo.Value, tr);
                                }
                            }
                            else
                            {
                                result = ReferRequest(new StatusInfo { RequestID = requestID, RequestSubTypeID = request.RequestSubTypeID, Targets = request.RequestTargets }, true, request.RequestTargets[0].UserID, tr);
                            }
                        }
                    }

                    if (result.IsSucceeded)
                    {
                        // Logged on the transaction, so this entry is committed or rolled back
                        // together with the recovery.
                        LogClass.AddLog(actorID, LogAction.Ok, Entity.Request, requestID, tr);

                        // Reads StartDate.Value, so a null start date throws and ends in the catch
                        // block.
                        if (UserUtil.CanUpdateHistory(request.StartDate.Value))
                        {
                            result.IsSucceeded = true;
                            tr.Commit();
                            // Runs after Commit and outside the transaction, so it sees the
                            // recovered request.
                            if (finalStopDate.HasValue)
                                UserUtil.InvalidRequestProcess(requestID, finalStopDate.Value);
                        }
                        else
                        {
                            // History is locked for the start date, so every change made above is
                            // undone and ErrorType.Locked is reported.
                            result.IsSucceeded = false;
                            result.ErrorType = ErrorType.Locked;
                            tr.Rollback();
                        }
                    }
                    else
                    {
                        tr.Rollback();
                        // Logged without the transaction after the rollback, so this failure entry
                        // is kept.
                        LogClass.AddLog(actorID, LogAction.NotOk, Entity.Request, requestID);
                    }
                }
                catch (System.Exception ex)
                {
                    Result.Logger.AddLog("RecoverRequest :", ex, LoggingLevel.Error);
                    result.IsSucceeded = false;
                    tr.Rollback();

                    bool isStrongException = false;
                    // Only a strong exception writes a NotOk log, and that entry carries no
                    // request ID.
                    Minolin.Time.Framework.Utility.SetResultByException(result, Entity.Request, ex, out isStrongException);
                    if (isStrongException)
                        LogClass.AddLog(actorID, LogAction.NotOk, Entity.Request);
                }
                finally
                {
                    // Runs on every path through the transaction, closing the connection opened
                    // above.
                    conn.Close();
                }
            }

            return result;
        }        

        #endregion        

        #region Tracking

        /// <summary>
        /// Each user's count is their own AuthorizedCount plus the sums from both query sets. For
        /// example, own 2, under rows 3 and null, and one refered row 1 give 2 + 3 + 0 + 1 = 6.
        /// </summary>
        public static List<RequestTrackingInfo> GetRequestTrackingInfos(int actorID)
        {
            try
            {
                UserUnderRequestCountTableAdapter _adapter = new UserUnderRequestCountTableAdapter();

                var myUnders = _adapter.GetUserUnderRequests();
                var myUnderRefered = _adapter.GetUserUnderReferedRequests();
                var users = _adapter.GetUsers();

                // A group join keeps users with no matching rows, whose Sum over an empty group is
                // 0.
                var signleCents = from u in users
                                  join m in myUnders on u.UserID equals m.UserID into g
                                  select new
                                  {
                                      User = u,
                                      Count = u.AuthorizedCount + g.Sum(n => n.IsAuthorizedCountNull() ? 0 : n.AuthorizedCount)
                                  };

                var result = (from r in signleCents
                              join m in myUnderRefered on r.User.UserID equals m.UserID into g
                              select new RequestTrackingInfo
                              {
                                  UserID = r.User.UserID,
                                  FirstName = r.User.FirstName,
                                  LastName = r.User.LastName,
                                  PositionID = r.User.PositionID,
                                  Count = r.Count + g.Sum(n => n.IsAuthorizedCountNull() ? 0 : n.AuthorizedCount)
                              }).ToList();

                return result;
            }
            catch (System.Exception ex)
            {
                Result.Logger.AddLog("GetRequestTrackingInfos", ex, LoggingLevel.Error);

                // Callers must handle null, which stands for failure as opposed to an empty list.
                return null;
            }
        }

        /// <summary>
        /// Appends referred rows after the direct rows without removing duplicates. Returns null on
        /// any exception.
        /// </summary>
        public static List<RequestDataInfo> GetRequestTrakings(int actorID, int userID)
        {
            UserUnderRequestTableAdapter adapter;
            try
            {
                adapter = new UserUnderRequestTableAdapter();
                var ret = adapter.GetUserUnderRequests(userID).Select(n => new RequestDataInfo
                {
                    RequestID = n.RequestID,
                    EndDate = n.IsEndDateNull() ? (DateTime?)null : (DateTime?)n.EndDate,
                    FirstName = n.FirstName,
                    LastName = n.LastName,
                    PersonelCode = n.PersonelCode,
                    StartDate = n.StartDate,
                    RequestTypeID = n.RequestTypeID,
                    RequestSubTypeID = n.RequestSubTypeID,
                }).ToList();

                ret.AddRange(adapter.GetUserUnderReferedRequests(userID).Select(n => new RequestDataInfo
                {
                    RequestID = n.RequestID,
                    EndDate = n.IsEndDateNull() ? (DateTime?)null : (DateTime?)n.EndDate,
                    FirstName = n.FirstName,
                    LastName = n.LastName,
                    PersonelCode = n.PersonelCode,
                    StartDate = n.StartDate,
                    RequestTypeID = n.RequestTypeID,
                    RequestSubTypeID = n.RequestSubTypeID
                }).ToList());

                return ret;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetRequestTrakings", ex, LoggingLevel.Error);

                return null;
            }
        }

        /// <summary>
        /// Walks from the user's position up through parent positions and returns the first
        /// position holder found. For example, if position 7 has parent 3 with no user, and 3 has
        /// parent 1 held by user 42, the result is 42. Returns null when a position with no parent
        /// is reached first.
        /// </summary>
        private static int? GetReferUserID(int userID, SqlTransaction tr = null)
        {
            var adapter = new UserTableAdapter();
            // Reusing the transaction's connection lets the lookups run inside the caller's open
            // transaction.
            if (tr != null)
            {
                adapter.Connection = tr.Connection;
                adapter.Transaction = tr;
            }

            int? referUserID = null;
            // The loop reads positionID.Value, so a user without a position makes it throw.
            int? positionID = adapter.GetPositionID(userID);

            // Walking up the position tree until a position with a user is found
            while (!referUserID.HasValue)
            {
                positionID = adapter.GetParentID(positionID.Value);
                if (!positionID.HasValue)
                    break;

                referUserID = adapter.GetUserID(positionID.Value);
            }

            return referUserID;
        }

        #endregion

        #region Validation

        /// <summary>
        /// Request subtype -10004 under type 4 and subtypes -10008 and -10009 under type 6 go to
        /// the punitive validator instead of the type's usual one.
        /// </summary>
        private static Tuple<ErrorType, string> ValidateRequest(Request request, bool isSurvey)
        {
            if (request.RequestTypeID == 1)
            {
                return ValidateTraffic(request, isSurvey);
            }
            else if (request.RequestTypeID == 2)
            {
                return ValidateMission(request, isSurvey);
            }
            else if (request.RequestTypeID == 3)
            {
                return ValidateVacation(request, isSurvey);
            }
            else if (request.RequestTypeID == 4)
            {
                if (request.RequestSubTypeID == -10004)
                    return ValidatePunitiveAndHortatory(request, isSurvey);
                else
                    return ValidateOverWork(request, isSurvey);
            }
            else if (request.RequestTypeID == 5)
            {
                return ValidatePunitiveAndHortatory(request, isSurvey);
            }
            else if (request.RequestTypeID == 6)
            {
                if (request.RequestSubTypeID == -10008 || request.RequestSubTypeID == -10009)
                    return ValidatePunitiveAndHortatory(request, isSurvey);
                else
                    return ValidateGroupRequest(request, isSurvey);
            }
            else
            {
                // Unknown types get the same default error type and empty string that the
                // validators return when a request passes.
                return Tuple.Create(default(ErrorType), string.Empty);
            }
        }

        /// <summary>
        /// Survey requests skip all checks. Otherwise law 510 is read as a bool that turns the
        /// checks on, and law 511 as an int day limit, using laws current on the request date for
        /// the first target user.
        /// </summary>
        private static Tuple<ErrorType, string> ValidateTraffic(Request request, bool isSurvey)
        {
            if (!isSurvey)
            {
                Settings settings = new Settings(request.RequestTargets[0].UserID);
                Dictionary<int, ValueType> laws = settings.GetCurrentLaws(request.RequestDate.Date);

                if ((bool)laws[510])
                {
                    // A start date later than the request date is rejected as a future traffic
                    // request.
                    if (request.RequestDate.Date < request.StartDate.Value.Date)
                        return Tuple.Create(ErrorType.TrafficRequestInFuture, string.Empty);

                    // Subtracts the full StartDate, time included, and Days truncates. With
                    // RequestDate on the 10th and StartDate on the 5th at 14:00, the difference is
                    // 4 days 10 hours, so Days is 4. With a limit of 3 that fails and returns "3"
                    // as the message value.
                    if ((request.RequestDate.Date - request.StartDate.Value).Days > (int)laws[511])
                        return Tuple.Create(ErrorType.TrafficRequestDeadlinePassed, laws[511].ToString());
                }
            }

            // Reached by surveys, disabled checks, and requests that pass.
            return Tuple.Create(default(ErrorType), string.Empty);
        }

        #endregion
    }
}
