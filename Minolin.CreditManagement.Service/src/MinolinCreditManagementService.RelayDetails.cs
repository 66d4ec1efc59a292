/*
 * Serves client socket requests for relay details, item cards and relay info, and works out how a
 * purchase price is split across a card's credit balances. Each request handler passes a lambda to
 * RunWithCheck. The lambda opens the table adapter's own connection, runs one typed query or
 * update, copies the rows into data models on the event args, and closes the connection in a
 * finally block. CreditDeduction does not write anything. It reads two settings inside a
 * read-committed transaction, deducts the price from a copy of the card's credit data, and returns
 * through its out parameter how much was taken from each balance.
 */
using Solmevel;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceModel;
using Solmevel.ServiceProcess;
using Microsoft.Win32;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        #region RelayDetail
        /// <summary>
        /// Fills e.relayDetailsList with every relay detail row. The lambda takes userID but does
        /// not use it. Its Result goes to RunWithCheck together with e and true.
        /// </summary>
        private void PrvClientSocketService_OnGetAllRelayDetails(object sender, ClientSocketService.OnGetAllRelayDetailsEventArgs e)
        {
            RunWithCheck(new Func<int, Result>(userID =>
            {
                var ServiceDataSetRelayDetailsTableAdapter = new Service.ServiceDataSetTableAdapters.RelayDetailsTableAdapter();
                // The connection is the adapter's own, opened here by hand so it stays open for
                // the whole query and the finally block can close it.
                SqlConnection connection = ServiceDataSetRelayDetailsTableAdapter.Connection;
                // A failure to open is reported as ErrorOnDatabaseAccess. Query failures below are
                // reported as the plainer Error, so callers can tell the two apart.
                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.ErrorOnDatabaseAccess;
                }
                if (connection.State == ConnectionState.Open)
                {
                    try
                    {
                        // Typed dataset rows throw when a null column is read, so IsAliasNull is
                        // checked first and null is stored instead. ToList runs the mapping at
                        // once, while the connection is still open.
                        e.relayDetailsList = ServiceDataSetRelayDetailsTableAdapter.GetAllRelayDetails()
                        .Select(n => new RelayDetailsDataModel
                        {
                            RelayId = n.RelayID,
                            RelayIndex = n.RelayIndex,
                            Alias = n.IsAliasNull() ? null : n.Alias
                        }).ToList();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnGetAllRelayDetails", ex);
                        return Result.Error;
                    }
                    finally
                    {
                        // This runs on every path out of the try, including the return in the
                        // catch block, so the connection is always closed once it has opened.
                        connection.Close();
                    }
                }
                return Result.Success;
            }), e, true);
        }
        /// <summary>
        /// Applies a client edit to a relay detail. e.OriginalRelayDetail gives the key of the row
        /// to change, and e.RelayDetail gives the new values. If nothing was updated, e.RelayDetail
        /// is rewritten with what the database holds.
        /// </summary>
        private void PrvClientSocketService_OnEditRelayDetail(object sender, ClientSocketService.OnEditRelayDetailEventArgs e)
        {
            RunWithCheck(new Func<int, Result>(userID =>
            {
                var ServiceDataSetRelayDetailsTableAdapter = new Service.ServiceDataSetTableAdapters.RelayDetailsTableAdapter();
                SqlConnection connection = ServiceDataSetRelayDetailsTableAdapter.Connection;
                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.ErrorOnDatabaseAccess;
                }
                if (connection.State == ConnectionState.Open)
                {
                    try
                    {
                        // UpdateRelayDetail returns the number of rows affected. The original
                        // RelayId and RelayIndex act as the match key, so 0 means no row still has
                        // those values.
                        if (ServiceDataSetRelayDetailsTableAdapter.UpdateRelayDetail
                        (
                            e.RelayDetail.RelayId,
                            e.RelayDetail.RelayIndex,
                            e.RelayDetail.Alias,
                            e.OriginalRelayDetail.RelayId,
                            e.OriginalRelayDetail.RelayIndex
                        ) == 0)
                        {
                            // Looks the row up by its new key, in case a row with the requested
                            // values already exists.
                            ServiceDataSet.RelayDetailsRow RelayDetailsRow = ServiceDataSetRelayDetailsTableAdapter.GetRelayDetailByRelayIdAndRelayIndex
                            (
                                e.RelayDetail.RelayId,
                                e.RelayDetail.RelayIndex
                            ).FirstOrDefault();
                            // No row has the old key and none has the new one, so the client's
                            // view and the database differ. This is reported as
                            // EditErrorOnDataSync instead of Success.
                            if (RelayDetailsRow == null)
                                return Result.EditErrorOnDataSync;
                            // The stored values are copied back into e.RelayDetail and Success is
                            // returned, so the client sees the row as it is in the database. Alias
                            // is read without an IsAliasNull check, so a null alias throws here
                            // and ends in the catch as Error.
                            e.RelayDetail.RelayId = RelayDetailsRow.RelayID;
                            e.RelayDetail.RelayIndex = RelayDetailsRow.RelayIndex;
                            e.RelayDetail.Alias = RelayDetailsRow.Alias;
                        }
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnEditRelayDetails", ex);
                        return Result.Error;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
                return Result.Success;
            }), e, true);
        }
        #endregion

        #region ItemCards
        /// <summary>
        /// Fills e.itemCardsList with the item card rows for e.relayId. It follows the same open,
        /// query, close pattern as the relay handlers.
        /// </summary>
        private void PrvClientSocketService_OnGetItemCardsByRelayId(object sender, ClientSocketService.OnGetItemCardsByRelayIdEventArgs e)
        {
            RunWithCheck(new Func<int, Result>(userID =>
            {
                var ServiceDataSetItemCardsTableAdapter = new Service.ServiceDataSetTableAdapters.ItemCardsTableAdapter();
                SqlConnection connection = ServiceDataSetItemCardsTableAdapter.Connection;
                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.ErrorOnDatabaseAccess;
                }
                if (connection.State == ConnectionState.Open)
                {
                    try
                    {
                        // CardID is nullable, so it is mapped to int? through IsCardIDNull. The
                        // row's ID becomes ItemCardsId.
                        e.itemCardsList = ServiceDataSetItemCardsTableAdapter.GetItemCardsByRelayID(e.relayId)
                        .Select(n => new ItemCardsDataModel
                        {
                            CardID = n.IsCardIDNull() ? null : (int?)n.CardID,
                            RelayID = n.RelayID,
                            RelayIndex = n.RelayIndex,
                            ItemID = n.ItemID,
                            ItemCardsId = n.ID,
                            IsPublic = n.IsPublic
                        }).ToList();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnGetItemCardsByRelayId", ex);
                        return Result.Error;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
                return Result.Success;
            }), e, true);
        }
        /// <summary>
        /// Same mapping as the relay-filtered query, but over all item card rows with no filter.
        /// </summary>
        private void PrvClientSocketService_OnGetAllItemCards(object sender, ClientSocketService.OnGetAllItemCardsEventArgs e)
        {
            RunWithCheck(new Func<int, Result>(userID =>
            {
                var ServiceDataSetItemCardsTableAdapter = new Service.ServiceDataSetTableAdapters.ItemCardsTableAdapter();
                SqlConnection connection = ServiceDataSetItemCardsTableAdapter.Connection;
                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.ErrorOnDatabaseAccess;
                }
                if (connection.State == ConnectionState.Open)
                {
                    try
                    {
                        e.itemCardsList = ServiceDataSetItemCardsTableAdapter.GetAllItemCards()
                        .Select(n => new ItemCardsDataModel
                        {
                            CardID = n.IsCardIDNull() ? null : (int?)n.CardID,
                            RelayID = n.RelayID,
                            RelayIndex = n.RelayIndex,
                            ItemID = n.ItemID,
                            ItemCardsId = n.ID,
                            IsPublic = n.IsPublic
                        }).ToList();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnGetAllItemCards", ex);
                        return Result.Error;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
                return Result.Success;
            }), e, true);
        }
        #endregion

        #region RelayInfo
        /// <summary>
        /// Fills e.relayInfoList with the relay counts recorded for e.deviceTypeId. The local
        /// variable holds a RelayInfoTableAdapter despite its name.
        /// </summary>
        private void PrvClientSocketService_OnGetRelayInfoByDeviceType(object sender, ClientSocketService.OnGetRelayInfoByDeviceTypeEventArgs e)
        {
            RunWithCheck(new Func<int, Result>(userID =>
            {
                var ServiceDataSetItemCardsTableAdapter = new Service.ServiceDataSetTableAdapters.RelayInfoTableAdapter();
                SqlConnection connection = ServiceDataSetItemCardsTableAdapter.Connection;
                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.ErrorOnDatabaseAccess;
                }
                if (connection.State == ConnectionState.Open)
                {
                    try
                    {
                        e.relayInfoList = ServiceDataSetItemCardsTableAdapter.GetRelayInfoByDeviceTypeId(e.deviceTypeId)
                        .Select(n => new RelayInfoDataModel
                        {
                            DeviceTypeID = n.DeviceTypeID,
                            RelayCount = n.RelayCount
                        }).ToList();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnGetRelayInfoByDeviceType", ex);
                        return Result.Error;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
                return Result.Success;
            }), e, true);
        }
        #endregion

        #region ItemCard

        /// <summary>
        /// Fills e.itemCardsList with the item card rows for e.itemId, using the same mapping as
        /// the other item card handlers.
        /// </summary>
        private void PrvClientSocketService_OnGetItemCardsByItemId(object sender, ClientSocketService.OnGetItemCardsByItemIdEventArgs e)
        {
            RunWithCheck(new Func<int, Result>(userID =>
            {
                var ServiceDataSetItemCardsTableAdapter = new Service.ServiceDataSetTableAdapters.ItemCardsTableAdapter();
                SqlConnection connection = ServiceDataSetItemCardsTableAdapter.Connection;
                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.ErrorOnDatabaseAccess;
                }
                if (connection.State == ConnectionState.Open)
                {
                    try
                    {
                        e.itemCardsList = ServiceDataSetItemCardsTableAdapter.GetItemCardsByItemID(e.itemId)
                        .Select(n => new ItemCardsDataModel
                        {
                            CardID = n.IsCardIDNull() ? null : (int?)n.CardID,
                            RelayID = n.RelayID,
                            RelayIndex = n.RelayIndex,
                            ItemID = n.ItemID,
                            ItemCardsId = n.ID,
                            IsPublic = n.IsPublic
                        }).ToList();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnGetItemCardsByItemId", ex);
                        return Result.Error;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
                return Result.Success;
            }), e, true);
        }
        #endregion

        #region CreditDeduction
        /// <summary>
        /// Works out how price is drawn from the card's main, gift and transfer balances. On
        /// Success, amountToSubtract holds the amount taken from each balance and the expiry dates
        /// that should follow. On every failure path it is null. The card argument is left
        /// unchanged.
        /// </summary>
        private Result CreditDeduction(Card card, long price, out CardCreditData amountToSubtract)
        {
            SqlConnection connection = null;
            SqlTransaction transactionData = null;
            try
            {
                var ServiceDataSetCardTableAdapter = new Service.ServiceDataSetTableAdapters.CardTableAdapter();
                var ServiceDataSetCardCreditDataAdapter = new Service.ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                var ServiceDataSetSettingAdapter = new Service.ServiceDataSetTableAdapters.SettingTableAdapter();
                // Only the settings adapter is used for database work. Its connection carries the
                // transaction, and the finally block closes it.
                connection = ServiceDataSetSettingAdapter.Connection;
                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    amountToSubtract = null;
                    return Result.ErrorOnDatabaseAccess;
                }
                // The transaction is never committed. Disposing it in the finally block rolls it
                // back, which is harmless because this method only reads settings.
                transactionData = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                // SqlClient rejects commands on a connection with a pending local transaction
                // unless the command is enlisted in it. This line enlists the adapter's commands
                // so GetSettingByName can run.
                ServiceDataSetSettingAdapter.Transaction = transactionData;
                var modifiedCard = new Card
                {
                    ID = card.ID,
                    SerialNumber = card.SerialNumber,
                    Group = card.Group,
                    Status = card.Status,
                    CustomerFullName = card.CustomerFullName,
                    EntryDatetime = card.EntryDatetime,
                    ItemID = card.ItemID
                };
                // All deductions are applied to modifiedCard.CreditData. The result computed at
                // the end is card.CreditData minus this object, so the two must stay separate
                // objects for the difference to be meaningful.
                modifiedCard.CreditData = card.CreditData.Clone();
                var setting = new Setting();

                // Pairs each balance type with its expiry date so the types can be sorted into the
                // order in which they are drawn down.
                var creditTypes = new List<Tuple<DateTime?, CreditType>>();
                creditTypes.Add(Tuple.Create(card.CreditData.CreditExpireDate, CreditType.MainCredit));
                creditTypes.Add(Tuple.Create(card.CreditData.GiftExpireDate, CreditType.GiftCredit));
                creditTypes.Add(Tuple.Create(card.CreditData.TransferExpireDate, CreditType.TransferCredit));

                // The value of CreditUsePriority comes from the Setting constructor, not from the
                // settings read through the adapter below.
                if (setting.CreditUsePriority == CreditUsePriority.UseExpiedCreditFirst)
                {
                    // LINQ OrderBy is stable, so these three sorts stack. The last sort decides
                    // first: balances with an expiry date come before those without. Within that,
                    // earlier dates come first, and ties fall back to CreditType order. For
                    // example, with no main expiry, gift expiring later and transfer expiring
                    // sooner, the order is transfer, gift, main.
                    creditTypes = creditTypes.OrderBy(n => n.Item2).ToList();
                    creditTypes = creditTypes.OrderBy(n => n.Item1).ToList();
                    creditTypes = creditTypes.OrderBy(n => !n.Item1.HasValue).ToList();
                }
                else
                {
                    // Without that priority, balances are used in the numeric order of CreditType.
                    creditTypes = creditTypes.OrderBy(n => n.Item2).ToList();
                }
                bool end = false;
                // bool.Parse accepts only "True" or "False", ignoring case and surrounding
                // whitespace. Any other setting text, or a null setting, throws and ends in the
                // outer catch as ErrorOnServerActivity.
                var keepTemporalCreditOnAfterCreditExpiration = bool.Parse(ServiceDataSetSettingAdapter.GetSettingByName("KeepTemporalCreditAfterCreditExpiration").ToString());
                var isBuffetPurchaseOnlyFromMainCredit = bool.Parse(ServiceDataSetSettingAdapter.GetSettingByName("IsBuffetPurchaseOnlyFromMainCredit").ToString());
                // In mixed mode, each balance in order pays as much of the remaining price as it
                // can. The loop stops at the first balance that covers what is left. Example:
                // price 100 and order main, gift, transfer with balances 30, 50 and 40. Main gives
                // 30 (70 left), gift gives 50 (20 left), and transfer pays 20 and keeps 20.
                if (!isBuffetPurchaseOnlyFromMainCredit)
                {
                    foreach (var t in creditTypes)
                    {
                        switch (t.Item2)
                        {
                            case CreditType.MainCredit:
                                if (modifiedCard.CreditData.CreditAmount >= price)
                                {
                                    modifiedCard.CreditData.CreditAmount -= price;
                                    // Emptying the main balance clears its expiry date unless
                                    // KeepTemporalCreditAfterCreditExpiration is set.
                                    if (modifiedCard.CreditData.CreditAmount == 0 && !keepTemporalCreditOnAfterCreditExpiration)
                                        modifiedCard.CreditData.CreditExpireDate = null;
                                    end = true;
                                }
                                else
                                {
                                    // The balance is too small, so it is used up completely and
                                    // the rest of the price moves on to the next balance in the
                                    // order.
                                    price -= modifiedCard.CreditData.CreditAmount;
                                    modifiedCard.CreditData.CreditAmount = 0;
                                    if (!keepTemporalCreditOnAfterCreditExpiration)
                                        modifiedCard.CreditData.CreditExpireDate = null;
                                }
                                break;
                            case CreditType.GiftCredit:
                                if (modifiedCard.CreditData.GiftCreditAmount >= price)
                                {
                                    modifiedCard.CreditData.GiftCreditAmount -= price;
                                    // Gift and transfer expiry dates are cleared whenever their
                                    // balance reaches zero, whatever the keep setting says. Only
                                    // the main balance follows that setting.
                                    if (modifiedCard.CreditData.GiftCreditAmount == 0)
                                        modifiedCard.CreditData.GiftExpireDate = null;
                                    end = true;
                                }
                                else
                                {
                                    // The same carry-over applies here: the whole gift balance is
                                    // used and the rest of the price moves on.
                                    price -= modifiedCard.CreditData.GiftCreditAmount;
                                    modifiedCard.CreditData.GiftCreditAmount = 0;
                                    modifiedCard.CreditData.GiftExpireDate = null;
                                }
                                break;
                            case CreditType.TransferCredit:
                                if (modifiedCard.CreditData.TransferCreditAmount >= price)
                                {
                                    modifiedCard.CreditData.TransferCreditAmount -= price;
                                    if (modifiedCard.CreditData.TransferCreditAmount == 0)
                                        modifiedCard.CreditData.TransferExpireDate = null;
                                    end = true;
                                }
                                else
                                {
                                    price -= modifiedCard.CreditData.TransferCreditAmount;
                                    modifiedCard.CreditData.TransferCreditAmount = 0;
                                    modifiedCard.CreditData.TransferExpireDate = null;
                                }
                                break;
                        }
                        if (end)
                            break;
                    }
                }
                else
                {
                    // In main-only mode, the purchase is refused outright when the main balance
                    // cannot cover the whole price. Gift and transfer credit are never touched.
                    if (modifiedCard.CreditData.CreditAmount < price)
                    {
                        amountToSubtract = null;
                        return Result.ExitUnsuccessfulDueToInsufficientMainCredit;
                    }
                    else
                    {
                        if (modifiedCard.CreditData.CreditAmount >= price)
                        {
                            // Here the main balance covers the price. Its expiry is cleared on
                            // reaching zero, under the same keep rule as in the mixed loop.
                            modifiedCard.CreditData.CreditAmount -= price;
                            if (modifiedCard.CreditData.CreditAmount == 0 && !keepTemporalCreditOnAfterCreditExpiration)
                                modifiedCard.CreditData.CreditExpireDate = null;
                            end = true;
                        }
                        else
                        {
                            price -= modifiedCard.CreditData.CreditAmount;
                            modifiedCard.CreditData.CreditAmount = 0;
                            if (!keepTemporalCreditOnAfterCreditExpiration)
                                modifiedCard.CreditData.CreditExpireDate = null;
                        }
                    }
                }
                // The amounts are differences: original balance minus what remains, so 30, 50 and
                // 20 in the example above. The expiry dates are the new values after deduction,
                // not differences.
                amountToSubtract = new CardCreditData
                {
                    CreditAmount = card.CreditData.CreditAmount - modifiedCard.CreditData.CreditAmount,
                    GiftCreditAmount = card.CreditData.GiftCreditAmount - modifiedCard.CreditData.GiftCreditAmount,
                    TransferCreditAmount = card.CreditData.TransferCreditAmount - modifiedCard.CreditData.TransferCreditAmount,
                    CreditExpireDate = modifiedCard.CreditData.CreditExpireDate,
                    GiftExpireDate = modifiedCard.CreditData.GiftExpireDate,
                    TransferExpireDate = modifiedCard.CreditData.TransferExpireDate
                };

                return Result.Success;
            }
            catch (Exception ex)
            {
                // Any unexpected exception, including a failed settings parse, is logged and
                // reported as ErrorOnServerActivity, with no partial result.
                amountToSubtract = null;
                Program.Logger.AddLog("Exception On CreditDeduction", ex);
                return Result.ErrorOnServerActivity;
            }
            finally
            {
                // Null checks are needed because an exception can occur before the transaction or
                // the connection has been assigned.
                if (transactionData != null)
                    transactionData.Dispose();
                if (connection != null)
                    connection.Close();
            }
        }
        #endregion
    }
}
