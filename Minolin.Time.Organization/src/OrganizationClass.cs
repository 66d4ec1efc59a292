/*
 * Provides static create, read, update and delete operations over SQL Server for organizations and
 * their position trees, titles, transport services, offices, zones, delegate options and position
 * cycles, mostly through typed table adapters. Most readers look up the actor's role ID, pick a
 * role-specific query and, on any exception, log it and return a list holding one marker entry
 * instead of throwing. Each writer opens its adapter's connection, runs its statements and the
 * success audit entry from LogClass in one transaction, and turns exceptions into a Result through
 * Utility.SetResultByException. Add and Edit for organizations, titles, transport services,
 * offices and zones take a per-kind static lock around the duplicate check and the write;
 * removals, cycle writes and delegate-option edits take none. EditOrganization also walks the
 * submitted position tree in insert, move and delete passes and, when the work-year start changes,
 * recomputes every request's period.
 */
using Solmevel;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Process;
using Minolin.Time.Request;
using Minolin.Time.Setting;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Data;

namespace Minolin.Time.Organization
{
    /// <summary>
    /// Each Add/Edit of an entity kind holds that kind's lock from before the duplicate-name check
    /// until after the insert or update. Within this process, two requests therefore cannot both
    /// pass the check and then both write the same name.
    /// </summary>
    public static class OrganizationClass
    {
        /// <summary>
        /// The lock for organization and position-tree edits.
        /// </summary>
        private static readonly object OrganizationAsync = new object();
        /// <summary>
        /// The lock taken by AddTitle and EditTitle around the per-organization duplicate check and
        /// the write. RemoveTitle does not take it.
        /// </summary>
        private static readonly object TitleAsync = new object();
        /// <summary>
        /// The lock taken by AddTransportService and EditTransportService, held from before the
        /// duplicate check until the row is written. RemoveTransportService does not take it.
        /// </summary>
        private static readonly object TransportServiceAsync = new object();
        /// <summary>
        /// The lock taken by AddOffice and EditOffice while checking names within a zone and
        /// writing. RemoveOffice does not take it.
        /// </summary>
        private static readonly object OfficeAsync = new object();
        /// <summary>
        /// The lock taken by AddZone and EditZone while checking names within an organization and
        /// writing. RemoveZone does not take it.
        /// </summary>
        private static readonly object ZoneAsync = new object();

        #region OrganizationInfo 

        /// <summary>
        /// Returns every organization's ID and name, with no role check and no sorting. The adapter
        /// is created before the try, so only the query and the projection are covered by the
        /// marker fallback in the catch block.
        /// </summary>
        public static List<OrganizationInfo> GetOrganizations()
        {
            OrganizationDataSetTableAdapters.OrganizationInfoTableAdapter adapter = new OrganizationDataSetTableAdapters.OrganizationInfoTableAdapter();
            List<OrganizationInfo> orgs = new List<OrganizationInfo>();
            try
            {
                // Each row becomes an OrganizationInfo holding only the ID and name; no other
                // columns of the query are copied.
                orgs.AddRange(adapter.GetOrganization().Select(n => new OrganizationInfo() { OrganizationID = n.OrganizationID, OrganizationName = n.OrganizationName }));
            }
            catch (Exception ex)
            {
                // On failure the caller still gets a list, holding one entry with ID byte.MaxValue
                // and name "Nan" as a marker. Callers must test for this entry rather than for an
                // empty list.
                Result.Logger.AddLog("GetOrganizations :", ex);
                orgs.Add(new OrganizationInfo() { OrganizationID = byte.MaxValue, OrganizationName = "Nan" });
            }
            return orgs;
        }

        #endregion OrganizationInfo

        #region Organization


        /// <summary>
        /// The rows returned depend on the actor's role: 1 to 3 share one scoped query, 4 has its
        /// own, and 5 sees every organization. Any other role, or none, gets an empty list. On
        /// failure the list holds one marker entry with ID byte.MaxValue and name "NAN".
        /// </summary>
        public static List<Organization> GetAuthorizedOrganizations(int actorID)
        {
            List<Organization> organizations = new List<Organization>();
            try
            {
                // A user with no role gives null here. Null matches none of the byte cases below
                // and falls to the empty default, so no query is issued for that user.
                byte? roleID = Minolin.Time.General.UserUtil.GetRoleIDByUserID(actorID);

                OrganizationDataSet.OrganizationDataTable data;
                // The cases are written as byte constants because roleID is byte?. Each branch
                // creates its own OrganizationTableAdapter and passes the actor's user ID to the
                // scoped queries; the adapter opens and closes its connection for the single fill.
                switch (roleID)
                {
                    case (byte)1:
                    case (byte)2:
                    case (byte)3:
                        data = new OrganizationDataSetTableAdapters.OrganizationTableAdapter().GetOrganizationsByNonRoleID4(actorID);
                        break;
                    case (byte)4:
                        data = new OrganizationDataSetTableAdapters.OrganizationTableAdapter().GetOrganizationsByRoleID4(actorID);
                        break;
                    case (byte)5:
                        data = new OrganizationDataSetTableAdapters.OrganizationTableAdapter().GetOrganizations();
                        break;
                    default:
                        // An empty typed table keeps the projection below uniform, so an unknown
                        // role gives an empty list rather than a marker entry or an exception.
                        data = new OrganizationDataSet.OrganizationDataTable();
                        break;
                }

                // PositionID stays null when the organization has no root position. ArchiveMonth
                // is read from the LockData column.
                organizations.AddRange(data.Select(n => new Organization() { OrganizationID = n.OrganizationID, OrganizationName = n.OrganizationName, PositionID = n.IsPositionIDNull() ? (int?)null : n.PositionID, WorkYearStartMonth = n.WorkYearStartMonth, WorkYearStartDay = n.WorkYearStartDay, ArchiveMonth = n.LockData }).OrderBy(m => m.OrganizationName));
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetAuthorizedOrganizations :", ex);
                // The marker uses ID byte.MaxValue (255) and the upper-case name "NAN", unlike
                // GetOrganizations, which uses "Nan"; callers that test for the marker must match
                // this casing.
                organizations.Add(new Organization() { OrganizationID = byte.MaxValue, OrganizationName = "NAN" });
            }

            return organizations;
        }

        #region Add

        /// <summary>
        /// Returns the new organization's ID as text in Result.Value. A name that already exists
        /// gives DuplicatedRecord and writes nothing.
        /// </summary>
        public static Result AddOrganization(Organization organization, PositionTreeExtend positions, int actorID)
        {
            Result result = new Result();

            // This adapter's connection is the one opened below and shared with the position
            // adapter. Its duplicate query and insert both run inside the transaction begun on it.
            OrganizationDataSetTableAdapters.OrganizationTableAdapter adapter = new OrganizationDataSetTableAdapters.OrganizationTableAdapter();

            SqlConnection con = adapter.Connection;
            // asyncTaken records whether this call still holds the lock, so that the release in
            // the finally block runs only when the success path has not already released it.
            Monitor.Enter(OrganizationAsync);
            bool asyncTaken = true;
            // The outer try/finally guards only the lock. Whatever happens inside, including a
            // failed open, the finally releases OrganizationAsync unless the success path already
            // did.
            try
            {
            try
            {
                // A failed open is mapped into the result without any transaction. The connection
                // then stays closed, so the block below is skipped and the error result is
                // returned after the lock is released.
                con.Open();
            }
            catch (Exception ex)
            {
                Utility.SetResultByException(result, Entity.Organization, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                // The transaction is begun on the connection opened above and must exist before it
                // is assigned to the adapters, because their commands are bound to it.
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                OrganizationDataSetTableAdapters.OrganizationPositionIDTableAdapter organizationAdapter = new OrganizationDataSetTableAdapters.OrganizationPositionIDTableAdapter();
                organizationAdapter.Connection = con;
                // Both adapters must share the same connection and transaction, so that every
                // write either commits or rolls back together.
                organizationAdapter.Transaction = adapter.Transaction = SqlTransaction;

                try
                {
                    // Passing null as the excluded ID checks the name against all organizations.
                    int? isDuplicate = adapter.GetOrganizationDuplicate(organization.OrganizationName, null);

                    // A positive count means another organization already has this name. Nothing
                    // is written on that path; the transaction is neither committed nor rolled
                    // back and is discarded when the finally block closes the connection.
                    if (isDuplicate > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                    }
                    else
                    {
                        // The insert returns the new organization's ID as a scalar, converted to
                        // int here. PositionID, the work-year start day and month and ArchiveMonth
                        // are passed exactly as the caller supplied them.
                        int code = Convert.ToInt32(adapter.InsertOrganization(organization.OrganizationName, organization.PositionID, organization.WorkYearStartDay, organization.WorkYearStartMonth, organization.ArchiveMonth));
                        // The lock is released as soon as the row exists. The audit log and the
                        // commit happen outside the lock, because the duplicate check and insert
                        // are already done.
                        Monitor.Exit(OrganizationAsync);
                        asyncTaken = false;
                        // The success audit entry uses the same transaction, so it is committed or
                        // rolled back together with the new row.
                        LogClass.AddLog(actorID, LogAction.AddEntity, Entity.Organization, code, SqlTransaction);
                        // Value and IsSucceeded are set only after Commit returns, so a commit
                        // that throws never marks the result as succeeded and leads into the catch
                        // instead.
                        SqlTransaction.Commit();
                        result.Value = code.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    // This catch also handles exceptions from the audit log or the commit that
                    // occur after the lock was released; asyncTaken is already false then, so the
                    // finally does not release the lock a second time.
                    Result.Logger.AddLog("AddOrganization :", ex);
                    SqlTransaction.Rollback();

                    bool clientException = false;
                    // The failure audit entry is written only when Utility reports the exception
                    // as client-caused. It is written without the rolled-back transaction, so it
                    // survives the rollback.
                    Utility.SetResultByException(result, Entity.Organization, ex, out clientException);
                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFailed, Entity.Organization, null);
                    }
                }
                finally
                {
                    // The connection is closed on every path that reached the transaction,
                    // including the duplicate case, where the uncommitted work is discarded by the
                    // close.
                    con.Close();
                }
            }
            }
            finally
            {
            if (asyncTaken)
            {
                Monitor.Exit(OrganizationAsync);
            }
            }
            return result;
        }

        #endregion Add

        #region Delete

        /// <summary>
        /// Succeeds only if at least one row was deleted. Otherwise the transaction is rolled back
        /// and the result is UpdateFailed.
        /// </summary>
        public static Result RemoveOrganization(byte organizationID, int positionID, int actorID)
        {
            Result result = new Result();

            OrganizationDataSetTableAdapters.OrganizationTableAdapter adapter = new OrganizationDataSetTableAdapters.OrganizationTableAdapter();

            SqlConnection con = adapter.Connection;
            // Removal takes no lock and does no duplicate check; it deletes by ID only.
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                // An open failure is logged and mapped into the result. The connection stays
                // closed, so the delete block below is skipped.
                Result.Logger.AddLog("RemoveOrganization :", ex);
                Utility.SetResultByException(result, Entity.Organization, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                // No isolation level is passed here, unlike the Add and Edit methods, so the
                // connection's default applies.
                SqlTransaction SqlTransaction = con.BeginTransaction();
                adapter.Transaction = SqlTransaction;
                try
                {
                    // Delete receives only the organization ID. A count of zero means no row
                    // matched, which is handled in the else branch.
                    if (adapter.Delete(organizationID) > 0)
                    {
                        // The audit entry joins the delete's transaction, so it is kept only if
                        // the delete itself is committed.
                        LogClass.AddLog(actorID, LogAction.DeleteEntity, Entity.Organization, organizationID, SqlTransaction);
                        // IsSucceeded is set before Commit. If Commit throws, the catch runs and
                        // passes this same result object to SetResultByException.
                        result.IsSucceeded = true;
                        SqlTransaction.Commit();
                    }
                    else
                    {
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("RemoveOrganization :", ex);
                    SqlTransaction.Rollback();

                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Organization, ex, out clientException);
                    if (clientException)
                    {
                        // The failure entry carries the organization ID and is written without the
                        // rolled-back transaction.
                        LogClass.AddLog(actorID, LogAction.DeleteFailed, Entity.Organization, organizationID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            return result;
        }

        #endregion Delete

        #region Edit

        /// <summary>
        /// Returns a list instead of a single Result because a tree save can fail at several
        /// positions. On success, or on a single failure, the list holds one entry. A
        /// position-insert failure adds one NotInsertedPosition entry per rejected parent.
        /// </summary>
        public static List<Result> EditOrganization(Organization organization, PositionTreeExtend positions, int actorID)
        {
            // Every path through this method adds at least one entry to results before returning,
            // so callers can always read results[0]. When positions were rejected, the list holds
            // only NotInsertedPosition entries.
            List<Result> results = new List<Result>();

            OrganizationDataSetTableAdapters.OrganizationTableAdapter adapter = new OrganizationDataSetTableAdapters.OrganizationTableAdapter();

            SqlConnection con = adapter.Connection;
            // The lock is taken before the connection opens and covers the duplicate check, the
            // organization update, the whole tree save and the request recomputation.
            Monitor.Enter(OrganizationAsync);
            bool asyncTaken = true;
            try
            {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("EditOrganization :", ex);
                // The list is empty at this point, so an entry is added first to give
                // SetResultByException a Result to fill.
                results.Add(new Result());
                Utility.SetResultByException(results[0], Entity.Organization, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                OrganizationDataSetTableAdapters.OrganizationPositionIDTableAdapter organizationAdapter = new OrganizationDataSetTableAdapters.OrganizationPositionIDTableAdapter();
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);
                organizationAdapter.Connection = con;
                // Tree writes go through organizationAdapter and the later request updates through
                // a third adapter, all on this one transaction, so a rollback undoes every part of
                // the edit.
                organizationAdapter.Transaction = adapter.Transaction = SqlTransaction;
                try
                {
                    // The organization's own ID is excluded, so saving it under its unchanged name
                    // is not reported as a duplicate.
                    int? isDuplicate = adapter.GetOrganizationDuplicate(organization.OrganizationName, organization.OrganizationID);

                    // The count is read with .Value here, so a null count throws and is handled by
                    // the catch. On a duplicate, nothing has been written and the transaction is
                    // discarded when the connection closes.
                    if (isDuplicate.Value > 0)
                    {
                        results.Add(new Result());
                        results[0].ErrorType = ErrorType.DuplicatedRecord;
                    }
                    else
                    {
                        // The old row is read before the update so that a change to the work-year
                        // start can be detected further down.
                        var selectOriginal = adapter.GetOrganizationByOrganizationID(organization.OrganizationID);

                        // UpdateOrganization must touch at least one row; zero means the ID
                        // matched nothing, and the tree is then not processed. The row read just
                        // above must also exist, since its first element is compared further down.
                        if (adapter.UpdateOrganization(organization.OrganizationName, organization.WorkYearStartDay, organization.WorkYearStartMonth, organization.PositionID, organization.ArchiveMonth, organization.OrganizationID) > 0)
                        {
                            // The tree steps run in this order: inserts first, so new nodes get
                            // database IDs; then moves, which use those IDs as parent IDs; then
                            // deletes, after nothing is moved under them any more.
                            OrganizationDataSetTableAdapters.UserTableAdapter userAdapter = new OrganizationDataSetTableAdapters.UserTableAdapter();
                            // The root is passed with no parent and level 0. Rejected positions
                            // add NotInsertedPosition entries to results, but the move and delete
                            // passes still run; the rollback below then undoes them.
                            InsertHierarchy(positions, null, 0, organizationAdapter, userAdapter, results);

                            // Moves start from the root with a null parent, so a root node marked
                            // Move is given a null parent ID.
                            MoveHierarchy(positions, null, organizationAdapter);

                            // DeleteHierarchy needs no parent ID, because each delete is by the
                            // node's own PositionID.
                            DeleteHierarchy(positions, organizationAdapter);

                            // Changing the work-year start day or month shifts every period
                            // boundary. All daily info is invalidated, and each request's start
                            // and end are recomputed from the new start day.
                            if (organization.WorkYearStartDay != selectOriginal[0].WorkYearStartDay || organization.WorkYearStartMonth != selectOriginal[0].WorkYearStartMonth)
                            {
                                // The invalidation runs through the organization adapter inside
                                // this transaction, so it is undone if the edit later rolls back.
                                adapter.InvalidAllDailyInfoes();

                                // The request adapter copies the connection and transaction from
                                // the organization adapter, so its read and every request update
                                // join the edit's transaction.
                                OrganizationDataSetTableAdapters.RequestTableAdapter reqAdapter = new OrganizationDataSetTableAdapters.RequestTableAdapter();
                                reqAdapter.Connection = adapter.Connection;
                                reqAdapter.Transaction = adapter.Transaction;
                                // GetData takes no parameter, so the rows read here are not
                                // filtered by this organization's ID in this method.
                                OrganizationDataSet.RequestDataTable requests = reqAdapter.GetData();
                                foreach (OrganizationDataSet.RequestRow request in requests)
                                {
                                    DateTime jStart;
                                    DateTime jEnd;
                                    // The request's year is derived from its StartDate under the
                                    // new start day. Its month bounds are then rebuilt from that
                                    // year and the stored month number.
                                    ushort year = Minolin.Time.Process.Settings.GetCurrentYear(organization.WorkYearStartDay, request.StartDate);
                                    Minolin.Time.Process.Settings.GetCurrentMonth(organization.WorkYearStartDay, year, request.Month, out jStart, out jEnd);
                                    // Only the start and end dates are rewritten. The stored month
                                    // number is read, not changed.
                                    reqAdapter.UpdateRequest(jStart, jEnd, request.RequestID);
                                }
                            }
                            // Any entry already in results at this point comes from
                            // InsertHierarchy rejecting a position. The whole edit, including the
                            // organization update, is then rolled back.
                            if (results.Count > 0)
                            {
                                // Rolling back here leaves asyncTaken true, so the lock is
                                // released in the finally block, and the NotInsertedPosition
                                // entries are returned as the method's result.
                                SqlTransaction.Rollback();
                            }
                            else
                            {
                                // As in AddOrganization, the lock is released before the audit
                                // entry and the commit, and asyncTaken is cleared so the finally
                                // block does not release it again.
                                Monitor.Exit(OrganizationAsync);
                                asyncTaken = false;
                                LogClass.AddLog(actorID, LogAction.EditEntity, Entity.Organization, organization.OrganizationID, SqlTransaction);
                                SqlTransaction.Commit();
                                // The success entry is added only after Commit returns. If Commit
                                // throws, the catch adds the failure entry instead.
                                results.Add(new Result());
                                results[0].IsSucceeded = true;
                            }
                        }
                        else
                        {
                            // An update that touched no rows adds a single UpdateFailed entry
                            // after an explicit rollback.
                            results.Add(new Result());
                            SqlTransaction.Rollback();
                            results[0].ErrorType = ErrorType.UpdateFailed;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("EditOrganization :", ex);
                    SqlTransaction.Rollback();
                    results.Add(new Result());
                    bool clientException = false;
                    Utility.SetResultByException(results[0], Entity.Organization, ex, out clientException);
                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFailed, Entity.Organization, organization.OrganizationID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            }
            finally
            {
            if (asyncTaken)
            {
                Monitor.Exit(OrganizationAsync);
            }
            }
            return results;
        }

        #endregion Edit

        /// <summary>
        /// Post-order traversal: children are handled before their parent, so a parent is removed
        /// only after any deleted children under it. Nodes without a database ID (PositionID not
        /// above 0) are skipped, because they were never stored.
        /// </summary>
        private static void DeleteHierarchy(PositionTreeExtend position, OrganizationDataSetTableAdapters.OrganizationPositionIDTableAdapter adapter)
        {
            // Children is checked for null, so a leaf may carry either null or an empty list.
            if (position.Children != null)
                foreach (PositionTreeExtend child in position.Children)
                {
                    // Every child is visited before the parent's own check, even when the parent
                    // is not marked Delete, so marked nodes anywhere in the tree are reached. Only
                    // nodes that are themselves marked are removed.
                    DeleteHierarchy(child, adapter);
                }

            if (position.StatusID == (byte)EditingStatus.Delete && position.PositionID > 0)
            {
                // The delete runs on the adapter that carries the edit's transaction, so it is
                // undone if the edit rolls back.
                adapter.DeletePosition(position.PositionID);
            }
        }

        /// <summary>
        /// Pre-order traversal. Edited nodes are renamed, and added nodes are inserted at the given
        /// level under parentID, which writes the new ID back into the tree node so its children
        /// and MoveHierarchy can use it.
        /// </summary>
        private static void InsertHierarchy(PositionTreeExtend position, int? parentID, byte level, OrganizationDataSetTableAdapters.OrganizationPositionIDTableAdapter adapter, OrganizationDataSetTableAdapters.UserTableAdapter userAdapter, List<Result> results)
        {
            // Edit passes only the new name and the ID, so a renamed node keeps its stored parent
            // and level.
            if (position.StatusID == (byte)EditingStatus.Edit)
            {
                adapter.UpdatePosition(position.PositionName, position.PositionID);
            }
            else if (position.StatusID == (byte)EditingStatus.Add)
            {
                int count = 0;
                // A node at level 0 with no parent is the root. It skips the count and is always
                // inserted.
                if (level > 0 || parentID.HasValue)
                {
                    // When level is above 0, parentID always has a value, because each recursive
                    // call passes the parent node's int PositionID.
                    count = Convert.ToInt32(userAdapter.GetPositionsCount(parentID.Value));
                }
                // An added position is inserted only while GetPositionsCount for its parent is
                // below 2. Otherwise the parent's ID goes into results as NotInsertedPosition.
                if (count < 2)
                {
                    // Example: a new node under parent 17, where GetPositionsCount(17) returns 1,
                    // is inserted, and the returned ID replaces its PositionID. If the count were
                    // 2, the node would instead produce an entry with Value "17" and ErrorType
                    // NotInsertedPosition.
                    position.PositionID = Convert.ToInt32(adapter.InsertPostion(parentID, position.PositionName, level));
                }
                else
                {
                    // The entry's Value holds the parent's ID as text, so the caller can tell
                    // which parent refused the new position.
                    results.Add(new Result() { Value = parentID.Value.ToString(), ErrorType = ErrorType.NotInsertedPosition });
                    // Returning here skips the rejected node's whole subtree, since its children
                    // would have no parent ID.
                    return;
                }
            }

            // Children of edited, moved, deleted and unchanged nodes are visited too, so added
            // nodes anywhere below them are still inserted.
            if (position.Children != null)
            {
                // Level is a byte. Each depth adds one, so the root is 0 and its children are 1.
                byte childLevel = (byte)(level + 1);
                foreach (PositionTreeExtend child in position.Children)
                {
                    // Each child receives this node's PositionID, which is the newly inserted ID
                    // when this node was added above.
                    InsertHierarchy(child, position.PositionID, childLevel, adapter, userAdapter, results);
                }
            }
        }

        /// <summary>
        /// The parent is taken from the node's place in the submitted tree. A node marked Move is
        /// re-parented to whichever node now contains it.
        /// </summary>
        private static void MoveHierarchy(PositionTreeExtend position, int? parentID, OrganizationDataSetTableAdapters.OrganizationPositionIDTableAdapter adapter)
        {
            // Only the parent ID changes. The level stored with the position is not passed, so a
            // move to a different depth keeps the old level value.
            if (position.StatusID == (byte)EditingStatus.Move)
            {
                adapter.UpdatePositionParentID(parentID, position.PositionID);
            }
            if (position.Children != null)
                foreach (PositionTreeExtend child in position.Children)
                {
                    // The recursion passes each node's current PositionID, so after
                    // InsertHierarchy has run, a moved node can be placed under a newly added
                    // parent.
                    MoveHierarchy(child, position.PositionID, adapter);
                }
        }

        #endregion Organization
        #region Title

        /// <summary>
        /// The role cases follow the same pattern as organizations, except role 1 falls to the
        /// empty default. On failure the list holds one entry with TitleID -1 and name "NAN".
        /// </summary>
        public static List<Title> GetAuthorizedTitles(int actorID)
        {
            List<Title> titles = new List<Title>();
            try
            {
                // The role is looked up once per call. A null role matches no case and gives an
                // empty list.
                byte? roleID = Minolin.Time.General.UserUtil.GetRoleIDByUserID(actorID);

                OrganizationDataSetTableAdapters.TitleTableAdapter adapter = new OrganizationDataSetTableAdapters.TitleTableAdapter();

                OrganizationDataSet.TitleDataTable data;
                switch (roleID)
                {
                    // کاربری که در گروه مدیریت قرار دارد و مدیر نیست
                    // اجازه دسترسی به عنوان های سازمانی را ندارد
                    case 2:
                    case 3:
                        // Roles 2 and 3 share one query keyed by the actor's user ID; role 4 uses
                        // its own.
                        data = adapter.GetTitlesByNonRoleID4(actorID);
                        break;
                    case 4:
                        data = adapter.GetTitlesByRoleID4(actorID);
                        break;
                    case 5:
                        data = adapter.GetTitles();
                        break;
                    default:
                        data = new OrganizationDataSet.TitleDataTable();
                        break;
                }

                // Only organization ID, title ID and name are copied, and the list is sorted by
                // name.
                titles.AddRange(data.Select(n => new Title() { OrganizationID = n.OrganizationID, TitleID = n.TitleID, TitleName = n.TitleName }).OrderBy(m => m.TitleName));
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetAuthorizedTitles :", ex);
                titles.Add(new Title() { TitleID = -1, TitleName = "NAN" });
            }

            return titles;
        }

        /// <summary>
        /// Same role scoping as GetAuthorizedTitles. A null UsedCount is reported as 0. On failure
        /// the list holds one entry with TitleID -1.
        /// </summary>
        public static List<TitleUsedCount> GetAuthorizedTitleUsedCount(int actorID)
        {
            List<TitleUsedCount> titleUsedCounts = new List<TitleUsedCount>();

            try
            {
                byte? roldID = Minolin.Time.General.UserUtil.GetRoleIDByUserID(actorID);

                OrganizationDataSetTableAdapters.TitleUsedCountTableAdapter adapter = new OrganizationDataSetTableAdapters.TitleUsedCountTableAdapter();

                // data starts null, but every branch of the switch assigns it before the
                // projection.
                OrganizationDataSet.TitleUsedCountDataTable data = null;
                switch (roldID)
                {
                    // کاربری که در گروه مدیریت قرار دارد و مدیر نیست
                    // اجازه دسترسی به عنوان های سازمانی را ندارد
                    case 2:
                    case 3:
                        data = adapter.GetTitlesUsedCountByNonRoleID4(actorID);
                        break;
                    case 4:
                        data = adapter.GetTitlesUsedCountByRoleID4(actorID);
                        break;
                    case 5:
                        data = adapter.GetTitlesUsedCount();
                        break;
                    default:
                        data = new OrganizationDataSet.TitleUsedCountDataTable();
                        break;
                }

                // Unlike GetAuthorizedTitles, this list is not sorted; rows stay in query order.
                titleUsedCounts.AddRange(data.Select(n => new TitleUsedCount() { TitleID = n.TitleID, UsedCount = n.IsUsedCountNull() ? 0 : n.UsedCount }));
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetAuthorizedTitleUsedCount :", ex);
                titleUsedCounts.Add(new TitleUsedCount() { TitleID = -1 });
            }

            return titleUsedCounts;
        }

        /// <summary>
        /// Adds a title under TitleAsync, following the same steps as AddOrganization: duplicate
        /// check, insert, release of the lock, audit entry, commit. On success Result.Value holds
        /// the new title ID as text.
        /// </summary>
        public static Result AddTitle(Title title, int actorID)
        {
            Result result = new Result();

            OrganizationDataSetTableAdapters.TitleTableAdapter adapter = new OrganizationDataSetTableAdapters.TitleTableAdapter();

            SqlConnection con = adapter.Connection;
            Monitor.Enter(TitleAsync);
            bool asyncTaken = true;
            try
            {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddTitle :", ex);
                Utility.SetResultByException(result, Entity.Title, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // Title names are unique per organization, not globally.
                    int? isDuplicate = adapter.GetTitleDuplicate(title.TitleName, title.OrganizationID, null);

                    if (isDuplicate > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                    }
                    else
                    {
                        // InsertTitle returns the new ID as a scalar. It becomes both the audit
                        // target and Result.Value.
                        int code = Convert.ToInt32(adapter.InsertTitle(title.TitleName, title.OrganizationID));
                        // IsSucceeded is set before the lock is released and the commit runs. If
                        // the audit entry or the commit throws, the catch rolls back and passes
                        // this same result to SetResultByException.
                        result.IsSucceeded = true;
                        Monitor.Exit(TitleAsync);
                        asyncTaken = false;
                        LogClass.AddLog(actorID, LogAction.AddEntity, Entity.Title, code, SqlTransaction);
                        SqlTransaction.Commit();
                        result.Value = code.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddTitle :", ex);
                    SqlTransaction.Rollback();

                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Title, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFailed, Entity.Title, null);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            }
            finally
            {
            if (asyncTaken)
            {
                Monitor.Exit(TitleAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// Edits a title under TitleAsync. The duplicate check excludes the title's own ID, so
        /// saving under an unchanged name is accepted.
        /// </summary>
        public static Result EditTitle(Title title, int actorID)
        {
            Result result = new Result();

            OrganizationDataSetTableAdapters.TitleTableAdapter adapter = new OrganizationDataSetTableAdapters.TitleTableAdapter();

            SqlConnection con = adapter.Connection;
            Monitor.Enter(TitleAsync);
            bool asyncTaken = true;
            try
            {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("EditTitle :", ex);
                Utility.SetResultByException(result, Entity.Title, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // The check runs against the organization given in the request, which is also
                    // the organization written by UpdateTitle, so moving a title to another
                    // organization is checked against that organization's names.
                    int? isDuplicate = adapter.GetTitleDuplicate(title.TitleName, title.OrganizationID, title.TitleID);

                    if (isDuplicate.Value > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                    }
                    else if (adapter.UpdateTitle(title.TitleName, title.OrganizationID, title.TitleID) > 0)
                    {
                        // The lock is released only after the update has succeeded; the audit
                        // entry and the commit follow outside it.
                        result.IsSucceeded = true;
                        Monitor.Exit(TitleAsync);
                        asyncTaken = false;
                        LogClass.AddLog(actorID, LogAction.EditEntity, Entity.Title, title.TitleID, SqlTransaction);
                        SqlTransaction.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        // Zero rows updated means the TitleID matched nothing. The transaction is
                        // rolled back explicitly, and UpdateFailed is reported.
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("EditTitle :", ex);
                    SqlTransaction.Rollback();

                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Title, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFailed, Entity.Title, title.TitleID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            }
            finally
            {
            if (asyncTaken)
            {
                Monitor.Exit(TitleAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// Deletes a title by ID in its own transaction, without taking TitleAsync.
        /// </summary>
        public static Result RemoveTitle(int titleID, int actorID)
        {
            Result result = new Result();

            OrganizationDataSetTableAdapters.TitleTableAdapter adapter = new OrganizationDataSetTableAdapters.TitleTableAdapter();

            SqlConnection con = adapter.Connection;
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("RemoveTitle :", ex);
                Utility.SetResultByException(result, Entity.Title, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction();

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // Any positive row count is treated as success here, unlike RemoveOffice and
                    // RemoveZone, which require exactly one row.
                    if (adapter.DeleteTitle(titleID) > 0)
                    {
                        LogClass.AddLog(actorID, LogAction.DeleteEntity, Entity.Title, titleID, SqlTransaction);
                        SqlTransaction.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("RemoveTitle :", ex);
                    SqlTransaction.Rollback();

                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Title, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.DeleteFailed, Entity.Title, titleID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            return result;
        }
        #endregion Title
        #region TransportService

        /// <summary>
        /// Role 1 and unknown roles get an empty list. On failure the list holds one entry with ID
        /// -1 and name "NAN".
        /// </summary>
        public static List<TransportService> GetAuthorizedTransportServices(int actorID)
        {
            // The list stays empty for role 1 and for unknown roles, and receives one -1 "NAN"
            // entry if the lookup or the query throws.
            List<TransportService> transportServices = new List<TransportService>();
            try
            {
                byte? roleID = Minolin.Time.General.UserUtil.GetRoleIDByUserID(actorID);

                OrganizationDataSetTableAdapters.TransportServiceTableAdapter adapter = new OrganizationDataSetTableAdapters.TransportServiceTableAdapter();

                // data starts null, but every switch branch assigns it.
                OrganizationDataSet.TransportServiceDataTable data = null;
                switch (roleID)
                {
                    case 2:
                    case 3:
                        data = adapter.GetTransportServiceByNonRoleID4(actorID);
                        break;
                    case 4:
                        data = adapter.GetTransportServiceByRoleID4(actorID);
                        break;
                    case 5:
                        data = adapter.GetTransportServices();
                        break;
                    default:
                        data = new OrganizationDataSet.TransportServiceDataTable();
                        break;
                }
                // Only organization ID, service ID and name are copied; the list is sorted by
                // service name.
                transportServices.AddRange(data.Select(n => new TransportService() { OrganizationID = n.OrganizationID, TransportServiceID = n.TransportServiceID, TransportServiceName = n.TransportServiceName }).OrderBy(m => m.TransportServiceName));
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetAuthorizedTransportServices :", ex);
                transportServices.Add(new TransportService() { TransportServiceID = -1, TransportServiceName = "NAN" });
            }

            return transportServices;
        }

        /// <summary>
        /// Adds a transport service under TransportServiceAsync. asyncTaken starts false and
        /// becomes true right after Monitor.Enter; the finally block uses it to decide whether the
        /// lock still has to be released.
        /// </summary>
        public static Result AddTransportService(TransportService transportService, int actorID)
        {
            Result result = new Result();

            bool asyncTaken = false;

            OrganizationDataSetTableAdapters.TransportServiceTableAdapter adapter = new OrganizationDataSetTableAdapters.TransportServiceTableAdapter();

            SqlConnection con = adapter.Connection;
            Monitor.Enter(TransportServiceAsync);
            asyncTaken = true;
            try
            {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddTransportService :", ex);
                Utility.SetResultByException(result, Entity.TransportService, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // Transport service names are checked for duplicates within one organization.
                    int? isDuplicate = adapter.GetTransportServiceNameDuplicate(transportService.OrganizationID, null, transportService.TransportServiceName);

                    if (isDuplicate > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                    }
                    else
                    {
                        // The returned ID becomes both the audit target and Result.Value. The lock
                        // is released right after the row is written.
                        int code = Convert.ToInt32(adapter.InsertTransportService(transportService.OrganizationID, transportService.TransportServiceName));
                        Monitor.Exit(TransportServiceAsync);
                        asyncTaken = false;

                        LogClass.AddLog(actorID, LogAction.AddEntity, Entity.TransportService, code, SqlTransaction);
                        SqlTransaction.Commit();
                        result.Value = code.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddTransportService :", ex);
                    SqlTransaction.Rollback();

                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.TransportService, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFailed, Entity.TransportService, null);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            }
            finally
            {
            if (asyncTaken)
            {
                Monitor.Exit(TransportServiceAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// Edits a transport service under TransportServiceAsync, excluding its own ID from the
        /// duplicate check.
        /// </summary>
        public static Result EditTransportService(TransportService transportService, int actorID)
        {
            Result result = new Result();

            bool asyncTaken = false;

            OrganizationDataSetTableAdapters.TransportServiceTableAdapter adapter = new OrganizationDataSetTableAdapters.TransportServiceTableAdapter();

            SqlConnection con = adapter.Connection;
            Monitor.Enter(TransportServiceAsync);
            asyncTaken = true;
            try
            {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("EditTransportService :", ex);
                Utility.SetResultByException(result, Entity.TransportService, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // The arguments come in a different order from the other duplicate checks:
                    // organization ID, excluded ID, then name.
                    int? isDuplicate = adapter.GetTransportServiceNameDuplicate(transportService.OrganizationID, transportService.TransportServiceID, transportService.TransportServiceName);

                    if (isDuplicate.Value > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                    }
                    else if (adapter.Update(transportService.OrganizationID, transportService.TransportServiceName, transportService.TransportServiceID) > 0)
                    {
                        // The lock is released once the update has touched a row; the audit entry
                        // and commit follow outside it.
                        Monitor.Exit(TransportServiceAsync);
                        asyncTaken = false;
                        LogClass.AddLog(actorID, LogAction.EditEntity, Entity.TransportService, transportService.TransportServiceID, SqlTransaction);
                        SqlTransaction.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        // Zero rows updated means the ID matched nothing, so the transaction is
                        // rolled back explicitly.
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("EditTransportService :", ex);
                    SqlTransaction.Rollback();

                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.TransportService, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFailed, Entity.TransportService, transportService.TransportServiceID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            }
            finally
            {
            if (asyncTaken)
            {
                Monitor.Exit(TransportServiceAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Deletes a transport service by ID in its own transaction, without taking
        /// TransportServiceAsync. Any positive row count is success.
        /// </summary>
        public static Result RemoveTransportService(int transportServiceID, int actorID)
        {
            Result result = new Result();

            OrganizationDataSetTableAdapters.TransportServiceTableAdapter adapter = new OrganizationDataSetTableAdapters.TransportServiceTableAdapter();

            SqlConnection con = adapter.Connection;
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("RemoveTransportService :", ex);
                Utility.SetResultByException(result, Entity.TransportService, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction();

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // Delete receives only the ID. A count of zero is rolled back and reported as
                    // UpdateFailed.
                    if (adapter.Delete(transportServiceID) > 0)
                    {
                        LogClass.AddLog(actorID, LogAction.DeleteEntity, Entity.TransportService, transportServiceID, SqlTransaction);
                        SqlTransaction.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("RemoveTransportService :", ex);
                    SqlTransaction.Rollback();

                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.TransportService, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.DeleteFailed, Entity.TransportService, transportServiceID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            return result;
        }
        #endregion TransportService
        #region Office
        #region Office
        /// <summary>
        /// Unscoped: returns every office regardless of role. On failure the list holds one entry
        /// with OfficeID -1 and name "NAN".
        /// </summary>
        public static List<Office> GetOffices()
        {
            List<Office> offices;
            try
            {
                var adapter = new OrganizationDataSetTableAdapters.OfficeTableAdapter();
                var data = adapter.GetOffices();
                // A null Description becomes an empty string. ZoneID is copied as it is, and the
                // list is sorted by office name.
                offices = data.Select(n => new Office() { Description = n.IsDescriptionNull() ? string.Empty : n.Description, OfficeID = n.OfficeID, OfficeName = n.OfficeName, ZoneID = n.ZoneID }).OrderBy(m => m.OfficeName).ToList();
            }
            catch (Exception ex)
            {
                // Failures of this method are logged under the "GetAuthorizedOffices :" label, so
                // that text is the one to search for in the log.
                Result.Logger.AddLog("GetAuthorizedOffices :", ex);

                offices = new List<Office>();
                offices.Add(new Office() { OfficeID = -1, OfficeName = "NAN" });
            }

            return offices;
        }
        #endregion Office
        #region AuthorizedOffice
        /// <summary>
        /// Roles 2, 3 and 4 each have their own scoped query. Role 5 sees all offices.
        /// </summary>
        public static List<Office> GetAuthorizedOffices(int actorID)
        {
            List<Office> offices;
            try
            {
                // A null role matches no case, so a user with no role gets an empty list.
                byte? roldID = Minolin.Time.General.UserUtil.GetRoleIDByUserID(actorID);

                OrganizationDataSetTableAdapters.OfficeTableAdapter adapter = new OrganizationDataSetTableAdapters.OfficeTableAdapter();

                OrganizationDataSet.OfficeDataTable data;
                switch (roldID)
                {
                    case 2:
                        data = adapter.GetAuthorizedOfficesByRoleID2(actorID);
                        break;
                    case 3:
                        data = adapter.GetAuthorizedOfficesByRoleID3(actorID);
                        break;
                    case 4:
                        data = adapter.GetAuthorizedOfficesByRoleID4(actorID);
                        break;
                    case 5:
                        data = adapter.GetOffices();
                        break;
                    default:
                        data = new OrganizationDataSet.OfficeDataTable();
                        break;
                }

                // The same projection as GetOffices: null descriptions become empty strings and
                // the list is sorted by office name.
                offices = data.Select(n => new Office() { Description = n.IsDescriptionNull() ? string.Empty : n.Description, OfficeID = n.OfficeID, OfficeName = n.OfficeName, ZoneID = n.ZoneID }).OrderBy(m => m.OfficeName).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetAuthorizedOffices :", ex);

                offices = new List<Office>();
                // One -1 "NAN" entry marks a failed lookup or query.
                offices.Add(new Office() { OfficeID = -1, OfficeName = "NAN" });
            }

            return offices;
        }
        #endregion AuthorizedOffice
        /// <summary>
        /// Despite the shared name, this overload returns OfficeInfo for one organization's zones,
        /// read from the ZoneOffice query.
        /// </summary>
        public static List<OfficeInfo> GetOffices(byte organizatioID)
        {
            // The adapter is created before the try, so only the query and the projection fall
            // back to the marker entry.
            OrganizationDataSetTableAdapters.ZoneOfficeTableAdapter adapter = new OrganizationDataSetTableAdapters.ZoneOfficeTableAdapter();
            List<OfficeInfo> offices = new List<OfficeInfo>();
            try
            {
                // Each ZoneOffice row's Name column becomes OfficeName; only the ID and the name
                // are copied.
                offices.AddRange(adapter.GetZoneOffices(organizatioID).Select(n => new OfficeInfo() { OfficeID = n.OfficeID, OfficeName = n.Name }));
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetOffices :", ex);
                // This marker is spelled "Nan", unlike the "NAN" of the other office readers, so
                // callers testing for it must match this casing.
                offices.Add(new OfficeInfo() { OfficeID = -1, OfficeName = "Nan" });
            }
            return offices;
        }

        #region OfficeUsedCount
        /// <summary>
        /// Returns usage counts per office, scoped by role like GetAuthorizedOffices: roles 2 to 4
        /// have their own queries, role 5 sees all and other roles get an empty list. A null count
        /// is read as 0, and a failure gives one entry with OfficeID -1.
        /// </summary>
        public static List<OfficeUsedCount> GetAuthorizedOfficesUsedCount(int actorID)
        {
            List<OfficeUsedCount> offices;
            try
            {
                byte? roldID = Minolin.Time.General.UserUtil.GetRoleIDByUserID(actorID);

                OrganizationDataSetTableAdapters.OfficeUsedCountTableAdapter adapter = new OrganizationDataSetTableAdapters.OfficeUsedCountTableAdapter();

                OrganizationDataSet.OfficeUsedCountDataTable data;
                switch (roldID)
                {
                    case 2:
                        data = adapter.GetAuthorizedOfficesUsedCountByRoleID2(actorID);
                        break;
                    case 3:
                        data = adapter.GetAuthorizedOfficesUsedCountByRoleID3(actorID);
                        break;
                    case 4:
                        data = adapter.GetAuthorizedOfficesUsedCountByRoleID4(actorID);
                        break;
                    case 5:
                        data = adapter.GetOfficesUsedCount();
                        break;
                    default:
                        data = new OrganizationDataSet.OfficeUsedCountDataTable();
                        break;
                }

                // The list is not sorted; rows stay in query order.
                offices = data.Select(n => new OfficeUsedCount() { OfficeID = n.OfficeID, UsedCount = n.IsUsedCountNull() ? 0 : n.UsedCount }).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetAuthorizedOfficesUsedCount :", ex);
                offices = new List<OfficeUsedCount>();
                offices.Add(new OfficeUsedCount() { OfficeID = -1 });
            }
            return offices;
        }
        #endregion OfficeUsedCount

        /// <summary>
        /// Adds an office under OfficeAsync. The duplicate check, the insert and the success audit
        /// entry share one transaction; the lock is released once the row is written.
        /// </summary>
        public static Result AddOffice(Office office, int actorID)
        {
            Result result = new Result();

            bool asyncTaken = false;

            OrganizationDataSetTableAdapters.OfficeTableAdapter adapter = new OrganizationDataSetTableAdapters.OfficeTableAdapter();

            SqlConnection con = adapter.Connection;
            Monitor.Enter(OfficeAsync);
            asyncTaken = true;
            try
            {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddOffice :", ex);
                Utility.SetResultByException(result, Entity.Office, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // Office names are unique within a zone.
                    int? isDuplicate = adapter.GetOfficeDuplicate(office.OfficeName, null, office.ZoneID);

                    if (isDuplicate > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                    }
                    else
                    {
                        // InsertOffice takes name, zone and description. The returned ID is the
                        // audit target and Result.Value.
                        int code = Convert.ToInt32(adapter.InsertOffice(office.OfficeName, office.ZoneID, office.Description));
                        Monitor.Exit(OfficeAsync);
                        asyncTaken = false;
                        LogClass.AddLog(actorID, LogAction.AddEntity, Entity.Office, code, SqlTransaction);
                        SqlTransaction.Commit();
                        result.Value = code.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddOffice :", ex);
                    SqlTransaction.Rollback();
                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Office, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFailed, Entity.Office, null);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            }
            finally
            {
            if (asyncTaken)
            {
                Monitor.Exit(OfficeAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// Edits an office under OfficeAsync, excluding its own ID from the duplicate check within
        /// its zone.
        /// </summary>
        public static Result EditOffice(Office office, int actorID)
        {
            Result result = new Result();

            bool asyncTaken = false;

            OrganizationDataSetTableAdapters.OfficeTableAdapter adapter = new OrganizationDataSetTableAdapters.OfficeTableAdapter();

            SqlConnection con = adapter.Connection;

            Monitor.Enter(OfficeAsync);
            asyncTaken = true;
            try
            {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("EditOffice :", ex);
                Utility.SetResultByException(result, Entity.Office, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // The request's ZoneID is used only for this duplicate check; UpdateOffice
                    // below receives name, description and ID.
                    int? isDuplicate = adapter.GetOfficeDuplicate(office.OfficeName, office.OfficeID, office.ZoneID);

                    if (isDuplicate.Value > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                    }
                    else if (adapter.UpdateOffice(office.OfficeName, office.Description, office.OfficeID) > 0)
                    {
                        // The lock is released once the update has touched a row; the audit entry
                        // and commit follow outside it.
                        Monitor.Exit(OfficeAsync);
                        asyncTaken = false;
                        LogClass.AddLog(actorID, LogAction.EditEntity, Entity.Office, office.OfficeID, SqlTransaction);
                        SqlTransaction.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        // Zero rows updated means the OfficeID matched nothing, so the transaction
                        // is rolled back explicitly.
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("EditOffice :", ex);
                    SqlTransaction.Rollback();
                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Office, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFailed, Entity.Office, office.OfficeID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            }
            finally
            {
            if (asyncTaken)
            {
                Monitor.Exit(OfficeAsync);
            }
            }
            return result;
        }

        public static Result RemoveOffice(int officeID, int actorID)
        {
            Result result = new Result();
            // No lock is taken for removal.
            OrganizationDataSetTableAdapters.OfficeTableAdapter adapter = new OrganizationDataSetTableAdapters.OfficeTableAdapter();
            SqlConnection con = adapter.Connection;
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("RemoveOffice :", ex);
                Utility.SetResultByException(result, Entity.Office, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                // No isolation level is passed, so the connection's default applies to the delete
                // and the cleanup.
                SqlTransaction SqlTransaction = con.BeginTransaction();
                try
                {
                    adapter.Transaction = SqlTransaction;
                    // Cleanup runs only when exactly one office row was deleted. Any other count
                    // rolls back.
                    if (adapter.DeleteOffice(officeID) == 1)
                    {
                        // Announcement targets for the office are removed first. Announcements
                        // left with no target are then deleted. The office's role assignments are
                        // removed last.
                        adapter.DeleteAnnouncementTargets(officeID);
                        adapter.DeleteNoTargetAnnouncements();
                        // All three cleanup calls run on the same transaction as the office
                        // delete, so either all of them are committed with the audit entry or all
                        // are rolled back.
                        adapter.DeleteOfficeInRole(officeID);
                        // The audit entry joins the transaction and is kept only if the commit
                        // succeeds.
                        LogClass.AddLog(actorID, LogAction.DeleteEntity, Entity.Office, officeID, SqlTransaction);
                        SqlTransaction.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        // A count of zero, or more than one, ends here with UpdateFailed and no
                        // cleanup.
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("RemoveOffice :", ex);
                    SqlTransaction.Rollback();
                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Office, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.DeleteFailed, Entity.Office, officeID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            return result;
        }
        #endregion Office
        #region Zone

        /// <summary>
        /// Unscoped: returns every zone regardless of role.
        /// </summary>
        public static List<Zone> GetZones()
        {
            // The list is built inside the try; on failure it is replaced by a new list holding
            // one -1 "NAN" entry.
            List<Zone> zones;
            try
            {
                var adapter = new OrganizationDataSetTableAdapters.ZoneTableAdapter();
                var data = adapter.GetZones();
                // A null Description becomes an empty string, and the list is sorted by zone name.
                zones = data.Select(n => new Zone() { Description = n.IsDescriptionNull() ? string.Empty : n.Description, OrganizationID = n.OrganizationID, ZoneID = n.ZoneID, ZoneName = n.ZoneName }).OrderBy(m => m.ZoneName).ToList();
            }
            catch (Exception ex)
            {
                // Failures of this method are logged under the "GetAuthorizedZones :" label, the
                // same text that GetAuthorizedZones uses.
                Result.Logger.AddLog("GetAuthorizedZones :", ex);

                zones = new List<Zone>();
                zones.Add(new Zone() { ZoneID = -1, ZoneName = "NAN" });
            }

            return zones;
        }

        /// <summary>
        /// Returns role-scoped zones: roles 2, 3 and 4 each have their own query, role 5 sees all
        /// zones, and other or missing roles get an empty list. A failure gives one ZoneID -1 "NAN"
        /// entry.
        /// </summary>
        public static List<Zone> GetAuthorizedZones(int actorID)
        {
            List<Zone> zones;
            try
            {
                OrganizationDataSetTableAdapters.ZoneTableAdapter adapter = new OrganizationDataSetTableAdapters.ZoneTableAdapter();
                byte? roldID = Minolin.Time.General.UserUtil.GetRoleIDByUserID(actorID);

                OrganizationDataSet.ZoneDataTable data;
                switch (roldID)
                {
                    case 2:
                        data = adapter.GetAuthorizedZoneByRoleID2(actorID);
                        break;
                    case 3:
                        data = adapter.GetAuthorizedZoneByRoleID3(actorID);
                        break;
                    case 4:
                        data = adapter.GetAuthorizedZoneByRoleID4(actorID);
                        break;
                    case 5:
                        data = adapter.GetZones();
                        break;
                    default:
                        data = new OrganizationDataSet.ZoneDataTable();
                        break;
                }

                // The same projection as GetZones, sorted by zone name.
                zones = data.Select(n => new Zone() { Description = n.IsDescriptionNull() ? string.Empty : n.Description, OrganizationID = n.OrganizationID, ZoneID = n.ZoneID, ZoneName = n.ZoneName }).OrderBy(m => m.ZoneName).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetAuthorizedZones :", ex);

                zones = new List<Zone>();
                zones.Add(new Zone() { ZoneID = -1, ZoneName = "NAN" });
            }
            return zones;
        }

        /// <summary>
        /// Null device or employee counts are reported as 0. On failure the list holds one entry
        /// with ZoneID -1.
        /// </summary>
        public static List<ZoneUsedCount> GetAuthorizedZonesUsedCount(int actorID)
        {
            List<ZoneUsedCount> zones;
            try
            {
                var adapter = new OrganizationDataSetTableAdapters.ZoneUsedCountTableAdapter();
                // roldID is a byte? here as in the other readers, so a null role reaches the
                // default branch.
                var roldID = Minolin.Time.General.UserUtil.GetRoleIDByUserID(actorID);

                OrganizationDataSet.ZoneUsedCountDataTable data;
                switch (roldID)
                {
                    case 2:
                        data = adapter.GetAuthorizedZoneUsedCountByRoleID2(actorID);
                        break;
                    case 3:
                        data = adapter.GetAuthorizedZoneUsedCountByRoleID3(actorID);
                        break;
                    case 4:
                        data = adapter.GetAuthorizedZoneUsedCountByRoleID4(actorID);
                        break;
                    case 5:
                        data = adapter.GetZonesUsedCount();
                        break;
                    default:
                        data = new OrganizationDataSet.ZoneUsedCountDataTable();
                        break;
                }

                // Device and employee counts are read independently, so either can be 0 while the
                // other is not. The list is not sorted.
                zones = data.Select(n => new ZoneUsedCount() { ZoneID = n.ZoneID, DeviceUsedCount = n.IsDeviceCountNull() ? 0 : n.DeviceCount, EmployeeUsedCount = n.IsEmployeeCountNull() ? 0 : n.EmployeeCount }).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetAuthorizedZonesUsedCount :", ex);

                zones = new List<ZoneUsedCount>();
                zones.Add(new ZoneUsedCount() { ZoneID = -1 });
            }
            return zones;
        }

        /// <summary>
        /// Adds a zone under ZoneAsync. The duplicate check within the organization, the insert and
        /// the success audit entry share one transaction.
        /// </summary>
        public static Result AddZone(Zone zone, int actorID)
        {
            bool asyncTaken = false;
            Result result = new Result();

            OrganizationDataSetTableAdapters.ZoneTableAdapter adapter = new OrganizationDataSetTableAdapters.ZoneTableAdapter();

            SqlConnection con = adapter.Connection;
            Monitor.Enter(ZoneAsync);
            asyncTaken = true;
            try
            {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddZone :", ex);
                Utility.SetResultByException(result, Entity.Zone, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // Zone names are unique within an organization.
                    var isDuplicate = adapter.GetZoneDuplicate(zone.ZoneName, null, zone.OrganizationID);

                    if (isDuplicate > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                    }
                    else
                    {
                        // InsertZone takes name, organization and description. The returned ID is
                        // the audit target and Result.Value.
                        int code = Convert.ToInt32(adapter.InsertZone(zone.ZoneName, zone.OrganizationID, zone.Description));
                        // The lock is released right after the insert, before the audit entry and
                        // the commit.
                        Monitor.Exit(ZoneAsync);
                        asyncTaken = false;
                        LogClass.AddLog(actorID, LogAction.AddEntity, Entity.Zone, code, SqlTransaction);
                        SqlTransaction.Commit();
                        result.Value = code.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddZone :", ex);
                    SqlTransaction.Rollback();
                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Zone, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFailed, Entity.Zone, null);
                    }
                }
                finally
                {
                    con.Close();
                }
            }

            }
            finally
            {
            if (asyncTaken)
            {
                Monitor.Exit(ZoneAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Edits a zone under ZoneAsync, excluding its own ID from the duplicate check.
        /// </summary>
        public static Result EditZone(Zone zone, int actorID)
        {
            bool asyncTaken = false;
            Result result = new Result();

            OrganizationDataSetTableAdapters.ZoneTableAdapter adapter = new OrganizationDataSetTableAdapters.ZoneTableAdapter();

            SqlConnection con = adapter.Connection;
            Monitor.Enter(ZoneAsync);
            asyncTaken = true;
            try
            {
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("EditZone :", ex);
                Utility.SetResultByException(result, Entity.Zone, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // The request's OrganizationID is used only for this check; UpdateZone below
                    // receives name, description and ID.
                    int? isDuplicate = adapter.GetZoneDuplicate(zone.ZoneName, zone.ZoneID, zone.OrganizationID);

                    if (isDuplicate.Value > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                    }
                    else if (adapter.UpdateZone(zone.ZoneName, zone.Description, zone.ZoneID) > 0)
                    {
                        // The lock is released once the update has touched a row, and asyncTaken
                        // is cleared so the finally does not release it again.
                        Monitor.Exit(ZoneAsync);
                        asyncTaken = false;
                        LogClass.AddLog(actorID, LogAction.EditEntity, Entity.Zone, zone.ZoneID, SqlTransaction);
                        SqlTransaction.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        // Zero rows updated means the ZoneID matched nothing, so the transaction
                        // is rolled back explicitly.
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("EditZone :", ex);
                    SqlTransaction.Rollback();
                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Zone, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFailed, Entity.Zone, zone.ZoneID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            }
            finally
            {
            if (asyncTaken)
            {
                Monitor.Exit(ZoneAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// Deletes a zone by ID in its own transaction, without taking ZoneAsync.
        /// </summary>
        public static Result RemoveZone(int zoneID, int actorID)
        {
            Result result = new Result();
            OrganizationDataSetTableAdapters.ZoneTableAdapter adapter = new OrganizationDataSetTableAdapters.ZoneTableAdapter();
            SqlConnection con = adapter.Connection;
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("RemoveZone :", ex);
                Utility.SetResultByException(result, Entity.Zone, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction();
                try
                {
                    adapter.Transaction = SqlTransaction;
                    // Only an exact single-row delete counts as success.
                    if (adapter.DeleteZone(zoneID) == 1)
                    {
                        // The audit entry joins the delete's transaction and is kept only if the
                        // commit succeeds.
                        LogClass.AddLog(actorID, LogAction.DeleteEntity, Entity.Zone, zoneID, SqlTransaction);
                        SqlTransaction.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("RemoveZone :", ex);
                    SqlTransaction.Rollback();
                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Zone, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.DeleteFailed, Entity.Zone, zoneID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            return result;
        }
        #endregion Zone
        #region DelegateOption

        /// <summary>
        /// Returns a flat, pre-order list: each authorized root position followed by all its
        /// descendants. roldID.Value throws for a user with no role, which ends in the catch with a
        /// single -1 "NAN" entry.
        /// </summary>
        public static List<Position> GetAuthorizedPosition(int actorID)
        {
            List<Position> positionTrees = new List<Position>();

            try
            {
                // positions holds every position as a flat list; positionTrees receives only the
                // authorized subtrees, copied from it.
                var positions = new List<Position>();

                // The whole position table is loaded once, and the tree is built in memory from
                // ParentID links.
                GeneralDataSet.PositionDataTable data = new Minolin.Time.General.GeneralDataSetTableAdapters.PositionTableAdapter().GetPosition();

                // Level is copied from the stored row, not computed from depth in the tree.
                positions.AddRange(data.Select(n => new Position() { ParentID = n.IsParentIDNull() ? (int?)null : n.ParentID, PositionID = n.PositionID, PositionName = n.PositionName, Level = n.Level }));

                OrganizationDataSetTableAdapters.OrganizationPositionIDTableAdapter adapter = new OrganizationDataSetTableAdapters.OrganizationPositionIDTableAdapter();

                byte? roldID = Minolin.Time.General.UserUtil.GetRoleIDByUserID(actorID);

                OrganizationDataSet.OrganizationPositionIDDataTable orgData;
                switch (roldID.Value)
                {
                    case 2:
                    case 3:
                        // Roles 2 and 3 share one query; role 1 falls to the empty default, which
                        // adds nothing.
                        orgData = adapter.GetAuthorizedPositionIDByNonRoleID4(actorID);
                        break;
                    case 4:
                        orgData = adapter.GetAuthorizedPositionIDsByRoleID4(actorID);
                        break;
                    case 5:
                        orgData = adapter.GetAuthorizedPositions();
                        break;
                    default:
                        orgData = new OrganizationDataSet.OrganizationPositionIDDataTable();
                        break;
                }

                // Each row adds its subtree in row order. The first call filters on a null parent,
                // so a row's PositionID matches only a top-level position; a row naming a deeper
                // position adds nothing.
                foreach (OrganizationDataSet.OrganizationPositionIDRow row in orgData)
                {
                    // A row with a null PositionID passes null to GetHierarchy, which then takes
                    // every top-level position.
                    GetHierarchy(positionTrees, null, row.IsPositionIDNull() ? (int?)null : row.PositionID, positions);
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetAuthorizedPosition :", ex);
                positionTrees.Add(new Position() { PositionID = -1, PositionName = "NAN" });
            }

            return positionTrees;
        }

        /// <summary>
        /// Returns null both on a query error and when the query returns no row, since First throws
        /// on an empty result.
        /// </summary>
        public static DelegateOption GetDelegateOption(int actorID)
        {
            DelegateOption delegateOption;
            try
            {
                // The query is keyed by the actor's user ID, and only the first row is used.
                var data = new OrganizationDataSetTableAdapters.DelegateOptionTableAdapter().GetDelegateOption(actorID);
                // FullName is built only when FirstName is present. It is null otherwise.
                delegateOption = data.Select(n => new DelegateOption() { IsAutoRefer = n.IsIsAutoReferNull() ? (bool?)null : n.IsAutoRefer, FullName = n.IsFirstNameNull() ? null : string.Format("{0} {1}", n.FirstName, n.LastName), PersonelCode = n.IsPersonelCodeNull() ? null : n.PersonelCode, UserID = n.IsUserIDNull() ? (int?)null : n.UserID, InCycle = n.InCycle }).First();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetDelegateOption :", ex);
                delegateOption = null;
            }

            // Callers must treat a null return as "no option available", since both a query error
            // and an empty result end here as null.
            return delegateOption;
        }

        /// <summary>
        /// When auto-refer is turned on, every monthly and weekly leave request returned for the
        /// actor since the application start date is referred inside the same transaction. If any
        /// refer fails, the whole change is rolled back.
        /// </summary>
        public static Result EditDelegateOption(DelegateOption delegateOption, int actorID)
        {
            Result result = new Result();
            OrganizationDataSetTableAdapters.DelegateOptionTableAdapter adapter = new OrganizationDataSetTableAdapters.DelegateOptionTableAdapter();

            SqlConnection con = adapter.Connection;
            try
            {
                // An open failure is logged and mapped into the result; the connection stays
                // closed, so nothing below runs.
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("EditDelegateOption :", ex);
                Utility.SetResultByException(result, Entity.DelegateOption, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    // IsSucceeded starts true so that the later checks only need to clear it. The
                    // final commit-or-rollback branch reads it.
                    result.IsSucceeded = true;
                    adapter.Transaction = SqlTransaction;

                    // false is stored as null, so the column only ever holds true or null.
                    if (adapter.UpdateDelegateOption((delegateOption.IsAutoRefer == true ? true : (bool?)null), delegateOption.UserID, delegateOption.InCycle, actorID) == 0)
                    {
                        // Returning here skips the final branch, so no failure audit entry is
                        // written. The uncommitted transaction is discarded when the finally block
                        // closes the connection.
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.UpdateFailed;
                        return result;
                    }

                    // Referral runs only for an explicit true; false or null just stores the
                    // option.
                    if (delegateOption.IsAutoRefer == true)
                    {
                        // ApplicationStartDate.Value throws when the setting has no value, which
                        // ends in the catch block with a rollback. The same transaction is passed
                        // so the reads run on this connection.
                        List<RequestInfo> requests = RequestClass.GetRequestsByCategory((byte)RequestCategory.MonthlyLeave, TimeSettings.Instance.ApplicationStartDate.Value, actorID, SqlTransaction);
                        // A single entry with RequestID -1 is the failure marker from
                        // GetRequestsByCategory, not a real request.
                        if (requests.Count == 1 && requests[0].RequestID == -1)
                        {
                            result.IsSucceeded = false;
                            result.ErrorType = ErrorType.UpdateFailed;
                            return result;
                        }
                        // Weekly leave requests are fetched the same way and appended after the
                        // monthly ones, so monthly requests are referred first.
                        List<RequestInfo> Weekly = RequestClass.GetRequestsByCategory((byte)RequestCategory.WeeklyLeave, TimeSettings.Instance.ApplicationStartDate.Value, actorID, SqlTransaction);
                        if (Weekly.Count == 1 && Weekly[0].RequestID == -1)
                        {
                            result.IsSucceeded = false;
                            result.ErrorType = ErrorType.UpdateFailed;
                            return result;
                        }
                        else if (Weekly.Count > 0)
                        {
                            requests.AddRange(Weekly);
                        }

                        // IsSucceeded is still true here, because both failure checks above return
                        // early.
                        if (result.IsSucceeded)
                        {
                            // With no requests the loop does nothing, and result stays successful.
                            // Each refer is built from the request's concurrency data and subtype
                            // with an empty target list.
                            foreach (RequestInfo request in requests)
                            {
                                // result is replaced by each refer's outcome, so the first failing
                                // refer stops the loop and leads to rollback below.
                                result = RequestClass.ReferRequest(
                                    new StatusInfo() { ConcurrencyData = request.ConcurrencyData, RequestID = request.RequestID, RequestSubTypeID = (byte)request.RequestSubTypeID, Targets = new List<RequestTarget>() }, actorID, SqlTransaction);

                                if (!result.IsSucceeded)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    // On success after referrals, result is the Result object returned by the last
                    // ReferRequest, not the one created at the top.
                    if (result.IsSucceeded)
                    {
                        // The success entry joins the transaction and is committed with the option
                        // change and all referrals.
                        LogClass.AddLog(actorID, LogAction.EditEntity, Entity.DelegateOption, null, SqlTransaction);
                        SqlTransaction.Commit();
                    }
                    else
                    {
                        SqlTransaction.Rollback();
                        // The failure log is written outside the rolled-back transaction so that
                        // it is kept.
                        LogClass.AddLog(actorID, LogAction.EditFailed, Entity.DelegateOption, null);
                    }

                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("EditDelegateOption :", ex);
                    SqlTransaction.Rollback();
                    bool clientException = false;
                    // result may be a Result returned by ReferRequest at this point;
                    // SetResultByException fills whichever object result currently refers to.
                    Utility.SetResultByException(result, Entity.DelegateOption, ex, out clientException);
                    if (clientException)
                        LogClass.AddLog(actorID, LogAction.EditFailed, Entity.DelegateOption, null);
                }
                finally
                {
                    con.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Runs one user query per position. Positions are returned flat with ParentID, not nested.
        /// </summary>
        public static List<PositionUsersTree> GetPositionUsers(int actorID)
        {
            List<PositionUsersTree> positionTrees = new List<PositionUsersTree>();

            try
            {
                Minolin.Time.General.GeneralDataSetTableAdapters.PositionTableAdapter positiontbl = new Minolin.Time.General.GeneralDataSetTableAdapters.PositionTableAdapter();
                OrganizationDataSetTableAdapters.UserInPositionTableAdapter useradapter = new OrganizationDataSetTableAdapters.UserInPositionTableAdapter();
                // ToList forces each position's user query to run inside this statement, so every
                // query finishes inside the try. Any failure replaces the whole list with the
                // marker entry.
                positionTrees = positiontbl.GetPosition().Select(n => new PositionUsersTree()
                {
                    PositionID = n.PositionID,
                    ParentID = n.IsParentIDNull() ? (int?)null : n.ParentID,
                    PositionName = n.PositionName,
                    Users = useradapter.GetUsersInPosition(n.PositionID).Select(b => new UserPosition()
                    {
                        FirstName = b.FirstName,
                        LastName = b.LastName,
                        PersonelCode = b.PersonelCode,
                        UserID = b.UserID
                    }).ToList()

                }).ToList();
                
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetPositionUsers :", ex);
                // A failure discards any rows already read, leaving one -1 "NAN" entry.
                positionTrees = new List<PositionUsersTree>() { new PositionUsersTree() { PositionID = -1, PositionName = "NAN" } };
            }
            return positionTrees;
        }

        /// <summary>
        /// Lists the cycle users for a position ID. On failure the list holds one entry with
        /// PositionID -1 and name "NAN".
        /// </summary>
        public static List<CycleUser> GetCycleUsers(int positionID)
        {
            List<CycleUser> cycleUsers;
            try
            {
                // The row's PersonelCode column is copied to the PersonnelCode property.
                cycleUsers = new OrganizationDataSetTableAdapters.CycleUserTableAdapter().GetCycleUsers(positionID).Select(n => new CycleUser() { FirstName = n.FirstName, LastName = n.LastName, PersonnelCode = n.PersonelCode, PositionID = n.PositionID, PositionName = n.PositionName }).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetCycleUsers with positionID : " + positionID, ex);
                cycleUsers = new List<CycleUser>();
                cycleUsers.Add(new CycleUser() { PositionID = -1, PositionName = "NAN" });
            }

            return cycleUsers;
        }

        /// <summary>
        /// Returns null when the position has no cycle user. On failure it returns an entry with
        /// PositionID -1.
        /// </summary>
        public static CycleUser GetCycleUser(int positionID)
        {
            CycleUser cycleUser;
            try
            {
                // FirstOrDefault gives null when the query returns no rows and takes only the
                // first of several.
                cycleUser = new OrganizationDataSetTableAdapters.CycleUserTableAdapter().GetCycleUser(positionID).Select(n => new CycleUser() { FirstName = n.FirstName, LastName = n.LastName, PersonnelCode = n.PersonelCode, PositionID = n.PositionID, PositionName = n.PositionName }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // This method logs under the "GetCycleUsers with positionID" label followed by the
                // ID.
                Result.Logger.AddLog("GetCycleUsers with positionID : " + positionID, ex);
                cycleUser = new CycleUser() { PositionID = -1, PositionName = "NAN" };
            }

            return cycleUser;
        }

        /// <summary>
        /// Loads each cycle's users with a separate query per cycle.
        /// </summary>
        public static List<Cycle> GetCycles()
        {
            List<Cycle> cycles;
            try
            {
                // One CycleUserTableAdapter is shared by every cycle's user query inside the
                // projection.
                var adapter = new OrganizationDataSetTableAdapters.CycleUserTableAdapter();

                // ToList runs the inner user query for each cycle during this statement, so all
                // queries finish inside the try.
                cycles = new OrganizationDataSetTableAdapters.PositionCycleTableAdapter().GetCycles().Select(n => new Cycle()
                {
                    CycleID = n.CycleID,
                    Name = n.CycleName,
                    RootPositionID = n.RootPositionID,
                    CycleUsers = adapter.GetCycleUsersByCycleID(n.CycleID).Select(m => new CycleUser()
                    {
                        FirstName = m.FirstName,
                        LastName = m.LastName,
                        PersonnelCode = m.PersonelCode,
                        PositionID = m.PositionID,
                        PositionName = m.PositionName
                    }).ToList()
                }).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetCycles :", ex);
                cycles = new List<Cycle>();
                // The marker is spelled "Nan" with CycleID -1.
                cycles.Add(new Cycle() { CycleID = -1, Name = "Nan" });
            }
            return cycles;
        }

        /// <summary>
        /// Adds a cycle and assigns it to the positions of the listed users in one transaction.
        /// Unlike the other Add methods, it takes no lock.
        /// </summary>
        public static Result AddCycle(Cycle cycle, int actorID)
        {
            Result result = new Result();
            OrganizationDataSetTableAdapters.PositionCycleTableAdapter adapter = new OrganizationDataSetTableAdapters.PositionCycleTableAdapter();

            SqlConnection con = adapter.Connection;
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddCycle :", ex);
                Utility.SetResultByException(result, Entity.Cycle, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // Passing null excludes nothing, so the name is checked against every cycle,
                    // with no organization scope.
                    int? isDuplicate = adapter.GetDuplicateCycleName(cycle.Name, null);
                    // A duplicate returns from inside the try. No write has happened, the
                    // transaction is not committed, and the finally block still closes the
                    // connection.
                    if (isDuplicate > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                        return result;
                    }
                    // The returned cycle ID becomes the value written into each listed position,
                    // the audit target and Result.Value.
                    int code = Convert.ToInt32(adapter.InsertPositionCycle(cycle.Name, cycle.RootPositionID));

                    // Each listed user's position is stamped with the new cycle ID in the same
                    // transaction as the insert.
                    foreach (CycleUser user in cycle.CycleUsers)
                    {
                        // A null CycleUsers list makes this loop throw, and the catch rolls the
                        // new cycle back.
                        adapter.UpdatePositionCycleID(code, user.PositionID);
                    }

                    LogClass.AddLog(actorID, LogAction.AddEntity, Entity.Cycle, code, SqlTransaction);
                    SqlTransaction.Commit();
                    // Value and IsSucceeded are set after Commit returns, so a failing commit
                    // leaves them unset.
                    result.Value = code.ToString();
                    result.IsSucceeded = true;
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddCycle :", ex);
                    SqlTransaction.Rollback();
                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Cycle, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFailed, Entity.Cycle, null);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Renames a cycle, sets its root position and assigns it to the listed positions, all in
        /// one transaction and without a lock.
        /// </summary>
        public static Result EditCycle(Cycle cycle, int actorID)
        {
            Result result = new Result();
            OrganizationDataSetTableAdapters.PositionCycleTableAdapter adapter = new OrganizationDataSetTableAdapters.PositionCycleTableAdapter();

            SqlConnection con = adapter.Connection;
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("EditCycle :", ex);
                Utility.SetResultByException(result, Entity.Cycle, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    adapter.Transaction = SqlTransaction;
                    // The cycle's own ID is excluded, so an unchanged name is not reported as a
                    // duplicate.
                    int? isDuplicate = adapter.GetDuplicateCycleName(cycle.Name, cycle.CycleID);
                    if (isDuplicate > 0)
                    {
                        result.ErrorType = ErrorType.DuplicatedRecord;
                        // As in AddCycle, the early return leaves the transaction uncommitted
                        // until the finally closes the connection.
                        return result;
                    }
                    // UpdateCycleName also writes RootPositionID. Zero rows updated means the
                    // cycle ID matched nothing, and no positions are touched.
                    if (adapter.UpdateCycleName(cycle.Name, cycle.RootPositionID, cycle.CycleID) > 0)
                    {
                        // Positions are only assigned to this cycle here. Positions dropped from
                        // the list keep their cycle ID.
                        foreach (CycleUser user in cycle.CycleUsers)
                        {
                            adapter.UpdatePositionCycleID(cycle.CycleID, user.PositionID);
                        }

                        // The audit entry joins the transaction with the rename and the position
                        // assignments.
                        LogClass.AddLog(actorID, LogAction.EditEntity, Entity.Cycle, cycle.CycleID, SqlTransaction);
                        SqlTransaction.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("EditCycle :", ex);
                    SqlTransaction.Rollback();
                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Cycle, ex, out clientException);
                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFailed, Entity.Cycle, cycle.CycleID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Only cycle.CycleID is read from the argument; the name and user list are not needed for
        /// removal.
        /// </summary>
        public static Result RemoveCylce(Cycle cycle, int actorID)
        {
            Result result = new Result();

            OrganizationDataSetTableAdapters.PositionCycleTableAdapter adapter = new OrganizationDataSetTableAdapters.PositionCycleTableAdapter();

            SqlConnection con = adapter.Connection;
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("RemoveCylce :", ex);
                Utility.SetResultByException(result, Entity.Cycle, ex);
            }

            if (con.State == ConnectionState.Open)
            {
                SqlTransaction SqlTransaction = con.BeginTransaction();
                try
                {
                    // No isolation level is passed, so the connection's default applies.
                    adapter.Transaction = SqlTransaction;

                    // After the single cycle row is deleted, every position pointing at it has its
                    // cycle ID cleared.
                    if (adapter.DeleteCycle(cycle.CycleID) == 1)
                    {
                        adapter.UpdatePositionCycleIDsToNull(cycle.CycleID);
                        // The audit entry joins the transaction, after the positions have been
                        // cleared.
                        LogClass.AddLog(actorID, LogAction.DeleteEntity, Entity.Cycle, cycle.CycleID, SqlTransaction);
                        SqlTransaction.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        // Any count other than one is rolled back and reported as UpdateFailed.
                        SqlTransaction.Rollback();
                        result.ErrorType = ErrorType.UpdateFailed;
                    }

                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("RemoveCylce :", ex);
                    SqlTransaction.Rollback();
                    bool clientException = false;
                    Utility.SetResultByException(result, Entity.Cycle, ex, out clientException);

                    if (clientException)
                    {
                        LogClass.AddLog(actorID, LogAction.DeleteFailed, Entity.Cycle, cycle.CycleID);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            return result;
        }
        #endregion DelegateOption

        #region PrivateMethod
        #region DelegateOption

        /// <summary>
        /// Depth-first, pre-order: adds each match, then all its descendants. With positionID set,
        /// only that node is taken at this level. Deeper calls pass null, so every child is taken.
        /// </summary>
        private static void GetHierarchy(List<Position> dest, int? parentID, int? positionID, List<Position> source)
        {
            // Example: with A(1, no parent), B(2, parent 1), C(3, parent 2) and D(4, parent 1), a
            // call with parentID null and positionID 1 adds A, then recurses with parent 1 and
            // adds B, then C under B, then D, giving A, B, C, D.
            foreach (Position p in source.Where(n => n.ParentID == parentID && (!positionID.HasValue || positionID.Value == n.PositionID)))
            {
                dest.Add(p);
                // The source list is scanned in full at each call, and recursion depth equals the
                // depth of the tree.
                GetHierarchy(dest, p.PositionID, null, source);
            }
        }
        #endregion DelegateOption
        #endregion PrivateMethod
    }
}
