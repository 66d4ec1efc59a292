/*
 * Reads and writes announcements through typed table adapters and turns their rows into plain
 * objects for callers. Read methods pick their adapter query by the caller's role and a status
 * byte. On any exception they log it and return a sentinel value (ID -1, title "Nan", or count -1)
 * instead of throwing. Add and edit share one connection between the announcement and target
 * adapters, so the main row, its targets and the action log commit or roll back together. They
 * also hold a static lock across the title duplicate check and the main row write. Removal follows
 * the same transaction pattern without the lock.
 */
namespace Minolin.Time.Organization
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Threading;
    using Framework;
    using General;
    using Log;

    public static class AnnouncementClass
    {
        /// <summary>
        /// Lock object shared by every add and edit call in this process; it serializes their title
        /// duplicate check and main row write.
        /// </summary>
        private static readonly object AnnouncementAsync = new();

        /// <summary>
        /// Gathers the announcements currently shown to the actor from four queries (global,
        /// office, organization, work group) into one table, then maps each row to a
        /// CurrentAnnouncement whose TargetName comes from the row's Name column.
        /// </summary>
        public static List<CurrentAnnouncement> GetCurrentAnnouncementInfoes(int actorID)
        {
            // ClearBeforeFill is false, so each Fill below appends its rows to the same table
            // instead of replacing what the previous Fill loaded; with true, only the work group
            // rows would remain.
            AnnouncementDataSetTableAdapters.CurrentAnnouncementsTableAdapter currentAnnouncementsTableAdapter = new()
            {
                ClearBeforeFill = false
            };

            List<CurrentAnnouncement> currentAnnouncementInfo = new();

            AnnouncementDataSet.CurrentAnnouncementsDataTable currentAnnouncements = new();
            // Read once so all four queries use the same date.
            DateTime today = DateTime.Today;
            try
            {
                currentAnnouncementsTableAdapter.FillCurrentGlobalAnnouncement(currentAnnouncements, today);
                currentAnnouncementsTableAdapter.FillCurrentOfficeAnnouncements(currentAnnouncements, today, actorID);
                currentAnnouncementsTableAdapter.FillCurrentOrganizationAnnouncements(
                    currentAnnouncements,
                    today,
                    actorID);
                // This query takes actorID before the date, unlike the office and organization
                // queries.
                currentAnnouncementsTableAdapter.FillCurrentWorkGroupAnnouncements(currentAnnouncements, actorID, today);
                currentAnnouncementInfo.AddRange(currentAnnouncements.Select(n => new CurrentAnnouncement
                {
                    AnnouncementID = n.AnnouncementID,
                    AnnouncementTitle = n.AnnouncementTitle,
                    AnnouncementType = n.AnnouncementType,
                    Content = n.Content,
                    EndDate = n.EndDate,
                    StartDate = n.StartDate,
                    TargetName = n.Name
                }));
            }
            catch (Exception err)
            {
                Result.Logger.AddLog("GetCurrentAnnouncementInfoes :", err);
                // A failure yields a sentinel entry with ID -1 and title "Nan", so callers can
                // tell a failure apart from having no announcements.
                currentAnnouncementInfo.Add(new CurrentAnnouncement { AnnouncementID = -1, AnnouncementTitle = "Nan" });
            }

            return currentAnnouncementInfo;
        }

        /// <summary>
        /// Sums the four per-scope counts; for example, 2 global, 1 office, 0 organization and 3
        /// work group give 6. Any exception, including a null count (since .Value on an empty
        /// nullable throws), returns -1 instead of a real count.
        /// </summary>
        public static int GetCurrentUnreadedAnnouncementCount(int actorID)
        {
            try
            {
                AnnouncementDataSetTableAdapters.CurrentAnnouncementsTableAdapter currentAnnouncementsTableAdapter =
                    new();
                int count = currentAnnouncementsTableAdapter.GetCurrentGlobalAnnouncementCount(DateTime.Today).Value;
                count += currentAnnouncementsTableAdapter.GetCurrentOfficeAnnouncementCount(DateTime.Today, actorID).Value;
                count += currentAnnouncementsTableAdapter.GetCurrentOrganizationAnnouncementCount(DateTime.Today, actorID)
                    .Value;
                count += currentAnnouncementsTableAdapter.GetCurrentWorkGroupAnnouncementCount(actorID, DateTime.Today)
                    .Value;

                return count;
            }
            catch (Exception err)
            {
                Result.Logger.AddLog("GetCurrentUnreadedAnnouncementCount :", err);
                return -1;
            }
        }

        /// <summary>
        /// Lists announcements for the actor's management view, choosing the query by role and by
        /// status (future, in progress, expired). OfficeManager and Magager share the 2and3
        /// queries, WorkGroupManager uses the 4 queries and Personnel the 5 queries, which take no
        /// actor ID. A role or status that matches no case leaves the table null and yields an
        /// empty list.
        /// </summary>
        public static List<AnnouncementInfo> GetAnnouncementInfoes(int actorID, byte status)
        {
            AnnouncementDataSetTableAdapters.AnnouncementInfoTableAdapter announcementInfoTableAdapter = new();
            AnnouncementDataSet.AnnouncementInfoDataTable announcementInfo = null;
            DateTime today = DateTime.Today;
            // Looked up before the try, so an exception here reaches the caller rather than
            // producing the "Nan" sentinel; a null role matches no case below.
            byte? roleId = UserUtil.GetRoleIDByUserID(actorID);
            try
            {
                switch (roleId)
                {
                    case (byte)RoleType.OfficeManager:
                    case (byte)RoleType.Magager:
                    {
                        switch (status)
                        {
                            case (byte)AnnouncementStatus.InFuture:
                                announcementInfo = announcementInfoTableAdapter.GetFutureAnnouncementInfoes2and3(
                                    actorID,
                                    today);
                                break;
                            case (byte)AnnouncementStatus.InProgress:
                                announcementInfo = announcementInfoTableAdapter.GetCurrentAnnouncementInfoes2and3(
                                    actorID,
                                    today);
                                break;
                            case (byte)AnnouncementStatus.Expaired:
                                announcementInfo = announcementInfoTableAdapter.GetExpiredAnnouncementInfoes2and3(
                                    actorID,
                                    today);
                                break;
                        }

                        break;
                    }
                    case (byte)RoleType.WorkGroupManager:
                    {
                        switch (status)
                        {
                            case (byte)AnnouncementStatus.InFuture:
                                // The 4 and 5 queries take the date first, while the 2and3 queries
                                // take the actor first.
                                announcementInfo = announcementInfoTableAdapter.GetFutureAnnouncementInfoes4(today, actorID);
                                break;
                            case (byte)AnnouncementStatus.InProgress:
                                announcementInfo = announcementInfoTableAdapter.GetCurrentAnnouncementInfoes4(
                                    today,
                                    actorID);
                                break;
                            case (byte)AnnouncementStatus.Expaired:
                                announcementInfo = announcementInfoTableAdapter.GetExpiredAnnouncementInfoes4(
                                    today,
                                    actorID);
                                break;
                        }

                        break;
                    }
                    case (byte)RoleType.Personnel:
                    {
                        switch (status)
                        {
                            case (byte)AnnouncementStatus.InFuture:
                                announcementInfo = announcementInfoTableAdapter.GetFutureAnnouncementInfoes5(today);
                                break;
                            case (byte)AnnouncementStatus.InProgress:
                                announcementInfo = announcementInfoTableAdapter.GetCurrentAnnouncementInfoes5(today);
                                break;
                            case (byte)AnnouncementStatus.Expaired:
                                announcementInfo = announcementInfoTableAdapter.GetExpiredAnnouncementInfoes5(today);
                                break;
                        }

                        break;
                    }
                }

                // Copies each row to an AnnouncementInfo, including HasAccess; body text is not
                // part of this result, since GetAnnouncementOtherInfo returns it together with the
                // targets of one announcement.
                return announcementInfo != null
                    ? announcementInfo.Select(n => new AnnouncementInfo
                        {
                            AnnouncementID = n.AnnouncementID,
                            AnnouncementTitle = n.AnnouncementTitle,
                            AnnouncementType = n.AnnouncementType,
                            StartDate = n.StartDate,
                            EndDate = n.EndDate,
                            HasAccess = n.HasAccess
                        })
                        .ToList()
                    : new List<AnnouncementInfo>();
            }
            catch (Exception err)
            {
                Result.Logger.AddLog("GetAnnouncementInfoes :", err);
                List<AnnouncementInfo> temp = new();
                // Same sentinel as GetCurrentAnnouncementInfoes: a single entry with ID -1 and
                // title "Nan".
                temp.Add(new AnnouncementInfo { AnnouncementID = -1, AnnouncementTitle = "Nan" });
                return temp;
            }
        }


        /// <summary>
        /// Returns three entries in the order InFuture, InProgress, Expaired for a matched role,
        /// using the same role split and queries per role as GetAnnouncementInfoes; an unmatched or
        /// null role gives an empty list.
        /// </summary>
        public static List<AnnouncemtnStatus> GetAnnouncementStatusCount(int actorID)
        {
            List<AnnouncemtnStatus> announcemtnStatus = new();
            AnnouncementDataSetTableAdapters.CommonTableAdapter commonTableAdapter = new();
            DateTime today = DateTime.Today;
            byte? roleId = UserUtil.GetRoleIDByUserID(actorID);
            try
            {
                switch (roleId)
                {
                    case (byte)RoleType.OfficeManager:
                    case (byte)RoleType.Magager:
                    {
                        announcemtnStatus.Add(new AnnouncemtnStatus
                        {
                            Status = (byte)AnnouncementStatus.InFuture,
                            AnnoucementCount = (int)commonTableAdapter
                                .GetFutureAnnouncementCount2and3(actorID, today)
                        });
                        announcemtnStatus.Add(new AnnouncemtnStatus
                        {
                            Status = (byte)AnnouncementStatus.InProgress,
                            AnnoucementCount = (int)commonTableAdapter
                                .GetCurrentAnnouncementCount2and3(actorID, today)
                        });
                        announcemtnStatus.Add(new AnnouncemtnStatus
                        {
                            Status = (byte)AnnouncementStatus.Expaired,
                            AnnoucementCount = (int)commonTableAdapter
                                .GetExpiredAnnouncementCount2and3(actorID, today)
                        });
                        break;
                    }
                    case (byte)RoleType.WorkGroupManager:
                    {
                        announcemtnStatus.Add(new AnnouncemtnStatus
                        {
                            Status = (byte)AnnouncementStatus.InFuture,
                            AnnoucementCount = commonTableAdapter.GetFutureAnnouncementCount4(today, actorID)
                                .Value
                        });
                        announcemtnStatus.Add(new AnnouncemtnStatus
                        {
                            Status = (byte)AnnouncementStatus.InProgress,
                            AnnoucementCount = commonTableAdapter.GetCurrentAnnouncementCount4(today, actorID)
                                .Value
                        });
                        announcemtnStatus.Add(new AnnouncemtnStatus
                        {
                            Status = (byte)AnnouncementStatus.Expaired,
                            AnnoucementCount = commonTableAdapter.GetExpiredAnnouncementCount4(today, actorID)
                                .Value
                        });
                        break;
                    }
                    case (byte)RoleType.Personnel:
                    {
                        announcemtnStatus.Add(new AnnouncemtnStatus
                        {
                            Status = (byte)AnnouncementStatus.InFuture,
                            AnnoucementCount = commonTableAdapter.GetFutureAnnouncementCount5(today).Value
                        });
                        announcemtnStatus.Add(new AnnouncemtnStatus
                        {
                            Status = (byte)AnnouncementStatus.InProgress,
                            AnnoucementCount = commonTableAdapter.GetCurrentAnnouncementCount5(today).Value
                        });
                        announcemtnStatus.Add(new AnnouncemtnStatus
                        {
                            Status = (byte)AnnouncementStatus.Expaired,
                            AnnoucementCount = commonTableAdapter.GetExpiredAnnouncementCount5(today).Value
                        });
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                Result.Logger.AddLog("GetAnnouncementStatusCount :", err);
                // Clear drops counts added before the failure, so the result is a single entry
                // with count -1 and Status left at its default 0.
                announcemtnStatus.Clear();
                announcemtnStatus.Add(new AnnouncemtnStatus { AnnoucementCount = -1 });
            }

            return announcemtnStatus;
        }

        /// <summary>
        /// Loads the body text and the target IDs of one announcement in two separate queries; on
        /// failure it returns Content "Nan" with an empty target list rather than null.
        /// </summary>
        public static AnnouncementOtherInfo GetAnnouncementOtherInfo(int announcementID)
        {
            AnnouncementDataSetTableAdapters.AnnouncementInfoTableAdapter announcementInfoTableAdapter = new();
            AnnouncementDataSetTableAdapters.AnnouncementTargetTableAdapter announcementTargetTableAdapter = new();

            try
            {
                return new AnnouncementOtherInfo
                {
                    Content = announcementInfoTableAdapter.GetAnnouncementContent(announcementID),
                    Targets = announcementTargetTableAdapter.GetAnnouncementTargets(announcementID)
                        .Select(n => n.TargetID)
                        .ToList()
                };
            }
            catch (Exception err)
            {
                Result.Logger.AddLog("GetAnnouncementOtherInfo :", err);
                return new AnnouncementOtherInfo { Content = "Nan", Targets = new List<int>() };
            }
        }

        /// <summary>
        /// Inserts the announcement row, one target row per entry in Targets and an add log entry
        /// in one ReadCommitted transaction. On success IsSucceeded is true and Value holds the new
        /// ID as a string. A duplicate title sets ErrorType.NationalCodeDuplicate and inserts
        /// nothing; other failures are mapped onto the result by Utility.SetResultByException.
        /// </summary>
        public static Result AddAnnouncement(Announcement announcement, int actorID)
        {
            bool acquiredLock = false;
            Result result = new();

            AnnouncementDataSetTableAdapters.AnnouncementTableAdapter announcementTableAdapter = new();
            AnnouncementDataSetTableAdapters.AnnouncementTargetTableAdapter announcementTargetTableAdapter = new();
            // Both adapters use this one connection, which lets them run under the single
            // transaction begun below.
            SqlConnection connection = announcementTableAdapter.Connection;
            announcementTargetTableAdapter.Connection = connection;

            // Taken before the connection opens; the outer finally releases it on every path where
            // it is still held.
            Monitor.Enter(AnnouncementAsync);
            acquiredLock = true;
            try
            {
            try
            {
                // If opening fails, the result carries the error and the State check below skips
                // all database work.
                connection.Open();
            }
            catch (Exception err)
            {
                Result.Logger.AddLog("AddAnnouncement :", err);
                Utility.SetResultByException(result, Entity.Announcement, err);
            }

            // A failed open leaves State closed, so control goes straight to the outer finally and
            // returns the result holding the error.
            if (connection.State == ConnectionState.Open)
            {
                SqlTransaction trans = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    announcementTableAdapter.Transaction = trans;
                    announcementTargetTableAdapter.Transaction = trans;
                    // Passes null as the ID, where EditAnnouncement passes the announcement's own
                    // ID.
                    if (announcementTableAdapter.GetAnnoucementTitleDuplicate(null, announcement.AnnouncementTitle)
                        .Value > 0)
                    {
                        result.ErrorType = ErrorType.NationalCodeDuplicate;
                    }
                    else
                    {
                        // The insert's return value is converted to int and used as the new row's
                        // ID for the target rows, the log entry and Value.
                        int announcementID = Convert.ToInt32(announcementTableAdapter.InsertAnnouncement(announcement.AnnouncementTitle,
                            announcement.Content,
                            announcement.StartDate,
                            announcement.EndDate,
                            announcement.AnnouncementType));
                        // The lock is released once the main row is written, so target inserts,
                        // logging and commit run without it. Clearing acquiredLock stops the outer
                        // finally from calling Exit a second time, which would throw
                        // SynchronizationLockException because the thread no longer owns the lock.
                        Monitor.Exit(AnnouncementAsync);
                        acquiredLock = false;
                        // A null Targets list throws here, and the catch rolls back the inserted
                        // main row.
                        foreach (int target in announcement.Targets)
                        {
                            announcementTargetTableAdapter.Insert(announcementID, target);
                        }

                        // Passing trans makes the log entry commit or roll back together with the
                        // announcement.
                        LogClass.AddLog(actorID, LogAction.Add, Entity.Announcement, announcementID, trans);
                        trans.Commit();

                        result.Value = announcementID.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception err)
                {
                    Result.Logger.AddLog("AddAnnouncement :", err);
                    // Rollback undoes the main row and any target rows already inserted.
                    trans.Rollback();
                    Utility.SetResultByException(result, Entity.Announcement, err, out bool logException);

                    if (logException)
                    {
                        // Written without the transaction, because that transaction has already
                        // been rolled back.
                        LogClass.AddLog(actorID, LogAction.AddException, Entity.Announcement);
                    }
                }
                finally
                {
                    // Runs on every path once the connection has opened, including the
                    // duplicate-title branch.
                    connection.Close();
                }
            }

            }
            finally
            {
            if (acquiredLock)
            {
                Monitor.Exit(AnnouncementAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Updates the announcement row and replaces its targets in one transaction: existing
        /// target rows are deleted and one row is inserted per entry in Targets. Update must report
        /// exactly one affected row; any other count, such as 0 for an unknown ID, rolls back and
        /// sets ErrorType.DataProblem. A duplicate title sets ErrorType.NationalCodeDuplicate
        /// without changing anything.
        /// </summary>
        public static Result EditAnnouncement(Announcement announcement, int actorID)
        {
            bool acquiredLock = false;
            Result result = new();

            AnnouncementDataSetTableAdapters.AnnouncementTableAdapter announcementTableAdapter = new();
            AnnouncementDataSetTableAdapters.AnnouncementTargetTableAdapter announcementTargetTableAdapter = new();
            SqlConnection connection = announcementTableAdapter.Connection;
            announcementTargetTableAdapter.Connection = connection;
            // Held from before the connection opens until the row update succeeds, or until the
            // outer finally otherwise.
            Monitor.Enter(AnnouncementAsync);
            acquiredLock = true;
            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception err)
            {
                Result.Logger.AddLog("EditAnnouncement :", err);
                Utility.SetResultByException(result, Entity.Announcement, err);
            }

            if (connection.State == ConnectionState.Open)
            {
                SqlTransaction trans = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    announcementTargetTableAdapter.Transaction = trans;
                    announcementTableAdapter.Transaction = trans;
                    if (announcementTableAdapter.GetAnnoucementTitleDuplicate(announcement.AnnouncementID,
                        announcement.AnnouncementTitle).Value > 0)
                    {
                        result.ErrorType = ErrorType.NationalCodeDuplicate;
                    }
                    else if (announcementTableAdapter.Update(announcement.AnnouncementTitle,
                        announcement.Content,
                        announcement.StartDate,
                        announcement.EndDate,
                        announcement.AnnouncementType,
                        announcement.AnnouncementID) ==
                        1)
                    {
                        // As in AddAnnouncement, the lock covers only the duplicate check and the
                        // row update; clearing the flag prevents a second Exit.
                        Monitor.Exit(AnnouncementAsync);
                        acquiredLock = false;
                        // Deleting before reinserting means an empty Targets list leaves the
                        // announcement with no targets, while a null list throws and rolls
                        // everything back.
                        announcementTargetTableAdapter.DeleteTargets(announcement.AnnouncementID);
                        foreach (int target in announcement.Targets)
                        {
                            announcementTargetTableAdapter.Insert(announcement.AnnouncementID, target);
                        }

                        // Logged inside the transaction so the edit record exists only if the
                        // update commits.
                        LogClass.AddLog(actorID, LogAction.Edit, Entity.Announcement, announcement.AnnouncementID, trans);
                        result.IsSucceeded = true;
                        trans.Commit();
                    }
                    else
                    {
                        trans.Rollback();
                        result.ErrorType = ErrorType.DataProblem;
                    }
                }
                catch (Exception err)
                {
                    Result.Logger.AddLog("EditAnnouncement :", err);
                    trans.Rollback();
                    Utility.SetResultByException(result, Entity.Announcement, err, out bool logException);

                    if (logException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditException, Entity.Announcement, announcement.AnnouncementID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (acquiredLock)
            {
                Monitor.Exit(AnnouncementAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Deletes one announcement and logs the removal in one transaction; unlike add and edit,
        /// it takes no lock. Any affected-row count other than 1 rolls back and sets
        /// ErrorType.DataProblem.
        /// </summary>
        public static Result RemoveAnnouncement(int announcementID, int actorID)
        {
            Result result = new();

            AnnouncementDataSetTableAdapters.AnnouncementTableAdapter announcementTableAdapter = new();
            SqlConnection connection = announcementTableAdapter.Connection;
            try
            {
                connection.Open();
            }
            catch (Exception err)
            {
                Result.Logger.AddLog("RemoveAnnouncement :", err);
                Utility.SetResultByException(result, Entity.Announcement, err);
            }

            if (connection.State == ConnectionState.Open)
            {
                SqlTransaction trans = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    announcementTableAdapter.Transaction = trans;
                    if (announcementTableAdapter.Delete(announcementID) == 1)
                    {
                        // The removal log shares the transaction, so a later failure leaves
                        // neither the delete nor its log entry.
                        LogClass.AddLog(actorID, LogAction.Remove, Entity.Announcement, announcementID, trans);

                        result.IsSucceeded = true;
                        trans.Commit();
                    }
                    else
                    {
                        trans.Rollback();
                        result.ErrorType = ErrorType.DataProblem;
                    }
                }
                catch (Exception err)
                {
                    Result.Logger.AddLog("RemoveAnnouncement :", err);
                    trans.Rollback();
                    Utility.SetResultByException(result, Entity.Announcement, err, out bool logException);

                    if (logException)
                    {
                        // Written without the transaction, which has already been rolled back.
                        LogClass.AddLog(actorID, LogAction.RemoveException, Entity.Announcement, announcementID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            return result;
        }
    }
}
