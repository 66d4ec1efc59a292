/*
 * Declares, inside the partial ClientSocketService, the argument objects for each service
 * operation: employees, operators, logs, settings, transfer templates, callbacks, backups,
 * traffic, device settings and employee authentication. Each class derives from
 * ServiceHostOperationEventArgs. Every class except the employee authentication one hands its
 * MethodBase and token straight to that base. Request values are written once in the constructor
 * and exposed through private setters. Result values have public setters, so an outcome can be
 * written back onto the same instance that carried the request. No constructor validates its
 * inputs, and the classes share no state.
 */
using Solmevel.ServiceModel;
using Solmevel.ServiceProcess;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using Minolin.Installer;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel;

namespace Minolin.DeviceConsole.Service
{
    public partial class ClientSocketService : SoapRestService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        public partial class OnGetDeviceCategoriesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Categories is the only member declared here, and it starts null until assigned. Its
            /// public setter lets a list be written back onto the args.
            /// </summary>
            public List<DeviceCategory> Categories { get; set; }
        }
        #region | DeviceCategory |

        public partial class OnSendEmployeeToDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Both IDs are stored exactly as passed, with no range check. The lowercase property
            /// names are part of the public surface, so renaming them breaks every reader of these
            /// args.
            /// </summary>
            public OnSendEmployeeToDeviceEventArgs(MethodBase method, byte[] token, int employeeID, int deviceID) : base(method, token)
            {
                this.employeeID = employeeID;
                this.deviceID = deviceID;
            }
            public int employeeID { get; private set; }
            public int deviceID { get; private set; }
        }

        public partial class OnDeleteEmployeeFromDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The employee may be given by ID or by code, and both are nullable. The constructor
            /// accepts any combination, including both null, and stores them unchanged. The
            /// parameter order is ID, code, device, which differs from the assignment order below,
            /// so callers must follow the signature.
            /// </summary>
            public OnDeleteEmployeeFromDeviceEventArgs(MethodBase method, byte[] token, int? employeeID, long? employeeCode, int deviceID) : base(method, token)
            {
                EmployeeCode = employeeCode;
                EmployeeID = employeeID;
                this.deviceID = deviceID;
            }
            public int? EmployeeID { get; private set; }
            public long? EmployeeCode { get; private set; }
            public int deviceID { get; private set; }
        }
        #endregion

        /// <summary>
        /// The inputs are a device type number and a culture string, both stored unchecked.
        /// SettingSchema is the output slot and stays null until a SettingInfo is assigned to it.
        /// </summary>
        public class OnGetDeviceSettingSchemaEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetDeviceSettingSchemaEventArgs(MethodBase method, byte[] token, int deviceType, String culture) : base(method, token)
            {
                DeviceType = deviceType;
                Culture = culture;
            }
            public int DeviceType { get; private set; }
            public String Culture { get; private set; }
            public SettingInfo SettingSchema { get; set; }
        }

        public partial class OnGetEmployeeInfoFromDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// DeviceID and EmployeeCode identify the lookup and are fixed after construction.
            /// EmployeeCode is a non-nullable long here, unlike the nullable code on the delete
            /// args.
            /// </summary>
            public OnGetEmployeeInfoFromDeviceEventArgs(MethodBase method, byte[] token, int deviceID, long employeeCode) : base(method, token)
            {
                DeviceID = deviceID;
                EmployeeCode = employeeCode;
            }

            public int DeviceID { get; private set; }
            public long EmployeeCode { get; private set; }
            /// <summary>
            /// Output slot, left null until a receiver assigns the Employee it found.
            /// </summary>
            public Employee Employee { get; set; }
        }

        public class OnGetCardPatternEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Carries no request data beyond the base method and token. The only value added is
            /// the CardPattern result.
            /// </summary>
            public OnGetCardPatternEventArgs(MethodBase method, byte[] token) : base(method, token)
            {
            }

            public CardPattern CardPattern { get; set; }
        }

        public class OnSetCardPatternEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// In contrast to the get variant, CardPattern here is input only and cannot be
            /// replaced once the args exist.
            /// </summary>
            public OnSetCardPatternEventArgs(MethodBase method, byte[] token, CardPattern cardPattern) : base(method, token)
            {
                CardPattern = cardPattern;
            }
            public CardPattern CardPattern { get; private set; }
        }

        public partial class OnGetEmployeeEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The only input is an employee ID. The Employee property is public-set so that the
            /// looked-up record can be returned on the same instance.
            /// </summary>
            public OnGetEmployeeEventArgs(MethodBase method, byte[] token, int employeeID) : base(method, token)
            {
                EmployeeID = employeeID;
            }

            public int EmployeeID { get; private set; }
            public Employee Employee { get; set; }
        }


        public partial class OnGetSummaryEmployeesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// A search request with nine filters plus paging. JustAdmin and Page are the only
            /// non-nullable inputs, so they always carry a value. Every other filter, FullName
            /// included, may arrive as null and is stored exactly as given. The assignment order
            /// below differs from the parameter order, and only the parameter order matters to
            /// callers.
            /// </summary>
            public OnGetSummaryEmployeesEventArgs(MethodBase method, byte[] token, int? id, long? employeeCode, int? groupID, String fullName, IdentificationType? identificationType, DeviceIdentificationType? deviceIdentificationType, int? categoryID, bool justAdmin, int page) : base(method, token)
            {
                ID = id;
                GroupID = groupID;
                FullName = fullName;
                EmployeeCode = employeeCode;
                JustAdmin = justAdmin;
                Page = page;
                DeviceIdentificationType = deviceIdentificationType;
                CategoryID = categoryID;
                IdentificationType = identificationType;
            }



            public int? ID { get; private set; }
            public long? EmployeeCode { get; private set; }
            public int? GroupID { get; private set; }
            public String FullName { get; private set; }
            public IdentificationType? IdentificationType { get; private set; }
            public DeviceIdentificationType? DeviceIdentificationType { get; private set; }
            public int? CategoryID { get; private set; }
            public bool JustAdmin { get; private set; }
            public bool? SubTrees { get; private set; }
            public int Page { get; private set; }

            /// <summary>
            /// Result slots for a page of matches. Employees starts null, TotalEmployees starts at
            /// 0 and IsLastPage starts false until a receiver sets them, so an untouched instance
            /// looks like an empty final-page-false result.
            /// </summary>
            public List<Employee> Employees { get; set; }
            public int TotalEmployees { get; set; }
            public bool IsLastPage { get; set; }
        }

        public partial class OnAddEmployeeEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Unlike most inbound values, Employee has a public setter. A receiver may therefore
            /// replace the instance, and anything reading the args afterwards sees the replacement
            /// rather than the object passed in.
            /// </summary>
            public OnAddEmployeeEventArgs(MethodBase method, byte[] token, Employee employee) : base(method, token)
            {
                Employee = employee;
            }
            public Employee Employee { get; set; }
        }

        public partial class OnEditEmployeeEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Keeps the record before and after the edit side by side so the two can be compared.
            /// Both are read-only after construction.
            /// </summary>
            public OnEditEmployeeEventArgs(MethodBase method, byte[] token, Employee originalEmployee, Employee newEmployee) : base(method, token)
            {
                OriginalEmployee = originalEmployee;
                NewEmployee = newEmployee;
            }
            public Employee OriginalEmployee { get; private set; }
            public Employee NewEmployee { get; private set; }
        }


        public class OnChangeEmployeeCodesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Codes is the input list, and ResultChanges is the output list with one entry type
            /// per change result. The list reference is assigned directly, so later changes to the
            /// caller's list are visible through Codes.
            /// </summary>
            public OnChangeEmployeeCodesEventArgs(MethodBase method, byte[] token, List<ChangeEmployeeCode> codes) : base(method, token)
            {
                Codes = codes;
            }
            public List<ChangeEmployeeCode> Codes { get; private set; }
            public List<ChangeEmployeeCodeResult> ResultChanges { get; set; }
        }


        public class OnChangeEmployeeCodeEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Inputs for a single code change: the employee, the new code and an integer state,
            /// all stored unchanged and never range-checked.
            /// </summary>
            public OnChangeEmployeeCodeEventArgs(MethodBase method, byte[] token, int employeeID, long newCode, int state) : base(method, token)
            {
                EmployeeID = employeeID;
                NewCode = newCode;
                State = state;
            }
            public int EmployeeID { get; private set; }
            public long NewCode { get; private set; }
            public int State { get; private set; }
        }
        public class OnRemoveEmployeeEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The Employee to remove is fixed after construction, in contrast to the add args,
            /// where it is writable.
            /// </summary>
            public OnRemoveEmployeeEventArgs(MethodBase method, byte[] token, Employee employee) : base(method, token)
            {
                Employee = employee;
            }

            public Employee Employee { get; private set; }
        }

        public class OnGetEmployeeStatusEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// IsActive is the result. Because it is a plain bool, reading it before a receiver
            /// sets it yields false, which cannot be told apart from a genuinely inactive result.
            /// </summary>
            public OnGetEmployeeStatusEventArgs(MethodBase method, byte[] token, int employeeID) : base(method, token)
            {
                EmployeeID = employeeID;
            }

            public int EmployeeID { get; private set; }
            public bool IsActive { get; set; }
        }

        public class OnSetEmployeeStatusEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// All three inputs are read-only. The timestamp array is kept by reference, so
            /// mutating the caller's array after construction also changes what Timestamp returns.
            /// </summary>
            public OnSetEmployeeStatusEventArgs(MethodBase method, byte[] token, int employeeID, byte[] timestamp, bool isActive) : base(method, token)
            {
                EmployeeID = employeeID;
                Timestamp = timestamp;
                IsActive = isActive;
            }

            public int EmployeeID { get; private set; }
            public byte[] Timestamp { get; private set; }
            public bool IsActive { get; private set; }
        }

        public class OnSetEmployeeGroupEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// GroupIDs and Timestamp are both held by reference, not copied. An empty list is
            /// accepted as readily as a null one, and the constructor does not distinguish them.
            /// </summary>
            public OnSetEmployeeGroupEventArgs(MethodBase method, byte[] token, int employeeID, byte[] timestamp, List<int> groupIDs) : base(method, token)
            {
                EmployeeID = employeeID;
                Timestamp = timestamp;
                GroupIDs = groupIDs;
            }
            public int EmployeeID { get; private set; }
            public List<int> GroupIDs { get; private set; }
            public byte[] Timestamp { get; private set; }
        }

        public class OnGetEmployeeExtraPropartySchemaEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Culture is the only input. ExtraProparty is filled by the handler.
            /// </summary>
            public OnGetEmployeeExtraPropartySchemaEventArgs(MethodBase method, byte[] token, String culture) : base(method, token)
            {
                Culture = culture;
            }
            public List<SettingInfo> ExtraProparty { get; set; }
            public String Culture { get; private set; }
            /// <summary>
            /// A second result slot next to ExtraProparty. Both start null and both have public
            /// setters.
            /// </summary>
            public Result Result { get; set; }
        }

        public class OnGetSupportedIdentificationsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// No request values, only the base method and token. IdentificationInfo is the list
            /// returned on the instance.
            /// </summary>
            public OnGetSupportedIdentificationsEventArgs(MethodBase method, byte[] token) : base(method, token)
            {
            }
            public List<IdentificationInfo> IdentificationInfo { get; set; }
        }


        #region | Operator |

        public class OnGetOperatorsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Operator search filters, all nullable or reference types and stored unchecked. ID
            /// comes first in the signature but is assigned last, which has no effect because each
            /// assignment is independent.
            /// </summary>
            public OnGetOperatorsEventArgs(MethodBase method, byte[] token, int? id, String firstName, String lastName, bool? isActive, bool? isLocked, int? groupID) : base(method, token)
            {
                FirstName = firstName;
                LastName = lastName;
                IsActive = isActive;
                IsLocked = isLocked;
                GroupID = groupID;
                ID = id;
            }

            public String FirstName { get; private set; }
            public String LastName { get; private set; }
            public bool? IsActive { get; private set; }
            public bool? IsLocked { get; private set; }
            public int? GroupID { get; private set; }
            public int? ID { get; private set; }
            /// <summary>
            /// Result list of matching operators, null until assigned.
            /// </summary>
            public List<Operator> Operators { get; set; }
        }
        #endregion

        #region | Operator |

        public class OnAddOperatorEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Operator has a public setter, so a receiver can swap in a different instance that
            /// later readers of these args will see.
            /// </summary>
            public OnAddOperatorEventArgs(MethodBase method, byte[] token, Operator opr) : base(method, token)
            {
                Operator = opr;
            }
            public Operator Operator { get; set; }
        }

        public class OnEditOperatorEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Carries both the original and the edited operator so a receiver can compare them.
            /// Neither can be reassigned after construction.
            /// </summary>
            public OnEditOperatorEventArgs(MethodBase method, byte[] token, Operator originalOperator, Operator newOperator) : base(method, token)
            {
                OriginalOperator = originalOperator;
                NewOperator = newOperator;
            }
            public Operator OriginalOperator { get; private set; }
            public Operator NewOperator { get; private set; }
        }

        public class OnRemoveOperatorEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The operator to remove is read-only after construction.
            /// </summary>
            public OnRemoveOperatorEventArgs(MethodBase method, byte[] token, Operator opr) : base(method, token)
            {
                Operator = opr;
            }

            public Operator Operator { get; private set; }
        }

        public class OnChangePasswordEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// OperatorID and the old and new password strings are stored as passed, with no
            /// comparison or emptiness check between them.
            /// </summary>
            public OnChangePasswordEventArgs(MethodBase method, byte[] token, int operatorID, String oldPassword, String newPassword, byte[] timestamp) : base(method, token)
            {
                OperatorID = operatorID;
                OldPassword = oldPassword;
                NewPassword = newPassword;
            }
            public int OperatorID { get; private set; }
            public String OldPassword { get; private set; }
            public String NewPassword { get; private set; }
        }

        public class OnResetPasswordEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Identifies the operator by ID and carries a timestamp array, which is held by
            /// reference.
            /// </summary>
            public OnResetPasswordEventArgs(MethodBase method, byte[] token, int operatorID, byte[] timestamp) : base(method, token)
            {
                OperatorID = operatorID;
                Timestamp = timestamp;
            }
            public int OperatorID { get; private set; }
            public byte[] Timestamp { get; private set; }
        }

        public class OnGetOperatorStatusEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// IsActive is the output and defaults to false until set, just as on the employee
            /// status args.
            /// </summary>
            public OnGetOperatorStatusEventArgs(MethodBase method, byte[] token, int operatorID) : base(method, token)
            {
                OperatorID = operatorID;
            }

            public int OperatorID { get; private set; }
            public bool IsActive { get; set; }
        }

        public class OnSetOperatorStatusEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Inputs for setting an operator's status. The timestamp array is kept by reference,
            /// and IsActive is the requested value rather than a result.
            /// </summary>
            public OnSetOperatorStatusEventArgs(MethodBase method, byte[] token, int operatorID, byte[] timestamp, bool isActive) : base(method, token)
            {
                OperatorID = operatorID;
                Timestamp = timestamp;
                IsActive = isActive;
            }

            public int OperatorID { get; private set; }
            public byte[] Timestamp { get; private set; }
            public bool IsActive { get; private set; }
        }

        public class OnUnlockOperatorEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The only input is the operator ID. There is no result property, so the outcome is
            /// not returned through this object.
            /// </summary>
            public OnUnlockOperatorEventArgs(MethodBase method, byte[] token, int operatorID) : base(method, token)
            {
                OperatorID = operatorID;
            }

            public int OperatorID { get; private set; }
        }



        public class OnGetLogListEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Every log filter is nullable or a string and is stored unchanged. The constructor
            /// does not check that StartDate precedes EndDate, so a reversed range passes through
            /// as given.
            /// </summary>
            public OnGetLogListEventArgs(MethodBase method, byte[] token, int? userID, int? entityID, int? actionID, DateTime? startDate, DateTime? endDate, String description) : base(method, token)
            {
                UserID = userID;
                EntityID = entityID;
                ActionID = actionID;
                StartDate = startDate;
                EndDate = endDate;
                Description = description;
            }

            public int? UserID { get; private set; }
            public int? EntityID { get; private set; }
            public int? ActionID { get; private set; }
            public DateTime? StartDate { get; private set; }
            public DateTime? EndDate { get; private set; }
            public String Description { get; private set; }
            /// <summary>
            /// Result list of matching log entries, null until assigned.
            /// </summary>
            public List<Log> Logs { get; set; }
        }
        #endregion

        #region Setting
        public class OnGetSettingEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// No input beyond the base arguments. The current Setting is written back through the
            /// public setter.
            /// </summary>
            public OnGetSettingEventArgs(MethodBase method, byte[] token) : base(method, token)
            {
            }
            public Setting Setting { get; set; }
        }

        public class OnSetSettingEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Setting is input only here and fixed after construction, in contrast to the get and
            /// reset variants.
            /// </summary>
            public OnSetSettingEventArgs(MethodBase method, byte[] token, Setting setting) : base(method, token)
            {
                Setting = setting;
            }
            public Setting Setting { get; private set; }
        }

        public class OnResetSettingEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Takes no input, but Setting has a public setter, so the setting in effect after the
            /// reset can be returned on the same instance.
            /// </summary>
            public OnResetSettingEventArgs(MethodBase method, byte[] token) : base(method, token)
            {
            }
            public Setting Setting { get; set; }
        }
        #endregion

        #region | Transfer Template |

        public class OnGetTransferTemplatesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// No request values. TransferTemplates holds the returned list and is null until
            /// assigned.
            /// </summary>
            public OnGetTransferTemplatesEventArgs(MethodBase method, byte[] token) : base(method, token)
            {
            }
            public List<TransfferTemplate> TransferTemplates { get; set; }
        }

        public class OnSetTransferTemplatesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The parameter shares its name with the property, which is why the assignment needs
            /// the this qualifier. Without it, the statement would assign the parameter to itself
            /// and leave the property null.
            /// </summary>
            public OnSetTransferTemplatesEventArgs(MethodBase method, byte[] token, List<TransfferTemplate> TransferTemplates) : base(method, token)
            {
                this.TransferTemplates = TransferTemplates;
            }
            public List<TransfferTemplate> TransferTemplates { get; private set; }
        }
        #endregion

        #region Callbacks
        public class OnGetCallbacksEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// ApplicationID is nullable here and stored as given. CallbackInfos is the returned
            /// list.
            /// </summary>
            public OnGetCallbacksEventArgs(MethodBase method, byte[] token, int? applicationID) : base(method, token)
            {
                ApplicationID = applicationID;
            }

            public int? ApplicationID { get; private set; }
            public List<CallbackInfo> CallbackInfos { get; set; }
        }

        public class OnAddCallbackEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// CallbackInfo has a public setter, so the stored instance can be replaced after
            /// construction.
            /// </summary>
            public OnAddCallbackEventArgs(MethodBase method, byte[] token, CallbackInfo callbackInfo) : base(method, token)
            {
                CallbackInfo = callbackInfo;
            }
            public CallbackInfo CallbackInfo { get; set; }
        }

        public class OnEditCallbackEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Holds the original and the new callback info together, both read-only.
            /// </summary>
            public OnEditCallbackEventArgs(MethodBase method, byte[] token, CallbackInfo originalCallbackInfo, CallbackInfo newCallbackInfo) : base(method, token)
            {
                OriginalCallbackInfo = originalCallbackInfo;
                NewCallbackInfo = newCallbackInfo;
            }
            public CallbackInfo OriginalCallbackInfo { get; private set; }
            public CallbackInfo NewCallbackInfo { get; private set; }
        }

        public class OnRemoveCallbackEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The callback to remove is fixed after construction.
            /// </summary>
            public OnRemoveCallbackEventArgs(MethodBase method, byte[] token, CallbackInfo callbackInfo) : base(method, token)
            {
                CallbackInfo = callbackInfo;
            }

            public CallbackInfo CallbackInfo { get; private set; }
        }

        public class OnChangeStatusCallbackEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// In contrast to the get args, ApplicationID is non-nullable here, so a value must
            /// always be supplied. Status is the requested state, stored unchanged.
            /// </summary>
            public OnChangeStatusCallbackEventArgs(MethodBase method, byte[] token, int applicationID, bool status) : base(method, token)
            {
                ApplicationID = applicationID;
                Status = status;
            }

            public int ApplicationID { get; private set; }
            public bool Status { get; private set; }
        }
        #endregion


        #region Backup
        public class OnGetBackupsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The request carries nothing beyond the base arguments. FileNames is the list written
            /// back.
            /// </summary>
            public OnGetBackupsEventArgs(MethodBase method, byte[] token) : base(method, token)
            {

            }
            public List<String> FileNames { get; set; }
        }

        public class OnGetBackupEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The request carries no file name. Backup is the byte array result, in contrast to
            /// the binary variant, which takes a FileName.
            /// </summary>
            public OnGetBackupEventArgs(MethodBase method, byte[] token) : base(method, token) { }
            public byte[] Backup { get; set; }

        }

        public class OnGetBackupBinaryEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// FileName selects which backup is read, and Backup receives its bytes. Neither the
            /// name nor the result is validated here.
            /// </summary>
            public OnGetBackupBinaryEventArgs(MethodBase method, byte[] token, String fileName) : base(method, token)
            {
                FileName = fileName;
            }
            public String FileName { get; private set; }
            public byte[] Backup { get; set; }
        }

        public class OnRemoveBackupEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// FileName is the only input and is stored unchecked, including null or empty values.
            /// </summary>
            public OnRemoveBackupEventArgs(MethodBase method, byte[] token, String fileName) : base(method, token)
            {
                FileName = fileName;
            }
            public String FileName { get; private set; }
        }


        public class OnRestoreBackupEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// FileName names the backup to restore. There is no result property, so the outcome is
            /// not returned through this object.
            /// </summary>
            public OnRestoreBackupEventArgs(MethodBase method, byte[] token, String fileName) : base(method, token)
            {
                FileName = fileName;
            }
            public String FileName { get; private set; }
        }
        #endregion

        #region Traffic
        public class OnGetTrafficLogsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// A traffic query with optional device, employee, date and validity filters plus a
            /// required page number. OnlyNonTransferredTraffic and PageNumber are the only
            /// non-nullable inputs. No check ties StartDate to EndDate.
            /// </summary>
            public OnGetTrafficLogsEventArgs(MethodBase method, byte[] token, int? deviceID, long? employeeCode, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber) : base(method, token)
            {
                DeviceID = deviceID;
                EmployeeCode = employeeCode;
                StartDate = startDate;
                EndDate = endDate;
                IsValid = isValid;
                PageNumber = pageNumber;
                OnlyNonTransferredTraffic = onlyNonTransferredTraffic;
            }

            public int? DeviceID { get; private set; }
            public long? EmployeeCode { get; private set; }
            public DateTime? StartDate { get; private set; }
            public DateTime? EndDate { get; private set; }
            public Boolean? IsValid { get; private set; }
            public int PageNumber { get; private set; }
            /// <summary>
            /// Written back along with TrafficLogs and TotalLogs. IsLastPage starts false and
            /// TotalLogs starts at 0 until set.
            /// </summary>
            public bool IsLastPage { get; set; }
            public bool OnlyNonTransferredTraffic { get; private set; }

            public List<Traffic> TrafficLogs { get; set; }
            public int TotalLogs { get; set; }
        }

        public class OnRemoveTrafficLogsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Removal filters mirror the query filters without paging, and each is nullable. From
            /// and To are stored unchecked, so a reversed or one-sided range passes through as
            /// given.
            /// </summary>
            public OnRemoveTrafficLogsEventArgs(MethodBase method, byte[] token, int? deviceID, long? employeeCode, DateTime? from, DateTime? to, bool? isValid) : base(method, token)
            {
                EmployeeCode = employeeCode;
                From = from;
                To = to;
                DeviceID = deviceID;
                IsValid = isValid;
            }

            public int? DeviceID { get; private set; }
            public long? EmployeeCode { get; private set; }
            public DateTime? From { get; private set; }
            public DateTime? To { get; private set; }
            public bool? IsValid { get; private set; }
        }


        public class OnClearLogsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Takes a single non-nullable device ID.
            /// </summary>
            public OnClearLogsEventArgs(MethodBase method, byte[] token, int deviceID) : base(method, token)
            {
                DeviceID = deviceID;
            }

            public int DeviceID { get; private set; }
        }

        public partial class OnExecuteDeviceExtraCommandsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Name and InputData are passed as strings for the given device. The OutputDate
            /// property receives the resulting string and is null until assigned.
            /// </summary>
            public OnExecuteDeviceExtraCommandsEventArgs(MethodBase method, byte[] token, int deviceID, String name, String inputData) : base(method, token)
            {
                DeviceID = deviceID;
                Name = name;
                InputData = inputData;
            }

            public int DeviceID { get; private set; }
            public String Name { get; private set; }
            public String InputData { get; private set; }
            public String OutputDate { get; set; }
        }
        #endregion

        #region | Device Setting (Extra Command) |
        public class OnGetTrafficTypeMappingEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// DeviceTypeID selects the device type, and MappingTrafficTypes is the returned list.
            /// </summary>
            public OnGetTrafficTypeMappingEventArgs(MethodBase method, byte[] token, int deviceTypeID) : base(method, token)
            {
                DeviceTypeID = deviceTypeID;
            }

            public int DeviceTypeID { get; private set; }
            public List<TrafficTypeMapping> MappingTrafficTypes { get; set; }
        }
        public class OnSetTrafficTypeMappingEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Both the original and the new mapping lists are kept by reference, so a receiver can
            /// compare them. Mutating either caller list afterwards changes what these properties
            /// return.
            /// </summary>
            public OnSetTrafficTypeMappingEventArgs(MethodBase method, byte[] token, int deviceTypeID, List<TrafficTypeMapping> originalMappingTypes, List<TrafficTypeMapping> newMappingTypes) : base(method, token)
            {
                DeviceTypeID = deviceTypeID;
                OriginalMappingTypes = originalMappingTypes;
                NewMappingTypes = newMappingTypes;
            }

            public int DeviceTypeID { get; private set; }
            public List<TrafficTypeMapping> OriginalMappingTypes { get; private set; }
            public List<TrafficTypeMapping> NewMappingTypes { get; private set; }
        }


        public partial class OnGetGeneralSettingEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// DeviceID is the only input. Setting is a writable result slot holding a
            /// DeviceSetting.
            /// </summary>
            public OnGetGeneralSettingEventArgs(MethodBase method, byte[] token, int deviceID) : base(method, token)
            {

                DeviceID = deviceID;
            }

            public int DeviceID { get; private set; }
            public DeviceSetting Setting { get; set; }

        }

        public class OnSetGeneralSettingEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Here Setting is input only and fixed after construction, unlike the get variant.
            /// </summary>
            public OnSetGeneralSettingEventArgs(MethodBase method, byte[] token, int deviceID, DeviceSetting setting) : base(method, token)
            {
                DeviceID = deviceID;
                Setting = setting;
            }

            public int DeviceID { get; private set; }
            public DeviceSetting Setting { get; private set; }
        }

        public partial class OnGetSupportedIdentificationTypesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Input is a device type ID. Types is the returned list of DeviceIdentificationType
            /// values.
            /// </summary>
            public OnGetSupportedIdentificationTypesEventArgs(MethodBase method, byte[] token, int deviceTypeID) : base(method, token)
            {
                DeviceTypeID = deviceTypeID;
            }
            public int DeviceTypeID { get; private set; }
            public List<DeviceIdentificationType> Types { get; set; }

        }


        public partial class OnGetCustomTrafficTypesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// CustomIDs returns plain integer IDs for the given device type, not TrafficType
            /// objects.
            /// </summary>
            public OnGetCustomTrafficTypesEventArgs(MethodBase method, byte[] token, int deviceTypeID) : base(method, token)
            {
                DeviceTypeID = deviceTypeID;
            }

            public int DeviceTypeID { get; private set; }
            public List<int> CustomIDs { get; set; }
        }

        public partial class OnGetSupportedStandardTrafficTypesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Same input as the custom variant, but the result is a list of TrafficType objects.
            /// </summary>
            public OnGetSupportedStandardTrafficTypesEventArgs(MethodBase method, byte[] token, int deviceTypeID) : base(method, token)
            {
                DeviceTypeID = deviceTypeID;
            }

            public int DeviceTypeID { get; private set; }
            public List<TrafficType> TrafficTypes { get; set; }
        }

        #endregion

        public class OnEmployeeAuthenticationEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Passes null for both the method and the token to the base, because the only inputs
            /// are a user name and a password. Token has a public setter, so the resulting byte
            /// array can be written back onto the args.
            /// </summary>
            public OnEmployeeAuthenticationEventArgs(String userName, String password) : base(null, null)
            {
                Password = password;
                UserName = userName;
            }
            public String Password { get; private set; }
            public String UserName { get; private set; }
            public Byte[] Token { get; set; }

        }
        public class OnGetEmployeeAuthenticationInfoEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// EmployeeID is the lookup key, and EmployeeExtraInfo is the result, null until
            /// assigned.
            /// </summary>
            public OnGetEmployeeAuthenticationInfoEventArgs(MethodBase methodInfo, byte[] token, int employeeID) : base(methodInfo, token)
            {
                EmployeeID = employeeID;
            }
            public int EmployeeID { get; private set; }
            public EmployeeExtraInfo EmployeeExtraInfo { get; set; }
        }

        public class OnSetEmployeeAuthenticationInfoEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The parameter order is new info first, then original, which is the reverse of the
            /// edit args elsewhere in this class. Callers passing them in edit order would swap the
            /// two properties.
            /// </summary>
            public OnSetEmployeeAuthenticationInfoEventArgs(MethodBase methodInfo, byte[] token, EmployeeExtraInfo employeeExtraInfo, EmployeeExtraInfo originalEmployeeExtraInfo) : base(methodInfo, token)
            {
                OriginalEmployeeExtraInfo = originalEmployeeExtraInfo;
                EmployeeExtraInfo = employeeExtraInfo;
            }
            public EmployeeExtraInfo EmployeeExtraInfo { get; private set; }
            public EmployeeExtraInfo OriginalEmployeeExtraInfo { get; private set; }

        }

        public class OnRemoveEmployeeAuthenticationInfoEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The EmployeeExtraInfo to remove is read-only after construction.
            /// </summary>
            public OnRemoveEmployeeAuthenticationInfoEventArgs(MethodBase methodInfo, byte[] token, EmployeeExtraInfo employeeExtraInfo) : base(methodInfo, token)
            {
                EmployeeExtraInfo = employeeExtraInfo;
            }
            public EmployeeExtraInfo EmployeeExtraInfo { get; private set; }
        }

    }
}
