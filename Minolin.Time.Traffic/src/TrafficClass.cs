using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Traffic.TrafficDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Minolin.Time.Traffic
{
    /// <summary>
    /// Stores the punches that terminals, operators and imports bring in. A person has at most one
    /// punch a minute: a second one at the same time is a duplicate.
    /// </summary>
    public static partial class TrafficClass
    {
        /// <summary>
        /// A new connection to the Time database for callers that store a batch of punches in one
        /// transaction.
        /// </summary>
        public static SqlConnection GetConnection()
        {
            return new SqlConnection(new TrafficTableAdapter().Connection.ConnectionString);
        }

        /// <summary>
        /// True when the person (personnel code as the terminal sends it) already has a punch at
        /// that time, false when not or when nobody has the code, null when the database fails.
        /// </summary>
        public static bool? CheckDuplicateTraffic(string personelCode, DateTime date, SqlTransaction tr = null)
        {
            try
            {
                var userID = UserUtil.GetUserIDByPersonelCode(personelCode);
                if (!userID.HasValue)
                    return false;
                var adapter = new TrafficTableAdapter();
                if (tr != null)
                {
                    adapter.Connection = tr.Connection;
                    adapter.Transaction = tr;
                }
                return adapter.GetTrafficCount(userID.Value, date) > 0;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("CheckDuplicateTraffic :", ex);
                return null;
            }
        }

        /// <summary>
        /// Stores a punch from a terminal; false when it is a duplicate or the database fails.
        /// </summary>
        public static bool AddTraffic(Traffic traffic, SqlTransaction tr = null)
        {
            try
            {
                var adapter = new TrafficTableAdapter();
                if (tr != null)
                {
                    adapter.Connection = tr.Connection;
                    adapter.Transaction = tr;
                }
                if (adapter.GetTrafficCount(traffic.UserID, traffic.Date) > 0)
                    return false;
                traffic.TrafficID = adapter.InsertTraffic(traffic.UserID, traffic.DeviceID, traffic.Date, traffic.TrafficTypeID, traffic.TrafficTypeCode, traffic.Image);
                return true;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddTraffic :", ex);
                return false;
            }
        }

        /// <summary>
        /// An operator's punch for a person: logged, and the person's processed days from its date
        /// on are processed again.
        /// </summary>
        public static Result AddTraffic(Traffic traffic, int actorID)
        {
            var result = new Result();
            if (!UserUtil.CanUpdateHistory(traffic.Date))
            {
                result.ErrorType = ErrorType.CannotUpdateHistory;
                return result;
            }
            var adapter = new TrafficTableAdapter();
            var connection = adapter.Connection;
            try
            {
                connection.Open();
                var tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                adapter.Transaction = tr;
                try
                {
                    if (adapter.GetTrafficCount(traffic.UserID, traffic.Date) > 0)
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.DuplicatedTraffic;
                        return result;
                    }
                    traffic.TrafficID = adapter.InsertTraffic(traffic.UserID, traffic.DeviceID, traffic.Date, traffic.TrafficTypeID, traffic.TrafficTypeCode, traffic.Image);
                    LogClass.AddLog(actorID, LogAction.Add, Entity.Traffic, (int)traffic.TrafficID, tr);
                    tr.Commit();
                    result.Value = traffic.TrafficID.ToString();
                    result.IsSucceeded = true;
                }
                catch
                {
                    tr.Rollback();
                    throw;
                }
            }
            catch (Exception ex)
            {
                bool isLogable;
                result.SetResultByException(Entity.Traffic, ex, out isLogable);
                if (isLogable)
                    LogClass.AddLog(actorID, LogAction.AddFailed, Entity.Traffic, null);
            }
            finally
            {
                connection.Close();
            }
            if (result.IsSucceeded && traffic.Date.Date < DateTime.Today)
                UserUtil.InvalidUserProcess(traffic.UserID, traffic.Date, null, "AddTraffic");
            return result;
        }

        /// <summary>
        /// Stores one imported punch; the personnel code must name a person.
        /// </summary>
        public static Result AddTraffic(TrafficImport traffic)
        {
            return Import(new List<TrafficImport> { traffic }, null);
        }

        /// <summary>
        /// Stores imported punches all together or not at all. A row whose personnel code names
        /// nobody (UserNotFound) or that is already stored (DuplicatedTraffic) stops the import,
        /// and the result's Value is that row's ID.
        /// </summary>
        public static Result AddTraffics(List<TrafficImport> traffics, int actorID)
        {
            return Import(traffics, actorID);
        }

        private static Result Import(List<TrafficImport> traffics, int? actorID)
        {
            var result = new Result();
            var adapter = new TrafficTableAdapter();
            var connection = adapter.Connection;
            var users = new Dictionary<int, DateTime>();
            try
            {
                connection.Open();
                var tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                adapter.Transaction = tr;
                try
                {
                    foreach (var item in traffics)
                    {
                        var userID = UserUtil.GetUserIDByPersonelCode(item.PersonelCode);
                        ErrorType? error = null;
                        if (!userID.HasValue)
                            error = ErrorType.UserNotFound;
                        else if (!UserUtil.CanUpdateHistory(item.TrafficDateTime))
                            error = ErrorType.CannotUpdateHistory;
                        else if (adapter.GetTrafficCount(userID.Value, item.TrafficDateTime) > 0)
                            error = ErrorType.DuplicatedTraffic;
                        if (error.HasValue)
                        {
                            tr.Rollback();
                            result.ErrorType = error.Value;
                            result.Value = item.ID.ToString();
                            return result;
                        }
                        adapter.InsertTraffic(userID.Value, item.DeviceID > 0 ? item.DeviceID : (int?)null, item.TrafficDateTime, item.TrafficTypeID, null, null);
                        DateTime first;
                        if (!users.TryGetValue(userID.Value, out first) || item.TrafficDateTime < first)
                            users[userID.Value] = item.TrafficDateTime;
                    }
                    if (actorID.HasValue)
                        LogClass.AddLog(actorID.Value, LogAction.Insert, Entity.Traffic, null, tr);
                    tr.Commit();
                    result.IsSucceeded = true;
                }
                catch
                {
                    tr.Rollback();
                    throw;
                }
            }
            catch (Exception ex)
            {
                result.SetResultByException(Entity.Traffic, ex);
            }
            finally
            {
                connection.Close();
            }
            if (result.IsSucceeded)
            {
                foreach (var user in users.Where(n => n.Value.Date < DateTime.Today))
                    UserUtil.InvalidUserProcess(user.Key, user.Value, null, "AddTraffics");
            }
            return result;
        }

        /// <summary>
        /// The person's punches from start to end (exclusive) in the import form; a single entry
        /// with ID -1 when the query fails.
        /// </summary>
        public static List<TrafficImport> GetUserAllTraffics(int userID, DateTime start, DateTime end)
        {
            try
            {
                return new TrafficTableAdapter().GetTrafficByUserIDAndDateRange(userID, start, end).Select(n => new TrafficImport
                {
                    ID = (int)n.TrafficID,
                    PersonelCode = n.PersonelCode,
                    DeviceID = n.IsDeviceIDNull() ? 0 : n.DeviceID,
                    TrafficDateTime = n.Date,
                    TrafficTypeID = n.TrafficeTypeID
                }).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetUserAllTraffics :", ex);
                return new List<TrafficImport> { new TrafficImport { ID = -1 } };
            }
        }
    }
}
