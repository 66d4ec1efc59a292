/*
 * Holds the completion event-argument types for the asynchronous calls of ClientSocketClass, a WCF
 * client over BasicHttpBinding. Each nested type derives from OperationCompletedEventArgs and
 * overrides SetValues, which unpacks a positional object array into typed properties by casting
 * each slot. Every type except ChangeEmployeeCodesCompletedEventArgs casts index 0 to Result and
 * stores it as Result or ReturnedValue; any payload follows from index 1 onward. Two types also
 * work with base.UserState: FormatMemoryDevice overwrites it from the results array, and
 * ExecuteDeviceExtraCommands unwraps a tuple stored there. Many payload properties have private
 * setters, so only SetValues fills them, while the Result properties stay publicly settable.
 */
namespace Minolin.DeviceConsole.ClientSocket {
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Xml.Serialization;
    using Solmevel.ServiceModel;
    using System.ServiceModel.Description;
    using Solmevel;
    using System.Linq;
    
    
    public partial class ClientSocketClass : WcfClientBase<IClientSocket, System.ServiceModel.BasicHttpBinding>, IClientSocket {
        
        public partial class GetDeviceStatusCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Device status flag; its setter is private, so only SetValues below can assign it.
            /// </summary>
            public bool Status {
                get;
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// Index 0 becomes the Result and index 1 the status. Index 1 is unboxed, so a null
            /// there throws NullReferenceException and a non-bool throws InvalidCastException. For
            /// example, { result, true } gives Status == true.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                this.Status = ((bool) results[1]);
            }
        }

        public partial class DownloadTrafficsCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Number of traffic records reported by the download; only SetValues writes it.
            /// </summary>
            public int Count {
                get;
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// Index 1 must hold a boxed int exactly. A boxed long such as 5L fails the unboxing
            /// cast with InvalidCastException even though the value would fit in an int.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                this.Count = ((int) results[1]);
            }
        }

        public partial class UploadFirmwareCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// Reads only index 0. Any further elements are ignored, so a one-element array is
            /// enough here.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
            }
        }

        public partial class UpdateFirmWareCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// Per-device outcomes of the firmware update, kept alongside the overall Result.
            /// </summary>
            public List<UpdateDeviceResult> ResultUpdate {
                get; 
                set;
            }

            /// <summary>
            /// This is a reference-type cast, so a null at index 1 leaves ResultUpdate null instead
            /// of throwing. Callers should check for null before iterating it.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                this.ResultUpdate = (List<UpdateDeviceResult>)results[1];

            }
        }

        public partial class ClearDeviceEmployeesCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// A non-Result object at index 0 throws InvalidCastException before anything is
            /// assigned, leaving Result at its default.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
            }
        }

        public partial class FormatMemoryDeviceCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// Besides the Result, this takes index 1 and writes it over base.UserState, so
            /// whatever that slot holds replaces the state the base object carried. With fewer than
            /// two elements, IndexOutOfRangeException is thrown after Result is already set.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                base.UserState = results[1];
            }
        }
        
        public partial class ProgressTaskEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// Work items reported for the task; they are filled from index 1 alongside the Result.
            /// </summary>
            public List<ProgressWork> Progress {
                get; 
                set;
            }
            
            /// <summary>
            /// The object at index 1 must itself be a List&lt;ProgressWork&gt;. A ProgressWork[]
            /// array, or any other collection type, fails the cast even if it holds the same items.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                this.Progress = (List<ProgressWork>)results[1];
            }
        }

        public partial class CancelTaskCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                // Cancelling reports only the status slot; no payload is read.
                this.Result = (Result)results[0];
            }
        }
        
        public partial class GetDeviceCategoriesCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Device categories from index 1; the setter is private, so the list is replaced only
            /// by SetValues.
            /// </summary>
            public List<DeviceCategory> Categories {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// The assignments run in order. If index 1 holds the wrong type, Result is already set
            /// when the cast throws, leaving the object half filled.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                this.Categories = ((List<DeviceCategory>) results[1]);
            }
        }

        public partial class SendEmployeeToDeviceCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Sending an employee to a device yields only the status at index 0.
                this.Result = (Result) results[0];
            }
        }

        public partial class DeleteEmployeeFromDeviceCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Deleting from a device likewise carries only the Result.
                this.Result = (Result) results[0];
            }
        }

        public partial class GetDeviceSettingSchemaCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Setting schema returned for a device. It keeps its lower-case name, so callers must
            /// spell it settingSchema.
            /// </summary>
            public SettingInfo settingSchema {
                get; 
                private set;
            }
            public Result Result {
                get;
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // A SettingInfo is expected at index 1; null passes the cast and leaves
                // settingSchema null.
                this.settingSchema = ((SettingInfo) results[1]);
            }
        }

        public partial class GetEmployeeInfoFromDeviceCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Employee record read back from the device, under a lower-case property name that
            /// differs from GetEmployeeCompletedEventArgs.Employee.
            /// </summary>
            public Employee employee {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Result comes first, then the Employee at index 1; both are reference casts, so
                // nulls pass through unchanged.
                this.Result = (Result) results[0];
                this.employee = ((Employee) results[1]);
            }
        }
        
        public partial class GetEmployeeCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Get Employee Object
            /// </summary>
            public Employee Employee {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // Same two-slot layout as the device read above, but the employee lands in the
                // capitalised Employee property.
                this.Employee = ((Employee) results[1]);
            }
        }

        public partial class GetSummaryEmployeesCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// get employee info by int pages
            /// </summary>
            public List<Employee> Employees {
                get; 
                private set;
            }            
            /// <summary>
            /// Total number of records across all pages, not the count of the current page.
            /// </summary>
            public int TotalRecord {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }
            /// <summary>
            /// last page of employee info
            /// </summary>
            public bool IsLastPage {
                get; 
                set;
            }            

            /// <summary>
            /// Reads four positional slots: Result, one page of employees, the total record count,
            /// and the last-page flag. For example, { ok, list of 20, 135, false } means 20 of 135
            /// records are here and this is not the last page. Slots 2 and 3 are unboxed, so nulls
            /// there throw.
            /// </summary>
            protected override void SetValues(object[] results) { 
                this.Result = (Result) results[0];
                this.Employees = ((List<Employee>) results[1]);
                this.TotalRecord = ((int) results[2]);
                this.IsLastPage = (bool)results[3];
            }
        }

        public partial class AddEmployeeCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }

            /// <summary>
            /// Employee returned by the add call, publicly settable like Result.
            /// </summary>
            public Employee Employee
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Both slots use reference casts; a null at index 1 leaves Employee null while
                // Result still reflects the call.
                this.Employee = (Employee)results[1];
            }
        }

        public partial class EditEmployeeCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }          

            protected override void SetValues(object[] results)
            {
                // Editing returns no record, only the status.
                this.Result = (Result)results[0];
            }
        }

        public partial class ChangeEmployeeCodesCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }

            /// <summary>
            /// List Change Employee Code Employee
            /// </summary>
            public List<ChangeEmployeeCodeResult> ResultChanges
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                // The order is reversed here: the change list is at index 0 and the Result at
                // index 1. Packing the Result first fails the List cast with InvalidCastException
                // before Result is read.
                this.ResultChanges = (List<ChangeEmployeeCodeResult>)results[0];
                this.Result = (Result)results[1];
            }
        }

        public partial class RemoveEmployeeCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                // Removal carries only the status at index 0.
                this.Result = (Result)results[0];
            }
        }

        public partial class GetEmployeeStatusCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Get Employee is Active
            /// </summary>
            public bool IsActive {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// IsActive is unboxed from index 1, so that slot must be a boxed bool; null throws
            /// NullReferenceException.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                this.IsActive = ((bool) results[1]);
            }
        }

        public partial class SetEmployeeStatusCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Set status Employee
            /// </summary>
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Setting the status returns nothing beyond the Result.
                this.Result = (Result) results[0];
            }
        }

        public partial class SetEmployeeGroupCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Group assignment reports only the Result.
                this.Result = (Result) results[0];
            }
        }
        
        public partial class GetEmployeeExtraPropartySchemaCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Schema of extra employee properties; it uses the same SettingInfo element type as
            /// the device setting schema.
            /// </summary>
            public List< SettingInfo > ExtraPropartys {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // Index 1 must be a List<SettingInfo>; a SettingInfo[] array fails the cast.
                this.ExtraPropartys = ((List<SettingInfo>) results[1]);
            }
        }

        public partial class ChangeEmployeeCodeCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // The single-code change carries only a Result, unlike the bulk variant above,
                // which also returns a per-employee list.
                this.Result = (Result) results[0];
            }
        }
        
        public partial class GetSupportedIdentificationsCompletedEventArgs : OperationCompletedEventArgs {


            /// <summary>
            /// Identification entries from index 1, stored in a property named after its element
            /// type.
            /// </summary>
            public List<IdentificationInfo> IdentificationInfo
            {
                get;
                private set;
            }
            
            /// <summary>
            /// TotalRecord of Identification
            /// </summary>
            public int TotalRecord {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }
            /// <summary>
            /// last page of identification info
            /// </summary>
            public bool IsLastPage {
                get; 
                set;
            }            

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // Reads index 0 and index 1 only; a null at index 1 leaves IdentificationInfo
                // null.
                this.IdentificationInfo = ((List<IdentificationInfo>)results[1]);
            }
        }

        public partial class GetSettingCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Get Setting to Device
            /// </summary>
            public Setting Setting {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // The device Setting is taken from index 1 after the Result; a wrong type there
                // throws InvalidCastException once Result is set.
                this.Setting = ((Setting) results[1]);
            }
        }

        public partial class SetettingCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Set Setting to Device
            /// </summary>
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Writing settings to a device returns only the status.
                this.Result = (Result) results[0];
            }
        }
        
        public partial class ResetSettingCompletedEventArgs : OperationCompletedEventArgs {
                        
            /// <summary>
            /// Setting returned after a reset. Unlike GetSettingCompletedEventArgs.Setting, it has
            /// a public setter.
            /// </summary>
            public Setting Setting {
                get; 
                set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Same layout as reading a setting: Result at 0, Setting at 1.
                this.Result = (Result) results[0];
                this.Setting = ((Setting) results[1]);
            }
        }

        public partial class GetCardPatternCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Return CardPattern from device
            /// </summary>
            public CardPattern CardPattern {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // The CardPattern comes from index 1; null passes through and leaves the property
                // null.
                this.CardPattern = ((CardPattern) results[1]);
            }
        }
        
        public partial class SetCardPatternCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Writing the pattern yields just the Result.
                this.Result = (Result) results[0];
            }
        }

        public partial class GetTransferTemplatesCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Transfer templates, typed as List&lt;TransfferTemplate&gt;; the element type keeps
            /// its own spelling.
            /// </summary>
            public List<TransfferTemplate> TransferTemplates {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // A list of any other element type at index 1 fails the cast, since List<T> is
                // invariant.
                this.TransferTemplates = ((List<TransfferTemplate>) results[1]);
            }
        }
        
        public partial class SetTransferTemplatesCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Saving templates reports only the status.
                this.Result = (Result) results[0];
            }
        }

        public partial class GetActiveUsersCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Users is an array rather than a list, so index 1 must be an Operator[]. A
            /// List&lt;Operator&gt; fails the cast here, unlike GetOperatorsCompletedEventArgs.
            /// </summary>
            public Operator[] Users {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // The Result comes first, then the array; a null array passes through.
                this.Users = ((Operator[]) results[1]);
            }
        }

        public partial class GetTrafficLogsCompletedEventArgs : OperationCompletedEventArgs {
            
            public List<Traffic> TrafficLogs {
                get; 
                private set;
            }
            /// <summary>
            /// Total log count across pages; it is unboxed from index 2, so that slot must be a
            /// boxed int.
            /// </summary>
            public int TotalLogs {
                get; 
                private set;
            }
            /// <summary>
            /// Unlike the employee paging type, this flag's setter is private, so only SetValues
            /// sets it.
            /// </summary>
            public bool IsLastPage {
                get; 
                private set;
            }            
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// Uses the same four-slot paging layout as the employee summary: Result, page of
            /// Traffic, total, last-page flag. For example, { ok, 50 items, 50, true } is a single
            /// complete page.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                this.TrafficLogs = ((List<Traffic>) results[1]);
                this.TotalLogs = ((int) results[2]);
                this.IsLastPage = (bool)results[3];
            }
        }

        public partial class RemoveTrafficLogsCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Removing traffic logs returns only the Result.
                this.Result = (Result) results[0];
            }
        }

        public partial class ChangePasswordCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Change Password to Operator
            /// </summary>
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // A password change reports only the status.
                this.Result = (Result) results[0];
            }
        }

        public partial class ResetPasswordCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Reset Password SuperAdmin
            /// </summary>
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // A password reset likewise carries only index 0.
                this.Result = (Result) results[0];
            }
        }

        public partial class ClearLogsCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Clearing logs yields the status alone.
                this.Result = (Result) results[0];
            }
        }
        
        public partial class ExecuteDeviceExtraCommandsCompletedEventArgs : OperationCompletedEventArgs
        {
            
            public Result Result
            {
                get;
                set;
            }

            /// <summary>
            /// Text output of the extra commands, taken from index 1 as a string; null passes
            /// through.
            /// </summary>
            public string OutputDate
            {
                get;
                private set;
            }
            /// <summary>
            /// Command name recovered from base.UserState rather than from the results array.
            /// </summary>
            public string Command
            {
                get;
                set;
            }
            /// <summary>
            /// Device identifier, also recovered from base.UserState rather than from results.
            /// </summary>
            public int DeviceID
            {
                get;
                set;
            }

            /// <summary>
            /// Besides unpacking results, this unwraps a Tuple&lt;object, string, int&gt; held in
            /// base.UserState into Command and DeviceID, then restores the inner state.
            /// </summary>
            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.OutputDate = ((string)results[1]);
                // base.UserState must be that exact tuple type when this runs. Any other type
                // throws InvalidCastException, and a null makes the next line throw
                // NullReferenceException. For example, a tuple of (form, "cmd", 7) yields Command
                // "cmd" and DeviceID 7.
                var UserStateClient=(Tuple<object, string, int>)base.UserState;
                Command = UserStateClient.Item2;
                DeviceID = UserStateClient.Item3;
                // The local variable still holds the tuple, so Command and DeviceID are already
                // copied. Replacing UserState with Item1 hands handlers the caller's own state
                // instead of the wrapper.
                base.UserState = UserStateClient.Item1;
                
            }
        }
        
        public partial class GetTrafficTypeMappingCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Mappings between traffic types, read from index 1.
            /// </summary>
            public List<TrafficTypeMapping> MappingTrafficType {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // The list must be a List<TrafficTypeMapping>; any other list type fails the cast.
                this.MappingTrafficType = ((List<TrafficTypeMapping>) results[1]);
            }
        }

        public partial class SetTrafficTypeMappingCompletedEventArgs : OperationCompletedEventArgs {

            public Result Result
            {
                get;
                set;
            }
            
            protected override void SetValues(object[] results)
            {
                // Saving the mapping returns only the Result.
                this.Result = (Result)results[0];
            }
        }

        public partial class GetSupportedIdentificationTypesCompletedEventArgs : OperationCompletedEventArgs
        {

            public List<DeviceIdentificationType> Types
            {
                get;
                private set;
            }
            /// <summary>
            /// The status is stored as ReturnedValue here, so code that reads a Result property on
            /// this type will not find it.
            /// </summary>
            public Result ReturnedValue
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                // Index 0 goes to ReturnedValue and index 1 to Types; the order of the two
                // assignments matches the slot order.
                ReturnedValue = (Result)results[0];
                Types = ((List<DeviceIdentificationType>)results[1]);
            }
        }
        
        public partial class GetCustomTrafficTypesCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Custom traffic types share the TrafficTypeMapping element type with the mapping list
            /// above.
            /// </summary>
            public List<TrafficTypeMapping> CustomTrafficType {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // A null at index 1 leaves CustomTrafficType null; a wrong list type throws after
                // Result is set.
                this.CustomTrafficType = ((List<TrafficTypeMapping>) results[1]);
            }
        }

        public partial class GetSupportedStandardTrafficTypesCompletedEventArgs : OperationCompletedEventArgs {

            public List<TrafficType> TrafficTypes
            {
                get;
                private set;
            }
            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Standard traffic types are typed as List<TrafficType>, not TrafficTypeMapping.
                this.TrafficTypes = ((List<TrafficType>)results[1]);
            }
        }

        public partial class GetGroupHierarchyCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Group identifiers as plain ints.
            /// </summary>
            public List<int> GroupIDs {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // Index 1 must be a List<int>. An int[] array or a List<long> fails the cast.
                this.GroupIDs = ((List<int>) results[1]);
            }
        }

        public partial class GetCallbacksCompletedEventArgs : OperationCompletedEventArgs
        {

            public List<CallbackInfo> CallbackInfos
            {
                get;
                private set;
            }            

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Callback entries from index 1; Result is already set if this cast throws.
                this.CallbackInfos = ((List<CallbackInfo>)results[1]);
            }
        }

        public partial class AddCallbackCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result
            {
                get;
                set;
            }
            /// <summary>
            /// The added callback as returned by the call, next to the Result.
            /// </summary>
            public CallbackInfo CallbackInfo
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Same two-slot shape as adding an employee or operator.
                this.CallbackInfo = (CallbackInfo)results[1];
            }
        }

        public partial class EditCallbackCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                // Editing a callback returns only the status.
                this.Result = (Result)results[0];
            }
        }

        public partial class RemoveCalbackCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                // Removing a callback yields only index 0.
                this.Result = (Result)results[0];
            }
        }

        public partial class ChangeStatusCallbackCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                // A status change reports just the Result.
                this.Result = (Result)results[0];
            }
        }

        public partial class GetOperatorsCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Operators as a List, unlike the Operator[] used for active users.
            /// </summary>
            public List<Operator> Operators {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // Index 1 must be a List<Operator>; an array fails the cast.
                this.Operators = ((List<Operator>) results[1]);
            }
        }

        public partial class AddOperatorCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }
            public Operator Operator
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // The added Operator comes back at index 1 after the Result.
                this.Operator = (Operator)results[1];
            }
        }

        public partial class EditOperatorCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                // Editing an operator carries only the status.
                this.Result = (Result)results[0];
            }
        }

        public partial class RemoveOperatorCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Removing an operator carries only the status.
                this.Result = (Result) results[0];
            }
        }
        
        public partial class GetOperatorStatusCompletedEventArgs : OperationCompletedEventArgs {

            /// <summary>
            /// Get Operator is Active
            /// </summary>
            public bool IsActive
            {
                get;
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// IsActive is unboxed from index 1, so a null there throws rather than yielding false.
            /// </summary>
            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                this.IsActive = ((bool)results[1]);
            }
        }

        public partial class SetOperatorStatusCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Set Status Operator
            /// </summary>
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Setting an operator's status returns only the Result.
                this.Result = (Result) results[0];
            }
        }

        public partial class UnlockOperatorCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                // Unlocking an operator reports only index 0.
                this.Result = (Result)results[0];
            }
        }

        public partial class GetLogListCompletedEventArgs : OperationCompletedEventArgs {
            
            public List<Log> Logs {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // Log entries from index 1; null passes through and leaves Logs null.
                this.Logs = ((List<Log>) results[1]);
            }
        }

        public partial class ClearServiceLogCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Clearing the service log yields only the Result.
                this.Result = (Result)results[0];
            }
        }

        public partial class GetBackupsCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Backup file names as strings.
            /// </summary>
            public List<string>FileNames {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // A string[] at index 1 would fail this cast; it must be a List<string>.
                this.FileNames = ((List<string>) results[1]);
            }
        }

        public partial class GetInternalBackupCompletedEventArgs : OperationCompletedEventArgs
        {

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results) {
                // Only the status is read; no backup content is carried in this type.
                this.Result = (Result)results[0];
            }
        }
        
        public partial class GetBackupCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Raw backup bytes from index 1.
            /// </summary>
            public byte[] Backup {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // The byte[] reference is stored as given, so changes to that array are visible
                // through Backup.
                this.Backup = ((byte[]) results[1]);
            }
        }

        public partial class GetBackupBinaryCompletedEventArgs : OperationCompletedEventArgs
        {

            public byte[] Backup
            {
                get;
                private set;
            }
            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // Same layout as GetBackupCompletedEventArgs: Result at 0, byte[] at 1.
                this.Backup = ((byte[])results[1]);
            }
        }

        public partial class RemoveBackupCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Removing a backup yields only the Result.
                this.Result = (Result) results[0];
            }
        }
        
        public partial class RestoreBackupCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Restoring a backup reports only the status.
                this.Result = (Result) results[0];
            }
        }

        public partial class RestartServiceCompletedEventArgs : OperationCompletedEventArgs
        {
            
            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                // A service restart reports only index 0.
                this.Result = (Result)results[0];
            }
        }

        public partial class EmployeeAuthenticationCompletedEventArgs : OperationCompletedEventArgs {
            
            /// <summary>
            /// Token bytes returned by employee authentication.
            /// </summary>
            public byte[] Token {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // The byte[] comes from index 1 after the Result; null leaves Token null.
                this.Token = ((byte[]) results[1]);
            }
        }

        public partial class GetEmployeeAuthenticationInfoCompletedEventArgs : OperationCompletedEventArgs {
            
            public EmployeeExtraInfo EmployeeExtraInfo {
                get; 
                private set;
            }
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // Extra authentication info for the employee, read from index 1.
                this.EmployeeExtraInfo = ((EmployeeExtraInfo) results[1]);
            }
        }

        public partial class SetEmployeeAuthenticationInfoCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Saving authentication info returns only the status.
                this.Result = (Result) results[0];
            }
        }

        public partial class RemoveEmployeeAuthenticationInfoCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Removing authentication info carries only the Result.
                this.Result = (Result) results[0];
            }
        }
        
        public partial class UnlockEmployeeCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Unlocking an employee yields only index 0.
                this.Result = (Result) results[0];
            }
        }
        
        public partial class SendCardPatternCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result ReturnedValue {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // As in the identification-type lookup, the status goes to ReturnedValue rather
                // than Result.
                this.ReturnedValue = (Result) results[0];
            }
        }
        
        public partial class ConvertFileTrafficCompletedEventArgs : OperationCompletedEventArgs {

            /// <summary>
            /// Traffic records converted from a file, under a lower-case property name.
            /// </summary>
            public List<Traffic> traffics
            {
                get;
                private set;
            }

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // A null at index 1 leaves traffics null; Result is assigned first either way.
                this.traffics = ((List<Traffic>)results[1]);

            }
        }
        
        public partial class ImportTrafficsCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            /// <summary>
            /// Individual Result entries from the import, separate from the overall Result at index
            /// 0.
            /// </summary>
            public List<Result> Results
            {
                get;
                private set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // Index 1 must be a List<Result>; each entry is a Result object, not a bool or
                // code.
                this.Results = ((List<Result>)results[1]);
            }
        }
        
        public partial class RetransferTrafficsCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                // Retransferring reports only the status.
                this.Result = (Result) results[0];
            }
        }
        
        public partial class GetIdentificationFromTerminalCompletedEventArgs : OperationCompletedEventArgs {
            
            public Result ReturnedValue {
                get; 
                set;
            }
            
            public TerminalIdentificationInfo IdentificationInfo {
                get; 
                private set;
            }

            protected override void SetValues(object[] results) {
                this.ReturnedValue = (Result) results[0];
                // The status goes to ReturnedValue; the terminal's identification info is read
                // from index 1.
                this.IdentificationInfo = ((TerminalIdentificationInfo) results[1]);
            }
        }

        public partial class GetDeviceByCategoryCompletedEventArgs : OperationCompletedEventArgs {

            public List<Device> devices
            {
                get;
                private set;
            }
            
            public Result Result {
                get; 
                set;
            }

            protected override void SetValues(object[] results) {
                this.Result = (Result) results[0];
                // Devices for a category, stored under the lower-case devices property.
                this.devices = ((List<Device>) results[1]);
            }
        }

        public partial class GetDatabaseVersionCompletedEventArgs : OperationCompletedEventArgs
        {

            public string version
            {
                get;
                private set;
            }

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // The database version comes from index 1 as a string; a non-string there throws
                // InvalidCastException after Result is set.
                this.version = ((string)results[1]);
            }
        }

        public partial class GetServiceVersionCompletedEventArgs : OperationCompletedEventArgs
        {

            public string version
            {
                get;
                private set;
            }

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = (Result)results[0];
                // The service version is read the same way as the database version, into a
                // property also named version.
                this.version = ((string)results[1]);
            }
        }
    }
}
