/*
 * Handles seven set and revoke requests raised by prvClientSocketService. Each handler passes
 * RunWithCheck a lambda along with the event args; the lambda receives a userID and returns a
 * Result. Every lambda opens one table adapter's connection, returning ServerError if that fails.
 * It then does its work, turns any later exception into SqlException and closes the connection in
 * finally. All handlers except the callback one start a ReadCommitted transaction, attach the
 * writing adapters to it, pass it to AddLog and commit once at the end. The callback handler
 * instead edits the shared in-memory prvApplicationCallbacks list while holding its SyncRoot lock.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Linq;

namespace Minolin.CreditManagement.Service
{
    partial class MinolinCreditManagementService : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Registers, moves or removes the callback URL kept for a reader in
        /// prvApplicationCallbacks. A request with a ReaderID binds that reader to e.Address, but
        /// only for a local device whose reader no other URL already holds. A request without a
        /// ReaderID unregisters e.Address.
        /// </summary>
        private void prvClientSocketService_OnSetCallBack(object sender, ClientSocketService.OnSetCallBackEventArgs e)
        {
            // The third argument is false here and true in every other handler in this class.
            RunWithCheck(userID =>
     {
         var DeviceTableAdapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();
         var connection = DeviceTableAdapter.Connection;
         // The connection is opened before the ReaderID check, so it is opened and closed even for
         // a plain unregister that never queries the device table.
         try
         {
             connection.Open();
         }
         catch (Exception e1)
         {
             Program.Logger.AddLog("Cannot open connection", e1, LoggingLevel.Error);
             return Result.ServerError;
         }
         try
         {
             // The list is shared with other callers, so both lookups and the later edits run
             // under one lock. A concurrent request cannot register the same reader between the
             // check and the Add.
             lock (((System.Collections.ICollection)prvApplicationCallbacks).SyncRoot)
             {
                 // callBackByUrl is the entry already using this address, whatever its reader.
                 // callBackByReaderID is an entry holding the same reader under a different
                 // address. For example, with the list [{reader 5, "a"}], a request (5, "b") finds
                 // callBackByReaderID = {5, "a"} and no callBackByUrl.
                 var callBackByUrl = prvApplicationCallbacks.FirstOrDefault(n => n.Url == e.Address);
                 var callBackByReaderID = prvApplicationCallbacks.FirstOrDefault(n => n.ReaderID == e.ReaderID && n.Url != e.Address);
                 if (e.ReaderID.HasValue)
                 {
                     // GetDevice returns rows; a missing reader gives null and ends in
                     // ReaderDoesntExists.
                     var target = DeviceTableAdapter.GetDevice(e.ReaderID.Value).FirstOrDefault();
                     if (target != null)
                     {
                         // Only devices marked local to this server may register here; others get
                         // CallbackInDifferentServer and the list is left unchanged.
                         if (target.IsLocalDevice)
                         {
                             // When another address already owns the reader, the request is
                             // refused with ExitCallBackUrl. For example, (5, "b") against {5,
                             // "a"} is refused rather than replacing "a".
                             if (callBackByReaderID == null)
                             {
                                 if (callBackByUrl == null)
                                 {
                                     prvApplicationCallbacks.RemoveBy(n => n.ReaderID == e.ReaderID);
                                     // The address is new, so a fresh Callback pairing the reader
                                     // with the address is appended.
                                     prvApplicationCallbacks.Add(new Callback(e.ReaderID, e.Address));
                                 }
                                 else
                                 {
                                     // The address is already registered, so its entry is rebound
                                     // to the new reader in place. For example, with [{5, "a"}], a
                                     // request (7, "a") leaves [{7, "a"}].
                                     callBackByUrl.ReaderID = e.ReaderID;
                                     prvApplicationCallbacks.RemoveBy(n => n.ReaderID == e.ReaderID && n.Url != e.Address);
                                 }
                             }
                             else
                             {
                                 return Result.ExitCallBackUrl;
                             }
                         }
                         else
                         {
                             return Result.CallbackInDifferentServer;
                         }
                     }
                     else
                     {
                         return Result.ReaderDoesntExists;
                     }
                 }
                 else
                 {
                     // Without a ReaderID the request unregisters this address; an unknown address
                     // is ignored and still reports Successful.
                     if (callBackByUrl != null)
                     {
                         prvApplicationCallbacks.Remove(callBackByUrl);
                     }
                 }
             }
         }
         catch (Exception e1)
         {
             Program.Logger.AddLog("OnSetCallBack", e1, LoggingLevel.Error);
             return Result.SqlException;
         }
         finally
         {
             // This runs on every path after a successful Open, including the early returns inside
             // the lock.
             connection.Close();
         }
         return Result.Successful;
     }, e, false);
        }
        /// <summary>
        /// Sets a user's active flag to e.Status and records the change in the log within the same
        /// transaction.
        /// </summary>
        void prvClientSocketService_OnUserChangeStatus(object sender, ClientSocketService.OnUserChangeStatusEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var UserTableAdapter = new ServiceDataSetTableAdapters.UserTableAdapter();
                var connection = UserTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception e1)
                {
                    Program.Logger.AddLog("Cannot open connection",e1,LoggingLevel.Error);
                    return Result.ServerError;
                }
                var transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                UserTableAdapter.Transaction = transaction;
                try
                {
                    // UpdateUserStatus returns the affected row count. Zero means no such user,
                    // and the method returns before Commit, so nothing is committed.
                    if (UserTableAdapter.UpdateUserStatus(e.Status, e.UserID) == 0)
                    {
                        return Result.NotExists;
                    }
                    // The user is re-read only to build the log text. First throws if the row is
                    // gone, which lands in the catch and rolls back.
                    var user = UserTableAdapter.GetUser(e.UserID).First();
                    // The message holds the user's full name, user name and the new state, picked
                    // by e.Status.
                    AddLog(userID, Entity.User, Action.ChangeStatus,
                        $"{"تغییر وضعیت کاربر"} {user.FirstName} {user.LastName} ({user.UserName}) {"به"} {(e.Status ? "فعال" : "غیر فعال")}",
                        prvClientSocketService.OperationContext, transaction);
                    transaction.Commit();
                }
                catch (Exception e1)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnUserChangeStatus", e1, LoggingLevel.Error);
                    return Result.SqlException;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Successful;
            }, e, true);
        }
        /// <summary>
        /// Records a settlement of e.Amount for a user, covering the period up to the end of
        /// e.DateTime. The available total is the cash since the previous settlement plus that
        /// settlement's remaining balance. The request is refused when the total is too small, and
        /// the new remaining balance is stored on the new row.
        /// </summary>
        void prvClientSocketService_OnSetSettlement(object sender, ClientSocketService.OnSetSettlementEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var SettlementTableAdapter = new ServiceDataSetTableAdapters.SettlementTableAdapter();
                var QueriesTableAdapter = new ServiceDataSetTableAdapters.QueriesTableAdapter();
                var UserTableAdapter = new ServiceDataSetTableAdapters.UserTableAdapter();
                var connection = SettlementTableAdapter.Connection;
                // QueriesTableAdapter is given the settlement adapter's connection before Open, so
                // both run on one connection and can share the transaction. UserTableAdapter is
                // not bound and is used only to read names.
                QueriesTableAdapter.Connection = connection;
                try
                {
                    connection.Open();
                }
                catch (Exception e1)
                {
                    Program.Logger.AddLog("Cannot open connection", e1, LoggingLevel.Error);
                    return Result.ServerError;
                }
                var transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                SettlementTableAdapter.Transaction = transaction;
                QueriesTableAdapter.Transaction = transaction;
                try
                {
                    // maxDate is null when the user has never been settled. It is still passed to
                    // GetCashAmount as the lower bound of the cash window.
                    var maxDate = QueriesTableAdapter.GetUserMaxSettlementDate(e.UserID);
                    // Adding one day makes the window take in all of the chosen day. For example,
                    // e.DateTime of 10 March at midnight gives an end of 11 March at midnight.
                    var endDate = e.DateTime.AddDays(1);
                    // Convert.ToInt64 turns a null query result into 0, so a user with no cash in
                    // the window gets a total of 0 rather than an exception.
                    var totalAmount = Convert.ToInt64(QueriesTableAdapter.GetCashAmount(maxDate, endDate, e.UserID));
                    if (maxDate != null)
                    {
                        // The balance left over from the previous settlement is carried forward
                        // into this one. For example, 500,000 of cash plus 200,000 remaining gives
                        // a total of 700,000.
                        var remaining = QueriesTableAdapter.GetUserLastSettlementRemaining(e.UserID, maxDate.Value);
                        if (remaining != null)
                            totalAmount += remaining.Value;
                    }
                    // Returning here exits before Commit, so nothing is written. With a total of
                    // 700,000, a request for 800,000 gets UnEnoughAmount.
                    if (totalAmount < e.Amount)
                    {
                        return Result.UnEnoughAmount;
                    }
                    // A settlement for today ends at the latest charge or refund made today, not
                    // at tomorrow's midnight. The total above was already computed with the
                    // next-day bound.
                    if (e.DateTime == DateTime.Today)
                    {
                        endDate = DateTime.Now;
                        // Both lookups are bounded by the current time, and either may be null
                        // when the user has no such transaction.
                        var lastChargeDateTime = QueriesTableAdapter.GetLastUserChargeTransactionDateTime(e.UserID, endDate);
                        var lastRefundDateTime = QueriesTableAdapter.GetLastUserRefundTransactionDateTime(e.UserID, endDate);
                        if (lastChargeDateTime != null && lastRefundDateTime != null)
                        {

                            var dateTime = lastChargeDateTime.Value;
                            // With both present, the later of the two wins, but only if it falls
                            // after today's midnight. For example, a charge at 10:15 today and a
                            // refund at 09:00 today give 10:15. A charge yesterday and a refund
                            // today at 09:00 fall to the else branch and give 09:00.
                            if ((dateTime > lastRefundDateTime) &&
                                (lastChargeDateTime > DateTime.Today))
                            {
                                endDate = lastChargeDateTime.Value;
                            }
                            else if (lastRefundDateTime > DateTime.Today)
                            {
                                endDate = lastRefundDateTime.Value;
                            }
                        }
                        else if (lastRefundDateTime != null)
                        {
                            if (lastRefundDateTime > DateTime.Today)
                            {
                                endDate = lastRefundDateTime.Value;
                            }
                        }
                        else if (lastChargeDateTime != null)
                        {
                            if (lastChargeDateTime > DateTime.Today)
                            {
                                endDate = lastChargeDateTime.Value;
                            }
                        }

                    }
                    // Stored are the settlement time, the amount, the leftover (for example
                    // 700,000 − 600,000 = 100,000, which the next settlement adds back) and the
                    // end date chosen above.
                    SettlementTableAdapter.InsertSettlement(e.UserID, DateTime.Now, e.Amount, totalAmount - e.Amount, endDate);
                    var user = UserTableAdapter.GetUser(e.UserID).First();
                    // The log text shows the user and e.DateTime formatted through ShamsiDate, not
                    // the computed end date.
                    AddLog(userID, Entity.Settlement, Action.Add,
                        $"تسویه حساب {user.FirstName} {user.LastName} با نام کاربری {user.UserName} تا تاریخ {Solmevel.Localization.ShamsiDate.FromGregorian(e.DateTime).ToString()}",
                        prvClientSocketService.OperationContext, transaction);
                    transaction.Commit();
                }
                catch (Exception e1)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnSetSettlement", e1, LoggingLevel.Error);
                    return Result.SqlException;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Successful;
            }, e, true);
        }

        /// <summary>
        /// Saves every scalar setting from e.Setting and logs each one whose stored text changed.
        /// It then replaces the two amount-keyed tables of credit validity and gift charges with
        /// the dictionaries in the request, all within one transaction.
        /// </summary>
        private void prvClientSocketService_OnSetSettings(object sender, ClientSocketService.OnSetSettingsEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var SettingTableAdapter = new ServiceDataSetTableAdapters.SettingTableAdapter();
                var GiftBasedOnChargeAmountTableAdapter = new ServiceDataSetTableAdapters.GiftBasedOnChargeAmountTableAdapter();
                var ValidityTimeBasedOnChargeAmountTableAdapter = new ServiceDataSetTableAdapters.ValidityTimeBasedOnChargeAmountTableAdapter();
                var connection = SettingTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception e1)
                {
                    Program.Logger.AddLog("Cannot open connection", e1, LoggingLevel.Error);
                    return Result.ServerError;
                }
                // SettingTableAdapter already owns this connection; the other two adapters are
                // rebound to it below so they join the same transaction.
                var transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted); ;
                SettingTableAdapter.Transaction = transaction;
                GiftBasedOnChargeAmountTableAdapter.Connection = connection;
                GiftBasedOnChargeAmountTableAdapter.Transaction = transaction;
                ValidityTimeBasedOnChargeAmountTableAdapter.Connection = connection;
                ValidityTimeBasedOnChargeAmountTableAdapter.Transaction = transaction;
                try
                {
                    // The previous values are read before any update, so the comparison below sees
                    // the old text rather than the value just written.
                    var prevSetting = SettingTableAdapter.GetSettings();
                    // Casting to DataEntity lets the setting be walked by property name and read
                    // by indexer.
                    foreach (var item in (DataEntity)e.Setting)
                    {
                        // The two dictionary-valued settings cannot be stored as one text value;
                        // they are written to their own tables after the loop.
                        if (item == nameof(e.Setting.SpecialCreditExpiration))
                        {
                            continue;
                        }
                        if (item == nameof(e.Setting.SpecialCreditGift))
                        {
                            continue;
                        }
                        var value = ((DataEntity)e.Setting)[item];
                        // Dates and times are stored as text in fixed formats, so they compare
                        // correctly with the previous text value. For example, 2024-03-10 is
                        // stored as "2024/03/10" and 7h30m as "07:30". A null value (an unset
                        // date, say) is stored as an empty string.
                        if (value is DateTime)
                        {
                            value = ((DateTime)value).ToString("yyyy/MM/dd");
                        }
                        else if (value is TimeSpan)
                        {
                            value = ((TimeSpan)value).ToString("hh\\:mm");
                        }
                        else if (value == null)
                        {
                            value = "";
                        }
                        // UpdateSetting runs for every item, even unchanged ones; only the log
                        // entry depends on a change.
                        SettingTableAdapter.UpdateSetting(value.ToString(), item);
                        // First throws when a setting name has no stored row, which rolls back the
                        // whole save and returns SqlException.
                        var prevItemValue = prevSetting.First(n => n.Name == item);
                        // Values are compared as formatted text. For example, a stored "07:30" and
                        // a new 7h30m are equal and produce no log entry.
                        if (prevItemValue.Value != value.ToString())
                        {
                            // The log shows the raw request value from the indexer, not the
                            // formatted text that was stored.
                            AddLog(userID, Entity.Setting, Action.Edit,
                                $"تنظیمات {item} از {prevItemValue.Value} به {((DataEntity)e.Setting)[item]} تغییر کرد",
                                prvClientSocketService.OperationContext, transaction);
                        }
                    }
                    // All validity rows are deleted first and then re-inserted from the request. A
                    // null or empty dictionary therefore leaves the table empty rather than
                    // unchanged.
                    ValidityTimeBasedOnChargeAmountTableAdapter.DeleteAllValidities();
                    if (e.Setting.SpecialCreditExpiration != null && e.Setting.SpecialCreditExpiration.Count > 0)
                    {
                        foreach (var item in e.Setting.SpecialCreditExpiration)
                        {
                            ValidityTimeBasedOnChargeAmountTableAdapter.InsertValidity(item.Key, item.Value);
                        }
                    }
                    // Gifts follow the same replace-all rule: old rows are dropped and each key
                    // and value pair in SpecialCreditGift becomes one row.
                    GiftBasedOnChargeAmountTableAdapter.DeleteAllGifts();
                    if (e.Setting.SpecialCreditGift != null && e.Setting.SpecialCreditGift.Count > 0)
                    {
                        foreach (var item in e.Setting.SpecialCreditGift)
                        {
                            GiftBasedOnChargeAmountTableAdapter.InsertGiftCharge(item.Key, item.Value);
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception e1)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnSetSettings", e1, LoggingLevel.Error);
                    return Result.SqlException;
                }
                finally
                {
                    connection.Close();
                }

                return Result.Successful;
            }, e, true);
        }

        /// <summary>
        /// Moves each item in e.ItemIDs into group e.GroupID, or out of any group when GroupID is
        /// null, with one log entry per item. An empty ID list commits nothing and still reports
        /// Successful.
        /// </summary>
        private void prvClientSocketService_OnSetItemsGroup(object sender, ClientSocketService.OnSetItemsGroupEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var ItemTableAdapter = new ServiceDataSetTableAdapters.ItemTableAdapter();
                var connection = ItemTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception e1)
                {
                    Program.Logger.AddLog("Cannot open connection", e1, LoggingLevel.Error);
                    return Result.ServerError;
                }
                var transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                ItemTableAdapter.Transaction = transaction;
                try
                {
                    var itemName = string.Empty;
                    if (e.GroupID.HasValue)
                    {
                        // The group name is looked up once, only for the log text, and reused for
                        // every item.
                        var groupTableAdapter = new ServiceDataSetTableAdapters.GroupTableAdapter();
                        var groupName = groupTableAdapter.GetGroupName(e.GroupID.Value);
                        foreach (var item in e.ItemIDs)
                        {
                            // The item name is read before the update so each log entry can name
                            // the item.
                            itemName = ItemTableAdapter.GetItemName(item);
                            ItemTableAdapter.UpdateItemGroup(e.GroupID, item);
                            AddLog(userID, Entity.Item, Action.Grouping,
                                $"{"تغییر گروه آیتم"} {itemName} {"به"} {groupName}",
                                prvClientSocketService.OperationContext, transaction);
                        }
                    }
                    else
                    {
                        foreach (var item in e.ItemIDs)
                        {
                            itemName = ItemTableAdapter.GetItemName(item);
                            // GroupID is null on this branch, so the item's group is cleared and
                            // the log uses a fixed no-group label in place of a group name.
                            ItemTableAdapter.UpdateItemGroup(e.GroupID, item);
                            AddLog(userID, Entity.Item, Action.Grouping,
                                $"{"تغییر گروه آیتم"} {itemName} {"به"} {"بدون گروه"}",
                                prvClientSocketService.OperationContext, transaction);
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception e1)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnSetItemsGroup", e1, LoggingLevel.Error);
                    return Result.SqlException;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Successful;
            }, e, true);
        }

        /// <summary>
        /// Moves each card in e.CardIDs into group e.GroupID, or clears its group when GroupID is
        /// null, logging one entry per card under the card's serial number.
        /// </summary>
        private void prvClientSocketService_OnSetCardsGroup(object sender, ClientSocketService.OnSetCardsGroupEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var CardTableAdapter = new ServiceDataSetTableAdapters.CardTableAdapter();
                var connection = CardTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception e1)
                {
                    Program.Logger.AddLog("Cannot open connection",e1,LoggingLevel.Error);
                    return Result.ServerError;
                }
                var transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                CardTableAdapter.Transaction = transaction;
                try
                {
                    var cardSerialNumber = string.Empty;
                    if (e.GroupID.HasValue)
                    {
                        var groupTableAdapter = new ServiceDataSetTableAdapters.GroupTableAdapter();
                        var groupName = groupTableAdapter.GetGroupName(e.GroupID.Value);
                        foreach (var item in e.CardIDs)
                        {
                            // The serial is fetched before the update because the log entry
                            // identifies cards by serial number, not by ID.
                            cardSerialNumber = CardTableAdapter.GetCardSerialNumber(item);
                            CardTableAdapter.UpdateCardGroup(e.GroupID, item);
                            AddLog(userID, Entity.Card, Action.Grouping,
                                $"{"تغییر گروه کارت"} {cardSerialNumber} {"به"} {groupName}",
                                prvClientSocketService.OperationContext, transaction);
                        }
                    }
                    else
                    {
                        foreach (var item in e.CardIDs)
                        {
                            cardSerialNumber = CardTableAdapter.GetCardSerialNumber(item);
                            // With no GroupID the card's group is set to null and the fixed
                            // no-group label is logged.
                            CardTableAdapter.UpdateCardGroup(e.GroupID, item);
                            AddLog(userID, Entity.Card, Action.Grouping,
                                $"{"تغییر گروه کارت"} {cardSerialNumber} {"به"} {"بدون گروه"}",
                                prvClientSocketService.OperationContext, transaction);
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception e1)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnSetCardsGroup", e1, LoggingLevel.Error);
                    return Result.SqlException;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Successful;
            }, e, true);
        }

        /// <summary>
        /// Deletes the user's most recent settlement, identified by its date. Repeated calls remove
        /// settlements one at a time, newest first, and each removed settlement is logged.
        /// </summary>
        private void prvClientSocketService_OnRevokeSettlement(object sender, ClientSocketService.OnRevokeSettlementEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var SettlementTableAdapter = new ServiceDataSetTableAdapters.SettlementTableAdapter();
                var UserTableAdapter = new ServiceDataSetTableAdapters.UserTableAdapter();
                var connection = SettlementTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception e1)
                {
                    Program.Logger.AddLog("Cannot open connection", e1, LoggingLevel.Error);
                    return Result.ServerError;
                }
                var transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                SettlementTableAdapter.Transaction = transaction;
                try
                {
                    // maxDate is null when the user has no settlement, which ends in NotExists
                    // without a commit.
                    var maxDate = SettlementTableAdapter.GetUserMaxSettlementDate(e.UserID);
                    if (maxDate != null)
                    {
                        // The user and date pair picks out the latest row only; older settlements
                        // stay in place.
                        SettlementTableAdapter.DeleteSettlement(e.UserID, maxDate.Value);
                        var user = UserTableAdapter.GetUser(e.UserID).First();
                        // The log text names the user and the date of the removed settlement as
                        // formatted by ShamsiDate.
                        AddLog(userID, Entity.Settlement, Action.Remove,
                            $" لغو تسویه حساب {user.FirstName} {user.LastName} با نام کاربری {user.UserName} در تاریخ {Solmevel.Localization.ShamsiDate.FromGregorian(maxDate.Value).ToString()}",
                            prvClientSocketService.OperationContext, transaction);
                        transaction.Commit();
                    }
                    else
                    {
                        return Result.NotExists;
                    }
                }
                catch (Exception e1)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnRevokeSettlement", e1, LoggingLevel.Error);
                    return Result.SqlException;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Successful;
            }, e, true);
        }

        /// <summary>
        /// Undoes a card refund. The card's credit fields are restored from the values kept on the
        /// refund row, the customer is relinked if there was one, and the refund row is deleted.
        /// When the undo is refused, the method returns RefundActionHasBeenDone and sets e.State to
        /// 1, 2 or 3 to mark which check stopped it.
        /// </summary>
        private void prvClientSocketService_OnRevokeRefund(object sender, ClientSocketService.OnRevokeRefundEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var RefundTransactionTableAdapter = new ServiceDataSetTableAdapters.RefundTransactionTableAdapter();
                var QueriesTableAdapter = new ServiceDataSetTableAdapters.QueriesTableAdapter();
                var CardCreditDataTableAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                var connection = RefundTransactionTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception e1)
                {
                    Program.Logger.AddLog("Cannot open connection", e1, LoggingLevel.Error);
                    return Result.ServerError;
                }
                var transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                RefundTransactionTableAdapter.Transaction = transaction;
                // Queries and card credit adapters are moved onto the refund adapter's connection
                // and transaction, so every read and write below is one unit.
                QueriesTableAdapter.Connection = connection;
                QueriesTableAdapter.Transaction = transaction;
                CardCreditDataTableAdapter.Connection = connection;
                CardCreditDataTableAdapter.Transaction = transaction;
                try
                {
                    // transaction1 is the refund row, not the database transaction.
                    var transaction1 = RefundTransactionTableAdapter.GetRefundTransaction(e.TransactionID).FirstOrDefault();
                    if (transaction1 == null)
    					return Result.NotExists;
                    // State 1: the card is currently linked to a customer, so it is not restored.
                    if (QueriesTableAdapter.GetCustomerIDByCardID(transaction1.CardID) != null)
                    {
                        e.State = 1;
                        return Result.RefundActionHasBeenDone;
                    }
                    // The card's latest credit-type transaction must be this refund, matched by
                    // type and timestamp. For example, a charge made after the refund makes
                    // last.Item1 differ, which gives State 2. Only the newest refund on a card can
                    // be undone.
                    var last = GetLastTransaction(transaction1.CardID, null, (byte)CreditType.Credit, null);
                    if (last.Item1 != Transaction.Refund || transaction1.DateTime != last.Item2)
                    {
                        e.State = 2;
                        return Result.RefundActionHasBeenDone;
                    }
                    var CardSerial = QueriesTableAdapter.GetCardSerial(e.TransactionID);
                    if (!transaction1.IsCustomerIDNull())
                    {
                        // State 3: the refunded customer already holds another card, so the old
                        // card cannot be linked back to them.
                        if (QueriesTableAdapter.GetCustomerCardID(transaction1.CustomerID) == null)
                        {
                            // The customer is linked back to the refunded card, and the log names
                            // the card serial, the customer and the credit amount.
                            QueriesTableAdapter.UpdateCustomerCardID(transaction1.CardID, transaction1.CustomerID);
                            var customerName = QueriesTableAdapter.GetCustomerFullName(transaction1.CustomerID);
                            AddLog(userID, Entity.Refund, Action.Remove,
                                $"استرداد کارت با سریال {CardSerial} به مشتری به نام {customerName} به مبلغ {transaction1.CreditAmount} لغو شد",
                                prvClientSocketService.OperationContext, transaction);
                        }
                        else
                        {
                            e.State = 3;
                            return Result.RefundActionHasBeenDone;
                        }
                    }
                    else
                    {
                        // Refunds without a customer skip relinking; only the card serial and
                        // amount are logged.
                        AddLog(userID, Entity.Refund, Action.Remove,
                            $"استرداد کارت با سریال {CardSerial}  به مبلغ {transaction1.CreditAmount} لغو شد",
                            prvClientSocketService.OperationContext, transaction);
                    }
                    // The refund row kept the card's amounts, expiry dates and first-credit and
                    // first-gift dates. Null columns are checked with the Is…Null methods and
                    // passed as null, because reading such a typed column directly would throw.
                    CardCreditDataTableAdapter.UpdateCardCreditData(transaction1.GiftCreditAmount,
                        transaction1.IsGiftExpireDateNull() ? (DateTime?)null : transaction1.GiftExpireDate,
                        transaction1.TransferCreditAmount, transaction1.IsTransferExpireDateNull() ? (DateTime?)null : transaction1.TransferExpireDate,
                        transaction1.CreditAmount, transaction1.IsCreditExpireDateNull() ? (DateTime?)null : transaction1.CreditExpireDate,
                        transaction1.IsFirstCreditDateNull() ? (DateTime?)null : transaction1.FirstCreditDate,transaction1.IsFirstGiftDateNull() ? (DateTime?)null : transaction1.FirstGiftDate, transaction1.CardID);
                    // The refund row is deleted only after the card is restored, and both changes
                    // commit together.
                    RefundTransactionTableAdapter.DeleteRefundTransaction(e.TransactionID);
                    transaction.Commit();
                }
                catch (Exception e1)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnRevokeRefund", e1, LoggingLevel.Error);
                    return Result.SqlException;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Successful;
            }, e, true);
        }
    }
}
