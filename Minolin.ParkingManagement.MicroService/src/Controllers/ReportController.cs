/*
 * Serves three read-only report queries over HTTP GET: credit logs, financial logs and traffic
 * logs. Each endpoint first checks the token header through Global.ValidateToken and returns that
 * result unchanged when it is non-null, with its out list set to null. Otherwise it packs its
 * optional filters into a name-to-value dictionary and passes it to SqlWrapper.ExecuteReader,
 * which fills the out list. A non-null result from that call is returned as is; otherwise the
 * endpoint returns Results.Ok.
 */
using Microsoft.AspNetCore.Http;
using Minolin.Core;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.MicroService.ServiceModel.Records;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using System.Collections.Generic;
using System.Data.Common;

namespace Minolin.ParkingManagement.MicroService.Controllers
{
    [Minolin.MicroService.ServiceModel.Controller("Report")]
    public class ReportController
    {
        /// <summary>
        /// One logger instance, used by every endpoint for both the token check and the SQL wrapper
        /// call.
        /// </summary>
        LoggerBase _logger;
        public ReportController(FileLogger loggerBase) => _logger = loggerBase;


        [HttpGet("GetCreditLogs", "application/json", false)]
        public IResult GetCreditLogs
            (
            UserInfo userInfo,
            DateTime? start,
            DateTime? end,
            string? carPlate,
            string? firstName,
            string? lastName,
            long? customerID,
            string? price,
            [Header("token")] string token, out List<CreditLogReport>? creditLogReports)
        {
            var r = Global.ValidateToken(token, _logger, out var adminFee);
            if (r != null)
            {
                // The out list must be assigned on every return path, so the rejected-token path
                // sets it to null before returning the validation result.
                creditLogReports = null;
                return r;
            }

            // Filters that were not supplied stay in the dictionary as null entries rather than
            // being left out. The dictionary therefore always has the same seven keys, whatever
            // the caller sends.
            var dic = new Dictionary<string, object?>()
            {
                { "Start",start },
                { "End",end },
                { "CarPlate",carPlate },
                { "FirstName",firstName },
                { "LastName", lastName},
                { "CustomerID", customerID},
                { "Price", price},
            };
            // Rows come back only through the out list. Results.Ok carries no body of its own, so
            // a maintainer changing the response must keep that list assigned.
            r = SqlWrapper.ExecuteReader(dic, _logger, out creditLogReports);
            if (r != null) return r;
            return Results.Ok();
        }

        [HttpGet("GetFinancialLogs", "application/json", false)]
        public IResult GetFinancialLogs
            (
            UserInfo userInfo,
            DateTime? start,
            DateTime? end,
            string? carPlate,
             byte? type,
            long? userID,
            long? parkingID,
            long? doorID,
            string? price,
            [Header("token")] string token, out List<FinancialLogReport>? financialLogReports)
        {
            var r = Global.ValidateToken(token, _logger, out var adminFee);
            if (r != null)
            {
                financialLogReports = null;
                return r;
            }

            // Same pattern as the credit query, with eight keys. Type is nullable here, so a
            // request without a type passes a null entry.
            var dic = new Dictionary<string, object?>()
            {
                { "Start",start },
                { "End",end },
                { "Type",type },
                { "CarPlate",carPlate },
                { "ParkingID", parkingID},
                { "DoorID", doorID},
                { "UserName", userID},
                { "Price", price},
            };
            r = SqlWrapper.ExecuteReader(dic, _logger, out financialLogReports);
            if (r != null) return r;
            return Results.Ok();
        }

        /// <summary>
        /// Shape of one traffic report row. Every member after Type is nullable, so those columns
        /// may come back as null in the list.
        /// </summary>
        public record TrafficLogReport(
            DateTime DateTime,
            string CarPlate,
            byte Type,
            float? TotalPrice,
            string? TariffName,
            bool? PaymentType,
            float? RemainingCredit,
            string? ParkingName);


        [HttpGet("GetTrafficLogReports", "application/json", false)]
        public IResult GetTrafficLogReports
            (
            UserInfo userInfo,
            DateTime? start,
            DateTime? end,
            string? CarPlate,
            byte Type,
            float? TotalPrice,
            string? TariffName,
            bool? PaymentType,
            float? RemainingCredit,
            string? ParkingName,
            [Header("token")] string token, out List<TrafficLogReport>? trafficLogReports)
        {
            var r = Global.ValidateToken(token, _logger, out var adminFee);
            if (r != null)
            {
                // Same out-parameter rule as the other endpoints: the list is nulled before
                // returning the failed validation result.
                trafficLogReports = null;
                return r;
            }

            // nameof yields each parameter's own name, for example nameof(TotalPrice) gives
            // "TotalPrice". Renaming a parameter therefore changes the key sent to the SQL
            // wrapper. Type is a non-nullable byte, so its entry always holds a number, unlike the
            // other filters.
            var dic = new Dictionary<string, object?>()
            {
                { "Start",start },
                { "End",end },
                {nameof(CarPlate),CarPlate},
                {nameof(Type),Type },
                { nameof(TotalPrice),TotalPrice },
                {nameof(TariffName),TariffName},
                {nameof(PaymentType),PaymentType},
                { nameof(RemainingCredit),RemainingCredit },
                {nameof(ParkingName),ParkingName},
            };
            // Fills trafficLogReports from the query. A non-null result from the wrapper replaces
            // the Ok response.
            r = SqlWrapper.ExecuteReader(dic, _logger, out trafficLogReports);
            if (r != null) return r;
            return Results.Ok();
        }
    }
}
