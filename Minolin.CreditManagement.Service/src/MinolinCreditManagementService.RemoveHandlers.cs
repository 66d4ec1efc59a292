/*
 * Handles client requests that revoke credit transfers and charges and that remove users, items,
 * groups, devices and customers. Each handler passes a lambda to RunWithCheck, which supplies the
 * acting userID and receives the lambda's Result. Inside, the handler opens the connection of one
 * generated table adapter, starts a ReadCommitted transaction, attaches any other adapters to that
 * same connection and transaction, does its reads and writes, writes an audit entry through AddLog
 * in the same transaction and commits. The remove handlers delete by matching every field the
 * client holds; when no row is deleted they reload the stored row into the event arguments and
 * report NotFound or ConcurrencyViolation. Exceptions roll back and map to a Result code, and the
 * connection is closed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceProcess;
using System.Windows.Threading;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service.PlugIn;
using Solmevel.PlugInManagement;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        #region Callbacks
        /// <summary>
        /// Revokes a credit transfer only while it is still the latest transaction on both cards.
        /// It moves the amount back from the receiving card's transfer credit to the sending card's
        /// credit and deletes the transfer record.
        /// </summary>
        void prvClientSocketService_OnRevokeCreditTransfer(object sender, ClientSocketService.OnRevokeCreditTransferEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRevokeCreditTransferEventArgs>((userID) =>
            {
                var aCreditTransferTransactionTableAdapter = new ServiceDataSetTableAdapters.CreditTransferTransactionTableAdapter();
                var aCardCreditDataTableAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                // Both adapters work on the transfer adapter's connection; the card adapter is
                // given this connection and transaction further down, just before its updates.
                SqlConnection aConnection = aCreditTransferTransactionTableAdapter.Connection;
                try
                { aConnection.Open(); }
                catch (Exception ex)
                {
                    // A failed open returns before any transaction exists, so there is nothing to
                    // roll back.
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Detail);
                    return Result.CannotOpenConnection;
                }
                SqlTransaction aSqlTransaction = aConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                aCreditTransferTransactionTableAdapter.Transaction = aSqlTransaction;
                try
                {
                    // Returning NotFound from inside the try leaves the transaction uncommitted;
                    // the Close in finally ends the connection without any change being committed.
                    var aCredittransferTransaction = aCreditTransferTransactionTableAdapter.GetCreditTransferTransaction(e.TransactionID).FirstOrDefault();
                    if (aCredittransferTransaction == null)
                        return Result.NotFound;

                    bool aIsActive;
                    // CardExpiration supplies each card's current balances, which the updates
                    // below adjust.
                    CardCreditData aFromCard = CardExpiration(aCredittransferTransaction.FromCardID, out aIsActive, null, false);
                    CardCreditData aToCard = CardExpiration(aCredittransferTransaction.ToCardID, out aIsActive, null, false);
                    aCardCreditDataTableAdapter.Connection = aConnection;
                    aCardCreditDataTableAdapter.Transaction = aSqlTransaction;

                    // GetLastTransaction yields the kind of the card's latest transaction as Item1
                    // and its time as Item2. The transfer is taken to be that latest transaction
                    // only when the kind is Transfer and the time equals the transfer record's
                    // DateTime, so any later activity on the sending card blocks the revoke.
                    var aFromTransaction = GetLastTransaction(aCredittransferTransaction.FromCardID, aSqlTransaction);
                    if (aFromTransaction.Item1 != Transaction.Transfer || (aFromTransaction.Item1 == Transaction.Transfer && aFromTransaction.Item2 != aCredittransferTransaction.DateTime))
                        return Result.CanNotRevokeLastTransfer;

                    // The receiving card must pass the same test; a failure on either card returns
                    // CanNotRevokeLastTransfer with nothing written.
                    var aToTransaction = GetLastTransaction(aCredittransferTransaction.ToCardID, aSqlTransaction);
                    if (aToTransaction.Item1 != Transaction.Transfer || (aToTransaction.Item1 == Transaction.Transfer && aToTransaction.Item2 != aCredittransferTransaction.DateTime))
                        return Result.CanNotRevokeLastTransfer;

                    // Example: a transfer of 500 from a card now holding 1200 credit sets that
                    // card's credit to 1700.
                    aCardCreditDataTableAdapter.UpdateCardCreditAmount(aCredittransferTransaction.Amount + aFromCard.CreditAmount, aCredittransferTransaction.FromCardID);
                    // On the receiving card the transfer credit drops by the same amount, for
                    // example from 800 to 300. Its transfer expiry is set from the transfer
                    // record, or to null when that column is null.
                    aCardCreditDataTableAdapter.UpdateCardCreditTransferData(aToCard.TransferCreditAmount - aCredittransferTransaction.Amount, aCredittransferTransaction.IsTransferExpireDateNull() ? default(DateTime?) : aCredittransferTransaction.TransferExpireDate, aCredittransferTransaction.ToCardID);

                    // The transfer record is deleted only after both balances are written, all
                    // inside the same transaction.
                    aCreditTransferTransactionTableAdapter.DeleteCreditTransferTransaction(e.TransactionID);

                    // The audit entry is passed the transaction, so it commits or rolls back
                    // together with the balance changes.
                    AddLog(userID, Entity.CreditTransfer, Action.Remove, "", prvClientSocketService.OperationContext, aSqlTransaction);

                    aSqlTransaction.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback undoes any balance update or delete already made, so a failure
                    // part-way leaves both cards unchanged.
                    aSqlTransaction.Rollback();
                    Program.Logger.AddLog("OnRevokeCreditTransfer", ex, LoggingLevel.Detail);
                    return Result.Error;
                }
                finally { aConnection.Close(); }
                return Result.OK;
            }, e, true);
        }
        /// <summary>
        /// Revokes a charge while it is still the card's latest transaction. It restores the card's
        /// credit dates, subtracts the charged amount, removes a gift charge recorded at the same
        /// moment, and deletes the charge record.
        /// </summary>
        void prvClientSocketService_OnRevokeCreditExtention(object sender, ClientSocketService.OnRevokeCreditExtentionEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRevokeCreditExtentionEventArgs>((userID) =>
            {
                var aChargeTransactionTableAdapter = new ServiceDataSetTableAdapters.ChargeTransactionTableAdapter();
                var aGiftCreditTransactionTableAdapter = new ServiceDataSetTableAdapters.GiftCreditTransactionTableAdapter();
                var aCardCreditDataTableAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                var aQueriesTableAdapter = new ServiceDataSetTableAdapters.QueriesTableAdapter();
                // All four adapters are attached to the charge adapter's connection and
                // transaction, so every read and write below sees the same uncommitted state.
                SqlConnection aConnection = aChargeTransactionTableAdapter.Connection;
                try
                { aConnection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Detail);
                    return Result.CannotOpenConnection;
                }
                SqlTransaction aSqlTransaction = aConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                aChargeTransactionTableAdapter.Transaction = aSqlTransaction;
                aGiftCreditTransactionTableAdapter.Connection = aConnection;
                aGiftCreditTransactionTableAdapter.Transaction = aSqlTransaction;
                aCardCreditDataTableAdapter.Connection = aConnection;
                aCardCreditDataTableAdapter.Transaction = aSqlTransaction;
                aQueriesTableAdapter.Connection = aConnection;
                aQueriesTableAdapter.Transaction = aSqlTransaction;

                try
                {
                    var aChargeTransaction = aChargeTransactionTableAdapter.GetChargeTransaction(e.TransactionID).FirstOrDefault();
                    if (aChargeTransaction == null)
                        return Result.NotFound;

                    bool aIsActive;
                    CardCreditData aCardData = CardExpiration(aChargeTransaction.CardID, out aIsActive, null, false);
                    // A card whose credit is already zero is refused before any other check.
                    if (aCardData.CreditAmount == 0)
                        return Result.CanNotRevokeLastTransaction;

                    var aLastTransaction = GetLastTransaction(aChargeTransaction.CardID, aSqlTransaction);
                    // Only a card whose latest transaction is a Charge at exactly this record's
                    // DateTime can be revoked; otherwise CanNotRevokeLastTransaction is returned.
                    if (aLastTransaction.Item1 != Transaction.Charge || aLastTransaction.Item2 != aChargeTransaction.DateTime)
                        return Result.CanNotRevokeLastTransaction;

                    // The card's FirstCreditDate and CreditExpireDate are replaced with the values
                    // stored on the charge record, or null where that record's column is null.
                    aCardData.FirstCreditDate = aChargeTransaction.IsFirstCreditDateNull() ? default(DateTime?) : aChargeTransaction.FirstCreditDate;
                    aCardData.CreditExpireDate = aChargeTransaction.IsCreditExpireDateNull() ? default(DateTime?) : aChargeTransaction.CreditExpireDate;
                    // Example: a card with 1000 credit and a charge of 300 is left with 700.
                    aCardData.CreditAmount -= aChargeTransaction.Amount;
                    // A gift charge on the same card with the same DateTime counts as part of this
                    // charge. Its dates replace the card's gift dates, its amount comes off the
                    // gift credit, and its row is deleted. When no such gift row exists, the gift
                    // fields stay as CardExpiration returned them.
                    var aGiftCreditTransaction = aGiftCreditTransactionTableAdapter.GetGiftChargeTransactionByDate(aChargeTransaction.DateTime, aChargeTransaction.CardID).FirstOrDefault();
                    if (aGiftCreditTransaction != null)
                    {
                        aCardData.FirstGiftDate = aGiftCreditTransaction.IsFirstGiftDateNull() ? default(DateTime?) : aGiftCreditTransaction.FirstGiftDate;
                        aCardData.GiftExpireDate = aGiftCreditTransaction.IsGiftExpireDateNull() ? default(DateTime?) : aGiftCreditTransaction.GiftExpireDate;
                        aCardData.GiftCreditAmount -= aGiftCreditTransaction.Amount;
                        aGiftCreditTransactionTableAdapter.DeleteGiftChargeTransaction(aGiftCreditTransaction.ID);
                    }
                    int? aCustomerID = aQueriesTableAdapter.GetCustomerIDByCardID(aChargeTransaction.CardID);
                    string aSerial = aCardCreditDataTableAdapter.GetCardSerialNumber(aChargeTransaction.CardID);
                    // The customer's full name is looked up only when the card has a customer ID;
                    // otherwise the log text uses an empty name.
                    string aCustomerName = (aCustomerID == null ? "" : aQueriesTableAdapter.GetCustomerFullName(aChargeTransaction.CardID));
                    // One update writes every balance and date field of the card, including the
                    // transfer fields unchanged from CardExpiration.
                    aCardCreditDataTableAdapter.UpdateCardCreditData(aCardData.GiftCreditAmount, aCardData.GiftExpireDate, aCardData.TransferCreditAmount, aCardData.TransferExpireDate, aCardData.CreditAmount, aCardData.CreditExpireDate, aCardData.FirstCreditDate, aCardData.FirstGiftDate, aChargeTransaction.CardID);
                    aChargeTransactionTableAdapter.DeleteChargeTransaction(e.TransactionID);
                    // The log text is built from the card's credit after the subtraction, together
                    // with its serial number and the customer name.
                    AddLog(userID, Entity.Charge, Action.Remove, string.Format(Strings.FormatChargeCard, aCardData.CreditAmount, aSerial, aCustomerName), prvClientSocketService.OperationContext, aSqlTransaction);
                    aSqlTransaction.Commit();
                }
                catch (Exception ex)
                {
                    aSqlTransaction.Rollback();
                    Program.Logger.AddLog("OnRevokeCreditExtention", ex, LoggingLevel.Detail);
                    return Result.Error;
                }
                finally { aConnection.Close(); }
                return Result.OK;
            }, e, true);
        }
        /// <summary>
        /// Removes a user with an optimistic delete and records the removal in the audit log.
        /// </summary>
        void prvClientSocketService_OnRemoveUser(object sender, ClientSocketService.OnRemoveUserEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRemoveUserEventArgs>((userID) =>
            {
                var aUserTableAdapter = new ServiceDataSetTableAdapters.UserTableAdapter();
                SqlConnection aConnection = aUserTableAdapter.Connection;
                try
                { aConnection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Detail);
                    return Result.CannotOpenConnection;
                }
                SqlTransaction aSqlTransaction = aConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                aUserTableAdapter.Transaction = aSqlTransaction;
                try
                {
                    // A positive ID from GetDuplicateUser for this user name and ID stops the
                    // removal with FoundDublicate before anything is deleted.
                    int? aDuplicateID = aUserTableAdapter.GetDuplicateUser(e.User.UserName, e.User.ID);
                    if (aDuplicateID > 0)
                    {
                        return Result.FoundDublicate;
                    }
                    // Delete is given every field the client holds, including the access template
                    // ID. A result of zero rows means no row matched those values.
                    if (aUserTableAdapter.Delete(
                            e.User.ID, e.User.UserName, e.User.FirstName, e.User.LastName, e.User.Status, e.User.AccessTemplate.ID) == 0)
                    {
                        // The stored user is reloaded so the client can see the current values. A
                        // missing row means the user no longer exists; otherwise it was changed
                        // since the client read it.
                        var aUser = aUserTableAdapter.GetUser(e.User.ID).FirstOrDefault();
                        if (aUser == null)
                            return Result.NotFound;
                        // The access template is rebuilt with only its ID, taken from the stored
                        // row.
                        e.User.AccessTemplate = new AccessTemplate() { ID = aUser.AccessTemplateID };
                        e.User.FirstName = aUser.FirstName;
                        e.User.LastName = aUser.LastName;
                        e.User.Password = aUser.Password;
                        e.User.Status = aUser.Status;
                        e.User.UserName = aUser.UserName;
                        return Result.ConcurrencyViolation;
                    }
                    else
                    {
                        // The audit text has the form "first last-username", taken from the
                        // client's values, which matched the deleted row.
                        AddLog(userID, Entity.User, Action.Remove, string.Format("{0} {1}-{2}", e.User.FirstName, e.User.LastName, e.User.UserName), prvClientSocketService.OperationContext
                            , aSqlTransaction);
                    }
                    aSqlTransaction.Commit();
                }
                catch (Exception ex)
                {
                    aSqlTransaction.Rollback();
                    Program.Logger.AddLog("OnRemoveUser", ex, LoggingLevel.Detail);
                    // SQL Server error 547 is a constraint conflict, for example rows elsewhere
                    // still referencing this user, and is reported as CannotRemove; every other
                    // exception becomes Error.
                    if (ex is SqlException)
                    {
                        if ((ex as SqlException).Number == 547)
                            return Result.CannotRemove;
                    }
                    return Result.Error;
                }
                finally { aConnection.Close(); }
                return Result.OK;
            }, e, true);
        }
        /// <summary>
        /// Removes an item with an optimistic delete, matching all of its stored columns, and logs
        /// the removal.
        /// </summary>
        void prvClientSocketService_OnRemoveItem(object sender, ClientSocketService.OnRemoveItemEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRemoveItemEventArgs>((userID) =>
            {
                var aItemTableAdapter = new ServiceDataSetTableAdapters.ItemTableAdapter();
                SqlConnection aConnection = aItemTableAdapter.Connection;
                try
                { aConnection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Detail);
                    return Result.CannotOpenConnection;
                }
                SqlTransaction aSqlTransaction = aConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                aItemTableAdapter.Transaction = aSqlTransaction;
                try
                {
                    // As with users, a positive duplicate ID for this name and ID returns
                    // FoundDublicate without deleting.
                    int? aDuplicateID = aItemTableAdapter.GetDuplicateItem(e.Item.Name, e.Item.ID);
                    if (aDuplicateID > 0)
                    {
                        return Result.FoundDublicate;
                    }
                    // Nullable client values are passed as typed nulls so they can match null
                    // columns. Duration and StartDelay are converted to short values with
                    // ToShort(Extention.Type.Second), and Group is reduced to its ID.
                    if (aItemTableAdapter.Delete(
                            e.Item.ID, e.Item.Name, e.Item.ReaderID, e.Item.RelayIndex, e.Item.Amount, e.Item.Duration == null ? default(Int16?) : e.Item.Duration.Value.ToShort(Extention.Type.Second),
                            e.Item.PrinterID, e.Item.Group == null ? default(Int32?) : e.Item.Group.ID, e.Item.RelayID, e.Item.ReaderOutputCode, e.Item.Status, e.Item.StartDelay == null ? default(Int16?) : e.Item.StartDelay.Value.ToShort(Extention.Type.Second), e.Item.ItemType,
                            e.Item.ExitReaderID == null ? default(int?) : e.Item.ExitReaderID.Value, e.Item.MinimumCredit == null ? default(long?) : e.Item.MinimumCredit,
                            e.Item.ItemHasWardrobe == null ? default(bool?) : e.Item.ItemHasWardrobe
                        ) == 0)
                    {
                        // On a zero-row delete the stored item is reloaded into the client's
                        // object, with nullable columns mapped to null.
                        var aItem = aItemTableAdapter.GetItem(e.Item.ID).FirstOrDefault();
                        if (aItem == null)
                            return Result.NotFound;
                        // Group is rebuilt with only its ID, or set to null when the stored
                        // GroupID is null.
                        e.Item.Group = aItem.IsGroupIDNull() ? null : new Group() { ID = aItem.GroupID };
                        e.Item.Name = aItem.Name;
                        e.Item.PrinterID = (aItem.IsPrinterIDNull() ? default(int?) : aItem.PrinterID);
                        e.Item.ReaderID = aItem.ReaderID;
                        e.Item.ReaderOutputCode = aItem.ReaderOutputCode;
                        e.Item.RelayID = (aItem.IsRelayIDNull() ? default(int?) : aItem.RelayID);
                        e.Item.RelayIndex = (aItem.IsRelayIndexNull() ? default(byte?) : aItem.RelayIndex);
                        e.Item.Status = aItem.Status;
                        e.Item.Amount = aItem.Amount;
                        // Duration is read back with ToTimeSpan using the same
                        // Extention.Type.Second argument that was used to write it.
                        e.Item.Duration = (aItem.IsDurationNull() ? default(TimeSpan?) : aItem.Duration.ToTimeSpan(Extention.Type.Second));
                        e.Item.MinimumCredit = (aItem.IsMinimumCreditNull() ? default(long?) : aItem.MinimumCredit);
                        e.Item.ItemHasWardrobe = (aItem.IsItemHasWardrobeNull() ? default(bool?) : aItem.ItemHasWardrobe);
                        return Result.ConcurrencyViolation;
                    }
                    else
                    {
                        // The audit entry names the removed item by its name.
                        AddLog(userID, Entity.Item, Action.Remove, e.Item.Name, prvClientSocketService.OperationContext
                            , aSqlTransaction);
                    }
                    aSqlTransaction.Commit();
                }
                catch (Exception ex)
                {
                    aSqlTransaction.Rollback();
                    Program.Logger.AddLog("OnRemoveItem", ex, LoggingLevel.Detail);
                    // Error 547 (a constraint conflict) becomes CannotRemove; any other exception
                    // becomes Error.
                    if (ex is SqlException)
                    {
                        if ((ex as SqlException).Number == 547)
                            return Result.CannotRemove;
                    }
                    return Result.Error;
                }
                finally { aConnection.Close(); }
                return Result.OK;
            }, e, true);
        }
        /// <summary>
        /// Removes a group, matching its ID, name and target, and logs the removal.
        /// </summary>
        void prvClientSocketService_OnRemoveGroup(object sender, ClientSocketService.OnRemoveGroupEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRemoveGroupEventArgs>((userID) =>
            {
                var aGroupTableAdapter = new ServiceDataSetTableAdapters.GroupTableAdapter();
                SqlConnection aConnection = aGroupTableAdapter.Connection;
                try
                { aConnection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Detail);
                    return Result.CannotOpenConnection;
                }
                SqlTransaction aSqlTransaction = aConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                aGroupTableAdapter.Transaction = aSqlTransaction;
                try
                {
                    // A positive duplicate ID for this name and ID returns FoundDublicate before
                    // the delete is tried.
                    int? aDuplicateID = aGroupTableAdapter.GetDuplicateGroup(e.Group.Name, e.Group.ID);
                    if (aDuplicateID > 0)
                    {
                        return Result.FoundDublicate;
                    }
                    if (aGroupTableAdapter.Delete(e.Group.ID, e.Group.Name, e.Group.Target) == 0)
                    {
                        var aGroup = aGroupTableAdapter.GetGroup(e.Group.ID).FirstOrDefault();
                        if (aGroup == null)
                            return Result.NotFound;
                        e.Group.Name = aGroup.Name;
                        e.Group.Target = aGroup.Target;
                        // On a conflict, the stored Setting column is deserialized into a
                        // GroupSetting for the client, or Settings is set to null when the column
                        // is null.
                        e.Group.Settings = aGroup.IsSettingNull() ? null : aGroup.Setting.Deserialize<GroupSetting>();
                        return Result.ConcurrencyViolation;
                    }
                    else
                    {
                        AddLog(userID, Entity.Group, Action.Remove, e.Group.Name, prvClientSocketService.OperationContext
                            , aSqlTransaction);
                    }
                    aSqlTransaction.Commit();
                }
                catch (Exception ex)
                {
                    aSqlTransaction.Rollback();
                    Program.Logger.AddLog("OnRemoveGroup", ex, LoggingLevel.Detail);
                    // Error 547 (a constraint conflict) becomes CannotRemove; any other exception
                    // becomes Error.
                    if (ex is SqlException)
                    {
                        if ((ex as SqlException).Number == 547)
                            return Result.CannotRemove;
                    }
                    return Result.Error;
                }
                finally { aConnection.Close(); }
                return Result.OK;
            }, e, true);
        }
        /// <summary>
        /// Removes a device row and then drops the running plug-in instance kept for that device,
        /// according to the device type's category.
        /// </summary>
        void prvClientSocketService_OnRemoveDevice(object sender, ClientSocketService.OnRemoveDeviceEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRemoveDeviceEventArgs>((userID) =>
            {
                var aDeviceTableAdapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();
                var aDeviceTypeTableAdapter = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter();
                SqlConnection aConnection = aDeviceTableAdapter.Connection;
                try
                { aConnection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Detail);
                    return Result.CannotOpenConnection;
                }
                SqlTransaction aSqlTransaction = aConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                aDeviceTableAdapter.Transaction = aSqlTransaction;
                try
                {
                    // The device's address is compared as the text from IP.ToString(). Unlike the
                    // other remove handlers, no duplicate check comes first.
                    if (aDeviceTableAdapter.DeleteDevice(e.Device.ID, e.Device.Name, e.Device.DeviceType.ID, e.Device.IP.ToString()
                            , e.Device.Port, e.Device.IsLocalDevice
                       ) == 0)
                    {
                        var aDevice = aDeviceTableAdapter.GetDevice(e.Device.ID).FirstOrDefault();
                        if (aDevice == null)
                            return Result.NotFound;
                        // On a conflict, the stored address text is parsed back with IPv4.Parse,
                        // and DeviceType is rebuilt with only its ID.
                        e.Device.IP = IPv4.Parse(aDevice.IP);
                        e.Device.Port = aDevice.Port;
                        e.Device.Name = aDevice.Name;
                        e.Device.DeviceType = new DeviceType() { ID = aDevice.DeviceTypeID };
                        return Result.ConcurrencyViolation;
                    }
                    else
                    {
                        // The CategoryID that the client sent on DeviceType decides which plug-in
                        // dictionary is cleaned up. A device whose ID has no entry in that
                        // dictionary is skipped.
                        if (e.Device.DeviceType.CategoryID == ReaderCategoryID)
                        {
                            if (prvReaderPlugInInstances.ContainsKey(e.Device.ID))
                            {
                                // The handlers are detached before Disconnect, so connection-state
                                // changes raised from here on no longer reach
                                // p_ConnectionStateChanged or p_OnCardDrown. The instance is then
                                // dropped from the dictionary.
                                IReaderPlugIn aReaderPlugIn = prvReaderPlugInInstances[e.Device.ID];
                                ((IRemoteDevicePlugIn)aReaderPlugIn).ConnectionStateChanged -= new ConnectionStateChangedEventHandler(p_ConnectionStateChanged);
                                aReaderPlugIn.OnCardDrown -= new CardDrownEventHandler(p_OnCardDrown);
                                ((IRemoteDevicePlugIn)aReaderPlugIn).Disconnect();
                                prvReaderPlugInInstances.Remove(e.Device.ID);
                            }
                        }
                        else if (e.Device.DeviceType.CategoryID == RelayCategoryID)
                        {
                            // Relay and printer instances are only removed from their
                            // dictionaries, with no handler detach or disconnect.
                            if (prvRelayPlugInInstances.ContainsKey(e.Device.ID))
                            {
                                prvRelayPlugInInstances.Remove(e.Device.ID);
                            }
                        }
                        else if (e.Device.DeviceType.CategoryID == PrinterCategoryID)
                        {
                            if (prvPrinterPlugInInstances.ContainsKey(e.Device.ID))
                            {
                                prvPrinterPlugInInstances.Remove(e.Device.ID);
                            }
                        }
                        // The audit entry is written after the in-memory cleanup and before the
                        // commit.
                        AddLog(userID, Entity.Device, Action.Remove, e.Device.Name, prvClientSocketService.OperationContext, aSqlTransaction);
                    }
                    aSqlTransaction.Commit();
                }
                catch (Exception ex)
                {
                    aSqlTransaction.Rollback();
                    Program.Logger.AddLog("OnRemoveDevice", ex, LoggingLevel.Detail);
                    // Error 547 (a constraint conflict) becomes CannotRemove; any other exception
                    // becomes Error.
                    if (ex is SqlException)
                    {
                        if ((ex as SqlException).Number == 547)
                            return Result.CannotRemove;
                    }
                    return Result.Error;
                }
                finally { aConnection.Close(); }
                return Result.OK;
            }, e, true);
        }
        /// <summary>
        /// Removes a customer by matching all stored fields, including the card ID, and logs the
        /// removal.
        /// </summary>
        void prvClientSocketService_OnRemoveCustomer(object sender, ClientSocketService.OnRemoveCustomerEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRemoveCustomerEventArgs>((userID) =>
            {
                var aCustomerTableAdapter = new ServiceDataSetTableAdapters.CustomerTableAdapter();
                SqlConnection aConnection = aCustomerTableAdapter.Connection;
                try
                { aConnection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Detail);
                    return Result.CannotOpenConnection;
                }
                SqlTransaction aSqlTransaction = aConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                aCustomerTableAdapter.Transaction = aSqlTransaction;
                try
                {
                    // CardID.Value throws when the client sent no card ID. The catch turns that
                    // into a rollback and Result.Error.
                    if (aCustomerTableAdapter.DeleteCustomer(
                            e.Customer.ID, e.Customer.FirstName, e.Customer.LastName, e.Customer.NationalCode, e.Customer.CellPhone, e.Customer.CardID.Value, e.Customer.Phone, e.Customer.Status
                        ) == 0)
                    {
                        var aCustomer = aCustomerTableAdapter.GetCustomer(e.Customer.ID).FirstOrDefault();
                        if (aCustomer == null)
                            return Result.NotFound;
                        // Columns that are null in the stored row are returned to the client as
                        // null.
                        e.Customer.FirstName = aCustomer.IsFirstNameNull() ? null : aCustomer.FirstName;
                        e.Customer.LastName = aCustomer.IsLastNameNull() ? null : aCustomer.LastName;
                        e.Customer.NationalCode = aCustomer.IsNationalCodeNull() ? null : aCustomer.NationalCode;
                        e.Customer.CellPhone = aCustomer.IsCellPhoneNull() ? null : aCustomer.CellPhone;
                        e.Customer.CardID = aCustomer.CardID;
                        e.Customer.Phone = aCustomer.IsPhoneNull() ? null : aCustomer.Phone;
                        e.Customer.Status = aCustomer.Status;
                        return Result.ConcurrencyViolation;
                    }
                    else
                    {
                        // The audit text has the form "first last-nationalcode", taken from the
                        // client's values.
                        AddLog(userID, Entity.Customer, Action.Remove, string.Format("{0} {1}-{2}", e.Customer.FirstName, e.Customer.LastName, e.Customer.NationalCode), prvClientSocketService.OperationContext
                            , aSqlTransaction);
                    }
                    aSqlTransaction.Commit();
                }
                catch (Exception ex)
                {
                    aSqlTransaction.Rollback();
                    Program.Logger.AddLog("OnRemoveCustomer", ex, LoggingLevel.Detail);
                    if (ex is SqlException)
                    {
                        // Error 547 (a constraint conflict) becomes CannotRemove, the same mapping
                        // the other remove handlers use.
                        if ((ex as SqlException).Number == 547)
                            return Result.CannotRemove;
                    }
                    return Result.Error;
                }
                finally { aConnection.Close(); }
                return Result.OK;
            }, e, true);
        }
        #endregion
    }
}
