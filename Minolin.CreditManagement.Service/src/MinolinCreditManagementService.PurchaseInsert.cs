/*
 * Records a buffet purchase against a card and reports the outcome to RunWithCheck, which supplies
 * the acting userID. The card is looked up by serial number, and its credit data is refreshed
 * through CardExpiration. The price is then taken from the main, gift and transfer balances in an
 * order chosen by a setting. If that succeeds, the method writes the purchase factor, an item
 * transaction holding the amount taken from each balance, the new card credit and one detail row
 * per purchased item. All table adapters share one connection and one ReadCommitted transaction,
 * so these writes commit or roll back together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service.PlugIn;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        private void PrvClientSocketService_OnInsertBuffetPurchaseTransaction(object sender, ClientSocketService.OnInsertBuffetPurchaseTransactionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                // Negative prices are rejected before any connection is opened. A price of zero
                // passes all later checks.
                if (e.BuffetPurchaseFactor.PurchasePrice < 0)
                {
                    return Result.Error;
                }
                var bufetPurchaseFactorTA = new ServiceDataSetTableAdapters.BuffetPurchaseFactorTableAdapter();
                var bufetPurchaseDetailTA = new ServiceDataSetTableAdapters.BuffetPurchaseDetailTableAdapter();
                var cardTA = new ServiceDataSetTableAdapters.CardTableAdapter();
                var cardCreditDataTA = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                var settingTA = new ServiceDataSetTableAdapters.SettingTableAdapter();
                var itemTransactionTA = new ServiceDataSetTableAdapters.ItemTransactionTableAdapter();
                var customerTA = new ServiceDataSetTableAdapters.CustomerTableAdapter();

                // Every adapter is pointed at the factor adapter's connection, so that the single
                // transaction begun below can be attached to all of their commands.
                var connection = bufetPurchaseFactorTA.Connection;
                bufetPurchaseDetailTA.Connection = connection;
                cardTA.Connection = connection;
                cardCreditDataTA.Connection = connection;
                settingTA.Connection = connection;
                itemTransactionTA.Connection = connection;
                customerTA.Connection = connection;

                try
                {
                    // If the open fails, ConnectionError is returned before any transaction
                    // exists, and the finally block below is never reached.
                    connection.Open();
                }
                catch (Exception exP)
                {
                    Program.Logger.AddLog("Cannot open connection", exP);
                    return Result.ConnectionError;
                }
                var transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                bufetPurchaseFactorTA.Transaction = transaction;
                bufetPurchaseDetailTA.Transaction = transaction;
                cardTA.Transaction = transaction;
                cardCreditDataTA.Transaction = transaction;
                settingTA.Transaction = transaction;
                itemTransactionTA.Transaction = transaction;
                customerTA.Transaction = transaction;

                try
                {
                    // The card is matched on the serial number carried by the purchase factor. If
                    // no card matches, FirstOrDefault gives null, and the card.ID access below
                    // throws into the catch block, which rolls back and returns Error.
                    var card = cardTA.GetFilteredCards(null, null, null, e.BuffetPurchaseFactor.SerialNumber, null).Select(n => new Card
                    {
                        ID = n.ID,
                        SerialNumber = n.SerialNumber,
                        Status = n.Status,
                        Group = n.IsGroupIDNull() ? null : new Group { ID = n.GroupID },
                        EntryDatetime = n.IsEntryDatetimeNull() ? (DateTime?)null : n.EntryDatetime,
                        ItemID = n.IsItemIDNull() ? (int?)null : n.ItemID
                    }).FirstOrDefault();
                    // CardExpiration runs inside the same transaction. It reports through
                    // isCreditExpired whether the card's credit has expired, and the credit data
                    // it returns becomes the card's working credit state.
                    card.CreditData = CardExpiration(card.ID, out var isCreditExpired, transaction, false);
                    if (isCreditExpired)
                    {
                        // On expiry, the credit data returned by CardExpiration is written back
                        // and committed before CardIsExpired is returned. That state is kept even
                        // though no purchase is recorded. Each "== null ? null : value" argument
                        // passes the same value through unchanged.
                        cardCreditDataTA.UpdateCardCreditData(card.CreditData.GiftCreditAmount, card.CreditData.GiftExpireDate == null ? (DateTime?)null : card.CreditData.GiftExpireDate,
                            card.CreditData.TransferCreditAmount, card.CreditData.TransferExpireDate == null ? (DateTime?)null : card.CreditData.TransferExpireDate,
                            card.CreditData.CreditAmount, card.CreditData.CreditExpireDate == null ? (DateTime?)null : card.CreditData.CreditExpireDate,
                            card.CreditData.FirstCreditDate == null ? (DateTime?)null : card.CreditData.FirstCreditDate,
                            card.CreditData.FirstGiftDate == null ? (DateTime?)null : card.CreditData.FirstGiftDate, card.ID);
                        transaction.Commit();
                        return Result.CardIsExpired;
                    }
                    // This snapshot of the balances before deduction is used when the item
                    // transaction is inserted. The amount taken from each balance is the old value
                    // minus the new one, and the recorded expiry and first dates are the old
                    // values.
                    var prevCardCreditData = card.CreditData.Clone();
                    var settingsList = PrivateGetExtentionSettings(card.ID);
                    var remainingPrice = e.BuffetPurchaseFactor.PurchasePrice;
                    // The combined balance must cover the price. This return comes before this
                    // method has written anything.
                    if (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount < remainingPrice)
                    {
                        return Result.NotEnoughCredit;
                    }
                    var creditList = new List<Tuple<DateTime?, CreditType>>
                    {
                        Tuple.Create(card.CreditData.CreditExpireDate == null ? (DateTime?)null : card.CreditData.CreditExpireDate, CreditType.MainCredit),
                        Tuple.Create(card.CreditData.GiftExpireDate == null ? (DateTime?)null : card.CreditData.GiftExpireDate, CreditType.GiftCredit),
                        Tuple.Create(card.CreditData.TransferExpireDate == null ? (DateTime?)null : card.CreditData.TransferExpireDate, CreditType.TransferCredit)
                    };
                    // OrderBy is stable, so the last pass dominates and earlier passes only break
                    // ties. For DateTime?, null sorts before any date, so the third pass moves
                    // undated balances to the end. Example: main expires on the 10th, gift on the
                    // 5th and transfer has no date. The order becomes gift, main, transfer.
                    if (settingsList.CreditUsePriority == CreditUsePriority.CloseToExpire)
                    {
                        creditList = creditList.OrderBy(n => n.Item2).ToList();
                        creditList = creditList.OrderBy(n => n.Item1).ToList();
                        creditList = creditList.OrderBy(n => n.Item1 == null).ToList();
                    }
                    else
                    {
                        // Without CloseToExpire, balances are used in the order of the CreditType
                        // values.
                        creditList = creditList.OrderBy(n => n.Item2).ToList();
                    }
                    bool isFinish = false;
                    // Settings are read as text and parsed with bool.Parse. Any text other than
                    // true or false (in any letter case) throws, which ends in rollback.
                    bool keepTemporalCreditAfterCreditExpiration =
                            bool.Parse(settingTA.GetSettingByName("KeepTemporalCreditAfterCreditExpiration").ToString());
                    var isBuffetPurchaseOnlyFromMainCredit = bool.Parse(settingTA.GetSettingByName("IsBuffetPurchaseOnlyFromMainCredit").ToString());
                    // When the main-only setting is on, the combined-balance check above is not
                    // enough, and the main balance alone must cover the price.
                    if (!isBuffetPurchaseOnlyFromMainCredit)
                    {
                        // Each balance in turn either covers the remainder, in which case it is
                        // reduced and the loop stops, or is drained to zero and the remainder
                        // shrinks. Example: price 30, with gift 10 ordered before main 50. Gift
                        // drops to 0 and its expiry is cleared, leaving 20, and main then drops
                        // from 50 to 30.
                        foreach (var item in creditList)
                        {
                            switch (item.Item2)
                            {
                                case CreditType.MainCredit:
                                    if (card.CreditData.CreditAmount >= remainingPrice)
                                    {
                                        card.CreditData.CreditAmount -= remainingPrice;
                                        // The main expiry date is cleared on reaching zero only
                                        // when KeepTemporalCreditAfterCreditExpiration is false.
                                        // Gift and transfer expiry dates are cleared whenever
                                        // their balance reaches zero, whatever the setting.
                                        if (card.CreditData.CreditAmount == 0 && !keepTemporalCreditAfterCreditExpiration)
                                        {
                                            card.CreditData.CreditExpireDate = null;
                                        }
                                        isFinish = true;
                                    }
                                    else
                                    {
                                        // A drained main balance loses its expiry date under the
                                        // same setting rule, even if it was already zero before
                                        // this purchase.
                                        remainingPrice -= card.CreditData.CreditAmount;
                                        card.CreditData.CreditAmount = 0;
                                        if (!keepTemporalCreditAfterCreditExpiration)
                                        {
                                            card.CreditData.CreditExpireDate = null;
                                        }
                                    }
                                    break;
                                case CreditType.GiftCredit:
                                    if (card.CreditData.GiftCreditAmount >= remainingPrice)
                                    {
                                        card.CreditData.GiftCreditAmount -= remainingPrice;
                                        if (card.CreditData.GiftCreditAmount == 0)
                                        {
                                            card.CreditData.GiftExpireDate = null;
                                        }
                                        isFinish = true;
                                    }
                                    else
                                    {
                                        remainingPrice -= card.CreditData.GiftCreditAmount;
                                        card.CreditData.GiftCreditAmount = 0;
                                        card.CreditData.GiftExpireDate = null;
                                    }
                                    break;
                                case CreditType.TransferCredit:
                                    if (card.CreditData.TransferCreditAmount >= remainingPrice)
                                    {
                                        card.CreditData.TransferCreditAmount -= remainingPrice;
                                        if (card.CreditData.TransferCreditAmount == 0)
                                        {
                                            card.CreditData.TransferExpireDate = null;
                                        }
                                        isFinish = true;
                                    }
                                    else
                                    {
                                        remainingPrice -= card.CreditData.TransferCreditAmount;
                                        card.CreditData.TransferCreditAmount = 0;
                                        card.CreditData.TransferExpireDate = null;
                                    }
                                    break;
                            }
                            // The loop stops at the first balance that covers what remains, so
                            // balances later in the order are left untouched.
                            if (isFinish)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // In the main-only path, the gift and transfer balances are never read or
                        // changed.
                        if (card.CreditData.CreditAmount >= remainingPrice)
                        {
                            card.CreditData.CreditAmount -= remainingPrice;
                            if (card.CreditData.CreditAmount == 0 && !keepTemporalCreditAfterCreditExpiration)
                            {
                                card.CreditData.CreditExpireDate = null;
                            }
                            isFinish = true;
                        }
                        else
                        {
                            return Result.NotEnoughCredit;
                        }
                    }
                    // A card with no customer gives null here, and null is stored as the factor's
                    // customer.
                    var customerID = customerTA.GetCustomerIDbyCardID(card.ID);
                    // The inserted factor's ID comes back as a scalar. It becomes the key for the
                    // item transaction and the detail rows. The factor is stored with CardID from
                    // the request, not with the ID of the card found above.
                    var bufetPurchaseFactorID = Convert.ToInt32(bufetPurchaseFactorTA.InsertBuffetPurchaseFactor(e.BuffetPurchaseFactor.CardID,
                        e.BuffetPurchaseFactor.PurchasePrice, e.BuffetPurchaseFactor.PurchaseDateTime,
                        customerID == null ? (int?)null : customerID.Value, e.BuffetPurchaseFactor.PurchasedItemCount, userID));
                    // A returned ID of 0 skips every later write, yet the transaction is still
                    // committed and Ok is returned.
                    if (bufetPurchaseFactorID != 0)
                    {
                        // The customer ID written here comes from the request arguments, not from
                        // the lookup by card above.
                        itemTransactionTA.InsertItemTransaction(e.BuffetPurchaseFactor.PurchaseDateTime, null, card.ID,
                            prevCardCreditData.CreditAmount - card.CreditData.CreditAmount, e.BuffetPurchaseFactor.CustomerID,
                            prevCardCreditData.GiftCreditAmount - card.CreditData.GiftCreditAmount,
                            prevCardCreditData.TransferCreditAmount - card.CreditData.TransferCreditAmount,
                            prevCardCreditData.GiftExpireDate, prevCardCreditData.CreditExpireDate, prevCardCreditData.FirstGiftDate,
                            prevCardCreditData.FirstCreditDate, prevCardCreditData.TransferExpireDate, 0, null, null, bufetPurchaseFactorID);
                        // The deducted balances and cleared expiry dates are persisted here, after
                        // the transaction row that records the old values.
                        cardCreditDataTA.UpdateCardCreditData(card.CreditData.GiftCreditAmount, card.CreditData.GiftExpireDate == null ? (DateTime?)null : card.CreditData.GiftExpireDate,
                            card.CreditData.TransferCreditAmount, card.CreditData.TransferExpireDate == null ? (DateTime?)null : card.CreditData.TransferExpireDate,
                            card.CreditData.CreditAmount, card.CreditData.CreditExpireDate == null ? (DateTime?)null : card.CreditData.CreditExpireDate,
                            card.CreditData.FirstCreditDate == null ? (DateTime?)null : card.CreditData.FirstCreditDate,
                            card.CreditData.FirstGiftDate == null ? (DateTime?)null : card.CreditData.FirstGiftDate, card.ID);
                        // One detail row is inserted per purchased item. The ID returned for each
                        // detail row is not used.
                        foreach (var item in e.PurchaseDetailsList)
                        {
                            var bufetPurchaseDetailsID = Convert.ToInt32(bufetPurchaseDetailTA.InsertBuffetPurchaseDetail(bufetPurchaseFactorID,
                                item.BuffetItemID, item.ItemCount));
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception exP)
                {
                    // Any exception after the transaction began undoes all writes made in it, is
                    // logged, and is reported as Error.
                    transaction.Rollback();
                    Program.Logger.AddLog("OnInsertBuffetPurchaseTransaction", exP);
                    return Result.Error;
                }
                finally
                {
                    // This runs on every exit after the connection opened, including the early
                    // returns for expired card and insufficient credit.
                    connection.Close();
                }
                // Reached only when the try block completes without an early return.
                return Result.Ok;
            }, e);
        }
    }
}
