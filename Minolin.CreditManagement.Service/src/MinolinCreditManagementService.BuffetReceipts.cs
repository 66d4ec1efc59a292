/*
 * Handles three client-socket requests about buffet purchases: printing a receipt for a card's
 * latest purchase, returning the latest purchase and its line items for a card found by serial
 * number, and listing the line items of one purchase factor. Each handler passes RunWithCheck a
 * lambda that takes a userID and returns a Result code, together with the event args and true.
 * Each lambda creates typed table adapters, points them at one connection, opens it before any
 * query and closes it in a finally block, so early returns and exceptions still release it. Query
 * exceptions are logged and turned into UndefinedError; data for the client is written onto the
 * event args.
 */
using Solmevel;
using Solmevel.Localization;
using Solmevel.ServiceProcess;
using Minolin.Activation.Helper;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service.PlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using Group = Minolin.CreditManagement.ClientSocket.Group;
using static Minolin.CreditManagement.Service.ClientSocketService;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        /// <summary>
        /// Prints a receipt for the newest purchase of e.cardId on the plug-in printer chosen by
        /// e.PrinterId, using the card's credit data, the requesting user and optionally a customer
        /// name.
        /// </summary>
        private void PrvClientSocketService_OnBuffetPurchaseTransactionPrint(object sender, ClientSocketService.OnBuffetPurchaseTransactionPrintEventArgs e)
        {
            // The lambda's Result is the only outcome; nothing is written back onto e by this
            // handler.
            RunWithCheck<OnBuffetPurchaseTransactionPrintEventArgs>
                (
                (userID) =>
                {
                    // All eight adapters are created up front, even though the printer checks come
                    // later and may end the request without using some of them.
                    ServiceDataSetTableAdapters.BuffetPurchaseFactorsListTableAdapter buffetPurchaseFactorsListAdapter = new ServiceDataSetTableAdapters.BuffetPurchaseFactorsListTableAdapter();
                    ServiceDataSetTableAdapters.BuffetPurchaseDetailTableAdapter buffetPurchaseDetalTableAdapter = new ServiceDataSetTableAdapters.BuffetPurchaseDetailTableAdapter();
                    ServiceDataSetTableAdapters.CardTableAdapter cardAdapter = new ServiceDataSetTableAdapters.CardTableAdapter();
                    ServiceDataSetTableAdapters.CardCreditDataTableAdapter cardCreditAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                    ServiceDataSetTableAdapters.CustomerTableAdapter customerAdapter = new ServiceDataSetTableAdapters.CustomerTableAdapter();
                    ServiceDataSetTableAdapters.BuffetItemsTableAdapter buffetItemAdapter = new ServiceDataSetTableAdapters.BuffetItemsTableAdapter();
                    ServiceDataSetTableAdapters.UserTableAdapter userAdapter = new ServiceDataSetTableAdapters.UserTableAdapter();
                    ServiceDataSetTableAdapters.SettingTableAdapter settingTableAdapter = new ServiceDataSetTableAdapters.SettingTableAdapter();

                    // Every adapter reuses the first adapter's connection, so one Open and one
                    // Close cover all queries below.
                    var conn = buffetPurchaseFactorsListAdapter.Connection;

                    buffetPurchaseDetalTableAdapter.Connection = conn;
                    cardAdapter.Connection = conn;
                    customerAdapter.Connection = conn;
                    buffetItemAdapter.Connection = conn;
                    userAdapter.Connection = conn;
                    cardCreditAdapter.Connection = conn;
                    settingTableAdapter.Connection = conn;

                    // Opening happens outside the main try, so a failed Open returns
                    // DataServiceConnectionError without reaching the finally that closes the
                    // connection.
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex);
                        return Result.DataServiceConnectionError;
                    }

                    try
                    {
                        // Only the first argument is set, filtering cards by ID; the first
                        // matching row becomes the card, and its CreditData is the first credit
                        // row for that card, or null when there is none.
                        var card = cardAdapter.GetFilteredCards(e.cardId, null, null, null, null).Select((n) =>
                            new Card()
                            {
                                ID = n.ID,
                                SerialNumber = n.SerialNumber,
                                Group = n.IsGroupIDNull() ? null : new Group() { ID = n.GroupID },
                                Status = n.Status,
                                EntryDatetime = n.IsEntryDatetimeNull() ? null : (DateTime?)n.EntryDatetime,
                                ItemID = n.IsItemIDNull() ? null : (int?)n.ItemID,
                                CreditData = cardCreditAdapter.GetCardCreditData(n.ID).Select((m) => new CardCreditData()
                                {
                                    CreditAmount = m.CreditAmount,
                                    CreditExpireDate = m.IsCreditExpireDateNull() ? null : (DateTime?)m.CreditExpireDate,
                                    FirstCreditDate = m.IsFirstCreditDateNull() ? null : (DateTime?)m.FirstCreditDate,
                                    FirstGiftDate = m.IsFirstGiftDateNull() ? null : (DateTime?)m.FirstGiftDate,
                                    GiftCreditAmount = m.GiftCreditAmount,
                                    GiftExpireDate = m.IsGiftExpireDateNull() ? null : (DateTime?)m.GiftExpireDate,
                                    TransferCreditAmount = m.TransferCreditAmount,
                                    TransferExpireDate = m.IsTransferExpireDateNull() ? null : (DateTime?)m.TransferExpireDate
                                }).FirstOrDefault()
                            }).FirstOrDefault();

                        // Rows are materialised with ToList and sorted in memory by
                        // PurchaseDateTime, newest first, so the latest purchase wins. For
                        // purchases at 09:15, 12:30 and 10:00 the 12:30 one is chosen; on equal
                        // times the stable sort keeps the one returned first.
                        ClientSocket.BuffetPurchaseFactor purchaseTransaction =
                            buffetPurchaseFactorsListAdapter.GetFilteredBuffetPurchaseFactors(e.cardId).
                            Select((n) => new ClientSocket.BuffetPurchaseFactor()
                            {
                                ID = n.ID,
                                CustomerFirstName = n.IsFirstNameNull() ? null : n.FirstName,
                                CustomerLastName = n.IsLastNameNull() ? null : n.LastName,
                                CustomerID = n.IsCustomerIDNull() ? null : (int?)n.CustomerID,
                                CardID = n.CardID,
                                SerialNumber = n.SerialNumber,
                                UserID = n.UserID,
                                PurchaseDateTime = n.PurchaseDateTime,
                                PurchasePrice = n.PurchasePrice,
                                PurchasedItemCount = n.TotalItemCount
                            }).ToList().OrderByDescending((m) => m.PurchaseDateTime).FirstOrDefault();

                        // Line items are fetched by the chosen purchase's ID, which is nullable on
                        // the client type and read through .Value.
                        var purchaseDetail = buffetPurchaseDetalTableAdapter.GetBuffetPurchaseDetailsByPurchaseFactorID(purchaseTransaction.ID.Value).
                            Select((n) => new ClientSocket.BuffetPurchaseDetail()
                            {
                                ID = n.ID,
                                BuffetPurchaseTransactionID = n.PurchaseFactorID,
                                BuffetItemID = n.BuffetItemID,
                                ItemCount = n.ItemCount
                            }).ToList();

                        // The name comes from e.CustomerId in the request rather than from the
                        // purchase's own CustomerID, and stays an empty string when no customer ID
                        // is given.
                        string customerName = "";
                        if (e.CustomerId.HasValue)
                        {
                            var cus = customerAdapter.GetCustomer(e.CustomerId.Value).FirstOrDefault();
                            customerName = cus.FirstName + " " + cus.LastName;
                        }

                        // The user printed on the receipt is the one making the request (userID),
                        // not purchaseTransaction.UserID.
                        var user = userAdapter.GetUser(userID).FirstOrDefault();

                        // All buffet items are loaded once and searched in memory for each line
                        // item instead of querying per line.
                        var buffetItems = buffetItemAdapter.GetBuffetItems().ToList();
                        var PrintableBuffetPurchaseDetailList = new List<PrintableBuffetPurchaseDetail>();
                        foreach (var item in purchaseDetail)
                        {
                            // A line item whose BuffetItemID has no matching buffet item is
                            // skipped, so the printed list can be shorter than the stored detail
                            // list.
                            var itemEntity = buffetItems.Where((n) => n.ID == item.BuffetItemID).FirstOrDefault();
                            if (itemEntity != null)
                            {
                                // Name and unit price come from the current buffet item row, while
                                // the count comes from the stored line item.
                                PrintableBuffetPurchaseDetailList.Add(new PrintableBuffetPurchaseDetail()
                                {
                                    BuffetItemName = itemEntity.Name,
                                    ItemCount = item.ItemCount,
                                    UnitPrice = itemEntity.Price
                                });
                            }
                        }

                        // A missing printer ID returns NoPrinterInstalled and a printer that fails
                        // IsAlive returns PrinterNotReady; both returns still run the finally and
                        // close the connection.
                        if (prvPrinterPlugInInstances.ContainsKey(e.PrinterId))
                        {
                            var printer = prvPrinterPlugInInstances[e.PrinterId];

                            if (printer.IsAlive())
                            {
                                ReportTemplate printTemplate = new ReportTemplate();
                                // The item name is a fixed literal for every buffet receipt.
                                printTemplate.ItemName.Value = "بوفه";
                                printTemplate.Price.Value = purchaseTransaction.PurchasePrice.ToString();

                                var settings = settingTableAdapter.GetSettings();
                                // First throws when no setting is named CompanyName; the catch
                                // below turns that into UndefinedError and nothing is printed.
                                printTemplate.Title.Value = settings.First((n) => n.Name == "CompanyName").Value;
                                // Only the date part of the purchase time is used; it goes through
                                // ShamsiDate.FromGregorian and is formatted as dd/MM/yyyy with the
                                // current culture.
                                printTemplate.Date.Value = ShamsiDate.FromGregorian(purchaseTransaction.PurchaseDateTime.Date)
                                    .ToString("dd/MM/yyyy", System.Globalization.CultureInfo.CurrentCulture);
                                printTemplate.UserFullName.Value = user.FirstName + " " + user.LastName;
                                printTemplate.FromCustomer.Value = customerName;
                                // When the card's credit has no expiry date, a fixed literal is
                                // printed in place of a date.
                                printTemplate.ExpireDate.Value = card.CreditData.CreditExpireDate.HasValue ? ShamsiDate.FromGregorian(card.CreditData.CreditExpireDate.Value).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.CurrentCulture) : "بدون محدودیت زمانی";
                                // Only CreditAmount is shown as remaining credit; gift and
                                // transfer amounts are not added in.
                                printTemplate.RemainingCredit.Value = card.CreditData.CreditAmount.ToString();

                                printTemplate.BuffetPurchaseDetailsList = PrintableBuffetPurchaseDetailList;

                                // The body text comes from GenerateBuffetFactorString, so the
                                // template fields above must be filled before this call.
                                printer.Print(printTemplate.GenerateBuffetFactorString(false), true, false);
                            }
                            else
                            {
                                return Result.PrinterNotReady;
                            }
                        }
                        else
                        {
                            return Result.NoPrinterInstalled;
                        }

                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnBuffetPurchaseTransactionPrint", ex);
                        return Result.UndefinedError;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    // Success is reached only after Print has been called without throwing.
                    return Result.Success;
                }, e, true
                );
        }

        /// <summary>
        /// Finds a card by serial number and returns its newest purchase and that purchase's line
        /// items on the event args, but only to the user who recorded the purchase.
        /// </summary>
        private void PrvClientSocketService_OnGetBuffetPurchaseTransactionsBySerialNumber(object sender, ClientSocketService.OnGetBuffetPurchaseTransactionsBySerialNumberEventArgs e)
        {
            RunWithCheck<OnGetBuffetPurchaseTransactionsBySerialNumberEventArgs>(
                (userID) =>
                {

                    ServiceDataSetTableAdapters.BuffetPurchaseFactorsListTableAdapter buffetPurchaseFactorsListAdapter = new ServiceDataSetTableAdapters.BuffetPurchaseFactorsListTableAdapter();
                    ServiceDataSetTableAdapters.BuffetPurchaseDetailTableAdapter buffetPurchaseDetalTableAdapter = new ServiceDataSetTableAdapters.BuffetPurchaseDetailTableAdapter();
                    ServiceDataSetTableAdapters.CardTableAdapter cardAdapter = new ServiceDataSetTableAdapters.CardTableAdapter();

                    var conn = buffetPurchaseFactorsListAdapter.Connection;

                    buffetPurchaseDetalTableAdapter.Connection = conn;
                    cardAdapter.Connection = conn;

                    try
                    {
                        conn.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex);
                        return Result.DataServiceConnectionError;
                    }

                    try
                    {
                        // The serial number is the fourth filter argument; the first matching card
                        // is used.
                        var cardRow = cardAdapter.
                            GetFilteredCards(null, null, null, e.serialNumber, null).FirstOrDefault();
                        int? cardId = cardRow?.ID;
                        // A missing card returns CardNotFound before any purchase query runs.
                        if (cardId == null)
                        {
                            return Result.CardNotFound;
                        }
                        // Same newest-first selection as in the print handler, here keyed by the
                        // card ID found from the serial number.
                        ClientSocket.BuffetPurchaseFactor purchaseTransaction =
                            buffetPurchaseFactorsListAdapter.GetFilteredBuffetPurchaseFactors(cardId).
                            Select((n) => new ClientSocket.BuffetPurchaseFactor()
                            {
                                ID = n.ID,
                                CustomerFirstName = n.IsFirstNameNull() ? null : n.FirstName,
                                CustomerLastName = n.IsLastNameNull() ? null : n.LastName,
                                CustomerID = n.IsCustomerIDNull() ? null : (int?)n.CustomerID,
                                CardID = n.CardID,
                                SerialNumber = n.SerialNumber,
                                UserID = n.UserID,
                                PurchaseDateTime = n.PurchaseDateTime,
                                PurchasePrice = n.PurchasePrice,
                                PurchasedItemCount = n.TotalItemCount
                            }).ToList().OrderByDescending((m) => m.PurchaseDateTime).FirstOrDefault();

                        // Access is checked before anything is written to e, so a denied caller
                        // gets FactorAccessDenied with BuffetPurchaseFactor and the details list
                        // left unset.
                        if (!(purchaseTransaction.UserID == userID))
                        {
                            return Result.FactorAccessDenied;
                        }
                        // The factor is assigned before its details are queried; if the detail
                        // query throws, e still carries the factor even though the result is
                        // UndefinedError.
                        e.BuffetPurchaseFactor = purchaseTransaction;

                        e.BuffetPurchaseDetailsList = buffetPurchaseDetalTableAdapter.GetBuffetPurchaseDetailsByPurchaseFactorID(purchaseTransaction.ID.Value).
                            Select((n) => new ClientSocket.BuffetPurchaseDetail()
                            {
                                ID = n.ID,
                                BuffetPurchaseTransactionID = n.PurchaseFactorID,
                                BuffetItemID = n.BuffetItemID,
                                ItemCount = n.ItemCount
                            }).ToList();



                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnGetBuffetPurchaseTransactionsBySerialNumber", ex);
                        return Result.UndefinedError;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    return Result.Success;
                }, e, true);
        }

        /// <summary>
        /// Returns the line items of the purchase factor whose ID is e.id; a factor with no lines
        /// yields an empty list and Success.
        /// </summary>
        private void PrvClientSocketService_OnGetPurchaseTransactionDetailsList(object sender, ClientSocketService.OnGetPurchaseTransactionDetailsListEventArgs e)
        {
            RunWithCheck<OnGetPurchaseTransactionDetailsListEventArgs>(
                (userID) =>
                {
                    // Only one adapter is needed here, so its own connection is used without
                    // sharing.
                    ServiceDataSetTableAdapters.BuffetPurchaseDetailTableAdapter buffetPurchaseDetalTableAdapter = new ServiceDataSetTableAdapters.BuffetPurchaseDetailTableAdapter();

                    var conn = buffetPurchaseDetalTableAdapter.Connection;

                    try
                    {
                        conn.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex);
                        return Result.DataServiceConnectionError;
                    }

                    try
                    {
                        var purchaseDetail = buffetPurchaseDetalTableAdapter.GetBuffetPurchaseDetailsByPurchaseFactorID(e.id).
                            Select((n) => new ClientSocket.BuffetPurchaseDetail()
                            {
                                ID = n.ID,
                                BuffetPurchaseTransactionID = n.PurchaseFactorID,
                                BuffetItemID = n.BuffetItemID,
                                ItemCount = n.ItemCount
                            }).ToList();

                        // The list is written to e only after the query completes, so on an
                        // exception purchaseDetailsList is left untouched.
                        e.purchaseDetailsList = purchaseDetail;
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnGetPurchaseTransactionDetailsList", ex);
                        return Result.UndefinedError;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    // Reaching this return means the query ran and the list was assigned,
                    // including the empty case.
                    return Result.Success;
                }, e, true);
        }
    }
}
