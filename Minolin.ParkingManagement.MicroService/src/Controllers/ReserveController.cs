/*
 * Lists, adds and removes reservations over HTTP, each endpoint gated by Global.ValidateToken on
 * the token header and backed by one SqlWrapper call. A failed token check is returned directly,
 * with any out value set to null or 0. Otherwise the SQL call's non-null result is returned, or
 * Results.Ok when it is null. The GET endpoint only validates the token and then delegates to a
 * second GetReserves overload, which takes no token and builds the filter dictionary.
 */
using Minolin.Core;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.MicroService.ServiceModel.Records;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;

namespace Minolin.ParkingManagement.MicroService.Controllers
{
    [Minolin.MicroService.ServiceModel.Controller("Reserve")]
    public class ReserveController
    {
        readonly LoggerBase _logger;

        public ReserveController(FileLogger loggerBase) => _logger = loggerBase;

        [HttpGet]
        public IResult GetReserves
            (
            UserInfo userInfo,
            long? reserveID,
            long? tariff,
            byte? paymentTypeID,
            string? placeNumber,
            DateTime? start,
            DateTime? end,
            long? customerID,
            [Header("token")] string token, out List<Reserve>? reserves)
        {
            var r = Global.ValidateToken(token, _logger, out var isSuperUser);
            if (r != null)
            {
                reserves = null;
                return r;
            }
            // Token validation has already passed at this point; the overload below does the
            // actual query.
            return GetReserves(reserveID, tariff, paymentTypeID, placeNumber, start, end, customerID, out reserves);
        }

        /// <summary>
        /// Token-free overload that builds a seven-key filter dictionary, with null for any filter
        /// not given, and reads the matching rows into reserves. It does no token check, so
        /// validation is left to whoever calls it.
        /// </summary>
        public IResult GetReserves
            (
            long? reserveID,
            long? tariff,
            byte? paymentTypeID,
            string? placeNumber,
            DateTime? start,
            DateTime? end,
            long? customerID, out List<Reserve>? reserves)
        {
            var dic = new Dictionary<string, object?>()
            {
                 { "ReserveID", reserveID},
                { "Tariff", tariff},
                { "PaymentTypeID", paymentTypeID},
                { "PlaceNumber", placeNumber},
                { "Start", start},
                { "End", end},
                { "CustomerID", customerID},
            };
            var r = SqlWrapper.ExecuteReader(dic, _logger, out reserves);
            if (r != null) return r;
            return Results.Ok();
        }

        [HttpPost]
        public IResult AddReserve(UserInfo userInfo, Reserve reserve, [Header("token")] string token, out long reserveID)
        {
            var r = Global.ValidateToken(token, _logger, out var isSuperUser);
            if (r != null)
            {
                // The out ID must be assigned on every path, so it is set to 0 when the token
                // check fails.
                reserveID = 0;
                return r;
            }

            // The whole Reserve object is handed to ExecuteScalar, and its single scalar result
            // becomes reserveID.
            r = SqlWrapper.ExecuteScalar(reserve, _logger, out reserveID);
            if (r != null) return r;
            return Results.Ok();
        }

        [HttpDelete]
        public IResult RemoveReserve(UserInfo userInfo, long reserveID, [Header("token")] string token)
        {
            var r = Global.ValidateToken(token, _logger, out var isSuperUser);
            if (r != null) return r;

            // Only the ID goes to ExecuteNonQuery. No rows or scalar value come back, only the
            // optional error result.
            r = SqlWrapper.ExecuteNonQuery(reserveID, _logger);
            if (r != null) return r;
            return Results.Ok();
        }
    }
}
