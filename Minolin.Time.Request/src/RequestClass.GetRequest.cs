using System;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.Time.Request
{
    /// <summary>
    /// کلاسی برای توابع مربوط به درخولست ها
    /// </summary>
    public static partial class RequestClass
    {
        /// <summary>
        /// Loads a single request with its attachment and target users, mapping nullable columns to
        /// nullable properties. Never throws; errors are logged.
        /// </summary>
        public static Request GetRequest(int requestID, System.Data.SqlClient.SqlTransaction tr = null)
        {

            var requestAdapter = new RequestDataSetTableAdapters.RequestTableAdapter();
            var requestDetailAdapter = new RequestDataSetTableAdapters.RequestUserDetailTableAdapter();
            Request request;

            try
            {
                if (tr != null)
                {
                    // When a transaction is given, both adapters must run on its connection and
                    // transaction, otherwise their reads would not see uncommitted changes made
                    // within it.
                    requestAdapter.Connection = requestDetailAdapter.Connection = tr.Connection;
                    requestAdapter.Transaction = requestDetailAdapter.Transaction = tr;
                }
                RequestDataSet.RequestDataTable q = requestAdapter.GetData(requestID);
                byte[] atachment = requestAdapter.GetRequestAttachment(requestID);
                Minolin.Time.Process.LawUtility lawUtilityOb = new Minolin.Time.Process.LawUtility(Minolin.Time.Process.LawType.Executive);

                // First() throws when no row matches requestID; that exception is caught below, so
                // a missing request also yields the -1 sentinel.
                request = (from n in q
                                   select new Request
                                   {
                                       Comment = n.IsCommentsNull() ? null : n.Comments,
                                       Duration = n.IsDurationNull() ? (int?)null : n.Duration,
                                       EndDate = n.IsEndDateNull() ? null : new DateTime?(n.EndDate),
                                       StartDate = n.IsStartDateNull() ? null : new DateTime?(n.StartDate),
                                       Month = (n.IsMonthNull() ? (byte?)null : n.Month),
                                       ObjectID = n.IsObjectIDNull() ? (long?)null : n.ObjectID,
                                       RequestDate = n.RequestDate,
                                       RequesterID = n.RequesterID,
                                       RequestID = n.RequestID,
                                       RequestTypeID = n.RequestTypeID,
                                       RequestSubTypeID = n.RequestSubTypeID,
                                       ConcurrencyData = n.IsConcurrencyDataNull() ? null : n.ConcurrencyData,
                                       TargetID = n.IsTargetIDNull() ? (int?)null : n.TargetID,
                                       VerifierID = n.IsVerifierIDNull() ? (int?)null : n.VerifierID,
                                       VerifyDate = n.IsRequestVerifyDateNull() ? null : new DateTime?(n.RequestVerifyDate),
                                       Attachment = atachment,
                                       RequestTargets = requestDetailAdapter.GetRequestDetail(requestID).Select(m => new RequestTarget { Selected = m.Selected, UserID = m.UserID }).ToList() //دوچندسته اطلنرات زیر مجموعه ی درخواست
                                   }
                                     ).First();

                #region مورد استفاده درواحد های آتی
                //جهت تصحیح اطلاعات کدهای ماموریت و مرخصی اداری در واحد مربوط به
                //نوع زیر مجموعه برای ماموریت اداری و ساعتی در یک واحد اشتباه در نظر گرفته شده است
                //و برای نمونه نوع زیر مجموعه 14 برابر روزانه و در واحد مربوط به ساعتی جز ماموریت های ساعتی در نظر گرفته شده 
                if (request.RequestTypeID == (byte)Request.RequestType.Mission && (lawUtilityOb.IsOtherDailyMision(request.RequestSubTypeID) || lawUtilityOb.IsOtherHourlyMission(request.RequestSubTypeID)))
                {
                    // Mission subtypes classed as other daily or other hourly missions are
                    // reported as administrative missions, so callers see MissionAdm rather than
                    // Mission for them.
                    request.RequestTypeID = (byte)Request.RequestType.MissionAdm;
                }

                //نوع زیر مجموعه برای ماموریت اداری و ساعتی در یک واحد اشتباه در نظر گرفته شده است
                //و برای نمونه نوع زیر مجموعه 14 برابر روزانه و در واحد مربوط به ساعتی جز ماموریت های ساعتی در نظر گرفته شده 
                if (request.RequestTypeID == (byte)Request.RequestType.Vacation && (lawUtilityOb.IsOtherDailyVacation(request.RequestSubTypeID) || lawUtilityOb.IsOtherHourlyVacation(request.RequestSubTypeID)))
                {
                    // Likewise, vacation subtypes classed as other daily or other hourly vacations
                    // are reported as official vacations.
                    request.RequestTypeID = (byte)Request.RequestType.OfficialVacation;
                }
                #endregion

                if (request.RequestTargets.Count > 0)
                {
                    // Target details are loaded only when the request has at least one target;
                    // otherwise RequestTargetInfos keeps its default value. The transaction is
                    // passed on so the lookup stays inside it.
                    request.RequestTargetInfos = RequestClass.GetRequestTargetInfo(requestID, null, null, null, null, null, tr: tr);
                }

            }
            catch (Exception ex)
            {
                Minolin.Time.Framework.Result.Logger.AddLog("GetRequest :", ex);
                // Failure is signalled by a sentinel instead of an exception: callers must check
                // for RequestID -1 with Comment "Nan" rather than null.
                return new Request { RequestID = -1, Comment = "Nan" };
            }
            return request;
        }

        /// <summary>
        /// Fetches request data by category and subtype, leaving every other filter unset and
        /// passing fixed values for the remaining flags.
        /// </summary>
        public static List<RequestData> GetRequestData(byte category, int? requestSubTypeID, int actorID)
        {
            return RequestClass.GetRequestData(category, requestSubTypeID, null, null, null, null, null, null, 0, true, false, actorID);
        }
    }
}
