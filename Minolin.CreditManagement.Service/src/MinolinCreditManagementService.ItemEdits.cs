/*
 * Handles client-socket requests that list access templates and that edit users, items and groups.
 * Each handler passes a lambda to RunWithCheck; the lambda receives the caller's user ID and
 * returns a Result. Each edit opens one SqlConnection and starts a ReadCommitted transaction on
 * the adapters that write. It then rejects duplicates and runs an optimistic update that sends
 * both the new values and the original ones. If that update matches no row, the current row is
 * re-read and copied back into the request. A successful edit writes an audit entry with AddLog
 * inside the same transaction before committing, and a finally block closes the opened connection.
 */
using Solmevel;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceProcess;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.ServiceProcess;
using System.Timers;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        /// <summary>
        /// Builds the full access-template list. Each template carries the AccessID values of its
        /// detail rows. The work is read-only, so no transaction is started.
        /// </summary>
        private void prvClientSocketService_OnGetAccessTemplates(object sender, ClientSocketService.OnGetAccessTemplatesEventArgs e)
        {
            RunWithCheck((userID) =>
            {
                ServiceDataSetTableAdapters.AccessTemplateTableAdapter accessTemplateTableAdapter = new AccessTemplateTableAdapter();
                // Only this adapter's connection is opened and closed here. If opening fails, the
                // request ends with ContactCreditManagementSupport before any query runs.
                SqlConnection connection = accessTemplateTableAdapter.Connection;
                try { connection.Open(); }
                catch (Exception ex) { Program.Logger.AddLog("Cannot open connection", ex); return Result.ContactCreditManagementSupport; }
                try
                {
                    // This detail adapter is not given the opened connection, so its queries run
                    // on its own connection.
                    AccessTemplateDetailTableAdapter accessTemplateDetailTableAdapter = new AccessTemplateDetailTableAdapter();
                    // The detail query runs once for each template row, so three templates cost
                    // one list query plus three detail queries. Any failure inside the projection
                    // is logged and returns DataBaseException.
                    e.AccessTemplates = accessTemplateTableAdapter.GetAccessTemplates().Select(m => new AccessTemplate()
                    {
                        ID = m.ID,
                        Name = m.Name,
                        AccessTemplateDetails = accessTemplateDetailTableAdapter.GetAccesssTemplateDetails(m.ID).Select(n => n.AccessID).ToList()
                    }).ToList();
                }
                catch (Exception ex) { Program.Logger.AddLog("OnGetAccessTemplates", ex); return Result.DataBaseException; }
                finally { connection.Close(); }
                return Result.Ok;
            }, e, true);
        }
        /// <summary>
        /// Saves an edited user under optimistic concurrency, comparing against e.OriginalUser. The
        /// outcome is Ok, DuplicateDataBase, DataHasBeenDeleted, EditDataHasBeenChanged or
        /// DataBaseException.
        /// </summary>
        private void prvClientSocketService_OnEditUser(object sender, ClientSocketService.OnEditUserEventArgs e)
        {
            RunWithCheck((userID) =>
            {
                ServiceDataSetTableAdapters.UserTableAdapter userTableAdapter = new UserTableAdapter();
                ServiceDataSetTableAdapters.AccessTemplateTableAdapter accessTemplateTableAdapter = new AccessTemplateTableAdapter();
                // The user adapter owns the connection, and only that adapter joins the
                // transaction below. The access-template adapter created above keeps its own
                // connection.
                SqlConnection connection = userTableAdapter.Connection;
                try { connection.Open(); }
                catch (Exception ex) { Program.Logger.AddLog("Cannot open connection", ex); return Result.ContactCreditManagementSupport; }
                SqlTransaction sqlTransaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                userTableAdapter.Transaction = sqlTransaction;
                try
                {
                    // Any positive count for the new UserName, queried together with the user's
                    // own ID, rejects the edit. Returning here skips Commit, and the finally block
                    // then closes the connection with the transaction still uncommitted.
                    if (userTableAdapter.GetDuplicateUser(e.User.UserName, e.User.ID) > 0)
                    {
                        return Result.DuplicateDataBase;
                    }
                    else if (userTableAdapter.Update(e.User.UserName, e.User.Password, e.User.FirstName, e.User.LastName, e.User.Status, e.User.AccessTemplate.ID, e.User.ID, e.OriginalUser.UserName, e.OriginalUser.FirstName, e.OriginalUser.LastName, e.OriginalUser.Status, e.OriginalUser.AccessTemplate.ID) == 0)
                    {
                        // Zero updated rows means the stored row no longer matches e.OriginalUser.
                        // A null re-read means the user was deleted. Otherwise the stored values
                        // are sent back so the client can see the conflict.
                        var newUser = userTableAdapter.GetUser(e.User.ID).FirstOrDefault();
                        if (newUser == null) return Result.DataHasBeenDeleted;
                        else
                        {
                            // First throws if the stored AccessTemplateID has no template row.
                            // That exception lands in the catch below, which rolls back and
                            // returns DataBaseException.
                            e.User.AccessTemplate = accessTemplateTableAdapter.GetAccessTemplate(newUser.AccessTemplateID).Select(m => new AccessTemplate()
                            {
                                Name = m.Name,
                                ID = m.ID,
                            }).First();
                            e.User.FirstName = newUser.FirstName;
                            e.User.LastName = newUser.LastName;
                            e.User.Password = newUser.Password;
                            e.User.Status = newUser.Status;
                            e.User.UserName = newUser.UserName;
                            return Result.EditDataHasBeenChanged;
                        }
                    }
                    // The audit text has the form "First Last-UserName" and is written on the same
                    // transaction. A failure here therefore rolls back the user update as well.
                    AddLog(userID, Entity.User, Action.Edit, $"{e.User.FirstName} {e.User.LastName}-{e.User.UserName}", prvClientSocketService.OperationContext, sqlTransaction);
                    sqlTransaction.Commit();
                }
                catch (Exception ex) { sqlTransaction.Rollback(); Program.Logger.AddLog("OnEditUser", ex); return Result.DataBaseException; }
                finally { connection.Close(); }
                return Result.Ok;
            }, e, true);
        }
        /// <summary>
        /// Saves an edited item together with its item-card rows in one transaction. Before
        /// writing, it checks the name, the reader output code and the relay index. The item-card
        /// rows are only touched after the item update itself succeeds.
        /// </summary>
        private void prvClientSocketService_OnEditItem(object sender, ClientSocketService.OnEditItemEventArgs e)
        {
            RunWithCheck((userID) =>
            {
                ServiceDataSetTableAdapters.ItemTableAdapter itemTableAdapter = new ItemTableAdapter();
                ServiceDataSetTableAdapters.GroupTableAdapter groupTableAdapter = new GroupTableAdapter();
                ServiceDataSetTableAdapters.ItemCardsTableAdapter itemCardsTableAdapter = new ItemCardsTableAdapter();
                ServiceDataSetTableAdapters.CardTableAdapter cardTableAdapter = new CardTableAdapter();
                SqlConnection connection = itemTableAdapter.Connection;
                // The item-card and card adapters share the item adapter's connection so that all
                // three can join the single transaction. The group adapter is only used for a
                // read-back and keeps its own connection.
                itemCardsTableAdapter.Connection = connection;
                cardTableAdapter.Connection = connection;
                try { connection.Open(); }
                catch (Exception ex) { Program.Logger.AddLog("Cannot open connection", ex); return Result.ContactCreditManagementSupport; }
                SqlTransaction sqlTransaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                itemTableAdapter.Transaction = sqlTransaction;
                itemCardsTableAdapter.Transaction = sqlTransaction;
                cardTableAdapter.Transaction = sqlTransaction;
                try
                {
                    // A positive duplicate count for the name, given the item's own ID, stops the
                    // edit before any write is made.
                    if (itemTableAdapter.GetDuplicateItem(e.Item.Name, e.Item.ID) > 0)
                    {
                        return Result.DuplicateDataBase;
                    }

                    //NOT:: its not allowed to have same device multi mode with legacy mode
                    //0 = outputcode not defined (Multi)
                    var item = itemTableAdapter.GetItemsByDeviceID(e.Item.ReaderID);
                    // The item list holds every item on the same ReaderID. Code 0 is accepted only
                    // if no other item uses the reader. A nonzero code is rejected if any item on
                    // the reader has code 0, or if another item already has the same code.
                    // Example: the reader holds item 7 with code 2. Editing item 9 to code 0 is
                    // rejected, editing it to code 2 is rejected, and editing it to code 3 is
                    // accepted.
                    if (!(e.Item.ReaderOutputCode == 0 && item.Count > 0 && item.Any(n => n.ID != e.Item.ID)) &&
                        !(e.Item.ReaderOutputCode != 0
                        && (//legacy mode
                        item.Any(n => n.ReaderOutputCode == 0) ||
                        //both same legacy mode
                        item.Any(n => (n.ReaderOutputCode == e.Item.ReaderOutputCode) && n.ID != e.Item.ID))))
                    {
                        //ok
                    }
                    else
                    {
                        return Result.ReaderOutputCodeDuplicate;
                    }

                    //multi mode cannot have 2 item with same relay index
                    if (e.Item.RelayID != null)
                    {
                        // Counts item-card rows that already use this relay and index, and any
                        // count above zero blocks the edit. A RelayID with a null RelayIndex makes
                        // the byte cast throw. The outer catch then returns DataBaseException.
                        int relayIndexItemCount = Convert.ToInt32(itemCardsTableAdapter.GetRelayIndexCount((int)e.Item.RelayID, (byte)e.Item.RelayIndex));
                        if (relayIndexItemCount > 0)
                        {
                            Program.Logger.AddLog("OnEditItem - Relay in use", LoggingLevel.Warning);
                            return Result.RelayIndexIsUsedInOtherMode;
                        }
                    }

                    // The optimistic update sends the new values followed by every original value.
                    // Durations and start delays are converted with Extention.ToShort in seconds,
                    // and a missing one is sent as null. The update matches nothing if any
                    // original column has changed in storage.
                    if (itemTableAdapter.Update(e.Item.Name, e.Item.ReaderID, e.Item.RelayIndex, e.Item.Amount, e.Item.Duration.HasValue ? Extention.ToShort(e.Item.Duration.Value, Extention.Type.Second) : (short?)null, e.Item.PrinterID, e.Item.Group != null ? e.Item.Group.ID : (int?)null, e.Item.RelayID, e.Item.ReaderOutputCode, e.Item.Status, e.Item.StartDelay.HasValue ? Extention.ToShort(e.Item.StartDelay.Value, Extention.Type.Second) : (short?)null, e.Item.ItemType, e.Item.ExitReaderID, e.Item.MinimumCredit, e.Item.ItemHasWardrobe, e.OriginalItem.ID, e.OriginalItem.Name, e.OriginalItem.ReaderID, e.OriginalItem.RelayIndex, e.OriginalItem.Amount, e.OriginalItem.Duration.HasValue ? Extention.ToShort(e.OriginalItem.Duration.Value, Extention.Type.Second) : (short?)null, e.OriginalItem.PrinterID, e.OriginalItem.Group != null ? e.OriginalItem.Group.ID : (int?)null, e.OriginalItem.RelayID, e.OriginalItem.ReaderOutputCode, e.OriginalItem.Status, e.OriginalItem.StartDelay.HasValue ? Extention.ToShort(e.OriginalItem.StartDelay.Value, Extention.Type.Second) : (short?)null, e.OriginalItem.ItemType, e.OriginalItem.ExitReaderID, e.OriginalItem.MinimumCredit, e.OriginalItem.ItemHasWardrobe) == 0)
                    {
                        // The re-read uses OriginalItem.ID. A null result means the item was
                        // deleted, and any other result is copied back field by field so the
                        // client receives the stored state.
                        var newItem = itemTableAdapter.GetItem(e.OriginalItem.ID).FirstOrDefault();
                        if (newItem == null) return Result.DataHasBeenDeleted;
                        else
                        {
                            // A null GroupID in storage clears the group. Otherwise the group is
                            // reloaded through the group adapter.
                            e.Item.Group = newItem.IsGroupIDNull() ? null : groupTableAdapter.GetGroup(newItem.GroupID).Select(m => new Group()
                            {
                                ID = m.ID,
                                Name = m.Name,
                                Target = m.Target,

                            }).First();
                            e.Item.Name = newItem.Name;
                            e.Item.PrinterID = newItem.IsPrinterIDNull() ? null : (int?)newItem.PrinterID;
                            e.Item.ReaderID = newItem.ReaderID;
                            e.Item.ReaderOutputCode = newItem.ReaderOutputCode;
                            e.Item.RelayID = newItem.IsRelayIDNull() ? null : (int?)newItem.RelayID;
                            e.Item.RelayIndex = newItem.IsRelayIndexNull() ? null : (byte?)newItem.RelayIndex;
                            e.Item.Status = newItem.Status;
                            e.Item.Amount = newItem.Amount;
                            e.Item.MinimumCredit = newItem.IsMinimumCreditNull() ? null : (long?)newItem.MinimumCredit;
                            e.Item.ItemType = newItem.ItemType;
                            // Stored durations are turned back into TimeSpan with the same seconds
                            // unit used when saving.
                            e.Item.Duration = newItem.IsDurationNull() ? null : (TimeSpan?)Extention.ToTimeSpan(newItem.Duration, Extention.Type.Second);
                            e.Item.ExitReaderID = newItem.IsExitReaderIDNull() ? null : (int?)newItem.ExitReaderID;
                            e.Item.StartDelay = newItem.IsStartDelayNull() ? null : (TimeSpan?)Extention.ToTimeSpan(newItem.StartDelay, Extention.Type.Second);
                            e.Item.ItemHasWardrobe = newItem.IsItemHasWardrobeNull() ? null : (bool?)newItem.ItemHasWardrobe;
                            return Result.EditDataHasBeenChanged;
                        }
                    }
                    else
                    {
                        //sepas regularize itemCards with ItemCards
                        try
                        {
                            // When the client sends a card list, it is treated as the new full
                            // set. For example, originals {4, 5} and new {5, 0}: row 4 is deleted,
                            // row 5 is updated and the new row is inserted.
                            if (e.ItemCards != null)
                            {
                                if (e.OriginalItemCards != null)
                                {
                                    foreach (var ic in e.OriginalItemCards)
                                    {
                                        if (e.ItemCards.FirstOrDefault(n => n.ItemCardsId == ic.ItemCardsId) == null)
                                        {
                                            // An original row that has left the list is still kept
                                            // when it names a card whose EntryDatetime is set. All
                                            // other removed rows are deleted.
                                            if (ic.CardID != null && cardTableAdapter.GetFilteredCards(ic.CardID, null, null, null, null).FirstOrDefault().IsEntryDatetimeNull() == false)
                                            {

                                            }
                                            else
                                            {
                                                itemCardsTableAdapter.DeleteItemCard(ic.ItemCardsId);
                                            }
                                        }
                                    }
                                }
                                // A row with ItemCardsId 0 is new and is inserted. Any other row
                                // is updated in place. Every row is first tied to this item and
                                // marked public when it has no CardID.
                                foreach (var ic in e.ItemCards)
                                {
                                    //either cardId or cardNumber is valid
                                    if (ic.CardID != null)
                                    {
                                        ic.IsPublic = false;
                                    }
                                    else
                                    {
                                        ic.IsPublic = true;
                                    }
                                    ic.ItemID = e.Item.ID;
                                    if (ic.ItemCardsId == 0)
                                    {
                                        itemCardsTableAdapter.InsertItemCard(ic.CardID, ic.RelayID, ic.RelayIndex, ic.ItemID, ic.IsPublic);
                                    }
                                    else
                                    {
                                        itemCardsTableAdapter.UpdateItemCard(ic.CardID, ic.RelayID, ic.RelayIndex, ic.ItemID, ic.IsPublic, ic.ItemCardsId);
                                    }
                                }
                            }
                            else
                            {
                                // Without a new card list, the original rows are written back with
                                // the same insert-or-update rule. This leaves the set of rows
                                // unchanged apart from their ItemID and IsPublic values.
                                if (e.OriginalItemCards != null)
                                {
                                    foreach (var ic in e.OriginalItemCards)
                                    {
                                        //either cardId or cardNumber is valid
                                        if (ic.CardID != null)
                                        {
                                            ic.IsPublic = false;
                                        }
                                        else
                                        {
                                            ic.IsPublic = true;
                                        }
                                        ic.ItemID = e.Item.ID;
                                        if (ic.ItemCardsId == 0)
                                        {
                                            itemCardsTableAdapter.InsertItemCard(ic.CardID, ic.RelayID, ic.RelayIndex, ic.ItemID, ic.IsPublic);
                                        }
                                        else
                                        {
                                            itemCardsTableAdapter.UpdateItemCard(ic.CardID, ic.RelayID, ic.RelayIndex, ic.ItemID, ic.IsPublic, ic.ItemCardsId);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex) { sqlTransaction.Rollback(); Program.Logger.AddLog("OnEditItemCard", ex); return Result.DataBaseException; }

                        // The audit entry and commit run only after the item and card writes
                        // succeed. A card-write failure rolls back in the inner catch and returns
                        // before this point.
                        AddLog(userID, Entity.Item, Action.Edit, e.Item.Name, prvClientSocketService.OperationContext, sqlTransaction);
                        sqlTransaction.Commit();
                    }
                }
                catch (Exception ex) { sqlTransaction.Rollback(); Program.Logger.AddLog("OnEditItem", ex); return Result.DataBaseException; }
                finally { connection.Close(); }
                return Result.Ok;
            }, e, true);
        }
        /// <summary>
        /// Saves an edited group. Its Settings object is stored in serialized form, and a null
        /// Settings value is stored as null.
        /// </summary>
        private void prvClientSocketService_OnEditGroup(object sender, ClientSocketService.OnEditGroupEventArgs e)
        {
            RunWithCheck((userID) =>
            {
                ServiceDataSetTableAdapters.GroupTableAdapter groupTableAdapter = new GroupTableAdapter();
                SqlConnection connection = groupTableAdapter.Connection;
                try { connection.Open(); }
                catch (Exception ex) { Program.Logger.AddLog("Cannot open connection", ex); return Result.ContactCreditManagementSupport; }
                SqlTransaction sqlTransaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                groupTableAdapter.Transaction = sqlTransaction;
                try
                {
                    // Unlike the item check, the duplicate check is keyed by OriginalGroup.ID. Any
                    // positive count rejects the new name.
                    if (groupTableAdapter.GetDuplicateGroup(e.Group.Name, e.OriginalGroup.ID) > 0)
                    {
                        return Result.DuplicateDataBase;
                    }
                    else if (groupTableAdapter.Update(e.Group.Name, e.Group.Target, e.Group.Settings == null ? null : Extention.Serialize(e.Group.Settings), e.OriginalGroup.ID, e.OriginalGroup.Name, e.OriginalGroup.Target) == 0)
                    {
                        // Only the original ID, Name and Target take part in the update match. A
                        // concurrent change to the settings alone therefore does not send the code
                        // down this re-read path.
                        var newGroup = groupTableAdapter.GetGroup(e.OriginalGroup.ID).FirstOrDefault();
                        if (newGroup == null) return Result.DataHasBeenDeleted;
                        else
                        {
                            e.Group.Name = newGroup.Name;
                            e.Group.Target = newGroup.Target;
                            // The re-read sends the stored Setting back to the client,
                            // deserialized to GroupSetting, or null if the column is empty.
                            e.Group.Settings = newGroup.IsSettingNull() ? null : Extention.Deserialize<GroupSetting>(newGroup.Setting);
                            return Result.EditDataHasBeenChanged;
                        }
                    }
                    // The audit entry uses the group's new name and is committed together with the
                    // update.
                    AddLog(userID, Entity.Group, Action.Edit, e.Group.Name, prvClientSocketService.OperationContext, sqlTransaction);
                    sqlTransaction.Commit();
                }
                catch (Exception ex) { sqlTransaction.Rollback(); Program.Logger.AddLog("OnEditGroup", ex); return Result.DataBaseException; }
                finally { connection.Close(); }
                return Result.Ok;
            }, e, true);
        }
    }
}
