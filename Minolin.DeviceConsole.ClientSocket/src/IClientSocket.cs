/*
 * Declares a WCF service contract that clients reach over HTTP with JSON bodies. Each WebInvoke
 * operation is a PUT whose request and reply are wrapped JSON objects keyed by parameter name.
 * Every operation except Default has a synchronous method and a Begin/End pair marked
 * AsyncPattern, which WCF treats as two forms of one operation, so a client may use either. Most
 * operations take a byte[] token first; Login and EmployeeAuthentication are the calls whose
 * signatures hand a byte[] back. All operations except Default and HtmlPage return a Result and
 * pass further data through out and ref parameters.
 */
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.Socket.Service.V10;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Minolin.DeviceConsole.ClientSocket
{
    /// <summary>
    /// None of the WebInvoke operations below sets a UriTemplate, so WCF addresses each one at a
    /// path made of its operation name under the endpoint address. Renaming a method therefore
    /// changes its URL as well as its JSON member names. The Namespace value names the contract in
    /// generated XML metadata, and any client built from that metadata depends on it staying the
    /// same.
    /// </summary>
    [ServiceContract(Namespace = "http://www.calvitro.com/deviceconsole/client")]
    public interface IClientSocket
    {
        ////Operator methods
        #region Login
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result Login(string username, string password, string Culture, out byte[] newToken, out Operator opr);
        /// <summary>
        /// BeginLogin is the asynchronous form of Login. It takes the same inputs minus the out
        /// parameters, adds a callback and a state object, and returns at once. WCF pairs it with
        /// Login by dropping the Begin prefix, which is why both can sit in one contract. The state
        /// object comes back as AsyncState on the returned IAsyncResult. The wrapped request uses
        /// parameter names as keys, so this call expects "Culture" with a capital C, while
        /// LoginEmployee and the schema calls expect "culture".
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginLogin(string username, string password, string Culture, AsyncCallback callback, object asyncState);
        /// <summary>
        /// EndLogin must be called with the IAsyncResult that BeginLogin returned to obtain the
        /// outcome, and it is where a failed call shows up on a client proxy. Its out parameters
        /// keep Login's order, newToken then opr, with the IAsyncResult last, as the pattern
        /// requires. The wrapped reply has the shape {"LoginResult":…,"newToken":[…],"opr":{…}}.
        /// The byte[] is written as a JSON array of numbers, so the three bytes 1, 2 and 3 arrive
        /// as [1,2,3].
        /// </summary>
        Result EndLogin(out byte[] newToken, out Operator opr, IAsyncResult result);
        #endregion

        #region Logout
        /// <summary>
        /// Logout takes only the token and returns only a Result, so its End half has no out
        /// parameters and needs just the IAsyncResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result Logout(byte[] token);
        /// <summary>
        /// The state object passed here is not sent to the service; it stays with the client and is
        /// returned through the IAsyncResult.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginLogout(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// EndLogout still has to be called once per BeginLogout to collect the Result and complete
        /// the call.
        /// </summary>
        Result EndLogout(IAsyncResult result);
        #endregion

        #region Group
        /// <summary>
        /// GetGroups takes groupID and parentID as nullable ints and name as a string, so each can
        /// be sent as JSON null. The getSubTrees flag is a plain bool that must always be present
        /// in the request. A request may look like
        /// {"token":[…],"groupID":null,"name":null,"parentID":5,"getSubTrees":true}, and the
        /// matching groups come back in the "groups" member of the reply.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(100)]
        Result GetGroups(byte[] token, int? groupID, string name, int? parentID, bool getSubTrees, out List<Group> groups);
        /// <summary>
        /// The Begin form leaves out the groups out list; the list is returned only through
        /// EndGetGroups.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetGroups(byte[] token, int? groupID, string name, int? parentID, bool getSubTrees, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The out list comes before the IAsyncResult, in the same position it holds in GetGroups.
        /// </summary>
        Result EndGetGroups(out List<Group> groups, IAsyncResult result);

        /// <summary>
        /// AddGroup passes the group by ref, so the group is serialized into the request and a
        /// group is read back from the reply. The synchronous proxy call then replaces the caller's
        /// variable with the deserialized instance, so any values the service sets on it reach the
        /// caller.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(101)]
        Result AddGroup(byte[] token, ref Group group);
        /// <summary>
        /// A ref parameter appears in both halves: BeginAddGroup sends the group, and EndAddGroup
        /// takes a variable by ref to receive the group from the reply.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddGroup(byte[] token, ref Group group, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The group from the reply is written into the variable passed here, not into the object
        /// that was given to BeginAddGroup.
        /// </summary>
        Result EndAddGroup(ref Group group, IAsyncResult result);
        
        /// <summary>
        /// EditGroup sends originalGroup and newGroup together in one request, so the service
        /// receives the values the caller started from next to the changed ones. Both travel under
        /// their parameter names, "originalGroup" and "newGroup".
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(102)]
        Result EditGroup(byte[] token, Group originalGroup, Group newGroup);
        /// <summary>
        /// The Begin form carries both group versions, and EndEditGroup returns only the Result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditGroup(byte[] token, Group originalGroup, Group newGroup, AsyncCallback callback, object asyncState);
        Result EndEditGroup(IAsyncResult result);
        
        /// <summary>
        /// RemoveGroup takes the whole Group object rather than an ID, so the request body carries
        /// the complete serialized group.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(103)]
        Result RemoveGroup(byte[] token, Group group);
        /// <summary>
        /// As with the synchronous form, the full Group is sent with the asynchronous call.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveGroup(byte[] token, Group group, AsyncCallback callback, object asyncState);
        Result EndRemoveGroup(IAsyncResult result);
        #endregion
        #region AccessTemplate
        /// <summary>
        /// GetAccessTemplate filters by a nullable id and a name, and the getDetail flag is always
        /// sent. The results come back as a list even when a single id is requested.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(200)]
        Result GetAccessTemplate(byte[] token, int? id, string name, bool getDetail, out List<AccessTemplate> accessTemplates);
        /// <summary>
        /// The Begin form sends the filters, and EndGetAccessTemplate returns the list.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAccessTemplate(byte[] token, int? id, string name, bool getDetail, AsyncCallback callback, object asyncState);
        Result EndGetAccessTemplate(out List<AccessTemplate> accessTemplates, IAsyncResult result);


        /// <summary>
        /// AddAccessTemplate follows the same ref round trip as AddGroup: the template is sent, and
        /// the caller's variable is replaced with the copy from the reply.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(201)]
        Result AddAccessTemplate(byte[] token, ref AccessTemplate accessTemplate);
        /// <summary>
        /// The ref keyword on the Begin half marks the template as an input; the updated template
        /// is only obtained through the End half.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddAccessTemplate(byte[] token, ref AccessTemplate accessTemplate, AsyncCallback callback, object asyncState);
        Result EndAddAccessTemplate(ref AccessTemplate accessTemplate, IAsyncResult result);


        /// <summary>
        /// EditAccessTemplate carries both the original and the new template in one request, in the
        /// same way as EditGroup.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(202)]
        Result EditAccessTemplate(byte[] token, AccessTemplate originalAccessTemplate, AccessTemplate newAccessTemplate);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditAccessTemplate(byte[] token, AccessTemplate originalAccessTemplate, AccessTemplate newAccessTemplate, AsyncCallback callback, object asyncState);
        Result EndEditAccessTemplate(IAsyncResult result);


        /// <summary>
        /// RemoveAccessTemplate sends the complete template object instead of an identifier.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(203)]
        Result RemoveAccessTemplate(byte[] token, AccessTemplate accessTemplate);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveAccessTemplate(byte[] token, AccessTemplate accessTemplate, AsyncCallback callback, object asyncState);
        Result EndRemoveAccessTemplate(IAsyncResult result);
        #endregion

        ////DeviceMethods
        #region GetDevices
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(300)]
        Result GetDevices(byte[] token,int? deviceID, string name,int? deviceTypeID, int? groupID, int page, out int totalDevices, out bool isLastPage, out List<Device> devices);
        /// <summary>
        /// GetDevices is paged. Each call passes a page number along with the optional filters and
        /// receives one page of devices plus totalDevices and isLastPage. A caller that needs every
        /// matching device repeats the call with successive page values until isLastPage comes back
        /// true. The deviceID, deviceTypeID and groupID filters are nullable, while page is a plain
        /// int that must always be sent.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDevices(byte[] token, int? deviceID, string name, int? deviceTypeID, int? groupID, int page, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The out parameters come in the order of the synchronous method, totalDevices, then
        /// isLastPage, then devices, with the IAsyncResult last. Swapping them breaks the pairing
        /// WCF makes between the two forms.
        /// </summary>
        Result EndGetDevices(out int totalDevices, out bool isLastPage, out List<Device> devices, IAsyncResult result);

        /// <summary>
        /// Unlike in GetDevices, deviceID here is a non-nullable int, so the request must carry a
        /// number for it; a JSON null cannot be bound to it. The isConnect flag is sent with every
        /// call, and the answer comes back as a single DeviceInfo.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(300)]
        Result GetDeviceInfo(byte[] token, int deviceID,bool isConnect, out DeviceInfo deviceInfo);
        /// <summary>
        /// The Begin form takes the same deviceID and isConnect inputs, and the DeviceInfo is read
        /// from EndGetDeviceInfo.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceInfo(byte[] token, int deviceID, bool isConnect, AsyncCallback callback, object asyncState);
        Result EndGetDeviceInfo(out DeviceInfo deviceInfo, IAsyncResult result);

        #endregion

        #region AddDevice
        /// <summary>
        /// AddDevice passes the device by ref, so the device comes back in the reply and replaces
        /// the caller's variable in the synchronous form.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(301)]
        Result AddDevice(byte[] token, ref Device device);
        /// <summary>
        /// The ref device is sent by this call and received through the matching ref parameter of
        /// EndAddDevice.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddDevice(byte[] token, ref Device device, AsyncCallback callback, object asyncState);
        Result EndAddDevice(ref Device device, IAsyncResult result);
        #endregion

        #region EditDevice
        /// <summary>
        /// EditDevice sends originalDevice and newDevice side by side, in the same shape as the
        /// group and template edits.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(302)]
        Result EditDevice(byte[] token, Device originalDevice, Device newDevice);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditDevice(byte[] token, Device OriginalDevice, Device newDevice, AsyncCallback callback, object asyncState);
        Result EndEditDevice(IAsyncResult result);
        #endregion

        #region RemoveDevice
        /// <summary>
        /// RemoveDevice takes the full Device object, as the other Remove operations take their
        /// whole entity.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(303)]
        Result RemoveDevice(byte[] token, Device device);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveDevice(byte[] token, Device device, AsyncCallback callback, object asyncState);
        Result EndRemoveDevice(IAsyncResult result);
        #endregion

        #region SetDeviceGroup
        /// <summary>
        /// SetDeviceGroup takes a Device and a nullable groupID, so null is a value the request can
        /// carry for the device's group.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(304)]
        Result SetDeviceGroup(byte[] token, Device device, int? groupID);
        /// <summary>
        /// The asynchronous form sends the same Device and nullable group ID and returns no data
        /// beyond the Result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetDeviceGroup(byte[] token, Device device, int? groupID, AsyncCallback callback, object asyncState);
        Result EndSetDeviceGroup(IAsyncResult result);
        #endregion

        #region DeviceStatus
        /// <summary>
        /// SetDeviceStatus writes a plain bool for one device by ID. GetDeviceStatus reads the same
        /// kind of bool back through its out parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3052)]
        Result SetDeviceStatus(byte[] token, int deviceID, bool status);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetDeviceStatus(byte[] token, int deviceID, bool status, AsyncCallback callback, object asyncState);
        Result EndSetDeviceStatus(IAsyncResult result);

        /// <summary>
        /// GetDeviceStatus returns its bool only through the out status member of the reply, next
        /// to the Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3051)]
        Result GetDeviceStatus(byte[] token, int deviceID, out bool status);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceStatus(byte[] token, int deviceID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The bool comes first and the IAsyncResult last, mirroring the synchronous out parameter.
        /// </summary>
        Result EndGetDeviceStatus(out bool status, IAsyncResult result);
        #endregion

        #region Get Device Current Employees
        /// <summary>
        /// GetDeviceCurrentEmployee asks about one device and uses the moreDetail flag to shape the
        /// request. The reply carries a list of DeviceEmployeeStatus items.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(306)]
        Result GetDeviceCurrentEmployee(byte[] token, int deviceID,bool moreDetail,out List<DeviceEmployeeStatus> employees);
        /// <summary>
        /// The moreDetail flag must be given again to the Begin form, because the asynchronous call
        /// is a separate request.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceCurrentEmployee(byte[] token, int deviceID,bool moreDetail, AsyncCallback callback, object asyncState);
        Result EndGetDeviceCurrentEmployee(out List<DeviceEmployeeStatus> employees,IAsyncResult result);
        #endregion

        #region Retrieve EmployeeInfo
        /// <summary>
        /// RetrieveEmployeeInfos takes two flags in the synchronous form and returns only a list of
        /// EmployeeInfo named conflictedemployeeinfos. Since the wrapped JSON uses parameter names,
        /// the synchronous request key is overwriteConfilict, spelled as the parameter is, and the
        /// reply key is conflictedemployeeinfos.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(307)]
        Result RetrieveEmployeeInfos(byte[] token, int deviceID, bool overwriteConfilict,bool onlyAdded, out List<EmployeeInfo> conflictedemployeeinfos);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRetrieveEmployeeInfos(byte[] token, int deviceID, bool overwriteConflict, bool onlyAdded, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The out list is the single data output; EndRetrieveEmployeeInfos returns it with the
        /// Result.
        /// </summary>
        Result EndRetrieveEmployeeInfos(out List<EmployeeInfo> conflictedemployeeinfos, IAsyncResult result);
        #endregion

        #region GetDeviceUpdatePreview
        /// <summary>
        /// GetDeviceUpdatePreview and UpdateDevice both take just a token and a device ID. The
        /// preview returns DeviceUpdate items, and UpdateDevice returns UpdateEmployeeDevice items
        /// under the name errorList.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(308)]
        Result GetDeviceUpdatePreview(byte[] token, int deviceID, out List<DeviceUpdate> results);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceUpdatePreview(byte[] token, int deviceID, AsyncCallback callback, object asyncState);
        Result EndGetDeviceUpdatePreview(out List<DeviceUpdate> results, IAsyncResult result);
        #endregion

        #region UpdateDevice
        /// <summary>
        /// The list of UpdateEmployeeDevice comes back next to the Result, so a call can return a
        /// Result and also report per-employee entries.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(309)]
        Result UpdateDevice(byte[] token, int deviceID, out List<UpdateEmployeeDevice> errorList);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUpdateDevice(byte[] token, int deviceID, AsyncCallback callback, object asyncState);
        Result EndUpdateDevice(out List<UpdateEmployeeDevice> errorList, IAsyncResult result);
        #endregion

        #region ClearDeviceEmployees
        /// <summary>
        /// ClearDeviceEmployees takes a nullable long employeeCode, so a request may send a code or
        /// null for it. Employee codes are longs throughout this contract; a JavaScript client can
        /// carry them exactly only up to 2^53.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(310)]
        Result ClearDeviceEmployees(byte[] token, int deviceID, long? employeeCode);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginClearDeviceEmployees(byte[] token, int deviceID,long? employeeCode, AsyncCallback callback, object asyncState);
        Result EndClearDeviceEmployees(IAsyncResult result);
        #endregion

        #region FormatMemoryDevice
        /// <summary>
        /// FormatMemoryDevice takes only the token and a device ID and returns no data beyond the
        /// Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(310)]
        Result FormatMemoryDevice(byte[] token, int deviceID);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginFormatMemoryDevice(byte[] token, int deviceID, AsyncCallback callback, object asyncState);
        Result EndFormatMemoryDevice(IAsyncResult result);
        #endregion

        #region DownloadTraffics
        /// <summary>
        /// DownloadTraffics accepts an optional date range and an optional TrafficDownloadType and
        /// returns an int count. With the JSON serializer, dates travel as "\/Date(n)\/", n being
        /// milliseconds since the Unix epoch, optionally followed by an offset, and a nullable date
        /// may be null. The enum travels as its numeric value.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(311)]
        Result DownloadTraffics(byte[] token,int deviceID, DateTime? startDate, DateTime? endDate, TrafficDownloadType? traffictype, out int count);
        /// <summary>
        /// The Begin form takes the same optional range and type, and the count is read from
        /// EndDownloadTraffics.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginDownloadTraffics(byte[] token, int deviceID, DateTime? startDate, DateTime? endDate, TrafficDownloadType? traffictype, AsyncCallback callback, object asyncState);
        Result EndDownloadTraffics(out int count, IAsyncResult result);
        #endregion

        #region UploadFirmware
        /// <summary>
        /// UploadFirmware sends a file in pieces. Each call carries one byte[] chunk together with
        /// its part index, the totalPart count and the full sizeFile. For example, a 2,500,000-byte
        /// file cut into 1,000,000-byte chunks takes three calls, each sending totalPart 3 and
        /// sizeFile 2500000. Since byte[] is written as a JSON array of numbers, a request body is
        /// several times larger than its chunk.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3121)]
        Result UploadFirmware(byte[] token, byte[] file, int part, int totalPart, int sizeFile);
        /// <summary>
        /// Each chunk is a separate asynchronous call with its own IAsyncResult, so every chunk's
        /// End must be called to learn that chunk's Result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUploadFirmware(byte[] token, byte[] file, int part, int totalPart,int sizeFile, AsyncCallback callback, object asyncState);
        Result EndUploadFirmware(IAsyncResult result);
        #endregion

        #region UpdateFirmWare
        /// <summary>
        /// UpdateFirmWare takes a list of device IDs in one call and returns a list of
        /// UpdateDeviceResult items, so a single Result can sit next to per-device entries.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3122)]
        Result UpdateFirmWare(byte[] token, List<int> deviceIDs, out List<UpdateDeviceResult> resultUpdate);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUpdateFirmWare(byte[] token, List<int> deviceIDs, AsyncCallback callback, object asyncState);
        Result EndUpdateFirmWare(out List<UpdateDeviceResult> resultUpdate, IAsyncResult result);
        #endregion

        #region GetProgressTask
        /// <summary>
        /// GetProgressTask takes only the token and returns a list of ProgressWork items.
        /// CancelTask takes that same type, so a caller can pass back items it received from here.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3131)]
        Result GetProgressTask(byte[] token, out List<ProgressWork> progresses);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetProgressTask(byte[] token, AsyncCallback callback, object asyncState);
        Result EndGetProgressTask(out List<ProgressWork> progresses, IAsyncResult result);


        /// <summary>
        /// CancelTask sends whole ProgressWork objects rather than IDs, so each object is
        /// serialized in full into the request.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3132)]
        Result CancelTask(byte[] token, List<ProgressWork> progresses);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCancelTask(byte[] token, List<ProgressWork> progresses, AsyncCallback callback, object asyncState);
        Result EndCancelTask(IAsyncResult result);
        #endregion

        #region SendCardPattern
        /// <summary>
        /// SendCardPattern sends a list of SmartCardKey items to one device in a single request.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(314)]
        Result SendCardPattern(byte[] token, int deviceID, List<SmartCardKey> smartCardKeys);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSendCardPattern(byte[] token, int deviceID, List<SmartCardKey> smartCardKeys, AsyncCallback callback, object asyncState);
        Result EndSendCardPattern(IAsyncResult result);
        #endregion

        #region GetGeneralSetting
        /// <summary>
        /// GetGeneralSetting and SetGeneralSetting exchange the same DeviceSetting type for one
        /// device. A setting read here can be changed and passed to SetGeneralSetting as is.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3151)]
        Result GetGeneralSetting(byte[] token, int deviceID, out DeviceSetting setting);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetGeneralSetting(byte[] token, int deviceID, AsyncCallback callback, object asyncState);
        Result EndGetGeneralSetting(out DeviceSetting setting, IAsyncResult result);
        #endregion

        #region SetGeneralSetting
        /// <summary>
        /// SetGeneralSetting sends the complete DeviceSetting object and returns only a Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3152)]
        Result SetGeneralSetting(byte[] token, int deviceID, DeviceSetting setting);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetGeneralSetting(byte[] token, int deviceID, DeviceSetting setting, AsyncCallback callback, object asyncState);
        Result EndSetGeneralSetting(IAsyncResult result);
        #endregion

        #region GetDeviceTypes
        /// <summary>
        /// GetDeviceTypes takes a nullable id, and its answer is always shaped as a list, even when
        /// one id is requested.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(316)]
        Result GetDeviceTypes(byte[] token, int? id, out List<DeviceType> deviceTypes);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceTypes(byte[] token, int? id, AsyncCallback callback, object asyncState);
        Result EndGetDeviceTypes(out List<DeviceType> deviceTypes, IAsyncResult result);
        #endregion

        #region Overwrite Device
        /// <summary>
        /// OverwriteDevice needs only the token and a device ID and returns no data beyond the
        /// Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(317)]
        Result OverwriteDevice(byte[] token, int deviceID);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginOverwriteDevice(byte[] token, int deviceID, AsyncCallback callback, object asyncState);
        Result EndOverwriteDevice(IAsyncResult result);
        #endregion

        #region ExtraSetting
        /// <summary>
        /// GetDeviceExtraSetting sends the requested setting names as a list of strings and returns
        /// a Dictionary&lt;string,string&gt;. The JSON serializer writes a dictionary as an array
        /// of Key/Value objects, so a dictionary holding "a" → "1" appears in the reply as
        /// [{"Key":"a","Value":"1"}], not as {"a":"1"}.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(318)]
        Result GetDeviceExtraSetting(byte[] token, int deviceID, List<string> settingRequest, out Dictionary<string, string> specials);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceExtraSetting(byte[] token, int deviceID, List<string> settingRequest, AsyncCallback callback, object asyncState);
        Result EndGetDeviceExtraSetting(out Dictionary<string, string> specials, IAsyncResult result);

        /// <summary>
        /// SetDeviceExtraSetting expects its dictionary in that same Key/Value array form in the
        /// request.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(319)]
        Result SetDeviceExtraSetting(byte[] token, int deviceID, Dictionary<string, string> specials);
        /// <summary>
        /// The asynchronous form sends the same Key/Value array and returns only the Result through
        /// EndSetDeviceExtraSetting.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetDeviceExtraSetting(byte[] token, int deviceID, Dictionary<string, string> specials, AsyncCallback callback, object asyncState);
        Result EndSetDeviceExtraSetting(IAsyncResult result);

        #endregion

        #region DeviceConnectionState
        /// <summary>
        /// GetDeviceConnectionState takes a list of device IDs and returns a list of DeviceStatus
        /// items, so several devices are queried in one round trip.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(320)]
        Result GetDeviceConnectionState(byte[] token, List<int> deviceIDs, out List<DeviceStatus> deviceStatuses);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceConnectionState(byte[] token, List<int> deviceIDs, AsyncCallback callback, object asyncState);
        Result EndGetDeviceConnectionState(out List<DeviceStatus> deviceStatuses, IAsyncResult result);
        #endregion
        
        #region GetDeviceParameters
        /// <summary>
        /// GetDeviceTypeParameters works on a device type ID rather than a device ID and returns
        /// the PlugInParameter list for that type. Like a few other operations here, it carries no
        /// MethodID attribute.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        Result GetDeviceTypeParameters(byte[] token, int deviceTypeID,out List<PlugInParameter> parameters);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceTypeParameters(byte[] token, int deviceTypeID, AsyncCallback callback, object asyncState);
        Result EndGetDeviceTypeParameters(out List<PlugInParameter> parameters, IAsyncResult result);
        #endregion

        #region GetDeviceCategory
        /// <summary>
        /// GetDeviceCategories takes only the token and returns every category in one list, with no
        /// filter or paging.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        Result GetDeviceCategories(byte[] token, out List<DeviceCategory> categories);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceCategories(byte[] token, AsyncCallback callback, object asyncState);
        Result EndGetDeviceCategories(out List<DeviceCategory> categories, IAsyncResult result);
        #endregion

        #region SendEmployeeToDevice
        /// <summary>
        /// SendEmployeeToDevice takes two plain ints. In the wrapped request the second key is
        /// "deviecID", exactly as the parameter is spelled, so a client that sends "deviceID" does
        /// not supply that parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(321)]
        Result SendEmployeeToDevice(byte[] token,int employeeID,int deviecID);
        /// <summary>
        /// The Begin form keeps the same parameter names, so the asynchronous request uses the same
        /// JSON keys.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSendEmployeeToDevice(byte[] token, int employeeID, int deviecID, AsyncCallback callback, object asyncState);
        Result EndSendEmployeeToDevice(IAsyncResult result);
        #endregion

        #region DeleteEmployeeFromDevice
        /// <summary>
        /// DeleteEmployeeFromDevice takes both employeeID and employeeCode as nullable values, so a
        /// request can name the employee by either one or send null for one of them. The device ID
        /// is always required.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(322)]
        Result DeleteEmployeeFromDevice(byte[] token, int? employeeID, long? employeeCode, int deviceID);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginDeleteEmployeeFromDevice(byte[] token, int? employeeID, long? employeeCode, int deviceID, AsyncCallback callback, object asyncState);
        Result EndDeleteEmployeeFromDevice(IAsyncResult result);
        #endregion

        #region GetteviceSettingSchema


        /// <summary>
        /// GetDeviceSettingSchema takes a device type number and a culture string and returns a
        /// single SettingInfo. It has no MethodID attribute.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        Result GetDeviceSettingSchema(byte[] token,int deviceType,string culture, out SettingInfo settingSchema);
	    /// <summary>
	    /// The Begin form repeats the deviceType and culture inputs, because the asynchronous
	    /// request carries them separately.
	    /// </summary>
	    [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceSettingSchema(byte[] token,int deviceType,string culture, AsyncCallback callback, object asyncState);
        Result EndGetDeviceSettingSchema(out SettingInfo settingSchema, IAsyncResult result);
        #endregion
        
        #region GetEmployeeFromDevice
        /// <summary>
        /// Here WebInvoke is placed before OperationContract. The order of attributes has no effect
        /// in C#, so this operation is exposed the same way as the others. The out employee is sent
        /// under the key "empoloyee", matching the parameter name.
        /// </summary>
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [OperationContract]
        [MethodID(1)]
        Result GetEmployeeInfoFromDevice(byte[] token, int deviceID, long employeeCode, out Employee empoloyee);
        /// <summary>
        /// EndGetEmployeeInfoFromDevice returns the Employee through its out parameter, in the same
        /// position as in the synchronous form.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetEmployeeInfoFromDevice(byte[] token, int deviceID, long employeeCode, AsyncCallback callback, object asyncState);
        Result EndGetEmployeeInfoFromDevice(out Employee empoloyee, IAsyncResult result);
        #endregion

        ////Employee Methods
        #region Get Employee
        
        ///<summary>
        ///این دستور جزئیات کاربر را به دست می آورد
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="employeeID">شماره کد یکتای کارمند</param> 
        ///<param name="employee">کارمند</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped,
             Method = "PUT")]
        [MethodID(4002)]
        Result GetEmployee(byte[] token,int employeeID,out Employee employee);
        /// <summary>
        /// BeginGetEmployee sends only the token and one employee ID, and the single Employee comes
        /// back through EndGetEmployee.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetEmployee(byte[] token, int employeeID, AsyncCallback callback, object asyncState);
        Result EndGetEmployee(out Employee employee,IAsyncResult result);
        #endregion
        #region Get Summary Employee
        
        ///<summary>
        ///این دستور جستجوی کاربران را انجام می دهد
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="employeeID">شماره کد یکتای کار</param> 
        ///<param name="groupID">شناسه گروه کارمند</param> 
        ///<param name="employeeCode">کد کارمند</param> 
        ///<param name="fullName">نام کامل کارمند</param> 
        ///<param name="employees">لیست کاربران</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(4001)]
        Result GetSummaryEmployees(byte[] token, int? employeeID, long? employeeCode, int? groupID, string fullName,IdentificationType? identificationType, DeviceIdentificationType? deviceIdentificationType,int? categoryID, bool JustAdmin,int page, out List<Employee> employees, out int totalEmployees, out bool isLastPage);
        /// <summary>
        /// GetSummaryEmployees combines many optional filters with paging. Most filters are
        /// nullable, while JustAdmin and page are plain values that must always be sent, JustAdmin
        /// under that exact capitalized key. The enum filters travel as numbers. One page of
        /// employees comes back with totalEmployees and isLastPage, so a full listing means
        /// requesting pages until isLastPage is true.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetSummaryEmployees(byte[] token, int? employeeID, long? employeeCode, int? groupID, string fullName, IdentificationType? identificationType, DeviceIdentificationType? deviceIdentificationType, int? categoryID, bool JustAdmin, int page, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The outputs here are ordered employees, totalEmployees, isLastPage, which is not the
        /// order GetDevices uses. Each End method has to follow its own synchronous signature.
        /// </summary>
        Result EndGetSummaryEmployees(out List<Employee> employees, out int totalEmployees, out bool isLastPage, IAsyncResult result);
        #endregion
        #region Add Employee
        ///<summary>
        ///این دستور برای افزودن یک کارمند است
        ///</summary>
        ///<param name="token">توکن کاربر</param>
        ///<param name="employee">کارمند</param>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(401)]
        Result AddEmployee(byte[] token, ref Employee employee);
        /// <summary>
        /// AddEmployee uses the same ref round trip as the other Add operations: the employee is
        /// sent, and the copy from the reply replaces the caller's variable.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddEmployee(byte[] token, ref Employee employee, AsyncCallback callback, object asyncState);
        Result EndAddEmployee(ref Employee employee, IAsyncResult result);
        #endregion
        #region Edit Employee
        ///<summary>
        ///این دستور برای ویرایش یک کاربر است
        ///</summary>
        ///<param name="token">توکن کاربر</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped,
             Method = "PUT")]
        [MethodID(402)]
        Result EditEmployee(byte[] token, Employee originalEmployee, Employee newEmployee);
        /// <summary>
        /// EditEmployee sends originalEmployee and newEmployee together, like the other edit
        /// operations.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditEmployee(byte[] token, Employee originalEmployee, Employee newEmployee, AsyncCallback callback, object asyncState);
        Result EndEditEmployee(IAsyncResult result);
        #endregion

        #region  ChangeEmployeeCode
        ///<summary>
        ///این دستور برای ویرایش کد یک کارمند است
        ///</summary>
        ///<param name="token">توکن کاربر</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped,
             Method = "PUT")]
        [MethodID(402)]
        Result ChangeEmployeeCode(byte[] token,int EmployeeID, long NewCode,int state);
        /// <summary>
        /// ChangeEmployeeCode works by employee ID and sends the new code as a long with an extra
        /// int named state. Its JSON keys are "EmployeeID", "NewCode" and "state", matching the
        /// parameter capitalization.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginChangeEmployeeCode(byte[] token, int EmployeeID, long NewCode, int state, AsyncCallback callback, object asyncState);
        Result EndChangeEmployeeCode(IAsyncResult result);
        #endregion

        #region Change  EmployeeCodes
        ///<summary>
        ///این دستور برای بروز کردن کد کارکننان
        ///</summary>
        ///<param name="token">توکن کاربر</param>
        ///<param name="codes">دیکشنری کد جدید/قدیم</param>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped,
             Method = "PUT")]
        [MethodID(402)]
        Result ChangeEmployeeCodes(byte[] token, List<ChangeEmployeeCode> codes,out List<ChangeEmployeeCodeResult> resultchange);
        /// <summary>
        /// ChangeEmployeeCodes sends many ChangeEmployeeCode items in one request and returns a
        /// list of ChangeEmployeeCodeResult items, so one call can report on each item separately.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginChangeEmployeeCodes(byte[] token, List<ChangeEmployeeCode> codes, AsyncCallback callback, object asyncState);
        Result EndChangeEmployeeCodes(out List<ChangeEmployeeCodeResult> resultchange, IAsyncResult result);
        #endregion
        #region Remove Employee
        ///<summary>
        ///این دستور برای حذف یک کارمند است
        ///</summary>
        ///<param name="token">توکن کاربر</param>
        ///<param name="employee">کارمند</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                     ResponseFormat = WebMessageFormat.Json,
                     BodyStyle = WebMessageBodyStyle.Wrapped,
                        Method = "PUT")]
        [MethodID(403)]
        Result RemoveEmployee(byte[] token, Employee employee);

        /// <summary>
        /// RemoveEmployee takes the whole Employee object rather than an ID.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveEmployee(byte[] token, Employee employee, AsyncCallback callback, object asyncState);
        Result EndRemoveEmployee(IAsyncResult result);
        #endregion
        
        #region GetEmployeeStatus
        /// <summary>
        /// GetEmployeeStatus returns a single bool under the out name isActive, alongside the
        /// Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                     ResponseFormat = WebMessageFormat.Json,
                     BodyStyle = WebMessageBodyStyle.Wrapped,
                        Method = "PUT")]
        [MethodID(4041)]
        Result GetEmployeeStatus(byte[] token,int employeeID,out bool isActive);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetEmployeeStatus(byte[] token, int employeeID, AsyncCallback callback, object asyncState);
        Result EndGetEmployeeStatus(out bool isActive,IAsyncResult result);
        #endregion

        #region SetEmployeeStatus

        ///<summary>
        ///این دستور برای تعیین فعال/غیر فعال جدید برای کاربر است
        ///</summary>
        ///<param name="token">توکن کاربر</param>
        ///<param name="employeeID">شماره شناسه یکتای کار</param> 
        ///<param name="timestamp">برچسپ زمان</param> 
        ///<param name="isActive">فعال/غیر فعال</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                     ResponseFormat = WebMessageFormat.Json,
                     BodyStyle = WebMessageBodyStyle.Wrapped,
                        Method = "PUT")]
        [MethodID(4042)]
        Result SetEmployeeStatus(byte[] token, int employeeID,byte[] timestamp, bool isActive);

        /// <summary>
        /// SetEmployeeStatus sends a byte[] timestamp with the new bool. Like the token, the
        /// timestamp is written as a JSON array of numbers.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetEmployeeStatus(byte[] token, int employeeID, byte[] timestamp, bool isActive, AsyncCallback callback, object asyncState);
        Result EndSetEmployeeStatus(IAsyncResult result);
        #endregion

        #region SetEmployeeGroup
        ///<summary>
        ///این دستور برای تعیین گروه جدید برای کاربر است
        ///</summary>
        ///<param name="token">توکن کاربر</param>
        ///<param name="employeeID">شماره شناسه یکتای کار</param> 
        ///<param name="timestamp">برچسپ زمان</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                     ResponseFormat = WebMessageFormat.Json,
                     BodyStyle = WebMessageBodyStyle.Wrapped,
                        Method = "PUT")]
        [MethodID(405)]
        Result SetEmployeeGroup(byte[] token,int employeeID,byte[] timestamp , List<int> groupIDs);

        /// <summary>
        /// SetEmployeeGroup takes a list of group IDs, so more than one group ID can be sent in one
        /// call, together with the same byte[] timestamp parameter that SetEmployeeStatus uses.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetEmployeeGroup(byte[] token, int employeeID, byte[] timestamp, List<int> groupIDs, AsyncCallback callback, object asyncState);
        Result EndSetEmployeeGroup(IAsyncResult result);
        #endregion

        #region GetIdentificationFromTerminal
        /// <summary>
        /// GetIdentificationFromTerminal addresses one device and one employee code. The fingerID
        /// is a byte, so only 0 through 255 can be sent, and a JSON number outside that range fails
        /// to bind. The identype is a non-nullable enum written as its number, and stateData is
        /// passed as opaque bytes.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                      ResponseFormat = WebMessageFormat.Json,
                      BodyStyle = WebMessageBodyStyle.Wrapped,
                         Method = "PUT")]
        [MethodID(406)]
        Result GetIdentificationFromTerminal(byte[] token, int deviceID,long employeeCode, byte fingerID, byte[] stateData, DeviceIdentificationType identype,out TerminalIdentificationInfo identificationInfo);

        /// <summary>
        /// The Begin form takes the same six inputs, and the TerminalIdentificationInfo is read
        /// from EndGetIdentificationFromTerminal.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetIdentificationFromTerminal(byte[] token, int deviceID, long employeeCode, byte fingerID, byte[] stateData, DeviceIdentificationType identype, AsyncCallback callback, object asyncState);
        Result EndGetIdentificationFromTerminal(out TerminalIdentificationInfo identificationInfo, IAsyncResult result);
        #endregion

        #region GetDeviceByCategory
        /// <summary>
        /// GetDeviceByCategory needs a category ID and takes an optional identification type,
        /// returning the devices as a list.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                      ResponseFormat = WebMessageFormat.Json,
                      BodyStyle = WebMessageBodyStyle.Wrapped,
                         Method = "PUT")]
        [MethodID(407)]
        Result GetDeviceByCategory(byte[] token, int categoryID, DeviceIdentificationType? identificationType, out List<Device> devices);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceByCategory(byte[] token, int categoryID, DeviceIdentificationType? identificationType, AsyncCallback callback, object asyncState);
        Result EndGetDeviceByCategory(out List<Device> devices, IAsyncResult result);
        #endregion
        
        #region GetEmployeeExtraPropartySchema
        /// <summary>
        /// GetEmployeeExtraPropartySchema takes only a culture string besides the token and returns
        /// a list of SettingInfo. The reply key is "extraProparty", spelled as the parameter is.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(1)]
        Result GetEmployeeExtraPropartySchema(byte[] token,string culture, out List<SettingInfo> extraProparty);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetEmployeeExtraPropartySchema(byte[] token, string culture, AsyncCallback callback, object asyncState);
        Result EndGetEmployeeExtraPropartySchema(out List<SettingInfo> extraProparty, IAsyncResult result);
        #endregion

        #region GetEmployeeIdentifications
        /// <summary>
        /// GetSupportedIdentifications takes only the token and returns a list of
        /// IdentificationInfo items.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                      ResponseFormat = WebMessageFormat.Json,
                      BodyStyle = WebMessageBodyStyle.Wrapped,
                         Method = "PUT")]
        [MethodID(406)]
        Result GetSupportedIdentifications(byte[] token, out List<IdentificationInfo> identificationInfo);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetSupportedIdentifications(byte[] token, AsyncCallback callback, object asyncState);
        Result EndGetSupportedIdentifications(out List<IdentificationInfo> identificationInfo, IAsyncResult result);
        #endregion
        
        ////Operator methods
        #region Get Operators
         ///<summary>
         ///این دستور جهت دریافت لیست اپراتورها از سرور استفاده می شود
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="id">شماره شناسه یکتای اپراتور</param> 
        ///<param name="firstName">نام اپراتور</param> 
        ///<param name="lastName">نام خانوادگی اپراتور</param> 
        ///<param name="isActive">فعال یا غیرفعال بودن اپراتور</param> 
        ///<param name="operators">لیست اپراتورها</param>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(500)]
        Result GetOperators(byte[] token, int? id, string firstName, string lastName, bool? isActive,bool? isLocked,int? groupID, out List<Operator> operators);


        /// <summary>
        /// GetOperators filters by optional id, names, group and the two bool? flags isActive and
        /// isLocked. Each flag can be true, false or null, so a request can send null for a flag as
        /// well as a value.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetOperators(byte[] token, int? id, string firstName, string lastName, bool? isActive, bool? isLocked, int? groupID, AsyncCallback callback, object asyncState);
        Result EndGetOperators(out List<Operator> operators, IAsyncResult result);
        #endregion
        
        #region AddOperator
         ///<summary>
         ///این دستور جهت افزودن اپراتور جدید به سرور استفاده می شود
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="opr">اپراتور جدید</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(501)]
        Result AddOperator(byte[] token, ref Operator opr);

        /// <summary>
        /// AddOperator passes the operator by ref; the operator returned in the reply replaces the
        /// caller's variable when EndAddOperator or the synchronous call completes.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddOperator(byte[] token, ref Operator opr, AsyncCallback callback, object asyncState); 
        Result EndAddOperator(ref Operator opr, IAsyncResult result);

        #endregion
        #region EditOperator
         ///<summary>
         ///این دستور جهت ویرایش یک اپراتور استفاده می شود
        ///</summary>
        ///<param name="token">توکن</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(502)]
        Result EditOperator(byte[] token, Operator originalOperator, Operator newOperator);

        /// <summary>
        /// EditOperator sends originalOperator and newOperator together, in the same shape as the
        /// other edit operations.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditOperator(byte[] token, Operator originalOperator, Operator newOperator, AsyncCallback callback, object asyncState);
        Result EndEditOperator(IAsyncResult result);
        #endregion

        #region Remove Operator
        ///<summary>
        ///این دستور جهت حذف یک اپراتور استفاده می شود
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="opr">اپراتور</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(503)]
        Result RemoveOperator(byte[] token, Operator opr);

        /// <summary>
        /// RemoveOperator sends the full Operator object rather than an ID.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveOperator(byte[] token, Operator opr, AsyncCallback callback, object asyncState);
        Result EndRemoveOperator(IAsyncResult result);
        #endregion

        #region ResetPassword
        ///<summary>
        ///این دستور جهت ویرایش پسورد یک کاربر آز سمت اپراتور به کار می رود
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="operatorID">شماره شناسه یکتای اپراتور که باید پسوردش عوض شود</param> 
        ///<param name="timestamp">برچسپ زمان</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(504)]
        Result ResetPassword(byte[] token, int operatorID, byte[] timestamp);

        /// <summary>
        /// ResetPassword identifies the operator by ID and sends the timestamp bytes. It returns no
        /// data beyond the Result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginResetPassword(byte[] token, int operatorID, byte[] timestamp, AsyncCallback callback, object asyncState);
        Result EndResetPassword(IAsyncResult result);
        #endregion

        #region GetOperatorStatus
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(5051)]
        Result GetOperatorStatus(byte[] token, int operatorID, out bool isActive);

        /// <summary>
        /// GetOperatorStatus returns a single bool through isActive, matching GetEmployeeStatus in
        /// shape.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetOperatorStatus(byte[] token, int operatorID, AsyncCallback callback, object asyncState);
        Result EndGetOperatorStatus(out bool isActive, IAsyncResult result);
        #endregion

        #region SetOperatorStatus

        ///<summary>
        ///این دستور جهت فعال/غیر فعال کردن اپراتور استفاده می شود
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="operatorID">شماره شناسه یکتای اپراتور</param> 
        ///<param name="timestamp">برچسپ زمان</param> 
        ///<param name="isActive">فعال / غیر فعال</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(5052)]
        Result SetOperatorStatus(byte[] token, int operatorID, byte[] timestamp, bool isActive);


        /// <summary>
        /// SetOperatorStatus mirrors SetEmployeeStatus: an ID, a byte[] timestamp and the new bool.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetOperatorStatus(byte[] token, int operatorID, byte[] timestamp, bool isActive, AsyncCallback callback, object asyncState);
        Result EndSetOperatorStatus(IAsyncResult result);
        #endregion

        #region Unlock Operator
        ///<summary>
        ///این دستور جهت فعال سازی مجدد یک اپراتور استفاده می شود
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="operatorID">شماره شناسه یکتای اپراتور</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(506)]
        Result UnlockOperator(byte[] token, int operatorID);


        /// <summary>
        /// UnlockOperator needs only the operator ID, with no timestamp, unlike the status and
        /// password operations.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUnlockOperator(byte[] token, int operatorID, AsyncCallback callback, object asyncState);
        Result EndUnlockOperator(IAsyncResult result);
        #endregion

        #region Clear Service Log
        ///<summary>
        ///این دستور جهت پاک کردن لاگ سرویس استفاده می شود
        ///</summary>
        ///<param name="token">توکن</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(507)]
        Result ClearServiceLog(byte[] token);

        /// <summary>
        /// ClearServiceLog takes only the token and returns only a Result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginClearServiceLog(byte[] token, AsyncCallback callback, object asyncState);
        Result EndClearServiceLog(IAsyncResult result);
        #endregion

        #region ChangePassword

        ///<summary>
        ///این دستور برای تغییر پسورد یک اپراتور استفاده می شود
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="operatorID">شماره شناسه یکتای اپراتور</param> 
        ///<param name="oldPassword">پسورد قدیمی</param> 
        ///<param name="newPassword">پسورد جدید</param> 
        ///<param name="timestamp">برچسپ زمان</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(508)]
        Result ChangePassword(byte[] token, int operatorID, string oldPassword, string newPassword, byte[] timestamp);


        /// <summary>
        /// ChangePassword sends the old and new passwords as JSON strings in the request body,
        /// together with the operator ID and the timestamp bytes.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginChangePassword(byte[] token, int operatorID, string oldPassword, string newPassword, byte[] timestamp, AsyncCallback callback, object asyncState);
        Result EndChangePassword(IAsyncResult result);
        #endregion
        
        #region GetLogList

        ///<summary>
        ///این دستور لیست لاگ ها را بین تاریخ های مشخص به دست می آورد
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="userID">شماره شناسه یکتای اپراتور</param> 
        ///<param name="entityID">شماره شناسه موجودیت</param> 
        ///<param name="actionID">شماره شناسه عملیات</param> 
        ///<param name="startDate">تاریخ شروع</param> 
        ///<param name="endDate">تاریخ پایان</param> 
        ///<param name="description">توضیحات</param> 
        ///<param name="logs">لیست لاگ ها</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                     ResponseFormat = WebMessageFormat.Json,
                     BodyStyle = WebMessageBodyStyle.Wrapped,
                        Method = "PUT")]
        [MethodID(509)]
        Result GetLogList(byte[] token, int? userID, int? entityID, int? actionID, DateTime? startDate, DateTime? endDate, string description, out List<Log> logs);

        /// <summary>
        /// GetLogList combines optional user, entity and action IDs, an optional date range and a
        /// description string into one query and returns the matching Log entries in a single list,
        /// with no paging.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetLogList(byte[] token, int? userID, int? entityID, int? actionID, DateTime? startDate, DateTime? endDate, string description, AsyncCallback callback, object asyncState);
        Result EndGetLogList(out List<Log> logs, IAsyncResult result);

        #endregion

        // Service Methods
        #region Get Setting
        ///<summary>
        ///این دستور تنظیمات کلی سیستم را باز می گرداند
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="setting">تنظیمات</param>  
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(601)]
        Result GetSetting(byte[] token, out Setting setting);
        /// <summary>
        /// GetSetting, SetSetting and ResetSetting all exchange the same Setting type. A value read
        /// here can be edited and passed to SetSetting.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetSetting(byte[] token, AsyncCallback callback, object asyncState);
        Result EndGetSetting(out Setting setting, IAsyncResult result);

        #endregion
        #region Set Setting
        ///<summary>
        ///این دستور تنظیمات کلی سیستم را ثبت می کند
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="setting">تنظیمات</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(602)]
        Result SetSetting(byte[] token, Setting setting);

        /// <summary>
        /// SetSetting sends the whole Setting object and returns only a Result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetSetting(byte[] token, Setting setting, AsyncCallback callback, object asyncState);
        Result EndSetSetting(IAsyncResult result);
        #endregion
        #region Reset Setting

        ///<summary>
        ///این دستور تنظیمات کلی سیستم را باز می گرداند
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="setting">تنظیمات</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(603)]
        Result ResetSetting(byte[] token, out Setting setting);

        /// <summary>
        /// ResetSetting takes no setting from the caller yet returns one through its out parameter,
        /// so the caller learns the resulting values from the same call.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginResetSetting(byte[] token, AsyncCallback callback, object asyncState);
        Result EndResetSetting(out Setting setting, IAsyncResult result);

        #endregion

        #region  CardPattern

        ///<summary>
        ///این دستور تنظیمات کلی الگوی کارت را باز می گرداند
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="cardPattern">ی الگوی کارت</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(604)]
        Result GetCardPattern(byte[] token, out CardPattern cardPattern);
        /// <summary>
        /// GetCardPattern and SetCardPattern exchange one CardPattern object with no further
        /// parameters besides the token.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetCardPattern(byte[] token, AsyncCallback callback, object asyncState);
        Result EndGetCardPattern(out CardPattern cardPattern, IAsyncResult result);

        #endregion

        #region Set CardPattern

        ///<summary>
        ///این دستور الگوی کارت را ثبت می کند
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="cardPattern">الگوی کارت</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(605)]
        Result SetCardPattern(byte[] token, CardPattern cardPattern);

        /// <summary>
        /// SetCardPattern sends the complete CardPattern and returns only a Result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetCardPattern(byte[] token, CardPattern cardPattern, AsyncCallback callback, object asyncState);
        Result EndSetCardPattern(IAsyncResult result);

        #endregion

        #region  TransferTemplate

        ///<summary>
        ///این دستور تنظیمات الگو های انتقال را باز می گرداند
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="TransferTemplates">الگو های انتقال</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(606)]
        Result GetTransferTemplates(byte[] token, out List<TransfferTemplate> TransferTemplates);
        /// <summary>
        /// GetTransferTemplates returns the whole list of TransfferTemplate items, and
        /// SetTransferTemplates accepts a full list of that same type. RetransferTraffics also
        /// takes this type.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetTransferTemplates(byte[] token, AsyncCallback callback, object asyncState);
        Result EndGetTransferTemplates(out List<TransfferTemplate> TransferTemplates, IAsyncResult result);

        #endregion

        #region Set TransferTemplates

        ///<summary>
        ///این دستور الگو های انتقال را ثبت می کند
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="TransferTemplates">الگو های انتقال</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(607)]
        Result SetTransferTemplates(byte[] token, List<TransfferTemplate> TransferTemplates);

        /// <summary>
        /// SetTransferTemplates sends the entire list in one request, under the key
        /// "TransferTemplates" with a capital T.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetTransferTemplates(byte[] token, List<TransfferTemplate> TransferTemplates, AsyncCallback callback, object asyncState);
        Result EndSetTransferTemplates(IAsyncResult result);

        #endregion
        
        #region  Callback
        #region GetCallbacks
        ///<summary>
        ///این دستور جهت دریافت کوله بک های موجود در سامانه است
        ///</summary>
        ///<param name="token">توکن</param>
        ///<param name="applicationID">شماره شناسه برنامه</param>
        ///<param name="callbackInfos">نتیجه عملیات</param>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(700)]
        Result GetCallbacks(byte[] token, int? applicationID,out List<CallbackInfo> callbackInfos);
        /// <summary>
        /// GetCallbacks takes an optional application ID and returns a list of CallbackInfo items.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetCallbacks(byte[] token, int? applicationID, AsyncCallback callback, object asyncState);
        Result EndGetCallbacks(out List<CallbackInfo> callbackInfos, IAsyncResult result);
        #endregion
        #region  AddCallback
        /// <summary>
        /// The synchronous AddCallback names its ref parameter callback, so its JSON key is
        /// "callback".
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(701)]
        Result AddCallback(byte[] token, ref CallbackInfo callback);
        /// <summary>
        /// On the Begin form the same ref parameter is named callbackInfo, because the name
        /// callback is already taken by the AsyncCallback parameter that the pattern requires.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddCallback(byte[] token, ref CallbackInfo callbackInfo, AsyncCallback callback, object asyncState);
        /// <summary>
        /// EndAddCallback returns the CallbackInfo by ref under the same callbackInfo name used by
        /// the Begin form.
        /// </summary>
        Result EndAddCallback(ref CallbackInfo callbackInfo, IAsyncResult result);
        #endregion
        /// <summary>
        /// EditCallback sends the original and new CallbackInfo together, like the other edit
        /// operations.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(702)]
        Result EditCallback(byte[] token, CallbackInfo originalCallback, CallbackInfo newCallback);
        /// <summary>
        /// The Begin form carries both callback versions, and EndEditCallback returns only the
        /// Result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditCallback(byte[] token, CallbackInfo originalCallback, CallbackInfo newCallback, AsyncCallback callback, object asyncState);
        Result EndEditCallback(IAsyncResult result);
        /// <summary>
        /// RemoveCallback sends the full CallbackInfo under the key "callback".
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(703)]
        Result RemoveCallback(byte[] token, CallbackInfo callback);
        /// <summary>
        /// On the Begin form the CallbackInfo parameter is named callbackInfo, for the same reason
        /// as in BeginAddCallback.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveCallback(byte[] token, CallbackInfo callbackInfo, AsyncCallback callback, object asyncState);
        Result EndRemoveCallback(IAsyncResult result);
        /// <summary>
        /// ChangeStatusCallback works by application ID and a bool rather than by a CallbackInfo
        /// object.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(10001)]
        Result ChangeStatusCallback(byte[] token, int applicationID,bool status);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginChangeStatusCallback(byte[] token, int applicationID,bool status, AsyncCallback callback, object asyncState);
        Result EndChangeStatusCallback(IAsyncResult result);
        #endregion
        // Backup
        #region GetAll
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(800)]
        Result GetBackups(byte[] token, out List<string> fileName);
        /// <summary>
        /// GetBackups returns the available backups as a list of file-name strings. Those names are
        /// what RemoveBackup, RestoreBackup and GetBackupBinary take as fileName.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetBackups(byte[] token, AsyncCallback callback, object asyncState);
        Result EndGetBackups(out List<string> fileName, IAsyncResult result);
        #endregion
        // backup
        #region Add
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(801)]
        Result GetInternalBackup(byte[] token);
        /// <summary>
        /// GetInternalBackup takes only the token and returns only a Result, with no file name or
        /// data in the reply.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetInternalBackup(byte[] token, AsyncCallback callback, object asyncState);
        Result EndGetInternalBackup(IAsyncResult result);
        #endregion
        #region Remove
        /// <summary>
        /// RemoveBackup identifies the backup by a file-name string, which can be taken from the
        /// GetBackups list.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(802)]
        Result RemoveBackup(byte[] token, string fileName);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveBackup(byte[] token, string fileName, AsyncCallback callback, object asyncState);
        Result EndRemoveBackup(IAsyncResult result);
        #endregion
        #region Restore
        /// <summary>
        /// RestoreBackup takes the same kind of file name as RemoveBackup.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(803)]
        Result RestoreBackup(byte[] token, string fileName);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRestoreBackup(byte[] token, string fileName, AsyncCallback callback, object asyncState);
        Result EndRestoreBackup(IAsyncResult result);
        #endregion
        #region Get
        /// <summary>
        /// GetBackup returns the backup as one byte[] in a single reply. Being a JSON number array,
        /// the reply is several times larger than the backup itself.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(804)]
        Result GetBackup(byte[] token, out byte[] backup);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetBackup(byte[] token, AsyncCallback callback, object asyncState);
        Result EndGetBackup(out byte[] backup, IAsyncResult result);
        #endregion
        #region GetBinary
        /// <summary>
        /// GetBackupBinary returns the bytes of the backup named by fileName, in the same
        /// single-reply form as GetBackup.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(805)]
        Result GetBackupBinary(byte[] token, string fileName, out byte[] backup);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetBackupBinary(byte[] token, string fileName, AsyncCallback callback, object asyncState);
        Result EndGetBackupBinary(out byte[] backup, IAsyncResult result);
        #endregion

        // Traffic Methods
        #region Get Traffic Logs

        ///<summary>
        ///این دستور باعث به دست آمدن کارت های خوانده شده بین تاریخ های مشخص می شود
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="employeeCode">کد کارمند</param> 
        ///<param name="deviceID">شناسه دستگاه</param> 
        ///<param name="startDate">تاریخ شروع</param> 
        ///<param name="endDate">تاریخ پایان</param> 
        ///<param name="onlyNonTransferredTraffic">فقط اطلاعات انتقال نیافته</param> 
        ///<param name="isValid">معتبر باشند</param> 
        ///<param name="trafficLogs">لیست کارت ها</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1000)]
        Result GetTrafficLogs(byte[] token, int? deviceID, long? employeeCode, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid,int pageNumber, out List<Traffic> trafficLogs,out int totalLogs,out bool IsLastPage);


        /// <summary>
        /// GetTrafficLogs combines optional device, employee code, date range and validity filters
        /// with a required onlyNonTransferredTraffic flag and a page number. It returns one page
        /// with totalLogs and a last-page flag, so callers request pages until that flag is true.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetTrafficLogs(byte[] token, int? deviceID, long? employeeCode, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber, AsyncCallback callback, object asyncState); 
        /// <summary>
        /// The End method names its last-page output isLastPage, while the synchronous method names
        /// it IsLastPage. The order trafficLogs, totalLogs, last-page flag is the same in both.
        /// </summary>
        Result EndGetTrafficLogs(out List<Traffic> trafficLogs, out int totalLogs, out bool isLastPage, IAsyncResult result);

        #endregion
        #region Remove Traffic Logs
        ///<summary>
        ///این دستور عملیات حذف کارت های بین دو تاریخ مشخص را باز می کند
        ///</summary>
        ///<param name="token">توکن</param> 
        ///<param name="employeeCode">کد کارمند صاحب کارت</param> 
        ///<param name="deviceID">شناسه دستگاهی که کارت را خوانده</param> 
        ///<param name="from">تاریخ شروع حدف کارت</param> 
        ///<param name="to">تاریخ پایان حذف کارت</param> 
        ///<param name="isValid">کارت های معتبر</param>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1001)]
        Result RemoveTrafficLogs(byte[] token, int? deviceID, long? employeeCode, DateTime? from, DateTime? to, bool? isValid);


        /// <summary>
        /// RemoveTrafficLogs takes the same kind of optional filters as GetTrafficLogs but without
        /// paging, and returns only a Result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveTrafficLogs(byte[] token, int? deviceID, long? employeeCode, DateTime? from, DateTime? to, bool? isValid, AsyncCallback callback, object asyncState); 
        Result EndRemoveTrafficLogs(IAsyncResult result);
        #endregion
        #region Convert File To Traffic
        /// <summary>
        /// ConvertFileTraffic takes file data in parts, with maxPart and part marking each chunk's
        /// place, and each call returns a list of Traffic items. As with UploadFirmware, every
        /// chunk is a separate request.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1400)]
        Result ConvertFileTraffic(byte[] token,byte[] fileData,int maxPart, int part, int deviceID, out List<Traffic> traffics);

        /// <summary>
        /// Each chunk's asynchronous call needs its own EndConvertFileTraffic to collect that
        /// call's Traffic list.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginConvertFileTraffic(byte[] token, byte[] fileData, int maxPart, int part,int deviceID, AsyncCallback callback, object asyncState);
        Result EndConvertFileTraffic(out List<Traffic> traffics,IAsyncResult result);
        #endregion

        #region ImportTraffics
        /// <summary>
        /// ImportTraffics returns an overall Result plus a list of Result objects in results, so
        /// one call reports an overall Result together with a list of per-item Results.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1401)]
        Result ImportTraffics(byte[] token, List<Traffic> traffics, out List<Result> results);

        /// <summary>
        /// The Begin form sends the whole Traffic list, and the list of Result objects is read from
        /// EndImportTraffics.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginImportTraffics(byte[] token, List<Traffic> traffics, AsyncCallback callback, object asyncState);
        Result EndImportTraffics(out  List<Result> results, IAsyncResult result);
        #endregion

        #region GetTransferTraffic 
        /// <summary>
        /// RetransferTraffics takes an optional date range, the onlyNonTransferredTraffic flag and
        /// the transfer templates to use, all in one request.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1304)]
        Result RetransferTraffics(byte[] token, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic,List<TransfferTemplate> templates);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRetransferTraffics(byte[] token, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, List<TransfferTemplate> templates, AsyncCallback callback, object asyncState);
        Result EndRetransferTraffics(IAsyncResult result);
        #endregion

        #region Get Database Version
        /// <summary>
        /// GetDatabaseVersion names its first parameter Token with a capital T, so its request key
        /// is "Token", unlike the "token" key of most operations.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetDatabaseVersion(byte[] Token, out string version);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDatabaseVersion(byte[] Token, AsyncCallback callback, object asyncState);
        Result EndGetDatabaseVersion(out string version, IAsyncResult result);
  
        #endregion
        #region Get Version
        /// <summary>
        /// GetServiceVersion shares that "Token" key and returns the version as a plain string.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetServiceVersion(byte[] Token, out string version);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetServiceVersion(byte[] Token, AsyncCallback callback, object asyncState);
        Result EndGetServiceVersion(out string version, IAsyncResult result);
        #endregion

        #region License
        /// <summary>
        /// GetLicenseInfos takes only the token and returns a list of LicenseInfo items.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetLicenseInfos(byte[] token,out List<LicenseInfo> licenseInfos);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetLicenseInfos(byte[] token, AsyncCallback callback, object asyncState);
        Result EndGetLicenseInfos(out  List<LicenseInfo> licenseInfos, IAsyncResult result);
        #endregion
        #region Update
        /// <summary>
        /// CheckUpdateUI takes no token at all and returns the list of UpdateFileUI items, which
        /// are the descriptors GetUpdateUI expects.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result CheckUpdateUI(out List<UpdateFileUI> files);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCheckUpdateUI(AsyncCallback callback, object asyncState);
        Result EndCheckUpdateUI(out List<UpdateFileUI> files, IAsyncResult result);

        /// <summary>
        /// GetUpdateUI also needs no token. It returns one part of the file named by an
        /// UpdateFileUI together with IsLastPart, so a whole file is read by requesting successive
        /// parts until IsLastPart comes back true.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetUpdateUI(UpdateFileUI fileUI, int part, out byte[] file, out bool IsLastPart);
        /// <summary>
        /// Every part is a separate asynchronous call, and each needs its own EndGetUpdateUI.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetUpdateUI(UpdateFileUI fileUI, int part, AsyncCallback callback, object asyncState);
        Result EndGetUpdateUI(out byte[] file, out bool IsLastPart, IAsyncResult result);
        #endregion
        /// <summary>
        /// Default is a GET with the wildcard UriTemplate "*", so it answers GET requests whose
        /// path no more specific template matches. It returns a raw Stream, which WCF writes as the
        /// response body instead of serializing it to JSON. It is the one operation with no
        /// asynchronous pair.
        /// </summary>
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Wrapped,
         UriTemplate = "*")]
        Stream Default();

        #region GetFile
        #region HtmlPage
        /// <summary>
        /// HtmlPage is a GET without a UriTemplate, so WCF takes filename and type from the query
        /// string, for example HtmlPage?filename=a&amp;type=b. The returned Stream becomes the raw
        /// response body.
        /// </summary>
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Wrapped)]
        Stream HtmlPage(string filename, string type);
        /// <summary>
        /// BeginHtmlPage is the asynchronous form and also produces a Stream, through EndHtmlPage.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginHtmlPage(string filename, string type, AsyncCallback callback, object asyncState);
        /// <summary>
        /// EndHtmlPage returns the Stream directly rather than a Result, unlike the End methods of
        /// the JSON operations.
        /// </summary>
        Stream EndHtmlPage(IAsyncResult result);
        #endregion
        #endregion

        #region  ExecuteDeviceExtraCommand
        /// <summary>
        /// ClearLogs works on one device by ID and returns only a Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(370)]
        Result ClearLogs(byte[] token,int deviceID);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginClearLogs(byte[] token, int deviceID, AsyncCallback callback, object asyncState);
        Result EndClearLogs(IAsyncResult result);
        #endregion
        #region  ExecuteDeviceExtraCommand
        /// <summary>
        /// ExecuteDeviceExtraCommands passes a command name and an input string to one device and
        /// returns an output string. Both travel as plain JSON strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(345)]
        Result ExecuteDeviceExtraCommands(byte[] token,int deviceID, string name, string inputData,out string outputData);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginExecuteDeviceExtraCommands(byte[] token,int deviceID, string name, string inputData, AsyncCallback callback, object asyncState);
        Result EndExecuteDeviceExtraCommands(out string outputData, IAsyncResult result);
        #endregion

        #region Traffic  Type
        #region GetTraffic Type Mappings
        /// <summary>
        /// GetTrafficTypeMapping returns the TrafficTypeMapping list for a device type rather than
        /// for a single device.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(350)]
        Result GetTrafficTypeMapping(byte[] token,int deviceTypeID, out List<TrafficTypeMapping> mappingTrafficType);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetTrafficTypeMapping(byte[] token, int deviceTypeID, AsyncCallback callback, object asyncState);
        Result EndGetTrafficTypeMapping(out List<TrafficTypeMapping> mappingTrafficType, IAsyncResult result);
        #endregion
        #region Set TraffiType Mapping
        /// <summary>
        /// SetTrafficTypeMapping sends the original mapping list and the new list together. The
        /// first list's JSON key is "orginalMappingTypes", spelled as the parameter is.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(355)]
        Result SetTrafficTypeMapping(byte[] token,int deviceTypeID, List<TrafficTypeMapping> orginalMappingTypes, List<TrafficTypeMapping> newMappingTypes);


        /// <summary>
        /// The Begin form takes both lists, and EndSetTrafficTypeMapping returns only the Result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetTrafficTypeMapping(byte[] token, int deviceTypeID, List<TrafficTypeMapping> orginalMappingTypes, List<TrafficTypeMapping> newMappingTypes, AsyncCallback callback, object asyncState);
        Result EndSetTrafficTypeMapping(IAsyncResult result);
       
        #endregion
        #endregion

        #region DisplayMessage
        /// <summary>
        /// DisplayMessage sends one string to one device and returns only a Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(375)]
        Result DisplayMessage(byte[] token,int deviceID,string message);
        
        
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginDisplayMessage(byte[] token, int deviceID, string message, AsyncCallback callback, object asyncState);
        Result EndDisplayMessage(IAsyncResult result);
        #endregion
        #region RestartSerivce
        /// <summary>
        /// RestartService takes only the token and returns only a Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(430)]
        Result RestartService(byte[] token);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRestartService(byte[] token, AsyncCallback callback, object asyncState);
        Result EndRestartService(IAsyncResult result);
        #endregion
        #region CheckDateTimeConflict
        /// <summary>
        /// CheckDateTimeConflict takes only the token and returns a single DateTimeConflict object.
        /// It has no MethodID attribute.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result CheckDateTimeConflict(byte[] token, out DateTimeConflict dateTimeConflict);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCheckDateTimeConflict(byte[] token, AsyncCallback callback, object asyncState);
        Result EndCheckDateTimeConflict(out DateTimeConflict dateTimeConflict, IAsyncResult result);
        #endregion

        #region GetActiveUsers

        ///<summary>
        ///این دستور کاربران آنلاین را باز می گرداند
        ///</summary>
        ///<param name="Token">شماره توکن</param>
        ///<param name="users">کاربران آنلاین</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(0)]
        Result GetActiveUsers(byte[] Token, out Operator[] users);
        /// <summary>
        /// GetActiveUsers returns an Operator array rather than a List. Both appear as JSON arrays,
        /// so the wire shape is the same. Its first parameter is named Token with a capital T.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetActiveUsers(byte[] Token, AsyncCallback callback, object asyncState);
        Result EndGetActiveUsers(out Operator[] users, IAsyncResult result);
        #endregion

        #region EmployeeAuthentication
        ///<summary>
        ///این دستور برای اعتبار سنجی کاربر استفاده میشود
        ///</summary>
        ///<param name="userName"> نام کاربری</param>
        ///<param name="password">رمز عبور</param>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result EmployeeAuthentication(string userName, string password, out byte[] token);

        /// <summary>
        /// EmployeeAuthentication needs no token. It takes a user name and password and returns a
        /// byte[] token through its out parameter, which is the shape of token the employee
        /// authentication operations take.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEmployeeAuthentication(string userName, string password, AsyncCallback callback, object asyncState);
        Result EndEmployeeAuthentication(out byte[] token, IAsyncResult result);
        #endregion

        #region GetEmployeeAuthenticationInfo
        ///<summary>
        ///این دستور برای دریافت اطلاعات یک کارمند استفاده می شود
        ///</summary>
        ///<param name="employeeID">شناسه کارمند</param>
        ///<param name="employeeExtraInfo">اطلاعات یک کارمند</param>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1443)]
        Result GetEmployeeAuthenticationInfo(byte[] token, int employeeID, out EmployeeExtraInfo employeeExtraInfo);
        /// <summary>
        /// GetEmployeeAuthenticationInfo returns one EmployeeExtraInfo for an employee ID.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetEmployeeAuthenticationInfo(byte[] token, int employeeID, AsyncCallback callback, object asyncState);
        Result EndGetEmployeeAuthenticationInfo(out EmployeeExtraInfo employeeExtraInfo, IAsyncResult result);
        #endregion

        #region SetEmployeeAuthenticationInfo
        /// <summary>
        /// SetEmployeeAuthenticationInfo takes the new employeeExtraInfo first and
        /// originalEmployeeExtraInfo second, the reverse of the original-then-new order used by the
        /// other edit operations. Its positional arguments must follow this order, though the JSON
        /// keys are named.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1444)]
        Result SetEmployeeAuthenticationInfo(byte[] token, EmployeeExtraInfo employeeExtraInfo, EmployeeExtraInfo originalEmployeeExtraInfo);
        /// <summary>
        /// The asynchronous form keeps the same new-then-original order.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetEmployeeAuthenticationInfo(byte[] token, EmployeeExtraInfo employeeExtraInfo, EmployeeExtraInfo originalEmployeeExtraInfo, AsyncCallback callback, object asyncState);
        Result EndSetEmployeeAuthenticationInfo(IAsyncResult result);
        #endregion

        #region RemoveEmployeeAuthenticationInfo

        ///<summary>
        ///این دستور برای حذف حسابحای کاربری یک کارمند استفاده می شود
        ///</summary>
        ///<param name="token">شماره توکن</param> 
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1445)]
        Result RemoveEmployeeAuthenticationInfo(byte[] token, EmployeeExtraInfo employeeExtraInfo);
        /// <summary>
        /// RemoveEmployeeAuthenticationInfo sends a whole EmployeeExtraInfo object rather than an
        /// ID.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveEmployeeAuthenticationInfo(byte[] token, EmployeeExtraInfo employeeExtraInfo, AsyncCallback callback, object asyncState);
        Result EndRemoveEmployeeAuthenticationInfo(IAsyncResult result);
        #endregion

        #region UnLockEmployee
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1446)]
        Result UnlockEmployee(byte[] token, int employeeID);
        /// <summary>
        /// UnlockEmployee needs only the employee ID, like UnlockOperator needs only the operator
        /// ID.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUnlockEmployee(byte[] token, int employeeID, AsyncCallback callback, object asyncState);
        Result EndUnlockEmployee(IAsyncResult result);
        #endregion

        #region GetSupportedIdentificationTypes
        /// <summary>
        /// GetSupportedIdentificationTypes returns a list of DeviceIdentificationType values for a
        /// device type. Each value arrives as its enum number.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetSupportedIdentificationTypes(byte[] token,int deviceTypeID, out List<DeviceIdentificationType> types);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetSupportedIdentificationTypes(byte[] token, int deviceTypeID, AsyncCallback callback, object asyncState);
        Result EndGetSupportedIdentificationTypes(out List<DeviceIdentificationType> types,IAsyncResult result);
        #endregion

        #region GetCustomTrafficTypes 
        /// <summary>
        /// GetCustomTrafficTypes returns plain int IDs for a device type, while
        /// GetSupportedStandardTrafficTypes returns TrafficType values.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetCustomTrafficTypes(byte[] token,int deviceTypeID, out List<int> customIDs);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetCustomTrafficTypes(byte[] token, int deviceTypeID, AsyncCallback callback, object asyncState);
        Result EndGetCustomTrafficTypes(out List<int> customIDs, IAsyncResult result);
        #endregion

        #region GetStandardTrafficTypes 
        /// <summary>
        /// GetSupportedStandardTrafficTypes works per device type and returns TrafficType values.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetSupportedStandardTrafficTypes(byte[] token,int deviceTypeID, out List<TrafficType> trafficTypes);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetSupportedStandardTrafficTypes(byte[] token, int deviceTypeID, AsyncCallback callback, object asyncState);
        Result EndGetSupportedStandardTrafficTypes(out List<TrafficType> trafficTypes,IAsyncResult result);
        #endregion

        #region Employee
        #region LoginEmployee
        /// <summary>
        /// LoginEmployee takes an employee code, a password and a culture instead of a token and
        /// returns the Employee. Unlike Login, its signature includes no out token.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result LoginEmployee(long employeecode, string password, string culture, out Employee employee);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginLoginEmployee(long employeecode, string password, string culture,  AsyncCallback callback, object asyncState); 
        Result EndLoginEmployee(out Employee employee, IAsyncResult result);
        #endregion
        #region GetEmployeeTrafficLogs
        /// <summary>
        /// GetEmployeeTrafficLogs takes the employee code and password on every call instead of a
        /// token. Apart from that it mirrors GetTrafficLogs, with a fixed employee code, optional
        /// filters, a page number and the same three outputs.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetEmployeeTrafficLogs(long employeeCode, string password, int? deviceID, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber, out List<Traffic> trafficLogs, out int totalLogs, out bool IsLastPage);


        /// <summary>
        /// The credentials are sent again with each asynchronous page request, because no token is
        /// exchanged.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetEmployeeTrafficLogs(long employeeCode, string password, int? deviceID, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber, AsyncCallback callback, object asyncState);
        Result EndGetEmployeeTrafficLogs(out List<Traffic> trafficLogs, out int totalLogs, out bool IsLastPage, IAsyncResult result);
        #endregion

        #endregion
        #region GroupHierachy
        /// <summary>
        /// GetGroupHierarchy takes one group ID and returns a list of group IDs. The input is a
        /// plain int and must always be sent.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(115)]
        Result GetGroupHierarchy(byte[] token,int groupID, out List<int> groupIDs);

        /// <summary>
        /// The Begin form sends the single group ID, and the ID list is read from
        /// EndGetGroupHierarchy.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetGroupHierarchy(byte[] token, int groupID, AsyncCallback callback, object asyncState);
        Result EndGetGroupHierarchy(out List<int> groupIDs, IAsyncResult result);


        #endregion

    }
}
