/*
 * Device-type endpoints that check the request token and then query or insert device types through
 * SqlWrapper. Each HTTP action validates first and then hands off to a token-free overload with
 * the same name, which does the database work. Adding a type also requires isAdmin. A non-null
 * IResult from a helper is treated as failure and returned unchanged.
 */
using Microsoft.AspNetCore.Http;
using Minolin.Core;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using System.Collections.Generic;

namespace Minolin.ParkingManagement.MicroService.Controllers
{
    [Controller("DeviceType")]
    public class DeviceTypeController
    {
        readonly LoggerBase _logger;
        public DeviceTypeController(FileLogger loggerBase)
        {
            _logger = loggerBase;
        }

        [HttpGet]
        public IResult GetDeviceTypes(long? deviceTypeID, string name, string pluginKey, byte? typeID, [Header("token")] string token, out List<DeviceType> deviceTypes)
        {
            // Any token that passes validation may list device types. isAdmin is not consulted for
            // reads.
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                deviceTypes = null;
                return validationResult;
            }

            // The arguments are passed in the order the overload declares them: ID, name, plugin
            // key, then type ID.
            return GetDeviceTypes(out deviceTypes, deviceTypeID, name, pluginKey, typeID);
        }

        /// <summary>
        /// A token-free overload for internal callers. Every filter defaults to null and is always
        /// sent.
        /// </summary>
        public IResult GetDeviceTypes(out List<DeviceType> deviceTypes, long? deviceTypeID = null, string name = null, string pluginKey = null, byte? typeID = null)
        {
            var Result = SqlWrapper.ExecuteReader(new Dictionary<string, object>
            {
                { "ID", deviceTypeID },
                { "Name", name },
                { "PluginKey", pluginKey },
                { "TypeID", typeID },
            }, _logger, out deviceTypes, "GetDeviceTypes");
            if (Result != null) return Result;

            // The extra query runs only for a lookup by ID that matched exactly one row. Its
            // failure result is returned in place of the list result.
            if (deviceTypeID != null && deviceTypes?.Count == 1)
            {
                Result = SqlWrapper.ExecuteReader(new Dictionary<string, object> { { "deviceTypeID", deviceTypeID } }, _logger,
                    out List<DeviceParameter> parameters, "GetDeviceParameters");
                if (Result != null) return Result;
            }
            return Results.Ok();
        }

        [HttpPost]
        public IResult AddDeviceType(DeviceType deviceType, [Header("token")] string token, out long deviceTypeID)
        {
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                deviceTypeID = 0;
                return validationResult;
            }
            // Both null and false isAdmin are refused, and deviceTypeID is set to 0 first.
            if (isAdmin != true)
            {
                deviceTypeID = 0;
                return Results.Unauthorized();
            }

            // Only validated admin requests reach the token-free insert below.
            return AddDeviceType(deviceType, out deviceTypeID);
        }

        public IResult AddDeviceType(DeviceType deviceType, out long deviceTypeID)
        {
            // Inserts the type and reads the new ID from the scalar result straight into
            // deviceTypeID.
            var Result = SqlWrapper.ExecuteScalar(deviceType, _logger, out deviceTypeID, "AddDeviceType");
            if (Result != null) return Result;

            return Results.Ok();
        }
    }
}
