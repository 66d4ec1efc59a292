/*
 * Implements the employee, operator, log, setting, transfer-template and callback operations of
 * the IClientSocket contract by handing each call to a subscriber of a matching public event.
 * Every operation follows one path: copy the private delegate field, build an args object holding
 * the current method, the token and the inputs, and invoke the handlers synchronously. Then it
 * copies the outputs and ReturnValue from the args back to the caller. If no handler is attached,
 * the operation fills its outputs with defaults and returns Result.OnGetEventNull. The host
 * therefore has to subscribe before clients call in, because a call that arrives earlier gets the
 * no-handler result.
 */
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Minolin.DeviceConsole.Service
{
    public partial class ClientSocketService : SoapRestService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
         /// <summary>
         /// Returns one page of employees. The nullable filters, justAdmin and page are handed over
         /// untouched, and the list, the overall count and the last-page flag all come from the
         /// handler. TotalEmployees is copied independently of the list, so a client can show a
         /// total such as 45 while holding only the current page; nothing here checks that the two
         /// agree.
         /// </summary>
         Result IClientSocket.GetSummaryEmployees(byte[] token, int? id, long? employeeCode, int? groupID, string fullName, IdentificationType? identificationType, DeviceIdentificationType? deviceIdentificationType, int? categoryID, bool justAdmin, int page, out List<Employee> employees, out int totalEmployees, out bool isLastPage)
        {
            // The handler field is copied to a local before the null check so that a subscriber
            // removed on another thread between the check and the call cannot leave a null
            // delegate to be invoked.
            var onGetSummaryEmployees = prvOnGetSummaryEmployees;
            if (onGetSummaryEmployees != null)
            {
                // The current method is passed along so a handler shared across operations can
                // tell which contract call it is serving; the filter arguments go through
                // unchanged, so null filters are left for the handler to interpret.
                var eventArgs = new OnGetSummaryEmployeesEventArgs(MethodBase.GetCurrentMethod(), token, id, employeeCode, groupID, fullName, identificationType, deviceIdentificationType, categoryID, justAdmin, page);
                // Handlers run synchronously on the thread serving the request. An exception
                // thrown by any handler leaves this method before the out values are copied and
                // propagates to the service framework, and subscribers later in the invocation
                // list do not run.
                onGetSummaryEmployees(this, eventArgs);
                // The out values are read back from the event args after all subscribers have run,
                // so with several subscribers the last one to set a property decides what the
                // client receives.
                employees = eventArgs.Employees;
                totalEmployees = eventArgs.TotalEmployees;
                isLastPage = eventArgs.IsLastPage;
                // If no subscriber assigns ReturnValue, the client receives whatever the args type
                // starts it as; this method adds no success or failure result of its own.
                return eventArgs.ReturnValue;
            }
            else
            {
                // With no handler, the client gets an empty page: zero total, no list and
                // isLastPage true, which lets a paging client stop instead of asking for the next
                // page forever.
                totalEmployees = 0;
                employees = null;
                isLastPage = true;
                // OnGetEventNull is the fixed result for an operation with no registered handler;
                // it is distinct from any result a handler returns, so callers can tell "not
                // served" from a real failure.
                return Result.OnGetEventNull;
            }
        }

        /// <summary>
        /// Each public event wraps a private delegate field, and every contract method reads that
        /// field rather than the event, so the add and remove accessors are the only way to
        /// register handlers.
        /// </summary>
        public event EventHandler<OnAddEmployeeEventArgs> OnAddEmployee
        {
            // Delegate combination builds a new invocation list and stores it in the field. A
            // contract call that has already copied the field keeps invoking the list it copied,
            // so a newly added handler only serves later calls.
            add
            {
                prvOnAddEmployee += value;
            }
            // Removing a handler that was never added leaves the field unchanged. Removing the
            // last one sets the field to null, which sends every later AddEmployee call to the
            // OnGetEventNull branch.
            remove
            {
                prvOnAddEmployee -= value;
            }
        }

        /// <summary>
        /// The employee is passed by ref so a handler can hand back the stored record, for example
        /// with values filled in on insert; the client sees whatever the handler left in the args.
        /// </summary>
        Result IClientSocket.AddEmployee(byte[] token, ref Employee employee)
        {
            // This is the same snapshot pattern as GetSummaryEmployees: only the copied delegate
            // is checked and invoked.
            var onAddEmployee = prvOnAddEmployee;
            // When no handler is registered the ref employee is returned exactly as the client
            // sent it.
            if (onAddEmployee != null)
            {
                // The args receive the reference the client sent, so a handler can either change
                // that object in place or put a different instance into Employee.
                var eventArgs = new OnAddEmployeeEventArgs(MethodBase.GetCurrentMethod(), token, employee);
                onAddEmployee(this, eventArgs);
                // The ref parameter is overwritten with the args value, so a handler that sets
                // Employee to null sends null back to the client.
                employee = eventArgs.Employee;
                // The ref assignment happens before the result is returned, so the client gets the
                // handler's employee even when ReturnValue reports a failure.
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }

        /// <summary>
        /// Subscribers added here serve EditEmployee; the accessors only combine and remove
        /// delegates on prvOnEditEmployee.
        /// </summary>
        public event EventHandler<OnEditEmployeeEventArgs> OnEditEmployee
        {
            add
            {
                prvOnEditEmployee += value;
            }
            remove
            {
                prvOnEditEmployee -= value;
            }
        }

        /// <summary>
        /// Both the original and the new employee are forwarded, leaving it to the handler to
        /// compare them, for instance to detect a concurrent change.
        /// </summary>
        Result IClientSocket.EditEmployee(byte[] token, Employee originalEmployee, Employee newEmployee)
        {
            var onEditEmployee = prvOnEditEmployee;
            if (onEditEmployee != null)
            {
                // Both records are forwarded exactly as received, with no comparison or null check
                // at this layer.
                var eventArgs = new OnEditEmployeeEventArgs(MethodBase.GetCurrentMethod(), token, originalEmployee, newEmployee);
                onEditEmployee(this, eventArgs);
                // Neither employee parameter is ref or out, so whatever the handler does to
                // newEmployee stays on the server and the client sees only the Result.
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }

        public event EventHandler<OnChangeEmployeeCodesEventArgs> OnChangeEmployeeCodes
        {
            add
            {
                prvOnChangeEmployeeCodes += value;
            }
            remove
            {
                prvOnChangeEmployeeCodes -= value;
            }
        }
        /// <summary>
        /// Bulk code changes report per-item outcomes through resultchanges, while the return value
        /// is the overall result of the call.
        /// </summary>
        Result IClientSocket.ChangeEmployeeCodes(byte[] token, List<ChangeEmployeeCode> codes, out List<ChangeEmployeeCodeResult> resultchanges)
        {

            // A snapshot of the bulk-change handler list is taken, so handlers attached during the
            // call are not used for it.
            var onChangeEmployeeCodes = prvOnChangeEmployeeCodes;
            if (onChangeEmployeeCodes != null)
            {
                // The codes list is forwarded as a whole, null or empty included. There is no
                // per-item loop here, so each ChangeEmployeeCode entry is processed by the
                // handler.
                var eventArgs = new OnChangeEmployeeCodesEventArgs(MethodBase.GetCurrentMethod(), token, codes);
                onChangeEmployeeCodes(this, eventArgs);
                // The length of ResultChanges is not checked against codes, so matching each
                // result to its input is up to the handler and the client.
                resultchanges = eventArgs.ResultChanges;
                return eventArgs.ReturnValue;
            }
            else
            {
                // Without a handler no per-item results exist, so resultchanges is null rather
                // than an empty list.
                resultchanges = null;
                return Result.OnGetEventNull;
            }
        }

        public event EventHandler<OnChangeEmployeeCodeEventArgs> OnChangeEmployeeCode
        {
            add
            {
                prvOnChangeEmployeeCode += value;
            }
            remove
            {
                prvOnChangeEmployeeCode -= value;
            }
        }

        /// <summary>
        /// This is the single-item form of the code change. EmployeeID, NewCode and the integer
        /// state are forwarded without any range or existence check.
        /// </summary>
        Result IClientSocket.ChangeEmployeeCode(byte[] token, int EmployeeID, long NewCode, int state)
        {
            var onChangeEmployeeCode = prvOnChangeEmployeeCode;
            if (onChangeEmployeeCode != null)
            {
                // NewCode is a long, matching the long employeeCode filter of GetSummaryEmployees,
                // so codes too large for an int pass through unchanged.
                var eventArgs = new OnChangeEmployeeCodeEventArgs(MethodBase.GetCurrentMethod(), token, EmployeeID, NewCode, state);
                onChangeEmployeeCode(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }

        public event EventHandler<OnRemoveEmployeeEventArgs> OnRemoveEmployee
        {
            add
            {
                prvOnRemoveEmployee += value;
            }
            remove
            {
                prvOnRemoveEmployee -= value;
            }
        }

        /// <summary>
        /// The whole Employee record is forwarded rather than just an ID, so the handler can use
        /// any of its fields when deciding what to delete.
        /// </summary>
        Result IClientSocket.RemoveEmployee(byte[] token, Employee employee)
        {
            var onRemoveEmployee = prvOnRemoveEmployee;
            if (onRemoveEmployee != null)
            {
                var eventArgs = new OnRemoveEmployeeEventArgs(MethodBase.GetCurrentMethod(), token, employee);
                onRemoveEmployee(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }
        public event EventHandler<OnGetEmployeeStatusEventArgs> OnGetEmployeeStatus
        {
            add
            {
                prvOnGetEmployeeStatus += value;
            }
            remove
            {
                prvOnGetEmployeeStatus -= value;
            }
        }

        /// <summary>
        /// Only the token and employeeID reach the handler, and the activity flag is read back from
        /// IsActive after all subscribers have run.
        /// </summary>
        Result IClientSocket.GetEmployeeStatus(byte[] token, int employeeID, out bool isActive)
        {
            var onGetEmployeeStatus = prvOnGetEmployeeStatus;
            if (onGetEmployeeStatus != null)
            {
                var eventArgs = new OnGetEmployeeStatusEventArgs(MethodBase.GetCurrentMethod(), token, employeeID);
                onGetEmployeeStatus(this, eventArgs);
                isActive = eventArgs.IsActive;
                return eventArgs.ReturnValue;
            }
            else
            {
                // With no handler the status reads as inactive, but the OnGetEventNull result
                // shows the false value was not looked up.
                isActive = false;
                return Result.OnGetEventNull;
            }
        }

        public event EventHandler<OnSetEmployeeStatusEventArgs> OnSetEmployeeStatus
        {
            add
            {
                prvOnSetEmployeeStatus += value;
            }
            remove
            {
                prvOnSetEmployeeStatus -= value;
            }
        }

        /// <summary>
        /// The timestamp travels with status, group and password changes so the handler can reject
        /// a write based on a stale copy of the record.
        /// </summary>
        Result IClientSocket.SetEmployeeStatus(byte[] token, int employeeID, byte[] timestamp, bool isActive)
        {
            // The timestamp array is passed by reference to the args object, not copied, so the
            // handler sees the bytes the client sent.
            var onSetEmployeeStatus = prvOnSetEmployeeStatus;
            if (onSetEmployeeStatus != null)
            {
                var eventArgs = new OnSetEmployeeStatusEventArgs(MethodBase.GetCurrentMethod(), token, employeeID, timestamp, isActive);
                onSetEmployeeStatus(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }

        public event EventHandler<OnSetEmployeeGroupEventArgs> OnSetEmployeeGroup
        {
            add
            {
                prvOnSetEmployeeGroup += value;
            }
            remove
            {
                prvOnSetEmployeeGroup -= value;
            }
        }

        /// <summary>
        /// The groupIDs list is forwarded as given. A null list and an empty list reach the handler
        /// as different values, and whether the list replaces or extends existing memberships is up
        /// to the handler.
        /// </summary>
        Result IClientSocket.SetEmployeeGroup(byte[] token, int employeeID, byte[] timestamp, List<int> groupIDs)
        {
            var onSetEmployeeGroup = prvOnSetEmployeeGroup;
            if (onSetEmployeeGroup != null)
            {
                // The employee's timestamp goes with the group list, so a group change can be
                // checked against the same record version as a status change.
                var eventArgs = new OnSetEmployeeGroupEventArgs(MethodBase.GetCurrentMethod(), token, employeeID, timestamp, groupIDs);
                onSetEmployeeGroup(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }

        public event EventHandler<OnGetEmployeeExtraPropartySchemaEventArgs> OnGetEmployeeExtraPropartySchema
        {
            add
            {
                prvOnGetEmployeeExtraPropartySchema += value;
            }
            remove
            {
                prvOnGetEmployeeExtraPropartySchema -= value;
            }
        }

        /// <summary>
        /// Returns the schema of extra employee properties. The culture string is forwarded
        /// unchanged, and a null or empty culture is left for the handler to interpret.
        /// </summary>
        Result IClientSocket.GetEmployeeExtraPropartySchema(byte[] token, string culture, out List<SettingInfo> extraPropartys)
        {
            var onGetEmployeeExtraPropartySchema = prvOnGetEmployeeExtraPropartySchema;
            if (onGetEmployeeExtraPropartySchema != null)
            {
                var eventArgs = new OnGetEmployeeExtraPropartySchemaEventArgs(MethodBase.GetCurrentMethod(), token, culture);
                onGetEmployeeExtraPropartySchema(this, eventArgs);
                // The out list is taken from the args property ExtraProparty; that property name
                // differs from the parameter name, so renaming either one has to keep this
                // pairing.
                extraPropartys = eventArgs.ExtraProparty;
                return eventArgs.ReturnValue;
            }
            else
            {
                extraPropartys = null;
                return Result.OnGetEventNull;
            }
        }
        public event EventHandler<OnGetSupportedIdentificationsEventArgs> OnGetSupportedIdentifications
        {
            add
            {
                prvOnGetSupportedIdentifications += value;
            }
            remove
            {
                prvOnGetSupportedIdentifications -= value;
            }
        }

        /// <summary>
        /// This operation carries no inputs beyond the token, so the handler alone decides which
        /// identification kinds are listed.
        /// </summary>
        Result IClientSocket.GetSupportedIdentifications(byte[] token, out List<IdentificationInfo> identificationInfo)
        {
            var onGetSupportedIdentifications = prvOnGetSupportedIdentifications;
            if (onGetSupportedIdentifications != null)
            {
                var eventArgs = new OnGetSupportedIdentificationsEventArgs(MethodBase.GetCurrentMethod(), token);
                onGetSupportedIdentifications(this, eventArgs);
                // The list reference comes from the args as the handler set it; a null from the
                // handler reaches the client just as in the no-handler branch.
                identificationInfo = eventArgs.IdentificationInfo;
                return eventArgs.ReturnValue;
            }
            else
            {
                identificationInfo = null;
                return Result.OnGetEventNull;
            }
        }


        /// <summary>
        /// Subscribers to this event serve GetOperators; the accessors only change
        /// prvOnGetOperators.
        /// </summary>
        public event EventHandler<OnGetOperatorsEventArgs> OnGetOperators
        {
            add
            {
                prvOnGetOperators += value;
            }
            remove
            {
                prvOnGetOperators -= value;
            }
        }

        /// <summary>
        /// Unlike GetSummaryEmployees there is no page argument and no total or last-page output,
        /// so every operator matching the nullable filters comes back in one list.
        /// </summary>
        Result IClientSocket.GetOperators(byte[] token, int? id, string firstName, string lastName, bool? isActive, bool? isLocked, int? groupID, out List<Operator> operators)
        {
            var onGetOperators = prvOnGetOperators;
            if (onGetOperators != null)
            {
                // The nullable isActive and isLocked filters are forwarded as given, so null
                // reaches the handler separately from false.
                var eventArgs = new OnGetOperatorsEventArgs(MethodBase.GetCurrentMethod(), token, id, firstName, lastName, isActive, isLocked, groupID);
                onGetOperators(this, eventArgs);
                operators = eventArgs.Operators;
                return eventArgs.ReturnValue;
            }
            else
            {
                operators = null;
                return Result.OnGetEventNull;
            }
        }
        public event EventHandler<OnAddOperatorEventArgs> OnAddOperator
        {
            add
            {
                prvOnAddOperator += value;
            }
            remove
            {
                prvOnAddOperator -= value;
            }
        }
        /// <summary>
        /// As with AddEmployee, the operator comes back through the ref parameter from the args, so
        /// a handler can return the saved operator.
        /// </summary>
        Result IClientSocket.AddOperator(byte[] token, ref Operator opr)
        {
            var onAddOperator = prvOnAddOperator;
            if (onAddOperator != null)
            {
                var eventArgs = new OnAddOperatorEventArgs(MethodBase.GetCurrentMethod(), token, opr);
                onAddOperator(this, eventArgs);
                // A handler that sets Operator to null sends null back to the client, replacing
                // the operator that was sent.
                opr = eventArgs.Operator;
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }
        public event EventHandler<OnEditOperatorEventArgs> OnEditOperator
        {
            add
            {
                prvOnEditOperator += value;
            }
            remove
            {
                prvOnEditOperator -= value;
            }
        }
        /// <summary>
        /// Operator edits follow the employee pattern: both versions go to the handler, and only
        /// the Result returns to the client.
        /// </summary>
        Result IClientSocket.EditOperator(byte[] token, Operator originalOperator, Operator newOperator)
        {
            var onEditOperator = prvOnEditOperator;
            if (onEditOperator != null)
            {
                var eventArgs = new OnEditOperatorEventArgs(MethodBase.GetCurrentMethod(), token, originalOperator, newOperator);
                onEditOperator(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }
        public event EventHandler<OnRemoveOperatorEventArgs> OnRemoveOperator
        {
            add
            {
                prvOnRemoveOperator += value;
            }
            remove
            {
                prvOnRemoveOperator -= value;
            }
        }

        /// <summary>
        /// As with RemoveEmployee, the full Operator object is forwarded rather than an operator
        /// ID.
        /// </summary>
        Result IClientSocket.RemoveOperator(byte[] token, Operator opr)
        {
            var onRemoveOperator = prvOnRemoveOperator;
            if (onRemoveOperator != null)
            {
                var eventArgs = new OnRemoveOperatorEventArgs(MethodBase.GetCurrentMethod(), token, opr);
                onRemoveOperator(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }

        /// <summary>
        /// Handlers attached here receive both password strings through OnChangePasswordEventArgs.
        /// </summary>
        public event EventHandler<OnChangePasswordEventArgs> OnChangePassword
        {
            add
            {
                prvOnChangePassword += value;
            }
            remove
            {
                prvOnChangePassword -= value;
            }
        }

        /// <summary>
        /// Old and new passwords are passed to the handler as plain strings; checking the old one
        /// is left entirely to the handler.
        /// </summary>
        Result IClientSocket.ChangePassword(byte[] token, int operatorID, string oldPassword, string newPassword, byte[] timestamp)
        {
            var onChangePassword = prvOnChangePassword;
            if (onChangePassword != null)
            {
                // No null or empty check is made on either password string before it reaches the
                // handler.
                var eventArgs = new OnChangePasswordEventArgs(MethodBase.GetCurrentMethod(), token, operatorID, oldPassword, newPassword, timestamp);
                onChangePassword(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }


        public event EventHandler<OnResetPasswordEventArgs> OnResetPassword
        {
            add
            {
                prvOnResetPassword += value;
            }
            remove
            {
                prvOnResetPassword -= value;
            }
        }

        /// <summary>
        /// There is no new-password parameter and no output besides the Result, so any value the
        /// reset produces stays with the handler and is not returned through this operation.
        /// </summary>
        Result IClientSocket.ResetPassword(byte[] token, int operatorID, byte[] timestamp)
        {
            var onResetPassword = prvOnResetPassword;
            if (onResetPassword != null)
            {
                // The operatorID and timestamp are forwarded unchanged, the same pair used by
                // ChangePassword and SetOperatorStatus.
                var eventArgs = new OnResetPasswordEventArgs(MethodBase.GetCurrentMethod(), token, operatorID, timestamp);
                onResetPassword(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }
        public event EventHandler<OnGetOperatorStatusEventArgs> OnGetOperatorStatus
        {
            add
            {
                prvOnGetOperatorStatus += value;
            }
            remove
            {
                prvOnGetOperatorStatus -= value;
            }
        }

        /// <summary>
        /// This mirrors GetEmployeeStatus: the flag comes from IsActive once all subscribers have
        /// run.
        /// </summary>
        Result IClientSocket.GetOperatorStatus(byte[] token, int operatorID, out bool isActive)
        {
            var onGetOperatorStatus = prvOnGetOperatorStatus;
            if (onGetOperatorStatus != null)
            {
                var eventArgs = new OnGetOperatorStatusEventArgs(MethodBase.GetCurrentMethod(), token, operatorID);
                onGetOperatorStatus(this, eventArgs);
                isActive = eventArgs.IsActive;
                return eventArgs.ReturnValue;
            }
            else
            {
                // As with employees, a missing handler reports the operator as inactive along with
                // OnGetEventNull.
                isActive = false;
                return Result.OnGetEventNull;
            }
        }

        public event EventHandler<OnSetOperatorStatusEventArgs> OnSetOperatorStatus
        {
            add
            {
                prvOnSetOperatorStatus += value;
            }
            remove
            {
                prvOnSetOperatorStatus -= value;
            }
        }

        /// <summary>
        /// Operator status writes carry the timestamp in the same position as SetEmployeeStatus,
        /// and the handler decides whether it still matches.
        /// </summary>
        Result IClientSocket.SetOperatorStatus(byte[] token, int operatorID, byte[] timestamp, bool isActive)
        {
            var onSetOperatorStatus = prvOnSetOperatorStatus;
            if (onSetOperatorStatus != null)
            {
                var eventArgs = new OnSetOperatorStatusEventArgs(MethodBase.GetCurrentMethod(), token, operatorID, timestamp, isActive);
                onSetOperatorStatus(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }


        public event EventHandler<OnUnlockOperatorEventArgs> OnUnlockOperator
        {
            add
            {
                prvOnUnlockOperator += value;
            }
            remove
            {
                prvOnUnlockOperator -= value;
            }
        }

        /// <summary>
        /// Unlike the status and password operations, unlocking carries no timestamp, so the
        /// handler gets no record version to compare against.
        /// </summary>
        Result IClientSocket.UnlockOperator(byte[] token, int operatorID)
        {
            var onUnlockOperator = prvOnUnlockOperator;
            if (onUnlockOperator != null)
            {
                var eventArgs = new OnUnlockOperatorEventArgs(MethodBase.GetCurrentMethod(), token, operatorID);
                onUnlockOperator(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }

        public event EventHandler<OnGetLogListEventArgs> OnGetLogList
        {
            add
            {
                prvOnGetLogList += value;
            }
            remove
            {
                prvOnGetLogList -= value;
            }
        }

        /// <summary>
        /// All log filters are nullable and forwarded as given, so a null filter reaches the
        /// handler unchanged.
        /// </summary>
        Result IClientSocket.GetLogList(byte[] token, int? userID, int? entityID, int? actionID, DateTime? startDate, DateTime? endDate, string description, out List<Log> logs)
        {
            // The dates are forwarded without an ordering check, so a startDate later than endDate
            // reaches the handler as sent, and filtering by description is also done there.
            var onGetLogList = prvOnGetLogList;
            if (onGetLogList != null)
            {
                var eventArgs = new OnGetLogListEventArgs(MethodBase.GetCurrentMethod(), token, userID, entityID, actionID, startDate, endDate, description);
                onGetLogList(this, eventArgs);
                // Logs is copied after all subscribers have run, so the list the client gets is
                // whatever the args held at that point.
                logs = eventArgs.Logs;
                return eventArgs.ReturnValue;
            }
            else
            {
                logs = null;
                return Result.OnGetEventNull;
            }
        }

        /// <summary>
        /// Subscribers to this event receive the base ServiceHostOperationEventArgs, so they can
        /// read the token and set ReturnValue but get no other input.
        /// </summary>
        public event EventHandler<ServiceHostOperationEventArgs> OnClearServiceLog
        {
            add
            {
                prvOnClearServiceLog += value;
            }
            remove
            {
                prvOnClearServiceLog -= value;
            }
        }

        Result IClientSocket.ClearServiceLog(byte[] token)
        {
            // This handler list is snapshotted the same way as the others, so removing the last
            // handler during a call does not make that call fail.
            var onClearServiceLog = prvOnClearServiceLog;
            if (onClearServiceLog != null)
            {
                // ClearServiceLog carries only the token, so it uses the base
                // ServiceHostOperationEventArgs rather than a dedicated args type.
                var eventArgs = new ServiceHostOperationEventArgs(MethodBase.GetCurrentMethod(), token);
                onClearServiceLog(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }


        public event EventHandler<OnGetSettingEventArgs> OnGetSetting
        {
            add
            {
                prvOnGetSetting += value;
            }
            remove
            {
                prvOnGetSetting -= value;
            }
        }


        /// <summary>
        /// Settings travel as one Setting object, not a list, so the handler supplies the whole
        /// configuration in a single assignment.
        /// </summary>
        Result IClientSocket.GetSetting(byte[] token, out Setting setting)
        {
            var onGetSetting = prvOnGetSetting;
            if (onGetSetting != null)
            {
                var eventArgs = new OnGetSettingEventArgs(MethodBase.GetCurrentMethod(), token);
                onGetSetting(this, eventArgs);
                setting = eventArgs.Setting;
                return eventArgs.ReturnValue;
            }
            else
            {
                setting = null;
                return Result.OnGetEventNull;
            }
        }

        public event EventHandler<OnSetSettingEventArgs> OnSetSetting
        {
            add
            {
                prvOnSetSetting += value;
            }
            remove
            {
                prvOnSetSetting -= value;
            }
        }

        /// <summary>
        /// The Setting object is forwarded unchanged. A null setting reaches the handler, and
        /// nothing is returned apart from the Result.
        /// </summary>
        Result IClientSocket.SetSetting(byte[] token, Setting setting)
        {
            var onSetSetting = prvOnSetSetting;
            if (onSetSetting != null)
            {
                var eventArgs = new OnSetSettingEventArgs(MethodBase.GetCurrentMethod(), token, setting);
                onSetSetting(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }


        public event EventHandler<OnResetSettingEventArgs> OnResetSetting
        {
            add
            {
                prvOnResetSetting += value;
            }
            remove
            {
                prvOnResetSetting -= value;
            }
        }

        /// <summary>
        /// Resetting returns the resulting settings in the same call, so the client need not issue
        /// a separate GetSetting afterwards.
        /// </summary>
        Result IClientSocket.ResetSetting(byte[] token, out Setting setting)
        {
            var onResetSetting = prvOnResetSetting;
            if (onResetSetting != null)
            {
                // The args are built with only the token; the reset values themselves come from
                // the handler through Setting.
                var eventArgs = new OnResetSettingEventArgs(MethodBase.GetCurrentMethod(), token);
                onResetSetting(this, eventArgs);
                setting = eventArgs.Setting;
                return eventArgs.ReturnValue;
            }
            else
            {
                // With no handler the setting is null, which a client must handle apart from a
                // setting that was actually returned.
                setting = null;
                return Result.OnGetEventNull;
            }
        }

        public event EventHandler<OnGetTransferTemplatesEventArgs> OnGetTransferTemplates
        {
            add
            {
                prvOnGetTransferTemplates += value;
            }
            remove
            {
                prvOnGetTransferTemplates -= value;
            }
        }

        /// <summary>
        /// The out parameter is filled from TransferTemplates on the args; a handler that leaves it
        /// unset gives the client whatever the args type starts it as.
        /// </summary>
        Result IClientSocket.GetTransferTemplates(byte[] token, out List<TransfferTemplate> TransferTemplates)
        {
            var onGetTransferTemplates = prvOnGetTransferTemplates;
            if (onGetTransferTemplates != null)
            {
                var eventArgs = new OnGetTransferTemplatesEventArgs(MethodBase.GetCurrentMethod(), token);
                onGetTransferTemplates(this, eventArgs);
                TransferTemplates = eventArgs.TransferTemplates;
                return eventArgs.ReturnValue;
            }
            else
            {
                TransferTemplates = null;
                return Result.OnGetEventNull;
            }
        }

        public event EventHandler<OnSetTransferTemplatesEventArgs> OnSetTransferTemplates
        {
            add
            {
                prvOnSetTransferTemplates += value;
            }
            remove
            {
                prvOnSetTransferTemplates -= value;
            }
        }

        /// <summary>
        /// The whole template list is forwarded in one call, so whether it replaces the stored
        /// templates or merges with them is decided by the handler.
        /// </summary>
        Result IClientSocket.SetTransferTemplates(byte[] token, List<TransfferTemplate> TransferTemplates)
        {
            var onSetTransferTemplates = prvOnSetTransferTemplates;
            if (onSetTransferTemplates != null)
            {
                var eventArgs = new OnSetTransferTemplatesEventArgs(MethodBase.GetCurrentMethod(), token, TransferTemplates);
                onSetTransferTemplates(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }


        public event EventHandler<OnGetCallbacksEventArgs> OnGetCallbacks
        {
            add
            {
                prvOnGetCallbacks += value;
            }
            remove
            {
                prvOnGetCallbacks -= value;
            }
        }

        /// <summary>
        /// A null applicationID is forwarded as null; whether it means no filter is decided by the
        /// handler.
        /// </summary>
        Result IClientSocket.GetCallbacks(byte[] token, int? applicationID, out List<CallbackInfo> callbackInfos)
        {
            var onGetCallbacks = prvOnGetCallbacks;
            if (onGetCallbacks != null)
            {
                var eventArgs = new OnGetCallbacksEventArgs(MethodBase.GetCurrentMethod(), token, applicationID);
                onGetCallbacks(this, eventArgs);
                callbackInfos = eventArgs.CallbackInfos;
                return eventArgs.ReturnValue;
            }
            else
            {
                callbackInfos = null;
                return Result.OnGetEventNull;
            }
        }
        public event EventHandler<OnAddCallbackEventArgs> OnAddCallback
        {
            add
            {
                prvOnAddCallback += value;
            }
            remove
            {
                prvOnAddCallback -= value;
            }
        }
        /// <summary>
        /// The callback record comes back through the ref parameter from the args, so a handler can
        /// return the stored callback.
        /// </summary>
        Result IClientSocket.AddCallback(byte[] token, ref CallbackInfo callbackInfo)
        {
            var onAddCallback = prvOnAddCallback;
            if (onAddCallback != null)
            {
                // The callback object the client sent is handed to the handler by reference, and
                // whatever the handler leaves in CallbackInfo replaces the client's ref value.
                var eventArgs = new OnAddCallbackEventArgs(MethodBase.GetCurrentMethod(), token, callbackInfo);
                onAddCallback(this, eventArgs);
                callbackInfo = eventArgs.CallbackInfo;
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }
        public event EventHandler<OnEditCallbackEventArgs> OnEditCallback
        {
            add
            {
                prvOnEditCallback += value;
            }
            remove
            {
                prvOnEditCallback -= value;
            }
        }
        /// <summary>
        /// Like the other edit operations, both the original and the new callback are forwarded so
        /// the handler can compare them before saving.
        /// </summary>
        Result IClientSocket.EditCallback(byte[] token, CallbackInfo originalCallbackInfo, CallbackInfo newCallbackInfo)
        {
            var onEditCallback = prvOnEditCallback;
            if (onEditCallback != null)
            {
                // The handler gets both versions, and because neither parameter is ref, only the
                // Result reaches the client.
                var eventArgs = new OnEditCallbackEventArgs(MethodBase.GetCurrentMethod(), token, originalCallbackInfo, newCallbackInfo);
                onEditCallback(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else
                return Result.OnGetEventNull;
        }
        /// <summary>
        /// As with the other events, attaching a handler only combines it into prvOnRemoveCallback;
        /// the accessors themselves never invoke it.
        /// </summary>
        public event EventHandler<OnRemoveCallbackEventArgs> OnRemoveCallback
        {
            add
            {
                prvOnRemoveCallback += value;
            }
            remove
            {
                prvOnRemoveCallback -= value;
            }
        }
    }
}
