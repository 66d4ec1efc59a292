/*
 * Wraps the remote IClientSocket operations over a BasicHttpBinding channel taken from the
 * WcfClientBase base class, exposing each operation in up to three forms. A synchronous method
 * forwards straight to Channel and returns its Result. A Begin/End pair forwards the
 * asynchronous-programming-model calls unchanged. An XxxAsync method hands InvokeAsync a begin
 * lambda, an end lambda, the matching XxxCompleted event, the caller's userState and the call's
 * inputs. Inside the lambdas, inputs are read back from an object array by position and outputs
 * are packed into a new object array with the Result first.
 */
using System;
using System.Collections.Generic;
using Solmevel.ServiceModel;
using System.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
    public partial class ClientSocketClass : WcfClientBase<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        /// <summary>
        /// The event-based call for reading extra settings. The trailing arguments token, deviceID
        /// and settingRequest are given to InvokeAsync as a params list, and the begin lambda below
        /// reads them back as a[0], a[1] and a[2]. The order of these trailing arguments and the
        /// indexes in the lambda must therefore stay in step: moving settingRequest ahead of
        /// deviceID would make the (System.Int32) unboxing of a[1] throw InvalidCastException.
        /// </summary>
        public void GetDeviceExtraSettingAsync(System.Byte[] token, System.Int32 deviceID, System.Collections.Generic.List<System.String> settingRequest, System.Object userState)
        {
            // The lambda parameters are the packed inputs (a), the AsyncCallback (b) and the async
            // state (c). b and c are passed through to Channel untouched, so the channel completes
            // against whatever callback and state InvokeAsync supplies.
            InvokeAsync<GetDeviceExtraSettingCompletedEventArgs>(
                (a, b, c) => Channel.BeginGetDeviceExtraSetting((System.Byte[])a[0], (System.Int32)a[1], (System.Collections.Generic.List<System.String>)a[2], b, c)
                ,
                i =>
                {
                    // The out value of the End call needs a declared local before the call,
                    // because a lambda cannot hand an out argument back directly; it is returned
                    // through the array below instead.
                    System.Collections.Generic.Dictionary<System.String, System.String> specials;
                    var result = Channel.EndGetDeviceExtraSetting(out specials, i);
                    // Result comes first and the out dictionary second. Whatever builds
                    // GetDeviceExtraSettingCompletedEventArgs from this array depends on these
                    // positions, so adding an output means appending it after specials rather than
                    // inserting it earlier.
                    return new object[]
                               {
                                   result,
                                   specials
                               };
                },
                GetDeviceExtraSettingCompleted,
                userState,
                token,
                deviceID,
                settingRequest);
        }

        /// <summary>
        /// A plain pass-through of the Begin half. The IAsyncResult it returns must be handed to
        /// EndGetDeviceExtraSetting on this same client to collect the Result and the specials
        /// dictionary.
        /// </summary>
        public IAsyncResult BeginGetDeviceExtraSetting(System.Byte[] token, System.Int32 deviceID, System.Collections.Generic.List<System.String> settingRequest, System.AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetDeviceExtraSetting(token, deviceID, settingRequest, callback, asyncState);
        }
        /// <summary>
        /// Finishes a call started by BeginGetDeviceExtraSetting. specials is written only when the
        /// channel's End call returns normally; if that call throws, the exception reaches the
        /// caller of this method.
        /// </summary>
        public Result EndGetDeviceExtraSetting(out System.Collections.Generic.Dictionary<System.String, System.String> specials, System.IAsyncResult result)
        {
            return Channel.EndGetDeviceExtraSetting(out specials, result);
        }

        /// <summary>
        /// Inside the class, naming this event yields its current delegate value.
        /// SetDeviceExtraSettingAsync therefore passes InvokeAsync the handlers subscribed at the
        /// moment of the call, and null if none are subscribed. A handler added after the call is
        /// not part of the delegate already passed.
        /// </summary>
        public event EventHandler<SetDeviceExtraSettingCompletedEventArgs> SetDeviceExtraSettingCompleted;
        /// <summary>
        /// Blocks until Channel returns. The specials dictionary is sent as given, with no copy
        /// made or check done here.
        /// </summary>
        public Result SetDeviceExtraSetting(System.Byte[] token, System.Int32 deviceID, System.Collections.Generic.Dictionary<System.String, System.String> specials)
        {
            return Channel.SetDeviceExtraSetting(token, deviceID, specials);
        }

        /// <summary>
        /// Same packing scheme as the read call, with specials at a[2]. The end lambda returns a
        /// one-element array because this operation has no outputs besides the Result.
        /// </summary>
        public void SetDeviceExtraSettingAsync(System.Byte[] token, System.Int32 deviceID, System.Collections.Generic.Dictionary<System.String, System.String> specials, System.Object userState)
        {
            InvokeAsync<SetDeviceExtraSettingCompletedEventArgs>(
                (a, b, c) => Channel.BeginSetDeviceExtraSetting((System.Byte[])a[0], (System.Int32)a[1], (System.Collections.Generic.Dictionary<System.String, System.String>)a[2], b, c)
                ,
                i =>
                {

                    var result = Channel.EndSetDeviceExtraSetting(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                SetDeviceExtraSettingCompleted,
                userState,
                token,
                deviceID,
                specials);
        }

        public IAsyncResult BeginSetDeviceExtraSetting(System.Byte[] token, System.Int32 deviceID, System.Collections.Generic.Dictionary<System.String, System.String> specials, System.AsyncCallback callback, object asyncState)
        {
            return Channel.BeginSetDeviceExtraSetting(token, deviceID, specials, callback, asyncState);
        }
        public Result EndSetDeviceExtraSetting(System.IAsyncResult result)
        {
            return Channel.EndSetDeviceExtraSetting(result);
        }

        public event EventHandler<GetGeneralSettingCompletedEventArgs> GetGeneralSettingCompleted;
        /// <summary>
        /// The synchronous read of one device's general setting; setting is filled by the channel's
        /// out parameter.
        /// </summary>
        public Result GetGeneralSetting(System.Byte[] token, System.Int32 deviceID, out DeviceSetting setting)
        {
            return Channel.GetGeneralSetting(token, deviceID, out setting);
        }

        /// <summary>
        /// Only token and deviceID are packed, as a[0] and a[1], so the begin lambda reads two
        /// inputs; the out setting comes back through the end lambda as the second array element.
        /// </summary>
        public void GetGeneralSettingAsync(System.Byte[] token, System.Int32 deviceID, System.Object userState)
        {
            InvokeAsync<GetGeneralSettingCompletedEventArgs>(
                (a, b, c) => Channel.BeginGetGeneralSetting((System.Byte[])a[0], (System.Int32)a[1], b, c)
                ,
                i =>
                {
                    // Holds the channel's out value until it is placed in the result array next to
                    // the Result.
                    DeviceSetting setting;
                    var result = Channel.EndGetGeneralSetting(out setting, i);
                    return new object[]
                               {
                                   result,
                                   setting
                               };
                },
                GetGeneralSettingCompleted,
                userState,
                token,
                deviceID);
        }

        /// <summary>
        /// Starts the read without blocking. The DeviceSetting only becomes available through
        /// EndGetGeneralSetting with the returned IAsyncResult.
        /// </summary>
        public IAsyncResult BeginGetGeneralSetting(System.Byte[] token, System.Int32 deviceID, System.AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetGeneralSetting(token, deviceID, callback, asyncState);
        }
        public Result EndGetGeneralSetting(out DeviceSetting setting, System.IAsyncResult result)
        {
            return Channel.EndGetGeneralSetting(out setting, result);
        }
        public event EventHandler<SetGeneralSettingCompletedEventArgs> SetGeneralSettingCompleted;
        /// <summary>
        /// Sends the DeviceSetting object to the channel as is and returns the channel's Result.
        /// </summary>
        public Result SetGeneralSetting(System.Byte[] token, System.Int32 deviceID, DeviceSetting setting)
        {
            return Channel.SetGeneralSetting(token, deviceID, setting);
        }

        public void SetGeneralSettingAsync(System.Byte[] token, System.Int32 deviceID, DeviceSetting setting, System.Object userState)
        {
            // setting is the third trailing argument and is unboxed at a[2] with a (DeviceSetting)
            // cast. Because DeviceSetting is a class or struct known to the cast, a wrong type in
            // that slot fails at the cast, not at the channel.
            InvokeAsync<SetGeneralSettingCompletedEventArgs>(
                (a, b, c) => Channel.BeginSetGeneralSetting((System.Byte[])a[0], (System.Int32)a[1], (DeviceSetting)a[2], b, c)
                ,
                i =>
                {

                    var result = Channel.EndSetGeneralSetting(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                SetGeneralSettingCompleted,
                userState,
                token,
                deviceID,
                setting);
        }

        public IAsyncResult BeginSetGeneralSetting(System.Byte[] token, System.Int32 deviceID, DeviceSetting setting, System.AsyncCallback callback, object asyncState)
        {
            return Channel.BeginSetGeneralSetting(token, deviceID, setting, callback, asyncState);
        }
        /// <summary>
        /// Returns only the Result; the call has no out value to collect.
        /// </summary>
        public Result EndSetGeneralSetting(System.IAsyncResult result)
        {
            return Channel.EndSetGeneralSetting(result);
        }
        public event EventHandler<DisplayMessageCompletedEventArgs> DisplayMessageCompleted;
        /// <summary>
        /// Sends message as a plain string to the given device through the channel and blocks until
        /// the Result returns.
        /// </summary>
        public Result DisplayMessage(byte[] token, int deviceID, string message)
        {
            return Channel.DisplayMessage(token, deviceID, message);
        }

        public void DisplayMessageAsync(byte[] token, int deviceID, string message, object userState)
        {
            // message sits at a[2] and is read back with an (string) cast. A null message passes
            // the cast unchanged, since casting a null reference to string does not throw.
            InvokeAsync<DisplayMessageCompletedEventArgs>(
                (a, b, c) => Channel.BeginDisplayMessage((System.Byte[])a[0], (System.Int32)a[1], (string)a[2], b, c)
                ,
                i =>
                {

                    var result = Channel.EndDisplayMessage(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                DisplayMessageCompleted,
                userState,
                token,
                deviceID,
                message);
        }

        /// <summary>
        /// Begin half of the message call; token, deviceID and message go to the channel in the
        /// same order they arrive.
        /// </summary>
        public IAsyncResult BeginDisplayMessage(byte[] token, int deviceID, string message, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginDisplayMessage(token, deviceID, message, callback, asyncState);
        }
        public Result EndDisplayMessage(IAsyncResult result)
        {
            return Channel.EndDisplayMessage(result);
        }
        public event EventHandler<GetDeviceConnectionStateCompletedEventArgs> GetDeviceConnectionStateCompleted;
        /// <summary>
        /// Takes a list of device IDs rather than one ID, and returns one list of DeviceStatus
        /// through the out parameter.
        /// </summary>
        public Result GetDeviceConnectionState(byte[] token, List<int> deviceIDs, out List<DeviceStatus> deviceStatuses)
        {
            return Channel.GetDeviceConnectionState(token, deviceIDs, out deviceStatuses);
        }

        public void GetDeviceConnectionStateAsync(byte[] token, List<int> deviceIDs, object userState)
        {
            // The list of IDs travels as a[1] and is cast back to List<Int32>. The same list
            // instance is passed on, so changing it before the begin lambda runs would change what
            // is sent.
            InvokeAsync<GetDeviceConnectionStateCompletedEventArgs>(
                (a, b, c) => Channel.BeginGetDeviceConnectionState((System.Byte[])a[0], (System.Collections.Generic.List<System.Int32>)a[1], b, c)
                ,
                i =>
                {
                    // Declared here so the out list can be returned as the second array element
                    // after the Result.
                    System.Collections.Generic.List<DeviceStatus> deviceStatuses;
                    var result = Channel.EndGetDeviceConnectionState(out deviceStatuses, i);
                    return new object[]
                               {
                                   result,
                                   deviceStatuses
                               };
                },
                GetDeviceConnectionStateCompleted,
                userState,
                token,
                deviceIDs);
        }

        public IAsyncResult BeginGetDeviceConnectionState(byte[] token, List<int> deviceIDs, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetDeviceConnectionState(token, deviceIDs, callback, asyncState);
        }
        /// <summary>
        /// Collects the Result and the deviceStatuses list for a call begun with
        /// BeginGetDeviceConnectionState.
        /// </summary>
        public Result EndGetDeviceConnectionState(out List<DeviceStatus> deviceStatuses, IAsyncResult result)
        {
            return Channel.EndGetDeviceConnectionState(out deviceStatuses, result);
        }


        public event EventHandler<RetrieveEmployeeInfosCompletedEventArgs> RetrieveEmployeeInfosCompleted;
        /// <summary>
        /// overwriteConflict and onlyAdded are both bool and go to the channel in that order;
        /// conflictedEmployeeInfos is filled by the channel.
        /// </summary>
        public Result RetrieveEmployeeInfos(byte[] token, int deviceID, bool overwriteConflict, bool onlyAdded, out List<EmployeeInfo> conflictedEmployeeInfos)
        {
            return Channel.RetrieveEmployeeInfos(token, deviceID, overwriteConflict, onlyAdded, out conflictedEmployeeInfos);
        }

        public void RetrieveEmployeeInfosAsync(byte[] token, int deviceID, bool overwriteConflict, bool onlyAdded, object userState)
        {
            // Four inputs are packed. overwriteConflict is read at a[2] and onlyAdded at a[3];
            // both are Boolean, so swapping the two trailing arguments would not fail any cast and
            // would silently exchange the two flags.
            InvokeAsync<RetrieveEmployeeInfosCompletedEventArgs>(
                (a, b, c) => Channel.BeginRetrieveEmployeeInfos((System.Byte[])a[0], (System.Int32)a[1], (System.Boolean)a[2], (System.Boolean)a[3], b, c)
                ,
                i =>
                {
                    // This local receives the same list the synchronous form calls
                    // conflictedEmployeeInfos; it is returned second in the array.
                    List<EmployeeInfo> employees;
                    var result = Channel.EndRetrieveEmployeeInfos(out employees, i);
                    return new object[]
                               {
                                   result,
                                   employees,
                               };
                },
                RetrieveEmployeeInfosCompleted,
                userState,
                token,
                deviceID,
                overwriteConflict,
                onlyAdded);
        }

        public IAsyncResult BeginRetrieveEmployeeInfos(byte[] token, int deviceID, bool overwriteConflict, bool onlyAdded, System.AsyncCallback callback, object asyncState)
        {
            return Channel.BeginRetrieveEmployeeInfos(token, deviceID, overwriteConflict, onlyAdded, callback, asyncState);
        }
        /// <summary>
        /// Forwards the End half; the out parameter name differs in case from the synchronous form
        /// but carries the same value.
        /// </summary>
        public Result EndRetrieveEmployeeInfos(out List<EmployeeInfo> conflictedemployeeinfos, System.IAsyncResult result)
        {
            return Channel.EndRetrieveEmployeeInfos(out conflictedemployeeinfos, result);
        }

        public event EventHandler<SetDeviceGroupCompletedEventArgs> SetDeviceGroupCompleted;
        /// <summary>
        /// groupID is nullable, so the caller can pass null as well as a group number; the value
        /// goes to the channel unchanged.
        /// </summary>
        public Result SetDeviceGroup(byte[] token, Device device, int? groupID)
        {
            return Channel.SetDeviceGroup(token, device, groupID);
        }

        public void SetDeviceGroupAsync(byte[] token, Device device, int? groupID, object userState)
        {
            // groupID is boxed when packed. A null int? boxes to a null reference, and the
            // (System.Nullable<System.Int32>) unboxing at a[2] turns that null back into an empty
            // int?, so a null group survives the round trip without throwing. Unboxing the same
            // null with a plain (int) cast would throw NullReferenceException.
            InvokeAsync<SetDeviceGroupCompletedEventArgs>(
                (a, b, c) => Channel.BeginSetDeviceGroup((System.Byte[])a[0], (Device)a[1], (System.Nullable<System.Int32>)a[2], b, c)
                ,
                i =>
                {

                    var result = Channel.EndSetDeviceGroup(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                SetDeviceGroupCompleted,
                userState,
                token,
                device,
                groupID);
        }

        /// <summary>
        /// Begin half for setting a device group, with device passed as a whole Device object
        /// rather than an ID.
        /// </summary>
        public IAsyncResult BeginSetDeviceGroup(byte[] token, Device device, int? groupID, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginSetDeviceGroup(token, device, groupID, callback, asyncState);
        }
        public Result EndSetDeviceGroup(IAsyncResult result)
        {
            return Channel.EndSetDeviceGroup(result);
        }
        public event EventHandler<SetDeviceStatusCompletedEventArgs> SetDeviceStatusCompleted;
        /// <summary>
        /// status is a plain bool and is sent with the token and device ID in one blocking call.
        /// </summary>
        public Result SetDeviceStatus(byte[] token, int deviceID, bool status)
        {
            return Channel.SetDeviceStatus(token, deviceID, status);
        }

        public void SetDeviceStatusAsync(byte[] token, int deviceID, bool status, object userState)
        {
            // status is unboxed at a[2] with a (System.Boolean) cast; status and deviceID have
            // different types, so mixing up their order fails at the cast instead of sending wrong
            // values.
            InvokeAsync<SetDeviceStatusCompletedEventArgs>(
                (a, b, c) => Channel.BeginSetDeviceStatus((System.Byte[])a[0], (System.Int32)a[1], (System.Boolean)a[2], b, c)
                ,
                i =>
                {

                    var result = Channel.EndSetDeviceStatus(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                SetDeviceStatusCompleted,
                userState,
                token,
                deviceID,
                status);
        }

        public IAsyncResult BeginSetDeviceStatus(byte[] token, int deviceID, bool status, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginSetDeviceStatus(token, deviceID, status, callback, asyncState);
        }
        public Result EndSetDeviceStatus(IAsyncResult result)
        {
            return Channel.EndSetDeviceStatus(result);
        }
        public event EventHandler<GetDeviceStatusCompletedEventArgs> GetDeviceStatusCompleted;
        /// <summary>
        /// Reads a device's bool status through the channel's out parameter and returns the Result.
        /// </summary>
        public Result GetDeviceStatus(byte[] token, int deviceID, out bool status)
        {
            return Channel.GetDeviceStatus(token, deviceID, out status);
        }

        public void GetDeviceStatusAsync(byte[] token, int deviceID, object userState)
        {
            InvokeAsync<GetDeviceStatusCompletedEventArgs>(
                (a, b, c) => Channel.BeginGetDeviceStatus((System.Byte[])a[0], (System.Int32)a[1], b, c)
                ,
                i =>
                {
                    // The bool out value is boxed when placed in the object array below; whatever
                    // reads it back must unbox it as bool.
                    System.Boolean status;
                    var result = Channel.EndGetDeviceStatus(out status, i);
                    return new object[]
                               {
                                   result,
                                   status
                               };
                },
                GetDeviceStatusCompleted,
                userState,
                token,
                deviceID);
        }

        public IAsyncResult BeginGetDeviceStatus(byte[] token, int deviceID, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetDeviceStatus(token, deviceID, callback, asyncState);
        }
        /// <summary>
        /// Collects the Result and the bool status for a call begun with BeginGetDeviceStatus.
        /// </summary>
        public Result EndGetDeviceStatus(out bool status, IAsyncResult result)
        {
            return Channel.EndGetDeviceStatus(out status, result);
        }
        public event EventHandler<DownloadTrafficsCompletedEventArgs> DownloadTrafficsCompleted;
        /// <summary>
        /// startDate, endDate and traffictype are all nullable and go to the channel as given;
        /// count is filled by the channel's out parameter.
        /// </summary>
        public Result DownloadTraffics(byte[] token, int deviceID, DateTime? startDate, DateTime? endDate, TrafficDownloadType? traffictype, out int count)
        {
            return Channel.DownloadTraffics(token, deviceID, startDate, endDate, traffictype, out count);
        }

        public void DownloadTrafficsAsync(byte[] token, int deviceID, DateTime? startDate, DateTime? endDate, TrafficDownloadType? traffictype, object userState)
        {
            // Five inputs are packed and unboxed by position. startDate (a[2]) and endDate (a[3])
            // share the type DateTime?, so swapping them in the trailing argument list would pass
            // every cast and silently reverse the range. Nulls in any of the three nullable slots
            // unbox back to empty values.
            InvokeAsync<DownloadTrafficsCompletedEventArgs>(
                (a, b, c) => Channel.BeginDownloadTraffics((Byte[])a[0], (Int32)a[1], (DateTime?)a[2], (DateTime?)a[3], (TrafficDownloadType?)a[4], b, c)
                ,
                i =>
                {
                    // count is an Int32 out value; it is boxed as the second array element after
                    // the Result.
                    Int32 count;
                    var result = Channel.EndDownloadTraffics(out count, i);
                    return new object[]
                               {
                                   result,
                                   count
                               };
                },
                DownloadTrafficsCompleted,
                userState,
                token,
                deviceID,
                startDate,
                endDate,
                traffictype);
        }

        public IAsyncResult BeginDownloadTraffics(byte[] token, int deviceID, DateTime? startDate, DateTime? endDate, TrafficDownloadType? traffictype, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginDownloadTraffics(token, deviceID, startDate, endDate, traffictype, callback, asyncState);
        }
        /// <summary>
        /// Collects the Result and the count for a call begun with BeginDownloadTraffics.
        /// </summary>
        public Result EndDownloadTraffics(out int count, IAsyncResult result)
        {
            return Channel.EndDownloadTraffics(out count, result);
        }

        public event EventHandler<UploadFirmwareCompletedEventArgs> UploadFirmwareCompleted;
        /// <summary>
        /// Sends one chunk of a file together with its part, totalPart and sizeFile values in a
        /// single blocking call.
        /// </summary>
        public Result UploadFirmware(byte[] token, byte[] file, int part, int totalPart, int sizeFile)
        {
            return Channel.UploadFirmware(token, file, part, totalPart, sizeFile);
        }

        public void UploadFirmwareAsync(byte[] token, byte[] file, int part, int totalPart, int sizeFile, List<int> deviceIDs, object userState)
        {
            // file is read at a[1] as Byte[], then part, totalPart and sizeFile at a[2], a[3] and
            // a[4]. All three are Int32, so their trailing order must match the lambda exactly:
            // swapping part and totalPart would pass every cast and send the numbers in the wrong
            // fields.
            InvokeAsync<UploadFirmwareCompletedEventArgs>(
                (a, b, c) => Channel.BeginUploadFirmware((Byte[])a[0], (Byte[])a[1], (Int32)a[2], (Int32)a[3], (Int32)a[4], b, c)
                ,
                i =>
                {

                    var result = Channel.EndUploadFirmware(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                UploadFirmwareCompleted,
                userState,
                token,
                file,
                part,
                totalPart,
                sizeFile);
        }

        /// <summary>
        /// Begin half of the chunk upload; arguments go to the channel in the order given.
        /// </summary>
        public IAsyncResult BeginUploadFirmware(byte[] token, byte[] file, int part, int totalPart, int sizeFile, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginUploadFirmware(token, file, part, totalPart, sizeFile, callback, asyncState);
        }
        public Result EndUploadFirmware(IAsyncResult result)
        {
            return Channel.EndUploadFirmware(result);
        }
        public event EventHandler<UpdateFirmWareCompletedEventArgs> UpdateFirmWareCompleted;
        /// <summary>
        /// Takes a list of device IDs and returns a list of UpdateDeviceResult through the out
        /// parameter.
        /// </summary>
        public Result UpdateFirmWare(byte[] token, List<int> deviceIDs, out List<UpdateDeviceResult> resultUpdate)
        {
            return Channel.UpdateFirmWare(token, deviceIDs, out resultUpdate);
        }

        public void UpdateFirmWareAsync(byte[] token, List<int> deviceIDs, object userState)
        {
            // deviceIDs is read back at a[1] as List<Int32>; the end lambda returns the out list
            // as the second array element.
            InvokeAsync<UpdateFirmWareCompletedEventArgs>(
                (a, b, c) => Channel.BeginUpdateFirmWare((Byte[])a[0], (List<Int32>)a[1], b, c)
                ,
                i =>
                {
                    List<UpdateDeviceResult> resultUpdate;
                    var result = Channel.EndUpdateFirmWare(out resultUpdate, i);
                    return new object[]
                               {
                                   result,
                                   resultUpdate
                               };
                },
                UpdateFirmWareCompleted,
                userState,
                token,
                deviceIDs);
        }

        public IAsyncResult BeginUpdateFirmWare(byte[] token, List<int> deviceIDs, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginUpdateFirmWare(token, deviceIDs, callback, asyncState);
        }
        /// <summary>
        /// Collects the Result and the per-device result list for a call begun with
        /// BeginUpdateFirmWare.
        /// </summary>
        public Result EndUpdateFirmWare(out List<UpdateDeviceResult> resultUpdate, IAsyncResult result)
        {
            return Channel.EndUpdateFirmWare(out resultUpdate, result);
        }

        public event EventHandler<ClearDeviceEmployeesCompletedEventArgs> ClearDeviceEmployeesCompleted;
        /// <summary>
        /// employeeCode is nullable; null is passed through to the channel like any other value.
        /// </summary>
        public Result ClearDeviceEmployees(byte[] token, int deviceID, long? employeeCode)
        {
            return Channel.ClearDeviceEmployees(token, deviceID, employeeCode);
        }

        public void ClearDeviceEmployeesAsync(byte[] token, int deviceID, long? employeeCode, object userState)
        {
            // employeeCode is unboxed at a[2] with a (long?) cast, so a null code returns as an
            // empty long? instead of throwing.
            InvokeAsync<ClearDeviceEmployeesCompletedEventArgs>(
                (a, b, c) => Channel.BeginClearDeviceEmployees((byte[])a[0], (int)a[1], (long?)a[2], b, c)
                ,
                i =>
                {

                    var result = Channel.EndClearDeviceEmployees(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                ClearDeviceEmployeesCompleted,
                userState,
                token,
                deviceID,
                employeeCode);
        }

        public IAsyncResult BeginClearDeviceEmployees(byte[] token, int deviceID, long? employeeCode, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginClearDeviceEmployees(token, deviceID, employeeCode, callback, asyncState);
        }
        public Result EndClearDeviceEmployees(IAsyncResult result)
        {
            return Channel.EndClearDeviceEmployees(result);
        }

        public event EventHandler<FormatMemoryDeviceCompletedEventArgs> FormatMemoryDeviceCompleted;
        /// <summary>
        /// Takes only the token and device ID and returns the channel's Result.
        /// </summary>
        public Result FormatMemoryDevice(byte[] token, int deviceID)
        {
            return Channel.FormatMemoryDevice(token, deviceID);
        }

        public void FormatMemoryDeviceAsync(byte[] token, int deviceID, object userState)
        {
            // Two inputs, read back as a[0] and a[1]; the end lambda returns just the Result.
            InvokeAsync<FormatMemoryDeviceCompletedEventArgs>(
                (a, b, c) => Channel.BeginFormatMemoryDevice((byte[])a[0], (int)a[1], b, c)
                ,
                i =>
                {

                    var result = Channel.EndFormatMemoryDevice(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                FormatMemoryDeviceCompleted,
                userState,
                token,
                deviceID);
        }

        public IAsyncResult BeginFormatMemoryDevice(byte[] token, int deviceID, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginFormatMemoryDevice(token, deviceID, callback, asyncState);
        }
        public Result EndFormatMemoryDevice(IAsyncResult result)
        {
            return Channel.EndFormatMemoryDevice(result);
        }
        public event EventHandler<ProgressTaskEventArgs> GetProgressTaskCompleted;
        /// <summary>
        /// Takes only the token; the list of ProgressWork comes back through the out parameter.
        /// </summary>
        public Result GetProgressTask(byte[] token, out List<ProgressWork> progresses)
        {
            return Channel.GetProgressTask(token, out progresses);
        }

        /// <summary>
        /// This event uses ProgressTaskEventArgs, unlike the other events, whose argument types are
        /// named after the operation; the type given to InvokeAsync must match the one
        /// GetProgressTaskCompleted carries.
        /// </summary>
        public void GetProgressTaskAsync(byte[] token, object userState)
        {
            InvokeAsync<ProgressTaskEventArgs>(
                (a, b, c) => Channel.BeginGetProgressTask((byte[])a[0], b, c)
                ,
                i =>
                {
                    // The out list is returned as the second array element after the Result.
                    List<ProgressWork> progresses;
                    var result = Channel.EndGetProgressTask(out progresses, i);
                    return new object[]
                               {
                                   result,
                                   progresses
                               };
                },
                GetProgressTaskCompleted,
                userState,
                token);
        }

        /// <summary>
        /// Convenience overload that calls the two-argument form with a null userState.
        /// </summary>
        public void GetProgressTaskAsync(byte[] token)
        {
            GetProgressTaskAsync(token, null);
        }

        public IAsyncResult BeginGetProgressTask(byte[] token, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetProgressTask(token, callback, asyncState);
        }
        public Result EndGetProgressTask(out List<ProgressWork> progresses, IAsyncResult result)
        {
            return Channel.EndGetProgressTask(out progresses, result);
        }
        public event EventHandler<CancelTaskCompletedEventArgs> CancelTaskCompleted;
        /// <summary>
        /// Sends a list of ProgressWork items to the channel in one blocking call and returns its
        /// Result.
        /// </summary>
        public Result CancelTask(byte[] token, List<ProgressWork> progresses)
        {
            return Channel.CancelTask(token, progresses);
        }

        public void CancelTaskAsync(byte[] token, List<ProgressWork> progresses, object userState)
        {
            // progresses is read back at a[1] as List<ProgressWork>; the same list instance is
            // passed on, not a copy.
            InvokeAsync<CancelTaskCompletedEventArgs>(
                (a, b, c) => Channel.BeginCancelTask((byte[])a[0], (List<ProgressWork>)a[1], b, c)
                ,
                i =>
                {

                    var result = Channel.EndCancelTask(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                CancelTaskCompleted,
                userState,
                token,
                progresses);
        }

        public IAsyncResult BeginCancelTask(byte[] token, List<ProgressWork> progresses, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginCancelTask(token, progresses, callback, asyncState);
        }
        public Result EndCancelTask(IAsyncResult result)
        {
            return Channel.EndCancelTask(result);
        }

        public event EventHandler<GetDeviceCategoriesCompletedEventArgs> GetDeviceCategoriesCompleted;
        /// <summary>
        /// Takes only the token and returns the category list through the out parameter.
        /// </summary>
        public Result GetDeviceCategories(byte[] token, out List<DeviceCategory> categories)
        {
            return Channel.GetDeviceCategories(token, out categories);
        }

        public void GetDeviceCategoriesAsync(byte[] token, object userState)
        {
            // Only token is packed, as a[0]; the category list comes back through the end lambda
            // as the second array element.
            InvokeAsync<GetDeviceCategoriesCompletedEventArgs>(
                (a, b, c) => Channel.BeginGetDeviceCategories((byte[])a[0], b, c)
                ,
                i =>
                {
                    List<DeviceCategory> categories;
                    var result = Channel.EndGetDeviceCategories(out categories, i);
                    return new object[]
                               {
                                   result,
                                   categories
                               };
                },
                GetDeviceCategoriesCompleted,
                userState,
                token);
        }

        /// <summary>
        /// Convenience overload that calls the two-argument form with a null userState.
        /// </summary>
        public void GetDeviceCategoriesAsync(byte[] token)
        {
            GetDeviceCategoriesAsync(token, null);
        }

        public IAsyncResult BeginGetDeviceCategories(byte[] token, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetDeviceCategories(token, callback, asyncState);
        }
        public Result EndGetDeviceCategories(out List<DeviceCategory> categories, IAsyncResult result)
        {
            return Channel.EndGetDeviceCategories(out categories, result);
        }

        public event EventHandler<SendEmployeeToDeviceCompletedEventArgs> SendEmployeeToDeviceCompleted;
        /// <summary>
        /// employeeID comes before deviceID here, the reverse of the ID order used by most calls in
        /// this class that take a device ID.
        /// </summary>
        public Result SendEmployeeToDevice(byte[] token, int employeeID, int deviceID)
        {
            return Channel.SendEmployeeToDevice(token, employeeID, deviceID);
        }

        public void SendEmployeeToDeviceAsync(byte[] token, int employeeID, int deviceID, object userState)
        {
            // employeeID is read at a[1] and deviceID at a[2]; both are Int32, so swapping the two
            // trailing arguments would pass both casts and send each ID in the other's place.
            InvokeAsync<SendEmployeeToDeviceCompletedEventArgs>(
                (a, b, c) => Channel.BeginSendEmployeeToDevice((Byte[])a[0], (Int32)a[1], (Int32)a[2], b, c)
                ,
                i =>
                {

                    var result = Channel.EndSendEmployeeToDevice(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                SendEmployeeToDeviceCompleted,
                userState,
                token,
                employeeID,
                deviceID);
        }

        public IAsyncResult BeginSendEmployeeToDevice(byte[] token, int employeeID, int deviceID, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginSendEmployeeToDevice(token, employeeID, deviceID, callback, asyncState);
        }
        public Result EndSendEmployeeToDevice(IAsyncResult result)
        {
            return Channel.EndSendEmployeeToDevice(result);
        }

        public event EventHandler<DeleteEmployeeFromDeviceCompletedEventArgs> DeleteEmployeeFromDeviceCompleted;
        /// <summary>
        /// employeeID and employeeCode are both nullable and are sent to the channel as given, with
        /// deviceID last.
        /// </summary>
        public Result DeleteEmployeeFromDevice(byte[] token, int? employeeID, long? employeeCode, int deviceID)
        {
            return Channel.DeleteEmployeeFromDevice(token, employeeID, employeeCode, deviceID);
        }

        public void DeleteEmployeeFromDeviceAsync(byte[] token, int? employeeID, long? employeeCode, int deviceID, object userState)
        {
            // a[1] is unboxed as Int32? and a[2] as Int64?, so either may be null without the
            // casts throwing; deviceID at a[3] is a plain Int32 and would throw
            // NullReferenceException on unboxing if its slot held null.
            InvokeAsync<DeleteEmployeeFromDeviceCompletedEventArgs>(
                (a, b, c) => Channel.BeginDeleteEmployeeFromDevice((Byte[])a[0], (Int32?)a[1], (Int64?)a[2], (Int32)a[3], b, c)
                ,
                i =>
                {

                    var result = Channel.EndDeleteEmployeeFromDevice(i);
                    return new object[]
                               {
                                   result,
                               };
                },
                DeleteEmployeeFromDeviceCompleted,
                userState,
                token,
                employeeID,
                employeeCode,
                deviceID);
        }

        public IAsyncResult BeginDeleteEmployeeFromDevice(byte[] token, int? employeeID, long? employeeCode, int deviceID, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginDeleteEmployeeFromDevice(token, employeeID, employeeCode, deviceID, callback, asyncState);
        }
        public Result EndDeleteEmployeeFromDevice(IAsyncResult result)
        {
            return Channel.EndDeleteEmployeeFromDevice(result);
        }

        public event EventHandler<GetDeviceSettingSchemaCompletedEventArgs> GetDeviceSettingSchemaCompleted;
        /// <summary>
        /// deviceType is an int and culture a string; settingSchema is filled by the channel's out
        /// parameter.
        /// </summary>
        public Result GetDeviceSettingSchema(byte[] token, int deviceType, string culture, out SettingInfo settingSchema)
        {
            return Channel.GetDeviceSettingSchema(token, deviceType, culture, out settingSchema);
        }

        public void GetDeviceSettingSchemaAsync(byte[] token, int deviceType, string culture, object userState)
        {
            // deviceType at a[1] and culture at a[2] have different types, so an order mix-up
            // fails at the casts; the schema comes back through the end lambda as the second array
            // element.
            InvokeAsync<GetDeviceSettingSchemaCompletedEventArgs>(
                (a, b, c) => Channel.BeginGetDeviceSettingSchema((Byte[])a[0], (Int32)a[1], (string)a[2], b, c)
                ,
                i =>
                {
                    SettingInfo settingSchema;
                    var result = Channel.EndGetDeviceSettingSchema(out settingSchema, i);
                    return new object[]
                               {
                                   result,
                                   settingSchema
                               };
                },
                GetDeviceSettingSchemaCompleted,
                userState,
                token,
                deviceType,
                culture);
        }

        /// <summary>
        /// Begin half of the schema read; its IAsyncResult goes to the matching End call to collect
        /// the Result and the SettingInfo.
        /// </summary>
        public IAsyncResult BeginGetDeviceSettingSchema(byte[] token, int deviceType, string culture, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetDeviceSettingSchema(token, deviceType, culture, callback, asyncState);
        }
    }
}
