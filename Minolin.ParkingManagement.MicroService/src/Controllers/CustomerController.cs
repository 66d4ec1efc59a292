/*
 * Customer endpoints that check the request token and then read or write customer rows and their
 * vehicles through SqlWrapper and SqlHelper. Reads run one filtered query and, on request, one
 * more vehicle query per customer, writing each enriched record back into the list. AddCustomer
 * and EditCustomer work inside one SqlHelper transaction: first the customer row, then the vehicle
 * rows, with a single Commit at the end. A non-null IResult from a helper always means failure and
 * is returned as-is. Query results go back to the caller through out parameters.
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
    [Controller("Customer")]
    public class CustomerController
    {
        /// <summary>
        /// Shared by every action to log failures; filled once by the constructor.
        /// </summary>
        readonly LoggerBase _logger;
        /// <summary>
        /// Takes the concrete FileLogger but keeps it only as LoggerBase, so nothing below depends
        /// on file logging.
        /// </summary>
        public CustomerController(FileLogger loggerBase)
        {
            _logger = loggerBase;
        }

        [HttpGet]
        public IResult GetCustomers(bool? hasVehicles, long? id, string firstName, string lastName, string nationalCode, [Header("token")] string token, out List<Customer> customers)
        {
            // A non-null result means the token was rejected. Every controller action that takes a
            // token starts with this check. None of the actions in this controller read isAdmin,
            // so any accepted token is enough here.
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                // An out parameter must be assigned on every return path, so the list is set to
                // null before the early return.
                customers = null;
                return validationResult;
            }

            // Every filter is always sent, and unused ones go as null; how null filters are
            // treated is left to the query.
            var Result = SqlWrapper.ExecuteReader(new Dictionary<string, object>
            {
                { "ID", id },
                { "FirstName", firstName },
                { "LastName", lastName },
                { "NationalCode", nationalCode },
            }, _logger, out customers);
            if (Result != null) return Result;

            // The nullable flag is compared to true, so both null and false skip vehicle loading.
            // A null list also fails the Count test and skips the loop.
            if (hasVehicles == true && customers?.Count > 0)
            {
                for (int i = 0; i < customers.Count; i++)
                {

                    // This issues one vehicle query per customer. For example, 3 matching
                    // customers with hasVehicles=true cost 1 + 3 queries. The first failing query
                    // ends the whole call, and customers already enriched stay in the out list.
                    Result = SqlWrapper.ExecuteReader(new Dictionary<string, object> { { "CustomerID", customers[i].ID } },
                        _logger, out List<CustomerVehicle> vehicles,"GetCustomerVehicles");
                    if (Result != null) return Result;

                    // The record is copied with `with` and the copy replaces the list slot,
                    // because the record itself is not changed in place.
                    customers[i] = customers[i] with { Vehicles = vehicles };
                }
            }

            // Ok carries no body; the data travels in the out list.
            return Results.Ok();
        }

        /// <summary>
        /// Has no HTTP attribute and no token check, and filters only by customer ID.
        /// </summary>
        public IResult GetCustomerVehicles(long id, out List<CustomerVehicle> customerVehicles)
        {
            var Result = SqlWrapper.ExecuteReader(new Dictionary<string, object>
            {
                { "CustomerID", id },
            }, _logger, out customerVehicles);
            if (Result != null) return Result;

            return Results.Ok();
        }

        /// <summary>
        /// Expects at most one matching row, looked up by plate or card number. Has no token check.
        /// </summary>
        public IResult GetCustomer(string carPlate, string cardNumber, out Customer customer)
        {
            var Result = SqlWrapper.ExecuteReaderSingleRow(new Dictionary<string, object>
            {
                { "CarPlate", carPlate },
                { "CardNumber", cardNumber },
            }, _logger, out customer, "GetCustomerByVehicle");
            if (Result != null) return Result;

            return Results.Ok();
        }

        [HttpPost]
        public IResult AddCustomer(Customer customer, [Header("token")] string token, out long customerID)
        {
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                customerID = 0;
                return validationResult;
            }
            // A customer must arrive with at least one vehicle. Otherwise the call fails before
            // any SQL runs, with an empty problem message.
            if (customer.Vehicles == null || customer.Vehicles.Count == 0)
            {
                customerID = 0;
                return Results.Problem("");
            }

            using (SqlHelper sqlHelper = new())
            {
                // Assigned before the try so that every catch path returns with customerID already
                // set.
                customerID = 0;
                sqlHelper.BeginTransaction();
                try
                {
                    // Inserts the customer row on the transaction's connection and reads back a
                    // single scalar.
                    var addResult = sqlHelper.ExecuteScalar<int, Customer>(customer);
                    // Turns the scalar into customerID. On a non-null result, the label and the
                    // NationalCode are handed over for that result's message.
                    var IDResult = Classes.Global.CheckSqlResult<long>(addResult, "کد ملی", customer.NationalCode, out customerID);
                    if (IDResult == null)
                    {
                        // Each vehicle is inserted with the new customerID passed as an extra
                        // parameter beside the vehicle's own fields.
                        foreach (var item in customer.Vehicles)
                        {
                            sqlHelper.ExecuteNonQuery<CustomerVehicle>(item,
                                new Dictionary<string, object>
                                {
                                        { "CustomerID", customerID },
                                }
                                , "AddCustomerVehicle");
                        }
                        // Reached only after every vehicle insert returned. Any exception skips
                        // it.
                        sqlHelper.Commit();
                    }
                    else
                    {
                        return IDResult;
                    }
                }
                catch (InvalidOperationException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    return Results.Problem(ex.Message);
                }
                catch (SqlException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    return Results.Problem(ex.Message);
                }
                catch (Exception ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    return Results.Problem(ex.Message);
                }
            }
            // Reached after Commit, and also when execution leaves the using block without an
            // earlier return.
            return Results.Ok();
        }

        [HttpPut]
        public IResult EditCustomer(Customer customer, [Header("token")] string token)
        {
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                return validationResult;
            }

            // As with AddCustomer, an edit must carry at least one vehicle.
            if (customer.Vehicles == null || customer.Vehicles.Count == 0)
            {
                return Results.Problem("");
            }

            using (SqlHelper sqlHelper = new())
            {
                sqlHelper.BeginTransaction();
                try
                {
                    var editResult = sqlHelper.ExecuteScalar<object, Customer>(customer, null, "EditCustomer");
                    // Vehicles are replaced, not merged. All rows for the customer are removed and
                    // then the submitted list is inserted. For example, 3 stored vehicles edited
                    // down to 2 leave exactly those 2.
                    sqlHelper.ExecuteNonQuery(new Dictionary<string, object>
                    {
                        { "CustomerID", customer.ID },
                    }, "RemoveCustomerVehicle");
                    foreach (var item in customer.Vehicles)
                    {
                        sqlHelper.ExecuteNonQuery<CustomerVehicle>(item,
                            new Dictionary<string, object>
                            {
                                    { "CustomerID", customer.ID },
                            }
                            , "AddCustomerVehicle");
                    }
                    // Commits the update, the removal and all inserts together.
                    sqlHelper.Commit();
                }
                catch (InvalidOperationException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    // Unlike AddCustomer, edit failures return a problem without the exception
                    // message; the message goes only to the log.
                    return Results.Problem();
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

        /// <summary>
        /// Sends only ID and Credit, so no other field of the passed customer is written. The
        /// helper's failure result becomes false, and success becomes true.
        /// </summary>
        public bool EditCustomerCredit(Customer customer)
        {
            var Result = SqlWrapper.ExecuteNonQuery(new Dictionary<string, object>
            {
                { "ID", customer.ID },
                { "Credit", customer.Credit },
            }, _logger, "EditCustomerCredit");
            if (Result != null) return false;

            return true;
        }

        [HttpDelete]
        public IResult RemoveCustomer(long customerID, [Header("token")] string token)
        {
            var validationResult = Classes.Global.ValidateToken(token, _logger, out var isAdmin);
            if (validationResult != null)
            {
                return validationResult;
            }

            // The raw customer ID is passed as the only argument to the removal command.
            var Result = SqlWrapper.ExecuteNonQuery(customerID, _logger, "RemoveCustomer");
            if (Result != null) return Result;

            return Results.Ok();
        }
    }
}
