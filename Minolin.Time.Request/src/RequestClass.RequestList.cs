/*
 * Builds the request list for one actor and one list category. It normalizes the personnel codes,
 * then chooses one or more table-adapter queries based on the category and on verifier mode. Their
 * rows are merged into a single RequestDataDataTable, and each distinct request becomes a
 * RequestData with its attachments, referrals, targets and revoke rights. Several categories widen
 * the search to every user under a position: for the employee role this starts at the root
 * position user's position, otherwise at the actor's own. Rows are grouped by RequestID after
 * merging, so overlapping queries give one entry per request, and any exception after parsing is
 * logged and replaced by a one-item list holding a marker entry.
 */
using Solmevel;
using static Minolin.Time.Framework.Result;
using Minolin.Time.General;
using Minolin.Time.Process;
using Minolin.Time.Setting;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.Time.Request
{
    public static partial class RequestClass
    {
        /// <summary>
        /// Returns the requests for the given category, filtered by subtype, personnel codes, work
        /// group, office and date range. A category that matches no case, including null, falls to
        /// the default branch, which merges the history, permission, task-mission and group
        /// queries. Categories that need the target to match the actor, or need a delegating user,
        /// return an empty list when that condition fails. Example: MyPermission with
        /// targetPersonelCode set to another user's code leaves requestData null and returns an
        /// empty list.
        /// </summary>
        public static List<RequestData> GetRequestData(byte? category, int? requestSubTypeID, string targetPersonelCode, string requesterPersonelCode, int? targetWorkGroupID,
           int? targetOfficeID, DateTime? startDate, DateTime? endDate, byte state, bool isVerify, bool hasAllChild, int actorID)
        {
            // The first adapter runs every list query and the attachment check. The second loads
            // referrals and the third loads request targets, both once per request in the
            // conversion loop.
            RequestDataSetTableAdapters.RequestDataTableAdapter adapter = new RequestDataSetTableAdapters.RequestDataTableAdapter();
            RequestDataSetTableAdapters.ReferDataTableAdapter adapter1 = new RequestDataSetTableAdapters.ReferDataTableAdapter();
            RequestDataSetTableAdapters.RequestTargetDataTableAdapter adapter2 = new RequestDataSetTableAdapters.RequestTargetDataTableAdapter();

            List<RequestData> list;
            // The actor's role decides two things below: whether child lookups start at the root
            // position user, and whether CanRevoke is granted unconditionally.
            var actorRoleID = UserUtil.GetRoleIDByUserID(actorID);
            // Stays null when no target code is given, and whenever the lookup yields null.
            // Several branches test it against actorID, and a lifted comparison of null with an
            // int is false.
            int? targetUserID = null;
            int? employeeRootActorID = null;
            if (!string.IsNullOrEmpty(targetPersonelCode))
            {
                // Codes are parsed as numbers and left-padded with zeros to the configured length,
                // so a length of 8 turns "123" or "0123" into "00000123". A non-numeric code
                // throws here, before the try block, so the exception reaches the caller instead
                // of producing the marker entry.
                targetPersonelCode = long.Parse(targetPersonelCode).ToString("D" + TimeSettings.Instance.MaxPersonelCodeLength);
                targetUserID = UserUtil.GetUserIDByPersonelCode(targetPersonelCode);
            }
            if (!string.IsNullOrEmpty(requesterPersonelCode))
                requesterPersonelCode = long.Parse(requesterPersonelCode).ToString("D" + TimeSettings.Instance.MaxPersonelCodeLength);

            if (actorRoleID == 4)//employee
            {
                // For the employee role, child-user expansion starts from the root position user's
                // position instead of the actor's own.
                employeeRootActorID = UserUtil.GetRootPositionUserID();
            }

            // Stays null when a branch's conditions are not met; after the switch, null becomes an
            // empty list.
            RequestDataSet.RequestDataDataTable requestData = null;

            try
            {
                switch (category)
                {
                    case (byte)RequestListCategory.RequestPendingForVerification:
                        // In choice-verifier mode the pending list is loaded by target. The
                        // actor's own rows come first, then rows for every user that the UserID
                        // adapter returns for the actor are merged in.
                        if (TimeSettings.Instance.IsChoiceVerifierMode)
                        {
                            requestData = adapter.GetDataByTarget(requestSubTypeID, actorID);
                            foreach (var user in new RequestDataSetTableAdapters.UserIDTableAdapter().GetData(actorID))
                            {
                                requestData.Merge(adapter.GetDataByTarget(requestSubTypeID, user.UserID));
                            }
                        }
                        else
                        {
                            // Otherwise the filtered query runs with today's date, once for the
                            // actor and once for each user from the UserID adapter.
                            requestData = adapter.GetData3(requestSubTypeID, actorID, requesterPersonelCode, targetPersonelCode, targetWorkGroupID, targetOfficeID, DateTime.Today);
                            foreach (var user in new RequestDataSetTableAdapters.UserIDTableAdapter().GetData(actorID))
                            {
                                requestData.Merge(adapter.GetData3(requestSubTypeID, user.UserID, requesterPersonelCode, targetPersonelCode, targetWorkGroupID, targetOfficeID, DateTime.Today));
                            }
                        }
                        break;

                    case (byte)RequestListCategory.RequestPendingForVerificationByVerifier:
                        // Only the actor and subtype are passed, so the personnel, group, office
                        // and date filters do not apply to this category.
                        requestData = adapter.GetData4(actorID, requestSubTypeID);
                        break;

                    case (byte)RequestListCategory.MyRequestsHistory:
                    case (byte)RequestListCategory.ApprovedRequestsHistory:
                    case (byte)RequestListCategory.RejectedRequestsHistory:
                        // Maps the category to a three-state status filter: rejected gives false,
                        // approved gives true, and my-requests history gives null.
                        bool? status = (category == (byte)RequestListCategory.RejectedRequestsHistory ? false : (category == (byte)RequestListCategory.ApprovedRequestsHistory ? (bool?)true : null));
                        if (TimeSettings.Instance.IsChoiceVerifierMode)
                        {
                            // Choice-verifier mode loads the actor's rows with the by-target
                            // query, but the child loop below still uses the plain query for each
                            // child.
                            requestData = adapter.GetData5Or7Or8ByTarget(status, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, actorID, DateTime.Today);
                            // Only the approved and rejected histories expand to child users, and
                            // only when hasAllChild is set.
                            if (category != (byte)RequestListCategory.MyRequestsHistory && hasAllChild)
                            {
                                List<int> userIDs;
                                // The child list comes from the root position user when the actor
                                // has the employee role, otherwise from the actor's position. A
                                // null position makes .Value throw, and the catch then returns the
                                // marker entry.
                                if (employeeRootActorID != null)
                                {
                                    var positionID = UserUtil.GetPositionIDByUserID(employeeRootActorID.Value);
                                    userIDs = GetAllChildUserIDs(positionID.Value);
                                }
                                else
                                {
                                    var positionID = UserUtil.GetPositionIDByUserID(actorID);
                                    userIDs = GetAllChildUserIDs(positionID.Value);
                                }
                                // A resolved target user is removed from the child list, so the
                                // loop below does not query that user as a child.
                                if (targetUserID != null)
                                    userIDs.RemoveBy(n => n == targetUserID.Value);

                                foreach (var user in userIDs)
                                {
                                    requestData.Merge(adapter.GetData5or7or8(status, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, user, DateTime.Today));
                                }
                            }
                        }
                        else
                        {
                            // Same flow as the choice-verifier branch, but the actor's rows also
                            // come from the plain query.
                            requestData = adapter.GetData5or7or8(status, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, actorID, DateTime.Today);
                            if (category != (byte)RequestListCategory.MyRequestsHistory && hasAllChild)
                            {
                                List<int> userIDs;
                                if (employeeRootActorID != null)
                                {
                                    var positionID = UserUtil.GetPositionIDByUserID(employeeRootActorID.Value);
                                    userIDs = GetAllChildUserIDs(positionID.Value);
                                }
                                else
                                {
                                    var positionID = UserUtil.GetPositionIDByUserID(actorID);
                                    userIDs = GetAllChildUserIDs(positionID.Value);
                                }
                                if (targetUserID != null)
                                    userIDs.RemoveBy(n => n == targetUserID.Value);

                                foreach (var user in userIDs)
                                {
                                    requestData.Merge(adapter.GetData5or7or8(status, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, user, DateTime.Today));
                                }
                            }
                        }
                        break;

                    case (byte)RequestListCategory.RequestPendingForVerificationByDeputy:
                        // Finds the user who delegated to the actor; when there is none,
                        // requestData stays null and the result is empty.
                        var userIDDelegatedToMe = UserUtil.GetUserIDDelegatedToMe(actorID);
                        if (userIDDelegatedToMe != null)
                        {
                            // Runs the two pending-list queries used by the verifier categories
                            // for the delegating user and merges their rows.
                            requestData = adapter.GetData4(userIDDelegatedToMe.Value, requestSubTypeID);
                            requestData.Merge(adapter.GetData3(requestSubTypeID, userIDDelegatedToMe.Value, requesterPersonelCode, targetPersonelCode, targetWorkGroupID, targetOfficeID, DateTime.Today));
                        }
                        break;

                    case (byte)RequestListCategory.MyPermission:
                        // With a target code, rows load only when the code resolves to the actor,
                        // so an unresolved or foreign code leaves the result empty. The true flag
                        // passed to GetData10or11 is what separates this category from
                        // MyTaskmissionRequest.
                        if (!string.IsNullOrEmpty(targetPersonelCode))
                        {
                            if (targetUserID == actorID)
                            {
                                requestData = adapter.GetData10or11(requestSubTypeID, true, actorID, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today);
                            }
                        }
                        else
                        {
                            requestData = adapter.GetData10or11(requestSubTypeID, true, actorID, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today);
                        }
                        break;

                    case (byte)RequestListCategory.MyTaskmissionRequest:
                        // Same target rule as MyPermission, with the flag set to false.
                        if (!string.IsNullOrEmpty(targetPersonelCode))
                        {
                            if (targetUserID == actorID)
                            {
                                requestData = adapter.GetData10or11(requestSubTypeID, false, actorID, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today);
                            }
                        }
                        else
                        {
                            requestData = adapter.GetData10or11(requestSubTypeID, false, actorID, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today);
                        }
                        break;

                    case (byte)RequestListCategory.MyGroupRequest:
                        // Same target rule as above, applied to the actor's group requests.
                        if (!string.IsNullOrEmpty(targetPersonelCode))
                        {
                            if (targetUserID == actorID)
                            {
                                requestData = adapter.GetData12(actorID, requestSubTypeID, startDate, endDate, requesterPersonelCode);
                            }
                        }
                        else
                        {
                            requestData = adapter.GetData12(actorID, requestSubTypeID, startDate, endDate, requesterPersonelCode);
                        }

                        // Expansion runs when no target code was given, or when the code resolved
                        // to any user, not only the actor.
                        if (hasAllChild && (string.IsNullOrEmpty(targetPersonelCode) || targetUserID != null))
                        {
                            // Merge needs a table instance, so an empty one is created when the
                            // target did not match the actor.
                            if (requestData == null)
                                requestData = new RequestDataSet.RequestDataDataTable();
                            List<int> userIDs;
                            if (employeeRootActorID != null)
                            {
                                var positionID = UserUtil.GetPositionIDByUserID(employeeRootActorID.Value);
                                userIDs = GetAllChildUserIDs(positionID.Value);
                            }
                            else
                            {
                                var positionID = UserUtil.GetPositionIDByUserID(actorID);
                                userIDs = GetAllChildUserIDs(positionID.Value);
                            }
                            // Here every child except the target is removed, so a resolved target
                            // narrows the loop to that one user; if the target is not under the
                            // position, nothing is merged.
                            if (targetUserID != null)
                                userIDs.RemoveBy(n => n != targetUserID.Value);

                            foreach (var user in userIDs)
                            {
                                requestData.Merge(adapter.GetData12(user, requestSubTypeID, startDate, endDate, requesterPersonelCode));
                            }
                        }
                        break;

                    case (byte)RequestListCategory.MySigning:
                        // A resolved target gives GetData33 rows, with the actor as the second
                        // argument only when the target is the actor, otherwise null. An
                        // unresolved code leaves requestData null at this point.
                        if (!string.IsNullOrEmpty(targetPersonelCode))
                        {
                            if (targetUserID != null)
                            {
                                if (targetUserID == actorID)
                                {
                                    requestData = adapter.GetData33(requestSubTypeID, actorID, targetUserID.Value);
                                }
                                else
                                {
                                    requestData = adapter.GetData33(requestSubTypeID, null, targetUserID.Value);
                                }
                            }
                        }
                        else
                            requestData = adapter.GetData3(requestSubTypeID, actorID, requesterPersonelCode, targetPersonelCode, targetWorkGroupID, targetOfficeID, DateTime.Today);

                        // Expansion runs with no target code, or with a resolved target other than
                        // the actor.
                        if (hasAllChild && (string.IsNullOrEmpty(targetPersonelCode) || (targetUserID != null && targetUserID.Value != actorID)))
                        {
                            if (requestData == null)
                                requestData = new RequestDataSet.RequestDataDataTable();
                            // A resolved target gets one more GetData33 query, this time with the
                            // actor as the second argument, merged into the rows loaded above.
                            if (targetUserID != null)
                            {
                                var parentID = UserUtil.GetUpperPositionUserID(targetUserID.Value);
                                requestData.Merge(adapter.GetData33(requestSubTypeID, actorID, targetUserID.Value));
                            }
                            else
                            {
                                List<int> userIDs;
                                if (employeeRootActorID != null)
                                {
                                    var positionID = UserUtil.GetPositionIDByUserID(employeeRootActorID.Value);
                                    userIDs = GetAllChildUserIDs(positionID.Value);
                                }
                                else
                                {
                                    var positionID = UserUtil.GetPositionIDByUserID(actorID);
                                    userIDs = GetAllChildUserIDs(positionID.Value);
                                }

                                // With no target, the filtered pending query runs for every child
                                // user.
                                foreach (var user in userIDs)
                                {
                                    requestData.Merge(adapter.GetData3(requestSubTypeID, user, requesterPersonelCode, targetPersonelCode, targetWorkGroupID, targetOfficeID, DateTime.Today));
                                }
                            }
                        }

                        break;

                    default:
                        // Combines the history for all three status values with group requests
                        // and, under the conditions below, permission and task-mission rows.
                        if (TimeSettings.Instance.IsChoiceVerifierMode)
                        {
                            requestData = adapter.GetData5Or7Or8ByTarget(null, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, actorID, DateTime.Today);//my requests history
                            requestData.Merge(adapter.GetData5Or7Or8ByTarget(true, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, actorID, DateTime.Today));//my approved requests history
                            requestData.Merge(adapter.GetData5Or7Or8ByTarget(false, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, actorID, DateTime.Today));//my rejected requests history
                            // In this mode permission and task-mission rows are added only when
                            // the target resolves to the actor. With no target code, targetUserID
                            // is null, so they are skipped.
                            if (targetUserID == actorID)
                            {
                                requestData.Merge(adapter.GetData10or11(requestSubTypeID, true, actorID, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today));
                                requestData.Merge(adapter.GetData10or11(requestSubTypeID, false, actorID, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today));
                            }
                            requestData.Merge(adapter.GetData12(actorID, requestSubTypeID, startDate, endDate, requesterPersonelCode));
                        }
                        else
                        {
                            requestData = adapter.GetData5or7or8(null, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, actorID, DateTime.Today);//my requests history
                            requestData.Merge(adapter.GetData5or7or8(true, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, actorID, DateTime.Today));//my approved requests history
                            requestData.Merge(adapter.GetData5or7or8(false, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, actorID, DateTime.Today));//my rejected requests history
                            // The plain mode also adds them when there is no target code. For a
                            // target equal to the actor it adds the filtered pending rows too.
                            if (string.IsNullOrEmpty(targetPersonelCode))
                            {
                                requestData.Merge(adapter.GetData10or11(requestSubTypeID, true, actorID, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today));
                                requestData.Merge(adapter.GetData10or11(requestSubTypeID, false, actorID, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today));
                            }
                            else if (targetUserID == actorID)
                            {
                                requestData.Merge(adapter.GetData10or11(requestSubTypeID, true, actorID, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today));
                                requestData.Merge(adapter.GetData10or11(requestSubTypeID, false, actorID, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today));
                                requestData.Merge(adapter.GetData3(requestSubTypeID, actorID, requesterPersonelCode, targetPersonelCode, targetWorkGroupID, targetOfficeID, DateTime.Today));
                            }
                            requestData.Merge(adapter.GetData12(actorID, requestSubTypeID, startDate, endDate, requesterPersonelCode));
                        }
                        // Same expansion condition as MyGroupRequest; here requestData is already
                        // set by the queries above.
                        if (hasAllChild && (string.IsNullOrEmpty(targetPersonelCode) || targetUserID != null))
                        {
                            List<int> userIDs;
                            if (employeeRootActorID != null)
                            {
                                var positionID = UserUtil.GetPositionIDByUserID(employeeRootActorID.Value);
                                userIDs = GetAllChildUserIDs(positionID.Value);
                            }
                            else
                            {
                                var positionID = UserUtil.GetPositionIDByUserID(actorID);
                                userIDs = GetAllChildUserIDs(positionID.Value);
                            }
                            // A resolved target narrows the child list to that user and adds the
                            // target's GetData33 rows with a null second argument.
                            if (targetUserID != null)
                            {
                                userIDs.RemoveBy(n => n != targetUserID.Value);
                                requestData.Merge(adapter.GetData33(requestSubTypeID, null, targetUserID.Value));
                            }

                            // Runs six queries per child user: three history statuses, group,
                            // permission and task mission. A seventh, the filtered pending list,
                            // runs only when no target was resolved. The number of queries
                            // therefore grows with the size of the subtree.
                            foreach (var user in userIDs)
                            {
                                requestData.Merge(adapter.GetData5or7or8(null, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, user, DateTime.Today));//my requests history
                                requestData.Merge(adapter.GetData5or7or8(true, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, user, DateTime.Today));//my approved requests history
                                requestData.Merge(adapter.GetData5or7or8(false, targetPersonelCode, requesterPersonelCode, targetWorkGroupID, targetOfficeID, requestSubTypeID, startDate, endDate, user, DateTime.Today));//my rejected requests history
                                requestData.Merge(adapter.GetData12(user, requestSubTypeID, startDate, endDate, requesterPersonelCode));
                                requestData.Merge(adapter.GetData10or11(requestSubTypeID, true, user, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today));
                                requestData.Merge(adapter.GetData10or11(requestSubTypeID, false, user, startDate, endDate, requesterPersonelCode, targetWorkGroupID, targetOfficeID, targetPersonelCode, DateTime.Today));
                                if (targetUserID == null)
                                    requestData.Merge(adapter.GetData3(requestSubTypeID, user, requesterPersonelCode, targetPersonelCode, targetWorkGroupID, targetOfficeID, DateTime.Today));
                            }
                        }
                        break;
                }

                if (requestData != null)
                {
                    // Created once and reused to classify each row's subtype.
                    var workhourLawUtility = new LawUtility(LawType.Workhour);
                    list = new List<RequestData>();

                    // When startDate is given, rows with a null or earlier StartDate are dropped,
                    // so the date filter is applied again after the queries. Grouping by RequestID
                    // collapses duplicates from overlapping queries, and the first row of each
                    // group supplies the fields. Example: a request returned by both a history
                    // query and a group query yields one entry.
                    foreach (var _r in requestData.Where(n => !startDate.HasValue || (!n.IsStartDateNull() && n.StartDate >= startDate)).GroupBy(n => n.RequestID))
                    {
                        var row = _r.First();
                        var data = new RequestData();
                        // One attachment check per request; only a returned value of 1 counts as
                        // having an attachment.
                        data.HasAttachment = adapter.CheckHasAttachment(row.RequestID) == 1;
                        // Nullable columns are read through their Is...Null checks, since reading
                        // a null column on a typed DataSet row throws.
                        data.ConcurrencyData = row.IsConcurrencyDataNull() ? null : row.ConcurrencyData;
                        data.Comment = row.IsCommentsNull() ? null : row.Comments;
                        data.Duration = row.IsDurationNull() ? (int?)null : row.Duration;
                        data.EndDate = row.IsEndDateNull() ? (DateTime?)null : row.EndDate;
                        data.StartDate = row.IsStartDateNull() ? (DateTime?)null : row.StartDate;
                        data.Month = row.IsMonthNull() ? (byte?)null : row.Month;
                        data.ObjectID = row.IsObjectIDNull() ? (long?)null : row.ObjectID;
                        data.RequestDate = row.RequestDate;
                        data.RequestID = row.RequestID;
                        // Two combinations of stored request type and subtype, as classified by
                        // the workhour law utility, are reported under other request types; every
                        // other row keeps its stored type.
                        if (row.RequestTypeID == (int)Process.RequestType.Hourly && (workhourLawUtility.IsOtherDailyMision(row.RequestSubTypeID) || workhourLawUtility.IsOtherHourlyMission(row.RequestSubTypeID)))
                        {
                            data.RequestTypeID = (int)Process.RequestType.OtherDailyVacationRequest;
                        }
                        else if (row.RequestTypeID == (int)Process.RequestType.Daily && (workhourLawUtility.IsOtherDailyVacation(row.RequestSubTypeID) || workhourLawUtility.IsOtherHourlyVacation(row.RequestSubTypeID)))
                        {
                            data.RequestTypeID = (int)Process.RequestType.OtherDailyMissionRequest;
                        }
                        else
                        {
                            data.RequestTypeID = row.RequestTypeID;
                        }
                        data.RequestSubTypeID = row.RequestSubTypeID;
                        data.TrafficDate = row.IsTrafficDateNull() ? (DateTime?)null : row.TrafficDate;
                        data.TrafficTypeID = row.IsTrafficeTypeIDNull() ? (byte?)null : row.TrafficeTypeID;
                        data.Office = row.IsOfficeNull() ? null : row.Office;
                        data.TransportService = row.IsTransportServiceNameNull() ? null : row.TransportServiceName;
                        data.WorkGroup = row.IsWorkGroupNameNull() ? null : row.WorkGroupName;
                        data.FullName = row.FullName;
                        data.PersonelCode = row.PersonelCode;
                        data.IsGroup = row.IsGroup;
                        data.VerifierFullName = row.IsVerifierFullNameNull() ? null : row.VerifierFullName;
                        data.RequestStatus = row.IsStatusNull() ? (bool?)null : row.Status;
                        data.VerifyDate = row.IsRequestVerifyDateNull() ? (DateTime?)null : row.RequestVerifyDate;
                        // A missing verify description becomes an empty string, unlike the other
                        // text fields, which become null.
                        data.VerifyDescription = row.IsRequestVerifyDescriptionNull() ? string.Empty : row.RequestVerifyDescription;
                        // The referral and target lists each take one more query per request.
                        // Their results feed the revoke check and the shift lookup below.
                        data.ReferDatas = adapter1.GetReferData(row.RequestID).Select(m => new ReferData()
                        {
                            RefereeName = m.RefereeName,
                            Description = m.IsMessageNull() ? null : m.Message,
                            ReferDate = m.ReferDateTime
                        }).ToList();
                        data.RequestTargets = adapter2.GetRequestTargetData(row.RequestID, DateTime.Today).Select(m => new RequestTargetData()
                        {
                            FullName = m.FullName,
                            Office = m.Office,
                            PersonelCode = m.PersonelCode,
                            Selected = m.Selected,
                            UserID = m.UserID,
                            WorkGroup = m.WorkGroupName,
                            Image = m.IsThumbImageNull() ? null : m.ThumbImage
                        }).ToList();
                        // Verification views also get traffic shift items for the first target
                        // user, over a date range derived from the request dates. An empty target
                        // list makes index 0 throw, which the catch turns into the marker entry.
                        if (isVerify)
                        {
                            if (data.StartDate != null && data.EndDate != null)
                            {
                                // An end time of exactly midnight is treated as a multi-day
                                // request, so the range ends on the end date; otherwise it ends
                                // the day after. Example: 08:00 to 10:00 on one day gives that
                                // date through the next day.
                                if (data.EndDate.Value.TimeOfDay == TimeSpan.Zero)//several days request
                                {
                                    data.TrafficShiftItems = GetTrafficShiftItems(data.RequestTargets[0].UserID, data.StartDate.Value.Date, data.EndDate.Value.Date);
                                }
                                else//several hours request
                                {
                                    data.TrafficShiftItems = GetTrafficShiftItems(data.RequestTargets[0].UserID, data.StartDate.Value.Date, data.EndDate.Value.Date.AddDays(1));
                                }
                            }
                            else if (data.StartDate != null && data.EndDate == null)//other hourly request
                            {
                                // With only a start date, the range is the one day from that date.
                                data.TrafficShiftItems = GetTrafficShiftItems(data.RequestTargets[0].UserID, data.StartDate.Value.Date, data.StartDate.Value.Date.AddDays(1));
                            }
                            else if (data.StartDate == null && data.EndDate != null)
                            {
                                // With only an end date, the range is the one day from that date;
                                // with neither date, no shift items are set.
                                data.TrafficShiftItems = GetTrafficShiftItems(data.RequestTargets[0].UserID, data.EndDate.Value.Date, data.EndDate.Value.Date.AddDays(1));
                            }
                        }
                        // This branch applies when the row has a verifier or any referral.
                        if (!row.IsVerifierIDNull() || data.ReferDatas.Count > 0)
                        {
                            // The employee role can always revoke; other roles can revoke only as
                            // the recorded verifier.
                            if (actorRoleID != null && actorRoleID == 4)//employee
                            {
                                data.CanRevoke = true;
                            }
                            else
                            {
                                // When VerifierID is null but referrals exist, CanRevoke is false.
                                data.CanRevoke = !row.IsVerifierIDNull() && row.VerifierID == actorID;
                            }
                        }
                        else
                        {
                            // With no verifier and no referrals, only the employee role gets
                            // CanRevoke; for other roles it is not assigned here.
                            if (actorRoleID != null && actorRoleID == 4)//employee
                            {
                                data.CanRevoke = true;
                            }
                        }
                        list.Add(data);
                    }
                }
                else
                {
                    // A null table means no branch loaded rows, so the result is an empty list
                    // rather than null.
                    list = new List<RequestData>();
                }
            }
            catch (Exception ex)
            {
                // Failures during querying or conversion are logged at fatal level, and any partly
                // built list is discarded.
                Framework.Result.Logger.AddLog("GetRequestData :", ex, LoggingLevel.Fatal);
                list = new List<RequestData>();
                // Callers can spot the failure by a single entry with RequestID -1.
                list.Add(new RequestData()
                {
                    RequestID = -1,
                    Comment = "Nan"
                });
            }
            return list;
        }
    }
}
