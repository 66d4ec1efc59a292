/*
 * Declares the enums and classes exchanged with the service as data contracts in one shared XML
 * namespace. Only members marked DataMember or EnumMember are serialized, and
 * DataContractSerializer writes enum values by member name. Renaming a member therefore changes
 * the wire format even when its number stays the same. The classes are plain property bags with no
 * checks, so any list or nested setting may arrive null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{
    // Data contracts the service's handlers (021 MinolinDeviceConsoleService.EmployeeLogin, .DeviceOperations, .DeviceStatus, .Employees, .EmployeeQueries, .TrafficLogs) exchange.

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public enum TrafficState
    {
        /// <summary>
        /// Each value has an explicit number and EnumMember, so both the name and the number must
        /// match on the two sides.
        /// </summary>
        [EnumMember] Success = 0,
        [EnumMember] Fail = 1,
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public enum SendEmployeeType
    {
        [EnumMember] SourceDevice = 0,
        [EnumMember] DestinationDevice = 1,
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public enum ImportTrafficAccessModes
    {
        /// <summary>
        /// Three modes per access; an import row carries one mode for each of two accesses.
        /// </summary>
        [EnumMember] KeepCurrentValue = 0,
        [EnumMember] Grant = 1,
        [EnumMember] Deny = 2,
    }

    /// <summary>A traffic parameter a device's registry holds: type, time of week and the parameter values.</summary>
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class DeviceTraffic
    {
        /// <summary>
        /// Time is a TimeSpan rather than a DateTime; Parameters has no initializer, so it is null
        /// unless set.
        /// </summary>
        [DataMember] public int ID { get; set; }
        [DataMember] public int TypeID { get; set; }
        [DataMember] public TimeSpan Time { get; set; }
        [DataMember] public int DeviceID { get; set; }
        [DataMember] public List<DeviceParameter> Parameters { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class StandardTrafficType
    {
        [DataMember] public int ID { get; set; }
        [DataMember] public int TypeID { get; set; }
        /// <summary>
        /// Taste is the one member that StandardTrafficType has and CustomTrafficType lacks; their
        /// other members match.
        /// </summary>
        [DataMember] public int Taste { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public int CategoryID { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class CustomTrafficType
    {
        [DataMember] public int ID { get; set; }
        [DataMember] public int TypeID { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public int CategoryID { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class ExtraSetting
    {
        [DataMember] public int ID { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// DefaultValue is a string whatever the setting's Type, and MinValue and MaxValue are
        /// nullable, so either bound may be absent.
        /// </summary>
        [DataMember] public string DefaultValue { get; set; }
        [DataMember] public int? MinValue { get; set; }
        [DataMember] public int? MaxValue { get; set; }
        [DataMember] public SettingType Type { get; set; }
        /// <summary>
        /// The three nested setting groups are separate optional objects; each can be null, and all
        /// of their members are nullable too.
        /// </summary>
        [DataMember] public ExtraConnectionSetting ExtraConnectionSetting { get; set; }
        [DataMember] public ExtraSyncSetting ExtraSyncSetting { get; set; }
        [DataMember] public ExtraTransferSetting ExtraTransferSetting { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class ExtraConnectionSetting
    {
        [DataMember] public string ConnectionString { get; set; }
        [DataMember] public int? KeepAliveInterval { get; set; }
        [DataMember] public int? LoginAttempts { get; set; }
        [DataMember] public int? Priority { get; set; }
        [DataMember] public string RemoteHostIPWhiteList { get; set; }
        [DataMember] public int? ReplyTimeout { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class ExtraSyncSetting
    {
        /// <summary>
        /// Every member is a nullable int, so an unset value is sent as null rather than zero.
        /// </summary>
        [DataMember] public int? AutoDownloadIntervalConnectionError { get; set; }
        [DataMember] public int? AutoDownloadIntervalNoConnection { get; set; }
        [DataMember] public int? AutoDownloadIntervalSuccess { get; set; }
        [DataMember] public int? AutoUploadIntervalConnectionError { get; set; }
        [DataMember] public int? AutoUploadIntervalNoConnection { get; set; }
        [DataMember] public int? AutoUploadIntervalSuccess { get; set; }
        [DataMember] public int? AutoUploadLimit { get; set; }
        [DataMember] public int? PingInterval { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class ExtraTransferSetting
    {
        [DataMember] public string AttFileHeaderLayout { get; set; }
        [DataMember] public string AttFileLineLayout { get; set; }
        [DataMember] public int? DeleteGroupOrder { get; set; }
        [DataMember] public int? DeleteOrder { get; set; }
        [DataMember] public bool? DeleteUserNotSameGroup { get; set; }
        [DataMember] public int? DownloadTimestampType { get; set; }
        [DataMember] public bool? GroupIdentificationSupport { get; set; }
        [DataMember] public int? MaxIdentificationFingerprintCount { get; set; }
        [DataMember] public int? MaxIdentificationPalmCount { get; set; }
        [DataMember] public int? MaxVerificationFingerprintCount { get; set; }
        [DataMember] public int? MaxVerificationPalmCount { get; set; }
        [DataMember] public string UserDataLayout { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class SystemInformation
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Value { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class DeviceEmployeeGroup
    {
        /// <summary>
        /// Carries only DeviceID.
        /// </summary>
        [DataMember] public int DeviceID { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class EntityName
    {
        [DataMember] public int ID { get; set; }
        [DataMember] public string Name { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class AccessGroup
    {
        [DataMember] public int AccessGroupID { get; set; }
        [DataMember] public string AccessGroupName { get; set; }
        /// <summary>
        /// The empty list exists only on a newly constructed object; DataContractSerializer does
        /// not run initializers when it deserializes, so a message without this member yields null.
        /// </summary>
        [DataMember] public List<EntityName> AccessGroupParents { get; set; } = new List<EntityName>();
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class EmployeeAccessGroup
    {
        [DataMember] public string AccessGroupName { get; set; }
        /// <summary>
        /// Unlike AccessGroupParents, this list has no initializer and is null until set.
        /// </summary>
        [DataMember] public List<SettingInfo> Settings { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class SummaryEmployee
    {
        [DataMember] public int EmployeeID { get; set; }
        /// <summary>
        /// Code is a long, while EmployeeID is an int.
        /// </summary>
        [DataMember] public long Code { get; set; }
        [DataMember] public string Name { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class EmployeeBriefInfoForImportFile
    {
        [DataMember] public long EmployeeCode { get; set; }
        [DataMember] public string EmployeeName { get; set; }
        /// <summary>
        /// Two separate modes per employee, each able to keep, grant or deny its own access during
        /// the import.
        /// </summary>
        [DataMember] public ImportTrafficAccessModes AccessForTimeAction { get; set; }
        [DataMember] public ImportTrafficAccessModes AccessForEmployeeAction { get; set; }
    }

    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class ImportTrafficsFileInfo
    {
        [DataMember] public string FileName { get; set; }
        /// <summary>
        /// MinDateTime and MaxDateTime are non-nullable, so they always carry some value; nothing
        /// here ties them to HasDateTime.
        /// </summary>
        [DataMember] public bool HasDateTime { get; set; }
        [DataMember] public DateTime MinDateTime { get; set; }
        [DataMember] public DateTime MaxDateTime { get; set; }
        /// <summary>
        /// Nothing in this class makes EmployeeCount equal to the number of entries in
        /// ListEmployee.
        /// </summary>
        [DataMember] public int EmployeeCount { get; set; }
        [DataMember] public List<EmployeeBriefInfoForImportFile> ListEmployee { get; set; }
    }
}
