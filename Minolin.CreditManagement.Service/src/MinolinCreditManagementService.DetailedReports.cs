/*
 * Serves client-socket requests for a license check, a customer lookup by card, and three
 * transaction reports. Each handler passes a lambda, the event args and true to RunWithCheck. The
 * lambda returns a Result code and writes its output onto the event args. The database handlers
 * share one pattern: build a table adapter, open its connection, map the returned rows into client
 * objects, and close the connection in a finally block. A failed open yields
 * CannotConnectToSystem, while a failed query or mapping is logged and yields UnknownProblem. The
 * report handlers pass the day after ToDate as the query's upper bound.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.PlugInManagement;
using Solmevel.ServiceProcess;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service.PlugIn;
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Windows;
using static Solmevel.ProgramHelper;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
       
        /// <summary>
        /// Only logs the new connection state at Debug level; it does not react to it.
        /// </summary>
        private void p_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            Program.Logger.AddLog("Device Connection State Changed " + e.ConnectionState, LoggingLevel.Debug);
        }
        
        private void PrvClientSocketService_OnCheckBuffetLicense(object sender, ClientSocketService.OnCheckBuffetLicenseEventArgs e)
        {
            // The lambda ignores its userID argument and only inspects Program.Abilities.
            RunWithCheck(userID =>
            {
                try
                {
                    // Index 1 of Abilities gates this check. The length test keeps a short array
                    // from throwing, so an array of 0 or 1 entries also yields OutOfAbility.
                    if (Program.Abilities.Length <= 1 || Program.Abilities[1] == false)
                    {

                        return Result.OutOfAbility;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception here maps to UnknownError, not the UnknownProblem code the
                    // database handlers return.
                    Program.Logger.AddLog("OnCheckBuffetLicense", ex);
                    return Result.UnknownError;
                }

                // Done is reached only when Abilities[1] is true.
                return Result.Done;
            }, e, true);
        }

        private void PrvClientSocketService_OnGetCustomerWithCardId(object sender, ClientSocketService.OnGetCustomerWithCardIdEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var table = new ServiceDataSetTableAdapters.CustomerTableAdapter();
                var con = table.Connection;

                try
                {
                    // Opening is tried on its own so that a connection failure gets its own result
                    // code, distinct from a query failure.
                    con.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.CannotConnectToSystem;
                }

                // The adapter runs on this transaction; closing the connection in the finally
                // block ends it.
                var tran = con.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                table.Transaction = tran;

                try
                {
                    // FirstOrDefault leaves e.Customer null when no row matches the card, and the
                    // handler still returns Done; if several rows match, the first is used. Each
                    // null column becomes a null property, and the card ID is widened to int? for
                    // that.
                    e.Customer = table.GetCustomerWithCardId(e.CardId).Select(n => new Customer()
                    {
                        CardID = n.IsCardIDNull() ? null : (int?)n.CardID,
                        CellPhone = n.IsCellPhoneNull() ? null : n.CellPhone,
                        FirstName = n.IsFirstNameNull() ? null : n.FirstName,
                        ID = n.ID,
                        LastName = n.IsLastNameNull() ? null : n.LastName,
                        NationalCode = n.IsNationalCodeNull() ? null : n.NationalCode,
                        Phone = n.IsPhoneNull() ? null : n.Phone,
                        Status = n.Status,
                        SerialNumber = n.IsSerialNumberNull() ? null : n.SerialNumber,
                    }).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    // On failure e.Customer is not assigned, and the connection is still closed by
                    // the finally block.
                    Program.Logger.AddLog("OnGetCustomerWithCardId", ex);
                    return Result.UnknownProblem;
                }
                finally { con.Close(); }

                return Result.Done;
            }, e, true);
        }

       
        private void PrvClientSocketService_OnGetCardTransactionDetailedReport(object sender, ClientSocketService.OnGetCardTransactionDetailedReportEventArgs e)
        {
            RunWithCheck(userID =>
            {
                // Unlike the customer lookup, the report handlers do not open a transaction on the
                // connection.
                var table = new ReportDataSetTableAdapters.CardTransactionDetailedDenotativeReportTableAdapter();
                var con = table.Connection;

                try
                {
                    con.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.CannotConnectToSystem;
                }

               

                try
                {
                    // ToDate is shifted one day forward before querying, so ToDate = the 10th
                    // sends the 11th, and a null ToDate stays null. When both names are null
                    // CustomerFullName is a single space; with one missing it keeps a leading or
                    // trailing space. EndTime is the time of day of the row's DateTime, but it is
                    // set only when StartTime is present. TransactionType is always Item.
                    var report = table.GetCardTransactionDetailedDenotativeReport(e.ItemID, e.FromDate, e.ToDate == null ? null : (DateTime?)e.ToDate.Value.AddDays(1), e.CardID).Select(n => new CardTransactionDetailedDenotativeReport {
                        TransactionCode = n.ID,
                        Amount = n.IsAmountNull() ? null : (long?)n.Amount,
                        DateTime = n.IsDateTimeNull() ? null : (DateTime?)n.DateTime,
                        CustomerFullName = (n.IsFirstNameNull() ? "" : n.FirstName) + " " + (n.IsLastNameNull() ? "" : n.LastName),
                        ItemName = n.ItemName,
                        TransactionType = CardTransactionType.Item,
                        StartTime = n.IsStartTimeNull() ? "" : n.StartTime.TimeOfDay.ToString("hh\\:mm\\:ss"),
                        EndTime = n.IsStartTimeNull() ? null : (TimeSpan?)n.DateTime.TimeOfDay,
                        IntDuration = n.IsDurationNull() ? null : (int?)n.Duration,


                    }).ToList();
                    // Converts IntDuration from minutes into an hh:mm:ss string: 135 gives hours =
                    // 2 and min = 135 - 120 = 15, so the result is "02:15:00". Rows whose
                    // IntDuration is null keep Duration unset.
                    for (int i = 0; i < report.Count; i++)
                    {
                        if (report[i].IntDuration != null)
                        {
                            int hours = report[i].IntDuration.Value / 60;
                            int min = report[i].IntDuration.Value - (hours * 60);
                            TimeSpan ts = new TimeSpan(hours, min, 0);
                            report[i].Duration = ts.ToString("hh\\:mm\\:ss");
                        }
                    }
                    // The list is handed to the event args only after every duration is filled in,
                    // so a failure partway leaves e.CardTransactions unassigned.
                    e.CardTransactions = report;

                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetCardTransactionDetailedReport", ex);
                    return Result.UnknownProblem;
                }
                finally
                {
                    
                    // Runs on success and on failure, so each path that got past the open releases
                    // the connection.
                    con.Close();
                }
                return Result.Done;
            }, e, true);
        }
        private void PrvClientSocketService_OnGetItemTransactionDetailedReport(object sender, ClientSocketService.OnGetItemTransactionDetailedReportEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var table = new ReportDataSetTableAdapters.ItemTransactionDetailedDenotativeReportTableAdapter();
                var con = table.Connection;

                try
                {
                    con.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.CannotConnectToSystem;
                }

                try
                {
                    // Same date shift as the card report, but filtered only by item and dates,
                    // with no card ID. Missing names become empty strings here rather than null as
                    // in the customer lookup.
                    var report = table.GetItemTransactionDetailedDenotativeReport(e.ItemID, e.FromDate, e.ToDate == null ? null : (DateTime?)e.ToDate.Value.AddDays(1)).Select(n => new ItemTransactionDetailedDenotativeReport
                    {
                        FirstName = n.IsFirstNameNull() ? "" : n.FirstName,
                        LastName = n.IsLastNameNull() ? "" : n.LastName,
                        DateTime = n.DateTime,
                        TotalAmount = n.Amount,
                        DiscountAmount = n.DiscountAmount,
                        StartTime = n.IsStartTimeNull() ? "" : n.StartTime.TimeOfDay.ToString("hh\\:mm\\:ss"),
                        EndTime = n.IsStartTimeNull() ? null : (TimeSpan?)n.DateTime.TimeOfDay,
                        SerialNumber = n.SerialNumber,
                        IntDuration = n.IsDurationNull() ? null : (int?)n.Duration,
                    }).ToList();
                    // Same minutes-to-hh:mm:ss conversion as the card report; for example 45 gives
                    // 0 hours and 45 minutes, so "00:45:00".
                    for (int i = 0; i < report.Count; i++)
                    {
                        if (report[i].IntDuration != null)
                        {
                            int hours = report[i].IntDuration.Value / 60;
                            int min = report[i].IntDuration.Value - (hours * 60);
                            TimeSpan ts = new TimeSpan(hours, min, 0);
                            report[i].Duration = ts.ToString("hh\\:mm\\:ss");
                        }
                    }
                    // Assigned only after the durations are filled in; an exception before this
                    // point leaves the field unset.
                    e.itemTransactions = report;

                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetItemTransactionDetailedReport", ex);
                    return Result.UnknownProblem;
                }
                finally
                {
                   
                    con.Close();
                }
                return Result.Done;
            }, e, true);
        }
        private void PrvClientSocketService_OnGetBuffetItemTransactionReport(object sender, ClientSocketService.OnGetBuffetItemTransactionReportEventArgs e)
        {
            RunWithCheck(userID =>
            {
                // The buffet report has no item or card filter and only takes the date range,
                // again with ToDate moved one day forward.
                var table = new ReportDataSetTableAdapters.ItemTransactionDenotativeReportTableAdapter();
                var con = table.Connection;

                try
                {
                    con.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.CannotConnectToSystem;
                }



                try
                {
                    // TotalAmount is the only amount mapped as nullable here. This report computes
                    // no durations or start and end times.
                    e.ItemTransactions = table.GetBuffetItemTransactionDenotative(e.FromDate, e.ToDate == null ? null : (DateTime?)e.ToDate.Value.AddDays(1)).Select(n => new ItemTransactionDenotativeReport
                    {
                        FirstName = n.IsFirstNameNull() ? "" : n.FirstName,
                        LastName = n.IsLastNameNull() ? "" : n.LastName,
                        DateTime = n.DateTime,
                        TransferAmount = n.TransferAmount,
                        TotalAmount = (n.IsTotalAmountNull() ? null : (long?)n.TotalAmount),
                        SerialNumber = n.SerialNumber,
                        GiftCreditAmount = n.GiftAmount,
                        CreditAmount = n.CreditAmount,
                        DiscountAmount = n.DiscountAmount
                    }).ToList();
                }
                catch (Exception ex)
                {
                    // Failures of this handler are logged under the OnGetItemTransactionReport
                    // label, so search for that text in the log.
                    Program.Logger.AddLog("OnGetItemTransactionReport", ex);
                    return Result.UnknownProblem;
                }
                finally
                {
                   
                    // Closes the connection after either outcome, as in the other report handlers.
                    con.Close();
                }
                return Result.Done;
            }, e, true);
        }
      
    }
}
