/*
 * Partial classes that add properties to the event-argument classes of ClientSocketService. The
 * handler of an operation reads these properties or fills them for its answer. Two DeviceID
 * properties only read back a value held in another part of their class. The rest are plain
 * settable auto-properties, so any of them stays null, 0 or false until a handler sets it.
 */
using Minolin.DeviceConsole.ClientSocket;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.Service
{
    /// <summary>
    /// Members of the operations' event arguments beside those the operations set: DeviceID
    /// names the called device, DeviceTypes the called device type (filled by the handlers in
    /// MinolinDeviceConsoleService.DeviceStatus); the rest only the in-build handlers of
    /// MinolinDeviceConsoleService.DeviceOperations, .DeviceStatus, .Employees and
    /// .EmployeeQueries read, which no operation is wired to any more (the joined versions in
    /// .EmployeeEditing, .EmployeeOperations, .SummaryEmployees, .DeviceTasks, .UpdateDevice and
    /// .DeviceQueries answer those operations).
    /// </summary>
    public partial class ClientSocketService
    {
        public partial class OnSendEmployeeToDeviceEventArgs
        {
            /// <summary>
            /// Has no setter, so a handler can read the device this call targets but cannot change
            /// it; the value comes from the deviceID member in the class's other part.
            /// </summary>
            public int DeviceID => deviceID;
        }

        public partial class OnDeleteEmployeeFromDeviceEventArgs
        {
            public int DeviceID => deviceID;
        }

        public partial class OnUpdateFirmWareEventArgs
        {
            /// <summary>
            /// The part and TotalPart values place one received chunk within the firmware file.
            /// SizeFile is a long, so a size past int's 2,147,483,647 still fits.
            /// </summary>
            public int DeviceID { get; set; }
            public int part { get; set; }
            public int TotalPart { get; set; }
            public long SizeFile { get; set; }
            public string FileAddress { get; set; }
            public byte[] file { get; set; }
        }

        public partial class OnRetrieveEmployeeInfosEventArgs
        {
            public List<Employee> Employees { get; set; }
        }

        public partial class OnOverwriteDeviceEventArgs
        {
            /// <summary>
            /// DocumentID, Size, Total, Part and Data describe one chunk of a multi-part transfer.
            /// They work the same way as the firmware fields above.
            /// </summary>
            public string DocumentID { get; set; }
            public long Size { get; set; }
            public int Total { get; set; }
            public int Part { get; set; }
            public byte[] Data { get; set; }
            public string DeviceSerial { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// GroupID and DeviceCustomID are nullable, so "not given" (null) stays distinct from
            /// an ID of 0.
            /// </summary>
            public int? GroupID { get; set; }
            public bool RealTimeTraffic { get; set; }
            public int? DeviceCustomID { get; set; }
            public List<DeviceParameter> Parameters { get; set; }
        }

        public partial class OnUpdateDeviceEventArgs
        {
            public List<DeviceParameter> Parameters { get; set; }
            public int? GroupID { get; set; }
            public int? DeviceCustomID { get; set; }
        }

        public partial class OnGetDeviceInfoEventArgs
        {
            public List<SystemInformation> SystemInformations { get; set; }
        }

        public partial class OnGetDeviceCurrentEmployeeEventArgs
        {
            public Employee Employee { get; set; }
        }

        public partial class OnGetDeviceExtraSettingEventArgs
        {
            public List<ExtraSetting> ExtraSettings { get; set; }
        }

        public partial class OnSetDeviceExtraSettingEventArgs
        {
            public ExtraSetting ExtraSetting { get; set; }
            /// <summary>
            /// Sent with the setting it comes with; a handler gets it back as raw bytes and does
            /// not parse it as a date.
            /// </summary>
            public byte[] Timestamp { get; set; }
        }

        public partial class OnExecuteDeviceExtraCommandsEventArgs
        {
            public int CommandID { get; set; }
        }

        public partial class OnGetDeviceByCategotyEventArgs
        {
            /// <summary>
            /// Page, TotalDevices and IsLastPage let a caller fetch the devices of a group one page
            /// at a time until IsLastPage is true.
            /// </summary>
            public int GroupID { get; set; }
            public int Page { get; set; }
            public int TotalDevices { get; set; }
            public bool IsLastPage { get; set; }
            public List<Device> Devices { get; set; }
        }

        public partial class OnGetSupportedStandardTrafficTypesEventArgs
        {
            /// <summary>
            /// DeviceType is resolved through the usings here. It cannot be the ZK plug-in's static
            /// DeviceType class, because a static class cannot be a type argument.
            /// </summary>
            public List<DeviceType> DeviceTypes { get; set; }
        }

        public partial class OnGetSupportedIdentificationTypesEventArgs
        {
            public List<DeviceType> DeviceTypes { get; set; }
        }

        public partial class OnGetCustomTrafficTypesEventArgs
        {
            public List<DeviceType> DeviceTypes { get; set; }
        }

        public partial class OnGetGeneralSettingEventArgs
        {
            /// <summary>
            /// When false, the default, a handler that reads it sees a request for less than every
            /// setting.
            /// </summary>
            public bool LoadAll { get; set; }
        }

        public partial class OnAddEmployeeEventArgs
        {
            public List<DeviceEmployeeGroup> EmployeeGroups { get; set; }
        }

        public partial class OnEditEmployeeEventArgs
        {
            public Employee Employee { get; set; }
            public List<DeviceEmployeeGroup> EmployeeGroups { get; set; }
        }

        public partial class OnGetEmployeeEventArgs
        {
            public long Code { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Declared as ulong, so card numbers above long's maximum fit and a negative value
            /// cannot be stored.
            /// </summary>
            public ulong CardID { get; set; }
            public bool IsAdmin { get; set; }
            public int? GroupID { get; set; }
            /// <summary>
            /// Held as bytes rather than a string, so a handler gets the password as raw bytes.
            /// </summary>
            public byte[] Password { get; set; }
            public string Culture { get; set; }
            public AccessGroup AccessGroup { get; set; }
            public List<EmployeeAccessGroup> AccessGroups { get; set; }
        }

        public partial class OnGetSummaryEmployeesEventArgs
        {
            /// <summary>
            /// Names the employee whose summaries a handler puts into SummaryEmployees.
            /// </summary>
            public int EmployeeID { get; set; }
            public List<SummaryEmployee> SummaryEmployees { get; set; }
        }
    }
}
