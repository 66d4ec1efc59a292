/*
 * Exposes shift data to the client as WCF operations, each one a pass-through to a ShiftClass
 * method. Every call runs inside GlobalClass.RunWithCheck with the caller's token and the
 * operation's own MethodBase. RunWithCheck hands each lambda an ID: the reads ignore it, and the
 * writes pass it on as their last argument. Where the operation already takes a userID, the lambda
 * names that ID actorID so the two don't clash. Reads return Item1 of the wrapper's result, and
 * writes return its Result directly. Paired operations differ only in a bool argument, and the
 * shared concurrent instance keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Shift;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>Shifts, their assignment to users and work groups, temporary shift items, irregular rosters and duty timelines (119).</summary>
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ShiftService
    {
        /// <summary>
        /// Calls ShiftClass.GetShiftInfos with null where GetOrganizationShiftInfos passes an
        /// organization ID, so both reads go through the same method.
        /// </summary>
        [OperationContract]
        public List<ShiftInfo> GetShiftInfos(byte[] token)
        {
            // MethodBase.GetCurrentMethod is evaluated here in the operation body. Moved into the
            // lambda, it would name the lambda's method instead of this operation.
            return GlobalClass.RunWithCheck(userID => ShiftClass.GetShiftInfos(null), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<ShiftInfo> GetOrganizationShiftInfos(byte[] token, byte organizationID)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.GetShiftInfos(organizationID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// The type is written Shift.Shift because, from inside Minolin.Time, the bare name Shift
        /// resolves to the Minolin.Time.Shift namespace, not to the type.
        /// </summary>
        [OperationContract]
        public Shift.Shift GetShift(byte[] token, int shiftID)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.GetShift(shiftID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// This method makes no checks of its own; the shift object goes to ShiftClass.AddShift
        /// exactly as the client sent it.
        /// </summary>
        [OperationContract]
        public Result AddShift(byte[] token, Shift.Shift shift)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.AddShift(shift, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Identical to EditShiftWithoutProcess except that the second argument to
        /// ShiftClass.EditShift is true here and false there. Keep the two in step if that
        /// signature changes.
        /// </summary>
        [OperationContract]
        public Result EditShift(byte[] token, Shift.Shift shift)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.EditShift(shift, true, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditShiftWithoutProcess(byte[] token, Shift.Shift shift)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.EditShift(shift, false, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Removal is by key only; unlike RemoveUserShift, the client sends no object.
        /// </summary>
        [OperationContract]
        public Result RemoveShift(byte[] token, int shiftID)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.RemoveShift(shiftID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// userID names the user whose assignments are listed. It is separate from the ID that
        /// RunWithCheck supplies.
        /// </summary>
        [OperationContract]
        public List<UserShift> GetUserShifts(byte[] token, int userID)
        {
            return GlobalClass.RunWithCheck(actorID => ShiftClass.GetUserShifts(userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// ShiftClass receives, in this order, the assignment, the target userID and the actorID
        /// from RunWithCheck.
        /// </summary>
        [OperationContract]
        public Result AddUserShift(byte[] token, UserShift userShift, int userID)
        {
            return GlobalClass.RunWithCheck(actorID => ShiftClass.AddUserShift(userShift, userID, actorID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// The client supplies the previous start date as oldStartDate next to the edited
        /// assignment. EditWorkGroupShift follows the same pattern.
        /// </summary>
        [OperationContract]
        public Result EditUserShift(byte[] token, UserShift userShift, int userID, DateTime oldStartDate)
        {
            return GlobalClass.RunWithCheck(actorID => ShiftClass.EditUserShift(userShift, userID, oldStartDate, actorID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Removal sends the whole assignment plus the userID rather than a single key.
        /// </summary>
        [OperationContract]
        public Result RemoveUserShift(byte[] token, UserShift userShift, int userID)
        {
            return GlobalClass.RunWithCheck(actorID => ShiftClass.RemoveUserShift(userShift, userID, actorID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// The work-group assignment operations mirror the user ones above. workGroupID takes the
        /// place of userID, and the RunWithCheck ID keeps the name userID.
        /// </summary>
        [OperationContract]
        public List<WorkGroupShift> GetWorkGroupShifts(byte[] token, int workGroupID)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.GetWorkGroupShifts(workGroupID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result AddWorkGroupShift(byte[] token, WorkGroupShift workGroupShift, int workGroupID)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.AddWorkGroupShift(workGroupShift, workGroupID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditWorkGroupShift(byte[] token, WorkGroupShift workGroupShift, int workGroupID, DateTime oldStartDate)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.EditWorkGroupShift(workGroupShift, workGroupID, oldStartDate, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result RemoveWorkGroupShift(byte[] token, WorkGroupShift workGroupShift, int workGroupID)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.RemoveWorkGroupShift(workGroupShift, workGroupID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Returns a list of dates rather than a Result, so the client gets Item1 of the wrapper's
        /// result and no success flag. length is passed through unchanged.
        /// </summary>
        [OperationContract]
        public List<DateTime> ValidateUserAssignShift(byte[] token, AssignShift assignShift, int length, int userID)
        {
            return GlobalClass.RunWithCheck(actorID => ShiftClass.ValidateUserAssignShift(assignShift, length, userID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<DateTime> ValidateWorkGroupAssignShift(byte[] token, AssignShift assignShift, int length, int workGroupID)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.ValidateWorkGroupAssignShift(assignShift, length, workGroupID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// The leading true selects work-group time lines; AddEmployeeTimeLine makes the same
        /// ShiftClass call with false.
        /// </summary>
        [OperationContract]
        public Result AddGroupTimeLine(byte[] token, TimeLine timeLine)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.AddTimeLine(true, timeLine, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditGroupTimeLine(byte[] token, TimeLine timeLine)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.EditTimeLine(true, timeLine, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// workGroupID and both dates are nullable and go to GetTimeLines as they are, null
        /// included.
        /// </summary>
        [OperationContract]
        public List<TimeLine> GetGroupTimeLine(byte[] token, int? workGroupID, DateTime? startDate, DateTime? endDate)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.GetTimeLines(true, workGroupID, startDate, endDate), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result AddEmployeeTimeLine(byte[] token, TimeLine timeLine)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.AddTimeLine(false, timeLine, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public Result EditEmployeeTimeLine(byte[] token, TimeLine timeLine)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.EditTimeLine(false, timeLine, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// employeeID fills the same slot of GetTimeLines that workGroupID fills for groups, with
        /// false as the flag.
        /// </summary>
        [OperationContract]
        public List<TimeLine> GetEmployeeTimeLine(byte[] token, int? employeeID, DateTime? startDate, DateTime? endDate)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.GetTimeLines(false, employeeID, startDate, endDate), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// Unlike the other time-line reads, the group ID and both dates are required, and a
        /// separate ShiftClass method answers the call.
        /// </summary>
        [OperationContract]
        public List<TimeLine> GetEmployeeTimeLineByGroupID(byte[] token, int groupID, DateTime startDate, DateTime endDate)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.GetEmployeeTimeLineByGroupID(groupID, startDate, endDate), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// The spelling Iregular is part of the WCF operation name, which defaults to the method
        /// name. Renaming the method changes the name the client must call.
        /// </summary>
        [OperationContract]
        public Result InsertIregularEmployees(byte[] token, List<Irregular> Irregulars)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.InsertIrregulars(false, Irregulars, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// userIDs is a list, so a single call reads irregular rosters for several users over one
        /// date range.
        /// </summary>
        [OperationContract]
        public List<Irregular> GetIrregularEmployees(byte[] token, List<int> userIDs, DateTime startDate, DateTime endDate)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.GetIrregulars(false, userIDs, startDate, endDate), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// Deletion is by an ID list and a date range, not by Irregular objects.
        /// </summary>
        [OperationContract]
        public Result DeleteIrregularEmployees(byte[] token, List<int> userIDs, DateTime startDate, DateTime endDate)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.DeleteIrregulars(false, userIDs, startDate, endDate, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Same insert as InsertIregularEmployees, with true to select groups.
        /// </summary>
        [OperationContract]
        public Result InsertIregularGroups(byte[] token, List<Irregular> Irregulars)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.InsertIrregulars(true, Irregulars, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<Irregular> GetIrregularGroups(byte[] token, List<int> groupIDs, DateTime startDate, DateTime endDate)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.GetIrregulars(true, groupIDs, startDate, endDate), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// groupIDs and the dates go to the same DeleteIrregulars as for employees, with true as
        /// the flag.
        /// </summary>
        [OperationContract]
        public Result DeleteIrregularGroups(byte[] token, List<int> groupIDs, DateTime startDate, DateTime endDate)
        {
            return GlobalClass.RunWithCheck(userID => ShiftClass.DeleteIrregulars(true, groupIDs, startDate, endDate, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// The date range travels with the item list, so ShiftClass receives both the range being
        /// updated and its new items.
        /// </summary>
        [OperationContract]
        public Result UpdateUserTempShiftItems(byte[] token, int userID, DateTime startDate, DateTime endDate, List<TempShiftItem> shiftItems)
        {
            return GlobalClass.RunWithCheck(actorID => ShiftClass.UpdateUserTempShiftItems(userID, startDate, endDate, shiftItems, actorID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Pairs with UpdateUserTempShiftItems: the user and range are the same, but no items are
        /// sent.
        /// </summary>
        [OperationContract]
        public Result DeleteUserTempShiftItems(byte[] token, int userID, DateTime startDate, DateTime endDate)
        {
            return GlobalClass.RunWithCheck(actorID => ShiftClass.DeleteUserTempShiftItems(userID, startDate, endDate, actorID), token, MethodBase.GetCurrentMethod(), true);
        }
    }
}
