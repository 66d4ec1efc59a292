/*
 * Exposes work groups, their calendars, law profiles and temporary memberships, plus standalone
 * calendars, as WCF operations. Each operation passes through GlobalClass.RunWithCheck with the
 * token and the operation's MethodBase. Most operations call WorkGroupClass; the calendar
 * operations call CalendarClass, and GetCurrentLaws builds a Process.Settings. The ID that
 * RunWithCheck hands the lambda reaches every write, and the reads that take the caller into
 * account, such as authorized lists and user counts. Reads return Item1 of the wrapper's result,
 * and writes return its Result. The single shared instance serves concurrent calls and holds no
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.WorkGroup;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>Work groups, their calendars, law profiles and temporary members (107).</summary>
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WorkGroupService
    {
        /// <summary>
        /// GetWorkGroups is called with no arguments, so unlike GetAuthorizedWorkGroups it is never
        /// given the caller's ID.
        /// </summary>
        [OperationContract]
        public List<WorkGroupInfo> GetWorkGroups(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.GetWorkGroups(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// date is nullable and passed on unchanged. This returns one LawProfile, where
        /// GetWorkGroupProfiles returns a list of WorkGroupProfile.
        /// </summary>
        [OperationContract]
        public LawProfile GetWorkGroupProfile(byte[] token, int workGroupID, DateTime? date)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.GetWorkGroupProfile(workGroupID, date), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// organizationID is a byte here, as in ShiftService, and the result is the lighter
        /// WorkGroupNameID list.
        /// </summary>
        [OperationContract]
        public List<WorkGroupNameID> GetWorkGroupInfo(byte[] token, byte organizationID)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.GetWorkGroupInfo(organizationID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<WorkGroupUserCount> GetWorkGroupUserCount(byte[] token)
        {
            // The caller's ID is the only argument, so the counts returned are computed for that
            // caller.
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.GetWorkGroupUserCount(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<WorkGroupInfo> GetAuthorizedWorkGroups(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.GetAuthorizedWorkGroups(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result RemoveWorkGroup(byte[] token, int workGroupID)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.RemoveWorkGroup(workGroupID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// groupID and the new status go straight to WorkGroupClass; the client sends no group
        /// object.
        /// </summary>
        [OperationContract]
        public Result UpdateWorkGroupStatus(byte[] token, int groupID, bool status)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.UpdateWorkGroupStatus(groupID, status, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// The type is written WorkGroup.WorkGroup because, inside Minolin.Time, the bare name
        /// WorkGroup resolves to the Minolin.Time.WorkGroup namespace.
        /// </summary>
        [OperationContract]
        public Result EditWorkGroup(byte[] token, WorkGroup.WorkGroup group)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.EditWorkGroup(group, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<UserTemporaryWorkGroup> GetUserTemporaryWorkGroups(byte[] token, int userID)
        {
            // Both the listed user's userID and the caller's actorID are passed on, so the lambda
            // renames the RunWithCheck ID to keep them apart.
            return GlobalClass.RunWithCheck(actorID => WorkGroupClass.GetUserTemporaryWorkGroups(userID, actorID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// No separate user ID is taken here; whatever identifies the user travels inside the
        /// temporary object.
        /// </summary>
        [OperationContract]
        public Result AddUserTemporaryWorkGroup(byte[] token, UserTemporaryWorkGroup temporary)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.AddUserTemporaryWorkGroup(temporary, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// The name ends in Grou both here and in WorkGroupClass, and it is also the WCF operation
        /// name the client calls.
        /// </summary>
        [OperationContract]
        public Result RemoveUserTemporaryWorkGrou(byte[] token, int temporaryID)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.RemoveUserTemporaryWorkGrou(temporaryID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<WorkGroupCalendar> GetWorkGroupCalendars(byte[] token, int workGroupID)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.GetWorkGroupCalendars(workGroupID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// beforeCalendarID and the nullable beforeStartDate are passed along with the new calendar
        /// assignment, exactly as the client sent them.
        /// </summary>
        [OperationContract]
        public Result AddWorkGroupCalendar(byte[] token, WorkGroupCalendar workGroupCalendar, int beforeCalendarID, DateTime? beforeStartDate)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.AddWorkGroupCalendar(workGroupCalendar, beforeCalendarID, beforeStartDate, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// oldStartDate accompanies the edited assignment, as in ShiftService's edit operations.
        /// </summary>
        [OperationContract]
        public Result EditWorkGroupCalendar(byte[] token, WorkGroupCalendar workGroupCalendar, DateTime oldStartDate)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.EditWorkGroupCalendar(workGroupCalendar, oldStartDate, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result RemoveWorkGroupCalendar(byte[] token, WorkGroupCalendar workGroupCalendar)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.RemoveWorkGroupCalendar(workGroupCalendar, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<WorkGroupProfile> GetWorkGroupProfiles(byte[] token, int workGroupID)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.GetWorkGroupProfiles(workGroupID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// Returns LawData, the same type that GetCurrentLaws builds by hand, for one group from
        /// startDate.
        /// </summary>
        [OperationContract]
        public List<LawData> GetWorkGroupProfileLawValues(byte[] token, int workGroupID, DateTime startDate)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.GetWorkGroupProfileLawValues(workGroupID, startDate), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// Adding needs workGroupID beside the LawProfile; editing takes the profile alone, and
        /// removing takes a WorkGroupProfile instead.
        /// </summary>
        [OperationContract]
        public Result AddWorkGroupProfile(byte[] token, LawProfile workGroupProfile, int workGroupID)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.AddWorkGroupProfile(workGroupProfile, workGroupID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditWorkGroupProfile(byte[] token, LawProfile workGroupProfile)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.EditWorkGroupProfile(workGroupProfile, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result RemoveWorkGroupProfile(byte[] token, WorkGroupProfile workGroupProfile)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.RemoveWorkGroupProfile(workGroupProfile, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result AddWorkGroup(byte[] token, WorkGroup.WorkGroup workGroup)
        {
            return GlobalClass.RunWithCheck(userID => WorkGroupClass.AddWorkGroup(workGroup, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<CalendarInfo> GetAuthorizedCalendars(byte[] token)
        {
            // From here the calendar operations go to CalendarClass rather than WorkGroupClass,
            // and they do so in the same service.
            return GlobalClass.RunWithCheck(userID => CalendarClass.GetAuthorizedCalendars(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Calendar GetCalendar(byte[] token, int calendarID)
        {
            // Unlike GetWorkGroupCalendars, reading one calendar passes the caller's ID along with
            // calendarID.
            return GlobalClass.RunWithCheck(userID => CalendarClass.GetCalendar(calendarID, userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result RemoveCalendar(byte[] token, int calendarID)
        {
            return GlobalClass.RunWithCheck(userID => CalendarClass.RemoveCalendar(calendarID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result AddCalendar(byte[] token, Calendar calendar)
        {
            return GlobalClass.RunWithCheck(userID => CalendarClass.AddCalendar(calendar, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditCalendar(byte[] token, Calendar calendar)
        {
            return GlobalClass.RunWithCheck(userID => CalendarClass.EditCalendar(calendar, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>The laws in force for the user on the date (the process engine's view of them).</summary>
        [OperationContract]
        public List<LawData> GetCurrentLaws(byte[] token, int userID, DateTime date)
        {
            // A new Process.Settings is built for userID on every call. Each key/value pair from
            // GetCurrentLaws(date) becomes a LawData, with the key as LawID, the value as an
            // invariant-culture string, and the requested date as StartDate. For example, a value
            // of 1.5 is sent as "1.5" whatever the server's culture.
            return GlobalClass.RunWithCheck(actorID => new Process.Settings(userID).GetCurrentLaws(date)
                .Select(n => new LawData { LawID = n.Key, CurrentValue = Convert.ToString(n.Value, System.Globalization.CultureInfo.InvariantCulture), StartDate = date })
                .ToList(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }
    }
}
