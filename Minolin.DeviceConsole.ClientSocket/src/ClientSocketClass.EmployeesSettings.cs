/*
 * Client-side proxy for the IClientSocket service over BasicHttpBinding, covering employee
 * records, employee status and groups, identification types, settings, card patterns, transfer
 * templates and active operators. Each operation comes in up to four shapes: a blocking call, a
 * Begin/End pair following the IAsyncResult pattern, and an Async method that reports through a
 * matching Completed event. All of them reach the service through base.Channel and add no logic of
 * their own. The class declares no fields, and the Completed events are the only members that hold
 * anything. The Async methods pack their inputs into an object array and hand InvokeAsync three
 * things: a begin delegate that unpacks the array by position, an end delegate that repacks the
 * Result and any out values, and the event together with the caller's userState.
 */
using Solmevel.ServiceModel;
using System.Collections.Generic;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
namespace Minolin.DeviceConsole.ClientSocket { 
    public partial class ClientSocketClass : Solmevel.ServiceModel.WcfClientBase<IClientSocket, System.ServiceModel.BasicHttpBinding>
    , IClientSocket {

        /// <summary>
        /// Finishes a device setting schema request on the channel. The IAsyncResult must be the
        /// one returned by the matching Begin call, and settingSchema is filled from the reply
        /// alongside the returned Result.
        /// </summary>
        public Result EndGetDeviceSettingSchema(out SettingInfo settingSchema, System.IAsyncResult result) {
            return base.Channel.EndGetDeviceSettingSchema(out settingSchema, result);
        }
        
        /// <summary>
        /// GetEmployeeInfoFromDeviceAsync passes this event to InvokeAsync. Its args are built from
        /// the array the end delegate returns, with the Result at index 0 and the Employee at index
        /// 1.
        /// </summary>
        public event System.EventHandler<GetEmployeeInfoFromDeviceCompletedEventArgs> GetEmployeeInfoFromDeviceCompleted;
        
        /// <summary>
        /// Blocks the calling thread until the service replies. deviceID and employeeCode are sent
        /// exactly as given. On return, employee holds what the reply carried and the Result is
        /// passed back unchanged.
        /// </summary>
        public Result GetEmployeeInfoFromDevice(byte[] token, int deviceID, long employeeCode, out Employee employee) {
            return base.Channel.GetEmployeeInfoFromDevice(token, deviceID, employeeCode, out employee);
        }
        
        /// <summary>
        /// Non-blocking form. Nothing is sent from this method itself; InvokeAsync runs the begin
        /// delegate with the input array below, later runs the end delegate, and completion is
        /// reported through GetEmployeeInfoFromDeviceCompleted with userState attached.
        /// </summary>
        public void GetEmployeeInfoFromDeviceAsync(byte[] token, int deviceID, long employeeCode, object userState) {
            // The begin delegate reads its inputs back from the object array passed as the last
            // argument. a[0], a[1] and a[2] must therefore line up with token, deviceID and
            // employeeCode in that array, and a wrong order or type makes the unboxing casts throw
            // InvalidCastException. b and c are the callback and state that InvokeAsync supplies,
            // and they go straight to the channel.
            this.InvokeAsync<GetEmployeeInfoFromDeviceCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginGetEmployeeInfoFromDevice(((byte[])(a[0])), ((int)(a[1])), ((long)(a[2])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                // Filled only by the End call as an out argument, so it needs no initial value.
                Employee a;
                Result a2 = base.Channel.EndGetEmployeeInfoFromDevice(out a, n);
                // This array fixes the layout the completed args see: the Result first, then the
                // Employee. Reordering it means the event args would read the wrong slots.
                return new object[] {
                        ((object)(a2)),
                        a};
            }), this.GetEmployeeInfoFromDeviceCompleted, userState, new object[] {
                    token,
                    deviceID,
                    employeeCode});
        }
        
        /// <summary>
        /// Starts the request without waiting. The callback is invoked when the reply is ready, and
        /// asyncState travels on the returned IAsyncResult. The call must be finished with
        /// EndGetEmployeeInfoFromDevice using this same IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetEmployeeInfoFromDevice(byte[] token, int deviceID, long employeeCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployeeInfoFromDevice(token, deviceID, employeeCode, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call begun by BeginGetEmployeeInfoFromDevice. Under the IAsyncResult
        /// pattern, this blocks until the reply arrives, and any fault from the call surfaces here
        /// rather than at Begin.
        /// </summary>
        public Result EndGetEmployeeInfoFromDevice(out Employee employee, System.IAsyncResult result) {
            return base.Channel.EndGetEmployeeInfoFromDevice(out employee, result);
        }
        
        /// <summary>
        /// Completion event for GetEmployeeAsync; both overloads of that method hand it to
        /// InvokeAsync.
        /// </summary>
        public event System.EventHandler<GetEmployeeCompletedEventArgs> GetEmployeeCompleted;
        
        /// <summary>
        /// Fetches one employee by id. The channel fills employee, and the Result comes back
        /// unchanged.
        /// </summary>
        public Result GetEmployee(byte[] token, int id, out Employee employee) {
            return base.Channel.GetEmployee(token, id, out employee);
        }
        
        /// <summary>
        /// Follows the same flow as GetEmployeeInfoFromDeviceAsync with two inputs: token at a[0]
        /// and id at a[1].
        /// </summary>
        public void GetEmployeeAsync(byte[] token, int id, object userState) {
            this.InvokeAsync<GetEmployeeCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginGetEmployee(((byte[])(a[0])), ((int)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Employee a;
                // The out employee is only valid after EndGetEmployee returns, which is why it is
                // packed into the array after that call.
                Result a2 = base.Channel.EndGetEmployee(out a, n);
                return new object[] {
                        ((object)(a2)),
                        a};
            }), this.GetEmployeeCompleted, userState, new object[] {
                    token,
                    id});
        }

        /// <summary>
        /// Convenience overload that passes a null userState. A GetEmployeeCompleted handler then
        /// gets no state to tell concurrent requests apart, so use the three-argument form when
        /// several calls may be outstanding.
        /// </summary>
        public void GetEmployeeAsync(byte[] token, int id) {
            GetEmployeeAsync(token, id, null);
        }
        
        /// <summary>
        /// Begin form of GetEmployee. It must be paired with EndGetEmployee on the same
        /// IAsyncResult to obtain the employee.
        /// </summary>
        public System.IAsyncResult BeginGetEmployee(byte[] token, int id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployee(token, id, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result and writes the employee from the reply to the IAsyncResult started by
        /// BeginGetEmployee.
        /// </summary>
        public Result EndGetEmployee(out Employee employee, System.IAsyncResult result) {
            return base.Channel.EndGetEmployee(out employee, result);
        }
        
        /// <summary>
        /// Completion event for GetSummaryEmployeesAsync. Its args are built from a four-element
        /// array: Result, list, total count and last-page flag.
        /// </summary>
        public event System.EventHandler<GetSummaryEmployeesCompletedEventArgs> GetSummaryEmployeesCompleted;
        
        /// <summary>
        /// Filtered, paged employee query. Every Nullable filter and fullName is sent as given,
        /// null included, so the client supplies no defaults. page selects the slice, and the reply
        /// fills three outputs together: the list, totalEmployees and isLastPage. A caller walking
        /// all results can keep increasing page until isLastPage comes back true.
        /// </summary>
        public Result GetSummaryEmployees(byte[] token, Nullable<int> id, Nullable<long> employeeCode, Nullable<int> groupID, string fullName, Nullable<IdentificationType> identificationType, Nullable<DeviceIdentificationType> deviceIdentificationType, Nullable<int> categoryID, bool justAdmin, int page, out List<Employee> employees, out int totalEmployees, out bool isLastPage) {
            return base.Channel.GetSummaryEmployees(token, id, employeeCode, groupID, fullName, identificationType, deviceIdentificationType, categoryID, justAdmin, page, out employees, out totalEmployees, out isLastPage);
        }
        
        /// <summary>
        /// Async form of the query. The ten inputs go into the object array in declaration order,
        /// and the begin delegate takes them out by index 0 through 9.
        /// </summary>
        public void GetSummaryEmployeesAsync(byte[] token, Nullable<int> id, Nullable<long> employeeCode, Nullable<int> groupID, string fullName, Nullable<IdentificationType> identificationType, Nullable<DeviceIdentificationType> deviceIdentificationType, Nullable<int> categoryID, bool justAdmin, int page, object userState) {
            this.InvokeAsync<GetSummaryEmployeesCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                // Casting an object to Nullable<int> unboxes it. A null element gives a Nullable
                // with no value, and a boxed int gives that value, so a null id or groupID
                // survives the trip through the array. fullName at a[4] may also be null.
                // justAdmin and page at a[8] and a[9] are non-nullable, so they are always boxed
                // values there.
                return base.Channel.BeginGetSummaryEmployees(((byte[])(a[0])), ((Nullable<int>)(a[1])), ((Nullable<long>)(a[2])), ((Nullable<int>)(a[3])), ((string)(a[4])), ((Nullable<IdentificationType>)(a[5])), ((Nullable<DeviceIdentificationType>)(a[6])), ((Nullable<int>)(a[7])), ((bool)(a[8])), ((int)(a[9])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                System.Collections.Generic.List<Employee> a;
                int a2;
                bool a3;
                // All three out locals are assigned by this one End call. None of them is read
                // before it returns.
                Result a4 = base.Channel.EndGetSummaryEmployees(out a, out a2, out a3, n);
                // Array layout for the completed args: Result, list, total count, then last-page
                // flag. The int and bool are boxed explicitly so they fit the object array.
                return new object[] {
                        ((object)(a4)),
                        a,
                        ((object)(a2)),
                        ((object)(a3))};
            }), this.GetSummaryEmployeesCompleted, userState, new object[] {
                    token,
                    id,
                    employeeCode,
                    groupID,
                    fullName,
                    identificationType,
                    deviceIdentificationType,
                    categoryID,
                    justAdmin,
                    page});
        }
        
        /// <summary>
        /// Begin form of the paged query. Filters go out as given, and callback and asyncState ride
        /// on the returned IAsyncResult. EndGetSummaryEmployees on that same IAsyncResult yields
        /// the three outputs.
        /// </summary>
        public System.IAsyncResult BeginGetSummaryEmployees(byte[] token, Nullable<int> id, Nullable<long> employeeCode, Nullable<int> groupID, string fullName, Nullable<IdentificationType> identificationType, Nullable<DeviceIdentificationType> deviceIdentificationType, Nullable<int> categoryID, bool justAdmin, int page, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSummaryEmployees(token, id, employeeCode, groupID, fullName, identificationType, deviceIdentificationType, categoryID, justAdmin, page, callback, asyncState);
        }
        
        /// <summary>
        /// The list, total and last-page flag all come from one reply, so they describe the same
        /// page.
        /// </summary>
        public Result EndGetSummaryEmployees(out List<Employee> employees, out int totalEmployees, out bool isLastPage, System.IAsyncResult result) {
            return base.Channel.EndGetSummaryEmployees(out employees, out totalEmployees, out isLastPage, result);
        }
        
        /// <summary>
        /// Completion event for AddEmployeeAsync. Its args receive the Result and then the Employee
        /// as written back by EndAddEmployee.
        /// </summary>
        public event System.EventHandler<AddEmployeeCompletedEventArgs> AddEmployeeCompleted;
        
        /// <summary>
        /// employee goes by ref, so after the call the caller's variable holds whatever the channel
        /// wrote back. With WCF, a value written back is deserialized from the reply, so code that
        /// kept the old reference should reread the variable.
        /// </summary>
        public Result AddEmployee(byte[] token, ref Employee employee) {
            return base.Channel.AddEmployee(token, ref employee);
        }
        
        /// <summary>
        /// Takes employee by value because the object array cannot carry a ref. The updated
        /// employee reaches the caller only through the AddEmployeeCompleted args.
        /// </summary>
        public void AddEmployeeAsync(byte[] token, Employee employee, object userState) {
            this.InvokeAsync<AddEmployeeCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                // A cast expression is not a variable, so the employee is copied into local n to
                // pass it by ref. Anything the Begin call writes to n stays in n and never reaches
                // the array or the caller.
                Employee n = ((Employee)(a[1]));
                return base.Channel.BeginAddEmployee(((byte[])(a[0])), ref n, b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                // Starts as null because a ref argument must be definitely assigned before the
                // call. EndAddEmployee then writes the reply's employee into it.
                Employee a = null;
                Result a2 = base.Channel.EndAddEmployee(ref a, n);
                return new object[] {
                        ((object)(a2)),
                        a};
            }), this.AddEmployeeCompleted, userState, new object[] {
                    token,
                    employee});
        }
        
        /// <summary>
        /// Begin form with employee by ref. The employee that matters afterward is the one
        /// EndAddEmployee hands back.
        /// </summary>
        public System.IAsyncResult BeginAddEmployee(byte[] token, ref Employee employee, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddEmployee(token, ref employee, callback, asyncState);
        }
        
        /// <summary>
        /// Pass a variable here; after the call it holds the employee from the reply, next to the
        /// returned Result.
        /// </summary>
        public Result EndAddEmployee(ref Employee employee, System.IAsyncResult result) {
            return base.Channel.EndAddEmployee(ref employee, result);
        }
        
        /// <summary>
        /// Completion event for EditEmployeeAsync. Its args hold only the Result.
        /// </summary>
        public event System.EventHandler<EditEmployeeCompletedEventArgs> EditEmployeeCompleted;
        
        /// <summary>
        /// Sends the original and the new employee together in one request without touching either.
        /// There are no out values, so the Result is the whole reply.
        /// </summary>
        public Result EditEmployee(byte[] token, Employee originalEmployee, Employee newEmployee) {
            return base.Channel.EditEmployee(token, originalEmployee, newEmployee);
        }
        
        /// <summary>
        /// Same pattern with three inputs at a[0] to a[2]. The end delegate returns a one-element
        /// array because the Result is the only output.
        /// </summary>
        public void EditEmployeeAsync(byte[] token, Employee originalEmployee, Employee newEmployee, object userState) {
            this.InvokeAsync<EditEmployeeCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginEditEmployee(((byte[])(a[0])), ((Employee)(a[1])), ((Employee)(a[2])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Result a = base.Channel.EndEditEmployee(n);
                return new object[] {
                        ((object)(a))};
            }), this.EditEmployeeCompleted, userState, new object[] {
                    token,
                    originalEmployee,
                    newEmployee});
        }
        
        /// <summary>
        /// Begin form of EditEmployee, to be finished with EndEditEmployee on the returned
        /// IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginEditEmployee(byte[] token, Employee originalEmployee, Employee newEmployee, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditEmployee(token, originalEmployee, newEmployee, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of the edit started by BeginEditEmployee.
        /// </summary>
        public Result EndEditEmployee(System.IAsyncResult result) {
            return base.Channel.EndEditEmployee(result);
        }
        
        /// <summary>
        /// Completion event for ChangeEmployeeCodesAsync; both overloads pass it to InvokeAsync.
        /// </summary>
        public event System.EventHandler<ChangeEmployeeCodesCompletedEventArgs> ChangeEmployeeCodesCompleted;
        
        /// <summary>
        /// Batch form: the whole codes list goes out in one request, and resultchange comes back as
        /// one list from the reply along with the overall Result.
        /// </summary>
        public Result ChangeEmployeeCodes(byte[] token, List<ChangeEmployeeCode> codes, out List<ChangeEmployeeCodeResult> resultchange) {
            return base.Channel.ChangeEmployeeCodes(token, codes, out resultchange);
        }
        
        /// <summary>
        /// Same pattern, with token at a[0] and the codes list at a[1].
        /// </summary>
        public void ChangeEmployeeCodesAsync(byte[] token, List<ChangeEmployeeCode> codes, object userState) {
            this.InvokeAsync<ChangeEmployeeCodesCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginChangeEmployeeCodes(((byte[])(a[0])), ((System.Collections.Generic.List<ChangeEmployeeCode>)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                System.Collections.Generic.List<ChangeEmployeeCodeResult> a;
                Result a2 = base.Channel.EndChangeEmployeeCodes(out a, n);
                // Here the result list is at index 0 and the Result at index 1, the reverse of the
                // other end delegates in this class. Any code reading these completed args, or
                // editing this array, has to keep that order.
                return new object[] {
                        a,
                        ((object)(a2))};
            }), this.ChangeEmployeeCodesCompleted, userState, new object[] {
                    token,
                    codes});
        }

        /// <summary>
        /// Overload with a null userState, so a ChangeEmployeeCodesCompleted handler gets no state
        /// to match requests by.
        /// </summary>
        public void ChangeEmployeeCodesAsync(byte[] token, List<ChangeEmployeeCode> codes) {
            ChangeEmployeeCodesAsync(token, codes, null);
        }
        
        /// <summary>
        /// Begin form of the batch code change; EndChangeEmployeeCodes on the same IAsyncResult
        /// returns the per-batch list.
        /// </summary>
        public System.IAsyncResult BeginChangeEmployeeCodes(byte[] token, System.Collections.Generic.List<ChangeEmployeeCode> codes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeEmployeeCodes(token, codes, callback, asyncState);
        }
        
        /// <summary>
        /// Writes resultchange from the reply and returns the Result for the request started by
        /// BeginChangeEmployeeCodes.
        /// </summary>
        public Result EndChangeEmployeeCodes(out System.Collections.Generic.List<ChangeEmployeeCodeResult> resultchange, System.IAsyncResult result) {
            return base.Channel.EndChangeEmployeeCodes(out resultchange, result);
        }
        
        /// <summary>
        /// Completion event for RemoveEmployeeAsync. Its args carry only the Result.
        /// </summary>
        public event System.EventHandler<RemoveEmployeeCompletedEventArgs> RemoveEmployeeCompleted;
        
        /// <summary>
        /// Sends the whole Employee object rather than an id. The Result is the only thing
        /// returned.
        /// </summary>
        public Result RemoveEmployee(byte[] token, Employee employee) {
            return base.Channel.RemoveEmployee(token, employee);
        }
        
        /// <summary>
        /// Same pattern with token and employee at a[0] and a[1], and a Result-only end array.
        /// </summary>
        public void RemoveEmployeeAsync(byte[] token, Employee employee, object userState) {
            this.InvokeAsync<RemoveEmployeeCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginRemoveEmployee(((byte[])(a[0])), ((Employee)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Result a = base.Channel.EndRemoveEmployee(n);
                return new object[] {
                        ((object)(a))};
            }), this.RemoveEmployeeCompleted, userState, new object[] {
                    token,
                    employee});
        }
        
        /// <summary>
        /// Begin form of RemoveEmployee, to be paired with EndRemoveEmployee.
        /// </summary>
        public System.IAsyncResult BeginRemoveEmployee(byte[] token, Employee employee, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveEmployee(token, employee, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of the removal started by BeginRemoveEmployee.
        /// </summary>
        public Result EndRemoveEmployee(System.IAsyncResult result) {
            return base.Channel.EndRemoveEmployee(result);
        }
        
        /// <summary>
        /// Completion event for GetEmployeeStatusAsync. Its args get the Result first and the boxed
        /// isActive flag second.
        /// </summary>
        public event System.EventHandler<GetEmployeeStatusCompletedEventArgs> GetEmployeeStatusCompleted;
        
        /// <summary>
        /// isActive is set from the reply. The Result is returned as the channel gives it.
        /// </summary>
        public Result GetEmployeeStatus(byte[] token, int employeeID, out bool isActive) {
            return base.Channel.GetEmployeeStatus(token, employeeID, out isActive);
        }
        
        /// <summary>
        /// Same pattern, with token at a[0] and employeeID at a[1].
        /// </summary>
        public void GetEmployeeStatusAsync(byte[] token, int employeeID, object userState) {
            this.InvokeAsync<GetEmployeeStatusCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginGetEmployeeStatus(((byte[])(a[0])), ((int)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                bool a;
                Result a2 = base.Channel.EndGetEmployeeStatus(out a, n);
                // The bool is boxed explicitly so it can sit in the object array beside the
                // Result.
                return new object[] {
                        ((object)(a2)),
                        ((object)(a))};
            }), this.GetEmployeeStatusCompleted, userState, new object[] {
                    token,
                    employeeID});
        }
        
        /// <summary>
        /// Begin form of the status query; finish it with EndGetEmployeeStatus.
        /// </summary>
        public System.IAsyncResult BeginGetEmployeeStatus(byte[] token, int employeeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployeeStatus(token, employeeID, callback, asyncState);
        }
        
        /// <summary>
        /// Writes isActive from the reply of the call started by BeginGetEmployeeStatus.
        /// </summary>
        public Result EndGetEmployeeStatus(out bool isActive, System.IAsyncResult result) {
            return base.Channel.EndGetEmployeeStatus(out isActive, result);
        }
        
        /// <summary>
        /// Completion event for SetEmployeeStatusAsync, carrying only the Result.
        /// </summary>
        public event System.EventHandler<SetEmployeeStatusCompletedEventArgs> SetEmployeeStatusCompleted;
        
        /// <summary>
        /// timestamp is forwarded byte for byte with the other arguments, and nothing in this class
        /// reads or alters it. The Result is the only output.
        /// </summary>
        public Result SetEmployeeStatus(byte[] token, int employeeID, byte[] timestamp, bool isActive) {
            return base.Channel.SetEmployeeStatus(token, employeeID, timestamp, isActive);
        }
        
        /// <summary>
        /// Four inputs go through the array: token, employeeID, timestamp and isActive at a[0] to
        /// a[3], in that order.
        /// </summary>
        public void SetEmployeeStatusAsync(byte[] token, int employeeID, byte[] timestamp, bool isActive, object userState) {
            this.InvokeAsync<SetEmployeeStatusCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginSetEmployeeStatus(((byte[])(a[0])), ((int)(a[1])), ((byte[])(a[2])), ((bool)(a[3])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Result a = base.Channel.EndSetEmployeeStatus(n);
                return new object[] {
                        ((object)(a))};
            }), this.SetEmployeeStatusCompleted, userState, new object[] {
                    token,
                    employeeID,
                    timestamp,
                    isActive});
        }
        
        /// <summary>
        /// Begin form of SetEmployeeStatus, with the same four inputs sent unchanged.
        /// </summary>
        public System.IAsyncResult BeginSetEmployeeStatus(byte[] token, int employeeID, byte[] timestamp, bool isActive, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEmployeeStatus(token, employeeID, timestamp, isActive, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of the status change started by BeginSetEmployeeStatus.
        /// </summary>
        public Result EndSetEmployeeStatus(System.IAsyncResult result) {
            return base.Channel.EndSetEmployeeStatus(result);
        }
        
        /// <summary>
        /// Completion event for SetEmployeeGroupAsync, carrying only the Result.
        /// </summary>
        public event System.EventHandler<SetEmployeeGroupCompletedEventArgs> SetEmployeeGroupCompleted;
        
        /// <summary>
        /// groupIDs is sent as one list, exactly as passed, together with timestamp. The client
        /// neither checks nor deduplicates the IDs.
        /// </summary>
        public Result SetEmployeeGroup(byte[] token, int employeeID, byte[] timestamp, List<int> groupIDs) {
            return base.Channel.SetEmployeeGroup(token, employeeID, timestamp, groupIDs);
        }
        
        /// <summary>
        /// Same pattern, with the list at a[3] cast back to List&lt;int&gt;.
        /// </summary>
        public void SetEmployeeGroupAsync(byte[] token, int employeeID, byte[] timestamp, List<int> groupIDs, object userState) {
            this.InvokeAsync<SetEmployeeGroupCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginSetEmployeeGroup(((byte[])(a[0])), ((int)(a[1])), ((byte[])(a[2])), ((System.Collections.Generic.List<int>)(a[3])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Result a = base.Channel.EndSetEmployeeGroup(n);
                return new object[] {
                        ((object)(a))};
            }), this.SetEmployeeGroupCompleted, userState, new object[] {
                    token,
                    employeeID,
                    timestamp,
                    groupIDs});
        }
        
        /// <summary>
        /// Begin form of SetEmployeeGroup; finish it with EndSetEmployeeGroup.
        /// </summary>
        public System.IAsyncResult BeginSetEmployeeGroup(byte[] token, int employeeID, byte[] timestamp, System.Collections.Generic.List<int> groupIDs, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEmployeeGroup(token, employeeID, timestamp, groupIDs, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of the group change started by BeginSetEmployeeGroup.
        /// </summary>
        public Result EndSetEmployeeGroup(System.IAsyncResult result) {
            return base.Channel.EndSetEmployeeGroup(result);
        }
        
        /// <summary>
        /// Completion event for GetEmployeeExtraPropartySchemaAsync. Its args get the Result and
        /// then the list of SettingInfo.
        /// </summary>
        public event System.EventHandler<GetEmployeeExtraPropartySchemaCompletedEventArgs> GetEmployeeExtraPropartySchemaCompleted;
        
        /// <summary>
        /// culture is forwarded as given, and settingInfo is filled from the reply.
        /// </summary>
        public Result GetEmployeeExtraPropartySchema(byte[] token, string culture, out List<SettingInfo> settingInfo) {
            return base.Channel.GetEmployeeExtraPropartySchema(token, culture, out settingInfo);
        }
        
        /// <summary>
        /// Same pattern, with token at a[0] and culture at a[1].
        /// </summary>
        public void GetEmployeeExtraPropartySchemaAsync(byte[] token, string culture, object userState) {
            this.InvokeAsync<GetEmployeeExtraPropartySchemaCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginGetEmployeeExtraPropartySchema(((byte[])(a[0])), ((string)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                System.Collections.Generic.List<SettingInfo> a;
                Result a2 = base.Channel.EndGetEmployeeExtraPropartySchema(out a, n);
                return new object[] {
                        ((object)(a2)),
                        a};
            }), this.GetEmployeeExtraPropartySchemaCompleted, userState, new object[] {
                    token,
                    culture});
        }
        
        public System.IAsyncResult BeginGetEmployeeExtraPropartySchema(byte[] token, string culture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployeeExtraPropartySchema(token, culture, callback, asyncState);
        }
        
        /// <summary>
        /// Writes settingInfo from the reply of the Begin call with the same IAsyncResult.
        /// </summary>
        public Result EndGetEmployeeExtraPropartySchema(out System.Collections.Generic.List<SettingInfo> settingInfo, System.IAsyncResult result) {
            return base.Channel.EndGetEmployeeExtraPropartySchema(out settingInfo, result);
        }
        
        /// <summary>
        /// Completion event for ChangeEmployeeCodeAsync, carrying only the Result.
        /// </summary>
        public event System.EventHandler<ChangeEmployeeCodeCompletedEventArgs> ChangeEmployeeCodeCompleted;
        
        /// <summary>
        /// Single-employee code change. newCode is a long and state an int, both sent unchanged;
        /// the Result is the only output.
        /// </summary>
        public Result ChangeEmployeeCode(byte[] token, int employeeID, long newCode, int state) {
            return base.Channel.ChangeEmployeeCode(token, employeeID, newCode, state);
        }
        
        /// <summary>
        /// newCode enters the array as a boxed long because the parameter is long, which is what
        /// the (long) unboxing at a[2] needs. A boxed int in that slot would make the cast throw.
        /// </summary>
        public void ChangeEmployeeCodeAsync(byte[] token, int employeeID, long newCode, int state, object userState) {
            this.InvokeAsync<ChangeEmployeeCodeCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginChangeEmployeeCode(((byte[])(a[0])), ((int)(a[1])), ((long)(a[2])), ((int)(a[3])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Result a = base.Channel.EndChangeEmployeeCode(n);
                return new object[] {
                        ((object)(a))};
            }), this.ChangeEmployeeCodeCompleted, userState, new object[] {
                    token,
                    employeeID,
                    newCode,
                    state});
        }
        
        /// <summary>
        /// Begin form of ChangeEmployeeCode; finish it with EndChangeEmployeeCode.
        /// </summary>
        public System.IAsyncResult BeginChangeEmployeeCode(byte[] token, int employeeID, long newCode, int state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeEmployeeCode(token, employeeID, newCode, state, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of the code change started by BeginChangeEmployeeCode.
        /// </summary>
        public Result EndChangeEmployeeCode(System.IAsyncResult result) {
            return base.Channel.EndChangeEmployeeCode(result);
        }
        
        /// <summary>
        /// Completion event for GetSupportedIdentificationsAsync. Its args get the Result and then
        /// the IdentificationInfo list.
        /// </summary>
        public event System.EventHandler<GetSupportedIdentificationsCompletedEventArgs> GetSupportedIdentificationsCompleted;
        
        /// <summary>
        /// Takes only the token, and identificationInfo is filled from the reply.
        /// </summary>
        public Result GetSupportedIdentifications(byte[] token, out List<IdentificationInfo> identificationInfo) {
            return base.Channel.GetSupportedIdentifications(token, out identificationInfo);
        }
        
        /// <summary>
        /// Single-input pattern: the array holds just the token, read back at a[0].
        /// </summary>
        public void GetSupportedIdentificationsAsync(byte[] token, object userState) {
            this.InvokeAsync<GetSupportedIdentificationsCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginGetSupportedIdentifications(((byte[])(a[0])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                System.Collections.Generic.List<IdentificationInfo> a;
                Result a2 = base.Channel.EndGetSupportedIdentifications(out a, n);
                return new object[] {
                        ((object)(a2)),
                        a};
            }), this.GetSupportedIdentificationsCompleted, userState, new object[] {
                    token});
        }
        
        public System.IAsyncResult BeginGetSupportedIdentifications(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSupportedIdentifications(token, callback, asyncState);
        }
        
        /// <summary>
        /// Writes identificationInfo from the reply of the matching
        /// BeginGetSupportedIdentifications call.
        /// </summary>
        public Result EndGetSupportedIdentifications(out List<IdentificationInfo> identificationInfo, System.IAsyncResult result) {
            return base.Channel.EndGetSupportedIdentifications(out identificationInfo, result);
        }
        
        /// <summary>
        /// Completion event for GetSettingAsync. Its args get the Result and then the Setting.
        /// </summary>
        public event System.EventHandler<GetSettingCompletedEventArgs> GetSettingCompleted;
        
        /// <summary>
        /// Reads the Setting from the service. Only the token is sent.
        /// </summary>
        public Result GetSetting(byte[] token, out Setting setting) {
            return base.Channel.GetSetting(token, out setting);
        }
        
        /// <summary>
        /// Single-input pattern, with token at a[0].
        /// </summary>
        public void GetSettingAsync(byte[] token, object userState) {
            this.InvokeAsync<GetSettingCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginGetSetting(((byte[])(a[0])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Setting a;
                Result a2 = base.Channel.EndGetSetting(out a, n);
                return new object[] {
                        ((object)(a2)),
                        a};
            }), this.GetSettingCompleted, userState, new object[] {
                    token});
        }
        
        public System.IAsyncResult BeginGetSetting(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSetting(token, callback, asyncState);
        }
        
        /// <summary>
        /// Writes setting from the reply of the call started by BeginGetSetting.
        /// </summary>
        public Result EndGetSetting(out Setting setting, System.IAsyncResult result) {
            return base.Channel.EndGetSetting(out setting, result);
        }
        
        /// <summary>
        /// Completion event for SetSettingAsync. Its args type is SetettingCompletedEventArgs, and
        /// that exact type is what SetSettingAsync passes to InvokeAsync.
        /// </summary>
        public event System.EventHandler<SetettingCompletedEventArgs> SetSettingCompleted;
        
        /// <summary>
        /// Sends the whole Setting object; the Result is the only output.
        /// </summary>
        public Result SetSetting(byte[] token, Setting setting) {
            return base.Channel.SetSetting(token, setting);
        }
        
        /// <summary>
        /// Same pattern, with the Setting at a[1] and a Result-only end array.
        /// </summary>
        public void SetSettingAsync(byte[] token, Setting setting, object userState) {
            this.InvokeAsync<SetettingCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginSetSetting(((byte[])(a[0])), ((Setting)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Result a = base.Channel.EndSetSetting(n);
                return new object[] {
                        ((object)(a))};
            }), this.SetSettingCompleted, userState, new object[] {
                    token,
                    setting});
        }
        
        public System.IAsyncResult BeginSetSetting(byte[] token, Setting setting, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSetting(token, setting, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of the write started by BeginSetSetting.
        /// </summary>
        public Result EndSetSetting(System.IAsyncResult result) {
            return base.Channel.EndSetSetting(result);
        }
        
        /// <summary>
        /// Completion event for ResetSettingAsync. Its args get the Result and then the Setting
        /// from the reply.
        /// </summary>
        public event System.EventHandler<ResetSettingCompletedEventArgs> ResetSettingCompleted;
        
        /// <summary>
        /// Only the token is sent. The reply's Setting comes back through setting, so the caller
        /// does not need a separate GetSetting call to read it.
        /// </summary>
        public Result ResetSetting(byte[] token, out Setting setting) {
            return base.Channel.ResetSetting(token, out setting);
        }
        
        /// <summary>
        /// Single-input pattern, with token at a[0].
        /// </summary>
        public void ResetSettingAsync(byte[] token, object userState) {
            this.InvokeAsync<ResetSettingCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginResetSetting(((byte[])(a[0])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Setting a;
                Result a2 = base.Channel.EndResetSetting(out a, n);
                return new object[] {
                        ((object)(a2)),
                        a};
            }), this.ResetSettingCompleted, userState, new object[] {
                    token});
        }
        
        public System.IAsyncResult BeginResetSetting(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetSetting(token, callback, asyncState);
        }
        
        /// <summary>
        /// Writes setting from the reply of the call started by BeginResetSetting.
        /// </summary>
        public Result EndResetSetting(out Setting setting, System.IAsyncResult result) {
            return base.Channel.EndResetSetting(out setting, result);
        }
        
        /// <summary>
        /// Completion event for GetCardPatternAsync; both overloads pass it to InvokeAsync.
        /// </summary>
        public event System.EventHandler<GetCardPatternCompletedEventArgs> GetCardPatternCompleted;
        
        /// <summary>
        /// Reads the CardPattern, sending only the token.
        /// </summary>
        public Result GetCardPattern(byte[] token, out CardPattern cardPattern) {
            return base.Channel.GetCardPattern(token, out cardPattern);
        }
        
        /// <summary>
        /// Single-input pattern; the end delegate returns the Result and then the CardPattern.
        /// </summary>
        public void GetCardPatternAsync(byte[] token, object userState) {
            this.InvokeAsync<GetCardPatternCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginGetCardPattern(((byte[])(a[0])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                CardPattern a;
                Result a2 = base.Channel.EndGetCardPattern(out a, n);
                return new object[] {
                        ((object)(a2)),
                        a};
            }), this.GetCardPatternCompleted, userState, new object[] {
                    token});
        }

        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetCardPatternAsync(byte[] token) {
            GetCardPatternAsync(token, null);
        }
        
        public System.IAsyncResult BeginGetCardPattern(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCardPattern(token, callback, asyncState);
        }
        
        /// <summary>
        /// Writes cardPattern from the reply of the call started by BeginGetCardPattern.
        /// </summary>
        public Result EndGetCardPattern(out CardPattern cardPattern, System.IAsyncResult result) {
            return base.Channel.EndGetCardPattern(out cardPattern, result);
        }
        
        /// <summary>
        /// Completion event for SetCardPatternAsync, carrying only the Result.
        /// </summary>
        public event System.EventHandler<SetCardPatternCompletedEventArgs> SetCardPatternCompleted;
        
        /// <summary>
        /// Sends the whole CardPattern unchanged; the Result is the only output.
        /// </summary>
        public Result SetCardPattern(byte[] token, CardPattern cardPattern) {
            return base.Channel.SetCardPattern(token, cardPattern);
        }
        
        /// <summary>
        /// Same pattern, with the CardPattern at a[1].
        /// </summary>
        public void SetCardPatternAsync(byte[] token, CardPattern cardPattern, object userState) {
            this.InvokeAsync<SetCardPatternCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginSetCardPattern(((byte[])(a[0])), ((CardPattern)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Result a = base.Channel.EndSetCardPattern(n);
                return new object[] {
                        ((object)(a))};
            }), this.SetCardPatternCompleted, userState, new object[] {
                    token,
                    cardPattern});
        }

        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SetCardPatternAsync(byte[] token, CardPattern cardPattern) {
            SetCardPatternAsync(token, cardPattern, null);
        }
        
        public System.IAsyncResult BeginSetCardPattern(byte[] token, CardPattern cardPattern, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetCardPattern(token, cardPattern, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of the write started by BeginSetCardPattern.
        /// </summary>
        public Result EndSetCardPattern(System.IAsyncResult result) {
            return base.Channel.EndSetCardPattern(result);
        }
        
        /// <summary>
        /// Completion event for GetTransferTemplatesAsync. Its args get the Result and then the
        /// TransfferTemplate list.
        /// </summary>
        public event System.EventHandler<GetTransferTemplatesCompletedEventArgs> GetTransferTemplatesCompleted;
        
        /// <summary>
        /// The whole template list arrives in one reply through TransferTemplates.
        /// </summary>
        public Result GetTransferTemplates(byte[] token, out List<TransfferTemplate> TransferTemplates) {
            return base.Channel.GetTransferTemplates(token, out TransferTemplates);
        }
        
        /// <summary>
        /// Single-input pattern, with token at a[0].
        /// </summary>
        public void GetTransferTemplatesAsync(byte[] token, object userState) {
            this.InvokeAsync<GetTransferTemplatesCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginGetTransferTemplates(((byte[])(a[0])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                System.Collections.Generic.List<TransfferTemplate> a;
                Result a2 = base.Channel.EndGetTransferTemplates(out a, n);
                return new object[] {
                        ((object)(a2)),
                        a};
            }), this.GetTransferTemplatesCompleted, userState, new object[] {
                    token});
        }

        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetTransferTemplatesAsync(byte[] token) {
            GetTransferTemplatesAsync(token, null);
        }
        
        public System.IAsyncResult BeginGetTransferTemplates(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTransferTemplates(token, callback, asyncState);
        }
        
        /// <summary>
        /// Writes TransferTemplates from the reply of the call started by
        /// BeginGetTransferTemplates.
        /// </summary>
        public Result EndGetTransferTemplates(out System.Collections.Generic.List<TransfferTemplate> TransferTemplates, System.IAsyncResult result) {
            return base.Channel.EndGetTransferTemplates(out TransferTemplates, result);
        }
        
        /// <summary>
        /// Completion event for SetTransferTemplatesAsync, carrying only the Result.
        /// </summary>
        public event System.EventHandler<SetTransferTemplatesCompletedEventArgs> SetTransferTemplatesCompleted;
        
        /// <summary>
        /// Sends the full template list in one request, exactly as passed.
        /// </summary>
        public Result SetTransferTemplates(byte[] token, List<TransfferTemplate> TransferTemplates) {
            return base.Channel.SetTransferTemplates(token, TransferTemplates);
        }
        
        /// <summary>
        /// Same pattern, with the list at a[1] cast back to List&lt;TransfferTemplate&gt;.
        /// </summary>
        public void SetTransferTemplatesAsync(byte[] token, List<TransfferTemplate> TransferTemplates, object userState) {
            this.InvokeAsync<SetTransferTemplatesCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginSetTransferTemplates(((byte[])(a[0])), ((System.Collections.Generic.List<TransfferTemplate>)(a[1])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Result a = base.Channel.EndSetTransferTemplates(n);
                return new object[] {
                        ((object)(a))};
            }), this.SetTransferTemplatesCompleted, userState, new object[] {
                    token,
                    TransferTemplates});
        }
        
        public System.IAsyncResult BeginSetTransferTemplates(byte[] token, List<TransfferTemplate> TransferTemplates, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetTransferTemplates(token, TransferTemplates, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of the write started by BeginSetTransferTemplates.
        /// </summary>
        public Result EndSetTransferTemplates(System.IAsyncResult result) {
            return base.Channel.EndSetTransferTemplates(result);
        }
        
        /// <summary>
        /// Completion event for GetActiveUsersAsync. Its args get the Result and then the Operator
        /// array.
        /// </summary>
        public event System.EventHandler<GetActiveUsersCompletedEventArgs> GetActiveUsersCompleted;
        
        /// <summary>
        /// Unlike the other collection outputs here, users is an array rather than a List, filled
        /// from the reply.
        /// </summary>
        public Result GetActiveUsers(byte[] token, out Operator[] users) {
            return base.Channel.GetActiveUsers(token, out users);
        }
        
        /// <summary>
        /// Single-input pattern, with token at a[0].
        /// </summary>
        public void GetActiveUsersAsync(byte[] token, object userState) {
            this.InvokeAsync<GetActiveUsersCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(delegate(object[] a, System.AsyncCallback b, object c) {
                return base.Channel.BeginGetActiveUsers(((byte[])(a[0])), b, c);
            }), new Solmevel.ServiceModel.EndOperationDelegate(delegate(System.IAsyncResult n) {
                Operator[] a;
                Result a2 = base.Channel.EndGetActiveUsers(out a, n);
                return new object[] {
                        ((object)(a2)),
                        a};
            }), this.GetActiveUsersCompleted, userState, new object[] {
                    token});
        }

        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetActiveUsersAsync(byte[] token) {
            GetActiveUsersAsync(token, null);
        }
        
        public System.IAsyncResult BeginGetActiveUsers(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetActiveUsers(token, callback, asyncState);
        }
        
        /// <summary>
        /// Writes users from the reply of the call started by BeginGetActiveUsers.
        /// </summary>
        public Result EndGetActiveUsers(out Operator[] users, System.IAsyncResult result) {
            return base.Channel.EndGetActiveUsers(out users, result);
        }
        
        public event System.EventHandler<GetTrafficLogsCompletedEventArgs> GetTrafficLogsCompleted;
    }
}
