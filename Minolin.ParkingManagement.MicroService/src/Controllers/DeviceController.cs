/*
 * Device endpoints that check the request token, read devices with their parameters, and let
 * admins add, edit and remove devices. Reads query devices and then run one parameter query per
 * device, replacing each record with a `with` copy that holds its parameters. Writes require
 * isAdmin and at least one parameter. Inside one SqlHelper transaction they store the device row
 * and checks its result. Then they write the parameter rows and commit. A non-null IResult from
 * any helper is a failure and is returned unchanged.
 */
using Microsoft.AspNetCore.Http;
using Minolin.Core;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Minolin.ParkingManagement.MicroService.Controllers
{
    [Controller("Device")]
    public class DeviceController
    {
        readonly LoggerBase _logger;
        public DeviceController(FileLogger loggerBase)
        {
            _logger = loggerBase;
        }

        [HttpGet]
        public IResult GetDevices(long? deviceID, long? doorID, byte? typeID, string name, bool? isLocal, [Header("token")] string token, out List<Device> devices)
        {
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                devices = null;
                return validationResult;
            }

            // Passes through every HTTP filter except pluginTypeID, which stays at its default of
            // null. Named arguments keep name and isLocal in the right slots after the skipped
            // parameter.
            return GetDevices(out devices, deviceID, doorID, typeID, name: name, isLocal: isLocal);
        }

        /// <summary>
        /// This token-free overload does the querying. Each filter is optional and defaults to
        /// null.
        /// </summary>
        public IResult GetDevices(out List<Device> devices, long? deviceID = null, long? doorID = null, byte? typeID = null, byte? pluginTypeID = null, string name = null, bool? isLocal = null)
        {
            IResult Result = SqlWrapper.ExecuteReader(new Dictionary<string, object>
            {
                { "ID", deviceID },
                { "DoorID", doorID },
                { "TypeID", typeID },
                { "PluginTypeID", pluginTypeID },
                { "Name", name },
                { "IsLocal", isLocal },
            }, _logger, out devices, "GetDevices");
            if (Result != null) return Result;

            // One GetDeviceParameters query runs per device: n devices cost 1 + n queries. The
            // first failure returns at once, and devices before it already hold their parameters.
            if (devices?.Count > 0)
            {
                for (int i = 0; i < devices.Count; i++)
                {
                    Result = SqlWrapper.ExecuteReader(new Dictionary<string, object> { { "DeviceID", devices[i].ID } },
                        _logger, out List<DeviceParameter> parameters, "GetDeviceParameters");
                    if (Result != null) return Result;

                    devices[i] = devices[i] with { Parameters = parameters };
                }
            }

            return Results.Ok();
        }

        /// <summary>
        /// Filters by parking and door and returns matching devices with their parameters. It
        /// follows the same per-device loop as GetDevices.
        /// </summary>
        [HttpGet(produces: "application/json")]
        public IResult GetParkingCameras(long? parkingID, long? doorID, [Header("token")] string token, out List<Device> devices)
        {
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                devices = null;
                return validationResult;
            }

            var Result = SqlWrapper.ExecuteReader(new Dictionary<string, object>
            {
                { "ParkingID", parkingID },
                { "DoorID", doorID },
            }, _logger, out devices);
            if (Result != null) return Result;

            if (devices?.Count > 0)
            {
                for (int i = 0; i < devices.Count; i++)
                {
                    Result = SqlWrapper.ExecuteReader(new Dictionary<string, object> { { "DeviceID", devices[i].ID } },
                        _logger, out List<DeviceParameter> parameters, "GetDeviceParameters");
                    if (Result != null) return Result;

                    devices[i] = devices[i] with { Parameters = parameters };
                }
            }

            return Results.Ok();
        }

        [HttpPost]
        public IResult AddDevice(Device device, [Header("token")] string token, out long deviceID)
        {
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                deviceID = 0;
                return validationResult;
            }

            // Comparing with true means a null isAdmin is refused just like false. deviceID is
            // still assigned first to satisfy the out rule.
            if (isAdmin != true)
            {
                deviceID = 0;
                return Results.Unauthorized();
            }
            // A device must come with at least one parameter, checked before any SQL runs.
            if (device.Parameters == null || device.Parameters.Count == 0)
            {
                deviceID = 0;
                return Results.Problem("");
            }

            using (SqlHelper sqlHelper = new())
            {
                // Set before the try so the catch paths leave with deviceID assigned.
                deviceID = 0;
                sqlHelper.BeginTransaction();
                try
                {
                    // Inserts the device row and reads back a nullable long scalar.
                    var addResult = sqlHelper.ExecuteScalar<long?, Device>(device);
                    // Converts the scalar into deviceID. The label and device.Name are handed over
                    // for the message when a non-null result is returned.
                    var IDResult = Classes.Global.CheckSqlResult<long>(addResult, "نام دستگاه", device.Name, out deviceID);
                    if (IDResult != null)
                    {
                        // Reset because CheckSqlResult may have written to deviceID before
                        // reporting the failure.
                        deviceID = 0;
                        return IDResult;
                    }
                    foreach (var item in device.Parameters)
                    {
                        // Each parameter is copied with the new deviceID so every row links to the
                        // inserted device.
                        sqlHelper.ExecuteNonQuery<DeviceParameter>(item with { DeviceID = deviceID }, "AddDeviceParameter");
                    }
                    sqlHelper.Commit();
                }
                catch (InvalidOperationException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    throw;
                }
                catch (SqlException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    return Results.Problem();
                }
                catch (Exception ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    return Results.Problem();
                }
            }
            return Results.Ok();
        }

        [HttpPut]
        public IResult EditDevice(Device device, [Header("token")] string token)
        {
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                return validationResult;
            }

            if (isAdmin != true)
            {
                return Results.Unauthorized();
            }
            if (device.Parameters == null || device.Parameters.Count == 0)
            {
                return Results.Problem("");
            }

            using (SqlHelper sqlHelper = new())
            {
                sqlHelper.BeginTransaction();
                try
                {
                    var editResult = sqlHelper.ExecuteScalar<object, Device>(device, null, "EditDevice");
                    // Checks the update's scalar the same way AddDevice does, passing the same
                    // label and the device's Name. A non-null result ends the call before
                    // parameters are touched.
                    var IDResult = Classes.Global.CheckSqlResult(editResult, "نام دستگاه", device.Name, out editResult);
                    if (IDResult != null)
                    {
                        return IDResult;
                    }
                    // Replaces parameters wholesale: all rows for the device are removed and the
                    // submitted list is inserted. For example, 4 old rows edited to 2 end as those
                    // 2.
                    sqlHelper.ExecuteNonQuery(new Dictionary<string, object>
                    {
                        { "DeviceID", device.ID },
                    }, "RemoveDeviceParameter");
                    foreach (var item in device.Parameters)
                    {
                        // Stamps each parameter with device.ID, so DeviceID values in the request
                        // body do not decide the owner.
                        DeviceParameter parameter = item with { DeviceID = device.ID };
                        sqlHelper.ExecuteNonQuery(parameter, "AddDeviceParameter");
                    }
                    // The update, removal and inserts take effect together only here.
                    sqlHelper.Commit();
                }
                catch (InvalidOperationException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    throw;
                }
                catch (SqlException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    return Results.Problem();
                }
                catch (Exception ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    return Results.Problem();
                }
            }
            return Results.Ok();
        }

        [HttpDelete]
        public IResult RemoveDevice(long deviceID, [Header("token")] string token)
        {
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                return validationResult;
            }

            if (isAdmin != true)
            {
                return Results.Unauthorized();
            }

            // Only admins reach this point. The bare device ID is the only argument to the removal
            // command.
            var Result = SqlWrapper.ExecuteNonQuery(deviceID, _logger, "RemoveDevice");
            if (Result != null) return Result;

            return Results.Ok();
        }

        /// <summary>
        /// Returns door-level parameter rows for one door. A null doorID is still sent as the
        /// filter value.
        /// </summary>
        [HttpGet(produces: "application/json")]
        public IResult GetDoorDeviceParameter(long? doorID, [Header("token")] string token, out List<DoorDeviceParameter> parameters)
        {
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                parameters = null;
                return validationResult;
            }

            var Result = SqlWrapper.ExecuteReader(new Dictionary<string, object>
            {
                { "DoorID", doorID },
            }, _logger, out parameters, "GetDoorDeviceParameter");
            if (Result != null) return Result;

            return Results.Ok();
        }
    }
}
