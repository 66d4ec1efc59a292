/*
 * Handles client socket requests to remove cards and access templates, refund a card, log users in
 * and out, change an item's status, and list users and credit transfers. Each handler passes a
 * lambda to RunWithCheck; the lambda receives userID, writes its output into the event args and
 * returns a Result. Most writing handlers open the table adapter's SqlConnection, begin a
 * ReadCommitted transaction, do their work, write an AddLog entry in that same transaction,
 * commit, and close the connection in a finally block. A failure to open the connection gives
 * SqlServerError, and an exception during the work rolls back and usually gives DatabaseError.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Data;
using System.ServiceProcess;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {

        #region Events

        /// <summary>
        /// Deletes a card only if its stored values still match the ones the client sent. If the
        /// row changed since the client read it, the current values go back to the client instead.
        /// </summary>
        private void prvClientSocketService_OnRemoveCard(object sender, ClientSocketService.OnRemoveCardEventArgs e)
        {
            // A failure to open the connection returns before any transaction exists, so nothing
            // needs rolling back.
            RunWithCheck(userID =>
            {

                var adapter = new ServiceDataSetTableAdapters.CardTableAdapter();
                SqlConnection conn = adapter.Connection;
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SqlServerError;
                }
                SqlTransaction trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                adapter.Transaction = trans;
                try
                {
                    // This lookup takes both the serial number and the card ID. Any count above
                    // zero stops the removal with SerialAlreadyExists. A null count fails the
                    // comparison, so the removal goes on.
                    int? exists = adapter.GetDuplicateCard(e.Card.SerialNumber, e.Card.ID);
                    if (exists > 0)
                    {
                        return Result.SerialAlreadyExists;
                    }

                    // The adapter's Delete matches on every original column, so zero affected rows
                    // means the card is gone or one of these values differs. Group is passed as
                    // its ID, or null when the card has no group.
                    if (adapter.Delete(e.Card.ID, e.Card.SerialNumber, e.Card.Status, e.Card.Group == null ? null : (int?)e.Card.Group.ID, e.Card.EntryDatetime ?? null, e.Card.ItemID) == 0)
                    {
                        // The card is re-read to tell a deleted row (CannotFindRow) apart from a
                        // changed one (DataChanged). In the changed case, group, serial and status
                        // are copied back into e.Card so the client sees the current values. The
                        // early returns skip Commit, and the finally block still closes the
                        // connection.
                        ServiceDataSet.CardRow card = adapter.GetCard(e.Card.ID).FirstOrDefault();
                        if (card == null)
                        {
                            return Result.CannotFindRow;
                        }
                        e.Card.Group = card.IsGroupIDNull() ? null : new ClientSocket.Group() { ID = card.GroupID };
                        e.Card.SerialNumber = card.SerialNumber;
                        e.Card.Status = card.Status;
                        return Result.DataChanged;
                    }
                    // The audit entry uses the same transaction, so the log line and the delete
                    // commit or roll back together.
                    AddLog(userID, Entity.Card, Action.Remove, e.Card.SerialNumber, prvClientSocketService.OperationContext, trans);
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    Program.Logger.AddLog("OnRemoveCard", ex);

                    if (ex is SqlException)
                    {
                        // SQL Server error 547 is a constraint conflict, which here means another
                        // row still references the card. It is reported as ItemUsed, not
                        // DatabaseError.
                        if ((ex as SqlException).Number == 547)
                            return Result.ItemUsed;
                    }
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
                return Result.Success;
            }, e);
        }

        /// <summary>
        /// Works like card removal, with optimistic deletion by ID and name. It adds one rule: the
        /// template with ID 1 can never be removed.
        /// </summary>
        void prvClientSocketService_OnRemoveAccessTemplate(object sender, ClientSocketService.OnRemoveAccessTemplateEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var adapter = new ServiceDataSetTableAdapters.AccessTemplateTableAdapter();

                SqlConnection conn = adapter.Connection;
                try
                {

                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SqlServerError;
                }
                SqlTransaction trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                adapter.Transaction = trans;
                try
                {
                    // This check runs before the delete and needs no database access. The open
                    // transaction is simply left uncommitted.
                    if (e.AccessTemplate.ID == 1)
                    {
                        return Result.CannotRemoveAccessTemplateSystemAdmin;
                    }
                    // Zero deleted rows means the template is missing or its name changed. When it
                    // still exists, the stored name is copied into e.AccessTemplate.Name and
                    // DataChanged is returned.
                    if (adapter.Delete(e.AccessTemplate.ID, e.AccessTemplate.Name) == 0)
                    {
                        ServiceDataSet.AccessTemplateRow row = adapter.GetAccessTemplate(e.AccessTemplate.ID).FirstOrDefault();
                        if (row == null)
                        {
                            return Result.CannotFindRow;
                        }
                        e.AccessTemplate.Name = row.Name;
                        return Result.DataChanged;
                    }
                    AddLog(userID, Entity.AccessTemplate, Action.Remove, e.AccessTemplate.Name, prvClientSocketService.OperationContext, trans);
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    Program.Logger.AddLog("OnRemoveAccessTemplate", ex);

                    if (ex is SqlException)
                    {
                        // Error 547 (constraint conflict) means the template is still referenced,
                        // for example by users. It maps to ItemUsed.
                        if ((ex as SqlException).Number == 547)
                            return Result.ItemUsed;
                    }
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
                return Result.Success;
            }, e);

        }

        /// <summary>
        /// Records a refund transaction for a card's current balances, unlinks the card from its
        /// customer, runs CardExpiration again in the transaction, and writes a log line. The
        /// Queries adapter shares the refund adapter's connection so both run in one transaction.
        /// </summary>
        void prvClientSocketService_OnRefundCard(object sender, ClientSocketService.OnRefundCardEventArgs e)
        {
            RunWithCheck(userID =>
            {

                var adapter = new ServiceDataSetTableAdapters.RefundTransactionTableAdapter();
                var adapter2 = new ServiceDataSetTableAdapters.QueriesTableAdapter();
                SqlConnection conn = adapter.Connection;
                adapter2.Connection = conn;
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SqlServerError;
                }
                SqlTransaction trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    bool val;
                    // This first CardExpiration call comes before the adapters are given the
                    // transaction. Its returned amounts and dates feed the refund row; val is not
                    // read afterwards.
                    var creditCard = CardExpiration(e.CardID, out val);
                    adapter.Transaction = trans;
                    adapter2.Transaction = trans;
                    bool? cardstatus = adapter2.GetCardStatus(e.CardID);
                    // Only an explicit false status blocks the refund. A null status, meaning no
                    // value came back, lets the refund go on.
                    if (cardstatus.HasValue && !cardstatus.Value)
                    {
                        return Result.DisabledCardTransactionError;
                    }
                    // The setting is parsed with bool.Parse, so a stored value other than a
                    // boolean string throws and ends as DatabaseError. This adapter is a new
                    // instance and is not given the transaction.
                    bool allowed = bool.Parse(new ServiceDataSetTableAdapters.SettingTableAdapter().GetSettingByName("ReturnCardCreditIsAllowed").ToString());
                    int? customerid = adapter2.GetCustomerIDByCardID(e.CardID);

                    // The setting only changes the sign of the credit amount. For example, with
                    // CreditAmount 500 the row stores -500 when the setting is true and 500 when
                    // it is false. The gift and transfer amounts are stored unchanged in both
                    // cases.
                    if (allowed)
                    {
                        adapter.InsertRefundTransaction(DateTime.Now, userID, e.CardID, customerid, creditCard.GiftExpireDate, creditCard.TransferExpireDate, creditCard.CreditExpireDate, creditCard.FirstGiftDate, creditCard.FirstCreditDate,
                            -creditCard.CreditAmount, creditCard.GiftCreditAmount, creditCard.TransferCreditAmount);
                    }
                    else
                    {
                        adapter.InsertRefundTransaction(DateTime.Now, userID, e.CardID, customerid, creditCard.GiftExpireDate, creditCard.TransferExpireDate, creditCard.CreditExpireDate, creditCard.FirstGiftDate, creditCard.FirstCreditDate,
                            creditCard.CreditAmount, creditCard.GiftCreditAmount, creditCard.TransferCreditAmount);
                    }

                    // A card with no customer skips unlinking. Otherwise the customer's card
                    // reference is cleared.
                    if (customerid != null)
                    {
                        adapter2.UpdateCustomerCardID(null, customerid.Value);
                    }

                    // The second call passes the transaction and true, so this CardExpiration work
                    // is part of the refund's commit or rollback.
                    CardExpiration(e.CardID, out val, trans, true);

                    string cardSerial = adapter2.GetCardSerial(e.CardID);
                    // Both log texts use the same signed amount as the inserted row. The
                    // customer's full name is added only when the card had a customer.
                    if (customerid.HasValue)
                    {
                        string cusname = adapter2.GetCustomerFullName(customerid.Value);
                        AddLog(userID, Entity.Refund, Action.Add, string.Format("استرداد کارت با سریال {0} به نام مشتری {1} به مبلغ {2}", cardSerial, cusname, allowed ? -creditCard.CreditAmount : creditCard.CreditAmount), prvClientSocketService.OperationContext, trans);
                    }
                    else
                    {
                        AddLog(userID, Entity.Refund, Action.Add, string.Format("استرداد کارت با سریال {0} به مبلغ {1}", cardSerial, allowed ? -creditCard.CreditAmount : creditCard.CreditAmount), prvClientSocketService.OperationContext, trans);
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    Program.Logger.AddLog("OnRefundCard", ex);
                    // Unlike the removals, every exception here, SQL error 547 included, becomes
                    // DatabaseError.
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
                return Result.Success;
            }, e);


        }

        /// <summary>
        /// Marks the user as logged out through the UserExtra adapter, with no transaction and no
        /// audit entry. The true passed as RunWithCheck's last argument differs from the false
        /// given by OnLogin.
        /// </summary>
        void prvClientSocketService_OnLogout(object sender, ClientSocketService.OnLogoutEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var adapter = new ServiceDataSetTableAdapters.UserExtraTableAdapter();
                SqlConnection conn = adapter.Connection;
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SqlServerError;
                }
                try
                {
                    adapter.Logout(userID);

                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnLogout", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
                return Result.Success;
            }, e, true);
        }

        /// <summary>
        /// Checks activation, the user's lock and active state, and a recent check-in, then
        /// verifies the password. A wrong password updates the fail counter and can lock the
        /// account. A right one resets the counter, loads the user with its access rights, and
        /// stores a check-in time and a new token.
        /// </summary>
        void prvClientSocketService_OnLogin(object sender, ClientSocketService.OnLoginEventArgs e)
        {
            RunWithCheck(userID =>
            {
                // Checked before any connection is opened, so an inactive product never touches
                // the database.
                if (PrvProductIsNotActivated)
                {
                    return Result.ProductIsNotActivated;
                }
                var tableAdapterUserExtra = new ServiceDataSetTableAdapters.UserExtraTableAdapter();
                var tableAdapterUser = new ServiceDataSetTableAdapters.UserTableAdapter();
                var tableAdapterSetting = new ServiceDataSetTableAdapters.SettingTableAdapter();
                var accessTemplateAadapter = new ServiceDataSetTableAdapters.AccessTemplateTableAdapter();
                var accessAdapter = new ServiceDataSetTableAdapters.AccessTemplateDetailTableAdapter();
                // All five adapters must share this connection and transaction. The
                // access-template adapter is not given them, so its queries use its own
                // connection.
                SqlConnection conn = tableAdapterUserExtra.Connection;

                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SqlServerError;
                }
                SqlTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                accessAdapter.Connection = conn;
                tableAdapterSetting.Connection = conn;
                tableAdapterUser.Connection = conn;
                accessAdapter.Transaction = transaction;
                tableAdapterSetting.Transaction = transaction;
                tableAdapterUserExtra.Transaction = transaction;
                tableAdapterUser.Transaction = transaction;
                try
                {
                    var row = tableAdapterUserExtra.GetUserByUserName(e.UserName).FirstOrDefault();
                    bool? status = null;
                    DateTime? lockoutDate = null;
                    byte failCount = 0;
                    DateTime? lastFailDate = null;
                    // An unknown user name returns WrongPassword, the same result as a bad
                    // password. No fail count is recorded because there is no row to update.
                    if (row == null)
                    {
                        return Result.WrongPassword;
                    }
                    status = row.IsStatusNull() ? (bool?)null : row.Status;
                    lockoutDate = row.IsLockoutDateNull() ? (DateTime?)null : row.LockoutDate;
                    failCount = row.FailCount;
                    lastFailDate = row.IsLastFailDateNull() ? (DateTime?)null : row.LastFailDate;
                    // A null Status means the account is locked. For example, with
                    // UserLockDuration "00:15:00" and a lockout 600 seconds ago, 600 <= 900
                    // returns UserIsLocked. After 901 seconds the lock lifts here, and the new
                    // values are saved by a later UpdateExtraData call.
                    if (row.IsStatusNull())
                    {
                        TimeSpan timeSpan = TimeSpan.Parse(tableAdapterSetting.GetSettingByName("UserLockDuration").ToString());
                        if ((DateTime.Now - lockoutDate.Value).TotalSeconds <= timeSpan.TotalSeconds)
                        {
                            return Result.UserIsLocked;
                        }
                        status = true;
                        lockoutDate = null;
                    }
                    else
                    {
                        if (!row.Status)
                        {
                            return Result.UserIsInactive;
                        }
                        // A check-in between 0 and 20 seconds ago counts as an active session, and
                        // the login is refused. A check-in time in the future, or one older than
                        // 20 seconds, does not block.
                        if (!row.IsCheckinTimeNull() && (DateTime.Now - row.CheckinTime).TotalSeconds < 20 && (DateTime.Now - row.CheckinTime).TotalSeconds > 0)
                        {
                            return Result.UserIsAlreadyLoggedIn;
                        }
                    }

                    // A result of 0 is treated as a wrong password. Any other value, null
                    // included, goes on to the success path.
                    int? userid = tableAdapterUserExtra.CheckPassword(e.UserName, e.Password);

                    if (userid == 0)
                    {
                        int maxWrongPassCount = int.Parse(tableAdapterSetting.GetSettingByName("MaxWrongPasswordCount").ToString());
                        TimeSpan resetFailCountDuration = TimeSpan.Parse(tableAdapterSetting.GetSettingByName("ResetFailCountDuration").ToString());

                        // An earlier failure older than ResetFailCountDuration restarts the count.
                        // For example, with a 10-minute window, a last failure 11 minutes ago
                        // resets failCount from 2 to 0, so this failure makes it 1.
                        if (!row.IsLastFailDateNull())
                        {

                            if ((DateTime.Now - row.LastFailDate) > resetFailCountDuration)
                            {
                                failCount = 0;
                            }
                        }
                        failCount++;
                        // Reaching the limit locks the account. With MaxWrongPasswordCount 3 and
                        // failCount going from 2 to 3, status becomes null, lockoutDate becomes
                        // now, and the counter and last fail date are cleared. The null status is
                        // what the next login's lock check tests for.
                        if (failCount >= maxWrongPassCount)
                        {
                            failCount = 0;
                            lockoutDate = DateTime.Now;
                            lastFailDate = null;
                            status = null;
                        }
                        else
                        {
                            lastFailDate = DateTime.Now;
                        }
                        tableAdapterUserExtra.UpdateExtraData(lockoutDate, failCount, lastFailDate, status, row.ID);
                        // The fail counter is committed before WrongPassword is returned, so the
                        // count lasts even though the login fails.
                        transaction.Commit();
                        return Result.WrongPassword;
                    }

                    // A successful login clears the fail state. It also saves any unlock applied
                    // above, because status and lockoutDate hold the values chosen earlier.
                    failCount = 0;
                    lastFailDate = null;
                    tableAdapterUserExtra.UpdateExtraData(lockoutDate, failCount, lastFailDate, status, row.ID);
                    // Builds the returned User with its access template and the list of that
                    // template's access IDs. Each First() throws if the user or template row is
                    // missing, and that ends the login as DatabaseError after a rollback.
                    e.User = tableAdapterUser.GetUser(row.ID).Select(n => new User { AccessTemplate = accessTemplateAadapter.GetAccessTemplate(n.AccessTemplateID).Select(m => new ClientSocket.AccessTemplate { ID = m.ID, Name = m.Name, AccessTemplateDetails = accessAdapter.GetAccesssTemplateDetails(m.ID).Select(nn => nn.AccessID).ToList() }).First(), FirstName = n.FirstName, ID = n.ID, LastName = n.LastName, Password = n.Password, Status = n.Status, UserName = n.UserName }).First();
                    tableAdapterUserExtra.UpdateChecktinTime(DateTime.Now, row.ID);
                    // The new token is sent back in e.Token and stored for the user in the same
                    // transaction.
                    e.Token = GenerateToken();
                    tableAdapterUserExtra.UpdateToken(e.Token, row.ID);
                    // The log is written under row.ID, the user who just logged in, not under the
                    // lambda's userID.
                    AddLog(row.ID, Entity.User, Action.Enter, e.UserName, prvClientSocketService.OperationContext, transaction);
                    transaction.Commit();
                    return Result.Success;
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnLogin", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
            }, e, false);
        }

        /// <summary>
        /// Sets an item's active flag and logs the item's name with the new state. Zero updated
        /// rows returns CannotFindRow.
        /// </summary>
        void prvClientSocketService_OnItemChangeStatus(object sender, ClientSocketService.OnItemChangeStatusEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var adapter = new ServiceDataSetTableAdapters.ItemTableAdapter();
                SqlConnection conn = adapter.Connection;
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SqlServerError;
                }
                SqlTransaction trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                adapter.Transaction = trans;
                try
                {
                    // The name is read before the update so the log text can include it. Its
                    // format string combines fixed phrases, the item name, and an active or
                    // inactive word chosen by e.Status.
                    string itemName = adapter.GetItemName(e.ItemID);
                    if (adapter.UpdateItemStatus(e.Status, e.ItemID) == 0)
                        return Result.CannotFindRow;
                    AddLog(userID, Entity.Item, Action.ChangeStatus, string.Format("{0} {1} {2} {3}", "تغییر وضعیت آیتم", itemName, "به", e.Status ? "فعال" : "غیر فعال"), prvClientSocketService.OperationContext, trans);
                    trans.Commit();

                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    Program.Logger.AddLog("OnItemChangeStatus", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
                return Result.Success;
            }, e);
        }

        /// <summary>
        /// Returns users matching the filters. Unlike the other handlers, a failed open does not
        /// return at once: it sets e.ReturnValue, the query is skipped because the connection is
        /// not open, and the lambda returns e.ReturnValue.
        /// </summary>
        void prvClientSocketService_OnGetUsers(object sender, ClientSocketService.OnGetUsersEventArgs e)
        {
            RunWithCheck(userID =>
            {
            var adapter = new ServiceDataSetTableAdapters.UserTableAdapter();
            var accessTemplateAdapter = new ServiceDataSetTableAdapters.AccessTemplateTableAdapter();
            SqlConnection conn = adapter.Connection;
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                e.ReturnValue = Result.SqlServerError;
                Program.Logger.AddLog("Cannot open connection", ex);
            }

            if (conn.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    // Each user's access template is loaded by ID with its ID and name only, not
                    // its details as in login. A null Status in the row maps to null. First()
                    // throws if a template is missing, and that gives DatabaseError.
                    e.Users = adapter.GetFilteredUsers(e.UserName, e.FirstName, e.LastName, e.Status, e.AccessTemplateID).Select(n => new User { AccessTemplate = accessTemplateAdapter.GetAccessTemplate(n.AccessTemplateID).Select(m => new ClientSocket.AccessTemplate { ID = m.ID, Name = m.Name }).First(), FirstName = n.FirstName, ID = n.ID, LastName = n.LastName, Password = n.Password, Status = n.IsStatusNull() ? (bool?)null : n.Status, UserName = n.UserName }).ToList();
                    e.ReturnValue = Result.Success;
                }
                catch (Exception ex)
                {
                    e.ReturnValue = Result.DatabaseError;
                    Program.Logger.AddLog("Database Error", ex);
                }

                finally
                {
                    conn.Close();
                }
            }
            return e.ReturnValue;
            }, e);
        }


        /// <summary>
        /// Fills e.CreditTransferTransactions with filtered transfer rows and needs no transaction
        /// because it only reads. Nullable name and expiry columns are checked with their IsNull
        /// methods and become null in the output.
        /// </summary>
        void prvClientSocketService_OnGetTransferTransaction(object sender, ClientSocketService.OnGetTransferTransactionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                var adapter = new ServiceDataSetTableAdapters.CreditTransferListTableAdapter();
                SqlConnection conn = adapter.Connection;
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SqlServerError;
                }

                try
                {
                    // One day is added to ToDateTime before it is passed, so a date given as
                    // midnight of day D lets the query reach midnight of day D+1 and take in the
                    // whole of day D. A null ToDateTime is passed unchanged.
                    e.CreditTransferTransactions = adapter.GetFilteredCreditTransferTransactions(e.FromAmount, e.ToAmount, e.FromDateTime, e.ToDateTime.HasValue ? e.ToDateTime.Value.AddDays(1) : e.ToDateTime, e.UserFullName, e.CustomerFullName, e.SourceCardID, e.DestinationCardID).Select(n => new CreditTransferTransaction { Amount = n.Amount, DateTime = n.DateTime, FromCardID = n.FromCardID, FromCardSerialNumber = n.FromCardSerial, FromCustomerFullName = n.IsFromCustomerFullNameNull() ? null : n.FromCustomerFullName, ID = n.ID, ToCardID = n.ToCardID, ToCardSerialNumber = n.ToCardSerialNumber, ToCustomerFullName = n.IsToCustomerFullNameNull() ? null : n.ToCustomerFullName, UserFullName = n.IsUserFullNameNull() ? null : n.UserFullName, UserID = n.UserID, TransferExpireDate = n.IsTransferExpireDateNull() ? (DateTime?)null : n.TransferExpireDate }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetTransferTransaction", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
                return Result.Success;
            }, e);

            
           
        }
    }
    #endregion
}
