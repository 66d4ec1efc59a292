/*
 * Handles client socket requests for the buffet: deleting a buffet purchase, and listing, adding,
 * editing and deleting buffet items. Each handler passes a lambda to RunWithCheck together with
 * its event args; the lambda opens its own SQL connection, does its work and returns a
 * ClientSocket.Result, with results such as a fetched list or refreshed values written back onto
 * the event args. The handlers that write run inside a ReadCommitted transaction that all of their
 * table adapters share. Deleting a purchase gives the card back the credit split taken by that
 * purchase, writes a reversing item transaction, and then removes the purchase's detail rows and
 * the purchase itself. This happens only if the card has had no later item, charge, transfer, gift
 * or refund activity.
 */
using Solmevel.ServiceProcess;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;
using Solmevel;
using Minolin.Framework;
using System.Security.Permissions;
using System.Data.Common;
using System.Data;
using System.Configuration.Install;
using CDS = Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
using Minolin.CreditManagement.ClientSocket;
using Result = Minolin.CreditManagement.ClientSocket.Result;
using Minolin.CreditManagement.Service.PlugIn;
using System.Xml.XPath;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        #region Buffet
        /// <summary>
        /// Reverses a buffet purchase identified by e.id: it restores the card's credit balances,
        /// records a negative item transaction and deletes the purchase with its details. All of
        /// this is committed together or rolled back.
        /// </summary>
        private void PrvClientSocketService_OnDeletePurchaseTransaction(object sender, ClientSocketService.OnDeletePurchaseTransactionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                // Ten adapters take part in one unit of work. The card, credit, history and
                // purchase tables are all read or written under the same transaction.
                CDS.BuffetPurchaseFactorTableAdapter _BuffetPurchaseFactorTableAdapter = new CDS.BuffetPurchaseFactorTableAdapter();
                CDS.BuffetPurchaseDetailTableAdapter _BuffetPurchaseDetailTableAdapter = new CDS.BuffetPurchaseDetailTableAdapter();
                CDS.CardTableAdapter _cardTableAdapter = new CDS.CardTableAdapter();
                CDS.CardCreditDataTableAdapter _cardCreditDataTableAdapter = new CDS.CardCreditDataTableAdapter();
                CDS.SettingTableAdapter _settingTableAdapter = new CDS.SettingTableAdapter();
                CDS.ItemTransactionTableAdapter _itemTransactionTableAdapter = new CDS.ItemTransactionTableAdapter();
                CDS.ChargeTransactionTableAdapter _chargeTransactionTableAdapter = new CDS.ChargeTransactionTableAdapter();
                CDS.RefundTransactionTableAdapter _refundTransactionTableAdapter = new CDS.RefundTransactionTableAdapter();
                CDS.GiftCreditTransactionTableAdapter _giftCreditTransactionTableAdapter = new CDS.GiftCreditTransactionTableAdapter();
                CDS.CreditTransferTransactionTableAdapter _creditTransferTransactionTableAdapter = new CDS.CreditTransferTransactionTableAdapter();
                // Every adapter reuses the purchase adapter's connection so that the single
                // SqlTransaction started below can cover all of their commands. A command must run
                // on the connection that owns the transaction.
                SqlConnection connection = _BuffetPurchaseFactorTableAdapter.Connection;
                _BuffetPurchaseDetailTableAdapter.Connection = connection;
                _cardTableAdapter.Connection = connection;
                _cardCreditDataTableAdapter.Connection = connection;
                _settingTableAdapter.Connection = connection;
                _itemTransactionTableAdapter.Connection = connection;
                _chargeTransactionTableAdapter.Connection = connection;
                _refundTransactionTableAdapter.Connection = connection;
                _giftCreditTransactionTableAdapter.Connection = connection;
                _creditTransferTransactionTableAdapter.Connection = connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    // A connection that fails to open is reported as NeedRestart, not
                    // DatabaseProblem. No transaction exists yet, so there is nothing to roll
                    // back.
                    return ClientSocket.Result.NeedRestart;
                }
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                // SqlClient refuses to run a command on a connection with a pending local
                // transaction unless the command's Transaction is set. Every adapter used below
                // must therefore be assigned here.
                _BuffetPurchaseFactorTableAdapter.Transaction = transaction;
                _BuffetPurchaseDetailTableAdapter.Transaction = transaction;
                _cardTableAdapter.Transaction = transaction;
                _cardCreditDataTableAdapter.Transaction = transaction;
                _settingTableAdapter.Transaction = transaction;
                _itemTransactionTableAdapter.Transaction = transaction;
                _chargeTransactionTableAdapter.Transaction = transaction;
                _refundTransactionTableAdapter.Transaction = transaction;
                _giftCreditTransactionTableAdapter.Transaction = transaction;
                _creditTransferTransactionTableAdapter.Transaction = transaction;
                try
                {
                    // An ID with no matching row gives null here. Reading CardID in the next
                    // statement then throws, and the outer catch rolls back and returns
                    // DatabaseProblem.
                    ServiceDataSet.BuffetPurchaseFactorRow buffetPurchaseFactorRow = _BuffetPurchaseFactorTableAdapter.GetBuffetPurchaseFactorByID(e.id).FirstOrDefault();

                    // Only the first card returned by the filter is projected into a
                    // ClientSocket.Card. Null columns become null Group, EntryDatetime or ItemID.
                    ClientSocket.Card card =
                            (from n in _cardTableAdapter.GetFilteredCards(buffetPurchaseFactorRow.CardID, default(bool?), null, null, null)
                             select new ClientSocket.Card
                             {
                                 ID = n.ID,
                                 SerialNumber = n.SerialNumber,
                                 Status = n.Status,
                                 Group = n.IsGroupIDNull() ? null : new Minolin.CreditManagement.ClientSocket.Group { ID = n.GroupID },
                                 EntryDatetime = n.IsEntryDatetimeNull() ? (DateTime?)null : n.EntryDatetime,
                                 ItemID = n.IsItemIDNull() ? (int?)null : n.ItemID
                             }).FirstOrDefault();

                    bool needToUpdate;
                    // The credit data is computed by CardExpiration on the open transaction. Its
                    // out flag reports whether the stored credit row has to be rewritten.
                    card.CreditData = CardExpiration(card.ID, out needToUpdate, transaction, false);


                    // When the stored credit data needs an update, the refreshed values are saved
                    // and committed, and the request ends with CardNotEnoughCredit without
                    // touching the purchase.
                    if (needToUpdate == true)
                    {
                        _cardCreditDataTableAdapter.UpdateCardCreditData(card.CreditData.GiftCreditAmount, (DateTime?)card.CreditData.GiftExpireDate ?? (DateTime?)null, card.CreditData.TransferCreditAmount, (DateTime?)card.CreditData.TransferExpireDate ?? (DateTime?)null, card.CreditData.CreditAmount, (DateTime?)card.CreditData.CreditExpireDate ?? (DateTime?)null, (DateTime?)card.CreditData.FirstCreditDate ?? (DateTime?)null, (DateTime?)card.CreditData.FirstGiftDate ?? (DateTime?)null, card.ID);
                        transaction.Commit();
                        return ClientSocket.Result.CardNotEnoughCredit;
                    }

                    // Snapshot of the balances and dates before any change. It supplies the expiry
                    // dates written on the reversing row and the base balances for the final
                    // update.
                    CardCreditData lastCreditData = card.CreditData.Clone();
                    var cardSetting = PrivateGetExtentionSettings(card.ID, null);

                    // The purchase's item transactions are sorted newest first, so the element at
                    // Count - 1 below is the earliest one.
                    List<ServiceDataSet.ItemTransactionRow> buffetTransactionRow = _itemTransactionTableAdapter.GetItemTransactionByBuffetPurchaseFactorID(buffetPurchaseFactorRow.ID).OrderByDescending(n => n.DateTime).ToList();
                    // The latest transaction of each kind for this card is fetched. Any of them
                    // dated after the purchase blocks the deletion.
                    var lastItemTransaction = _itemTransactionTableAdapter.GetLastItemTransactionByCardID(card.ID).FirstOrDefault();
                    var lastChargeTransaction = _chargeTransactionTableAdapter.GetCardLastChargeTransactionByCardID(card.ID).FirstOrDefault();
                    var lastCreditTransferTransaction = _creditTransferTransactionTableAdapter.GetCardLastCreditTransferTransaction(card.ID).FirstOrDefault();
                    var lastGiftCreditTransaction = _giftCreditTransactionTableAdapter.GetLastGiftCreditTransactionByCardID(card.ID).FirstOrDefault();
                    var lastRefundTransaction = _refundTransactionTableAdapter.GetCardLastRefundTransaction(card.ID).FirstOrDefault();

                    if (buffetTransactionRow != null)
                    {
                        var buffetTransaction = buffetTransactionRow[buffetTransactionRow.Count - 1];
                        // The purchase may be deleted only while it is the card's latest activity.
                        // An item transaction counts only when its ItemID is set; the other four
                        // kinds count whenever their date is later than the earliest buffet
                        // transaction.
                        if ((lastItemTransaction != null && !lastItemTransaction.IsItemIDNull() && lastItemTransaction.DateTime > buffetTransaction.DateTime) ||
                                (lastChargeTransaction != null && lastChargeTransaction.DateTime > buffetTransaction.DateTime) ||
                                (lastCreditTransferTransaction != null && lastCreditTransferTransaction.DateTime > buffetTransaction.DateTime) ||
                                (lastGiftCreditTransaction != null && lastGiftCreditTransaction.DateTime > buffetTransaction.DateTime) ||
                                (lastRefundTransaction != null && lastRefundTransaction.DateTime > buffetTransaction.DateTime))
                            return ClientSocket.Result.BuffetCanNotBeDeleted;
                    }


                    // The detail rows are loaded before any write so they can be deleted one by
                    // one after the credit has been restored.
                    List<ServiceDataSet.BuffetPurchaseDetailRow> buffetPurchaseDetailRow = _BuffetPurchaseDetailTableAdapter.GetBuffetPurchaseDetailsByPurchaseFactorID(buffetPurchaseFactorRow.ID).ToList();
                    bool transactionSuccessful = false;

                    #region CardCredit
                    // The working copy gets its own CreditData clone. Adding the purchase amounts
                    // back below therefore leaves card.CreditData unchanged.
                    ClientSocket.Card currntCard = new ClientSocket.Card
                    {
                        ID = card.ID,
                        SerialNumber = card.SerialNumber,
                        CustomerFullName = card.CustomerFullName,
                        Status = card.Status,
                        EntryDatetime = card.EntryDatetime,
                        ItemID = card.ItemID,
                        Group = card.Group,
                        CreditData = card.CreditData.Clone()
                    };
                    // Each item transaction's credit, gift and transfer amounts are added onto the
                    // copy. For example, CreditAmount 20 with two rows of 30 and 50 gives the copy
                    // a CreditAmount of 100.
                    foreach (ServiceDataSet.ItemTransactionRow item in buffetTransactionRow)
                    {
                        currntCard.CreditData.CreditAmount += item.CreditAmount;
                        currntCard.CreditData.GiftCreditAmount += item.GiftAmount;
                        currntCard.CreditData.TransferCreditAmount += item.TransferAmount;
                    }

                    // CreditDeduction is run on the adjusted copy for the purchase price. Its out
                    // creditData gives the credit, gift and transfer split used for both the
                    // reversing row and the balance update.
                    var result = CreditDeduction(currntCard, buffetPurchaseFactorRow.PurchasePrice, out CardCreditData creditData);

                    var creditAmount = creditData.CreditAmount;
                    var giftAmount = creditData.GiftCreditAmount;
                    var transferAmount = creditData.TransferCreditAmount;

                    // The reversing item transaction stores the split as negative amounts,
                    // together with the expiry dates from before this call, and links to the
                    // purchase by its ID. Only a single inserted row (insertedRows == 1) counts as success.
                    var insertedRows = _itemTransactionTableAdapter.InsertItemTransaction(buffetPurchaseFactorRow.PurchaseDateTime, null, card.ID, 0 - creditAmount, buffetPurchaseFactorRow.IsCustomerIDNull() ? (int?)null : buffetPurchaseFactorRow.CustomerID, 0 - giftAmount, 0 - transferAmount, lastCreditData.GiftExpireDate, lastCreditData.CreditExpireDate, lastCreditData.FirstGiftDate, lastCreditData.FirstCreditDate, lastCreditData.TransferExpireDate, 0, null, null, buffetPurchaseFactorRow.ID);
                    if (insertedRows == 1)
                    {
                        // The new balances are the snapshot balances plus the split. For example,
                        // a snapshot CreditAmount of 10 with a split CreditAmount of 40 gives 50.
                        // The expiry and first-use dates come from card.CreditData as returned by
                        // CardExpiration.
                        var updatedRows = _cardCreditDataTableAdapter.UpdateCardCreditData(lastCreditData.GiftCreditAmount + giftAmount, card.CreditData.GiftExpireDate, lastCreditData.TransferCreditAmount + transferAmount, card.CreditData.TransferExpireDate, lastCreditData.CreditAmount + creditAmount, card.CreditData.CreditExpireDate, card.CreditData.FirstCreditDate, card.CreditData.FirstGiftDate, card.ID);
                        // Success requires exactly one updated credit row, following exactly one
                        // inserted reversing row.
                        if (updatedRows == 1)
                            transactionSuccessful = true;
                    }
                    #endregion

                    // The purchase rows are removed only after the credit restoration succeeded.
                    // Details go first, then the purchase itself.
                    if (transactionSuccessful == true)
                    {
                        foreach (ServiceDataSet.BuffetPurchaseDetailRow item in buffetPurchaseDetailRow)
                        {
                            int result2 = 0;
                            result2 = _BuffetPurchaseDetailTableAdapter.DeleteBuffetPurchaseDetail(item.ID);
                            // A detail delete that affects no row rolls back everything, including
                            // the credit restoration and the reversing row.
                            if (result2 == 0)
                            {
                                transaction.Rollback();
                                Program.Logger.AddLog("OnDeletePurchaseTransaction- Error on deleting PurchaseDetails");
                                return ClientSocket.Result.DatabaseProblem;
                            }
                        }
                        // The purchase row is deleted by e.id after all of its details have gone.
                        int result3 = _BuffetPurchaseFactorTableAdapter.DeleteBuffetPurchaseFactor(e.id);
                        if (result3 == 0)
                        {
                            transaction.Rollback();
                            Program.Logger.AddLog("OnDeletePurchaseTransaction- Error on deleting PurchaseFactor");
                            return ClientSocket.Result.DatabaseProblem;
                        }


                    }
                    else
                    {
                        // A failed insert or credit update rolls back and is logged with the same
                        // message as a failed purchase delete.
                        transaction.Rollback();
                        Program.Logger.AddLog("OnDeletePurchaseTransaction- Error on deleting PurchaseFactor");
                        return ClientSocket.Result.DatabaseProblem;

                    }

                    // A single commit makes the reversing row, the balance update and all
                    // deletions visible together.
                    transaction.Commit();
                    return ClientSocket.Result.OK;
                }
                catch (Exception ex)
                {
                    // Any exception after the transaction has begun, including a null dereference
                    // on a missing purchase or card, rolls back and returns DatabaseProblem.
                    transaction.Rollback();
                    Program.Logger.AddLog("OnDeletePurchaseTransaction", ex);
                    return ClientSocket.Result.DatabaseProblem;
                }
                finally
                {
                    // The connection is closed in finally on every path that got past Open, early
                    // returns included.
                    connection.Close();
                }
            }, e, true);
        }

        /// <summary>
        /// Deletes the buffet item with ID e.id inside a transaction. OK is returned only after a
        /// commit.
        /// </summary>
        private void PrvClientSocketService_OnDeleteBuffetItem(object sender, ClientSocketService.OnDeleteBuffetItemEventArgs e)
        {
            RunWithCheck(userID =>
            {
                CDS.BuffetItemsTableAdapter _BuffetItemsTableAdapter = new CDS.BuffetItemsTableAdapter();
                SqlConnection connection = _BuffetItemsTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return ClientSocket.Result.NeedRestart;
                }
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                _BuffetItemsTableAdapter.Transaction = transaction;
                try
                {
                    var result = _BuffetItemsTableAdapter.DeleteBuffetItem(e.id);
                    // Zero affected rows is reported as BuffetItemCantBeDeleted, and this return
                    // skips the commit.
                    if (result == 0)
                    {
                        return ClientSocket.Result.BuffetItemCantBeDeleted;
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnDeleteBuffetItem", ex);
                    return ClientSocket.Result.DatabaseProblem;
                }
                finally
                {
                    connection.Close();
                }
                return ClientSocket.Result.OK;

            }, e, true);
        }

        /// <summary>
        /// Fills e.buffetItems with ID, Name and Price of the items matching e.Name. It only reads,
        /// so no transaction is started.
        /// </summary>
        private void PrvClientSocketService_OnGetBuffetItems(object sender, ClientSocketService.OnGetBuffetItemsEventArgs e)
        {
            RunWithCheck(userID =>
            {
                CDS.BuffetItemsTableAdapter _BuffetItemsTableAdapter = new CDS.BuffetItemsTableAdapter();
                SqlConnection connection = _BuffetItemsTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return ClientSocket.Result.NeedRestart;
                }
                try
                {
                    // The ID filter is passed as null, so only the name filter from the request
                    // applies.
                    e.buffetItems = (from n in _BuffetItemsTableAdapter.GetFilteredBuffetItem(null, e.Name)
                                     select new BuffetItem
                                     {
                                         ID = n.ID,
                                         Name = n.Name,
                                         Price = n.Price
                                     }).ToList();
                }
                catch (Exception ex)
                {
                    // On failure e.buffetItems is left as it was and DatabaseProblem is returned.
                    Program.Logger.AddLog("OnGetBuffetItems", ex);
                    return ClientSocket.Result.DatabaseProblem;
                }
                finally
                {
                    connection.Close();
                }
                return ClientSocket.Result.OK;
            }, e, true);
        }

        /// <summary>
        /// Updates a buffet item's name and price with an optimistic check. The update matches the
        /// row by the original ID, name and price that the client last saw.
        /// </summary>
        private void PrvClientSocketService_OnEditBuffetItem(object sender, ClientSocketService.OnEditBuffetItemEventArgs e)
        {
            RunWithCheck(userID =>
            {
                CDS.BuffetItemsTableAdapter _BuffetItemsTableAdapter = new CDS.BuffetItemsTableAdapter();
                SqlConnection connection = _BuffetItemsTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return ClientSocket.Result.NeedRestart;
                }
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                _BuffetItemsTableAdapter.Transaction = transaction;
                try
                {
                    // The uniqueness check passes the edited item's ID, where the add handler
                    // passes null. A count above zero rejects the new name with NameIsNotUniq.
                    var existence1 = Convert.ToInt32(_BuffetItemsTableAdapter.CheckBuffetItemExistence(e.BuffetItem.Name, e.BuffetItem.ID.Value));
                    if (existence1 > 0)
                    {
                        return ClientSocket.Result.NameIsNotUniq;
                    }
                    // The original values act as the concurrency guard. If another client changed
                    // or deleted the row since it was read, no row matches and the result is 0.
                    var result = _BuffetItemsTableAdapter.UpdateBuffetItem(
                                e.BuffetItem.Name,
                                e.BuffetItem.Price,
                                e.OriginalBuffetItem.ID.Value, e.OriginalBuffetItem.Name, e.OriginalBuffetItem.Price
                            );
                    // On a zero-row update the row is re-read by its original ID to tell a
                    // deletion apart from a concurrent edit.
                    if (result == 0)
                    {
                        var current = _BuffetItemsTableAdapter.GetFilteredBuffetItem(e.OriginalBuffetItem.ID.Value, null).FirstOrDefault();
                        if (current == null)
                        {
                            return ClientSocket.Result.ItemDeleted;
                        }
                        // The current database values are copied into e.BuffetItem, so the caller
                        // receives them along with ItemModified.
                        e.BuffetItem.ID = current.ID;
                        e.BuffetItem.Name = current.Name;
                        e.BuffetItem.Price = current.Price;
                        return ClientSocket.Result.ItemModified;
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnEditBuffetItem", ex);
                    return ClientSocket.Result.DatabaseProblem;
                }
                finally
                {
                    connection.Close();
                }
                return ClientSocket.Result.OK;
            }, e, true);
        }

        /// <summary>
        /// Inserts a new buffet item after checking that its name is not already used. The
        /// uniqueness check and the insert run in one transaction.
        /// </summary>
        private void PrvClientSocketService_OnAddBuffetItem(object sender, ClientSocketService.OnAddBuffetItemEventArgs e)
        {
            RunWithCheck(userID =>
            {
                CDS.BuffetItemsTableAdapter _BuffetItemsTableAdapter = new CDS.BuffetItemsTableAdapter();
                SqlConnection connection = _BuffetItemsTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return ClientSocket.Result.NeedRestart;
                }
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                _BuffetItemsTableAdapter.Transaction = transaction;
                try
                {
                    // A null ID is passed because there is no existing row to leave out of the
                    // name check. Any count above zero stops the insert.
                    var existence1 = Convert.ToInt32(_BuffetItemsTableAdapter.CheckBuffetItemExistence(e.buffetItem.Name, null));
                    if (existence1 > 0)
                    {
                        return ClientSocket.Result.NameIsNotUniq;
                    }
                    // The value returned by the insert is converted to an int. After that the
                    // transaction is committed and OK is returned.
                    var id = Convert.ToInt32(_BuffetItemsTableAdapter.InsertBuffetItem(e.buffetItem.Name, e.buffetItem.Price));

                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Any exception rolls back both the uniqueness check and the insert, and
                    // returns DatabaseProblem.
                    transaction.Rollback();
                    Program.Logger.AddLog("OnAddBuffetItem", ex);
                    return ClientSocket.Result.DatabaseProblem;
                }
                finally
                {
                    connection.Close();
                }
                return ClientSocket.Result.OK;
            }, e, true);
        }
        #endregion
    }
}
