/*
 * Manages customer credit entries over HTTP behind the shared token check: listing through
 * GetCredits, removal through RemoveCredit, and adding. Adding a credit must also raise the
 * customer's credit, so both writes run in one SqlHelper transaction. That transaction is
 * committed only when both writes succeed.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Minolin.Core;
using Minolin.Core.DependencyInjection;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using System.Data.SqlClient;

namespace Minolin.ParkingManagement.MicroService.Controllers;

[Controller("Credit")]
public class CreditController
{
    private readonly LoggerBase _logger;
    public CreditController(FileLogger loggerBase) => _logger = loggerBase;

    #region Actions

    /// <summary>
    /// An HTTP GET method to get Credit.
    /// </summary>
    [HttpGet]
    public IResult GetCredits(long? creditID, long? customerID, float? price, DateTime? dateTime, [Header("token")] string token, out List<Credit>? credits)
    {
        IResult? result = Global.ValidateToken(token, _logger, out _);
        if (result is not null)
        {
            credits = null;
            return result;
        }

        // Every filter is sent even when null. How a null narrows the query is decided by the
        // GetCredits procedure.
        Dictionary<string, object?> keyValuePairs = new()
        {
            { "CreditID", creditID },
            { "CustomerID", customerID },
            { "Price", price },
            { "DateTime", dateTime },
        };

        result = SqlWrapper.ExecuteReader(keyValuePairs, _logger, out credits, "GetCredits");
        if (result is not null)
            return result;

        return Results.Ok(null);
    }

    /// <summary>
    /// An HTTP POST method to Add Credit.
    /// </summary>
    [HttpPost]
    public IResult AddCredit(Credit credit, [Header("token")] string token, out long creditID)
    {
        IResult? r = Global.ValidateToken(token, _logger, out _);
        if (r is not null)
        {
            creditID = 0;
            return r;
        }

        using SqlHelper helper = new();

        // Assigned before the transaction so creditID has a value on every return path.
        creditID = 0;
        helper.BeginTransaction();

        try
        {
            creditID = helper.ExecuteScalar<long, Credit>(credit, null, "AddCredit");
            // EditCustomerCredit receives the credit's customer and price under Customer property
            // names, so CustomerID 7 and Price 50 become ID=7 and Credit=50. Whether the procedure
            // adds to the balance or overwrites it is decided there.
            var x = helper.ExecuteNonQuery(new Dictionary<string, object?>
            {
                { nameof(Customer.ID), credit.CustomerID },
                { nameof(Customer.Credit), credit.Price }
            }, "EditCustomerCredit");

            // An affected-row count of zero, as with an unknown CustomerID, leaves the transaction
            // uncommitted and returns a Problem even though AddCredit already produced creditID.
            if (x > 0)
            {
                helper.Commit();
                r = Results.Ok();
            }
            else
            {
                _logger.AddLog("Update customer credit not completed", LoggingLevel.Critical);
                r = Results.Problem("ویرایش اعتبار مشتری با خطا مواجه شد");
            }
        }
        catch (InvalidOperationException ex)
        {
            _logger.AddLog(ex.Message, ex, LoggingLevel.Critical);
            // Only this exception type is rethrown after logging; SQL and other failures become a
            // Problem response.
            throw;
        }
        catch (SqlException ex)
        {
            _logger.AddLog(ex.Message, ex, LoggingLevel.Critical);
            r = Results.Problem();
        }
        catch (Exception ex)
        {
            _logger.AddLog(ex.Message, ex, LoggingLevel.Critical);
            r = Results.Problem();
        }

        return r;
    }

    /// <summary>
    /// An HTTP DELETE method to Remove Credit.
    /// </summary>
    [HttpDelete]
    public IResult RemoveCredit([Header("token")] string token, long creditID)
    {
        IResult? result = Global.ValidateToken(token, _logger, out _);
        if (result is not null)
            return result;

        result = SqlWrapper.ExecuteNonQuery(creditID, _logger, "RemoveCredit");
        if (result is not null)
            return result;
        return Results.Ok(null);
    }
    #endregion
}
