/*
 * Exposes the device, employee, firmware and card-pattern operations of the IClientSocket contract
 * by turning each call into a public event, so the real work is done by whatever code subscribes.
 * Each method first checks whether its event has a subscriber. If it has one, the method builds an
 * event-args object from the caller's token and arguments, raises the event synchronously, and
 * copies the out-values and Result back from that object. If it has none, the method returns
 * Result.IncorrectService and sets its out-parameters to null, false or zero. The class holds no
 * state of its own here beyond the event delegates and one private handler field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using Solmevel.ServiceModel;
using System.ServiceModel.Description;
using Minolin.DeviceConsole.ClientSocket;
using System.ServiceModel.Activation;
using Solmevel.Threading;

namespace Minolin.DeviceConsole.Service
{
    public partial class ClientSocketService :
        SoapRestService<IClientSocket, BasicHttpBinding>,
        IClientSocket
    {
        /////////////////////////////////////////////////////////////////////////// Events
        #region GetDeviceTypeParameters
        public event EventHandler<OnGetDeviceTypeParametersEventArgs> OnGetDeviceTypeParameters;
        /// <summary>
        /// Takes a device type ID rather than a device ID. The caller's only source of the
        /// parameter list is whatever the handler puts into Parameters.
        /// </summary>
        Result IClientSocket.GetDeviceTypeParameters(byte[] token, int deviceTypeID, out List<PlugInParameter> parameters)
        {
            // The null check means an unsubscribed service answers with Result.IncorrectService.
            // Without it, invoking a null delegate would throw a NullReferenceException back to
            // the remote caller.
            if (OnGetDeviceTypeParameters != null)
            {
                // MethodBase.GetCurrentMethod() hands the handler the reflection info of this
                // explicit implementation. One handler can therefore tell which operation raised
                // it alongside the token and ID.
                var eventArgs = new OnGetDeviceTypeParametersEventArgs(MethodBase.GetCurrentMethod(), token, deviceTypeID);
                // The event runs synchronously on the calling thread, and any exception from a
                // handler propagates to the caller. With several subscribers, each one runs in
                // turn against the same args object, so the last one to set Parameters and
                // ReturnValue decides the reply.
                OnGetDeviceTypeParameters(this, eventArgs);
                // Read only after the event returns, so the handler must fill Parameters before it
                // returns. A value set later from another thread is not seen.
                parameters = eventArgs.Parameters;
                return eventArgs.ReturnValue;
            }
            else
            {
                // C# requires every out-parameter to be assigned on each path. Null here therefore
                // stands for no data rather than an empty list.
                parameters = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region UpdateDevice
        /// <summary>
        /// Handlers of this event do the device update and report per-employee problems through the
        /// args' Errors list.
        /// </summary>
        public event EventHandler<OnUpdateDeviceEventArgs> OnUpdateDevice;

        /// <summary>
        /// The result list arrives through the out-parameter errors, and only the handler fills it.
        /// A success Result can therefore still come with a non-empty list.
        /// </summary>
        Result IClientSocket.UpdateDevice(
            byte[] token,int deviceID, out List<UpdateEmployeeDevice> errors)
        {
            if (OnUpdateDevice != null)
            {
                var eventArgs = new OnUpdateDeviceEventArgs(MethodBase.GetCurrentMethod(), token,deviceID);
                OnUpdateDevice(this, eventArgs);
                errors = eventArgs.Errors;
                return eventArgs.ReturnValue;
            }
            else
            {
                errors = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region OverwriteDevice
        public event EventHandler<OnOverwriteDeviceEventArgs> OnOverwriteDevice;

        /// <summary>
        /// Has no out-data, so the handler's ReturnValue is the only thing the caller gets back.
        /// </summary>
        Result IClientSocket.OverwriteDevice(byte[] token,int deviceID)
        {
            if (OnOverwriteDevice != null)
            {
                var eventArgs = new OnOverwriteDeviceEventArgs(MethodBase.GetCurrentMethod(), token,deviceID);
                OnOverwriteDevice(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #region GetDeviceCurrentEmployee
        public event EventHandler<OnGetDeviceCurrentEmployeeEventArgs> OnGetDeviceCurrentEmployee;
        /// <summary>
        /// The moreDetail flag is passed through unchanged. Any difference in how much detail the
        /// Employees list holds is decided in the handler.
        /// </summary>
        Result IClientSocket.GetDeviceCurrentEmployee(byte[] token, int deviceID,bool moreDetail,out List<DeviceEmployeeStatus> employees)
        {
            if (OnGetDeviceCurrentEmployee != null)
            {
                var eventArgs = new OnGetDeviceCurrentEmployeeEventArgs(MethodBase.GetCurrentMethod(), token, deviceID,moreDetail);
                OnGetDeviceCurrentEmployee(this, eventArgs);
                employees = eventArgs.Employees;
                return eventArgs.ReturnValue;
            }
            else
            {
                employees = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region GetDeviceUpdatePreview
        public event EventHandler<OnGetDeviceUpdatePreviewEventArgs> OnGetDeviceUpdatePreview;
        Result IClientSocket.GetDeviceUpdatePreview(byte[] token, int deviceID,out List<DeviceUpdate> results)
        {
            if (OnGetDeviceUpdatePreview != null)
            {
                var eventArgs = new OnGetDeviceUpdatePreviewEventArgs(MethodBase.GetCurrentMethod(), token, deviceID);
                OnGetDeviceUpdatePreview(this, eventArgs);
                results = eventArgs.Results;
                return eventArgs.ReturnValue;
            }
            else
            {
                results = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region GetDeviceExtraSetting
        public event EventHandler<OnGetDeviceExtraSettingEventArgs> OnGetDeviceExtraSetting;
        /// <summary>
        /// settingRequest is forwarded as given, whether null or empty. The handler replies with a
        /// key/value dictionary in Specials.
        /// </summary>
        Result IClientSocket.GetDeviceExtraSetting(byte[] token, int deviceID, List<string> settingRequest, out Dictionary<string, string> specials)
        {
            if (OnGetDeviceExtraSetting != null)
            {
                var eventArgs = new OnGetDeviceExtraSettingEventArgs(MethodBase.GetCurrentMethod(), token, deviceID, settingRequest);
                OnGetDeviceExtraSetting(this, eventArgs);
                specials = eventArgs.Specials;
                return eventArgs.ReturnValue;
            }
            else
            {
                // The dictionary is null here, not empty, so callers must check the Result before
                // using specials.
                specials = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region SetDeviceExtraSetting
        public event EventHandler<OnSetDeviceExtraSettingEventArgs> OnSetDeviceExtraSetting;
        /// <summary>
        /// The write counterpart of GetDeviceExtraSetting. The dictionary goes to the handler
        /// untouched, and only the Result comes back.
        /// </summary>
        Result IClientSocket.SetDeviceExtraSetting(byte[] token, int deviceID, Dictionary<string, string> specials)
        {
            if (OnSetDeviceExtraSetting != null)
            {
                var eventArgs = new OnSetDeviceExtraSettingEventArgs(MethodBase.GetCurrentMethod(), token, deviceID, specials);
                OnSetDeviceExtraSetting(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #region GetDeviceStatus
        public event EventHandler<OnGetDeviceStatusEventArgs> OnGetDeviceStatus;
        /// <summary>
        /// The status travels as an out-bool rather than through the Result.
        /// </summary>
        Result IClientSocket.GetDeviceStatus(byte[] token,int deviceID,out bool status)
        {
            if (OnGetDeviceStatus != null)
            {
                var eventArgs = new OnGetDeviceStatusEventArgs(MethodBase.GetCurrentMethod(), token,deviceID);
                OnGetDeviceStatus(this, eventArgs);
                status = eventArgs.Status;
                return eventArgs.ReturnValue;
            }
            else
            {
                // False is also what a handler could report as a real status. Only
                // Result.IncorrectService tells the two cases apart.
                status = false;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region SetDeviceStatus
        public event EventHandler<OnSetDeviceStatusEventArgs> OnSetDeviceStatus;
        Result IClientSocket.SetDeviceStatus(byte[] token, int deviceID, bool status)
        {
            if (OnSetDeviceStatus != null)
            {
                var eventArgs = new OnSetDeviceStatusEventArgs(MethodBase.GetCurrentMethod(), token, deviceID, status);
                OnSetDeviceStatus(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #region SetDeviceGroup
        public event EventHandler<OnSetDeviceGroupEventArgs> OnSetDeviceGroup;
        /// <summary>
        /// Unlike its neighbours, this method takes a whole Device object instead of an ID. A null
        /// groupID is forwarded as null, and this method gives it no special meaning.
        /// </summary>
        Result IClientSocket.SetDeviceGroup(byte[] token, Device device, int? groupID)
        {
            if (OnSetDeviceGroup != null)
            {
                var eventArgs = new OnSetDeviceGroupEventArgs(MethodBase.GetCurrentMethod(), token, device, groupID);
                OnSetDeviceGroup(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #region DisplayMessage
        public event EventHandler<OnDisplayMessageEventArgs> OnDisplayMessage;
        Result IClientSocket.DisplayMessage(byte[] token, int deviceID, string message)
        {
            if (OnDisplayMessage != null)
            {
                var eventArgs = new OnDisplayMessageEventArgs(MethodBase.GetCurrentMethod(), token, deviceID,message);
                OnDisplayMessage(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #region GetDeviceConnectionState
        public event EventHandler<OnGetDeviceConnectionStateEventArgs> OnGetDeviceConnectionState;
        /// <summary>
        /// Works on a batch of device IDs in one call. The handler returns one list of DeviceStatus
        /// values through the args' DeviceStatues property.
        /// </summary>
        Result IClientSocket.GetDeviceConnectionState(byte[] token, List<int> deviceIDs, out List<DeviceStatus> deviceStatues)
        {
            if (OnGetDeviceConnectionState != null)
            {
                var eventArgs = new OnGetDeviceConnectionStateEventArgs(MethodBase.GetCurrentMethod(), token, deviceIDs);
                OnGetDeviceConnectionState(this, eventArgs);
                deviceStatues = eventArgs.DeviceStatues;
                return eventArgs.ReturnValue;
            }
            else
            {
                deviceStatues = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region RetrieveEmployeeInfos
        public event EventHandler<OnRetrieveEmployeeInfosEventArgs> OnRetrieveEmployeeInfos;
        /// <summary>
        /// Both flags are forwarded as given, and this method does no filtering. The out-list holds
        /// whatever entries the handler puts into ConflictedEmployeeInfos.
        /// </summary>
        Result IClientSocket.RetrieveEmployeeInfos(byte[] token, int deviceID, bool overwriteConflict, bool onlyAdded, out List<EmployeeInfo> conflictedEmployeeInfos)
        {
            if (OnRetrieveEmployeeInfos != null)
            {
                var eventArgs = new OnRetrieveEmployeeInfosEventArgs(MethodBase.GetCurrentMethod(), token, deviceID, overwriteConflict,onlyAdded);
                OnRetrieveEmployeeInfos(this, eventArgs);
                conflictedEmployeeInfos = eventArgs.ConflictedEmployeeInfos;
                return eventArgs.ReturnValue;
            }
            else
            {
                conflictedEmployeeInfos = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region DownloadTraffics
        public event EventHandler<OnDownloadTrafficsEventArgs> OnDownloadTraffics;
        /// <summary>
        /// start, end and trafficType are all nullable and forwarded as they are, so a null bound
        /// reaches the handler unchanged. The caller only gets back a count.
        /// </summary>
        Result IClientSocket.DownloadTraffics(byte[] token, int deviceID, DateTime? start, DateTime? end, TrafficDownloadType? trafficType, out int count)
        {
            if (OnDownloadTraffics != null)
            {
                var eventArgs = new OnDownloadTrafficsEventArgs(MethodBase.GetCurrentMethod(), token, deviceID,start,end, trafficType);
                OnDownloadTraffics(this, eventArgs);
                count = eventArgs.Count;
                return eventArgs.ReturnValue;
            }
            else
            {
                // A zero count here means no subscriber, not that zero items were downloaded. The
                // Result is what separates the two.
                count = 0;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region ClearDeviceEmployees
        public event EventHandler<OnClearDeviceEmployeesEventArgs> OnClearDeviceEmployees;
        /// <summary>
        /// employeeCode is nullable and passed on unchanged. Whether null covers every employee or
        /// none is up to the handler.
        /// </summary>
        Result IClientSocket.ClearDeviceEmployees(byte[] token, int deviceID, long? employeeCode)
        {
            if (OnClearDeviceEmployees != null)
            {
                var eventArgs = new OnClearDeviceEmployeesEventArgs(MethodBase.GetCurrentMethod(), token, deviceID, employeeCode);
                OnClearDeviceEmployees(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #region FormatMemoryDevice
        public event EventHandler<OnFormatMemoryDeviceEventArgs> OnFormatMemoryDevice;

        /// <summary>
        /// Only the device ID and token are forwarded. Like the other command-style methods, it
        /// returns nothing but the handler's Result.
        /// </summary>
        Result IClientSocket.FormatMemoryDevice(byte[] token, int deviceID)
        {
            if (OnFormatMemoryDevice != null)
            {
                var eventArgs = new OnFormatMemoryDeviceEventArgs(MethodBase.GetCurrentMethod(), token,deviceID);
                OnFormatMemoryDevice(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #region UploadFirmware
        public event EventHandler<OnUploadFirmwareEventArgs> OnUploadFirmware;
        /// <summary>
        /// Each call carries one chunk of the file together with part, totalPart and sizeFile. This
        /// method keeps nothing between calls, so linking parts together is left wholly to the
        /// handler.
        /// </summary>
        Result IClientSocket.UploadFirmware(byte[] token, byte[] file, int part, int totalPart, int sizeFile)
        {
            if (OnUploadFirmware != null)
            {
                var eventArgs = new OnUploadFirmwareEventArgs(MethodBase.GetCurrentMethod(), token, file, part, totalPart,sizeFile);
                OnUploadFirmware(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #region UpdateFirmWare
        public event EventHandler<OnUpdateFirmWareEventArgs> OnUpdateFirmWare;

        /// <summary>
        /// Takes a list of device IDs and returns one list of per-device results. The method does
        /// no check that the two lists line up.
        /// </summary>
        Result IClientSocket.UpdateFirmWare(byte[] token, List<int> deviceIDs, out List<UpdateDeviceResult> resultUpdate)
        {
            if (OnUpdateFirmWare != null)
            {
                var eventArgs = new OnUpdateFirmWareEventArgs(MethodBase.GetCurrentMethod(), token, deviceIDs);
                OnUpdateFirmWare(this, eventArgs);
                // The result is read from the args' lower-case member resultUpdate, not from a
                // property in the naming style the other args types use.
                resultUpdate = eventArgs.resultUpdate;
                return eventArgs.ReturnValue;
            }
            else
            {
                resultUpdate = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region GetProgressTask
        public event EventHandler<OnProgressTaskEventArgs> OnProgressTask;

        /// <summary>
        /// Declared public rather than as an explicit IClientSocket member, so it can also be
        /// called directly on a ClientSocketService reference.
        /// </summary>
        public Result GetProgressTask(byte[] token, out List<ProgressWork> progresses)
        {
            if (OnProgressTask != null)
            {
                var eventArgs = new OnProgressTaskEventArgs(MethodBase.GetCurrentMethod(), token);
                OnProgressTask(this, eventArgs);
                progresses = eventArgs.Progresses;
                return eventArgs.ReturnValue;
            }
            else
            {
                progresses = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region CancelTask
        public event EventHandler<OnCancelTaskEventArgs> OnCancelTask;
        /// <summary>
        /// Takes a list of the same ProgressWork type that GetProgressTask returns and forwards it
        /// untouched. Only the handler decides what is cancelled.
        /// </summary>
        Result IClientSocket.CancelTask(byte[] token, List<ProgressWork> progresses)
        {
            if (OnCancelTask != null)
            {
                var eventArgs = new OnCancelTaskEventArgs(MethodBase.GetCurrentMethod(), token, progresses);
                OnCancelTask(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #region GetDeviceCategories
        public event EventHandler<OnGetDeviceCategoriesEventArgs> OnGetDeviceCategories;
        Result IClientSocket.GetDeviceCategories(byte[] token, out List<DeviceCategory> categories)
        {
            if (OnGetDeviceCategories != null)
            {
                // Unlike every other args object here, this one gets only the token and no
                // MethodBase. A handler reading the method info from it cannot rely on this call
                // to supply it.
                var eventArgs = new OnGetDeviceCategoriesEventArgs(token);
                OnGetDeviceCategories(this, eventArgs);
                categories = eventArgs.Categories;
                return eventArgs.ReturnValue;
            }
            else
            {
                categories = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region SendEmployeeToDevice
        public event EventHandler<OnSendEmployeeToDeviceEventArgs> OnSendEmployeeToDevice;
        Result IClientSocket.SendEmployeeToDevice(byte[] token, int employeeID,int deviceID)
        {
            if (OnSendEmployeeToDevice != null)
            {
                var eventArgs = new OnSendEmployeeToDeviceEventArgs(MethodBase.GetCurrentMethod(), token, employeeID,deviceID);
                OnSendEmployeeToDevice(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #region DeleteEmployeeFromDevice
        public event EventHandler<OnDeleteEmployeeFromDeviceEventArgs> OnDeleteEmployeeFromDevice;
        /// <summary>
        /// employeeID and employeeCode are both nullable and forwarded together. This method does
        /// not check that at least one is set, so every combination reaches the handler.
        /// </summary>
        Result IClientSocket.DeleteEmployeeFromDevice(byte[] token, int? employeeID, long? employeeCode, int deviceID)
        {
            if (OnDeleteEmployeeFromDevice != null)
            {
                var eventArgs = new OnDeleteEmployeeFromDeviceEventArgs(MethodBase.GetCurrentMethod(), token, employeeID, employeeCode, deviceID);
                OnDeleteEmployeeFromDevice(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }

        #endregion
        #region GetDeviceSettingSchema
        public event EventHandler<OnGetDeviceSettingSchemaEventArgs> OnGetDeviceSettingSchema;
        /// <summary>
        /// deviceType and culture go to the handler as given. The culture string is not parsed or
        /// checked here.
        /// </summary>
        Result IClientSocket.GetDeviceSettingSchema(byte[] token, int deviceType, string culture, out SettingInfo settingSchema)
        {
            if (OnGetDeviceSettingSchema != null)
            {
                var eventArgs = new OnGetDeviceSettingSchemaEventArgs(MethodBase.GetCurrentMethod(), token, deviceType,culture);
                OnGetDeviceSettingSchema(this, eventArgs);
                settingSchema = eventArgs.SettingSchema;
                return eventArgs.ReturnValue;
            }
            else
            {
                settingSchema = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region GetEmployeeInfoFromDevice
        public event EventHandler<OnGetEmployeeInfoFromDeviceEventArgs> OnGetEmployeeInfoFromDevice;
        /// <summary>
        /// Looks up by a long employeeCode on a given device, unlike GetEmployee below, which takes
        /// an int employeeID and no device.
        /// </summary>
        Result IClientSocket.GetEmployeeInfoFromDevice(byte[] token, int deviceID, long employeeCode, out Employee employee)
        {
            if (OnGetEmployeeInfoFromDevice != null)
            {
                var eventArgs = new OnGetEmployeeInfoFromDeviceEventArgs(MethodBase.GetCurrentMethod(), token, deviceID, employeeCode);
                OnGetEmployeeInfoFromDevice(this, eventArgs);
                employee = eventArgs.Employee;
                return eventArgs.ReturnValue;
            }
            else
            {
                employee = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region CardPattern
        #region GetCardPattern
        public event EventHandler<OnGetCardPatternEventArgs> OnGetCardPattern;
        /// <summary>
        /// Takes no device ID, so the card pattern it reads through the handler is not tied to any
        /// one device by this call.
        /// </summary>
        Result IClientSocket.GetCardPattern(byte[] token, out CardPattern cardPattern)
        {
            if (OnGetCardPattern != null)
            {
                var eventArgs = new OnGetCardPatternEventArgs(MethodBase.GetCurrentMethod(), token);
                OnGetCardPattern(this, eventArgs);
                cardPattern = eventArgs.CardPattern;
                return eventArgs.ReturnValue;
            }
            else
            {
                cardPattern = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region SetCardPattern
        public event EventHandler<OnSetCardPatternEventArgs> OnSetCardPattern;
        /// <summary>
        /// The pattern object is passed by reference into the args. Changes the handler makes to it
        /// are visible through the caller's reference too.
        /// </summary>
        Result IClientSocket.SetCardPattern(byte[] token, CardPattern cardPattern)
        {
            if (OnSetCardPattern != null)
            {
                var eventArgs = new OnSetCardPatternEventArgs(MethodBase.GetCurrentMethod(), token, cardPattern);
                OnSetCardPattern(this, eventArgs);
                return eventArgs.ReturnValue;
            }
            else return Result.IncorrectService;
        }
        #endregion
        #endregion
        #region GetEmployee
        public event EventHandler<OnGetEmployeeEventArgs> OnGetEmployee;
        /// <summary>
        /// Returns a single Employee by int ID. As with the other out-objects, it is null when
        /// nobody subscribes.
        /// </summary>
        Result IClientSocket.GetEmployee(byte[] token, int employeeID, out Employee employee)
        {
            if (OnGetEmployee != null)
            {
                var eventArgs = new OnGetEmployeeEventArgs(MethodBase.GetCurrentMethod(), token, employeeID);
                OnGetEmployee(this, eventArgs);
                employee = eventArgs.Employee;
                return eventArgs.ReturnValue;
            }
            else
            {
                employee = null;
                return Result.IncorrectService;
            }
        }
        #endregion
        #region GetSummaryEmployees
        /// <summary>
        /// Uses custom add and remove accessors, so subscribers are stored in the
        /// prvOnGetSummaryEmployees field rather than a compiler-generated backing field. No method
        /// in this file raises it.
        /// </summary>
        public event EventHandler<OnGetSummaryEmployeesEventArgs> OnGetSummaryEmployees
        {
            // Delegate combining adds the same handler again if it is subscribed twice. Removing
            // it once takes away only its last occurrence.
            add { prvOnGetSummaryEmployees += value; }
            remove { prvOnGetSummaryEmployees -= value; }
        }
        #endregion
    }
}
