// The server-side form of 045's IClientSocket: the same contract name, namespace, operations,
// Web attributes and MethodIDs, with only the synchronous operations (the Begin/End pairs are the
// client's shape of the same operations). ClientSocketService implements this one.
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Minolin.DeviceConsole.Service
{
    /// <summary>
    /// Each operation here uses WCF's web programming model. WebInvoke with Method "PUT" and no
    /// UriTemplate maps an operation to a URI segment equal to its name. With the Wrapped JSON body
    /// style, the request is one JSON object whose member names are the C# parameter names. The
    /// reply is one object holding the Result return value plus every out and ref parameter.
    /// Renaming a parameter or an operation therefore changes the JSON that existing clients must
    /// send and read.
    /// </summary>
    [ServiceContract(Name = "IClientSocket", Namespace = "http://www.calvitro.com/deviceconsole/client")]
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
        #endregion

        #region Logout
        /// <summary>
        /// The wrapped reply holds the Result under the member LogoutResult, and Login's reply
        /// holds LoginResult, newToken and opr. The token is a byte[], which
        /// DataContractJsonSerializer writes as a JSON array of numbers, not as a base64 string. A
        /// client must send it back in that array form. Like Login, this operation carries no
        /// MethodID attribute.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result Logout(byte[] token);
        #endregion

        #region Group
        /// <summary>
        /// groupID and parentID are nullable ints and name is a string, so a request may send null
        /// for any of them. getSubTrees is a plain bool and always needs true or false. groups is
        /// an out parameter, so the list appears only in the reply, under the member name groups.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(100)]
        Result GetGroups(byte[] token, int? groupID, string name, int? parentID, bool getSubTrees, out List<Group> groups);

        /// <summary>
        /// group is passed by ref, so it is serialized in both directions. The client sends the new
        /// group in the request body, and the server's copy comes back in the reply under the same
        /// member name. Any values the implementation sets on the group reach the caller through
        /// that returned copy.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(101)]
        Result AddGroup(byte[] token, ref Group group);
        
        /// <summary>
        /// The request carries two whole Group objects as separate JSON members, originalGroup and
        /// newGroup. Neither is ref or out, so only the Result comes back and the caller gets no
        /// updated copy of the group.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(102)]
        Result EditGroup(byte[] token, Group originalGroup, Group newGroup);
        
        /// <summary>
        /// The whole Group travels in the request, not just an identifier, and the reply holds only
        /// the Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(103)]
        Result RemoveGroup(byte[] token, Group group);
        #endregion
        #region AccessTemplate
        /// <summary>
        /// MethodIDs in this contract fall into blocks. Groups use 100 to 103 and access templates
        /// 200 to 203. Device operations are mostly in the 300s, employees mostly in the 400s,
        /// operators 500 to 509, settings 601 to 607, callbacks 700 to 703, backups 800 to 805, and
        /// traffic from 1000 up. Four-digit IDs such as 3051, 4041 or 5051 sit next to their
        /// three-digit neighbours as paired get and set variants.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(200)]
        Result GetAccessTemplate(byte[] token, int? id, string name, bool getDetail, out List<AccessTemplate> accessTemplates);


        /// <summary>
        /// As with AddGroup, accessTemplate is a ref parameter, so it goes out in the request and
        /// returns in the reply. The returned copy is the one the caller should keep.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(201)]
        Result AddAccessTemplate(byte[] token, ref AccessTemplate accessTemplate);


        /// <summary>
        /// Both the original and the new AccessTemplate travel in the request as separate members,
        /// and nothing but the Result comes back.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(202)]
        Result EditAccessTemplate(byte[] token, AccessTemplate originalAccessTemplate, AccessTemplate newAccessTemplate);


        /// <summary>
        /// The full AccessTemplate is sent, not just an id, and the reply holds only the Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(203)]
        Result RemoveAccessTemplate(byte[] token, AccessTemplate accessTemplate);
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
        /// GetDevices just above pages its output. The client sends a page number and reads
        /// totalDevices and isLastPage from the reply, alongside that page's devices. This
        /// operation instead targets one device through a required deviceID and an isConnect bool,
        /// and returns a single DeviceInfo. It carries MethodID 300, the same value GetDevices
        /// carries.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(300)]
        Result GetDeviceInfo(byte[] token, int deviceID,bool isConnect, out DeviceInfo deviceInfo);

        #endregion

        #region AddDevice
        /// <summary>
        /// device is passed by ref, so the caller sends the new Device and gets the server's copy
        /// back in the reply under the member name device.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(301)]
        Result AddDevice(byte[] token, ref Device device);
        #endregion

        #region EditDevice
        /// <summary>
        /// The request holds both originalDevice and newDevice. No updated device comes back, only
        /// the Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(302)]
        Result EditDevice(byte[] token, Device originalDevice, Device newDevice);
        #endregion

        #region RemoveDevice
        /// <summary>
        /// The whole Device object is sent for removal, and only the Result is returned.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(303)]
        Result RemoveDevice(byte[] token, Device device);
        #endregion

        #region SetDeviceGroup
        /// <summary>
        /// groupID is nullable, so a request may carry null for it, while device is the full Device
        /// object and not an id. Only the Result comes back.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(304)]
        Result SetDeviceGroup(byte[] token, Device device, int? groupID);
        #endregion

        #region DeviceStatus
        /// <summary>
        /// SetDeviceStatus (3052) and GetDeviceStatus (3051) use the same deviceID and bool status.
        /// The setter sends status as an input, and the getter returns it through an out parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3052)]
        Result SetDeviceStatus(byte[] token, int deviceID, bool status);

        /// <summary>
        /// The status bool exists only in the reply, under the member name status.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3051)]
        Result GetDeviceStatus(byte[] token, int deviceID, out bool status);
        #endregion

        #region Get Device Current Employees
        /// <summary>
        /// moreDetail is a required bool in the request, and the list of DeviceEmployeeStatus comes
        /// back as the out member employees.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(306)]
        Result GetDeviceCurrentEmployee(byte[] token, int deviceID,bool moreDetail,out List<DeviceEmployeeStatus> employees);
        #endregion

        #region Retrieve EmployeeInfo
        /// <summary>
        /// The member names on the wire are exactly overwriteConfilict, onlyAdded and
        /// conflictedemployeeinfos, as spelled here. Client JSON must use those spellings, or the
        /// values will not bind to these parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(307)]
        Result RetrieveEmployeeInfos(byte[] token, int deviceID, bool overwriteConfilict,bool onlyAdded, out List<EmployeeInfo> conflictedemployeeinfos);
        #endregion

        #region GetDeviceUpdatePreview
        /// <summary>
        /// This returns a list of DeviceUpdate for one device. UpdateDevice below takes the same
        /// deviceID shape and returns a list of UpdateEmployeeDevice under the name errorList.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(308)]
        Result GetDeviceUpdatePreview(byte[] token, int deviceID, out List<DeviceUpdate> results);
        #endregion

        #region UpdateDevice
        /// <summary>
        /// Only the token and deviceID go in. Whatever the implementation reports per item comes
        /// back in the errorList member, next to the overall Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(309)]
        Result UpdateDevice(byte[] token, int deviceID, out List<UpdateEmployeeDevice> errorList);
        #endregion

        #region ClearDeviceEmployees
        /// <summary>
        /// employeeCode is a nullable long, so the request may send null for it. This operation
        /// carries MethodID 310, the same value FormatMemoryDevice below carries.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(310)]
        Result ClearDeviceEmployees(byte[] token, int deviceID, long? employeeCode);
        #endregion

        #region FormatMemoryDevice
        /// <summary>
        /// Only the token and deviceID are sent. MethodID 310 is also on ClearDeviceEmployees.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(310)]
        Result FormatMemoryDevice(byte[] token, int deviceID);
        #endregion

        #region DownloadTraffics
        /// <summary>
        /// DataContractJsonSerializer writes the nullable dates in its "\/Date(milliseconds)\/"
        /// form, with an offset appended for local times, and writes enums such as
        /// TrafficDownloadType as their numeric value. Clients must send both in those forms. The
        /// number of traffics is returned through the out member count.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(311)]
        Result DownloadTraffics(byte[] token,int deviceID, DateTime? startDate, DateTime? endDate, TrafficDownloadType? traffictype, out int count);
        #endregion

        #region UploadFirmware
        /// <summary>
        /// The signature spreads one file over several calls. Each call carries one chunk in file,
        /// its position in part, the chunk total in totalPart and a size in sizeFile. For example,
        /// a 250000-byte image split into three chunks takes three calls, each with totalPart 3 and
        /// sizeFile 250000, with part taking three successive values. Each byte of file becomes a
        /// JSON number, so a chunk costs several characters per byte on the wire.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3121)]
        Result UploadFirmware(byte[] token, byte[] file, int part, int totalPart, int sizeFile);
        #endregion

        #region UpdateFirmWare
        /// <summary>
        /// This takes no file bytes, only a list of device ids, so the firmware data reaches the
        /// service only through UploadFirmware (3121). Per-device outcomes come back as a list of
        /// UpdateDeviceResult in resultUpdate.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3122)]
        Result UpdateFirmWare(byte[] token, List<int> deviceIDs, out List<UpdateDeviceResult> resultUpdate);
        #endregion

        #region GetProgressTask
        /// <summary>
        /// Only the token is sent, and the list of ProgressWork comes back as the out member
        /// progresses.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3131)]
        Result GetProgressTask(byte[] token, out List<ProgressWork> progresses);


        /// <summary>
        /// This takes a List of ProgressWork, the same element type GetProgressTask returns. A
        /// client can therefore pass back entries it received from that call.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3132)]
        Result CancelTask(byte[] token, List<ProgressWork> progresses);
        #endregion

        #region SendCardPattern
        /// <summary>
        /// The keys go in as a list of SmartCardKey for one deviceID. This is a different type from
        /// the CardPattern that GetCardPattern and SetCardPattern (604 and 605) use.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(314)]
        Result SendCardPattern(byte[] token, int deviceID, List<SmartCardKey> smartCardKeys);
        #endregion

        #region GetGeneralSetting
        /// <summary>
        /// GetGeneralSetting (3151) and SetGeneralSetting (3152) both use DeviceSetting for a
        /// single deviceID. A value read here has the exact shape the setter accepts.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3151)]
        Result GetGeneralSetting(byte[] token, int deviceID, out DeviceSetting setting);
        #endregion

        #region SetGeneralSetting
        /// <summary>
        /// The DeviceSetting is input only. The caller gets no updated copy back, just the Result.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(3152)]
        Result SetGeneralSetting(byte[] token, int deviceID, DeviceSetting setting);
        #endregion

        #region GetDeviceTypes
        /// <summary>
        /// id is nullable, so a request may send null for it. The DeviceType list comes back in
        /// deviceTypes.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(316)]
        Result GetDeviceTypes(byte[] token, int? id, out List<DeviceType> deviceTypes);
        #endregion

        #region Overwrite Device
        /// <summary>
        /// The request carries only the token and a required deviceID.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(317)]
        Result OverwriteDevice(byte[] token, int deviceID);
        #endregion

        #region ExtraSetting
        /// <summary>
        /// settingRequest is a list of strings. The reply's specials dictionary is written by
        /// DataContractJsonSerializer as an array of objects with Key and Value members, not as a
        /// plain JSON object keyed by name.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(318)]
        Result GetDeviceExtraSetting(byte[] token, int deviceID, List<string> settingRequest, out Dictionary<string, string> specials);

        /// <summary>
        /// specials must arrive in the same array-of-Key/Value form that GetDeviceExtraSetting
        /// returns. A plain JSON object will not bind to the Dictionary.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(319)]
        Result SetDeviceExtraSetting(byte[] token, int deviceID, Dictionary<string, string> specials);

        #endregion

        #region DeviceConnectionState
        /// <summary>
        /// Several device ids go in as one list, and a list of DeviceStatus comes back in
        /// deviceStatuses. One call can cover many devices instead of one call per device.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(320)]
        Result GetDeviceConnectionState(byte[] token, List<int> deviceIDs, out List<DeviceStatus> deviceStatuses);
        #endregion
        
        #region GetDeviceParameters
        /// <summary>
        /// The parameters are keyed by deviceTypeID, a device type and not a device. The operation
        /// carries no MethodID attribute.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        Result GetDeviceTypeParameters(byte[] token, int deviceTypeID,out List<PlugInParameter> parameters);
        #endregion

        #region GetDeviceCategory
        /// <summary>
        /// Only the token is sent, the DeviceCategory list returns in categories, and no MethodID
        /// is declared.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        Result GetDeviceCategories(byte[] token, out List<DeviceCategory> categories);
        #endregion

        #region SendEmployeeToDevice
        /// <summary>
        /// The last parameter is spelled deviecID. Because the JSON member name is the parameter
        /// name, a request must use that exact spelling for the value to bind.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(321)]
        Result SendEmployeeToDevice(byte[] token,int employeeID,int deviecID);
        #endregion

        #region DeleteEmployeeFromDevice
        /// <summary>
        /// employeeID and employeeCode are both nullable, so a request may send null for either.
        /// deviceID is a required int.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(322)]
        Result DeleteEmployeeFromDevice(byte[] token, int? employeeID, long? employeeCode, int deviceID);
        #endregion

        #region GetteviceSettingSchema


        /// <summary>
        /// A deviceType int and a culture string select the schema, which comes back as one
        /// SettingInfo. The operation has no MethodID.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        Result GetDeviceSettingSchema(byte[] token,int deviceType,string culture, out SettingInfo settingSchema);
        #endregion
        
        #region GetEmployeeFromDevice
        /// <summary>
        /// Attribute order on a C# member has no effect, so listing WebInvoke before
        /// OperationContract changes nothing. The out member is spelled empoloyee in the reply
        /// JSON. MethodID 1 is also carried by GetEmployeeExtraPropartySchema.
        /// </summary>
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [OperationContract]
        [MethodID(1)]
        Result GetEmployeeInfoFromDevice(byte[] token, int deviceID, long employeeCode, out Employee empoloyee);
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

        #endregion
        
        #region GetEmployeeStatus
        /// <summary>
        /// GetEmployeeStatus (4041) pairs with SetEmployeeStatus (4042). The getter takes only the
        /// employeeID and returns isActive, while the setter also takes a byte[] timestamp.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                     ResponseFormat = WebMessageFormat.Json,
                     BodyStyle = WebMessageBodyStyle.Wrapped,
                        Method = "PUT")]
        [MethodID(4041)]
        Result GetEmployeeStatus(byte[] token,int employeeID,out bool isActive);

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

        #endregion

        #region GetIdentificationFromTerminal
        /// <summary>
        /// fingerID is a byte, so its JSON number must lie in 0 to 255 to deserialize. identype is
        /// a non-nullable DeviceIdentificationType sent as its numeric value. This carries MethodID
        /// 406, the same as GetSupportedIdentifications.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                      ResponseFormat = WebMessageFormat.Json,
                      BodyStyle = WebMessageBodyStyle.Wrapped,
                         Method = "PUT")]
        [MethodID(406)]
        Result GetIdentificationFromTerminal(byte[] token, int deviceID,long employeeCode, byte fingerID, byte[] stateData, DeviceIdentificationType identype,out TerminalIdentificationInfo identificationInfo);

        #endregion

        #region GetDeviceByCategory
        /// <summary>
        /// categoryID is required, while identificationType is nullable and may be sent as null.
        /// The matching devices return in devices.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                      ResponseFormat = WebMessageFormat.Json,
                      BodyStyle = WebMessageBodyStyle.Wrapped,
                         Method = "PUT")]
        [MethodID(407)]
        Result GetDeviceByCategory(byte[] token, int categoryID, DeviceIdentificationType? identificationType, out List<Device> devices);

        #endregion
        
        #region GetEmployeeExtraPropartySchema
        /// <summary>
        /// culture selects the language, and the reply is a list of SettingInfo, the same type
        /// GetDeviceSettingSchema returns singly. This carries MethodID 1, also used by
        /// GetEmployeeInfoFromDevice.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                     Method = "PUT")]
        [MethodID(1)]
        Result GetEmployeeExtraPropartySchema(byte[] token,string culture, out List<SettingInfo> extraProparty);
        #endregion

        #region GetEmployeeIdentifications
        /// <summary>
        /// Only the token is sent, and a list of IdentificationInfo comes back. MethodID 406 also
        /// sits on GetIdentificationFromTerminal.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                      ResponseFormat = WebMessageFormat.Json,
                      BodyStyle = WebMessageBodyStyle.Wrapped,
                         Method = "PUT")]
        [MethodID(406)]
        Result GetSupportedIdentifications(byte[] token, out List<IdentificationInfo> identificationInfo);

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

        #endregion

        #region GetOperatorStatus
        /// <summary>
        /// GetOperatorStatus (5051) pairs with SetOperatorStatus (5052). This getter needs no
        /// timestamp, only the operatorID, and returns isActive.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(5051)]
        Result GetOperatorStatus(byte[] token, int operatorID, out bool isActive);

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
        #endregion
        #region  AddCallback
        /// <summary>
        /// callback is passed by ref, so the new CallbackInfo goes out in the request and the
        /// server's copy returns under the same member name.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(701)]
        Result AddCallback(byte[] token, ref CallbackInfo callback);
        #endregion
        /// <summary>
        /// The request carries both originalCallback and newCallback. Nothing but the Result
        /// returns.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(702)]
        Result EditCallback(byte[] token, CallbackInfo originalCallback, CallbackInfo newCallback);
        /// <summary>
        /// The full CallbackInfo is sent for removal, not just an identifier.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(703)]
        Result RemoveCallback(byte[] token, CallbackInfo callback);
        /// <summary>
        /// This is keyed by applicationID, the same key GetCallbacks filters on, and not by a
        /// CallbackInfo. Its MethodID 10001 lies outside the 700 to 703 block the other callback
        /// operations use.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(10001)]
        Result ChangeStatusCallback(byte[] token, int applicationID,bool status);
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
        #endregion
        #region Remove
        /// <summary>
        /// fileName is a plain string, the same type as the entries GetBackups returns in its
        /// fileName list. A name read there can be passed here unchanged.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(802)]
        Result RemoveBackup(byte[] token, string fileName);
        #endregion
        #region Restore
        /// <summary>
        /// The backup to restore is chosen by the same string fileName that GetBackups lists. Only
        /// the Result comes back.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(803)]
        Result RestoreBackup(byte[] token, string fileName);
        #endregion
        #region Get
        /// <summary>
        /// No file name is sent, and the bytes return in backup. As a byte[] in JSON, each byte
        /// becomes a decimal number plus a comma, so the reply is several times larger than the raw
        /// data.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(804)]
        Result GetBackup(byte[] token, out byte[] backup);
        #endregion
        #region GetBinary
        /// <summary>
        /// This selects a backup by fileName and returns its bytes in backup. Like GetBackup, the
        /// data comes back as a JSON array of numbers.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(805)]
        Result GetBackupBinary(byte[] token, string fileName, out byte[] backup);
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


        #endregion
        #region Convert File To Traffic
        /// <summary>
        /// fileData, maxPart and part carry one piece of a file per call for one deviceID. For
        /// example, a file sent as four pieces takes four calls with maxPart 4 and part stepping
        /// through four values. The reply's traffics list uses Traffic, the same element type
        /// ImportTraffics takes.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1400)]
        Result ConvertFileTraffic(byte[] token,byte[] fileData,int maxPart, int part, int deviceID, out List<Traffic> traffics);

        #endregion

        #region ImportTraffics
        /// <summary>
        /// Besides the overall Result return value, the reply holds a separate list of Result under
        /// results. A caller must read both to see every reported outcome.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1401)]
        Result ImportTraffics(byte[] token, List<Traffic> traffics, out List<Result> results);

        #endregion

        #region GetTransferTraffic 
        /// <summary>
        /// The templates are a list of TransfferTemplate, the type GetTransferTemplates returns.
        /// The date range is nullable and written in the serializer's \/Date()\/ form. This carries
        /// MethodID 1304.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1304)]
        Result RetransferTraffics(byte[] token, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic,List<TransfferTemplate> templates);

        #endregion

        #region Get Database Version
        /// <summary>
        /// The first parameter is named Token with a capital T, so the JSON member must be "Token",
        /// not "token" as in most other operations. No MethodID is declared.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetDatabaseVersion(byte[] Token, out string version);
  
        #endregion
        #region Get Version
        /// <summary>
        /// Like GetDatabaseVersion, the token parameter here is spelled Token, and the request
        /// member must match that case. The version returns as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetServiceVersion(byte[] Token, out string version);
        #endregion

        #region License
        /// <summary>
        /// Only the token goes in, and the LicenseInfo list comes back in licenseInfos. No MethodID
        /// is declared.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetLicenseInfos(byte[] token,out List<LicenseInfo> licenseInfos);
        #endregion
        #region Update
        /// <summary>
        /// This takes no token at all, so its request body is an empty wrapper. The reply lists
        /// UpdateFileUI entries in files.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result CheckUpdateUI(out List<UpdateFileUI> files);

        /// <summary>
        /// This takes an UpdateFileUI, the type CheckUpdateUI returns, plus a part number. It
        /// returns that part's bytes in file and a flag in IsLastPart, so a caller can request
        /// increasing parts until the flag is true. Like CheckUpdateUI, it takes no token.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetUpdateUI(UpdateFileUI fileUI, int part, out byte[] file, out bool IsLastPart);
        #endregion
        /// <summary>
        /// WebGet with UriTemplate "*" matches any GET path that no more specific template claims.
        /// Returning Stream lets the implementation write the raw response body instead of a
        /// serialized JSON value.
        /// </summary>
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Wrapped,
         UriTemplate = "*")]
        Stream Default();

        #region GetFile
        #region HtmlPage
        /// <summary>
        /// Without a UriTemplate, WebGet uses WCF's default template: the operation name with each
        /// parameter as a query string value, here HtmlPage?filename={filename}&amp;type={type}.
        /// The Stream return sends the body unserialized.
        /// </summary>
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Wrapped)]
        Stream HtmlPage(string filename, string type);
        #endregion
        #endregion

        #region  ExecuteDeviceExtraCommand
        /// <summary>
        /// Only the token and deviceID are sent, and the operation carries MethodID 370.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(370)]
        Result ClearLogs(byte[] token,int deviceID);
        #endregion
        #region  ExecuteDeviceExtraCommand
        /// <summary>
        /// name, inputData and outputData are all plain strings, so any structured payload must be
        /// encoded as text by both the caller and the implementation. This carries MethodID 345.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(345)]
        Result ExecuteDeviceExtraCommands(byte[] token,int deviceID, string name, string inputData,out string outputData);
        #endregion

        #region Traffic  Type
        #region GetTraffic Type Mappings
        /// <summary>
        /// Mappings are read per deviceTypeID, not per device, and come back as a list of
        /// TrafficTypeMapping.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(350)]
        Result GetTrafficTypeMapping(byte[] token,int deviceTypeID, out List<TrafficTypeMapping> mappingTrafficType);

        #endregion
        #region Set TraffiType Mapping
        /// <summary>
        /// Both the original and the new mapping lists travel in the request for one deviceTypeID.
        /// The original list's member name is spelled orginalMappingTypes on the wire.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(355)]
        Result SetTrafficTypeMapping(byte[] token,int deviceTypeID, List<TrafficTypeMapping> orginalMappingTypes, List<TrafficTypeMapping> newMappingTypes);


       
        #endregion
        #endregion

        #region DisplayMessage
        /// <summary>
        /// A message string goes to one deviceID, and only the Result comes back.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(375)]
        Result DisplayMessage(byte[] token,int deviceID,string message);
        
        
        #endregion
        #region RestartSerivce
        /// <summary>
        /// The request carries nothing but the token. This uses MethodID 430, although it sits
        /// among service operations and not employee ones.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(430)]
        Result RestartService(byte[] token);
        #endregion
        #region CheckDateTimeConflict
        /// <summary>
        /// Only the token is sent, the DateTimeConflict returns in dateTimeConflict, and no
        /// MethodID is declared.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result CheckDateTimeConflict(byte[] token, out DateTimeConflict dateTimeConflict);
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
        #endregion

        #region SetEmployeeAuthenticationInfo
        /// <summary>
        /// The new EmployeeExtraInfo comes first and the original second. This is the reverse of
        /// the Edit operations above, so positional C# callers must not swap them.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1444)]
        Result SetEmployeeAuthenticationInfo(byte[] token, EmployeeExtraInfo employeeExtraInfo, EmployeeExtraInfo originalEmployeeExtraInfo);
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
        #endregion

        #region UnLockEmployee
        /// <summary>
        /// An employee is unlocked by its required int employeeID. This carries MethodID 1446, next
        /// to the authentication info operations at 1443 to 1445.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(1446)]
        Result UnlockEmployee(byte[] token, int employeeID);
        #endregion

        #region GetSupportedIdentificationTypes
        /// <summary>
        /// The reply is a list of DeviceIdentificationType enum values, which arrive as their
        /// numeric values. The operation is keyed by deviceTypeID and declares no MethodID.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetSupportedIdentificationTypes(byte[] token,int deviceTypeID, out List<DeviceIdentificationType> types);
        #endregion

        #region GetCustomTrafficTypes 
        /// <summary>
        /// This returns plain int ids in customIDs for one deviceTypeID. No MethodID is declared.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetCustomTrafficTypes(byte[] token,int deviceTypeID, out List<int> customIDs);
        #endregion

        #region GetStandardTrafficTypes 
        /// <summary>
        /// The list of TrafficType for a deviceTypeID comes back with its enum or numeric members
        /// as serialized by DataContractJsonSerializer. No MethodID is declared.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetSupportedStandardTrafficTypes(byte[] token,int deviceTypeID, out List<TrafficType> trafficTypes);

        #endregion

        #region Employee
        #region LoginEmployee
        /// <summary>
        /// This takes no token. The caller supplies employeecode, a long, with a password and
        /// culture, and gets the Employee back. JavaScript clients lose precision on integers above
        /// 2^53, so very large codes need care on that side.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result LoginEmployee(long employeecode, string password, string culture, out Employee employee);

        #endregion
        #region GetEmployeeTrafficLogs
        /// <summary>
        /// The date, validity and paging parameters match GetTrafficLogs, but employeeCode and
        /// password stand in place of a token. Each call therefore carries the password. Page
        /// results come back as trafficLogs, totalLogs and IsLastPage.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        Result GetEmployeeTrafficLogs(long employeeCode, string password, int? deviceID, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber, out List<Traffic> trafficLogs, out int totalLogs, out bool IsLastPage);


        #endregion

        #endregion
        #region GroupHierachy
        /// <summary>
        /// groupID is a required int, and the hierarchy comes back as a flat list of int ids in
        /// groupIDs. This carries MethodID 115, next to the 100 block of the other group
        /// operations.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped,
            Method = "PUT")]
        [MethodID(115)]
        Result GetGroupHierarchy(byte[] token,int groupID, out List<int> groupIDs);



        #endregion

    }
}
