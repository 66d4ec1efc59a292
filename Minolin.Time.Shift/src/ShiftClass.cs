/*
 * Reads and writes shifts and their items, the assignment of shifts to users and work groups,
 * temporary items, irregular rosters and timelines through typed adapters. Every read goes through
 * Read, which logs a failure and returns null or a ShiftID -1 marker. Every write goes through
 * Write, which binds its adapters to one transaction via On, logs the action and checks the
 * history date before committing. After a commit it runs a callback that marks the affected users
 * or work groups for reprocessing. Permanent assignments form a chain per owner, and CloseBefore,
 * MoveStart and CloseGap adjust one neighbour's dates so that a change leaves no overlap or gap.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Solmevel;
using Solmevel.Localization;
using Minolin.Time.Framework;
using Minolin.Time.Framework.Data;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Shift.ShiftDataSetTableAdapters;
using Result = Minolin.Time.Framework.Result;

namespace Minolin.Time.Shift
{
    using static Minolin.Time.Framework.Result;

    /// <summary>
    /// Shifts, their assignment to users and work groups, temporary shift items, irregular rosters
    /// and duty timelines. Reads return null when the query throws; writes return a Result and
    /// never throw. Writes that change what the engine (085) reads invalidate the processing of
    /// the users concerned after they commit.
    /// </summary>
    public static class ShiftClass
    {
        /// <summary>
        /// Used to turn an item's start minute into its day of the cycle. Example: 2000 / 1440 =
        /// day 1.
        /// </summary>
        private const int MinutesOfDay = 1440;

        #region Shifts

        public static List<ShiftInfo> GetShiftInfos(byte? organizationID)
        {
            // Loads all shift/work-group links in one query and looks them up per shift. A shift
            // with no links gets an empty WorkGroupIDs list, because an ILookup returns an empty
            // sequence for a missing key.
            return Read("GetShiftInfos", () =>
            {
                var adapter = new ShiftTableAdapter();
                var groups = adapter.GetShiftWorkGroups().ToLookup(n => n.ShiftID, n => n.WorkGroupID);
                return adapter.GetShifts(organizationID).Select(n => ToInfo(n, new ShiftInfo(), groups)).ToList();
            });
        }

        public static Shift GetShift(int shiftID)
        {
            return Read("GetShift", () =>
            {
                var adapter = new ShiftTableAdapter();
                var row = adapter.GetShift(shiftID).FirstOrDefault();
                // A missing shift comes back as null. A failing query instead comes back as the
                // ShiftID -1 marker built in Read.
                if (row == null)
                    return null;
                var shift = ToInfo(row, new Shift(), adapter.GetShiftWorkGroups().Where(n => n.ShiftID == shiftID).ToLookup(n => n.ShiftID, n => n.WorkGroupID));
                var itemAdapter = new ShiftItemTableAdapter();
                // Work items are grouped by their ShiftItemID, so each shift item picks up only
                // its own. The stored minutes become TimeSpans.
                var workItems = itemAdapter.GetWorkItems(shiftID).ToLookup(n => n.ShiftItemID);
                shift.ShiftItems = itemAdapter.GetShiftItems(shiftID).Select(n => new ShiftItem
                {
                    StartTime = TimeSpan.FromMinutes(n.StartTime),
                    Length = TimeSpan.FromMinutes(n.Length),
                    WorkItems = workItems[n.ShiftItemID].Select(m => new WorkItem
                    {
                        StartTime = TimeSpan.FromMinutes(m.StartTime),
                        Length = TimeSpan.FromMinutes(m.Length),
                        WorkTypeID = m.WorkTypeID
                    }).ToList()
                }).ToList();
                return shift;
            });
        }

        public static Result AddShift(Shift shift, int actorID)
        {
            // historyDate is null and there is no afterCommit, so a new shift skips the history
            // check and triggers no reprocessing. The new ShiftID becomes Result.Value.
            return Write(Entity.Shift, LogAction.Insert, actorID, null, tr =>
            {
                var span = GetShiftSpan(shift.ShiftItems);
                int shiftID = On(new ShiftTableAdapter(), tr).InsertShift(shift.ShiftName, span.Item1, span.Item2, shift.OrganizationID, shift.ShiftMode, shift.Length);
                WriteShiftDetails(shiftID, shift, tr);
                return shiftID;
            });
        }

        /// <summary>Rewrites the shift; the users on it are processed again unless withProcess is false.</summary>
        public static Result EditShift(Shift shift, bool withProcess, int actorID)
        {
            return Write(Entity.Shift, LogAction.Update, actorID, null, tr =>
            {
                var span = GetShiftSpan(shift.ShiftItems);
                var adapter = On(new ShiftTableAdapter(), tr);
                // Zero rows updated means the shift is gone; UserModifiedException rolls back the
                // transaction and sets ErrorType.UserModified.
                if (adapter.UpdateShift(shift.ShiftID, shift.ShiftName, span.Item1, span.Item2, shift.OrganizationID, shift.ShiftMode, shift.Length) == 0)
                    throw new UserModifiedException();
                // An edit without WorkGroupIDs keeps the shift's work groups.
                if (shift.WorkGroupIDs != null)
                    adapter.DeleteShiftWorkGroups(shift.ShiftID);
                // Items are always deleted and rewritten. A shift sent with null ShiftItems
                // therefore ends with no items and a span of 0, 0.
                On(new ShiftItemTableAdapter(), tr).DeleteShiftItems(shift.ShiftID);
                WriteShiftDetails(shift.ShiftID, shift, tr);
                return shift.ShiftID;
            }, () =>
            {
                // This runs only after the commit, so reprocessing never follows a rolled-back
                // edit. It covers the users and the work groups that hold the shift.
                if (withProcess)
                {
                    UserUtil.InvalidUsersShiftProcess(shift.ShiftID);
                    UserUtil.InvalidWorkGroupsShiftProcess(shift.ShiftID);
                }
            });
        }

        /// <summary>Removes a shift no user or work group is assigned to.</summary>
        public static Result RemoveShift(int shiftID, int actorID)
        {
            return Write(Entity.Shift, LogAction.Delete, actorID, null, tr =>
            {
                var adapter = On(new ShiftTableAdapter(), tr);
                var row = adapter.GetShift(shiftID).FirstOrDefault();
                if (row == null)
                    throw new UserModifiedException();
                // IsUsed comes from the shift row; a shift that is in use is kept, and the call
                // reports NotRemovedDueToUsed.
                if (row.IsUsed)
                    throw new ResultException(ErrorType.NotRemovedDueToUsed);
                adapter.DeleteShift(shiftID);
                return shiftID;
            });
        }

        #endregion

        #region Assignments

        public static List<UserShift> GetUserShifts(int userID)
        {
            // A null EndDate column becomes a null EndDate, which marks an open-ended assignment.
            return Read("GetUserShifts", () => new AssignedShiftTableAdapter().GetUserShifts(userID).Select(n => new UserShift
            {
                UserShiftID = n.ID,
                ShiftID = n.ShiftID,
                ShiftName = n.ShiftName,
                OrganizationID = n.OrganizationID,
                StartDate = n.StartDate,
                EndDate = n.IsEndDateNull() ? (DateTime?)null : n.EndDate,
                Offset = n.Offset,
                IsTemporary = n.IsTemporary
            }).ToList());
        }

        public static List<WorkGroupShift> GetWorkGroupShifts(int workGroupID)
        {
            return Read("GetWorkGroupShifts", () => new AssignedShiftTableAdapter().GetWorkGroupShifts(workGroupID).Select(n => new WorkGroupShift
            {
                WorkGroupShiftID = n.ID,
                WorkGroupID = n.OwnerID,
                ShiftID = n.ShiftID,
                ShiftName = n.ShiftName,
                OrganizationID = n.OrganizationID,
                StartDate = n.StartDate,
                EndDate = n.IsEndDateNull() ? (DateTime?)null : n.EndDate,
                Offset = n.Offset,
                IsTemporary = n.IsTemporary
            }).ToList());
        }

        /// <summary>
        /// The user and work-group wrappers differ only in the isGroup flag they pass to
        /// AddAssignment, EditAssignment and RemoveAssignment.
        /// </summary>
        public static Result AddUserShift(UserShift userShift, int userID, int actorID)
        {
            return AddAssignment(false, userID, userShift.ShiftID, userShift.StartDate, userShift.EndDate, userShift.Offset, userShift.IsTemporary, actorID);
        }

        public static Result EditUserShift(UserShift userShift, int userID, DateTime oldStartDate, int actorID)
        {
            return EditAssignment(false, userID, userShift.UserShiftID, userShift.ShiftID, userShift.StartDate, userShift.EndDate, userShift.Offset, userShift.IsTemporary, oldStartDate, actorID);
        }

        public static Result RemoveUserShift(UserShift userShift, int userID, int actorID)
        {
            return RemoveAssignment(false, userID, userShift.UserShiftID, actorID);
        }

        public static Result AddWorkGroupShift(WorkGroupShift workGroupShift, int workGroupID, int actorID)
        {
            return AddAssignment(true, workGroupID, workGroupShift.ShiftID, workGroupShift.StartDate, workGroupShift.EndDate, workGroupShift.Offset, workGroupShift.IsTemporary, actorID);
        }

        public static Result EditWorkGroupShift(WorkGroupShift workGroupShift, int workGroupID, DateTime oldStartDate, int actorID)
        {
            return EditAssignment(true, workGroupID, workGroupShift.WorkGroupShiftID, workGroupShift.ShiftID, workGroupShift.StartDate, workGroupShift.EndDate, workGroupShift.Offset, workGroupShift.IsTemporary, oldStartDate, actorID);
        }

        public static Result RemoveWorkGroupShift(WorkGroupShift workGroupShift, int workGroupID, int actorID)
        {
            return RemoveAssignment(true, workGroupID, workGroupShift.WorkGroupShiftID, actorID);
        }

        /// <summary>
        /// A new permanent assignment ends the permanent one that covers its start there.
        /// </summary>
        public static ShiftPeriod CloseBefore(IEnumerable<ShiftPeriod> chain, DateTime start)
        {
            // Takes the first period in chain order that contains start, open-ended ones included,
            // and ends it on start itself. Example: with [1 Jan, open) and a new start on 1 Mar,
            // the first period now ends on 1 Mar. Returns null when no period covers start, and
            // the caller saves the returned period.
            var before = chain.FirstOrDefault(n => n.StartDate <= start && (n.EndDate == null || n.EndDate >= start));
            if (before != null)
                before.EndDate = start;
            return before;
        }

        /// <summary>
        /// A permanent assignment moved from oldStart to newStart: the one that ended at oldStart
        /// ends at newStart, unless the moved one was the earliest. The chain holds the others.
        /// </summary>
        public static ShiftPeriod MoveStart(IEnumerable<ShiftPeriod> chain, DateTime oldStart, DateTime newStart)
        {
            // Example: A runs 1 Jan to 1 Mar and B starts 1 Mar; when B moves to 1 Apr, A now ends
            // 1 Apr. When the moved period is the earliest, no period ends at oldStart, so the
            // result is null.
            var before = chain.FirstOrDefault(n => n.StartDate < oldStart && n.EndDate == oldStart);
            if (before != null)
                before.EndDate = newStart;
            return before;
        }

        /// <summary>
        /// A permanent assignment removed from the chain (which holds the others) leaves no gap:
        /// when it was the earliest, the next one starts at its start; else the one before it runs
        /// to its end, for a work group no further than the first day of the Shamsi year after
        /// that one's start.
        /// </summary>
        public static ShiftPeriod CloseGap(IList<ShiftPeriod> chain, ShiftPeriod removed, bool isGroup)
        {
            if (chain.Count == 0)
                return null;
            // The removed period is the earliest when every remaining period starts after it.
            // Example: removing 1 Jan to 1 Mar makes the period starting 1 Mar start on 1 Jan.
            if (chain.Min(n => n.StartDate) > removed.StartDate)
            {
                var next = chain.FirstOrDefault(n => n.StartDate == removed.EndDate);
                if (next != null)
                    next.StartDate = removed.StartDate;
                return next;
            }
            var before = chain.FirstOrDefault(n => n.EndDate == removed.StartDate);
            if (before != null)
            {
                // A removed open-ended period leaves its predecessor open-ended as well, and the
                // Shamsi cap below needs an EndDate, so it is skipped. Example for a group: a
                // predecessor starting in year 1401 and a removal ending in 1403 give an end on
                // the first day of 1402.
                before.EndDate = removed.EndDate;
                var startYear = ShamsiDate.FromGregorian(before.StartDate).Year;
                if (isGroup && removed.EndDate.HasValue && startYear < ShamsiDate.FromGregorian(removed.EndDate.Value).Year)
                    before.EndDate = new ShamsiDate(1, 1, (ushort)(startYear + 1)).ToDateTime();
            }
            return before;
        }

        /// <summary>
        /// Checks a user's assignment before it is written: null when it starts before the user's
        /// first work group, one DateTime.MinValue when the user's work groups in its range have
        /// different shift types, else the duty days that fall on holidays (none: it may go ahead).
        /// </summary>
        public static List<DateTime> ValidateUserAssignShift(AssignShift assignShift, int length, int userID)
        {
            return Read("ValidateUserAssignShift", () =>
            {
                var adapter = new AssignedShiftTableAdapter();
                // StartDate must have a value. Otherwise .Value throws inside Read, and the result
                // is null, the same as for a start before the first work group.
                DateTime start = assignShift.StartDate.Value.Date;
                DateTime end = GetAssignEnd(assignShift);
                DateTime? first = adapter.GetUserFirstWorkGroupDate(userID);
                if (!first.HasValue || start < first.Value)
                    return null;
                // A single DateTime.MinValue in the list is the marker for mixed shift types, as
                // opposed to real holiday dates.
                if (adapter.GetUserShiftTypeCount(userID, start, end) > 1)
                    return new List<DateTime> { DateTime.MinValue };
                var holidays = adapter.GetUserHolidays(userID, start, end).Select(n => n.Date.Date);
                // Only days on which an item starts are counted, so a holiday covered only by an
                // item that spills over midnight is not reported.
                return GetDutyDays(GetItemStarts(assignShift.ShiftID.Value), length, assignShift.Offset, start, end).Intersect(holidays).ToList();
            });
        }

        /// <summary>The work group's duty days of the assignment that fall on its calendars' holidays.</summary>
        public static List<DateTime> ValidateWorkGroupAssignShift(AssignShift assignShift, int length, int workGroupID)
        {
            return Read("ValidateWorkGroupAssignShift", () =>
            {
                DateTime start = assignShift.StartDate.Value.Date;
                DateTime end = GetAssignEnd(assignShift);
                // Unlike the user check, there is no first-work-group check and no shift-type
                // check here, only holidays.
                var holidays = new AssignedShiftTableAdapter().GetWorkGroupHolidays(workGroupID, start, end).Select(n => n.Date.Date);
                return GetDutyDays(GetItemStarts(assignShift.ShiftID.Value), length, assignShift.Offset, start, end).Intersect(holidays).ToList();
            });
        }

        /// <summary>
        /// The days from start to end (both included) on which an item of the shift starts. The
        /// cycle has cycleDays days; the start date is day offset of the cycle, as the engine
        /// counts (offset + days elapsed) % cycle days. Item starts are minutes from the cycle's
        /// first day.
        /// </summary>
        public static List<DateTime> GetDutyDays(IEnumerable<int> itemStarts, int cycleDays, int offset, DateTime start, DateTime end)
        {
            // Example: items at minutes 0 and 2000 give days {0, 1}. With cycle 3, offset 2 and a
            // 4-day range, the positions are 2, 0, 1, 2, so the second and third days are
            // returned.
            var days = new HashSet<int>(itemStarts.Select(n => n / MinutesOfDay));
            var list = new List<DateTime>();
            // A cycle of zero or less returns an empty list, so the modulo below never divides by
            // zero.
            if (cycleDays <= 0)
                return list;
            for (DateTime day = start.Date; day <= end.Date; day = day.AddDays(1))
            {
                if (days.Contains((offset + (int)(day - start.Date).TotalDays) % cycleDays))
                    list.Add(day);
            }
            return list;
        }

        /// <summary>
        /// The values the Shift row keeps for 085 and 088: the first item's start and the minutes
        /// from it to the end of the last item (both 0 for a shift without items).
        /// </summary>
        public static Tuple<int, int> GetShiftSpan(IEnumerable<ShiftItem> items)
        {
            var list = (items ?? Enumerable.Empty<ShiftItem>()).ToList();
            if (list.Count == 0)
                return Tuple.Create(0, 0);
            // Example: items 480+240 and 780+300 give start 480 and end max(720, 1080) = 1080, so
            // the span is (480, 600). Gaps between items count inside the length.
            int start = list.Min(n => (int)n.StartTime.TotalMinutes);
            int end = list.Max(n => (int)(n.StartTime + n.Length).TotalMinutes);
            return Tuple.Create(start, end - start);
        }

        #endregion

        #region Temporary shift items

        /// <summary>Replaces the user's temporary shift items between the dates (item minutes count from startDate).</summary>
        public static Result UpdateUserTempShiftItems(int userID, DateTime startDate, DateTime endDate, List<TempShiftItem> shiftItems, int actorID)
        {
            return Write(Entity.UserShift, LogAction.Update, actorID, startDate, tr =>
            {
                var adapter = On(new ShiftItemTableAdapter(), tr);
                // Passes the day after endDate as the upper bound of the range that is removed.
                adapter.DeleteUserTempShiftItems(userID, startDate, endDate.AddDays(1));
                foreach (var item in shiftItems ?? new List<TempShiftItem>())
                {
                    // Item minutes count from startDate, so Start 1500 lands on the next day at
                    // 01:00. Work items keep their own Start unchanged.
                    int id = adapter.InsertUserTempShiftItem(userID, startDate.AddMinutes(item.Start), item.Length);
                    foreach (var work in item.WorkItems ?? new List<TempWorkItem>())
                        adapter.InsertUserTempWorkItem(id, work.Start, work.Length, work.WorkTypeID);
                }
                return userID;
            }, () => UserUtil.InvalidUserProcess(userID, startDate));
        }

        public static Result DeleteUserTempShiftItems(int userID, DateTime startDate, DateTime endDate, int actorID)
        {
            return Write(Entity.UserShift, LogAction.Delete, actorID, startDate, tr =>
            {
                On(new ShiftItemTableAdapter(), tr).DeleteUserTempShiftItems(userID, startDate, endDate.AddDays(1));
                return userID;
            }, () => UserUtil.InvalidUserProcess(userID, startDate));
        }

        #endregion

        #region Irregular rosters

        public static List<Irregular> GetIrregulars(bool isGroup, List<int> ids, DateTime startDate, DateTime endDate)
        {
            return Read("GetIrregulars", () =>
            {
                var adapter = new IrregularTableAdapter();
                return ids.SelectMany(id => adapter.GetIrregulars(isGroup, id, startDate, endDate)).Select(n => new Irregular
                {
                    ID = n.ID,
                    Date = n.Date,
                    LawID = n.LawID,
                    Status = n.IsStatusNull() ? (bool?)null : n.Status
                }).ToList();
            });
        }

        public static Result InsertIrregulars(bool isGroup, List<Irregular> irregulars, int actorID)
        {
            // An empty or null list succeeds without opening a connection or writing a log entry.
            if (irregulars == null || irregulars.Count == 0)
                return new Result { IsSucceeded = true };
            // The earliest date among the items drives both the history check and the reprocessing
            // start.
            DateTime start = irregulars.Min(n => n.Date);
            return Write(isGroup ? Entity.WorkGroupShift : Entity.UserShift, LogAction.Insert, actorID, start, tr =>
            {
                var adapter = On(new IrregularTableAdapter(), tr);
                foreach (var item in irregulars)
                    adapter.SaveIrregular(isGroup, item.ID, item.Date, item.LawID, item.Status);
                // Returns null because no single ID stands for the batch, so Result.Value stays
                // null.
                return null;
            }, () => Invalidate(isGroup, irregulars.Select(n => n.ID), start));
        }

        public static Result DeleteIrregulars(bool isGroup, List<int> ids, DateTime startDate, DateTime endDate, int actorID)
        {
            return Write(isGroup ? Entity.WorkGroupShift : Entity.UserShift, LogAction.Delete, actorID, startDate, tr =>
            {
                var adapter = On(new IrregularTableAdapter(), tr);
                // Each ID gets its own delete over the same date range, inside the one
                // transaction.
                foreach (int id in ids)
                    adapter.DeleteIrregulars(isGroup, id, startDate, endDate);
                return null;
            }, () => Invalidate(isGroup, ids, startDate));
        }

        #endregion

        #region Timelines

        public static List<TimeLine> GetTimeLines(bool isGroup, int? id, DateTime? startDate, DateTime? endDate)
        {
            // startDate, endDate and id are nullable and passed through to the adapter unchanged.
            return Read("GetTimeLines", () => new TimeLineTableAdapter().GetTimeLines(isGroup, id, startDate, endDate).Select(ToTimeLine).ToList());
        }

        public static List<TimeLine> GetEmployeeTimeLineByGroupID(int groupID, DateTime startDate, DateTime endDate)
        {
            return Read("GetEmployeeTimeLineByGroupID", () => new TimeLineTableAdapter().GetEmployeeTimeLinesByGroupID(groupID, startDate, endDate).Select(ToTimeLine).ToList());
        }

        public static Result AddTimeLine(bool isGroup, TimeLine timeLine, int actorID)
        {
            return Write(isGroup ? Entity.WorkGroupShift : Entity.UserShift, LogAction.Insert, actorID, null,
                tr => On(new TimeLineTableAdapter(), tr).InsertTimeLine(isGroup, timeLine));
        }

        public static Result EditTimeLine(bool isGroup, TimeLine timeLine, int actorID)
        {
            return Write(isGroup ? Entity.WorkGroupShift : Entity.UserShift, LogAction.Update, actorID, null, tr =>
            {
                // Zero rows updated means the timeline was removed or changed elsewhere, and the
                // result is ErrorType.UserModified.
                if (On(new TimeLineTableAdapter(), tr).UpdateTimeLine(isGroup, timeLine) == 0)
                    throw new UserModifiedException();
                return timeLine.ID;
            });
        }

        #endregion

        #region Helpers

        /// <summary>A write that ends with a known error (the transaction is rolled back).</summary>
        private class ResultException : Exception
        {
            /// <summary>
            /// Write catches this exception type before the general handler, so a known error is
            /// neither logged as an exception nor recorded as a failed action.
            /// </summary>
            public ResultException(ErrorType errorType) { ErrorType = errorType; }
            public ErrorType ErrorType { get; private set; }
        }

        /// <summary>The row to change or remove is gone or was changed by someone else.</summary>
        private class UserModifiedException : ResultException
        {
            public UserModifiedException() : base(ErrorType.UserModified) { }
        }

        private static T On<T>(T adapter, SqlTransaction transaction) where T : TableAdapterBase
        {
            // The adapter takes the transaction's own connection, so every statement in one Write
            // shares a single transaction and commits or rolls back together.
            adapter.Connection = transaction.Connection;
            adapter.Transaction = transaction;
            return adapter;
        }

        private static T Read<T>(string name, Func<T> read) where T : class
        {
            try
            {
                return read();
            }
            catch (Exception exception)
            {
                Logger.AddLog(name + " :", exception, LoggingLevel.Weak);
                // The client reads a failure as the ShiftID -1 marker: a shift, or a list of one.
                var type = typeof(T).IsGenericType ? typeof(T).GetGenericArguments()[0] : typeof(T);
                // A type without a ShiftID property, such as List<DateTime>, gets null on failure.
                var shiftID = type.GetProperty("ShiftID");
                if (shiftID == null)
                    return null;
                // The element type needs a public parameterless constructor, and the marker's
                // ShiftID property must be settable.
                var marker = Activator.CreateInstance(type);
                shiftID.SetValue(marker, -1);
                if (type == typeof(T))
                    return (T)marker;
                var list = (System.Collections.IList)Activator.CreateInstance(typeof(T));
                list.Add(marker);
                return (T)list;
            }
        }

        /// <summary>
        /// Runs work in one transaction, logs it, and commits when the history from historyDate on
        /// may still change (OutRangeHistoryActiton otherwise); afterCommit runs only after a commit.
        /// Result.Value is the ID work returns.
        /// </summary>
        private static Result Write(Entity entity, LogAction action, int actorID, DateTime? historyDate, Func<SqlTransaction, int?> work, System.Action afterCommit = null)
        {
            Result result = new Result();
            // The connection comes from a ShiftTableAdapter's default settings; the adapters in
            // work are then bound to it through On.
            SqlConnection connection = new ShiftTableAdapter().Connection;
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                // A failed Open returns at once, before any transaction exists, and nothing is
                // written.
                Logger.AddLog(entity + " :", exception, LoggingLevel.Weak);
                Utility.SetResultByException(result, entity, exception);
                return result;
            }
            SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
            try
            {
                int? id = work(transaction);
                // The action log is written inside the transaction, so it is rolled back along
                // with the work.
                LogClass.AddLog(actorID, action, entity, id, transaction);
                // The history check runs after the work, so the work is executed and then undone
                // when historyDate falls outside the range that may still change.
                if (historyDate.HasValue && !UserUtil.CanUpdateHistory(historyDate.Value))
                {
                    transaction.Rollback();
                    result.ErrorType = ErrorType.OutRangeHistoryActiton;
                }
                else
                {
                    transaction.Commit();
                    result.Value = id?.ToString();
                    result.IsSucceeded = true;
                    // The callback runs only on a successful commit; a rollback or an error skips
                    // it.
                    afterCommit?.Invoke();
                }
            }
            catch (ResultException exception)
            {
                transaction.Rollback();
                result.ErrorType = exception.ErrorType;
            }
            catch (Exception exception)
            {
                Logger.AddLog(entity + " :", exception, LoggingLevel.Weak);
                transaction.Rollback();
                bool logError;
                // Failures other than ResultException are logged and rolled back. A failed-action
                // entry is added only when SetResultByException reports it. Every action other
                // than Insert and Delete maps to ErrorUpdate.
                Utility.SetResultByException(result, entity, exception, out logError);
                if (logError)
                    LogClass.AddLog(actorID, action == LogAction.Insert ? LogAction.ErrorInsert : action == LogAction.Delete ? LogAction.ErrorDelete : LogAction.ErrorUpdate, entity);
            }
            finally
            {
                // The connection is closed on every path that opened it.
                connection.Close();
            }
            return result;
        }

        private static Result AddAssignment(bool isGroup, int ownerID, int? shiftID, DateTime? startDate, DateTime? endDate, int offset, bool isTemporary, int actorID)
        {
            // startDate must have a value; it is read before Write, outside Write's error
            // handling.
            DateTime start = startDate.Value;
            return Write(isGroup ? Entity.WorkGroupShift : Entity.UserShift, LogAction.Insert, actorID, start, tr =>
            {
                var adapter = On(new AssignedShiftTableAdapter(), tr);
                // Temporary assignments do not join the chain and leave their neighbours' dates
                // alone. The chain is read before the insert, so the new row is not part of it.
                if (!isTemporary)
                    SaveDates(adapter, isGroup, CloseBefore(GetChain(adapter, isGroup, ownerID), start));
                return isGroup ? adapter.InsertWorkGroupShift(ownerID, shiftID.Value, start, endDate, offset, isTemporary)
                               : adapter.InsertUserShift(ownerID, shiftID.Value, start, endDate, offset, isTemporary);
            }, () => Invalidate(isGroup, new[] { ownerID }, start));
        }

        private static Result EditAssignment(bool isGroup, int ownerID, int id, int? shiftID, DateTime? startDate, DateTime? endDate, int offset, bool isTemporary, DateTime oldStartDate, int actorID)
        {
            // The earlier of the new and old starts is used, so the history check and reprocessing
            // cover both. Example: moving 1 Mar to 1 Feb uses 1 Feb.
            DateTime start = startDate.Value < oldStartDate ? startDate.Value : oldStartDate;
            return Write(isGroup ? Entity.WorkGroupShift : Entity.UserShift, LogAction.Update, actorID, start, tr =>
            {
                var adapter = On(new AssignedShiftTableAdapter(), tr);
                if ((isGroup ? adapter.UpdateWorkGroupShift(id, ownerID, shiftID.Value, startDate.Value, endDate, offset, isTemporary)
                             : adapter.UpdateUserShift(id, ownerID, shiftID.Value, startDate.Value, endDate, offset, isTemporary)) == 0)
                    throw new UserModifiedException();
                if (!isTemporary)
                    SaveDates(adapter, isGroup, MoveStart(GetChain(adapter, isGroup, ownerID).Where(n => n.ID != id), oldStartDate, startDate.Value));
                return id;
            }, () => Invalidate(isGroup, new[] { ownerID }, start));
        }

        private static Result RemoveAssignment(bool isGroup, int ownerID, int id, int actorID)
        {
            // start is only known once the row is read inside the transaction, which is why
            // historyDate is null here and the history check is made below. The callback reads
            // start after commit, when it has been set.
            DateTime start = DateTime.MaxValue;
            return Write(isGroup ? Entity.WorkGroupShift : Entity.UserShift, LogAction.Delete, actorID, null, tr =>
            {
                var adapter = On(new AssignedShiftTableAdapter(), tr);
                var rows = isGroup ? adapter.GetWorkGroupShifts(ownerID) : adapter.GetUserShifts(ownerID);
                var row = rows.FirstOrDefault(n => n.ID == id);
                // A missing row or a delete of zero rows both report UserModified.
                if (row == null || (isGroup ? adapter.DeleteWorkGroupShift(id, ownerID) : adapter.DeleteUserShift(id, ownerID)) == 0)
                    throw new UserModifiedException();
                start = row.StartDate;
                // Throwing here rolls back the delete already made above.
                if (!UserUtil.CanUpdateHistory(start))
                    throw new ResultException(ErrorType.OutRangeHistoryActiton);
                if (!row.IsTemporary)
                    SaveDates(adapter, isGroup, CloseGap(ToChain(rows.Where(n => n.ID != id)), ToChain(new[] { row })[0], isGroup));
                return id;
            }, () => Invalidate(isGroup, new[] { ownerID }, start));
        }

        private static List<ShiftPeriod> GetChain(AssignedShiftTableAdapter adapter, bool isGroup, int ownerID)
        {
            return ToChain(isGroup ? adapter.GetWorkGroupShifts(ownerID) : adapter.GetUserShifts(ownerID));
        }

        /// <summary>The permanent assignments of the rows.</summary>
        private static List<ShiftPeriod> ToChain(IEnumerable<ShiftDataSet.AssignedShiftRow> rows)
        {
            // Only permanent rows form the chain; a null EndDate column becomes an open end.
            return rows.Where(n => !n.IsTemporary).Select(n => new ShiftPeriod { ID = n.ID, StartDate = n.StartDate, EndDate = n.IsEndDateNull() ? (DateTime?)null : n.EndDate }).ToList();
        }

        private static void SaveDates(AssignedShiftTableAdapter adapter, bool isGroup, ShiftPeriod period)
        {
            // A null period means no neighbour needed new dates, so nothing is written.
            if (period != null)
                adapter.UpdateDates(isGroup, period.ID, period.StartDate, period.EndDate);
        }

        private static void WriteShiftDetails(int shiftID, Shift shift, SqlTransaction transaction)
        {
            var adapter = On(new ShiftTableAdapter(), transaction);
            // Distinct means a work group listed twice is linked only once.
            foreach (int workGroupID in (shift.WorkGroupIDs ?? new List<int>()).Distinct())
                adapter.InsertShiftWorkGroup(shiftID, workGroupID);
            var itemAdapter = On(new ShiftItemTableAdapter(), transaction);
            foreach (var item in shift.ShiftItems ?? new List<ShiftItem>())
            {
                // TimeSpans are stored as whole minutes; the cast truncates, so 90.5 minutes
                // becomes 90.
                int itemID = itemAdapter.InsertShiftItem(shiftID, (int)item.StartTime.TotalMinutes, (int)item.Length.TotalMinutes);
                foreach (var work in item.WorkItems ?? new List<WorkItem>())
                    itemAdapter.InsertWorkItem(itemID, (int)work.StartTime.TotalMinutes, (int)work.Length.TotalMinutes, work.WorkTypeID);
            }
        }

        /// <summary>
        /// The generic parameter lets the same mapping fill a plain ShiftInfo or a Shift, and the
        /// returned object keeps its own type.
        /// </summary>
        private static T ToInfo<T>(ShiftDataSet.ShiftRow row, T info, ILookup<int, int> groups) where T : ShiftInfo
        {
            info.ShiftID = row.ShiftID;
            info.ShiftName = row.ShiftName;
            info.Length = row.Length;
            info.ShiftMode = row.ShiftMode;
            info.OrganizationID = row.OrganizationID;
            info.IsUsed = row.IsUsed;
            info.WorkGroupIDs = groups[row.ShiftID].ToList();
            return info;
        }

        private static TimeLine ToTimeLine(ShiftDataSet.TimeLineRow n)
        {
            return new TimeLine
            {
                ID = n.TimeLineID,
                GroupOrUserID = n.GroupOrUserID,
                Date = n.Date,
                DutyStart = n.DutyStart,
                DutyEnd = n.DutyEnd,
                MiddelStart = n.MiddelStart,
                MiddelEnd = n.MiddelEnd,
                MiddelType = n.MiddelType,
                FirstOverDuration = n.FirstOverDuration,
                LastOverDuration = n.LastOverDuration
            };
        }

        private static IEnumerable<int> GetItemStarts(int shiftID)
        {
            // This adapter is not bound to a transaction and uses its own connection; the item
            // starts are minutes from the cycle's first day.
            return new ShiftItemTableAdapter().GetShiftItems(shiftID).Select(n => n.StartTime).ToList();
        }

        /// <summary>An open assignment is checked for a year.</summary>
        private static DateTime GetAssignEnd(AssignShift assignShift)
        {
            // Time of day is dropped, so the end is a whole date. An open assignment starting 5
            // Mar is checked until 5 Mar of the next year.
            return (assignShift.EndDate ?? assignShift.StartDate.Value.AddYears(1)).Date;
        }

        private static void Invalidate(bool isGroup, IEnumerable<int> ids, DateTime date)
        {
            // Distinct means an owner that appears twice is invalidated only once, from the same
            // date.
            foreach (int id in ids.Distinct())
            {
                if (isGroup)
                    UserUtil.InvalidWorkGroupProcess(id, date);
                else
                    UserUtil.InvalidUserProcess(id, date);
            }
        }

        #endregion
    }
}
