/*
 * Defines the argument objects that ClientSocketService's operations hand to their event handlers.
 * Each nested class derives from ServiceHostOperationEventArgs, passes the calling method and the
 * caller's byte-array token to that base, and stores the request values in properties with private
 * setters. Properties with public setters can be assigned after construction, so a handler can
 * place results such as Groups, Devices, DeviceInfo, Count or Result on the same object it
 * received. Login and device-category arguments pass null as the method, and login also passes
 * null as the token.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using System.Security.Cryptography;
using System.Reflection;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using Minolin.Installer;
using static Solmevel.ProgramHelper;

namespace Minolin.DeviceConsole.Service
{
    public partial class ClientSocketService : SoapRestService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        /// <summary>
        /// Login arguments pass null for both the method and the token to the base, so nothing here
        /// ties the request to a calling operation or an existing token. Username and Culture are
        /// fixed at construction, while Password, Operator and Token stay writable.
        /// </summary>
        public class OnLoginEventArgs : ServiceHostOperationEventArgs
        {
            public OnLoginEventArgs(string username, string password, string culture)
                : base(null, null)
            {
                this.Username = username;
                this.Password = password;
                this.Culture = culture;
            }
            public string Username { get; private set; }
            /// <summary>
            /// Unlike Username, Password has a public setter, so a handler may replace the stored
            /// value after construction.
            /// </summary>
            public string Password { get; set; }
            public string Culture { get; private set; }
            /// <summary>
            /// Operator and Token start as null and hold only what a handler assigns. Token is a
            /// byte array, the same type every other constructor in this class takes as its token
            /// argument.
            /// </summary>
            public Operator Operator { get; set; }
            public byte[] Token { get; set; }
        }
        #region Group Methods
        /// <summary>
        /// Group query arguments. GroupID and ParentID are nullable, so a caller can leave either
        /// unset, while GetSubTrees is a plain bool and always carries a value.
        /// </summary>
        public class OnGetGroupsEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetGroupsEventArgs(MethodBase method, byte[] token, int? groupID, string name, int? parentID
                , bool getSubTrees) :
                base(method, token)
            {
                GroupID = groupID;
                Name = name;
                ParentID = parentID;
                GetSubTrees = getSubTrees;
            }
            public int? GroupID { get; private set; }
            public string Name { get; private set; }
            public int? ParentID { get; private set; }
            public bool GetSubTrees { get; private set; }
            /// <summary>
            /// Groups is the only writable member here and stays null until a handler assigns a
            /// list.
            /// </summary>
            public List<Group> Groups { get; set; }
        }
        public class OnAddGroupEventArgs : ServiceHostOperationEventArgs
        {
            public OnAddGroupEventArgs(MethodBase method, byte[] token, Group group) : base(method, token)
            {
                Group = group;
            }

            /// <summary>
            /// Group has a public setter, so a handler may swap in a different instance. Code
            /// reading it after the event sees the replacement rather than the object passed to the
            /// constructor.
            /// </summary>
            public Group Group { get; set; }
        }
        public class OnEditGroupEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Carries the stored and the edited version of the group side by side. Neither can be
            /// reassigned after construction.
            /// </summary>
            public OnEditGroupEventArgs(MethodBase method, byte[] token, Group originalGroup
                , Group newGroup) : base(method, token)
            {
                OriginalGroup = originalGroup;
                NewGroup = newGroup;
            }

            public Group OriginalGroup { get; private set; }
            public Group NewGroup { get; private set; }
        }
        public class OnRemoveGroupEventArgs : ServiceHostOperationEventArgs
        {
            public OnRemoveGroupEventArgs(MethodBase method, byte[] token, Group group)
                : base(method, token)
            {
                Group = group;
            }
            /// <summary>
            /// Unlike the add arguments, the group to remove is read-only once constructed.
            /// </summary>
            public Group Group { get; private set; }
        }
        public class OnGetGroupHierarchyEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// groupID is not nullable here, so every hierarchy request names exactly one group.
            /// GroupIDs starts as null.
            /// </summary>
            public OnGetGroupHierarchyEventArgs(MethodBase method, byte[] token, int groupID)
                : base(method, token)
            {
                GroupID = groupID;
            }
            public int GroupID { get; private set; }
            public List<int> GroupIDs { get; set; }
        }
        #endregion
        #region AccessTemplate Methods
        public class OnGetAccessTemplateEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// ID is nullable and Name may be null, so a request can leave either unset. GetDetail
            /// is a required flag.
            /// </summary>
            public OnGetAccessTemplateEventArgs(MethodBase method, byte[] token
                , int? id, string name, bool getDetail) :
                base(method, token)
            {
                ID = id;
                Name = name;
                GetDetail = getDetail;
            }
            public int? ID { get; private set; }
            public string Name { get; private set; }
            public bool GetDetail { get; private set; }
            /// <summary>
            /// The result list keeps its lower-case name as declared. It is null until a handler
            /// assigns it.
            /// </summary>
            public List<AccessTemplate> accessTemplates { get; set; }

        }
        public class OnAddAccessTemplateEventArgs: ServiceHostOperationEventArgs
        {
            public OnAddAccessTemplateEventArgs(MethodBase method, byte[] token, AccessTemplate accessTemplate) : base(method, token)
            {
                AccessTemplate = accessTemplate;
            }

            /// <summary>
            /// Writable like the added group above, so a handler may replace the template object
            /// after construction.
            /// </summary>
            public AccessTemplate AccessTemplate { get; set; }
        }
        public class OnEditAccessTemplateEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Holds both versions of the access template, fixed at construction.
            /// </summary>
            public OnEditAccessTemplateEventArgs(MethodBase method, byte[] token, AccessTemplate originalAccessTemplate
                , AccessTemplate newAccessTemplate) : base(method, token)
            {
                OriginalAccessTemplate = originalAccessTemplate;
                NewAccessTemplate = newAccessTemplate;
            }

            public AccessTemplate OriginalAccessTemplate { get; private set; }
            public AccessTemplate NewAccessTemplate { get; private set; }
        }
        public class OnRemoveAccessTemplateEventArgs : ServiceHostOperationEventArgs
        {
            public OnRemoveAccessTemplateEventArgs(MethodBase method, byte[] token, AccessTemplate accessTemplate) : base(method, token)
            {
                AccessTemplate = accessTemplate;
            }

            public AccessTemplate AccessTemplate { get; private set; }
        }
        #endregion
        #region Device Methods
        public class OnGetDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The id parameter is stored as DeviceID. page is a plain int, so a paged query always
            /// names a page, while the other filters are nullable or may be null.
            /// </summary>
            public OnGetDeviceEventArgs(MethodBase method, byte[] token
                , int? id, string name, int? typeID, int? groupID, int page) :
                base(method, token)
            {
                DeviceID = id;
                Name = name;
                TypeID = typeID;
                GroupID = groupID;
                Page = page;
            }
            public int? DeviceID { get; private set; }
            public int? TypeID { get; private set; }
            public string Name { get; private set; }
            public int? GroupID { get; private set; }
            public int Page { get; private set; }
            /// <summary>
            /// TotalDevices and IsLastPage default to 0 and false until set. A reader cannot tell
            /// "not filled in" from "zero devices on a middle page" by these two alone and has to
            /// check Devices for null as well.
            /// </summary>
            public int TotalDevices { get; set; }
            public bool IsLastPage { get; set; }
            public List<Device> Devices { get; set; }
        }
        public class OnAddDeviceEventArgs : ServiceHostOperationEventArgs
        {
            public OnAddDeviceEventArgs(MethodBase method, byte[] token, Device device) : base(method, token)
            {
                Device = device;
            }

            public Device Device { get; set; }
        }
        public class OnEditDeviceEventArgs : ServiceHostOperationEventArgs
        {
            public OnEditDeviceEventArgs(MethodBase method, byte[] token, Device originalDevice
                , Device newDevice) : base(method, token)
            {
                OriginalDevice = originalDevice;
                NewDevice = newDevice;
            }
            public Device OriginalDevice { get; private set; }
            public Device NewDevice { get; private set; }
        }
        public partial class OnGetDeviceInfoEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// isConnect is stored as given and cannot be changed afterwards. DeviceInfo is the
            /// output slot and starts as null.
            /// </summary>
            public OnGetDeviceInfoEventArgs(MethodBase method, byte[] token, int deviceID, bool isConnect) : base(method, token)
            {
                DeviceID = deviceID;
                IsConnect = isConnect;
            }

            public int DeviceID { get; private set; }
            public bool IsConnect { get; private set; }
            public DeviceInfo DeviceInfo { get; set; }
        }
        public class OnRemoveDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The device to remove is read-only after construction.
            /// </summary>
            public OnRemoveDeviceEventArgs(MethodBase method, byte[] token, Device device)
                : base(method, token)
            {
                Device = device;
            }
            public Device Device { get; private set; }
        }
        #endregion
        #region Device Type Methods
        public class OnGetDeviceTypeEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// A null id leaves the device-type request unrestricted by ID. DeviceTypes is null
            /// until assigned.
            /// </summary>
            public OnGetDeviceTypeEventArgs(MethodBase method, byte[] token, int? id) : base(method, token)
            {
                ID = id;
            }

            public int? ID { get; private set; }
            public List<DeviceType> DeviceTypes { get; set; }
        }
        public class OnGetDeviceTypeParametersEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// deviceTypeID is required here, unlike the nullable ID above. Parameters starts as
            /// null.
            /// </summary>
            public OnGetDeviceTypeParametersEventArgs(MethodBase method, byte[] token, int deviceTypeID) : base(method, token)
            {
                DeviceTypeID = deviceTypeID;
            }

            public int DeviceTypeID { get; private set; }
            public List<PlugInParameter> Parameters { get; set; }
        }
        #endregion
        public partial class OnUpdateDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Only the device is specified. Errors, a list of UpdateEmployeeDevice, is the
            /// writable slot for per-employee outcomes and stays null if never set.
            /// </summary>
            public OnUpdateDeviceEventArgs(MethodBase method, byte[] token, int deviceID) : base(method, token)
            {
                DeviceID = deviceID;
            }
            public int DeviceID { get; private set; }
            public List<UpdateEmployeeDevice> Errors { get; set; }
        }
        public partial class OnOverwriteDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Holds only the target device and exposes no result property.
            /// </summary>
            public OnOverwriteDeviceEventArgs(MethodBase method, byte[] token, int deviceID) : base(method, token)
            {
                DeviceID = deviceID;
            }

            public int DeviceID { get; private set; }
        }
        public partial class OnGetDeviceCurrentEmployeeEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// moreDetail is a required flag. Employees is null until a handler assigns the list of
            /// DeviceEmployeeStatus.
            /// </summary>
            public OnGetDeviceCurrentEmployeeEventArgs(MethodBase method, byte[] token, int deviceID, bool moreDetail) 
                : base(method, token)
            {
                DeviceID = deviceID;
                MoreDetail = moreDetail;
            }

            public int DeviceID { get; private set; }
            public bool MoreDetail { get; private set; }
            public List<DeviceEmployeeStatus> Employees { get; set; }
        }
        public class OnGetDeviceUpdatePreviewEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetDeviceUpdatePreviewEventArgs(MethodBase method, byte[] token, int deviceID) 
                : base(method, token)
            {
                DeviceID = deviceID;
            }

            public int DeviceID { get; private set; }
            public List<DeviceUpdate> Results { get; set; }
        }
        public partial class OnGetDeviceExtraSettingEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The constructor keeps the caller's list object itself, so later changes to that list
            /// are visible through SettingRequest. Specials starts as null.
            /// </summary>
            public OnGetDeviceExtraSettingEventArgs(MethodBase method, byte[] token, int deviceID, List<string> settingRequest) : base(method, token)
            {
                DeviceID = deviceID;
                SettingRequest = settingRequest;
            }

            public int DeviceID { get; private set; }
            public List<string> SettingRequest { get; private set; }
            public Dictionary<string, string> Specials { get; set; }
        }
        public partial class OnSetDeviceExtraSettingEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Specials here is an input with a private setter, whereas the get arguments above
            /// expose Specials as a writable output. The dictionary reference is kept as passed.
            /// </summary>
            public OnSetDeviceExtraSettingEventArgs(MethodBase method, byte[] token
                ,int deviceID, Dictionary<string, string> specials) : base(method, token)
            {
                DeviceID = deviceID;
                Specials = specials;
            }
            public int DeviceID { get; private set; }
            public Dictionary<string,string> Specials { get; private set; }
        }
        public class OnGetDeviceStatusEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Status is a plain bool defaulting to false, so an unset status reads the same as a
            /// false one.
            /// </summary>
            public OnGetDeviceStatusEventArgs(MethodBase method, byte[] token, int deviceID)
                : base(method, token)
            {
                DeviceID = deviceID;
            }

            public int DeviceID { get; private set; }
            public bool Status { get; set; }
        }
        public class OnSetDeviceStatusEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The requested status is fixed at construction, unlike the writable Status of the get
            /// arguments.
            /// </summary>
            public OnSetDeviceStatusEventArgs(MethodBase method, byte[] token, int deviceID
                , bool status) : base(method, token)
            {
                DeviceID = deviceID;
                Status = status;
            }

            public int DeviceID { get; private set; }
            public bool Status { get; private set; }
        }
        public class OnSetDeviceGroupEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// groupID is nullable, so null is a distinct value a caller can pass alongside the
            /// device.
            /// </summary>
            public OnSetDeviceGroupEventArgs(MethodBase method, byte[] token,Device device
                , int? groupID) : base(method, token)
            {
                Device = device;
                GroupID = groupID;
            }
            public Device Device { get; private set; }
            public int? GroupID { get; private set; }
        }
        public class OnDisplayMessageEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The message text is stored as given; nothing here checks it for null or length.
            /// </summary>
            public OnDisplayMessageEventArgs(MethodBase method, byte[] token, int deviceID
                , string message) : base(method, token)
            {
                DeviceID = deviceID;
                Message = message;
            }

            public int DeviceID { get; private set; }
            public string Message { get; private set; }
        }
        public class OnGetDeviceConnectionStateEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Takes several device IDs in one list, kept by reference. The result property keeps
            /// its spelling DeviceStatues and is null until assigned.
            /// </summary>
            public OnGetDeviceConnectionStateEventArgs(MethodBase method, byte[] token
                , List<int> deviceIDs) : base(method, token)
            {
                DeviceIDs = deviceIDs;
            }
            public List<int> DeviceIDs { get; private set; }
            public List<DeviceStatus> DeviceStatues { get; set; }
        }
        public partial class OnRetrieveEmployeeInfosEventArgs: ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The two flags are fixed at construction. ConflictedEmployeeInfos is the writable
            /// slot for the resulting EmployeeInfo list.
            /// </summary>
            public OnRetrieveEmployeeInfosEventArgs(MethodBase method, byte[] token, int deviceID, bool overwriteConflict
                , bool onlyAdded) : base(method, token)
            {
                DeviceID = deviceID;
                OverwriteConflict = overwriteConflict;
                OnlyAdded = onlyAdded;
            }

            public int DeviceID { get; private set; }
            public bool OverwriteConflict { get; private set; }
            public bool OnlyAdded { get; private set; }
            public List<EmployeeInfo> ConflictedEmployeeInfos { get; set; }
        }
        public class OnDownloadTrafficsEventArgs: ServiceHostOperationEventArgs
        {
            /// <summary>
            /// start, end and trafficType are all nullable, so any of them may be left unset.
            /// Nothing here checks that start precedes end. Count is the writable result and
            /// defaults to 0.
            /// </summary>
            public OnDownloadTrafficsEventArgs(MethodBase method, byte[] token, int deviceID, DateTime? start, DateTime? end, TrafficDownloadType? trafficType) : base(method, token)
            {
                DeviceID = deviceID;
                Start = start;
                End = end;
                TrafficType = trafficType;
            }

            public DateTime? Start { get; private set; }
            public DateTime? End { get; private set; }
            public TrafficDownloadType? TrafficType { get; private set; }
            public int DeviceID { get; private set; }
            public int Count { get; set; }
        }
        public class OnClearDeviceEmployeesEventArgs: ServiceHostOperationEventArgs
        {
            /// <summary>
            /// employeeCode is a nullable long, so a request can name one employee or leave the
            /// code unset.
            /// </summary>
            public OnClearDeviceEmployeesEventArgs(MethodBase method, byte[] token, int deviceID, long? employeeCode) : base(method, token)
            {
                DeviceID = deviceID;
                EmployeeCode = employeeCode;
            }

            public int DeviceID { get; private set; }
            public long? EmployeeCode { get; private set; }
        }
        public class OnFormatMemoryDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Only the device ID is carried, and there is no result property.
            /// </summary>
            public OnFormatMemoryDeviceEventArgs(MethodBase method, byte[] token, int deviceID) : base(method, token)
            {
                DeviceID = deviceID;
            }

            public int DeviceID { get; private set; }
        }
        public class OnUploadFirmwareEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Carries one chunk of a firmware file, numbered by part out of totalPart, together
            /// with the whole file's size. Nothing here checks that part falls within totalPart or
            /// that the chunk length relates to sizeFile.
            /// </summary>
            public OnUploadFirmwareEventArgs(MethodBase method, byte[] token, byte[] file, int part, int totalPart, int sizeFile) 
                : base(method, token)
            {
                this.file = file;
                this.part = part;
                TotalPart = totalPart;
                SizeFile = sizeFile;
            }

            /// <summary>
            /// file and part keep their lower-case names as declared. SizeFile, unlike the other
            /// three, has a public setter.
            /// </summary>
            public byte[] file { get; private set; }
            public int part { get; private set; }
            public int TotalPart { get; private set; }
            public int SizeFile { get; set; }
        }
        public partial class OnUpdateFirmWareEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Several devices are targeted at once through a list kept by reference. resultUpdate
            /// is null until a handler assigns the UpdateDeviceResult list.
            /// </summary>
            public OnUpdateFirmWareEventArgs(MethodBase method, byte[] token, List<int> deviceIDs) : base(method, token)
            {
                DeviceIDs = deviceIDs;
            }

            public List<int> DeviceIDs { get; private set; }
            public List<UpdateDeviceResult> resultUpdate { get; set; }
        }

        public class OnProgressTaskEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Progress arguments carry no request values beyond the method and token. Progresses
            /// starts as null.
            /// </summary>
            public OnProgressTaskEventArgs(MethodBase methodInfo, byte[] token) : base(methodInfo, token)
            {

            }
            public List<ProgressWork> Progresses { get; set; }
        }
        public class OnCancelTaskEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The ProgressWork list is kept as passed and is read-only here. Result is the
            /// writable outcome slot and starts as null.
            /// </summary>
            public OnCancelTaskEventArgs(MethodBase method, byte[] token, List<ProgressWork> progresses) : base(method, token)
            {
                Progresses = progresses;
            }

            public List<ProgressWork> Progresses { get; private set; }
            public Result Result { get; set; }
        }
        public partial class OnGetDeviceCategoriesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Takes only a token and passes null as the method to the base. The class declares no
            /// properties of its own.
            /// </summary>
            public OnGetDeviceCategoriesEventArgs(byte[] token) : base(null, token)
            {
                
            }
        }
    }
}
