/*
 * Handles edit and credit-transfer requests that arrive as events from the client socket service,
 * each validated and written to SQL Server inside one read-committed transaction. Each handler
 * passes a lambda to RunWithCheck with the event args and checkToken set; the lambda receives a
 * user ID and returns a Result code. Inside, every handler opens the connection of its first table
 * adapter, shares that connection and a single transaction with its other adapters, runs duplicate
 * and business checks, and then writes. It writes an audit entry with AddLog on the same
 * transaction and commits last. Device edits also update the in-memory plug-in instances and read
 * the callback list held in this class's fields.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
using Minolin.CreditManagement.Service.PlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;
using System.Windows.Threading;
using Minolin.CreditManagement.ClientSocket;
using System.Data.SqlClient;
using System.Data;
namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        #region Fields

        /// <summary>
        /// Connected application callbacks; a device edit reads their ReaderID values to refuse
        /// turning a connected reader into a remote device.
        /// </summary>
        private List<Callback> prvApplicationCallbacks;
        /// <summary>
        /// Printer plug-ins keyed by device ID; a device edit looks up the edited device's ID here
        /// and pushes the new IP and port into the matching instance.
        /// </summary>
        private Dictionary<int, IPrinterPlugIn> prvPrinterPlugInInstances;
        /// <summary>
        /// Relay plug-ins keyed by device ID; a device edit updates only the IP and port of the
        /// matching instance.
        /// </summary>
        private Dictionary<int, IRelayPlugIn> prvRelayPlugInInstances;
        /// <summary>
        /// Reader plug-ins keyed by device ID; it is checked first, and a match is disconnected,
        /// reconfigured and reconnected.
        /// </summary>
        private Dictionary<int, IReaderPlugIn> prvReaderPlugInInstances;
        /// <summary>
        /// Source of the edit events; its OperationContext is passed to every audit entry written
        /// below.
        /// </summary>
        private ClientSocketService prvClientSocketService;
        #endregion

        #region Events

        /// <summary>
        /// Saves a device, and its relay details when present, with optimistic concurrency. Name
        /// and IP must be unique, and a change between local and remote must be allowed. The
        /// adapter's UpdateDevice must then match the original values. The relay-detail changes
        /// must pass the relay-count checks. Only after all of that are the live plug-in settings
        /// changed and the work committed.
        /// </summary>
        private void prvClientSocketService_OnEditDevice(object sender, ClientSocketService.OnEditDeviceEventArgs e)
        {
            // The userID given to the lambda is written into the audit entry before commit.
            RunWithCheck((userID) =>
            {
                DeviceTableAdapter deviceTableAdapter = new DeviceTableAdapter();
                DeviceTypeTableAdapter deviceTypeTableAdapter = new DeviceTypeTableAdapter();
                RelayDetailsTableAdapter relayDetailsTableAdapter = new RelayDetailsTableAdapter();
                ItemCardsTableAdapter itemCardsTableAdapter = new ItemCardsTableAdapter();
                RelayInfoTableAdapter relayInfoTableAdapter = new RelayInfoTableAdapter();

                // All adapters but the device-type one share this connection so they can join the
                // one transaction. deviceTypeTableAdapter keeps its own connection, so its lookup
                // in the concurrency branch runs outside the transaction.
                SqlConnection conn = deviceTableAdapter.Connection;
                relayDetailsTableAdapter.Connection = conn;
                itemCardsTableAdapter.Connection = conn;
                relayInfoTableAdapter.Connection = conn;

                // A failed open returns SQLNotAccessible before any transaction exists. That is
                // why it sits in its own try, apart from the rollback handling below.
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SQLNotAccessible;
                }

                // Every adapter used for writes must get this transaction. A SqlCommand on a
                // connection with a pending local transaction fails if its Transaction is not set.
                SqlTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                deviceTableAdapter.Transaction = transaction;
                relayDetailsTableAdapter.Transaction = transaction;
                itemCardsTableAdapter.Transaction = transaction;
                relayInfoTableAdapter.Transaction = transaction;
                try
                {
                    // The query is passed the device's own ID. Its row is therefore not counted as
                    // a duplicate of itself. A null result makes the comparison false, so null
                    // means no duplicate was found.
                    int? duplicateDeviceIDByName = deviceTableAdapter.GetDuplicateDevice(e.Device.Name, e.Device.ID);
                    if (duplicateDeviceIDByName > 0)
                    {
                        return Result.DuplicateDeviceName;
                    }
                    // IP uniqueness is checked the same way, with the address in its string form.
                    // This branch returns the same result code as the name check.
                    int? duplicateDeviceIDByIP = deviceTableAdapter.GetDuplicateDeviceIP(e.Device.IP.ToString(), e.Device.ID);
                    if (duplicateDeviceIDByIP > 0)
                    {
                        return Result.DuplicateDeviceName;
                    }
                    // The local/remote rules apply only when the flag actually changes. Edits that
                    // keep the flag skip both checks.
                    if (e.OriginalDevice.IsLocalDevice != e.Device.IsLocalDevice)
                    {
                        if (e.Device.IsLocalDevice)
                        {

                            // A device that still has items linked to it cannot be made local. For
                            // example, a count of 3 returns DeviceHasItemsCannotBeLocal, while a
                            // count of 0 or null passes.
                            int? deviceItemsCounte = deviceTableAdapter.GetDeviceItemsCount(e.Device.ID);
                            if (deviceItemsCounte > 0)
                            {
                                return Result.DeviceHasItemsCannotBeLocal;
                            }
                        }
                        else
                        {
                            // A device is refused from becoming remote while any registered
                            // callback has this device ID as its ReaderID.
                            if (prvApplicationCallbacks.Any(n => n.ReaderID == e.Device.ID))
                            {
                                return Result.ConnectedDeviceCannotBeRemote;
                            }
                        }
                    }
                    // The update is passed both the new values and the values the client
                    // originally read. A result of 0 rows means the stored row no longer matches
                    // those originals. Either it was changed in the meantime or it is gone.
                    if (deviceTableAdapter.UpdateDevice(
                                                e.Device.Name,
                                                e.Device.DeviceType.ID,
                                                e.Device.IP.ToString(),
                                                e.Device.Port,
                                                e.Device.IsLocalDevice,
                                                e.Device.ID,
                                                e.OriginalDevice.Name,
                                                e.OriginalDevice.DeviceType.ID,
                                                e.OriginalDevice.IP.ToString(),
                                                e.OriginalDevice.Port,
                                                e.OriginalDevice.IsLocalDevice) == 0)
                    {
                        // The current row is reloaded so the client gets the stored values back in
                        // e.Device. A missing row is reported as FailureInReloadingRecord instead.
                        ServiceDataSet.DeviceRow deviceRow = deviceTableAdapter.GetDevice(e.Device.ID).FirstOrDefault();
                        if (deviceRow == null)
                        {
                            return Result.FailureInReloadingRecord;
                        }
                        // The stored IP string is parsed back into the IPv4 type the device object
                        // uses.
                        e.Device.IP = IPv4.Parse(deviceRow.IP);
                        e.Device.Port = deviceRow.Port;
                        e.Device.Name = deviceRow.Name;
                        // First() throws if the stored device-type ID has no row. The outer catch
                        // then turns that into DatabaseError.
                        e.Device.DeviceType = deviceTypeTableAdapter.GetDeviceType(deviceRow.DeviceTypeID).Select(n => new DeviceType()
                        {
                            ID = n.ID,
                            Name = n.Name,
                            PlugInKey = n.PlugInKey,
                            CategoryID=n.DeviceCategoryID
                        }).First();


                        // No write has happened yet on this path. Returning here skips the commit,
                        // and the finally block closes the connection.
                        return Result.DeviceConcurrencyProblem;
                    }
                    #region check relay details

                    // This inner try covers only the relay-detail work. Its catch rolls back and
                    // logs under its own tag before the outer handler is ever reached.
                    try
                    {
                        // The relay-count rules run only when the device type changed and the
                        // original device had relay details.
                        if (e.Device.DeviceType != e.OriginalDevice.DeviceType && e.OriginalRelayDetailsList != null && e.OriginalRelayDetailsList.Count() > 0)
                        {
                            // The relay count of the new device type is compared with how many
                            // relay details the device had. For example, a new type with 8 relays
                            // against 4 original details fails this check.
                            int relayCount = relayInfoTableAdapter.GetRelayInfoByDeviceTypeId(e.Device.DeviceType.ID).FirstOrDefault().RelayCount;
                            List<ServiceDataSet.ItemCardsRow> itemCardses = itemCardsTableAdapter.GetItemCardsByRelayID(e.OriginalDevice.ID).ToList();
                            // A count mismatch while item cards still reference the old relay is
                            // reported as DeviceTypeWithoutDifferentDevice.
                            if (itemCardses.Count() > 0 && e.OriginalRelayDetailsList.Count() != relayCount)
                            {
                                transaction.Rollback();
                                return Result.DeviceTypeWithoutDifferentDevice;
                            }
                            // Any remaining count mismatch, with no item cards attached, is
                            // reported as RelayDetailsDiffrent.
                            if (e.OriginalRelayDetailsList.Count() != relayCount)
                            {
                                transaction.Rollback();
                                return Result.RelayDetailsDiffrent;
                            }
                        }
                        // When both the original and new lists are non-empty, each relay detail is
                        // updated in place, matched by position.
                        if (e.OriginalRelayDetailsList != null && e.OriginalRelayDetailsList.Count() > 0 && e.RelayDetailsList != null && e.RelayDetailsList.Count() > 0)
                        {
                            // The loop runs over the new list and indexes the original list with
                            // the same i, so the original list must be at least as long. With 4
                            // new and 3 original entries, index 3 throws, and the catch returns
                            // DatabaseError.
                            for (int i = 0; i < e.RelayDetailsList.Count(); i++)
                            {
                                relayDetailsTableAdapter.UpdateRelayDetail(e.RelayDetailsList[i].RelayId,
                                                                            e.RelayDetailsList[i].RelayIndex,
                                                                            e.RelayDetailsList[i].Alias,
                                                                            e.OriginalRelayDetailsList[i].RelayId,
                                                                            e.OriginalRelayDetailsList[i].RelayIndex);
                            }

                        }
                        else if (e.RelayDetailsList != null && e.RelayDetailsList.Count() > 0)
                        {
                            // With no original details and a changed type, any relay-detail rows
                            // still stored under the device ID are deleted first. This keeps the
                            // inserts below from joining rows left over from the old type.
                            if (e.Device.DeviceType != e.OriginalDevice.DeviceType)
                            {
                                List<ServiceDataSet.RelayDetailsRow> relayDetails = relayDetailsTableAdapter.GetRelayDetailsByRelayId(e.OriginalDevice.ID).ToList();
                                if (relayDetails.Count() > 0)
                                {
                                    foreach (ServiceDataSet.RelayDetailsRow relayDetailsRow in relayDetails)
                                    {
                                        relayDetailsTableAdapter.Delete(relayDetailsRow.RelayID, relayDetailsRow.RelayIndex, relayDetailsRow.Alias);
                                    }
                                }
                            }
                            // Every new relay detail is inserted against this device.
                            foreach (var item in e.RelayDetailsList)
                            {
                                // RelayId is overwritten with the device ID on the caller's object
                                // before the insert. Any relay ID sent by the client is ignored.
                                item.RelayId = e.Device.ID;
                                relayDetailsTableAdapter.InsertRelayDetails(item.RelayId, item.RelayIndex, item.Alias);

                            }
                        }
                    }

                    catch (Exception ex)
                    {
                        // The transaction is rolled back here, so the outer catch does not see
                        // this exception.
                        transaction.Rollback();
                        Program.Logger.AddLog("OnEditRelayDetails", ex);
                        return Result.DatabaseError;
                    }



                    #endregion

                    // The plug-in dictionaries are checked in order: reader, then printer, then
                    // relay. The first one holding the device ID is the only one updated. These
                    // in-memory changes happen before AddLog and Commit run.
                    if (prvReaderPlugInInstances.ContainsKey(e.Device.ID))
                    {
                        (prvReaderPlugInInstances[e.Device.ID] as IRemoteDevicePlugIn).Disconnect();
                        // The reader is disconnected before the address changes and connected
                        // again afterwards, so its connection uses the new IP and port. Tag is set
                        // to the IsLocalDevice flag.
                        prvReaderPlugInInstances[e.Device.ID].IPAddress = e.Device.IP.ToString();
                        prvReaderPlugInInstances[e.Device.ID].Port = e.Device.Port;
                        (prvReaderPlugInInstances[e.Device.ID] as IPlugIn).Tag = e.Device.IsLocalDevice;
                        (prvReaderPlugInInstances[e.Device.ID] as IRemoteDevicePlugIn).Connect();
                    }
                    else if (prvPrinterPlugInInstances.ContainsKey(e.Device.ID))
                    {
                        // Printers only get the new address, port and IsLocalDevice tag, with no
                        // disconnect or reconnect.
                        prvPrinterPlugInInstances[e.Device.ID].IPAddress = e.Device.IP.ToString();
                        prvPrinterPlugInInstances[e.Device.ID].Port = e.Device.Port;
                        (prvPrinterPlugInInstances[e.Device.ID] as IPlugIn).Tag = e.Device.IsLocalDevice;
                    }
                    else if (prvRelayPlugInInstances.ContainsKey(e.Device.ID))
                    {
                        // Relays only get the new IP and port; their Tag is left as it is.
                        prvRelayPlugInInstances[e.Device.ID].IPAddress = e.Device.IP.ToString();
                        prvRelayPlugInInstances[e.Device.ID].Port = e.Device.Port;
                    }
                    // The audit row is written on the same transaction, so it is committed or
                    // rolled back together with the edit.
                    AddLog(userID,
                          Entity.Device,
                          Action.Edit,
                          e.Device.Name,
                          this.prvClientSocketService.OperationContext,
                          transaction);
                    // Commit is the last step. Any exception before it, including one from the
                    // plug-in updates or AddLog, leads to the rollback below.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback, logging and DatabaseError cover every failure not already handled
                    // by the inner relay-detail catch.
                    transaction.Rollback();
                    Program.Logger.AddLog("OnEditDevice", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    // The connection is closed on every path out of the try, including the early
                    // returns that happen before commit.
                    conn.Close();
                }
                return Result.Success;
            },
            e,
            checkToken: true);
        }

        /// <summary>
        /// Saves a customer with optimistic concurrency. The national code must be unique.
        /// UpdateCustomer must match every original field; when it does not, the customer is
        /// reloaded and sent back.
        /// </summary>
        private void prvClientSocketService_OnEditCustomer(object sender, ClientSocketService.OnEditCustomerEventArgs e)
        {
            RunWithCheck((userID) =>
            {
                CustomerTableAdapter customerTableAdapter = new CustomerTableAdapter();

                // Only one adapter is used, so its own connection and this transaction cover the
                // whole edit.
                SqlConnection conn = customerTableAdapter.Connection;

                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SQLNotAccessible;
                }

                SqlTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                customerTableAdapter.Transaction = transaction;

                try
                {
                    // The customer's own ID is passed in so its current row is not treated as a
                    // duplicate. A null result counts as no duplicate.
                    int? duplicateCustomerID = customerTableAdapter.GetDuplicateNationalCode(e.Customer.NationalCode, e.Customer.ID);
                    if (duplicateCustomerID > 0)
                    {
                        return Result.DuplicateDeviceName;
                    }



                    // Zero affected rows means at least one original field no longer matches the
                    // stored row, or the row is gone.
                    if (customerTableAdapter.UpdateCustomer(
                                                e.Customer.FirstName,
                                                e.Customer.LastName,
                                                e.Customer.NationalCode,
                                                e.Customer.CellPhone,
                                                e.Customer.CardID,
                                                e.Customer.Phone,
                                                e.Customer.Status,
                                                e.Customer.ID,
                                                e.OriginalCustomer.FirstName,
                                                e.OriginalCustomer.LastName,
                                                e.OriginalCustomer.NationalCode,
                                                e.OriginalCustomer.CellPhone,
                                                e.OriginalCustomer.CardID,
                                                e.OriginalCustomer.Phone,
                                                e.OriginalCustomer.Status) == 0)
                    {
                        // The stored row is copied back into e.Customer so the client can show the
                        // current values.
                        ServiceDataSet.CustomerRow customerRow = customerTableAdapter.GetCustomer(e.Customer.ID).FirstOrDefault();
                        if (customerRow == null)
                        {
                            return Result.FailureInReloadingRecord;
                        }
                        // Typed DataSet columns throw when a DBNull value is read. Each nullable
                        // column is therefore tested with IsXNull first and mapped to null.
                        e.Customer.FirstName = customerRow.IsFirstNameNull() ? null : customerRow.FirstName;
                        e.Customer.LastName = customerRow.IsLastNameNull() ? null : customerRow.LastName;
                        e.Customer.NationalCode = customerRow.IsNationalCodeNull() ? null : customerRow.NationalCode;
                        e.Customer.CellPhone = customerRow.IsCellPhoneNull() ? null : customerRow.CellPhone;
                        // CardID is cast to int? so the conditional has a type that can hold null.
                        e.Customer.CardID = customerRow.IsCardIDNull() ? null : (int?)customerRow.CardID;
                        e.Customer.Phone = customerRow.IsPhoneNull() ? null : customerRow.Phone;
                        e.Customer.Status = customerRow.Status;

                        // Customers use the same concurrency result code as devices.
                        return Result.DeviceConcurrencyProblem;
                    }
                    // The audit text combines first name, last name and national code, for example
                    // "A B-123".
                    AddLog(userID,
                          Entity.Customer,
                          Action.Edit,
                          $"{e.Customer.FirstName} {e.Customer.LastName}-{e.Customer.NationalCode}",
                          this.prvClientSocketService.OperationContext,
                          transaction);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnEditCustomer", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
                return Result.Success;
            },
            e,
            checkToken: true);
        }

        /// <summary>
        /// Saves a card with optimistic concurrency. The serial number must be unique; a
        /// concurrency miss reloads the serial, status and group.
        /// </summary>
        private void prvClientSocketService_OnEditCard(object sender, ClientSocketService.OnEditCardEventArgs e)
        {
            RunWithCheck((userID) =>
            {
                CardTableAdapter cardTableAdapter = new CardTableAdapter();
                // The group adapter is used only to reload the group when a conflict happens. It
                // is not given the shared connection or the transaction.
                GroupTableAdapter groupTableAdapter = new GroupTableAdapter();
                SqlConnection conn = cardTableAdapter.Connection;

                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SQLNotAccessible;
                }

                SqlTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                cardTableAdapter.Transaction = transaction;

                try
                {
                    // Serial numbers must be unique among other cards; the card's own ID is passed
                    // so its own row is not counted.
                    int? duplicateCardID = cardTableAdapter.GetDuplicateCard(e.Card.SerialNumber, e.Card.ID);
                    if (duplicateCardID > 0)
                    {
                        return Result.DuplicateDeviceName;
                    }

                    // Optional members are turned into nullable parameters: a missing group gives
                    // a null group ID, and a missing entry time or item gives null. The same
                    // mapping is applied to the original values so the concurrency match works on
                    // nullable columns.
                    if (cardTableAdapter.Update(
                                                e.Card.SerialNumber,
                                                e.Card.Status,
                                                e.Card.Group is Group ? (int?)e.Card.Group.ID : null,
                                                e.Card.EntryDatetime is DateTime ? e.Card.EntryDatetime : null,
                                                e.Card.ItemID is int ? (int?)e.Card.ItemID : null,
                                                e.Card.ID,
                                                e.OriginalCard.SerialNumber,
                                                e.OriginalCard.Status,
                                                e.OriginalCard.Group is Group ? (int?)e.OriginalCard.Group.ID : null,
                                                e.OriginalCard.EntryDatetime is DateTime ? e.OriginalCard.EntryDatetime : null,
                                                e.OriginalCard.ItemID is int ? (int?)e.OriginalCard.ItemID : null) == 0)
                    {
                        // A null row here means the card no longer exists, reported as
                        // FailureInReloadingRecord.
                        ServiceDataSet.CardRow cardRow = cardTableAdapter.GetCard(e.Card.ID).FirstOrDefault();
                        if (cardRow == null)
                        {
                            return Result.FailureInReloadingRecord;
                        }
                        // The group is rebuilt from the Group table only when the stored row has a
                        // group ID. First() throws, leading to DatabaseError, if that group row is
                        // missing.
                        e.Card.Group = cardRow.IsGroupIDNull() ? null : groupTableAdapter.GetGroup(cardRow.GroupID).Select(n => new Group()
                        {
                            ID = n.ID,
                            Name = n.Name,
                            Target = n.Target
                        }).First();
                        e.Card.SerialNumber = cardRow.SerialNumber;
                        e.Card.Status = cardRow.Status;

                        // This path returns before commit; nothing has been written at this point.
                        return Result.DeviceConcurrencyProblem;
                    }
                    AddLog(userID,
                          Entity.Card,
                          Action.Edit,
                          e.Card.SerialNumber,
                          this.prvClientSocketService.OperationContext,
                          transaction);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnEditCard", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
                return Result.Success;
            },
            e,
            checkToken: true);
        }

        /// <summary>
        /// Renames an access template and replaces all of its detail rows in one transaction, with
        /// optimistic concurrency on the name. Template ID 1 cannot be edited.
        /// </summary>
        private void prvClientSocketService_OnEditAccessTemplate(object sender, ClientSocketService.OnEditAccessTemplateEventArgs e)
        {
            RunWithCheck((userID) =>
            {
                AccessTemplateTableAdapter accessTemplateTableAdapter = new AccessTemplateTableAdapter();
                AccessTemplateDetailTableAdapter accessTemplateDetailTableAdapter = new AccessTemplateDetailTableAdapter();
                SqlConnection conn = accessTemplateTableAdapter.Connection;

                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SQLNotAccessible;
                }

                SqlTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                accessTemplateTableAdapter.Transaction = transaction;

                // The detail adapter is moved onto the template adapter's connection and
                // transaction. Its delete and inserts are then undone together with the rename if
                // any later step fails.
                accessTemplateDetailTableAdapter.Connection = conn;
                accessTemplateDetailTableAdapter.Transaction = transaction;
                try
                {
                    // Any edit of the template whose original ID is 1 is refused with
                    // CannotDeleteAccessTemplate.
                    if (e.OriginalAccessTemplate.ID == 1)
                    {
                        return Result.CannotDeleteAccessTemplate;
                    }
                    int? duplicateAccessTemplateID = accessTemplateTableAdapter.GetDuplicateAccessTemplate(e.AccessTemplate.Name, e.AccessTemplate.ID);
                    if (duplicateAccessTemplateID > 0)
                    {
                        return Result.DuplicateDeviceName;
                    }


                    // The rename matches on ID and original name, so zero rows means someone else
                    // renamed or removed the template.
                    if (accessTemplateTableAdapter.Update(e.AccessTemplate.Name, e.AccessTemplate.ID, e.OriginalAccessTemplate.Name) == 0)
                    {
                        ServiceDataSet.AccessTemplateRow accessTemplateRow = accessTemplateTableAdapter.GetAccessTemplate(e.AccessTemplate.ID).FirstOrDefault();
                        if (accessTemplateRow == null)
                        {
                            return Result.FailureInReloadingRecord;
                        }
                        e.AccessTemplate.Name = accessTemplateRow.Name;

                        return Result.DeviceConcurrencyProblem;
                    }

                    // The details are replaced, not merged: every existing detail of the template
                    // is deleted, then each detail in the request is inserted. An empty list
                    // leaves the template with no details.
                    accessTemplateDetailTableAdapter.DeleteAccessTemplateDetails(e.AccessTemplate.ID);
                    foreach (var item in e.AccessTemplate.AccessTemplateDetails)
                    {
                        accessTemplateDetailTableAdapter.InsertAccessTemplateDetail(item, e.AccessTemplate.ID);
                    }
                    AddLog(userID,
                          Entity.AccessTemplate,
                          Action.Edit,
                          e.AccessTemplate.Name,
                          this.prvClientSocketService.OperationContext,
                          transaction);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnEditAccessTemplate", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
                return Result.Success;
            },
           e,
           checkToken: true);
        }

        /// <summary>
        /// Moves credit from a source card to a destination card and records a transfer transaction
        /// and an audit entry. All of it shares one transaction, so either every balance change and
        /// record is committed or none is.
        /// </summary>
        private void prvClientSocketService_OnCreditTransfer(object sender, ClientSocketService.OnCreditTransferEventArgs e)
        {
            RunWithCheck((userID) =>
            {
                CreditTransferTransactionTableAdapter creditTransferTransactionTableAdapter = new CreditTransferTransactionTableAdapter();

                QueriesTableAdapter queriesTableAdapter = new QueriesTableAdapter();
                CardCreditDataTableAdapter cardCreditDataTableAdapter = new CardCreditDataTableAdapter();

                SqlConnection conn = creditTransferTransactionTableAdapter.Connection;

                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.SQLNotAccessible;
                }

                SqlTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                // The query and credit-data adapters are moved onto the transfer adapter's
                // connection, so all reads and writes below run in the one transaction.
                cardCreditDataTableAdapter.Connection = conn;
                queriesTableAdapter.Connection = conn;

                queriesTableAdapter.Transaction = transaction;
                cardCreditDataTableAdapter.Transaction = transaction;
                creditTransferTransactionTableAdapter.Transaction = transaction;
                try
                {
                    // Either card may have no customer. A null ID leads to an empty name in the
                    // audit text and a null customer in the transfer record.
                    int? sourceCustomerID = queriesTableAdapter.GetCustomerIDByCardID(e.SourceCardID);
                    int? destinationCustomerID = queriesTableAdapter.GetCustomerIDByCardID(e.DestinationCardID);
                    // First() throws when the destination card has no credit-data row; the catch
                    // then returns DatabaseError. This row is read before the update, so it holds
                    // the destination's earlier transfer values.
                    ServiceDataSet.CardCreditDataRow destinationCardCreditData = cardCreditDataTableAdapter.GetCardCreditData(e.DestinationCardID).First();
                    long? sourceCardCreditAmount = cardCreditDataTableAdapter.GetCardCreditAmount(e.SourceCardID);
                    string sourceCardSerialNumber = cardCreditDataTableAdapter.GetCardSerialNumber(e.SourceCardID);
                    string destinationCardSerialNumber = cardCreditDataTableAdapter.GetCardSerialNumber(e.DestinationCardID);
                    string sourceCustomerFullName = sourceCustomerID.HasValue ? queriesTableAdapter.GetCustomerFullName(sourceCustomerID.Value) : "";
                    string destinationCustomerFullName = destinationCustomerID.HasValue ? queriesTableAdapter.GetCustomerFullName(destinationCustomerID.Value) : "";
                    // The transfer is refused when the amount is zero or negative, when the source
                    // has no credit amount, or when the amount is larger than the balance. For
                    // example, 600 from a balance of 500 is refused, and exactly 500 is allowed.
                    if (e.Amount <= 0 || !sourceCardCreditAmount.HasValue || e.Amount > sourceCardCreditAmount.Value)
                    {
                        transaction.Rollback();
                        return Result.DatabaseError;
                    }
                    // The amount is added to the destination's transfer credit, not its main
                    // credit, and the expiry date is replaced with the request's date. For
                    // example, a transfer of 200 onto an existing transfer credit of 100 stores
                    // 300.
                    cardCreditDataTableAdapter.UpdateCardCreditTransferData(e.Amount + destinationCardCreditData.TransferCreditAmount, e.TransferExpireDate, e.DestinationCardID);
                    // The source's main credit is lowered by the amount; 500 minus 200 stores 300.
                    cardCreditDataTableAdapter.UpdateCardCreditAmount(sourceCardCreditAmount.Value - e.Amount, e.SourceCardID);
                    // The transfer record takes its expiry from the destination row read before
                    // the update, so it stores the earlier expiry date, not e.TransferExpireDate.
                    creditTransferTransactionTableAdapter.InsertCreditTransferTransaction(e.Amount,
                                                        DateTime.Now,
                                                        userID,
                                                        e.SourceCardID,
                                                        e.DestinationCardID,
                                                        sourceCustomerID,
                                                        destinationCustomerID,
                                                        destinationCardCreditData.IsTransferExpireDateNull() ? (DateTime?)null : destinationCardCreditData.TransferExpireDate);
                    // The audit text includes the amount, both serial numbers and both customer
                    // names read earlier in this transaction.
                    AddLog(userID,
                         Entity.CreditTransfer,
                         Action.Add,
                         $"انتقال مبلغ {e.Amount} از کارت با سریال {sourceCardSerialNumber} متعلق به مشتری به نام {sourceCustomerFullName} به کارت با سریال {destinationCardSerialNumber} متعلق به مشتری به نام {destinationCustomerFullName}",
                         this.prvClientSocketService.OperationContext,
                         transaction);
                    // Commit makes both balance changes, the transfer record and the audit entry
                    // durable together.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnCreditTransfer", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    conn.Close();
                }
                return Result.Success;
            },
           e,
          checkToken: true);
        }

        #endregion
    }
}
