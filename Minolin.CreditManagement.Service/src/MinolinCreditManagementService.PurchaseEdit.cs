/*
 * Edits a saved buffet purchase invoice and its detail lines inside one SQL transaction, adjusting
 * the card's credit balances by the change in price. The handler loads the card by the original
 * invoice's serial number and refreshes its credit data through CardExpiration. It refuses the
 * edit if any newer activity exists on the card. It then branches on whether the price went up,
 * went down or stayed the same. On a price change, CreditDeduction is run on a rebuilt balance for
 * both the new and the old price, and only the per-pool difference is written. After the invoice
 * row is updated, the detail lines are synced by deleting, inserting and updating rows, and
 * everything commits together.
 */
using static Solmevel.ProgramHelper;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
using Minolin.Form.Activation.Socket;
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceProcess;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        /// <summary>
        /// Handles the client socket's edit request. On success the event args are left as sent; on
        /// a concurrency conflict they are overwritten with fresh data from the database so the
        /// caller can see the current state.
        /// </summary>
        private void PrvClientSocketService_OnEditBuffetPurchaseTransaction(object sender, ClientSocketService.OnEditBuffetPurchaseTransactionEventArgs e)
        {
            // The lambda receives the acting user's ID, which is written into the invoice row. It
            // returns the Result that RunWithCheck passes on for this request.
            this.RunWithCheck<ClientSocketService.OnEditBuffetPurchaseTransactionEventArgs>(userID =>
            {
                BuffetPurchaseFactorTableAdapter adapterBuffetPurchaseFactor = new BuffetPurchaseFactorTableAdapter();
                BuffetPurchaseFactorsListTableAdapter adapterBuffetPurchaseFactorsList = new BuffetPurchaseFactorsListTableAdapter();
                BuffetPurchaseDetailTableAdapter adapterBuffetPurchaseDetail = new BuffetPurchaseDetailTableAdapter();
                CardTableAdapter adapterCard = new CardTableAdapter();
                CardCreditDataTableAdapter adapterCardCreditData = new CardCreditDataTableAdapter();
                SettingTableAdapter adapterSetting = new SettingTableAdapter();
                ItemTransactionTableAdapter adapterItemTransaction = new ItemTransactionTableAdapter();
                ChargeTransactionTableAdapter adapterChargeTransaction = new ChargeTransactionTableAdapter();
                RefundTransactionTableAdapter adapterRefundTransaction = new RefundTransactionTableAdapter();
                GiftCreditTransactionTableAdapter adapterGiftCreditTransaction = new GiftCreditTransactionTableAdapter();
                CreditTransferTransactionTableAdapter adapterCreditTransferTransaction = new CreditTransferTransactionTableAdapter();
                // Every adapter is pointed at the first adapter's connection. A SqlTransaction can
                // only enlist commands on the connection that began it, so one shared connection
                // lets the later transaction cover all these tables.
                SqlConnection connection = adapterBuffetPurchaseFactor.Connection;
                adapterBuffetPurchaseDetail.Connection = connection;
                adapterCard.Connection = connection;
                adapterCardCreditData.Connection = connection;
                adapterSetting.Connection = connection;
                adapterItemTransaction.Connection = connection;
                adapterChargeTransaction.Connection = connection;
                adapterRefundTransaction.Connection = connection;
                adapterGiftCreditTransaction.Connection = connection;
                adapterCreditTransferTransaction.Connection = connection;
                adapterBuffetPurchaseFactorsList.Connection = connection;
                // Opening is attempted before any transaction exists. A failure here therefore
                // needs no rollback and is reported as ConnectionError.
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.ConnectionError;
                }
                // ReadCommitted means the reads below only see committed rows. It does not hold
                // them stable, so the invoice update further down checks the original values
                // itself.
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                // Each adapter must carry the transaction explicitly. A command on a connection
                // with a pending transaction but without its Transaction set is rejected by
                // SqlClient.
                adapterBuffetPurchaseFactor.Transaction = transaction;
                adapterBuffetPurchaseDetail.Transaction = transaction;
                adapterCard.Transaction = transaction;
                adapterCardCreditData.Transaction = transaction;
                adapterSetting.Transaction = transaction;
                adapterItemTransaction.Transaction = transaction;
                adapterChargeTransaction.Transaction = transaction;
                adapterRefundTransaction.Transaction = transaction;
                adapterGiftCreditTransaction.Transaction = transaction;
                adapterCreditTransferTransaction.Transaction = transaction;
                adapterBuffetPurchaseFactorsList.Transaction = transaction;
                try
                {
                    CardTableAdapter adapterCard2 = adapterCard;
                    int? firstFilter = null;
                    bool? secondFilter = null;
                    int? thirdFilter = null;
                    // All numeric and flag filters are null, so the card is looked up by the
                    // serial number stored on the original invoice alone. The first matching row
                    // is mapped to a Card with only the fields used below, and null database
                    // columns become null properties.
                    var card = adapterCard2.GetFilteredCards(firstFilter, secondFilter, thirdFilter, e.OriginalBuffetPurchaseTransaction.SerialNumber, null).Select(n => new Card
                    {
                        ID = n.ID,
                        SerialNumber = n.SerialNumber,
                        Group = (!n.IsGroupIDNull() ? new Group
                        {
                            ID = n.GroupID
                        } : null),
                        Status = n.Status,
                        EntryDatetime = (n.IsEntryDatetimeNull() ? ((DateTime?)null) : new DateTime?(n.EntryDatetime)),
                        ItemID = (n.IsItemIDNull() ? ((int?)null) : new int?(n.ItemID)),
                    }).FirstOrDefault();
                    // CardExpiration fills the card's current credit data within the open
                    // transaction and reports through the out flag whether the card is new or
                    // deprecated.
                    card.CreditData = CardExpiration(card.ID, out var isCardNewOrDepricated, transaction, false);
                    // For such a card the refreshed credit data is saved and committed on its own.
                    // The edit is then abandoned with DepericatedCardItem, so the invoice stays
                    // unchanged.
                    if (isCardNewOrDepricated)
                    {
                        adapterCardCreditData.UpdateCardCreditData(card.CreditData.GiftCreditAmount, card.CreditData.GiftExpireDate ?? null, card.CreditData.TransferCreditAmount, card.CreditData.TransferExpireDate ?? null, card.CreditData.CreditAmount, card.CreditData.CreditExpireDate ?? null, card.CreditData.FirstCreditDate ?? null, card.CreditData.FirstGiftDate ?? null, card.ID);
                        transaction.Commit();
                        return Result.DepericatedCardItem;
                    }
                    // Snapshot of the balances before any change. The new balances and the expiry
                    // dates stored on the new item transaction are both computed from it, not from
                    // the working copies below.
                    CardCreditData cardCreditDataBeforeChange = card.CreditData.Clone();
                    Setting extensionSetting = PrivateGetExtentionSettings(card.ID, null);
                    // Item transactions already linked to this invoice, newest first. Their
                    // amounts are what the original purchase took from each credit pool.
                    var antecedentTransaction = adapterItemTransaction.GetItemTransactionByBuffetPurchaseFactorID(e.OriginalBuffetPurchaseTransaction.ID.Value).OrderByDescending(n => n.DateTime).ToList();
                    var lastTransaction = adapterItemTransaction.GetLastItemTransactionByCardID(card.ID).FirstOrDefault();
                    var lastChargeTransaction = adapterChargeTransaction.GetCardLastChargeTransactionByCardID(card.ID).FirstOrDefault();
                    var lastCCreditTransferTransaction = adapterCreditTransferTransaction.GetCardLastCreditTransferTransaction(card.ID).FirstOrDefault();
                    var lastGiftCreditTransaction = adapterGiftCreditTransaction.GetLastGiftCreditTransactionByCardID(card.ID).FirstOrDefault();
                    var lastRefundTransaction = adapterRefundTransaction.GetCardLastRefundTransaction(card.ID).FirstOrDefault();
                    // The edit is allowed only when the invoice is the latest activity on the
                    // card.
                    if (antecedentTransaction != null)
                    {
                        // Because the list is ordered newest first, the last element is the oldest
                        // transaction tied to this invoice.
                        var itemTransaction = antecedentTransaction[antecedentTransaction.Count - 1];
                        // If any later item transaction with an ItemID, charge, credit transfer,
                        // gift or refund exists on the card, the balances no longer reflect this
                        // invoice alone. The edit is then refused with
                        // BadTransactionSequenceFound.
                        if ((lastTransaction != null && !lastTransaction.IsItemIDNull() && lastTransaction.DateTime > itemTransaction.DateTime) || (lastChargeTransaction != null && lastChargeTransaction.DateTime > itemTransaction.DateTime) || (lastCCreditTransferTransaction != null && lastCCreditTransferTransaction.DateTime > itemTransaction.DateTime) || (lastGiftCreditTransaction != null && lastGiftCreditTransaction.DateTime > itemTransaction.DateTime) || (lastRefundTransaction != null && lastRefundTransaction.DateTime > itemTransaction.DateTime))
                        {
                            return Result.BadTransactionSequenceFound;
                        }
                    }
                    // Detail rows as they are before the edit. They are used later to find deleted
                    // lines and to supply original values for the update's match.
                    var buffetPurchaseDetailsTable = adapterBuffetPurchaseDetail.GetBuffetPurchaseDetailsByPurchaseFactorID(e.OriginalBuffetPurchaseTransaction.ID.Value).ToList();
                    bool isUpdated = false;
                    // Price increase branch. For example, an original price of 300 edited to 450
                    // gives an added value of 150.
                    if (e.BuffetPurchaseFactor.PurchasePrice - e.OriginalBuffetPurchaseTransaction.PurchasePrice > 0)
                    {
                        long addedValue = e.BuffetPurchaseFactor.PurchasePrice - e.OriginalBuffetPurchaseTransaction.PurchasePrice;
                        // The total of the three pools must cover the increase. For example,
                        // balances of 50 + 20 + 10 = 80 against an increase of 150 return
                        // NotEnoughCashInTheCard before anything is written.
                        if (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount < addedValue)
                        {
                            return Result.NotEnoughCashInTheCard;
                        }
                        // A separate Card is built so the deductions below work on their own
                        // credit data. The live card and the snapshot stay untouched.
                        Card card2 = new Card
                        {
                            ID = card.ID,
                            SerialNumber = card.SerialNumber,
                            CustomerFullName = card.CustomerFullName,
                            Status = card.Status,
                            EntryDatetime = card.EntryDatetime,
                            ItemID = card.ItemID,
                            Group = card.Group,
                        };
                        // The cloned credit data is mutated by the loop and by CreditDeduction, so
                        // it must not share state with card.CreditData.
                        card2.CreditData = card.CreditData.Clone();
                        // Adding back what the original purchase took from each pool rebuilds the
                        // balance as it stood before that purchase. Both prices can then be
                        // deducted from the same starting point.
                        foreach (var ibtr in antecedentTransaction)
                        {
                            card2.CreditData.CreditAmount += ibtr.CreditAmount;
                            card2.CreditData.GiftCreditAmount += ibtr.GiftAmount;
                            card2.CreditData.TransferCreditAmount += ibtr.TransferAmount;
                        }
                        // The new price is deducted first. Only if it fits is the old price also
                        // run, and if either call fails, isUpdated stays false and the edit ends
                        // as Blocked.
                        var cancellationResult = CreditDeduction(card2, e.BuffetPurchaseFactor.PurchasePrice, out CardCreditData cashPrivateDataQuery);
                        if (cancellationResult == Result.Ok)
                        {
                            var TransactionResult = CreditDeduction(card2, e.OriginalBuffetPurchaseTransaction.PurchasePrice, out CardCreditData oldTransactionCashPrivateData);
                            if (TransactionResult == Result.Ok)
                            {
                                // The per-pool difference between the two CreditDeduction results
                                // is what the edit changes. For example, results of 70 and 40 on
                                // credit give 30 more taken from credit; pools the deduction did
                                // not touch differ by 0.
                                var cyclicDeductionAmount = cashPrivateDataQuery.CreditAmount - oldTransactionCashPrivateData.CreditAmount;
                                var giftCreditAmount = cashPrivateDataQuery.GiftCreditAmount - oldTransactionCashPrivateData.GiftCreditAmount;
                                var transferCreditAmount = cashPrivateDataQuery.TransferCreditAmount - oldTransactionCashPrivateData.TransferCreditAmount;
                                // The new values come first, followed by the invoice ID and the
                                // original values the row must still hold. The purchase date is
                                // kept as the original's, and the customer is taken from the
                                // edited invoice. A zero row count means the stored invoice no
                                // longer matched.
                                if (Convert.ToInt32(adapterBuffetPurchaseFactor.UpdateBuffetPurchaseFactor(card.ID, e.BuffetPurchaseFactor.PurchasePrice, e.OriginalBuffetPurchaseTransaction.PurchaseDateTime, e.BuffetPurchaseFactor.CustomerID ?? default(int?), e.BuffetPurchaseFactor.PurchasedItemCount, userID, e.OriginalBuffetPurchaseTransaction.ID.Value, e.OriginalBuffetPurchaseTransaction.CardID, e.OriginalBuffetPurchaseTransaction.PurchasePrice, e.OriginalBuffetPurchaseTransaction.PurchaseDateTime, e.OriginalBuffetPurchaseTransaction.CustomerID ?? default(int?), e.OriginalBuffetPurchaseTransaction.PurchasedItemCount)) != 0)
                                {
                                    // Records the extra amounts per pool as a new item transaction
                                    // linked to the invoice ID. It is dated with the edited
                                    // invoice's purchase time and carries the snapshot's expiry
                                    // and first-use dates.
                                    adapterItemTransaction.InsertItemTransaction(e.BuffetPurchaseFactor.PurchaseDateTime, null, card.ID, cyclicDeductionAmount, e.BuffetPurchaseFactor.CustomerID ?? default(int?), giftCreditAmount, transferCreditAmount, cardCreditDataBeforeChange.GiftExpireDate, cardCreditDataBeforeChange.CreditExpireDate, cardCreditDataBeforeChange.FirstGiftDate, cardCreditDataBeforeChange.FirstCreditDate, cardCreditDataBeforeChange.TransferExpireDate, 0L, default(int?), null, e.OriginalBuffetPurchaseTransaction.ID);
                                    // Each new balance is the snapshot minus the difference.
                                    // Continuing the example, a credit balance of 200 becomes 170,
                                    // while expiry and first dates are kept unchanged.
                                    adapterCardCreditData.UpdateCardCreditData(cardCreditDataBeforeChange.GiftCreditAmount - giftCreditAmount, card.CreditData.GiftExpireDate ?? null, cardCreditDataBeforeChange.TransferCreditAmount - transferCreditAmount, card.CreditData.TransferExpireDate ?? null, cardCreditDataBeforeChange.CreditAmount - cyclicDeductionAmount, card.CreditData.CreditExpireDate ?? null, card.CreditData.FirstCreditDate ?? null, card.CreditData.FirstGiftDate ?? null, card.ID);
                                    isUpdated = true;
                                }
                                else
                                {
                                    // On a failed invoice update, the request's invoice is
                                    // replaced with the card's most recent invoice by purchase
                                    // time, as read inside the open transaction.
                                    e.BuffetPurchaseFactor = (from m in adapterBuffetPurchaseFactorsList.GetFilteredBuffetPurchaseFactors(new int?(card.ID)).Select(n => new ClientSocket.BuffetPurchaseFactor
                                    {
                                        ID = new int?(n.ID),
                                        CustomerFirstName = (n.IsFirstNameNull() ? null : n.FirstName),
                                        CustomerLastName = (n.IsLastNameNull() ? null : n.LastName),
                                        CardID = n.CardID,
                                        SerialNumber = n.SerialNumber,
                                        PurchaseDateTime = n.PurchaseDateTime,
                                        PurchasePrice = n.PurchasePrice,
                                        PurchasedItemCount = n.TotalItemCount,
                                        CustomerID = (n.IsCustomerIDNull() ? ((int?)null) : new int?(n.CustomerID)),
                                        UserID = n.UserID,
                                    }).ToList<BuffetPurchaseFactor>()
                                            orderby m.PurchaseDateTime descending
                                            select m).FirstOrDefault<BuffetPurchaseFactor>();

                                    // The request's detail list is likewise replaced with the rows
                                    // currently stored for the original invoice ID. The client
                                    // then gets the database's view along with InvalidOperation.
                                    e.EditedPurchaseDetailsList = (from n in adapterBuffetPurchaseDetail.GetBuffetPurchaseDetailsByPurchaseFactorID(e.OriginalBuffetPurchaseTransaction.ID.Value).Select(n => new BuffetPurchaseDetail
                                                                   {
                                                                       ID = new int?(n.ID),
                                                                       BuffetPurchaseTransactionID = n.PurchaseFactorID,
                                                                       BuffetItemID = n.BuffetItemID,
                                                                       ItemCount = n.ItemCount,
                                                                   }).ToList<BuffetPurchaseDetail>()
                                                                   select n).ToList<BuffetPurchaseDetail>();

                                    return Result.InvalidOperation;
                                }
                            }
                        }
                    }
                    else if (e.BuffetPurchaseFactor.PurchasePrice - e.OriginalBuffetPurchaseTransaction.PurchasePrice < 0)
                    {
                        // Same rebuilt working copy as in the increase branch, so both prices are
                        // deducted from the balance before the original purchase.
                        Card card2 = new Card
                        {
                            ID = card.ID,
                            SerialNumber = card.SerialNumber,
                            CustomerFullName = card.CustomerFullName,
                            Status = card.Status,
                            EntryDatetime = card.EntryDatetime,
                            ItemID = card.ItemID,
                            Group = card.Group,
                        };
                        card2.CreditData = card.CreditData.Clone();
                        foreach (var ibtr in antecedentTransaction)
                        {
                            card2.CreditData.CreditAmount += ibtr.CreditAmount;
                            card2.CreditData.GiftCreditAmount += ibtr.GiftAmount;
                            card2.CreditData.TransferCreditAmount += ibtr.TransferAmount;
                        }
                        // As above, a failure of either deduction leaves isUpdated false, and the
                        // edit ends as Blocked.
                        var cancellationResult = CreditDeduction(card2, e.BuffetPurchaseFactor.PurchasePrice, out CardCreditData cashPrivateDataQuery);
                        if (cancellationResult == Result.Ok)
                        {
                            var TransactionResult = CreditDeduction(card2, e.OriginalBuffetPurchaseTransaction.PurchasePrice, out CardCreditData oldTransactionCashPrivateData);
                            if (TransactionResult == Result.Ok)
                            {
                                // The subtraction order is reversed so the amounts are positive
                                // refunds. For example, results of 40 for the new price and 70 for
                                // the old give 30 returned to credit.
                                var cyclicDeductionAmount = oldTransactionCashPrivateData.CreditAmount - cashPrivateDataQuery.CreditAmount;
                                var giftCreditAmount = oldTransactionCashPrivateData.GiftCreditAmount - cashPrivateDataQuery.GiftCreditAmount;
                                var transferCreditAmount = oldTransactionCashPrivateData.TransferCreditAmount - cashPrivateDataQuery.TransferCreditAmount;

                                // Here the customer ID written is the original invoice's, and the
                                // original date is kept. The original values again act as the
                                // match condition.
                                if (Convert.ToInt32(adapterBuffetPurchaseFactor.UpdateBuffetPurchaseFactor(card.ID, e.BuffetPurchaseFactor.PurchasePrice, e.OriginalBuffetPurchaseTransaction.PurchaseDateTime, e.OriginalBuffetPurchaseTransaction.CustomerID ?? default(int?), e.BuffetPurchaseFactor.PurchasedItemCount, userID, e.OriginalBuffetPurchaseTransaction.ID.Value, e.OriginalBuffetPurchaseTransaction.CardID, e.OriginalBuffetPurchaseTransaction.PurchasePrice, e.OriginalBuffetPurchaseTransaction.PurchaseDateTime, e.OriginalBuffetPurchaseTransaction.CustomerID ?? default(int?), e.OriginalBuffetPurchaseTransaction.PurchasedItemCount)) != 0)
                                {
                                    // The refund is stored as negative amounts, such as -30
                                    // credit, and linked to the original invoice ID.
                                    adapterItemTransaction.InsertItemTransaction(e.BuffetPurchaseFactor.PurchaseDateTime, null, card.ID, -cyclicDeductionAmount, e.OriginalBuffetPurchaseTransaction.CustomerID ?? default(int?), -giftCreditAmount, -transferCreditAmount, cardCreditDataBeforeChange.GiftExpireDate, cardCreditDataBeforeChange.CreditExpireDate, cardCreditDataBeforeChange.FirstGiftDate, cardCreditDataBeforeChange.FirstCreditDate, cardCreditDataBeforeChange.TransferExpireDate, 0L, default(int?), default(DateTime?), e.OriginalBuffetPurchaseTransaction.ID.Value);
                                    // The returned amounts are added to the snapshot balances.
                                    // Continuing the example, a credit of 200 becomes 230.
                                    adapterCardCreditData.UpdateCardCreditData(cardCreditDataBeforeChange.GiftCreditAmount + giftCreditAmount, card.CreditData.GiftExpireDate ?? null, cardCreditDataBeforeChange.TransferCreditAmount + transferCreditAmount, card.CreditData.TransferExpireDate ?? null, cardCreditDataBeforeChange.CreditAmount + cyclicDeductionAmount, card.CreditData.CreditExpireDate ?? null, card.CreditData.FirstCreditDate ?? null, card.CreditData.FirstGiftDate ?? null, card.ID);
                                    isUpdated = true;
                                }
                                else
                                {
                                    // Same conflict handling as the increase branch: the newest
                                    // stored invoice for the card replaces the request's invoice.
                                    e.BuffetPurchaseFactor = (from m in adapterBuffetPurchaseFactorsList.GetFilteredBuffetPurchaseFactors(new int?(card.ID)).Select(n => new ClientSocket.BuffetPurchaseFactor
                                    {
                                        ID = new int?(n.ID),
                                        CustomerFirstName = (n.IsFirstNameNull() ? null : n.FirstName),
                                        CustomerLastName = (n.IsLastNameNull() ? null : n.LastName),
                                        CardID = n.CardID,
                                        SerialNumber = n.SerialNumber,
                                        PurchaseDateTime = n.PurchaseDateTime,
                                        PurchasePrice = n.PurchasePrice,
                                        PurchasedItemCount = n.TotalItemCount,
                                        CustomerID = (n.IsCustomerIDNull() ? ((int?)null) : new int?(n.CustomerID)),
                                        UserID = n.UserID,
                                    }).ToList<BuffetPurchaseFactor>()
                                            orderby m.PurchaseDateTime descending
                                            select m).FirstOrDefault<BuffetPurchaseFactor>();

                                    // Reloads the stored detail lines for the original invoice so
                                    // the client sees what is actually saved.
                                    e.EditedPurchaseDetailsList = (from n in adapterBuffetPurchaseDetail.GetBuffetPurchaseDetailsByPurchaseFactorID(e.OriginalBuffetPurchaseTransaction.ID.Value).Select(n => new BuffetPurchaseDetail
                                                                   {
                                                                       ID = new int?(n.ID),
                                                                       BuffetPurchaseTransactionID = n.PurchaseFactorID,
                                                                       BuffetItemID = n.BuffetItemID,
                                                                       ItemCount = n.ItemCount,
                                                                   }).ToList<BuffetPurchaseDetail>()
                                                                   select n).ToList<BuffetPurchaseDetail>();

                                    // No balance or item transaction has been written in this
                                    // branch when InvalidOperation is returned.
                                    return Result.InvalidOperation;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same price: only the invoice row and its details change. No credit data
                        // or item transaction is touched.
                        if (Convert.ToInt32(adapterBuffetPurchaseFactor.UpdateBuffetPurchaseFactor(card.ID, e.BuffetPurchaseFactor.PurchasePrice, e.OriginalBuffetPurchaseTransaction.PurchaseDateTime, e.OriginalBuffetPurchaseTransaction.CustomerID ?? default(int?), e.BuffetPurchaseFactor.PurchasedItemCount, userID, e.OriginalBuffetPurchaseTransaction.ID.Value, e.OriginalBuffetPurchaseTransaction.CardID, e.OriginalBuffetPurchaseTransaction.PurchasePrice, e.OriginalBuffetPurchaseTransaction.PurchaseDateTime, e.OriginalBuffetPurchaseTransaction.CustomerID ?? default(int?), e.OriginalBuffetPurchaseTransaction.PurchasedItemCount)) != 0)
                        {
                            isUpdated = true;
                        }
                        else
                        {
                            // Same conflict handling: the request is refilled with the card's
                            // newest stored invoice.
                            e.BuffetPurchaseFactor = (from m in adapterBuffetPurchaseFactorsList.GetFilteredBuffetPurchaseFactors(new int?(card.ID)).Select(n => new ClientSocket.BuffetPurchaseFactor
                            {
                                ID = new int?(n.ID),
                                CustomerFirstName = (n.IsFirstNameNull() ? null : n.FirstName),
                                CustomerLastName = (n.IsLastNameNull() ? null : n.LastName),
                                CardID = n.CardID,
                                SerialNumber = n.SerialNumber,
                                PurchaseDateTime = n.PurchaseDateTime,
                                PurchasePrice = n.PurchasePrice,
                                PurchasedItemCount = n.TotalItemCount,
                                CustomerID = (n.IsCustomerIDNull() ? ((int?)null) : new int?(n.CustomerID)),
                                UserID = n.UserID,
                            }).ToList<BuffetPurchaseFactor>()
                                    orderby m.PurchaseDateTime descending
                                    select m).FirstOrDefault<BuffetPurchaseFactor>();
                            // Stored detail lines for the original invoice replace the edited list
                            // that the client sent.
                            e.EditedPurchaseDetailsList = (from n in adapterBuffetPurchaseDetail.GetBuffetPurchaseDetailsByPurchaseFactorID(e.OriginalBuffetPurchaseTransaction.ID.Value).Select(n => new BuffetPurchaseDetail
                            {
                                ID = new int?(n.ID),
                                BuffetPurchaseTransactionID = n.PurchaseFactorID,
                                BuffetItemID = n.BuffetItemID,
                                ItemCount = n.ItemCount,
                            }).ToList<BuffetPurchaseDetail>()
                                    select n).ToList<BuffetPurchaseDetail>();


                            return Result.InvalidOperation;
                        }
                    }
                    // Detail lines are synced only after the invoice and balances were updated, so
                    // any failure here rolls back those writes too.
                    if (isUpdated)
                    {
                        // Stored lines whose ID is absent from the edited list are deleted. A
                        // delete that affects no row aborts the whole edit with Error.
                        foreach (var item in buffetPurchaseDetailsTable)
                        {
                            int result = 0;
                            if (!e.EditedPurchaseDetailsList.Any(n => n.ID == item.ID))
                            {
                                result = adapterBuffetPurchaseDetail.DeleteBuffetPurchaseDetail(item.ID);
                                if (result == 0)
                                {
                                    transaction.Rollback();
                                    Program.Logger.AddLog("OnEditBuffetPurchaseTransaction- Error on deleting PurchaseDetails");
                                    return Result.Error;
                                }
                            }


                        }
                        // Edited lines without an ID are new and are inserted under the original
                        // invoice ID. Lines with an ID are updated in place.
                        foreach (var item in e.EditedPurchaseDetailsList)
                        {
                            int result = 0;

                            if (item.ID == null)
                            {
                                // Insert result converted to int. Zero is treated as a failed
                                // insert and rolls back everything, including the credit changes.
                                result = Convert.ToInt32(adapterBuffetPurchaseDetail.InsertBuffetPurchaseDetail(e.OriginalBuffetPurchaseTransaction.ID.Value, item.BuffetItemID, item.ItemCount));
                                if (result == 0)
                                {
                                    transaction.Rollback();
                                    Program.Logger.AddLog("OnEditBuffetPurchaseTransaction- Error on adding PurchaseDetails");
                                    return Result.Error;
                                }
                            }
                            else
                            {
                                // The stored row with the same ID supplies the original item and
                                // count that the update must still match.
                                var matchedRow = buffetPurchaseDetailsTable.Where(n => n.ID == item.ID).FirstOrDefault();
                                // If the ID is not among this invoice's stored lines, the result
                                // stays 0. The edit is then rolled back with Error.
                                if (matchedRow != null)
                                {

                                    // The new invoice ID, item and count come first, followed by
                                    // the original values and the line ID used to find the row.
                                    result = adapterBuffetPurchaseDetail.UpdateBuffetPurchaseDetail(e.OriginalBuffetPurchaseTransaction.ID.Value, item.BuffetItemID, item.ItemCount, e.OriginalBuffetPurchaseTransaction.ID.Value, matchedRow.BuffetItemID, matchedRow.ItemCount, item.ID.Value);

                                }
                                if (result == 0)
                                {
                                    transaction.Rollback();
                                    Program.Logger.AddLog("OnEditBuffetPurchaseTransaction- Error on updating PurchaseDetails");
                                    return Result.Error;
                                }
                            }
                        }
                        // Single commit covering the invoice, item transaction, balance and detail
                        // changes.
                        transaction.Commit();
                    }
                    else
                    {
                        // Reached only when a CreditDeduction call did not return Ok. All pending
                        // writes are discarded.
                        transaction.Rollback();
                        return Result.Blocked;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception after the transaction began undoes all pending writes and is
                    // logged with the handler's name.
                    transaction.Rollback();
                    Program.Logger.AddLog("OnEditBuffetPurchaseTransaction", ex);
                    return Result.Error;
                }
                finally
                {
                    // Runs on every exit after the connection opened, including the early returns
                    // inside the try block.
                    connection.Close();
                }
                // Reached only after the commit at the end of the detail sync.
                return Result.Ok;
            }, e, true);
        }
    }
}
