/*
 * Exposes a WCF service that runs scheduled jobs: processing users, importing device traffic, and
 * turning the day's traffic records into requests. Process and AutoTraffic both check ability flag
 * 7 first. When the check fails, each logs its refusal and then sets its own static flag so that
 * later refusals skip the log line. ProcessTraffic has no such check. It collects today's users
 * that have a work-group or user profile, reads their traffic in time order, and adds vacation or
 * mission requests for spans that start at a type 4 or 5 record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Timers;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Time.Device;
using Minolin.Time.Framework;
using Minolin.Time.Setting;
using Solmevel;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using Minolin.Client.Definition;
using Minolin.Time.Organization;
using Minolin.Time.User;
using Minolin.Time.General;
using Minolin.Activation.Helper;
using Minolin.Time.Process;
using System.Collections.Concurrent;
using Minolin.Time.Commander.Socket;
using Minolin.Time.Request;
using Minolin.Time.Traffic;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>
    /// With Single instance mode and Multiple concurrency, one object serves every call and calls
    /// may run in parallel, so the static fields below are shared across threads.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CommanderControlService : ICommanderRequest
    {
        //================================================================================================
        private static readonly object Sync = new object();
        /// <summary>
        /// Set by the constructor. Nothing in this class reads it.
        /// </summary>
        private static CommanderControlService Instance;
        /// <summary>
        /// Static, but assigned in the constructor, so the logging in Process and AutoTraffic
        /// depends on an instance having been built first.
        /// </summary>
        private static Logger Logger;


        //------------------------------------------------------------------------------------------------
        public CommanderControlService()
        {
            // Under Single instance mode this runs for the one service object, so Instance points
            // at that object.
            Instance = this;

            Logger = new Logger("CommanderControlService");
        }


        //------------------------------------------------------------------------------------------------
        private static bool ProcessAbilityChecked = false;
        //------------------------------------------------------------------------------------------------
        public void Process()
        {
            Logger.AddLog("In Process Commander");

            // A null ability array counts as not allowed, the same as a false entry at index 7.
            if (GlobalData.ProductAbilities == null || !GlobalData.ProductAbilities[7])
            {
                // The flag is never reset, so after the first refusal later refusals pass silently
                // until the process restarts.
                if (!ProcessAbilityChecked)
                {
                    Logger.AddLog("Process ability not allowed");
                    ProcessAbilityChecked = true;
                }
            }
            else
            {
                try
                {
                    // An exception here or inside the loop below goes to the single catch, so a
                    // failure for one user stops the remaining users from being processed.
                    var users = UserClass.GetUserSummaries((byte)UserSummaryMode.Process);

                    // A lone entry with UserID -1 means no users, so the method returns before
                    // calling TryProcess.
                    if (users.Count == 1 && users[0].UserID == -1)
                    {
                        Logger.AddLog("Process not found any user");
                        return;
                    }

                    foreach (var item in users)
                    {
                        // Each user is processed in list order, tagged with "Commander" as the
                        // caller.
                        GlobalClass.TryProcess(item.UserID, "Commander");
                    }
                }
                catch (Exception ex)
                {
                    Logger.AddLog("Process error", ex);
                }
            }
        }

        /// <summary>
        /// Kept separate from ProcessAbilityChecked, so each job logs its own first refusal.
        /// </summary>
        private static bool TrafficAbilityChecked = false;

        /// <summary>
        /// The nightly job: under the same licence gate as Process, reads the devices' traffic logs
        /// into the database and reprocesses the users (WinServiceTargetService.UpdateDeviceTraffic).
        /// </summary>
        public void AutoTraffic()
        {
            Logger.AddLog("In AutoTraffic Commander");
            // The same gate as Process. Unlike Process, the call below has no try/catch, so its
            // exceptions reach the caller.
            if (GlobalData.ProductAbilities == null || !GlobalData.ProductAbilities[7])
            {
                if (!TrafficAbilityChecked)
                {
                    Logger.AddLog("Traffic ability not allowed");
                    TrafficAbilityChecked = true;
                }
            }
            else
            {
                new WinServiceTargetService().UpdateDeviceTraffic();
            }
        }

        /// <summary>
        /// Works on today only, from midnight to the next midnight, and runs without the ability
        /// check used by the other jobs.
        /// </summary>
        public void ProcessTraffic()
        {
            var today = DateTime.Today;

            // Both profile queries use today's date.
            var userProcessTable = new Time.User.UserDataSetTableAdapters.ProcessTrafficTableAdapter();
            var profileUsers = userProcessTable.GetUserIDsWithWorkGroupProfile(today);
            // After Merge a user can appear in both result sets, which is why users are grouped by
            // UserID below and handled once each.
            profileUsers.Merge(userProcessTable.GetUserIDsWithUserProfile(today));

            var trafficTable = new Time.Traffic.TrafficDataSetTableAdapters.TrafficTableAdapter();
            foreach (var user in profileUsers.GroupBy(n => n.UserID))
            {
                // The sort by Date makes neighbouring indexes chronological, which the pairing of
                // record i with record i + 1 relies on.
                var userTraffic = trafficTable.GetTrafficByUserIDAndDateRange(user.Key, today, today.AddDays(1)).OrderBy(n => n.Date).ToList();
                // Users with no type 4 or 5 record today are skipped without loading shift data.
                if (userTraffic.Count > 0 && userTraffic.Any(n => n.TrafficeTypeID == 4 || n.TrafficeTypeID == 5))
                {
                    // Only the first shift item's WorkItems are read below. A user with no
                    // processed shift gets no requests.
                    var processedShiftItems = ProcessClass.GetUserProcessShiftItems(user.Key, today, today.AddDays(1), false);
                    if (processedShiftItems.Count > 0)
                    {
                        for (int i = 0; i < userTraffic.Count; i++)
                        {
                            // This case covers a type 4 or 5 record that is the day's first entry.
                            // The request runs from the start of the first duty period up to the
                            // record. For example, a duty start of 08:00 and a record at 10:30
                            // give 08:00–10:30. A record at 07:50 gives negative minutes and adds
                            // nothing.
                            if (i == 0 && (userTraffic[i].TrafficeTypeID == 4 || userTraffic[i].TrafficeTypeID == 5))
                            {
                                var firstWork = processedShiftItems[0].WorkItems.FirstOrDefault(n => n.WorkTypeID == Minolin.Time.Process.WorkType.DutyPeriod);
                                if (firstWork != null && (userTraffic[i].Date - firstWork.ProcessedStart).TotalMinutes > 0)
                                {
                                    // Type 4 maps to Vacation with subtype 30, and anything else
                                    // here maps to Mission with subtype 300. The requester and the
                                    // single selected target are the same user.
                                    RequestClass.AddRequest(new Request.Request
                                    {
                                        RequestDate = today,
                                        RequesterID = user.Key,
                                        RequestTypeID = (byte)(userTraffic[i].TrafficeTypeID == 4 ? Minolin.Time.Process.RequestType.Vacation : Minolin.Time.Process.RequestType.Mission),
                                        RequestSubTypeID = userTraffic[i].TrafficeTypeID == 4 ? 30 : 300,
                                        StartDate = firstWork.ProcessedStart,
                                        EndDate = userTraffic[i].Date,
                                        RequestTargets = new List<Request.RequestTarget>
                                        {
                                            new Request.RequestTarget
                                            {
                                                UserID = user.Key,
                                                Selected = true
                                            }
                                        }
                                    }, user.Key, false, false);
                                }
                            }
                            else if (i > 0 && (userTraffic[i].TrafficeTypeID == 4 || userTraffic[i].TrafficeTypeID == 5))
                            {
                                // This is evaluated on every pass, but it is only used when record
                                // i is the last one.
                                var lastWork = processedShiftItems[0].WorkItems.LastOrDefault(n => n.WorkTypeID == Minolin.Time.Process.WorkType.DutyPeriod);
                                // When a later record exists, only the next record can close the
                                // span. If that record is not type 1 or 2, no request is made, and
                                // the duty-end fallback below is not tried.
                                if (userTraffic.Count > (i + 1))
                                {
                                    // For example, a type 5 record at 11:00 followed by a type 1
                                    // record at 13:15 adds a mission from 11:00 to 13:15. Equal
                                    // times are rejected by the > 0 test.
                                    if ((userTraffic[i + 1].TrafficeTypeID == 1 || userTraffic[i + 1].TrafficeTypeID == 2) && (userTraffic[i + 1].Date - userTraffic[i].Date).TotalMinutes > 0)
                                    {
                                        RequestClass.AddRequest(new Request.Request
                                        {
                                            RequestDate = today,
                                            RequesterID = user.Key,
                                            RequestTypeID = (byte)(userTraffic[i].TrafficeTypeID == 4 ? Minolin.Time.Process.RequestType.Vacation : Minolin.Time.Process.RequestType.Mission),
                                            RequestSubTypeID = userTraffic[i].TrafficeTypeID == 4 ? 30 : 300,
                                            StartDate = userTraffic[i].Date,
                                            EndDate = userTraffic[i + 1].Date,
                                            RequestTargets = new List<Request.RequestTarget>
                                            {
                                                new Request.RequestTarget
                                                {
                                                    UserID = user.Key,
                                                    Selected = true
                                                }
                                            }
                                        }, user.Key, false, false);
                                    }
                                }
                                else if (lastWork != null && DateTime.Now > lastWork.ProcessedEnd && (lastWork.ProcessedEnd - userTraffic[i].Date).TotalMinutes > 0)
                                {
                                    // The same type and subtype mapping as above, with the duty
                                    // end as EndDate.
                                    RequestClass.AddRequest(new Request.Request
                                    {
                                        RequestDate = today,
                                        RequesterID = user.Key,
                                        RequestTypeID = (byte)(userTraffic[i].TrafficeTypeID == 4 ? Minolin.Time.Process.RequestType.Vacation : Minolin.Time.Process.RequestType.Mission),
                                        RequestSubTypeID = userTraffic[i].TrafficeTypeID == 4 ? 30 : 300,
                                        StartDate = userTraffic[i].Date,
                                        EndDate = lastWork.ProcessedEnd,
                                        RequestTargets = new List<Request.RequestTarget>
                                        {
                                            new Request.RequestTarget
                                            {
                                                UserID = user.Key,
                                                Selected = true
                                            }
                                        }
                                    }, user.Key, false, false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
