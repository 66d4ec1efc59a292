/*
 * Answers a client socket request for buffet purchase invoices, running inside RunWithCheck with
 * token checking and the caller's user id. It opens the adapter's connection, loads rows for the
 * requested card and keeps only those the calling user recorded from today onward. Optional first
 * and last name filters then narrow that list, which is returned on the event args alongside a
 * result code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : System.ServiceProcess.ServiceBase
    {
        private void PrvClientSocketService_OnGetBuffetPurchaseTransactions(object sender, ClientSocketService.OnGetBuffetPurchaseTransactionsEventArgs e) => RunWithCheck(delegate (int userID)
        {
            var ta = new ServiceDataSetTableAdapters.BuffetPurchaseFactorsListTableAdapter();
            System.Data.SqlClient.SqlConnection connection = ta.Connection;
            try
            {
                // Opened in its own try so that a connection failure is reported as
                // ErrorConnection rather than ErrorInput.
                connection.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Cannot open connection", ex);
                return ClientSocket.Result.ErrorConnection;
            }

            try
            {
                // The database filters only by card; user and date filtering happen in memory, and
                // null name or customer columns map to null. A purchase at 23:59 yesterday is
                // dropped because its date is before today's.
                List<ClientSocket.BuffetPurchaseFactor> list = ta.GetFilteredBuffetPurchaseFactors(e.CardId).Select(n => new ClientSocket.BuffetPurchaseFactor
                {
                    ID = n.ID,
                    CustomerFirstName = (n.IsFirstNameNull() ? null : n.FirstName),
                    CustomerLastName = (n.IsLastNameNull() ? null : n.LastName),
                    CardID = n.CardID,
                    SerialNumber = n.SerialNumber,
                    PurchaseDateTime = n.PurchaseDateTime,
                    PurchasePrice = n.PurchasePrice,
                    PurchasedItemCount = n.TotalItemCount,
                    CustomerID = (n.IsCustomerIDNull() ? ((int?)null) : n.CustomerID),
                    UserID = n.UserID
                }).Where(m => m.UserID == userID && m.PurchaseDateTime.Date >= DateTime.Now.Date).ToList();
                // Null and empty names both count as absent, so with neither given the whole list
                // is returned.
                if (string.IsNullOrEmpty(e.CustomerFirstName) && string.IsNullOrEmpty(e.CustomerLastName))
                {
                    e.purchaseFactorList = list;
                }
                else
                {
                    if (!string.IsNullOrEmpty(e.CustomerFirstName))
                    {
                        e.purchaseFactorList = list.Where(n => n.CustomerFirstName == e.CustomerFirstName).ToList();
                        // Reassigning list makes the last-name filter run on the first-name
                        // matches, so giving both names keeps only rows matching both.
                        list = e.purchaseFactorList;
                    }

                    if (!string.IsNullOrEmpty(e.CustomerLastName))
                    {
                        e.purchaseFactorList = list.Where(n => n.CustomerLastName == e.CustomerLastName).ToList();
                    }
                }
            }
            catch (Exception ex2)
            {
                Program.Logger.AddLog("OnInsertBuffetPurchaseTransaction", ex2);
                // Any failure while querying or filtering is logged and reported as ErrorInput.
                return ClientSocket.Result.ErrorInput;
            }
            finally
            {
                // Runs on success and failure alike, so the connection opened above is always
                // closed.
                connection.Close();
            }

            return ClientSocket.Result.OK;
        }, e, checkToken: true);
    }
}
