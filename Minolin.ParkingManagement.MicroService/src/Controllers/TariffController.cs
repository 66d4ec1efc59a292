/*
 * Serves the tariff endpoints: reading, adding, editing and removing tariffs with their detail
 * rows. Reads need any valid token, and writes also need the admin flag. GetTariffs queries the
 * tariffs and then runs one detail query per tariff, attaching the results through record
 * with-expressions. AddTariff and EditTariff run the tariff row and its detail rows through one
 * SqlHelper inside a transaction and commit only after every statement succeeds. RemoveTariff runs
 * a single script.
 */
using Microsoft.AspNetCore.Http;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.Definition.SqlScripts;
using Minolin.ParkingManagement.MicroService.Classes;
using System;
using System.Data.SqlClient;

namespace Minolin.ParkingManagement.MicroService.Controllers;

[Controller("Tariff")]
public class TariffController
{
    /// <summary>
    /// The logger is supplied as a FileLogger through the constructor and is used for token checks,
    /// SQL wrappers and exception logging.
    /// </summary>
    private readonly Core.LoggerBase _logger;

    public TariffController(Core.FileLogger loggerBase) => _logger = loggerBase;

    [HttpGet]
    public IResult GetTariffs(long? id, string name, byte? timingType, bool? tariffType, [Header] string token, out List<Tariff> tariffs)
    {
        var validateResult = Global.ValidateToken(token, _logger, out _);
        if (validateResult is not null)
        {
            tariffs = null;
            return validateResult;
        }

        return GetTariffs(id, name, timingType, tariffType, out tariffs);
    }

    public IResult GetTariffs(long? id, string name, byte? timingType, bool? tariffType, out List<Tariff> tariffs)
    {
        var parameters = new Dictionary<string, object?>()
        {
            {nameof(Tariff.ID),id},
            {nameof(Tariff.Name),name},
            {nameof(Tariff.TimingType),timingType},
            {nameof(Tariff.TariffType),tariffType}
        };
        var executeResult = SqlWrapper.ExecuteReader(parameters, _logger, out tariffs,
            nameof(ITariffScript.GetTariffs));
        if (executeResult is not null)
        {
            return executeResult;
        }

        // This issues one extra query per tariff; three tariffs cost four queries in total.
        if (tariffs?.Count > 0)
        {
            for (var i = 0; i < tariffs.Count; i++)
            {
                parameters = new Dictionary<string, object?>()
                {
                    {nameof(TariffDetail.TariffID),tariffs[i].ID}
                };
                executeResult = SqlWrapper.ExecuteReader(parameters, _logger, out List<TariffDetail> tariffDetails,
                    nameof(ITariffScript.GetTariffDetails));
                if (executeResult is not null)
                {
                    return executeResult;
                }

                // Tariff is a record, so the with-expression builds a copy carrying the details
                // and puts it back in the same list slot.
                tariffs[i] = tariffs[i] with { TariffDetails = tariffDetails };
            }
        }

        return Results.Ok();
    }

    [HttpPost]
    public IResult AddTariff(Tariff tariff, [Header] string token, out long tariffID)
    {
        var validateResult = Global.ValidateToken(token, _logger, out bool? isAdmin);
        if (validateResult is not null)
        {
            tariffID = 0;
            return validateResult;
        }

        if (!isAdmin.GetValueOrDefault())
        {
            tariffID = 0;
            return Results.Unauthorized();
        }

        // The using declaration disposes the helper at method exit, including the early returns
        // inside the try.
        using var sqlHelper = new SqlHelper();
        // Setting the id to 0 before the transaction keeps the out parameter assigned on the paths
        // that end in a caught exception.
        tariffID = 0;

        IResult? executeResult;

        sqlHelper.BeginTransaction();
        try
        {
            var response = sqlHelper.ExecuteScalar<object, Tariff>(tariff, scriptName: nameof(ITariffScript.AddTariff));
            // CheckSqlResult turns the scalar into the new tariff id, or yields an error result
            // that is returned with the id reset to 0.
            executeResult = Global.CheckSqlResult(response, "tariff", tariff.Name, out tariffID);
            if (executeResult is not null)
            {
                tariffID = 0;
                return executeResult;
            }

            if (tariff.TariffDetails is not null)
            {
                foreach (var tariffDetail in tariff.TariffDetails)
                {
                    // Each detail is copied with the id just inserted, so it links to this tariff;
                    // the id is also passed as an explicit parameter.
                    sqlHelper.ExecuteNonQuery(tariffDetail with { TariffID = tariffID },
                        new Dictionary<string, object>() { { nameof(TariffDetail.TariffID), tariffID } },
                        nameof(ITariffScript.AddTariffDetails));
                }
            }

            // Commit is reached only when the header and every detail statement ran without
            // throwing.
            sqlHelper.Commit();
        }
        catch (InvalidOperationException ex)
        {
            // An InvalidOperationException is logged and rethrown, while SQL and other exceptions
            // become a Problem result.
            _logger.AddLog(ex.Message, ex);
            throw;
        }
        catch (SqlException e)
        {
            _logger.AddLog(e.Message, e);
            executeResult = Results.Problem();
        }
        catch (Exception e)
        {
            _logger.AddLog(e.Message, e);
            executeResult = Results.Problem();
        }

        // executeResult is null here only after a successful commit.
        if (executeResult is not null)
        {
            return executeResult;
        }

        return Results.Ok();
    }

    [HttpPut]
    public IResult EditTariff(Tariff tariff, [Header] string token)
    {
        var validateResult = Global.ValidateToken(token, _logger, out bool? isAdmin);
        if (validateResult is not null)
        {
            return validateResult;
        }

        if (!isAdmin.GetValueOrDefault())
        {
            return Results.Unauthorized();
        }

        using var sqlHelper = new SqlHelper();

        IResult? executeResult;

        sqlHelper.BeginTransaction();
        try
        {
            var response = sqlHelper.ExecuteScalar<object, Tariff>(tariff, scriptName: nameof(ITariffScript.EditTariff));
            // The converted value is written back into response and not used again; only the error
            // result matters here.
            executeResult = Global.CheckSqlResult(response, nameof(Tariff.Name), tariff.Name, out response);
            if (executeResult is not null)
            {
                return executeResult;
            }

            if (tariff.TariffDetails is not null|| tariff.TariffDetails?.Count>=0)
            {
                // Stored details are deleted and the request's list is inserted in full, so an
                // empty list clears all details for the tariff.
                sqlHelper.ExecuteNonQuery(new Dictionary<string,object>
                {
                    {nameof(TariffDetail.TariffID), tariff.ID }    
                },nameof(ITariffScript.RemoveTariffDetails));

                foreach (var tariffDetail in tariff.TariffDetails)
                {
                    sqlHelper.ExecuteNonQuery(tariffDetail with { TariffID = tariff.ID },
                        new Dictionary<string, object>() { { nameof(TariffDetail.TariffID), tariff.ID } },
                        nameof(ITariffScript.AddTariffDetails));
                }
            }

            sqlHelper.Commit();
        }
        catch (InvalidOperationException ex)
        {
            _logger.AddLog(ex.Message, ex);
            throw;
        }
        catch (SqlException e)
        {
            _logger.AddLog(e.Message, e);
            executeResult = Results.Problem();
        }
        catch (Exception e)
        {
            _logger.AddLog(e.Message, e);
            executeResult =Results.Problem();
        }

        if (executeResult is not null)
        {
            return executeResult;
        }

        return Results.Ok();
    }

    [HttpDelete]
    public IResult RemoveTariff(long tariffID, [Header] string token)
    {
        var validateResult = Global.ValidateToken(token, _logger, out bool? isAdmin);
        if (validateResult is not null)
        {
            return validateResult;
        }

        if (!isAdmin.GetValueOrDefault())
        {
            return Results.Unauthorized();
        }
        
        // This is a single statement with no transaction; a non-null result reports its failure.
        var executeResult = SqlWrapper.ExecuteNonQuery(tariffID,
                                                                                _logger, nameof(ITariffScript.RemoveTariff));

        if (executeResult is not null)
        {
            return executeResult;
        }

        return Results.Ok();
    }
}
