/*
 * Exposes blacklist records over HTTP: read, add, edit and remove. Each action first checks the
 * token header with Global.ValidateToken and, when that returns a result, sends it back as the
 * response. Otherwise the work goes to a stored procedure named after the action, through
 * SqlWrapper or, for editing, a SqlHelper transaction. Query rows and new IDs leave through out
 * parameters, while the returned IResult is an empty Ok on success, so callers read both.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Minolin.Core;
using Minolin.Core.DependencyInjection;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.MicroService.ServiceModel.Records;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using System.Data.SqlClient;

namespace Minolin.ParkingManagement.MicroService.Controllers;

[Controller("BlackList")]
public class BlackListController
{
    private readonly LoggerBase _logger;

    public BlackListController(FileLogger loggerBase)
    {
        _logger = loggerBase;
    }

    #region Actions
    [HttpGet]
    public IResult GetBlackList(UserInfo userInfo, long? id, string? carPlate, [Header("token")] string token, out List<BlackList>? blackList)
    {
        IResult? r1 = Global.ValidateToken(token, _logger, out _);
        if (r1 is not null)
        {
            blackList = null;
            return r1;
        }

        return GetBlackList(id, carPlate, out blackList);
    }

    /// <summary>
    /// Has no token check and no HTTP attribute, so callers that have already validated can use it.
    /// A null id or carPlate is still sent to GetBlackList as a parameter.
    /// </summary>
    public IResult GetBlackList(long? id, string? carPlate, out List<BlackList>? blackList)
    {
        Dictionary<string, object?> keyValuePairs = new()
        {
            { "ID", id },
            { "CarPlate", carPlate }
        };

        IResult? r1 = SqlWrapper.ExecuteReader(keyValuePairs, _logger, out blackList, "GetBlackList");
        if (r1 is not null)
            return r1;

        return Results.Ok(null);
    }

    [HttpPost]
    public IResult AddBlackList(UserInfo userInfo, BlackList blackList, [Header("token")] string token, out long blackListID)
    {
        IResult? r1 = Global.ValidateToken(token, _logger, out _);
        if (r1 is not null)
        {
            blackListID = 0;
            return r1;
        }

        // The whole BlackList object is the parameter source, and the scalar returned by
        // AddBlackList becomes blackListID.
        r1 = SqlWrapper.ExecuteScalar(blackList, _logger, out blackListID, "AddBlackList");
        if (r1 is not null)
            return r1;

        return Results.Ok(null);
    }

    [HttpPut]
    public IResult EditBlackList(UserInfo userInfo, BlackList blackList, [Header("token")] string token)
    {
        IResult? r1 = Global.ValidateToken(token, _logger, out _);
        if (r1 is not null)
            return r1;

        using SqlHelper helper = new();
        // The edit is committed only when ExecuteNonQuery returns without throwing. Any exception
        // is logged as critical and becomes a bare Problem response.
        helper.BeginTransaction();
        try
        {
            helper.ExecuteNonQuery(blackList, "EditBlackList");
            helper.Commit();
        }
        catch (InvalidOperationException ex)
        {
            _logger.AddLog(ex.Message, ex, LoggingLevel.Critical);
            r1 = Results.Problem();
        }
        catch (SqlException ex)
        {
            _logger.AddLog(ex.Message, ex, LoggingLevel.Critical);
            r1 = Results.Problem();
        }
        catch (Exception ex)
        {
            _logger.AddLog(ex.Message, ex, LoggingLevel.Critical);
            r1 = Results.Problem();
        }

        if (r1 is not null)
            return r1;

        return Results.Ok(null);
    }

    [HttpDelete]
    public IResult RemoveBlackList(UserInfo userInfo, long id, [Header("token")] string token)
    {
        IResult? r1 = Global.ValidateToken(token, _logger, out _);
        if (r1 is not null)
            return r1;

        r1 = SqlWrapper.ExecuteNonQuery(id, _logger, "RemoveBlackList");
        if (r1 is not null)
            return r1;

        return Results.Ok(null);
    }
    #endregion
}
