/*
 * Exposes traffic-log records over HTTP by turning request arguments into named parameters for SQL
 * scripts picked by name from ITrafficLogScript and run through SqlWrapper. Each public endpoint
 * first checks the header token with Global.ValidateToken and returns its result as is when
 * non-null. A non-null result from the SQL call ends the request the same way; otherwise the
 * endpoint returns Ok, with any data in its out parameter. The overloads without a token skip
 * validation and can be called directly by other code.
 */
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.MicroService.ServiceModel.Records;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.Definition.SqlScripts;
using Minolin.ParkingManagement.MicroService.Classes;

namespace Minolin.ParkingManagement.MicroService.Controllers;

[Controller("TrafficLog")]
public class TrafficLogController(Core.FileLogger loggerBase)
{
    /// <summary>
    /// Held as the base logger type and passed to every token check and SQL call.
    /// </summary>
    private Core.LoggerBase _logger = loggerBase;

    [HttpGet]
    public IResult GetTrafficLogs(UserInfo userInfo, DateTime? start, DateTime? end, string carPlate, string cardNumber, 
        byte? type, long? doorID, long? parkingID,[Header]string token, out List<TrafficLogReport> TrafficLogs)
    {
        // Any non-null result ends the request before the database is touched.
        var validateResult = Global.ValidateToken(token, _logger, out _);
        if (validateResult is not null)
        {
            // Out parameters must be assigned on every path, so the early return sets null.
            TrafficLogs = null;
            return validateResult;
        }

        // Every filter is sent even when null, so the script gets all seven parameters on each
        // call.
        var parameters = new Dictionary<string, object?>
        {
            { "End",end },
            {"Start",start },
            { "CarPlate",carPlate },
            { "CardNumber",cardNumber },
            { "Type",type },
            { "DoorID",doorID },
            { "ParkingID",parkingID }
        };
        var executeResult = SqlWrapper.ExecuteReader(parameters, _logger, out TrafficLogs,
            nameof(ITrafficLogScript.GetTrafficLogs));
        if (executeResult is not null)
        {
            return executeResult;
        }

        return Results.Ok();
    }
    
    /// <summary>
    /// Unlike GetLastTraffic, this overload checks no token and returns Ok even when no row is
    /// found, leaving trafficLog at its default.
    /// </summary>
    public IResult GetLastTrafficLog(string carPlate, string cardNumber, out LastTrafficLog trafficLog)
    {
        var parameters = new Dictionary<string, object?>
        {
            { "CarPlate",carPlate },
            { "CardNumber",cardNumber }
        };
        var executeResult = SqlWrapper.ExecuteReaderSingleRow(parameters, _logger, out trafficLog,
            nameof(ITrafficLogScript.GetLastTrafficLog));
        if (executeResult is not null)
        {
            return executeResult;
        }

        return Results.Ok();
    }

    /// <summary>
    /// The route name differs from the method name, so the endpoint is reached as
    /// GetLastTrafficLog.
    /// </summary>
    [HttpGet("GetLastTrafficLog", "application/json")]
    public IResult GetLastTraffic(string carPlate, string cardNumber, [Header] string token, out LastTrafficLog trafficLog)
    {
        var validateResult = Global.ValidateToken(token, _logger, out _);
        if (validateResult is not null)
        {
            trafficLog = null;
            return validateResult;
        }

        var parameters = new Dictionary<string, object?>
        {
            { "CarPlate", carPlate },
            { "CardNumber", cardNumber }
        };
        var executeResult = SqlWrapper.ExecuteReaderSingleRow(parameters, _logger, out trafficLog,
            nameof(ITrafficLogScript.GetLastTrafficLog));
        if (executeResult is not null)
        {
            return executeResult;
        }

        // An empty result is reported as NotFound instead of an Ok with no data.
        if (trafficLog == default)
        {
            return Results.NotFound();

        }

        return Results.Ok();
    }
    
    [HttpPost]
    public IResult AddTrafficLog(UserInfo userInfo, TrafficLog TrafficLog, [Header]string token,out long TrafficLogID)
    {
        var validateResult = Global.ValidateToken(token, _logger, out _);
        if (validateResult is not null)
        {
            TrafficLogID = 0;
            return validateResult;
        }

        // After validation, the insert is delegated to the overload that takes no token.
        return AddTrafficLog(TrafficLog, out TrafficLogID);
    }

    public IResult AddTrafficLog(TrafficLog TrafficLog, out long TrafficLogID)
    {
        // The script's scalar result is written into TrafficLogID.
        var executeResult = SqlWrapper.ExecuteScalar(TrafficLog, _logger, out TrafficLogID,
            nameof(ITrafficLogScript.AddTrafficLog));
        if (executeResult is not null)
        {
            return executeResult;
        }

        return Results.Ok();
    }

    [HttpPut]
    public IResult EditTrafficLog(UserInfo userInfo, TrafficLog TrafficLogID,[Header] string token)
    {
        var validateResult = Global.ValidateToken(token, _logger, out _);
        if (validateResult is not null)
        {
            return validateResult;
        }

        // The whole TrafficLog record is passed as the parameter source, and the script's scalar
        // reply is kept in message.
        var executeResult = SqlWrapper.ExecuteScalar(TrafficLogID, _logger, out object message,
            nameof(ITrafficLogScript.EditTrafficLog));
        if (executeResult is not null)
        {
            return executeResult;
        }

        // Global.CheckSqlResult is given the scalar reply together with the record's ID, and a
        // non-null result from it is returned as is.
        executeResult = Global.CheckSqlResult(message, nameof(Definition.TrafficLog.ID), TrafficLogID.ID, out message);
        if (executeResult is not null)
        {
            return executeResult;
        }

        return Results.Ok();
    }

    [HttpDelete]
    public IResult RemoveTrafficLog(UserInfo userInfo, long TrafficLogID,[Header]string token)
    {
        var validateResult = Global.ValidateToken(token, _logger, out _);
        if (validateResult is not null)
        {
            return validateResult;
        }
        // The bare ID value is the only parameter source, and no row data is read back.
        var executeResult = SqlWrapper.ExecuteNonQuery(TrafficLogID, _logger,
            nameof(ITrafficLogScript.RemoveTrafficLog));
        if (executeResult is not null)
        {
            return executeResult;
        }

        return Results.Ok();
    }
}
