/*
 * Exposes read, edit and add operations for plug-in parameters as HTTP endpoints, each backed by a
 * named stored procedure called through SqlWrapper. Every attributed endpoint first checks the
 * request token with Global.ValidateToken and returns that result unchanged when it is non-null.
 * Edit and add also require the admin flag from that check, while reading does not. The token-free
 * overloads do the database work, and they map a null wrapper result to Results.Ok.
 */
using Microsoft.Extensions.Configuration;
using Minolin.Core;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.MicroService.ServiceModel.Records;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using System.Data.SqlClient;

namespace Minolin.ParkingManagement.MicroService.Controllers
{
    [Controller("PlugInParameter")]
    public class PlugInParameterController
    {
        private LoggerBase _logger;
        public PlugInParameterController(FileLogger loggerBase)
        {
            _logger = loggerBase;
        }

        [HttpGet]
        public IResult GetPlugInParameters(UserInfo userInfo, long? plugInParameterID, long? deviceTypeID, string key, [Header("token")] string token, out List<PlugInParameter>? plugInParameters)
        {
            IResult? result;
            // A non-null result means the token was rejected; the out list is still assigned
            // because C# requires every out parameter to be set before returning.
            if ((result = Global.ValidateToken(token, _logger, out _)) != null)
            {
                plugInParameters = null;
                return result;
            }
            return GetPlugInParameters(plugInParameterID, deviceTypeID, key, out plugInParameters);
        }
        public IResult GetPlugInParameters(long? plugInParameterID, long? deviceTypeID, string key, out List<PlugInParameter>? plugInParameters)
        {
            // The dictionary keys name the parameters sent with "GetPlugInParameters", and null
            // filter values are passed as they are.
            IResult? result = SqlWrapper.ExecuteReader(new Dictionary<string, object?>() { { "PlugInParameterID", plugInParameterID }, { "DeviceTypeID", deviceTypeID }, { "Key", key } }, _logger, out plugInParameters, "GetPlugInParameters");
            if (result != null) return result;
            return Results.Ok();
        }
        [HttpPut]
        public IResult EditPlugInParameters(UserInfo userInfo, List<PlugInParameter> plugInParameters, [Header("token")] string token)
        {
            IResult? result;
            if ((result = Global.ValidateToken(token, _logger, out var isAdmin)) != null)
            {
                return result;
            }
            // The check uses != true, so both false and null are refused.
            if (isAdmin != true)
            {
                return Results.Unauthorized();
            }
            return EditPlugInParameters(plugInParameters);
        }
        public IResult EditPlugInParameters(List<PlugInParameter> plugInParameters)
        {
            // Each item gets its own call, and the loop stops at the first failure; items written
            // before it are not undone here. An empty list returns Ok without any call.
            foreach (var item in plugInParameters)
            {
                IResult? result = SqlWrapper.ExecuteNonQuery(item, _logger, "EditPlugInParameter");
                if (result != null) return result;
            }
            return Results.Ok();
        }
        [HttpPost]
        public IResult AddPlugInParameters(UserInfo userInfo, PlugInParameter plugInParameter, [Header("token")] string token, out long? pluginParameterID)
        {
            IResult? result;
            if ((result = Global.ValidateToken(token, _logger, out var isAdmin)) != null)
            {
                pluginParameterID = null;
                return result;
            }
            if (isAdmin != true)
            {
                pluginParameterID = null;
                return Results.Unauthorized();
            }
            return AddPlugInParameters(plugInParameter, out pluginParameterID);
        }
        public IResult AddPlugInParameters( PlugInParameter plugInParameter,out long? pluginParameterID)
        {
            // The scalar returned by "AddPlugInParameters" comes back through pluginParameterID.
            IResult? result = SqlWrapper.ExecuteScalar<long?,PlugInParameter>(plugInParameter, _logger,out  pluginParameterID, "AddPlugInParameters");
            if (result != null) return result;
            return Results.Ok();
        }
    }
}
