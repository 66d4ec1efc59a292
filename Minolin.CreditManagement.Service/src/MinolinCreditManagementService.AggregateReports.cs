/*
 * Fills the aggregate transaction reports for users and for cards from typed table adapters,
 * writing the result list into the event args passed in. Both handlers follow the same order. They
 * open the adapter's connection first, and a failure there is logged and returned as
 * ConnectionError. They then run the query and copy each row into a report object, turning null
 * database columns into null properties. Any query or mapping error is logged and returned as
 * Error, and the connection is closed in a finally block either way. Successful is returned only
 * after the list has been assigned to the args.
 */
using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;
using System.Windows.Forms;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service.ReportDataSetTableAdapters;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        #region OnGetUserTransactionAggregateReport
        /// <summary>
        /// userID is not used in the body. The report is filtered only by the date range and the
        /// optional transaction type in e.
        /// </summary>
        private Result OnGetUserTransactionAggregateReport(int userID, ClientSocketService.OnGetUserTransactionAggregateReportEventArgs e)
        {
            UserTransactionAggregateReportTableAdapter tableAdapter = new UserTransactionAggregateReportTableAdapter();

            var conn = tableAdapter.Connection;
            try
            {
                // The connection is opened explicitly so that a connection failure can be reported
                // separately from a query failure.
                conn.Open();
            }
            catch (Exception exp)
            {
                Program.Logger.AddLog("Cannot open connection", exp);
                return Result.ConnectionError;
            }

            try
            {
                // ToDate is moved one day forward before it reaches the query, and a null ToDate
                // or TransactionType is passed on as null. The Is…Null checks are needed because
                // typed-row property getters throw on a DBNull column. TransactionType is cast to
                // the enum without a null check.
                e.UserTransactions = tableAdapter.GetUserTransactionAggregate(e.FromDate, e.ToDate == null ? null : (DateTime?)e.ToDate.Value.AddDays(1), e.TransactionType == null ? null : (byte?)e.TransactionType.Value).Select(n => new UserTransactionAggregateReport
                {
                    FirstName = (n.IsFirstNameNull() ? null : n.FirstName),
                    LastName = (n.IsLastNameNull() ? null : n.LastName),
                    TransactionType = (UserTransactionType)(n.TransactionType),
                    Amount = (n.IsAmountNull() ? (long?)null : n.Amount)
                }).ToList();

            }
            catch (Exception exp)
            {
                Program.Logger.AddLog("OnGetUserTransactionAggregateReport", exp);
                return Result.Error;
            }
            finally
            {
                // Runs after both the success path and the Error return, so the connection is
                // never left open once it has been opened.
                conn.Close();
            }
            return Result.Successful;
        }
        #endregion

        #region OnGetCardTransactionAggregateReport
        /// <summary>
        /// Same flow as the user report, with GroupID added as the first query filter and
        /// SerialNumber copied per row. userID is not used here either.
        /// </summary>
        private Result OnGetCardTransactionAggregateReport(int userID, ClientSocketService.OnGetCardTransactionAggregateReportEventArgs e)
        {
            CradTransactionAggregateReportsTableAdapter tableAdapter = new CradTransactionAggregateReportsTableAdapter();

            var conn = tableAdapter.Connection;
            try
            {
                conn.Open();
            }
            catch (Exception exp)
            {
                Program.Logger.AddLog("Cannot open connection", exp);
                return Result.ConnectionError;
            }

            try
            {
                // ToDate gets the same one-day shift as the user report. Amount is converted to
                // long? only when the column is not null.
                e.CardTransactions = tableAdapter.GetCradTransactionAggregate(e.GroupID, e.FromDate, e.ToDate == null ? null : (DateTime?)e.ToDate.Value.AddDays(1), e.TransactionType == null ? null : (byte?)e.TransactionType.Value).Select(n => new CardTransactionAggregateReport
                {
                    FirstName = (n.IsFirstNameNull() ? null : n.FirstName),
                    LastName = (n.IsLastNameNull() ? null : n.LastName),
                    TransactionType = (CardTransactionType)(n.TransactionType),
                    Amount = (n.IsAmountNull() ? (long?)null : (long?)n.Amount),
                    SerialNumber = (n.IsSerialNumberNull() ? null : n.SerialNumber)
                }).ToList();

            }
            catch (Exception exp)
            {
                Program.Logger.AddLog("OnGetCardTransactionAggregateReport", exp);
                return Result.Error;
            }
            finally
            {
                conn.Close();
            }
            return Result.Successful;
        }
        #endregion
    }
}
