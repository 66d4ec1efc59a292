/*
 * Event handlers for the client socket service that read and update cards, customers, devices,
 * items, accesses, settlements and user passwords in the database. Each handler passes a lambda to
 * RunWithCheck together with the event args and true; the lambda receives a userID, stores any
 * results on the event args, and returns a Result code. Every lambda opens the connection of one
 * generated table adapter and closes it in a finally block. Writing handlers begin a ReadCommitted
 * transaction and attach the other adapters to that connection and transaction, so the changes and
 * the AddLog audit entry commit or roll back together.
 */
using Solmevel;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceProcess;
using Minolin.Activation.Helper;
using Minolin.CreditManagement.ClientSocket;
using Result = Minolin.CreditManagement.ClientSocket.Result;
using Minolin.CreditManagement.Service.PlugIn;
using Minolin.Form.Activation.Socket;
using Minolin.Framework;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Forms;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {

        #region Event Handler
        /// <summary>
        /// Sets a card active or inactive; activating a card also activates the customer who holds
        /// it, while deactivating leaves the customer unchanged.
        /// </summary>
        private void prvClientSocketService_OnCardChangeStatus(object sender, ClientSocketService.OnCardChangeStatusEventArgs e)
        {
            RunWithCheck(userID =>
            {
                CardTableAdapter adapter = new CardTableAdapter();
                QueriesTableAdapter queriesAdapter = new QueriesTableAdapter();

                // The card adapter's connection is the shared one; queriesAdapter is pointed at it
                // below so that every statement joins the same transaction.
                SqlConnection connection = adapter.Connection;

                // An open failure returns DatabaseError before any transaction exists, so there is
                // nothing to roll back on that path.
                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                SqlTransaction trans = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                adapter.Transaction = trans;
                queriesAdapter.Connection = connection;
                queriesAdapter.Transaction = trans;
                try
                {
                    // Only the activation case touches the customer: when Status is true and the
                    // card is linked to a customer, that customer's status is also set to true. An
                    // unlinked card (null customer ID) is updated alone.
                    if (e.Status)
                    {
                        Nullable<int> customerID = queriesAdapter.GetCustomerIDByCardID(e.CardID);
                        if (customerID.HasValue)
                        { queriesAdapter.UpdateCustomerStatus(true, customerID.Value); }
                    }
                    // The serial is read inside the transaction so the audit message names the
                    // card being changed.
                    string cardSerial = queriesAdapter.GetCardSerial(e.CardID);
                    adapter.UpdateCardStatus(e.Status, e.CardID);

                    // The log row is written through the same transaction before Commit, so a
                    // failed log insert rolls back the status change too.
                    AddLog(userID, Entity.Card, Action.ChangeStatus, string.Format("تغییر وضعیت کارت با سریال {0} به {1}", cardSerial, e.Status ? "فعال" : "غیرفعال"), prvClientSocketService.OperationContext, trans);
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback undoes both status updates. The finally block still closes the
                    // connection after a SystemError return.
                    trans.Rollback();
                    Program.Logger.AddLog("OnCardChangeStatus", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Assigns a card to a customer after a series of checks. e.ChangeCardResult reports the
        /// outcome, while the returned Result stays Succeed unless the customer is missing or an
        /// exception occurs.
        /// </summary>
        private void prvClientSocketService_OnCustomerChangeCard(object sender, ClientSocketService.OnCustomerChangeCardEventArgs e)
        {
            RunWithCheck(userID =>
            {
                CustomerTableAdapter adapter = new CustomerTableAdapter();
                QueriesTableAdapter queriesAdapter = new QueriesTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                SqlTransaction trans = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    bool d;
                    // CardExpiration is called with the card ID before the adapters join the
                    // transaction.
                    CardExpiration(e.CardID, out d);

                    adapter.Transaction = trans;
                    queriesAdapter.Connection = connection;
                    queriesAdapter.Transaction = trans;

                    // A missing customer returns RecordDeleted from inside the try block. Nothing
                    // is committed on that path, and the finally block closes the connection.
                    var customer = adapter.GetCustomer(e.CustomerID).FirstOrDefault();
                    if (customer == null)
                    { return Result.RecordDeleted; }

                    // The checks below each overwrite ChangeCardResult rather than stopping at the
                    // first failure, so the last failing check decides the reported reason. For
                    // example, a card that is inactive while the customer already has a card
                    // reports CustomerHasCard.
                    e.ChangeCardResult = ChangeCardResult.Succeed;

                    bool? cardStatus = queriesAdapter.GetCardStatus(e.CardID);
                    // A null status means the card row was not found.
                    if (!cardStatus.HasValue)
                    { e.ChangeCardResult = ChangeCardResult.CardDeleted; }
                    if (cardStatus == false)
                    { e.ChangeCardResult = ChangeCardResult.CardStatus; }

                    long? cardTotalAmount = queriesAdapter.GetCardCreditAmount(e.CardID);
                    // The comparison on a nullable long is false when the amount is null, so a
                    // card with no recorded credit does not block the change; only a positive
                    // balance does.
                    if (cardTotalAmount > 0)
                    { e.ChangeCardResult = ChangeCardResult.CardCreditAmount; }

                    // Any customer already linked to this card blocks the assignment.
                    int? cardCustomerID = queriesAdapter.GetCustomerIDByCardID(e.CardID);
                    if (cardCustomerID.HasValue)
                    { e.ChangeCardResult = ChangeCardResult.CardUsedByOtherCustomer; }

                    // A customer who already has a card cannot be given another through this path.
                    int? customerCardID = queriesAdapter.GetCustomerCardID(e.CustomerID);
                    if (customerCardID.HasValue)
                    { e.ChangeCardResult = ChangeCardResult.CustomerHasCard; }

                    // The update, log and commit happen only when every check passed. Otherwise
                    // the transaction is never committed, and the method still returns
                    // Result.Succeed with the reason in e.ChangeCardResult.
                    if (e.ChangeCardResult == ChangeCardResult.Succeed)
                    {
                        string cardSerial = queriesAdapter.GetCardSerial(e.CardID);
                        adapter.UpdateCustomerCardID(e.CardID, e.CustomerID);
                        AddLog(userID, Entity.Customer, Action.ChangeCard, string.Format("تغییر کارت مشتری با نام {0} {1} و کد ملی {2} به {3}",
                        customer.IsFirstNameNull() ? string.Empty : customer.FirstName,
                        customer.IsLastNameNull() ? string.Empty : customer.LastName,
                        customer.IsNationalCodeNull() ? string.Empty : customer.NationalCode, cardSerial), prvClientSocketService.OperationContext, trans);
                        trans.Commit();
                    }
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    Program.Logger.AddLog("OnCustomerChangeCard", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Returns device types for a category, each with the list of outputs it supports.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceTypes(object sender, ClientSocketService.OnGetDeviceTypesEventArgs e)
        {
            RunWithCheck(userID =>
            {
                DeviceTypeTableAdapter adapter = new DeviceTypeTableAdapter();
                SupportedOutputTableAdapter supportedAdapter = new SupportedOutputTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                try
                {
                    // The first filter is passed as null and only CategoryID is used.
                    // supportedAdapter is not given the opened connection, so each per-type
                    // outputs query uses that adapter's own connection. The ToList calls run the
                    // queries inside the try block, before finally closes the connection.
                    e.DeviceTypes =
                    adapter.GetDeviceTypes(default(Nullable<int>), e.CategoryID).Select(n => new DeviceType()
                    {
                        CategoryID = n.DeviceCategoryID,
                        ID = n.ID,
                        Name = n.Name,
                        PlugInKey = n.PlugInKey,
                        SupportedOutputs = supportedAdapter.GetDeviceTypeSupportedOutputs(n.ID).Select(m => new SupportedOutput()
                        {
                            Description = m.Description,
                            OutputCode = m.OutputCode
                        }).ToList()
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetDeviceTypes", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Returns every device category as ID and name pairs. The query is read-only, so no
        /// transaction is opened.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceCategories(object sender, ClientSocketService.OnGetDeviceCategoriesEventArgs e)
        {
            RunWithCheck(userID =>
            {
                DeviceCategoryTableAdapter adapter = new DeviceCategoryTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                try
                {
                    // ToList materializes the rows while the connection is still open, and any
                    // query error is caught as SystemError.
                    e.DeviceCategories = adapter.GetDeviceCategories().Select(n => new DeviceCategory()
                    {
                        ID = n.ID,
                        Name = n.Name
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetDeviceCategories", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Returns the items belonging to the device identified by e.DeviceID.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceItems(object sender, ClientSocketService.OnGetDeviceItemsEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ItemTableAdapter adapter = new ItemTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                try
                {
                    e.Items = adapter.GetItemsByDeviceID(e.DeviceID).Select(n => new ClientSocket.Item()
                    {
                        ID = n.ID,
                        Name = n.Name
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetDeviceItems", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Returns the ID and serial number of each card in the group given by e.GroupID.
        /// </summary>
        private void prvClientSocketService_OnGetGroupCards(object sender, ClientSocketService.OnGetGroupCardsEventArgs e)
        {
            RunWithCheck(userID =>
            {
                CardTableAdapter adapter = new CardTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                try
                {
                    e.Cards = adapter.GetCardsByGroupID(e.GroupID).Select(n => new Card()
                    {
                        ID = n.ID,
                        SerialNumber = n.SerialNumber
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetGroupCards", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Returns the items linked to the group given by e.GroupID, using the same projection as
        /// the device items query.
        /// </summary>
        private void prvClientSocketService_OnGetGroupItems(object sender, ClientSocketService.OnGetGroupItemsEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ItemTableAdapter adapter = new ItemTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                try
                {
                    e.Items = adapter.GetItemsByGroupID(e.GroupID).Select(n => new ClientSocket.Item()
                    {
                        ID = n.ID,
                        Name = n.Name
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetGroupItems", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Changes a customer's status and then adjusts that customer's card according to
        /// e.IsDeactiveCard.
        /// </summary>
        private void prvClientSocketService_OnCustomerChangeStatus(object sender, ClientSocketService.OnCustomerChangeStatusEventArgs e)
        {
            RunWithCheck(userID =>
            {
                CustomerTableAdapter adapter = new CustomerTableAdapter();
                QueriesTableAdapter queriesAdapter = new QueriesTableAdapter();
                CardTableAdapter cardAdapter = new CardTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                SqlTransaction trans = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                adapter.Transaction = trans;
                queriesAdapter.Connection = connection;
                queriesAdapter.Transaction = trans;
                // cardAdapter shares the connection and transaction so that the card update and
                // the customer update commit or roll back as one unit.
                cardAdapter.Connection = connection;
                cardAdapter.Transaction = trans;
                try
                {
                    // The return value is the affected row count; zero means no customer has that
                    // ID, and RecordDeleted is returned without a commit.
                    if (adapter.ChangeCustomerStatus(e.Status, e.CustomerID) == 0)
                    { return Result.RecordDeleted; }
                    // The row is re-read inside the transaction, so customer.Status already holds
                    // the value just written. First cannot find an empty result here because the
                    // update above matched a row.
                    ServiceDataSet.CustomerRow customer = adapter.GetCustomer(e.CustomerID).First();

                    // When the customer is activated, a linked card is reactivated unless the
                    // caller set IsDeactiveCard.
                    if (customer.Status)
                    {
                        if (!customer.IsCardIDNull() && !e.IsDeactiveCard)
                        { cardAdapter.UpdateCardStatus(true, customer.CardID); }
                    }
                    else
                    {
                        // When the customer is deactivated, IsDeactiveCard chooses between keeping
                        // the card linked but inactive and unlinking it by setting the customer's
                        // CardID to null.
                        if (e.IsDeactiveCard)
                        {
                            if (!customer.IsCardIDNull())
                            { cardAdapter.UpdateCardStatus(false, customer.CardID); }
                        }
                        else
                        {
                            adapter.UpdateCustomerCardID(default(Nullable<int>), e.CustomerID);
                        }
                    }

                    AddLog(userID, Entity.Customer, Action.ChangeStatus, string.Format("تغییر وضعیت مشتری با نام {0} {1} و کد ملی {2}",
                        customer.IsFirstNameNull() ? string.Empty : customer.FirstName,
                        customer.IsLastNameNull() ? string.Empty : customer.LastName,
                        customer.IsNationalCodeNull() ? string.Empty : customer.NationalCode), prvClientSocketService.OperationContext, trans);
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    Program.Logger.AddLog("OnCustomerChangeStatus", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Returns all access entries. A null ParentID in the database is kept as null rather than
        /// 0, so top-level entries stay distinguishable.
        /// </summary>
        private void prvClientSocketService_OnGetAccesses(object sender, ClientSocketService.OnGetAccessesEventArgs e)
        {
            RunWithCheck(userID =>
            {
                AccessTableAdapter adapter = new AccessTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                try
                {
                    e.Accesses = adapter.GetAccesses().Select(n => new ClientSocket.Access()
                    {
                        ID = n.ID,
                        Name = n.Name,
                        ParentID = n.IsParentIDNull() ? default(Nullable<int>) : n.ParentID
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetAccesses", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Reports the date of the user's latest settlement and the remaining amount recorded at
        /// that date.
        /// </summary>
        private void prvClientSocketService_OnGetUserLastSettlement(object sender, ClientSocketService.OnGetUserLastSettlementEventArgs e)
        {
            RunWithCheck(userID =>
            {
                QueriesTableAdapter adapter = new QueriesTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                try
                {
                    e.DateTime = adapter.GetUserMaxSettlementDate(e.UserID);
                    // RemainingAmount defaults to 0. For example, a user with no settlements gets
                    // DateTime null and RemainingAmount 0. A settlement whose remaining value is
                    // null also yields 0.
                    e.RemainingAmount = 0;
                    if (e.DateTime.HasValue)
                    {
                        // The remaining amount is looked up by both user and that exact latest
                        // date, so it belongs to the most recent settlement.
                        long? temp = adapter.GetUserLastSettlementRemaining(e.UserID, e.DateTime.Value);
                        e.RemainingAmount = temp.HasValue ? temp.Value : 0;
                    }
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetUserLastSettlementDate", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Resets the password of the user in e.UserID, while userID (the caller) is the one
        /// recorded in the audit log.
        /// </summary>
        private void prvClientSocketService_OnUserResetPassword(object sender, ClientSocketService.OnUserResetPasswordEventArgs e)
        {
            RunWithCheck(userID =>
            {
                UserTableAdapter adapter = new UserTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                SqlTransaction trans = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                adapter.Transaction = trans;
                try
                {
                    // The user is loaded first so a missing user can return RecordDeleted and so
                    // the user name is available for the new password.
                    ServiceDataSet.UserRow user = adapter.GetUser(e.UserID).FirstOrDefault();
                    if (user == null)
                    { return Result.RecordDeleted; }
                    // The new password is the ComputeHash result of the user's own user name.
                    adapter.ResetPassword(Extention.ComputeHash(user.UserName), e.UserID);

                    AddLog(userID, Entity.User, Action.ResetPassword, string.Format("بازنویسی رمز عبور {0} با نام کاربری {1}", user.FirstName + " " + user.LastName, user.UserName), prvClientSocketService.OperationContext, trans);
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    Program.Logger.AddLog("OnUserResetPassword", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        /// <summary>
        /// Changes the caller's own password: every query here uses the userID supplied to the
        /// lambda, not an ID from the event args.
        /// </summary>
        private void prvClientSocketService_OnUserChangePassword(object sender, ClientSocketService.OnUserChangePasswordEventArgs e)
        {
            RunWithCheck(userID =>
            {
                UserTableAdapter adapter = new UserTableAdapter();

                SqlConnection connection = adapter.Connection;

                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseError;
                }

                SqlTransaction trans = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                adapter.Transaction = trans;
                try
                {
                    // The user is read before the update so that a zero-row update can be told
                    // apart: no user row gives RecordDeleted, and an existing user gives
                    // WrongPassword.
                    ServiceDataSet.UserRow user = adapter.GetUser(userID).FirstOrDefault();
                    // The update matches on userID and e.OldPassword together, so a wrong old
                    // password changes no rows and returns 0.
                    if (adapter.ChangePassword(e.NewPassword, e.OldPassword, userID) == 0)
                    {
                        if (user == null)
                        { return Result.RecordDeleted; }
                        else
                        { return Result.WrongPassword; }
                    }

                    // Reached only after one row was updated, which implies the user row existed,
                    // so user is not null here.
                    AddLog(userID, Entity.User, Action.ChangePassword, string.Format("تغییر رمز عبور {0} با نام کاربری {1}", user.FirstName + " " + user.LastName, user.UserName), prvClientSocketService.OperationContext, trans);
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    Program.Logger.AddLog("OnUserChangePassword", ex);
                    return Result.SystemError;
                }
                finally { connection.Close(); }

                return Result.Succeed;
            }, e, true);
        }
        #endregion
    }
}
