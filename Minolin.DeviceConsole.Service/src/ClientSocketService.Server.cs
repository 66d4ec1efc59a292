/*
 * Defines the argument objects for ClientSocketService operations. Each one takes the operation's
 * inputs, if any, in its constructor and mostly exposes them through private setters. Results come
 * back in public settable properties, such as Result, record lists or version strings, which the
 * constructors leave unset. Types built on ServiceHostOperationEventArgs also hand the calling
 * MethodBase and a byte-array token to that base, which turns the method into an ID. The types
 * built on HostOperationEventArgs take no token.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ServiceModel;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using System.Reflection;
using static Solmevel.ProgramHelper;
using Solmevel.Threading;

namespace Minolin.DeviceConsole.Service
{
    public partial class ClientSocketService : SoapRestService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        /// <summary>
        /// Carries only the employee ID and has no output property besides the inherited
        /// ReturnValue.
        /// </summary>
        public class OnUnlockEmployeeEventArgs : ServiceHostOperationEventArgs
        {
            public OnUnlockEmployeeEventArgs(MethodBase methodInfo, byte[] token, int employeeID)
                : base(methodInfo, token)
            {
                this.EmployeeID = employeeID;
            }
            public int EmployeeID { get; private set; }
        }
        /// <summary>
        /// Pairs a device with the smart card keys to send. CardKeys holds the caller's list
        /// reference itself, because the constructor assigns it without copying.
        /// </summary>
        public class OnSendCardPatternEventArgs : ServiceHostOperationEventArgs
        {
            public OnSendCardPatternEventArgs(MethodBase method, byte[] token, int deviceID, List<SmartCardKey> cardKeys)
                : base(method, token)
            {
                this.DeviceID = deviceID;
                this.CardKeys = cardKeys;
            }
            public int DeviceID { get; private set; }
            public List<SmartCardKey> CardKeys { get; private set; }
        }

        public partial class OnConvertFileTrafficEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Describes one piece of a file sent in parts. Part and MaxPart are stored as given,
            /// with no check here that Part falls within MaxPart or that File is non-null.
            /// </summary>
            public OnConvertFileTrafficEventArgs(MethodBase method, byte[] token, byte[] file, int maxPart, int part, int deviceID)
                : base(method, token)
            {
                this.File = file;
                this.MaxPart = maxPart;
                this.Part = part;
                this.DeviceID = deviceID;
            }
            public byte[] File { get; private set; }
            public int MaxPart { get; private set; }
            public int Part { get; private set; }
            public int DeviceID { get; private set; }
            // Out Param
            public List<Traffic> Traffics { get; set; }
            public Result Result { get; set; }
        }

        public class OnImportTrafficsEventArgs : ServiceHostOperationEventArgs
        {
            public OnImportTrafficsEventArgs(MethodBase method, byte[] token, List<Traffic> traffics)
                : base(method, token)
            {
                this.Traffics = traffics;
            }
            public List<Traffic> Traffics { get; private set; }
            // Out Param
            public List<Result> Results { get; set; }
        }
        public class OnRetransferTrafficsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Null start or end dates are passed through unchanged as null rather than replaced
            /// with a default.
            /// </summary>
            public OnRetransferTrafficsEventArgs(MethodBase method, byte[] token, DateTime? startDate, DateTime? endDate, bool OnlyNonTransferredTraffic, List<TransfferTemplate> template) : base(method, token)
            {
                this.Templates = template;
                this.StartDate = startDate;
                this.EndDate = endDate;
                // The parameter shares the property's name, so the this. prefix is what makes the
                // assignment reach the property. Without it the parameter would be assigned to
                // itself and the property would stay false.
                this.OnlyNonTransferredTraffic = OnlyNonTransferredTraffic;
            }
            public List<TransfferTemplate> Templates { get; private set; }
            public DateTime? StartDate { get; private set; }
            public DateTime? EndDate { get; private set; }
            public bool OnlyNonTransferredTraffic { get; private set; }
        }
        public partial class OnGetIdentificationFromTerminalEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetIdentificationFromTerminalEventArgs(MethodBase method, byte[] token, int deviceID, long employeeCode, byte fingerID, byte[] stateData, DeviceIdentificationType idenType)
                : base(method, token)
            {
                this.DeviceID = deviceID;
                this.IdentificationType = idenType;
                this.EmployeeCode = employeeCode;
                this.StateData = stateData;
                this.FingerID = fingerID;
            }
            public int DeviceID { get; private set; }
            public DeviceIdentificationType IdentificationType { get; private set; }
            /// <summary>
            /// Unlike the other members, IdentificationInfo has a public setter and is not set by
            /// the constructor, so it is this operation's result slot.
            /// </summary>
            public TerminalIdentificationInfo IdentificationInfo { get; set; }
            public long EmployeeCode { get; private set; }
            public byte[] StateData { get; private set; }
            public byte FingerID { get; private set; }
        }
        public partial class OnGetDeviceByCategotyEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetDeviceByCategotyEventArgs(MethodBase method, byte[] token, int categoryID, DeviceIdentificationType? identificationType)
                : base(method, token)
            {
                this.CategoryID = categoryID;
                this.IdentificationType = identificationType;
            }
            public int CategoryID { get; private set; }
            public DeviceIdentificationType? IdentificationType { get; private set; }
            /// <summary>
            /// devices starts null and is the only settable result of this type.
            /// </summary>
            public List<Device> devices { get; set; }
        }
        public class OnGetDatabaseVersionEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetDatabaseVersionEventArgs(MethodBase method, byte[] token)
                : base(method, token)
            {
            }
            /// <summary>
            /// The constructor gives neither version nor Result a default, so both stay null until
            /// set.
            /// </summary>
            public string version { get; set; }
            public Result Result { get; set; }
        }
        public class OnGetServiceVersionEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetServiceVersionEventArgs(MethodBase method, byte[] token)
                : base(method, token)
            {
            }
            public string version { get; set; }
            public Result Result { get; set; }
        }
        public class OnGetLicenseInfosEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetLicenseInfosEventArgs(MethodBase method, byte[] token)
                : base(method, token)
            {
            }
            public List<LicenseInfo> LicenseInfos { get; set; }
            public Result Result { get; set; }
        }

        public class OnCheckDateTimeConflictEventArgs : ServiceHostOperationEventArgs
        {
            public OnCheckDateTimeConflictEventArgs(MethodBase method, byte[] token)
                : base(method, token)
            {
            }
            public DateTimeConflict DateTimeConflict { get; set; }
        }

        public class OnGetActiveUsersEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetActiveUsersEventArgs(MethodBase method, byte[] token)
                : base(method, token)
            {
            }
            /// <summary>
            /// Users is an array rather than a List like the other results, and it starts null.
            /// </summary>
            public Operator[] Users { get; set; }
        }


        public class OnCheckUpdateUIEventArgs : HostOperationEventArgs
        {
            public OnCheckUpdateUIEventArgs(MethodBase method)
            {
            }
            // Out Param
            public List<UpdateFileUI> Files { get; set; }
            public Result Result { get; set; }
        }
        public class OnGetUpdateUIEventArgs : HostOperationEventArgs
        {
            /// <summary>
            /// FileUI and Part have public setters, unlike the inputs of the other types, so they
            /// can be changed after construction. IsLastPart, File and Result start as false, null
            /// and null.
            /// </summary>
            public OnGetUpdateUIEventArgs(MethodBase method, UpdateFileUI fileUI,int part)
            {
                this.FileUI = fileUI;
                this.Part = part;
            }
            public UpdateFileUI FileUI { get; set; }
            public int Part { get; set; }
            public bool IsLastPart { get; set; }
            public byte[] File { get; set; }
            public Result Result { get; set; }
        }
        public class OnLoginEmployeeEventArgs : HostOperationEventArgs
        {
            /// <summary>
            /// EmployeeCode, Password and Culture are kept exactly as passed, including a null
            /// password or culture.
            /// </summary>
            public OnLoginEmployeeEventArgs(MethodBase method, long employeecode, String password, string culture)
            {
                EmployeeCode = employeecode;
                Password = password;
                Culture = culture;
            }
            public Employee Employee { get; set; }
            public long EmployeeCode { get; private set; }
            public string Password { get; private set; }
            public string Culture { get; private set; }
            public Result Result { get; set; }
        }
        public class OnGetEmployeeTrafficLogsEventArgs : HostOperationEventArgs
        {
            /// <summary>
            /// Filters passed as null (deviceID, the dates, isValid) are stored as null, and
            /// PageNumber is taken without any range check. The requested page comes back in
            /// TrafficLogs, with TotalLogs and IsLastPage set alongside it.
            /// </summary>
            public OnGetEmployeeTrafficLogsEventArgs(MethodBase method, long employeeCode, string password, int?deviceID, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber)
            {
                EmployeeCode = employeeCode;
                Password = password;
                DeviceID = deviceID;
                StartDate = startDate;
                EndDate = endDate;
                OnlyNonTransferredTraffic = onlyNonTransferredTraffic;
                IsValid = isValid;
                PageNumber = pageNumber;
            }
            public List<Traffic> TrafficLogs { get; set; }
            /// <summary>
            /// TotalLogs starts at 0 and IsLastPage at false until they are set.
            /// </summary>
            public int TotalLogs { get; set; }
            public bool IsLastPage { get; set; }
            public long EmployeeCode { get; private set; }
            public string Password { get; private set; }
            public int? DeviceID { get; private set; }
            public DateTime? StartDate { get; private set; }
            public DateTime? EndDate { get; private set; }
            public bool OnlyNonTransferredTraffic { get; private set; }
            public bool? IsValid { get; private set; }
            public int PageNumber { get; private set; }
            public Result Result { get; set; }
        }
    }
}
