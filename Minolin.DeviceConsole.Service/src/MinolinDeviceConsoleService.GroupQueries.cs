/*
 * Answers three client socket requests for group and operator data, each by running a delegate
 * through RunWithCheck that fills the event arguments from typed table adapters and returns a
 * Result code. The hierarchy handler loads every group and hands the flat list, with the requested
 * group ID, to GetParents to fill e.GroupIDs. The group handler either returns the adapter rows as
 * a flat list or, when subtrees are requested under a nonzero parent, links the rows into a tree
 * by their parent IDs. The active user handler lists users whose decrypted last token hit lies
 * within the TokenExpirationTimeout setting, in minutes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceProcess;

using Solmevel;
using Minolin.DeviceConsole.ClientSocket;


namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        #region Data Events

        /// <summary>
        /// Returns ConnectionError when the connection cannot open, UnknownError when loading the
        /// groups or GetParents throws, and Success otherwise.
        /// </summary>
        private void prvClientSocketService_OnGetGroupHierarchy(object sender, ClientSocketService.OnGetGroupHierarchyEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                ServiceDataSetTableAdapters.GroupTableAdapter prvGroupTableAdapter = new ServiceDataSetTableAdapters.GroupTableAdapter();
                SqlConnection prvConnection = prvGroupTableAdapter.Connection;

                try
                {
                    // Opened before the try/finally below, so a failed open returns without
                    // reaching Close.
                    prvConnection.Open();
                }
                catch (Exception tmpException)
                {
                    Program.Logger.AddLog("Connot open connection", tmpException, LoggingLevel.Warning);
                    return Result.ConnectionError;
                }

                try
                {
                    // Every group is loaded, not just the requested one; a null ParentID column
                    // maps to a null ParentID.
                    var prvGroups = prvGroupTableAdapter.GetGroups().Select(n => new Group
                    {
                        ID = n.ID,
                        Name = n.Name,
                        ParentID = n.IsParentIDNull() ? default(int?) : n.ParentID
                    }).ToList();

                    // A new empty list is assigned before GetParents receives it, so nothing from
                    // an earlier request carries over in e.GroupIDs.
                    e.GroupIDs = new List<int>();
                    GetParents(e.GroupIDs, e.GroupID, prvGroups);
                }
                catch (Exception tmpException)
                {
                    Program.Logger.AddLog("OnGetGroupHierarchy", tmpException, LoggingLevel.Error);
                    return Result.UnknownError;
                }
                finally
                {
                    // Runs on success and on the error path alike, so the connection opened above
                    // is closed before any Result is returned.
                    prvConnection.Close();
                }

                return Result.Success;
            }, e, false);
        }

        /// <summary>
        /// Fills e.Groups, which is set to null whenever the delegate returns SerializeFailed.
        /// </summary>
        private void prvClientSocketService_OnGetGroups(object sender, ClientSocketService.OnGetGroupsEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                // The tree is built only when subtrees are requested and ParentID is nonzero;
                // otherwise the adapter rows come back as a flat list.
                if (e.GetSubTrees && e.ParentID != 0)
                {
                    SqlConnection prvConnection = null;

                    try
                    {
                        ServiceDataSetTableAdapters.GroupExTableAdapter prvGroupExTableAdapter = new ServiceDataSetTableAdapters.GroupExTableAdapter();
                        prvConnection = prvGroupExTableAdapter.Connection;

                        try
                        {
                            prvConnection.Open();
                        }
                        catch (Exception tmpException)
                        {
                            Program.Logger.AddLog("Connot open connection", tmpException, LoggingLevel.Error);
                            return Result.ConnectionError;
                        }

                        long prvTicksNow = DateTime.Now.Ticks;

                        // Not materialised here; the grouping below enumerates it once and keeps
                        // the Group objects it creates, so the tree links those same instances.
                        var prvGroups =
                            prvGroupExTableAdapter.GetGroups(e.GroupID, e.ParentID, e.Name, userID).Select(n => new Group
                            {
                                HasAccess = n.HaveAccess,
                                ID = n.ID,
                                ParentID = n.IsParentIDNull() ? default(int?) : n.ParentID,
                                Name = n.Name,
                                PublicMessage = n.IsPublicMessageNull() ? null : n.PublicMessage,
                                Scheduling = (n.IsSchedulingDataNull() ? null : ClientSocket.Scheduling.Deserialize(n.SchedulingData)),
                            });

                        // Null parent IDs become key 0, so root groups and any with ParentID 0
                        // share one list; every other key maps to the children of that group ID.
                        var prvGroupingsByParent =
                            (from groupix in prvGroups
                             group groupix by groupix.ParentID.GetValueOrDefault() into groupix
                             select groupix).ToDictionary(n => n.Key, n => n.ToList());

                        // The two stacks move together: each descent pushes the parent being left
                        // and the index of the group entered, and each ascent pops both, so their
                        // counts stay equal.
                        Stack<int> prvDeepthStack = new Stack<int>();
                        Stack<Group> prvParentStack = new Stack<Group>();
                        // With no root key the walk never runs and e.Groups ends up as this empty
                        // list.
                        var prvGroupOrgTrees = prvGroupingsByParent.ContainsKey(0) ? prvGroupingsByParent[0] : new List<Group>();
                        int prvGroupCount = prvGroupOrgTrees.Count;
                        Group prvParentGroup = null;

                        // Iterative depth-first walk. Example with roots [A, B] and A's child C:
                        // at A it descends into [C] and sets i to -1; at C, the last child, it
                        // pops back to the root list with i = 0; the loop then moves to B and
                        // ends, leaving A.SubGroups = [C].
                        for (int i = 0; i < prvGroupCount; i++)
                        {
                            // A one-time schedule, including one whose Type is null, has its
                            // StartDate cleared for each group the walk visits.
                            if (prvGroupOrgTrees[i].Scheduling != null && (prvGroupOrgTrees[i].Scheduling.Type ?? ScheduleType.OneTime) == ScheduleType.OneTime)
                            {
                                if (prvGroupOrgTrees[i].Scheduling.StartDate != null)
                                {
                                    prvGroupOrgTrees[i].Scheduling.StartDate = null;
                                }
                            }

                            // The SubGroups null check stops an already expanded group from being
                            // entered again when the walk returns to it.
                            if (prvGroupingsByParent.ContainsKey(prvGroupOrgTrees[i].ID) && prvGroupOrgTrees[i].SubGroups == null)
                            {
                                prvParentStack.Push(prvParentGroup);
                                prvParentGroup = prvGroupOrgTrees[i];
                                prvGroupOrgTrees = prvGroupingsByParent[prvGroupOrgTrees[i].ID];
                                // SubGroups is the dictionary's own list for that ID, so later
                                // changes to its groups show in the tree.
                                prvParentGroup.SubGroups = prvGroupOrgTrees;
                                prvDeepthStack.Push(i);
                                prvGroupCount = prvGroupOrgTrees.Count;
                                // Set to -1 so the loop's increment starts the child list at index
                                // 0.
                                i = -1;
                            }
                            else
                            {
                                // Ascends only after the last group of a nested list; at root
                                // level the loop just ends.
                                if (i == prvGroupCount - 1 && prvParentStack.Count != 0)
                                {
                                    prvParentGroup = prvParentStack.Pop();
                                    // Restores the sibling list of the group that was entered;
                                    // ToList copies the list but its groups are the same objects.
                                    prvGroupOrgTrees = prvGroupingsByParent[(prvParentGroup != null ? prvParentGroup.ID : 0)].ToList();
                                    i = prvDeepthStack.Pop();
                                    prvGroupCount = prvGroupOrgTrees.Count;

                                    // If that group was itself last in a nested list, stepping i
                                    // back makes the loop revisit it; with SubGroups now set it
                                    // falls into this branch again and ascends one more level.
                                    if (i == prvGroupCount - 1 && prvDeepthStack.Count > 0)
                                    {
                                        i--;
                                    }
                                }
                            }
                        }

                        // Groups whose parent is absent from the result sit under that parent's
                        // key and are never reached from key 0, so they are left out.
                        e.Groups = prvGroupingsByParent.ContainsKey(0) ? prvGroupingsByParent[0] : prvGroupOrgTrees;

                        long prvTicksDuration = DateTime.Now.Ticks - prvTicksNow;
                        // Ticks are 100 ns, so a duration of 25,000,000 ticks logs as 2500
                        // Millisecond.
                        Program.Logger.AddLog(string.Format("Get Group Time:{0} Millisecond", prvTicksDuration / TimeSpan.TicksPerMillisecond), LoggingLevel.Information);
                        return Result.Success;
                    }
                    catch (Exception tmpException)
                    {
                        // Any failure in the mapping, schedule deserialisation or walk ends up
                        // here, not only serialisation.
                        e.Groups = null;
                        Program.Logger.AddLog("Serialize Error", tmpException, LoggingLevel.Warning);
                        return Result.SerializeFailed;
                    }
                    finally
                    {
                        // Also runs after a failed open, where Close on an unopened SqlConnection
                        // does nothing.
                        prvConnection.Close();
                    }
                }
                else
                {
                    ServiceDataSetTableAdapters.GroupExTableAdapter prvGroupExTableAdapter = new ServiceDataSetTableAdapters.GroupExTableAdapter();

                    try
                    {
                        var prvGroupExDataTable = prvGroupExTableAdapter.GetGroups(e.GroupID, e.ParentID, e.Name, userID);

                        // Unlike the tree branch, user ID 1 is given access to every group
                        // whatever HaveAccess holds.
                        e.Groups = prvGroupExDataTable.Select(n => new Group
                        {
                            ID = n.ID,
                            Name = n.Name,
                            ParentID = n.IsParentIDNull() ? default(int?) : n.ParentID,
                            Scheduling = n.IsSchedulingDataNull() ? null : ClientSocket.Scheduling.Deserialize(n.SchedulingData),
                            HasAccess = userID == 1 || n.HaveAccess,
                            PublicMessage = n.IsPublicMessageNull() ? null : n.PublicMessage,
                        }).ToList();

                        return Result.Success;
                    }
                    catch (Exception prvExceptionException)
                    {
                        e.Groups = null;
                        Program.Logger.AddLog("Serialize Error", prvExceptionException, LoggingLevel.Error);
                        return Result.SerializeFailed;
                    }
                }
            }, e, false);
        }

        /// <summary>
        /// Fills e.Users with operators whose token was hit within the timeout; a missing setting
        /// returns TokenTimeoutNotExist, and a failure outside the per-user try returns
        /// ConnectionError.
        /// </summary>
        private void PrvClientSocketService_OnGetActiveUsers(object sender, ClientSocketService.OnGetActiveUsersEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                ServiceDataSetTableAdapters.UserExtraTableAdapter PrvUserExtraTableAdapter = new ServiceDataSetTableAdapters.UserExtraTableAdapter();
                ServiceDataSetTableAdapters.UserTableAdapter PrvUserTableAdapter = new ServiceDataSetTableAdapters.UserTableAdapter();
                ServiceDataSetTableAdapters.SettingsTableAdapter prvSettingsTableAdapter = new ServiceDataSetTableAdapters.SettingsTableAdapter();

                try
                {
                    // Null Token and TokenHit columns become null so the filter below can test
                    // Token.
                    var prvUsers = PrvUserExtraTableAdapter.GetExtraUsers().Select(ope => new { ope.ID, Token = ope.IsTokenNull() ? null : ope.Token, TokenHit = (ope.IsTokenHitNull() ? null : ope.TokenHit), ope.IsLocked, ope.IsActive });
                    // Only the first row returned for this key is used.
                    var prvTokenTimeout = prvSettingsTableAdapter.GetSetting("TokenExpirationTimeout").FirstOrDefault();
                    if (prvTokenTimeout == null)
                    {
                        userID = -1;
                        hasNullAccess = false;
                        return Result.TokenTimeoutNotExist;
                    }
                    List<Operator> prvActiveUsers = new List<Operator>();
                    foreach (var item in prvUsers)
                    {
                        // Inactive, locked and token-less users are skipped without any decrypt
                        // attempt.
                        if (item.IsActive && (!item.IsLocked && item.Token != null))
                        {
                            try
                            {
                                // Decrypt receives the user's token as both of its last two
                                // arguments, and its result must be a date that DateTime.Parse
                                // accepts.
                                string prvTokenHit = Decrypt(item.TokenHit, item.Token, item.Token);
                                DateTime prvLastHit = DateTime.Parse(prvTokenHit);

                                // Example: with a timeout of "30" and a last hit 12 minutes ago,
                                // 30 > 12, so the user is listed. A setting value that is not an
                                // integer throws here for every user, so none is listed.
                                if (int.Parse(prvTokenTimeout.Value) > (DateTime.Now - prvLastHit).TotalMinutes)
                                {
                                    // Every row GetUser returns for the ID becomes an Operator.
                                    prvActiveUsers.AddRange(PrvUserTableAdapter.GetUser(item.ID).Select(n => new Operator
                                    {
                                        ID = n.ID,
                                        IsActive = n.IsActive,
                                        IsLocked = n.IsLocked,
                                        FirstName = n.FirstName,
                                        LastName = n.LastName
                                    }));

                                }
                            }
                            catch (Exception ex)
                            {
                                // A user whose hit cannot be decrypted or parsed is skipped and
                                // the listing continues with the remaining users.
                                Program.Logger.AddLog("Decrypt token hint error.", ex, LoggingLevel.Warning);
                            }
                        }
                    }
                    e.Users = prvActiveUsers.ToArray();

                    return Result.Success;
                }
                catch (Exception tmpException)
                {
                    // Reached when loading the users or the setting fails; the log text and Result
                    // name a connection error for any such exception.
                    Program.Logger.AddLog("Connot open connection", tmpException, LoggingLevel.Error);
                    return Result.ConnectionError;
                }
            }, e, false);
        }

        #endregion
    }
}
