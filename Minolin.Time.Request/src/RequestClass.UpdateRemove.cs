/*
 * Updates, deletes and revokes requests, and reads request targets and traffic rows. Each write
 * runs in one database transaction on the request table adapter's connection, and that transaction
 * is passed into CancelApproveRequest, ApproveRequest and ReferRequest so their writes commit or
 * roll back together with it. UpdateRequest and RevokeRequest hold the shared RequestSync monitor
 * around the concurrency check and the first row writes, and an outer finally releases it if no
 * earlier branch did. Most write paths call UserUtil.CanUpdateHistory on the earliest affected
 * date before committing, and call UserUtil.InvalidRequestProcess only after the commit;
 * RemoveRequest does this only when it cancelled an approval. The read helpers return a
 * one-element list with an ID of -1 when the query throws.
 */
using Solmevel;

using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Process;
using Minolin.Time.Request.RequestDataSetTableAdapters;
using Minolin.Time.Setting;
using Minolin.Time.Traffic;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using Tuple = System.Tuple;

namespace Minolin.Time.Request {

    public static partial class RequestClass {

        /// <summary>
        /// Rewrites a request and its target rows. For a root position or a customer-service call
        /// it cancels the current approval and approves again; otherwise it may refer the request
        /// upward. On success Value is "&lt;RequestID&gt;;&lt;isRefered&gt;", for example
        /// "42;False". When a limit or conflict is hit, Value carries that detail instead. Limit
        /// validation runs only when confirmed is false, so a call that returns
        /// ReachLeaveUpperLimitSuccess can be sent again with confirmed set to true.
        /// </summary>
        public static Result UpdateRequest(Request request, int actorID, bool confirmed, bool fromCustoemrService = false) {
            var result = new Result {IsSucceeded = true};
            // Tracks whether RequestSync is held, so the single Monitor.Exit in the outer finally
            // block releases it only when no earlier branch already did.
            var syncIsLocked = false;

            var requestTableAdapter = new RequestTableAdapter();
            var requestUserDetailTableAdapter = new RequestUserDetailTableAdapter();
            var trafficTableAdapter = new TrafficTableAdapter();

            var connection = requestTableAdapter.Connection;
            // The detail adapter must use this same connection so it can join the transaction
            // begun on it. The traffic adapter is attached inside the try below.
            requestUserDetailTableAdapter.Connection = connection;

            try {
            try {
                // If opening fails, the error is recorded in result and the connection stays
                // closed. The state check below then skips all work, and result is returned as it
                // was set.
                connection.Open();
            } catch(Exception exc) {
                Result.Logger.AddLog("UpdateRequest :", exc, LoggingLevel.ERROR);
                Utility.SetResultByException(result, Entity.Request, exc);
            }

            if(connection.State == ConnectionState.Open) {
                // This one ReadCommitted transaction covers the update, the detail rewrite, the
                // log entry and any cancel, approve or refer call made below.
                var transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try {
                    // Work-group processing is loaded for the first target over the one-day window
                    // that starts at StartDate. Only its last entry is read, for ShiftTypeID. If
                    // the list is empty, or StartDate is null, the call throws and the catch
                    // handles it.
                    var processByPassed = ProcessClass.ProcessWorkGroups(request.RequestTargets[0].UserID, request.StartDate.Value, request.StartDate.Value.AddDays(1));

                    var lawUtility = new LawUtility();
                    trafficTableAdapter.Connection = connection;
                    trafficTableAdapter.Transaction = transaction;
                    requestUserDetailTableAdapter.Transaction = transaction;
                    requestTableAdapter.Transaction = transaction;

                    // Holding RequestSync stops other callers that take the same lock from passing
                    // their own concurrency check between this check and the row update below.
                    Monitor.Enter(RequestSync);
                    syncIsLocked = true;
                    // A true result from CheckConcurrency is treated as a race. In that case
                    // nothing is written and the lock is released at once.
                    if(CheckConcurrency(request.RequestID, request.ConcurrencyData, requestTableAdapter)) {
                        Monitor.Exit(RequestSync);
                        syncIsLocked = false;

                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.RaceCondition;
                        transaction.Rollback();
                    } else {
                        // Limit validation applies only to a single-person request that the caller
                        // has not confirmed. Group requests and confirmed resends go straight to
                        // the conflict check.
                        if(!request.IsGroup && !confirmed) {
                            var evts = new List<ValidationInfo>();
                            // Limits are checked only when the last work-group entry has
                            // ShiftTypeID 1. For any other value evts stays empty and this step
                            // passes.
                            if(processByPassed.Last().ShiftTypeID == 1) {
                                evts = ProcessClass.CanHaveRequest(request.RequestTargets[0].UserID, request.RequestSubTypeID, request.StartDate.Value, request.EndDate.Value);
                            }

                            // Only the first validation event is reported. Its reason picks a
                            // class prefix for Value, followed by the event's own Value: "0;" for
                            // the daily hourly limit, "1;" for the other hourly limits, "2;" for
                            // repetition limits and "3;" for the yearly day limit. For example,
                            // ReachRepetitionLimitInMonth with Value "5" gives "2;5".
                            if(evts.Count > 0) {
                                switch(evts.First().Reason) {
                                    case InvalidReason.ReachHourlyLimitInDay:
                                        result.Value = "0;" + evts.First().Value;
                                        break;
                                    case InvalidReason.ReachHourlyLimitInWeek:
                                    case InvalidReason.ReachHourlyLimitInMonth:
                                    case InvalidReason.ReachHourlyLimitInYear:
                                    case InvalidReason.ReachHourlyLimitPersonel:
                                    case InvalidReason.ReachHourlyLimitEmploymentTypeBase:
                                        result.Value = "1;" + evts.First().Value;
                                        break;
                                    case InvalidReason.ReachRepetitionLimitInDay:
                                    case InvalidReason.ReachRepetitionLimitInMonth:
                                    case InvalidReason.ReachRepetitionLimitInYear:
                                        result.Value = "2;" + evts.First().Value;
                                        break;
                                    case InvalidReason.ReachDaysLimitInYear:
                                        result.Value = "3;" + evts.First().Value;
                                        break;
                                }
                                // Any limit hit fails the call, including a reason the switch does
                                // not list, in which case Value is left as it was. RequestSync
                                // stays held on this path and is released in the outer finally.
                                result.IsSucceeded = false;
                                result.ErrorType = ErrorType.ReachLeaveUpperLimitSuccess;
                            }
                        }

                        if(result.IsSucceeded) {
                            DateTime? processedThresholdDate = null;
                            var conflictList = new List<ConflictInfo>();
                            conflictList = ProcessClass.CheckConflicts(request.RequestTargets[0].UserID, request.RequestID, (int)request.RequestTypeID, request.RequestSubTypeID, request.StartDate.Value, request.EndDate.Value, lawUtility);
                            if(conflictList.Count > 0) {
                                // Conflicts with other requests take priority. The first
                                // withRequest conflict is reported if there is one; otherwise the
                                // first withTraffic conflict is reported. Both use the form
                                // "RequestType;RequestSubTypeID".
                                var temp = conflictList.FirstOrDefault(n => n.ConflictType == ConflictType.withRequest);
                                if(temp != null) {
                                    result.ErrorType = ErrorType.RequestConflict;
                                    result.Value = temp.RequestType + ";" + temp.RequestSubTypeID;
                                } else {
                                    temp = conflictList.FirstOrDefault(n => n.ConflictType == ConflictType.withTraffic);
                                    result.ErrorType = ErrorType.TrafficConflict;
                                    result.Value = temp.RequestType + ";" + temp.RequestSubTypeID;
                                }
                                // The lock is released here because no request write follows on
                                // the conflict path.
                                Monitor.Exit(RequestSync);
                                syncIsLocked = false;

                                result.IsSucceeded = false;
                            }

                            if(result.IsSucceeded) { // No conflict
                                var hasError = Tuple.Create(ErrorType.Default, "");
                                var isRefered = false;
                                if(hasError.Item1 == ErrorType.Default) {

                                    #region Update

                                    // Type 8 is set to 2 and type 7 to 3 on the request object.
                                    // Any other type is left as it is.
                                    if(request.RequestTypeID == 8) {
                                        request.RequestTypeID = 2;
                                    } else if(request.RequestTypeID == 7) {
                                        request.RequestTypeID = 3;
                                    }

                                    // The actor's position is checked first. Only if it is not a
                                    // root position is the first target's position checked, so
                                    // either a root actor or a root target takes the
                                    // cancel-and-approve path. A null position ID makes Value
                                    // throw, and the catch handles it.
                                    var positionID = UserUtil.GetPositionIDByUserID(actorID);
                                    var isRootPosition = UserUtil.IsRootPosition(positionID.Value);

                                    if(!isRootPosition) {
                                        positionID = UserUtil.GetPositionIDByUserID(request.RequestTargets[0].UserID);
                                        isRootPosition = UserUtil.IsRootPosition(positionID.Value);
                                    }

                                    if(isRootPosition || fromCustoemrService) {
                                        // An existing approval is undone inside this transaction
                                        // before the edit. When its Value is not empty, it is a
                                        // date from which processed data must be rebuilt. result
                                        // is replaced here, so a failed cancel brings its own
                                        // error, and the check below then stops the update.
                                        result = CancelApproveRequest(request.RequestID, actorID, transaction);
                                        if(result.IsSucceeded && !string.IsNullOrEmpty(result.Value)) {
                                            processedThresholdDate = DateTime.Parse(result.Value);
                                        }
                                    }

                                    // For the two traffic subtypes, the update fails if a traffic
                                    // row already exists for the first target on the relevant day.
                                    // The hourly subtype uses StartDate and the daily subtype uses
                                    // EndDate. Other subtypes skip this check.
                                    switch(request.RequestSubTypeID) {
                                        case (int)RequestSubtypeReserved.HourlyTrafic:
                                            var traffic = trafficTableAdapter.GetTrafficByDateAndUser(request.StartDate.Value, request.RequestTargets[0].UserID);
                                            if(traffic > 0) {
                                                result.IsSucceeded = false;
                                                result.ErrorType = ErrorType.SameTrafficExist;
                                            }
                                            break;
                                        case (int)RequestSubtypeReserved.DailyTrafic:
                                            traffic = trafficTableAdapter.GetTrafficByDateAndUser(request.EndDate.Value, request.RequestTargets[0].UserID);
                                            if(traffic > 0) {
                                                result.IsSucceeded = false;
                                                result.ErrorType = ErrorType.SameTrafficExist;
                                            }
                                            break;
                                    }



                                    if(result.IsSucceeded) {
                                        // The adapter returns the number of rows it changed. Zero
                                        // means the request row was not updated, which leads to
                                        // rollback with DBError below.
                                        var effected = requestTableAdapter.UpdateRequest(request.RequestDate, request.StartDate, request.EndDate, request.ObjectID, request.Comment, request.Month, request.Duration, request.TargetID, request.Attachment, request.RequestID);
                                        if(effected > 0) {
                                            // After the row update succeeds the lock is released.
                                            // The detail rewrite, the approval and the referral
                                            // below run without the lock but still inside the
                                            // transaction.
                                            Monitor.Exit(RequestSync);
                                            syncIsLocked = false;

                                            // Target rows are replaced as a whole. All details for
                                            // the request are deleted, then each entry in
                                            // RequestTargets is inserted with its Selected flag,
                                            // duplicates included.
                                            requestUserDetailTableAdapter.DeleteRequestDetailByRequestID(request.RequestID);
                                            foreach(var target in request.RequestTargets) {
                                                requestUserDetailTableAdapter.Insert(request.RequestID, target.UserID, target.Selected);
                                            }

                                            if(isRootPosition || fromCustoemrService) {
                                                // The approval is given the row's concurrency data
                                                // as it stands after the update above, not the value
                                                // the caller read before it.
                                                request.ConcurrencyData = requestTableAdapter.GetConcurrencyData(request.RequestID);
                                                result = ApproveRequest(new StatusInfo { RequestID = request.RequestID, RequestSubTypeID = request.RequestSubTypeID, ConcurrencyData = request.ConcurrencyData, Targets = request.RequestTargets }, true, actorID, transaction);
                                                if(result.IsSucceeded) {
                                                    if(!string.IsNullOrEmpty(result.Value)) {
                                                        var approvedThresholdDate = DateTime.Parse(result.Value);
                                                        // The earlier of the cancel date and the approval
                                                        // date is kept, so reprocessing covers both. For
                                                        // example, day 10 from the cancel and day 5 from the
                                                        // approval give day 5.
                                                        if(processedThresholdDate == null || approvedThresholdDate < processedThresholdDate.Value) {
                                                            processedThresholdDate = approvedThresholdDate;
                                                        }
                                                    }
                                                }
                                            } else if(!TimeSettings.Instance.IsChoiceVerifierMode) {
                                                // Outside IsChoiceVerifierMode, a non-root edit is
                                                // referred to the first target's upper-position user
                                                // when IsAutoRefer is true for that user. If there
                                                // is no upper-position user, it is referred to the
                                                // first target instead. When IsAutoRefer is not
                                                // true, nothing is referred and isRefered stays
                                                // false.
                                                var upperPositionUserID = UserUtil.GetUpperPositionUserID(request.RequestTargets[0].UserID);
                                                if(upperPositionUserID != null) {
                                                    var isAutoRefer = new UserTableAdapter().IsAutoRefer(upperPositionUserID.Value);
                                                    if(isAutoRefer == true) {
                                                        isRefered = true;
                                                        result = ReferRequest(new StatusInfo { RequestID = request.RequestID, RequestSubTypeID = request.RequestSubTypeID, Targets = request.RequestTargets }, true, upperPositionUserID.Value, transaction);
                                                    }
                                                } else {
                                                    isRefered = true;
                                                    result = ReferRequest(new StatusInfo { RequestID = request.RequestID, RequestSubTypeID = request.RequestSubTypeID, Targets = request.RequestTargets }, true, request.RequestTargets[0].UserID, transaction);
                                                }
                                            }

                                            if(result.IsSucceeded) {
                                                // The edit log entry is written inside the
                                                // transaction, so it is rolled back together with
                                                // the edit if the history check below fails.
                                                LogClass.AddLog(actorID, LogAction.EditRequest, Entity.Request, request.RequestID, transaction);
                                                // The history check uses the earlier of the request
                                                // start date and the reprocessing date. If history
                                                // before that day may no longer change, everything is
                                                // rolled back.
                                                if(UserUtil.CanUpdateHistory(processedThresholdDate != null && processedThresholdDate.Value < request.StartDate.Value ? processedThresholdDate.Value : request.StartDate.Value)) {
                                                    result.IsSucceeded = true;
                                                    // For example, request 42 that was referred gives
                                                    // "42;True".
                                                    result.Value = $"{ request.RequestID };{ isRefered }";
                                                    transaction.Commit();

                                                    if(processedThresholdDate != null) {
                                                        // Reprocessing is invalidated only after the commit,
                                                        // and only when a cancel or an approval returned a
                                                        // date. It starts from the earliest of those dates.
                                                        UserUtil.InvalidRequestProcess(request.RequestID, processedThresholdDate.Value);
                                                    }
                                                } else {
                                                    result.IsSucceeded = false;
                                                    result.ErrorType = ErrorType.HistoryModified;
                                                    transaction.Rollback();
                                                }
                                            }
                                        } else {
                                            // No request row was changed, so the detail rewrite
                                            // and approval never ran.
                                            transaction.Rollback();
                                            result.IsSucceeded = false;
                                            result.ErrorType = ErrorType.DBError;
                                        }
                                    } else {
                                        // This path is reached when the cancel failed or a
                                        // matching traffic row exists. result keeps the error
                                        // already set.
                                        transaction.Rollback();
                                    }

                                    #endregion Update

                                } else {
                                    result.IsSucceeded = false;
                                    result.ErrorType = hasError.Item1;
                                    result.Value = hasError.Item2;
                                }
                            }
                        }
                    }
                } catch(Exception exc) {
                    // Any exception from the lookups, checks or writes rolls back the transaction
                    // and fills result from the exception. EditRequestFailed is logged only when
                    // SetResultByException marks the error as loggable. If the lock is still held,
                    // the outer finally releases it.
                    Result.Logger.AddLog("UpdateRequest :", exc, LoggingLevel.ERROR);
                    transaction.Rollback();
                    Utility.SetResultByException(result, Entity.Request, exc, out var isLogable);
                    if(isLogable) {
                        LogClass.AddLog(actorID, LogAction.EditRequestFailed, Entity.Request);
                    }
                } finally {
                    // Once the connection was opened, it is closed on every path here, including
                    // after commit and rollback.
                    connection.Close();
                }
            }

            } finally {
            if(syncIsLocked) {
                Monitor.Exit(RequestSync);
            }
            }

            return result;
        }

        /// <summary>
        /// Deletes a request in one transaction. When its status is true and the call comes from
        /// customer service or a root position, the approval is cancelled first, and processing is
        /// invalidated from the returned date after commit. On success Value holds the request ID
        /// as text.
        /// </summary>
        public static Result RemoveRequest(int requestID, int actorID, bool fromCustomerService = false) {
            var result = new Result();
            var requestTableAdapter = new RequestTableAdapter();
            var connection = requestTableAdapter.Connection;
            try {
                connection.Open();
            } catch(Exception exc) {
                Result.Logger.AddLog("RemoveRequest :", exc, LoggingLevel.ERROR);
                Utility.SetResultByException(result, Entity.Request, exc);
            }

            if(connection.State == ConnectionState.Open) {
                DateTime? processedThresholdDate = null;
                var transaction = connection.BeginTransaction();
                requestTableAdapter.Transaction = transaction;

                try {
                    // The status, the first target and that target's upper-position user are read
                    // before any decision. A null first target makes Value throw, and the catch
                    // handles it.
                    var state = requestTableAdapter.GetRequestStatus(requestID);
                    var firstTargetID = requestTableAdapter.GetFirstTargetID(requestID);
                    var upperUserID = UserUtil.GetUpperPositionUserID(firstTargetID.Value);
                    if(state == true) {
                        bool isRootPosition = false;
                        int? positionID = null;
                        // Outside customer service, the root check uses the actor's position when
                        // the actor is the first target's upper-position user, and the first
                        // target's position otherwise. For a customer-service call no position is
                        // looked up.
                        if(!fromCustomerService) {
                            if(upperUserID == actorID) {
                                positionID = UserUtil.GetPositionIDByUserID(actorID);
                                isRootPosition = UserUtil.IsRootPosition(positionID.Value);
                            } else {
                                positionID = UserUtil.GetPositionIDByUserID(firstTargetID.Value);
                                isRootPosition = UserUtil.IsRootPosition(positionID.Value);
                            }
                        }

                        if(fromCustomerService || isRootPosition) {
                            // result is replaced by the cancel result, and its Value is parsed as
                            // the reprocessing date. An empty or unparsable Value throws here, and
                            // the catch rolls back.
                            result = CancelApproveRequest(requestID, actorID, transaction);
                            if(result.IsSucceeded) {
                                processedThresholdDate = DateTime.Parse(result.Value);
                            }
                        } else {
                            // A request with status true is still deleted without root or
                            // customer-service rights, but its approval is not cancelled and no
                            // reprocessing follows.
                            result.IsSucceeded = true;
                        }
                    } else {
                        result.IsSucceeded = true;
                    }

                    if(result.IsSucceeded) {
                        // The delete and its log entry share the transaction, so the history check
                        // below can undo both.
                        requestTableAdapter.Delete(requestID);
                        LogClass.AddLog(actorID, LogAction.DeleteRequest, Entity.Request, requestID, transaction);

                        if(processedThresholdDate != null) {
                            // The history check runs only when a cancel returned a date. Without
                            // one, the delete commits below with no check.
                            if(UserUtil.CanUpdateHistory(processedThresholdDate.Value)) {
                                result.Value = requestID.ToString();
                                result.IsSucceeded = true;
                                transaction.Commit();
                                UserUtil.InvalidRequestProcess(requestID, processedThresholdDate.Value);
                            } else {
                                result.IsSucceeded = false;
                                result.ErrorType = ErrorType.HistoryModified;
                                transaction.Rollback();
                            }
                        } else {
                            result.Value = requestID.ToString();
                            result.IsSucceeded = true;
                            transaction.Commit();
                        }
                    } else {
                        transaction.Rollback();
                    }
                } catch(Exception exc) {
                    Result.Logger.AddLog("RemoveRequest :", exc, LoggingLevel.ERROR);
                    transaction.Rollback();
                    Utility.SetResultByException(result, Entity.Request, exc, out var isLogable);
                    if(isLogable) {
                        LogClass.AddLog(actorID, LogAction.DeleteRequestFailed, Entity.Request);
                    }
                } finally {
                    connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the target users of a request, office, work group or transport service. When a
        /// transaction is given, the adapter joins its connection and transaction, so it sees rows
        /// that transaction has written but not yet committed.
        /// </summary>
        private static List<RequestTargetInfo> GetRequestTargetInfo(int? requestID, int? officeID, int? workGroupID, int? transportServiceID, DateTime? startDate, DateTime? endDate, SqlTransaction tr = null) {
            var requestUserInfoTableAdapter = new RequestUserInfoTableAdapter();

            if(tr != null) {
                requestUserInfoTableAdapter.Connection = tr.Connection;
                requestUserInfoTableAdapter.Transaction = tr;
            }

            RequestDataSet.RequestUserInfoDataTable table;
            // Only the first non-null filter is used, in the order request, office, work group,
            // transport service. With no filter the result is an empty list.
            if(requestID != null) {
                // Target rows for a request are read as of today's date.
                table = requestUserInfoTableAdapter.GetRequestUserInfosByRequestID(requestID.Value, DateTime.Today);
            } else if(officeID != null) {
                // The office, work-group and transport lookups need startDate, and the office and
                // transport lookups also need endDate. A null date makes Value throw.
                table = requestUserInfoTableAdapter.GetRequestUserInfosByOfficeID(officeID.Value, startDate.Value, endDate.Value);
            } else if(workGroupID != null) {
                table = requestUserInfoTableAdapter.GetRequestUserInfosByWorkGroupID(workGroupID.Value, startDate.Value);
            } else if(transportServiceID != null) {
                table = requestUserInfoTableAdapter.GetRequestUserInfoByTransportServiceID(transportServiceID, startDate.Value, endDate.Value);
            } else {
                table = new RequestDataSet.RequestUserInfoDataTable();
            }

            // IsFloated is true only when ExpireDate is set and later than today. A row that
            // expires today, or has no ExpireDate, is not floated.
            return table.Select(n => new RequestTargetInfo {
                FirstName = n.FirstName,
                LastName = n.LastName,
                OfficeID = n.OfficeID,
                WorkGroupID = n.WorkGroupID,
                PersonelCode = n.PersonelCode,
                UserID = n.UserID,
                IsFloated = !n.IsExpireDateNull() && n.ExpireDate > DateTime.Today,
                Selected = n.Selected
            }).ToList();
        }

        /// <summary>
        /// Looks up targets by office, work group or transport service, outside any transaction. On
        /// any exception it returns a single entry with UserID -1 instead of throwing, which lets
        /// callers tell a failure apart from an empty result.
        /// </summary>
        public static List<RequestTargetInfo> GetRequestTargetInfo(int? officeID, int? workGroupID, int? transportServiceID, DateTime? startDate, DateTime? endDate) {
            var result = new List<RequestTargetInfo>();
            try {
                result = GetRequestTargetInfo(null, officeID, workGroupID, transportServiceID, startDate, endDate);
            } catch(Exception exc) {
                Result.Logger.AddLog("GetRequestTargetInfo :", exc, LoggingLevel.ERROR);
                result = new List<RequestTargetInfo>();
                result.Add(new RequestTargetInfo { UserID = -1 });
            }
            return result;
        }

        /// <summary>
        /// Reads a user's traffic rows for the period on the traffic adapter's own connection,
        /// keeping only ID, type and date. On any exception it returns a single entry with
        /// TrafficID -1; an empty list means there are no rows.
        /// </summary>
        public static List<Traffic> GetTraffics(int userID, DateTime startDate, DateTime endDate) {
            var traffics = new List<Traffic>();
            var requestTraffics = new TrafficTableAdapter();
            try {
                traffics = requestTraffics.GetTrafficByUserID(userID, endDate, startDate).Select(n => new Traffic {
                    TrafficID = n.TrafficID,
                    TrafficTypeID = n.TrafficeTypeID,
                    Date = n.Date
                }).ToList();
            } catch(Exception exc) {
                Result.Logger.AddLog("GetTraffics :", exc, LoggingLevel.ERROR);
                traffics = new List<Traffic>();
                traffics.Add(new Traffic { TrafficID = -1 });
            }
            return traffics;
        }

        /// <summary>
        /// Resets a request's status values and its verifier in one transaction. It commits only if
        /// history from the request's start date may still change, then invalidates processing from
        /// that date. It takes no RequestSync lock and makes no concurrency data check.
        /// </summary>
        public static Result CancelRevokeRequest(int requestID, int actorID) {
            var result = new Result();
            var requestTableAdapter = new RequestTableAdapter();
            var connection = requestTableAdapter.Connection;
            try {
                connection.Open();
            } catch(Exception exc) {
                Result.Logger.AddLog("CancelRevokeRequest :", exc, LoggingLevel.ERROR);
                Utility.SetResultByException(result, Entity.Request, exc);
            }

            if(connection.State == ConnectionState.Open) {
                var transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try {
                    requestTableAdapter.Transaction = transaction;

                    // The status update is given null for its first three values. If it changes
                    // zero rows the call fails as a race, and the failure is logged without the
                    // transaction, after the rollback.
                    if(requestTableAdapter.UpdateRequestStatus(null, null, null, actorID, requestID) == 0) {
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.RaceCondition;
                        transaction.Rollback();
                        LogClass.AddLog(actorID, LogAction.RevokeRejectFailed, Entity.Request, requestID);
                    } else {
                        requestTableAdapter.UpdateVerifier(requestID);
                        // The row is read back for its StartDate, which is used for both the
                        // history check and reprocessing. If no row comes back, First throws and
                        // the catch rolls back.
                        var row = requestTableAdapter.GetData(requestID).First();
                        if(UserUtil.CanUpdateHistory(row.StartDate)) {
                            // The log entry is written inside the transaction just before the
                            // commit, so it is kept only when the reset is kept.
                            LogClass.AddLog(actorID, LogAction.RevokeReject, Entity.Request, requestID, transaction);

                            result.IsSucceeded = true;
                            transaction.Commit();
                            UserUtil.InvalidRequestProcess(requestID, row.StartDate);
                        } else {
                            result.IsSucceeded = false;
                            result.ErrorType = ErrorType.HistoryModified;
                            transaction.Rollback();
                        }
                    }
                } catch(Exception exc) {
                    Result.Logger.AddLog("CancelRevokeRequest :", exc, LoggingLevel.ERROR);
                    result.IsSucceeded = false;
                    transaction.Rollback();
                    Utility.SetResultByException(result, Entity.Request, exc, out var isLogable);
                    if(isLogable) {
                        LogClass.AddLog(actorID, LogAction.RevokeRejectFailed, Entity.Request, null);
                    }
                } finally {
                    connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Revokes a request under RequestSync after the concurrency check. It writes each target's
        /// Selected flag, sets the status to false with the current time and the message, and
        /// commits if history from the start date may still change. The lock is released right
        /// after the commit, before reprocessing is invalidated.
        /// </summary>
        public static Result RevokeRequest(StatusInfo info, int actorID) {
            var syncIsLocked = false;
            var result = new Result();
            var requestTableAdapter = new RequestTableAdapter();
            var connection = requestTableAdapter.Connection;
            try {
            try {
                connection.Open();
            } catch(Exception exc) {
                Result.Logger.AddLog("RevokeRequest :", exc, LoggingLevel.ERROR);
                Utility.SetResultByException(result, Entity.Request, exc);
            }
            if(connection.State == ConnectionState.Open) {
                var transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try {
                    requestTableAdapter.Transaction = transaction;
                    Monitor.Enter(RequestSync);
                    syncIsLocked = true;
                    // If the concurrency check fails, nothing is written and the lock is released
                    // at once.
                    if(CheckConcurrency(info.RequestID, info.ConcurrencyData, requestTableAdapter)) {
                        result.ErrorType = ErrorType.RaceCondition;
                        transaction.Rollback();

                        Monitor.Exit(RequestSync);
                        syncIsLocked = false;
                    } else {
                        result.IsSucceeded = true;
                        // Every target row is updated even after one update fails. A single
                        // zero-row update marks the whole revoke as a race and skips the status
                        // update, and the rollback below undoes the target rows already written.
                        foreach(var item in info.Targets) {
                            if(requestTableAdapter.UpdateUserDetail(item.Selected, info.RequestID, item.UserID) == 0) {
                                result.IsSucceeded = false;
                                result.ErrorType = ErrorType.RaceCondition;
                            }
                        }

                        if(result.IsSucceeded) {
                            // The status is set to false with the current time, the message and
                            // the actor. Zero rows changed fails the revoke as a race.
                            if(requestTableAdapter.UpdateRequestStatus(false, DateTime.Now, info.Message, actorID, info.RequestID) == 0) {
                                result.IsSucceeded = false;
                                result.ErrorType = ErrorType.RaceCondition;
                            }
                        }
                        if(result.IsSucceeded) {
                            var row = requestTableAdapter.GetData(info.RequestID).First();
                            if(UserUtil.CanUpdateHistory(row.StartDate)) {
                                result.IsSucceeded = true;
                                LogClass.AddLog(actorID, LogAction.Revoke, Entity.Request, info.RequestID, transaction);
                                transaction.Commit();

                                // The lock is released before InvalidRequestProcess, so
                                // reprocessing runs outside it.
                                Monitor.Exit(RequestSync);
                                syncIsLocked = false;

                                UserUtil.InvalidRequestProcess(info.RequestID, row.StartDate);
                            } else {
                                result.IsSucceeded = false;
                                result.ErrorType = ErrorType.HistoryModified;
                                // On this path the lock stays held and is released by the check
                                // in the outer finally.
                                transaction.Rollback();
                            }
                        } else {
                            transaction.Rollback();
                            // The failure is logged without the transaction, after the rollback.
                            LogClass.AddLog(actorID, LogAction.RevokeFailed, Entity.Request, info.RequestID);
                        }
                    }
                } catch(Exception exc) {
                    // An exception rolls back and fills result from it. RevokeFailed is logged
                    // only when SetResultByException marks the error as loggable. If the lock is
                    // still held, the outer finally releases it.
                    Result.Logger.AddLog("RevokeRequest :", exc, LoggingLevel.ERROR);
                    result.IsSucceeded = false;
                    transaction.Rollback();
                    Utility.SetResultByException(result, Entity.Request, exc, out var isLogable);
                    if(isLogable) {
                        LogClass.AddLog(actorID, LogAction.RevokeFailed, Entity.Request, null);
                    }
                } finally {
                    connection.Close();
                }
            }

            } finally {
            if(syncIsLocked) {
                Monitor.Exit(RequestSync);
            }
            }
            return result;
        }
    }
}
