/*
 * Answers client socket requests for item transaction reports, a card's last item transaction,
 * revoking an item transaction, the action log and user check-in. Each handler passes a lambda to
 * RunWithCheck together with its event args and true; the lambda returns a Result, and its
 * parameter is used as the acting user ID where one is needed. Every lambda opens its adapter's
 * connection, returns CannotConnectToServer if that fails, writes output onto the event args, logs
 * any query exception and returns QueryFailed, and closes the connection in finally. Revoking is
 * the only handler that runs its work inside a SQL transaction, so its balance restore,
 * usage-count change and audit log are committed or rolled back together.
 */
using Minolin.CreditManagement.ClientSocket;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Data;
using Solmevel;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        #region Report
        /// <summary>
        /// Builds the per-transaction report for one item (e.ItemID) between e.FromDate and
        /// e.ToDate and stores it in e.ItemTransactions.
        /// </summary>
        private void prvClientSocketService_OnGetItemTransactionReport(object sender, ClientSocketService.OnGetItemTransactionReportEventArgs e)
        {
            RunWithCheck(_ =>
            {
                // The adapter's own Connection is opened explicitly below, so the query runs on a
                // connection this handler controls and closes.
                ReportDataSetTableAdapters.ItemTransactionDenotativeReportTableAdapter itemTransactionDenotativeReportTableAdapter = new ReportDataSetTableAdapters.ItemTransactionDenotativeReportTableAdapter();
                SqlConnection connection = itemTransactionDenotativeReportTableAdapter.Connection;
                try
                {
                    // An open failure is reported as CannotConnectToServer, kept separate from
                    // query errors, which become QueryFailed.
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Exception);
                    return Result.CannotConnectToServer;
                }

                try
                {
                    // The upper bound is moved one day later, so a ToDate at midnight of a day
                    // reaches midnight of the next day and that whole day is covered; a null
                    // ToDate stays null. Null name columns become empty strings and a null
                    // TotalAmount becomes a null long. ToList builds the list inside the try, so
                    // an error while reading a row is logged and returned as QueryFailed rather
                    // than escaping.
                    e.ItemTransactions =
                        itemTransactionDenotativeReportTableAdapter.GetItemTransactionDenotative(e.ItemID, e.FromDate, e.ToDate == null ? (DateTime?)null : e.ToDate.Value.AddDays(1))
                        .Select(n => new ClientSocket.ItemTransactionDenotativeReport()
                        {
                            FirstName = n.IsFirstNameNull() ? "" : n.FirstName,
                            LastName = n.IsLastNameNull() ? "" : n.LastName,
                            DateTime = n.DateTime,
                            TransferAmount = n.TransferAmount,
                            TotalAmount = n.IsTotalAmountNull() ? (long?)null : n.TotalAmount,
                            SerialNumber = n.SerialNumber,
                            GiftCreditAmount = n.GiftAmount,
                            CreditAmount = n.CreditAmount,
                            DiscountAmount = n.DiscountAmount
                        }
                        ).ToList();
                }
                catch (Exception ex)
                {
                    // The exception is logged with the handler name before the failure code is
                    // returned.
                    Program.Logger.AddLog("OnGetItemTransactionReport", ex, LoggingLevel.Exception);
                    return Result.QueryFailed;
                }
                finally
                {
                    // Runs on every path after a successful open, including the QueryFailed
                    // return, so the connection is never left open.
                    connection.Close();
                }

                // Reached only when the query and the mapping both succeeded.
                return Result.OK;
            }, e, true);
        }

        /// <summary>
        /// Builds per-item totals for one group (e.GroupID) in a date range and stores them in
        /// e.ItemTransactions, using the same open, query and close pattern as the detailed report.
        /// </summary>
        private void prvClientSocketService_OnGetItemTransactionAggregateReport(object sender, ClientSocketService.OnGetItemTransactionAggregateReportEventArgs e)
        {
            RunWithCheck(_ =>
            {
                ReportDataSetTableAdapters.ItemTransactionAggregateReportTableAdapter itemTransactionAggregateReportTableAdapter = new ReportDataSetTableAdapters.ItemTransactionAggregateReportTableAdapter();
                SqlConnection connection = itemTransactionAggregateReportTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Exception);
                    return Result.CannotConnectToServer;
                }

                try
                {
                    // The same one-day extension of ToDate applies here. Credit, gift, total and
                    // transfer sums that are null in the row stay null rather than becoming zero,
                    // so a client can tell "no data" from a zero total; DiscountAmount is copied
                    // without a null check.
                    e.ItemTransactions =
                        itemTransactionAggregateReportTableAdapter.GetItemTransactionAggregate(e.GroupID, e.FromDate, e.ToDate == null ? (DateTime?)null : e.ToDate.Value.AddDays(1))
                        .Select(n => new ClientSocket.ItemTransactionAggregateReport()
                        {
                            ItemName = n.Name,
                            CreditAmount = n.IsCreditAmountNull() ? (long?)null : n.CreditAmount,
                            GiftCreditAmount = n.IsGiftAmountNull() ? (long?)null : n.GiftAmount,
                            TotalAmount = n.IsTotalAmountNull() ? (long?)null : n.TotalAmount,
                            TransferAmount = n.IsTransferAmountNull() ? (long?)null : n.TransferAmount,
                            DiscountAmount = n.DiscountAmount
                        }
                        ).ToList();
                }
                catch (Exception ex)
                {
                    // The log tag differs from the handler name but marks the same failure point.
                    Program.Logger.AddLog("itemTransactionAggregateAdapter", ex, LoggingLevel.Exception);
                    return Result.QueryFailed;
                }
                finally
                {
                    connection.Close();
                }

                return Result.OK;
            }, e, true);
        }

        /// <summary>
        /// Returns per-user totals for the users in e.IDList, in the order the query returns them,
        /// and stores them in e.Users; there is no date filter here.
        /// </summary>
        private void prvClientSocketService_OnGetUserTransactionAggregateReport(object sender, ClientSocketService.OnGetUserTransactionAggregateReportEventArgs e)
        {
            RunWithCheck(_ =>
            {
                ServiceDataSetTableAdapters.UserTableAdapter userTableAdapter = new ServiceDataSetTableAdapters.UserTableAdapter();
                SqlConnection connection = userTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Exception);
                    return Result.CannotConnectToServer;
                }

                try
                {
                    // The ID list is passed through Nullable() before the query. Unlike the card
                    // report, first and last names are copied without a null check, while the
                    // amount columns map null to a null long as in the other reports. UserID is
                    // returned so the client can match rows to users.
                    e.Users =
                        userTableAdapter.GetFilteredUsersOrderByName(e.IDList.Nullable())
                        .Select(n => new ClientSocket.ItemTransactionAggregateReportForUser()
                        {
                            FirstName = n.FirstName,
                            LastName = n.LastName,
                            CreditAmount = n.IsCreditAmountNull() ? (long?)null : n.CreditAmount,
                            GiftCreditAmount = n.IsGiftAmountNull() ? (long?)null : n.GiftAmount,
                            TotalAmount = n.IsTotalAmountNull() ? (long?)null : n.TotalAmount,
                            TransferAmount = n.IsTransferAmountNull() ? (long?)null : n.TransferAmount,
                            DiscountAmount = n.DiscountAmount,
                            UserID = n.ID
                        }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetItemTransactionUserAggregateReport", ex, LoggingLevel.Exception);
                    return Result.QueryFailed;
                }
                finally
                {
                    connection.Close();
                }

                return Result.OK;
            }, e, true);
        }

        /// <summary>
        /// Returns per-card totals for the cards in e.IDList and stores them in e.Cards, following
        /// the same pattern as the user report.
        /// </summary>
        private void prvClientSocketService_OnGetCardTransactionAggregateReport(object sender, ClientSocketService.OnGetCardTransactionAggregateReportEventArgs e)
        {
            RunWithCheck(_ =>
            {
                ServiceDataSetTableAdapters.CardTableAdapter cardTableAdapter = new ServiceDataSetTableAdapters.CardTableAdapter();
                SqlConnection connection = cardTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Exception);
                    return Result.CannotConnectToServer;
                }

                try
                {
                    // Null owner names become empty strings. CardNumber is filled from the card's
                    // CardPhysicalID column, and CardSerialNumber is copied as well.
                    e.Cards =
                        cardTableAdapter.GetFilteredCardsOrderByNumber(e.IDList.Nullable())
                        .Select(n => new ClientSocket.ItemTransactionAggregateReportForCard()
                        {
                            FirstName = n.IsFirstNameNull() ? "" : n.FirstName,
                            LastName = n.IsLastNameNull() ? "" : n.LastName,
                            CreditAmount = n.IsCreditAmountNull() ? (long?)null : n.CreditAmount,
                            GiftCreditAmount = n.IsGiftAmountNull() ? (long?)null : n.GiftAmount,
                            TotalAmount = n.IsTotalAmountNull() ? (long?)null : n.TotalAmount,
                            TransferAmount = n.IsTransferAmountNull() ? (long?)null : n.TransferAmount,
                            DiscountAmount = n.DiscountAmount,
                            CardSerialNumber = n.CardSerialNumber,
                            CardNumber = n.CardPhysicalID
                        }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetItemTransactionCardAggregateReport", ex, LoggingLevel.Exception);
                    return Result.QueryFailed;
                }
                finally
                {
                    connection.Close();
                }

                return Result.OK;
            }, e, true);
        }
        #endregion


        /// <summary>
        /// Looks up the newest item transaction of card e.CardID and returns its ID, time, item
        /// name and credit amount through the event args.
        /// </summary>
        private void prvClientSocketService_OnGetLastItemTransaction(object sender, ClientSocketService.OnGetLastItemTransactionEventArgs e)
        {
            RunWithCheck(_ =>
            {
                ServiceDataSetTableAdapters.ItemTransactionTableAdapter itemTransactionTableAdapter = new ServiceDataSetTableAdapters.ItemTransactionTableAdapter();
                ServiceDataSetTableAdapters.ItemTableAdapter itemTableAdapter = new ServiceDataSetTableAdapters.ItemTableAdapter();
                SqlConnection connection = itemTransactionTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Exception);
                    return Result.CannotConnectToServer;
                }

                try
                {
                    // FirstOrDefault takes the first row the query returns, or null when the card
                    // has no item transactions.
                    ServiceDataSet.ItemTransactionRow itemTransaction =
                        itemTransactionTableAdapter.GetLastItemTransactionByCardID(e.CardID)
                        .FirstOrDefault();

                    // Checking empty
                    if (itemTransaction == null)
                    {
                        // The card has no item transactions; the finally block still closes the
                        // connection.
                        return Result.DataNotExist;
                    }

                    e.TransactionID = itemTransaction.ID;
                    e.TransactionDateTime = itemTransaction.DateTime;
                    // The item name comes from a separate lookup by the row's ItemID through the
                    // item adapter.
                    e.ItemName = itemTableAdapter.GetItemName(itemTransaction.ItemID);
                    // Only the credit part is returned; the gift and transfer amounts of the row
                    // are not reported here.
                    e.Amount = itemTransaction.CreditAmount;
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetLastItemTransaction", ex, LoggingLevel.Exception);
                    return Result.QueryFailed;
                }
                finally
                {
                    connection.Close();
                }

                return Result.OK;
            }, e, true);
        }

        /// <summary>
        /// Removes item transaction e.TransactionID and gives its amounts back to the card, but
        /// only when that transaction is the card's latest credit transaction. It restores the
        /// expiry and first-use dates saved on the row, may decrement the card group's usage count,
        /// and writes an audit entry, all in one transaction.
        /// </summary>
        private void prvClientSocketService_OnRevokeItemTransaction(object sender, ClientSocketService.OnRevokeItemTransactionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ServiceDataSetTableAdapters.ItemTransactionTableAdapter itemTransactionTableAdapter = new ServiceDataSetTableAdapters.ItemTransactionTableAdapter();
                ServiceDataSetTableAdapters.CardCreditDataTableAdapter cardCreditDataTableAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                ServiceDataSetTableAdapters.CardTableAdapter cardTableAdapter = new ServiceDataSetTableAdapters.CardTableAdapter();
                ServiceDataSetTableAdapters.ItemTableAdapter itemTableAdapter = new ServiceDataSetTableAdapters.ItemTableAdapter();
                ServiceDataSetTableAdapters.CardGroupUsedCountTableAdapter cardGroupUsedCountTableAdapter = new ServiceDataSetTableAdapters.CardGroupUsedCountTableAdapter();
                SqlConnection connection = itemTransactionTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Exception);
                    return Result.CannotConnectToServer;
                }

                // ReadCommitted transaction on the opened connection. At first only the
                // item-transaction adapter is enlisted; the credit and usage-count adapters are
                // attached further down, before their first write.
                var transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                itemTransactionTableAdapter.Transaction = transaction;

                // The DataNotExist and CannotRemoveNotLastTransaction returns leave the try
                // without Commit or Rollback. Closing the connection in finally rolls back the
                // uncommitted SqlClient transaction, so nothing is changed on those paths.
                try
                {
                    // Get transaction
                    ServiceDataSet.ItemTransactionRow itemTransaction =
                        itemTransactionTableAdapter.GetItemTransaction(e.TransactionID)
                        .FirstOrDefault();

                    // Checking empty
                    if (itemTransaction == null)
                    {
                        return Result.DataNotExist;
                    }

                    // Get card credit
                    bool hasAtStart;
                    // cardCredit holds the card's balances and dates; they are adjusted below and
                    // written back with UpdateCardCreditData.
                    var cardCredit = CardExpiration(itemTransaction.CardID, out hasAtStart, null, false);

                    // Get last transaction
                    var lastTransaction = GetLastTransaction(itemTransaction.CardID, transaction, (byte)CreditType.Credit, null);

                    // Get card group id
                    var cardGroupID =
                        cardTableAdapter.GetCard(itemTransaction.CardID)
                        .Select(n => n.IsGroupIDNull() ? (int?)null : n.GroupID)
                        .FirstOrDefault();

                    // Get item group id
                    var itemGroupID =
                        itemTableAdapter.GetItem(itemTransaction.ItemID)
                        .Select(n => n.IsGroupIDNull() ? (int?)null : n.GroupID)
                        .FirstOrDefault();

                    // Checking last transaction
                    if (lastTransaction.Item1 != Transaction.Item || lastTransaction.Item2 != itemTransaction.DateTime)
                    {
                        // Revoking is refused unless the card's latest credit transaction is an
                        // item transaction with exactly this row's DateTime. A later top-up or
                        // purchase therefore blocks removal of earlier rows, so balances are only
                        // rolled back from the end.
                        return Result.CannotRemoveNotLastTransaction;
                    }

                    // Set transaction
                    cardCreditDataTableAdapter.Connection = connection;
                    // The credit update must run on the same connection and transaction as the
                    // delete so both commit or roll back together.
                    cardCreditDataTableAdapter.Transaction = transaction;

                    cardTableAdapter.Connection = connection;

                    cardGroupUsedCountTableAdapter.Connection = connection;
                    // The usage-count adapter is enlisted here because it may be read and updated
                    // later in the same transaction.
                    cardGroupUsedCountTableAdapter.Transaction = transaction;

                    // The spent amounts are added back to the current balances; for example, a
                    // credit balance of 500 and a transaction CreditAmount of 200 gives 700. Gift
                    // and transfer amounts are restored the same way.
                    cardCredit.CreditAmount = itemTransaction.CreditAmount + cardCredit.CreditAmount;
                    cardCredit.GiftCreditAmount = itemTransaction.GiftAmount + cardCredit.GiftCreditAmount;
                    cardCredit.TransferCreditAmount = itemTransaction.TransferAmount + cardCredit.TransferCreditAmount;
                    // The expiry and first-use dates are not recomputed; they are replaced by the
                    // values stored on the transaction row, and a null on the row becomes null on
                    // the card.
                    cardCredit.CreditExpireDate = itemTransaction.IsCreditExpireDateNull() ? (DateTime?)null : itemTransaction.CreditExpireDate;
                    cardCredit.GiftExpireDate = itemTransaction.IsGiftExpireDateNull() ? (DateTime?)null : itemTransaction.GiftExpireDate;
                    cardCredit.FirstCreditDate = itemTransaction.IsFirstCreditDateNull() ? (DateTime?)null : itemTransaction.FirstCreditDate;
                    cardCredit.FirstGiftDate = itemTransaction.IsFirstGiftDateNull() ? (DateTime?)null : itemTransaction.FirstGiftDate;
                    cardCredit.TransferExpireDate = itemTransaction.IsTransferExpireDateNull() ? (DateTime?)null : itemTransaction.TransferExpireDate;

                    // The row is deleted before the credit update. Both statements are undone if
                    // anything later in the try throws.
                    itemTransactionTableAdapter.DeleteItemTransaction(e.TransactionID);
                    cardCreditDataTableAdapter.UpdateCardCreditData(cardCredit.GiftCreditAmount, cardCredit.GiftExpireDate, cardCredit.TransferCreditAmount, cardCredit.TransferExpireDate, cardCredit.CreditAmount, cardCredit.CreditExpireDate, cardCredit.FirstCreditDate, cardCredit.FirstGiftDate, itemTransaction.CardID);
     



                    // A usage count is kept per card and item group, so there is nothing to adjust
                    // unless both the card and the item belong to a group.
                    if (cardGroupID != null && itemGroupID != null)
                    {
                        var cardGroupToItemGroupTableAdapter = new ServiceDataSetTableAdapters.CardGroupToItemGroupTableAdapter();
                        // Only the first matching card-group to item-group row is used; with no
                        // row, the count is left as it is.
                        var advancedSchedulingString = cardGroupToItemGroupTableAdapter.GetUniqueCardToItem(cardGroupID.Value, itemGroupID.Value).FirstOrDefault();
                  
                        
                        if (advancedSchedulingString != null)
                        {
                            // The usage-count adjustment happens only when the first entry of
                            // Program.Abilities is set.
                            if (Program.Abilities[0])
                            {
                                // A count is adjusted only for a pairing that has a stored
                                // schedule and is granted.
                                if ((advancedSchedulingString.Schedule != null)
                                        && (advancedSchedulingString.IsGranted))
                                {

                                    // The stored schedule text is deserialized into an
                                    // AdvancedScheduling object that supplies the count below.
                                    AdvancedScheduling advancedScheduling = advancedSchedulingString.Schedule.Deserialize<AdvancedScheduling>();

                                    ServiceDataSetTableAdapters.SettingTableAdapter settingTableAdapter = new ServiceDataSetTableAdapters.SettingTableAdapter();
                                    var settings = settingTableAdapter.GetSettings();

                                    // First throws if a named setting is missing, and Parse throws
                                    // on a malformed value. Either exception reaches the catch
                                    // block, which rolls back the whole revoke and returns
                                    // QueryFailed.
                                    DateTime advancedSchedulingStart = DateTime.Parse(settings.First(n => n.Name == "AdvancedSchedulingStartDate").Value);

                                    TimeSpan morningFrom = TimeSpan.Parse(settings.First(n => n.Name == "MorningFrom").Value);
                                    TimeSpan morningTo = TimeSpan.Parse(settings.First(n => n.Name == "MorningTo").Value);
                                    TimeSpan noonFrom = TimeSpan.Parse(settings.First(n => n.Name == "NoonFrom").Value);
                                    TimeSpan noonTo = TimeSpan.Parse(settings.First(n => n.Name == "NoonTo").Value);
                                    TimeSpan eveningFrom = TimeSpan.Parse(settings.First(n => n.Name == "EveningFrom").Value);
                                    TimeSpan eveningTo = TimeSpan.Parse(settings.First(n => n.Name == "EveningTo").Value);


                                    // Keys 1, 2 and 3 map to the morning, noon and evening windows
                                    // taken from the settings; GetDiscount receives this table
                                    // along with the schedule start.
                                    Dictionary<int, Tuple<TimeSpan, TimeSpan>> advancedSchedulingTime = new Dictionary<int, Tuple<TimeSpan, TimeSpan>>() {
                                                { 1, new Tuple<TimeSpan, TimeSpan>(morningFrom, morningTo )},
                                                { 2, new Tuple<TimeSpan, TimeSpan>(noonFrom, noonTo )},
                                                { 3, new Tuple<TimeSpan, TimeSpan>(eveningFrom, eveningTo )}};



                                    var cardGroupUsedCount =
                                        cardGroupUsedCountTableAdapter.GetCardGroupUsedCount(itemTransaction.CardID, itemGroupID.Value)
                                        .FirstOrDefault();
                                    // Without a usage row for this card and item group there is no
                                    // counter to decrement.
                                    if (cardGroupUsedCount!=null)
                                    { 
                                        double? discount;
                                        int? count = 0;

                                        string span;

                                        // count is filled from the schedule start, the current
                                        // time, the last count update (null when none is stored)
                                        // and the time windows.
                                        advancedScheduling.GetDiscount(
                                                advancedSchedulingStart,
                                                DateTime.Now,
                                                cardGroupUsedCount.IsLastCountUpdateNull() ? (DateTime?)null : cardGroupUsedCount.LastCountUpdate,
                                                advancedSchedulingTime,
                                                out discount,
                                                out count,
                                                out _,
                                                out span
                                                );


                                        // A fixed Count stored on the grant replaces the count
                                        // computed by GetDiscount.
                                        if (advancedSchedulingString.HasCount)
                                        {
                                            count = advancedSchedulingString.Count;
                                        }



                                        // The counter is decremented only when it was updated
                                        // before, is above zero and a count is defined. This keeps
                                        // it from going negative; for example, a UsedCount of 3
                                        // becomes 2.
                                        if ((!cardGroupUsedCount.IsLastCountUpdateNull())
                                                && cardGroupUsedCount.UsedCount > 0
                                                && count != null)
                                        {

                                            // This query runs inside the transaction, after the
                                            // delete, so it returns the card's newest remaining
                                            // item transaction. Its DateTime becomes the new
                                            // LastCountUpdate, or null when the card has no item
                                            // transactions left.
                                            var lastItemTransaction = itemTransactionTableAdapter.GetLastItemTransactionByCardID(itemTransaction.CardID).FirstOrDefault();
                                                cardGroupUsedCountTableAdapter.UpdateUserCount((short)(cardGroupUsedCount.UsedCount - 1), lastItemTransaction == null ? (DateTime?)null : lastItemTransaction.DateTime, itemTransaction.CardID, itemGroupID.Value);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Adding log
                    AddLog(userID, Entity.Item, Action.Remove, "", prvClientSocketService.OperationContext, transaction);

                    // Complete
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Undoes the delete, the credit update, any usage-count change and the audit
                    // entry before the failure is logged.
                    transaction.Rollback();
                    Program.Logger.AddLog("OnRevokeItemTransaction", ex, LoggingLevel.Exception);
                    return Result.QueryFailed;
                }
                finally
                {
                    connection.Close();
                }

                return Result.OK;
            }, e, true);
        }

        /// <summary>
        /// Returns action-log entries filtered by user, entity, action and time range, and stores
        /// them in e.Logs.
        /// </summary>
        private void prvClientSocketService_OnGetLogs(object sender, ClientSocketService.OnGetLogsEventArgs e)
        {
            RunWithCheck(_ =>
            {
                ServiceDataSetTableAdapters.LogTableAdapter logTableAdapter = new ServiceDataSetTableAdapters.LogTableAdapter();
                SqlConnection connection = logTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Exception);
                    return Result.CannotConnectToServer;
                }

                try
                {
                    // As in the reports, ToDateTime is moved one day later so that a midnight
                    // value covers the whole of its day; a null bound stays null. Every column is
                    // copied without a null check.
                    e.Logs =
                        logTableAdapter.GetFilteredLogs(e.UserID, e.EntityID, e.ActionID, e.FromDateTime, e.ToDateTime == null ? (DateTime?)null : e.ToDateTime.Value.AddDays(1))
                        .Select(n =>
                        new Log()
                        {
                            ActionID = n.ActionID,
                            ComputerName = n.ComputerName,
                            DateTime = n.DateTime,
                            Description = n.Description,
                            EntityID = n.EntityID,
                            FirstName = n.FirstName,
                            ID = n.ID,
                            IPAddress = n.IPAddress,
                            UserName = n.UserName,
                            LastName = n.LastName
                        }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetLogs", ex, LoggingLevel.Exception);
                    return Result.QueryFailed;
                }
                finally
                {
                    connection.Close();
                }

                return Result.OK;
            }, e, true);
        }

        /// <summary>
        /// Stores the current local time as the check-in time of the user whose ID RunWithCheck
        /// passes to the lambda.
        /// </summary>
        private void prvClientSocketService_OnUpdateUserCheckIn(object sender, ClientSocketService.OnUpdateUserCheckInEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ServiceDataSetTableAdapters.UserTableAdapter userTableAdapter = new ServiceDataSetTableAdapters.UserTableAdapter();
                SqlConnection connection = userTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Exception);
                    return Result.CannotConnectToServer;
                }

                try
                {
                    // DateTime.Now is the service machine's local clock, not a time sent by the
                    // client.
                    userTableAdapter.UpdateUserCheckingTime(DateTime.Now, userID);
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnUpdateUserChecking", ex, LoggingLevel.Exception);
                    return Result.QueryFailed;
                }
                finally
                {
                    connection.Close();
                }

                return Result.OK;
            }, e, true);
        }
    }
}
