/*
 * Handles the add requests raised by the client socket service, plus one lookup of relay details,
 * by writing new rows to the database. Every handler passes RunWithCheck a lambda that receives
 * the user ID and returns a Result, along with the event args and true. The add handlers share one
 * pattern. They create table adapters that share one connection and open it, then run a
 * ReadCommitted transaction that every adapter joins. They check for duplicates, insert, write an
 * audit entry through AddLog in the same transaction and commit. On an exception they roll back,
 * log it and return TryError. New IDs go back to the caller through the event args. The device
 * handler also creates a printer, reader or relay plug-in for the new device.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Minolin.Framework;
using Minolin.CreditManagement.ClientSocket;
using Result = Minolin.CreditManagement.ClientSocket.Result;
using Solmevel;
using Minolin.CreditManagement.Service.PlugIn;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceProcess;
using Minolin.CreditManagement.Service;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        #region Method(s)(Private)
        #region Event(s)-Handling
        /// <summary>
        /// Adds an item. It refuses a duplicate name, an output code that clashes on the same
        /// reader and a relay index already in use. Only then does it insert the item and its card
        /// links in one transaction.
        /// </summary>
        private void prvClientSocketService_OnAddItem(object sender, ClientSocketService.OnAddItemEventArgs e)
        {
            // The lambda's Result is what RunWithCheck gets back for this request; e carries the
            // request in and the new ItemID out.
            RunWithCheck(
                (userID) =>
                {
                    ItemTableAdapter vItemTableAdapter = new ItemTableAdapter();
                    ItemCardsTableAdapter vItemCardTableAdapter = new ItemCardsTableAdapter();

                    // The card adapter reuses the item adapter's connection so that both run in
                    // one transaction. ADO.NET refuses to run a command on a connection with a
                    // pending local transaction unless the command's Transaction is set, which is
                    // why every adapter gets the transaction below.
                    SqlConnection vConnection = vItemTableAdapter.Connection;

                    vItemCardTableAdapter.Connection = vConnection;
                    try
                    {
                        // If opening fails, the handler returns CantOpenConnection before any
                        // transaction exists, so there is nothing to roll back.
                        vConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                        return Result.CantOpenConnection;
                    }

                    // ReadCommitted lets the duplicate checks below see only committed rows. The
                    // checks and the inserts then commit or roll back together.
                    SqlTransaction vTransaction = vConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    vItemTableAdapter.Transaction = vTransaction;
                    vItemCardTableAdapter.Transaction = vTransaction;
                    try
                    {
                        // A count above zero means the name is taken. Returning here leaves the
                        // transaction uncommitted, and the Close in the finally block rolls back a
                        // pending SqlClient transaction.
                        if (vItemTableAdapter.GetDuplicateItem(e.Item.Name, null) > 0)
                            return Result.DuplicateRow;
                        
                        // Fetches every item already on the target reader; the output code rule
                        // below compares against this list.
                        var items = vItemTableAdapter.GetItemsByDeviceID(e.Item.ReaderID);

                        // Output code 0 claims the whole reader, so it is refused if the reader
                        // already has any item. A non-zero code has to differ from the codes
                        // already used on that reader, and is refused on a reader that has a code 0
                        // item. For example, a reader with items coded 1 and 2 accepts code 3, but
                        // rejects code 2 and rejects code 0.
                        if ((e.Item.ReaderOutputCode == 0 && items.Count > 0) ||
                           (e.Item.ReaderOutputCode != 0 && items.Any(n => n.ReaderOutputCode == e.Item.ReaderOutputCode || n.ReaderOutputCode == 0)))
                            return Result.UniqueConstraintError;

                        // The relay check runs only when a relay is chosen. RelayIndex.Value is
                        // read then, so RelayIndex must be set whenever RelayID is; otherwise the
                        // exception lands in the outer catch and the handler returns TryError.
                        if (e.Item.RelayID != null &&
                            Convert.ToInt32(vItemCardTableAdapter.GetRelayIndexCount(e.Item.RelayID.Value, e.Item.RelayIndex.Value)) > 0)
                        {
                            Program.Logger.AddLog($"OnAddItem - Relay in use", LoggingLevel.Warning);
                            return Result.RelayIndexInUse;
                        }
                        // InsertItem returns the new key as a scalar, which is converted to int
                        // and stored in e.ItemID. The card rows below need it. StartDelay and
                        // Duration are passed as nullable shorts through ToShort with
                        // Extention.Type.Second, and the group is passed only by its ID.
                        e.ItemID = Convert.ToInt32(vItemTableAdapter.InsertItem(e.Item.Name, e.Item.ReaderID, e.Item.RelayIndex, e.Item.Amount,
                                                                                e.Item.StartDelay == null ? null : new short?(e.Item.StartDelay.Value.ToShort(Extention.Type.Second)),
                                                                                e.Item.Duration == null ? null : new short?(e.Item.Duration.Value.ToShort(Extention.Type.Second)),
                                                                                e.Item.PrinterID, e.Item.Group == null ? null : new int?(e.Item.Group.ID),
                                                                                e.Item.RelayID, e.Item.ReaderOutputCode, e.Item.Status, e.Item.ItemType, e.Item.ExitReaderID,
                                                                                e.Item.MinimumCredit == null ? null : e.Item.MinimumCredit, e.Item.ItemHasWardrobe == null ? null : e.Item.ItemHasWardrobe));
                        // This inner try rolls back and returns on its own, so a failed card
                        // insert does not also reach the outer catch and its second rollback.
                        try
                        {
                            if (e.ItemCardsList != null)
                            {
                                foreach (var item in e.ItemCardsList)
                                {
                                    // Each card link is tied to the item just inserted,
                                    // overwriting any ItemID the client sent.
                                    item.ItemID = e.ItemID;
                                    // A link that names a card is private to that card, and a link
                                    // with no CardID is public. For example, CardID 7 gives
                                    // IsPublic false, while a null CardID gives IsPublic true.
                                    if (item.CardID != null)
                                    {
                                        item.IsPublic = false;
                                    }
                                    else
                                    {
                                       item.IsPublic = true;
                                    }
                                    vItemCardTableAdapter.InsertItemCard(item.CardID, item.RelayID, item.RelayIndex, item.ItemID, item.IsPublic);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            vTransaction.Rollback();
                            Program.Logger.AddLog($"OnAddItemCard", ex, LoggingLevel.Critical);
                            return Result.TryError;
                        }
                        // The audit entry joins the same transaction, so it exists only if the
                        // item and its cards commit too.
                        AddLog(userID, Entity.Item, Action.Add, e.Item.Name, prvClientSocketService.OperationContext, vTransaction);
                        // Commit comes last, after the item, all card links and the log are
                        // written; a failure at any earlier step leaves nothing in the database.
                        vTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        vTransaction.Rollback();
                        Program.Logger.AddLog($"OnAddItem", ex, LoggingLevel.Critical);
                        return Result.TryError;
                    }
                    finally { vConnection.Close(); }
                    return Result.OK;
                }, e, true);
        }

        /// <summary>
        /// Adds a group after checking that its name is free. Its settings are stored in serialized
        /// form.
        /// </summary>
        private void prvClientSocketService_OnAddGroup(object sender, ClientSocketService.OnAddGroupEventArgs e)
        {
            RunWithCheck(
                (userID) =>
                {
                    // The group adapter is the only adapter here, so its own connection carries
                    // the transaction.
                    GroupTableAdapter vGTA = new GroupTableAdapter();

                    SqlConnection vConnection = vGTA.Connection;
                    try
                    {
                        vConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                        return Result.CantOpenConnection;
                    }

                    SqlTransaction vTransaction = vConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    vGTA.Transaction = vTransaction;
                    try
                    {
                        // Any count above zero refuses the name. The uncommitted transaction is
                        // rolled back when the finally block closes the connection.
                        if (vGTA.GetDuplicateGroup(e.Group.Name, null) > 0)
                            return Result.DuplicateRow;

                        // Settings are stored as the result of Serialize, and null settings stay
                        // null in the row; Target is passed unchanged. The returned scalar becomes
                        // e.GroupID.
                        e.GroupID = Convert.ToInt32(vGTA.InsertGroup(e.Group.Name, e.Group.Target,
                                                    e.Group.Settings == null ? null : e.Group.Settings.Serialize()));
                        // The log names the group, and writing it inside the transaction ties the
                        // audit row to the insert.
                        AddLog(userID, Entity.Group, Action.Add, e.Group.Name, prvClientSocketService.OperationContext, vTransaction);
                        vTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        vTransaction.Rollback();
                        Program.Logger.AddLog($"OnAddGroup", ex, LoggingLevel.Critical);
                        return Result.TryError;
                    }
                    finally { vConnection.Close(); }
                    return Result.OK;
                }, e, true);
        }

        /// <summary>
        /// Adds a device row and then, depending on the category read back from its device type,
        /// creates and registers a printer, reader or relay plug-in for it. Relay devices also get
        /// their detail rows inserted. Plug-in problems are logged but do not stop the commit, and
        /// a failed insert of the relay details rolls back the whole device.
        /// </summary>
        private void prvClientSocketService_OnAddDevice(object sender,
                                                        ClientSocketService.OnAddDeviceEventArgs e)
        {
            RunWithCheck(
                (userID) =>
                {
                    DeviceTableAdapter vDeviceTableAdapter = new DeviceTableAdapter();
                    DeviceTypeTableAdapter vDeviceTypeTableAdapter = new DeviceTypeTableAdapter();
                    RelayDetailsTableAdapter vRelayDetailsTableAdapter = new RelayDetailsTableAdapter();

                    // The device adapter's connection is opened and then shared by the type and
                    // relay detail adapters, so all three run in one transaction.
                    SqlConnection vConnection = vDeviceTableAdapter.Connection;
                    try
                    {
                        vConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                        return Result.CantOpenConnection;
                    }

                    vDeviceTypeTableAdapter.Connection = vConnection;
                    vRelayDetailsTableAdapter.Connection = vConnection;
                    SqlTransaction vTransaction = vConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    vDeviceTableAdapter.Transaction = vTransaction;
                    vDeviceTypeTableAdapter.Transaction = vTransaction;
                    vRelayDetailsTableAdapter.Transaction = vTransaction;

                    try
                    {
                        // Only reader devices count against Limitations["DeviceCount"], and
                        // printers and relays are never limited here. With a limit of 10 and 10
                        // readers stored, 10 >= 10 refuses an eleventh reader with
                        // LimitationError.
                        if (e.Device.DeviceType.CategoryID == ReaderCategoryID && Convert.ToInt32(vDeviceTableAdapter.GetReaderDeviceCount()) >= Program.Limitations["DeviceCount"])
                            return Result.LimitationError;

                        // A duplicate name and a duplicate IP both return DuplicateRow, so the
                        // caller cannot tell from the Result which one clashed.
                        if (vDeviceTableAdapter.GetDuplicateDevice(e.Device.Name, null) > 0)
                            return Result.DuplicateRow;

                        if (vDeviceTableAdapter.GetDuplicateDeviceIP(e.Device.IP.ToString(), null) > 0)
                            return Result.DuplicateRow;

                        // The IP is stored as its string form, the same form the duplicate check
                        // above compared against.
                        e.DeviceID = Convert.ToInt32(vDeviceTableAdapter.InsertDevice(e.Device.Name, e.Device.DeviceType.ID,
                                                        e.Device.IP.ToString(), e.Device.Port, e.Device.IsLocalDevice));

                        // The audit entry is written before any plug-in setup, but it commits only
                        // with the rest of the transaction.
                        AddLog(userID, Entity.Device, Action.Add, e.Device.Name, prvClientSocketService.OperationContext, vTransaction);

                        // The device type is read back from the database, not taken from the
                        // request, to get its PlugInKey and category. If no row comes back, no
                        // plug-in is created and the device is still committed.
                        var vDeviceType = vDeviceTypeTableAdapter.GetDeviceType(e.Device.DeviceType.ID).FirstOrDefault();
                        if (vDeviceType != null)
                        {
                            if (vDeviceType.DeviceCategoryID == PrinterCategoryID)
                            {
                                // A plug-in that fails to load is only logged; the device row
                                // still commits, just without a live plug-in.
                                IPrinterPlugIn vPlugIn = null;
                                try
                                {
                                    vPlugIn = prvPrinterFactory.CreatePlugInInstance(vDeviceType.PlugInKey);
                                }
                                catch (Exception ex)
                                {
                                    Program.Logger.AddLog($"Loading Printer PlugIn: {vDeviceType.PlugInKey} DeviceID: {vDeviceType.ID} Failed.", ex, LoggingLevel.Critical);
                                }

                                if (vPlugIn != null)
                                {
                                    // The plug-in is given the new device ID and the address and
                                    // port of the request; Tag carries IsLocalDevice.
                                    vPlugIn.DeviceID = e.DeviceID;
                                    vPlugIn.IPAddress = e.Device.IP.ToString();
                                    vPlugIn.Port = e.Device.Port;
                                    vPlugIn.Tag = e.Device.IsLocalDevice;

                                    // The printer instance is keyed by the new device ID, which is
                                    // how other code can find the plug-in for this device.
                                    prvPrinterPlugInInstances.Add(e.DeviceID, vPlugIn);
                                }
                            }
                            else if (vDeviceType.DeviceCategoryID == ReaderCategoryID)
                            {
                                // Readers follow the same pattern as printers, with event wiring
                                // and an immediate connection added.
                                IReaderPlugIn vPlugIn = null;
                                try
                                {
                                    vPlugIn = prvReaderFactory.CreatePlugInInstance(vDeviceType.PlugInKey);
                                }
                                catch (Exception ex)
                                {
                                    Program.Logger.AddLog($"add Reader PlugIn: {vDeviceType.PlugInKey} DeviceID: {vDeviceType.ID} Failed.", ex, LoggingLevel.Critical);
                                }

                                if (vPlugIn != null)
                                {
                                    vPlugIn.DeviceID = e.DeviceID;
                                    vPlugIn.IPAddress = e.Device.IP.ToString();
                                    vPlugIn.Port = e.Device.Port;
                                    vPlugIn.Tag = e.Device.IsLocalDevice;
                                    // The handlers are subscribed before Connect, so state changes
                                    // and card events raised while connecting already reach the
                                    // service.
                                    vPlugIn.ConnectionStateChanged += new Solmevel.PlugInManagement.ConnectionStateChangedEventHandler(p_ConnectionStateChanged);
                                    vPlugIn.OnCardDrown += new CardDrownEventHandler(p_OnCardDrown);

                                    // The reader is registered before Connect, so it stays
                                    // registered even when connecting fails; that failure is only
                                    // logged and the device still commits.
                                    prvReaderPlugInInstances.Add(e.DeviceID, vPlugIn);
                                    try
                                    {
                                        vPlugIn.Connect();
                                    }
                                    catch (Exception ex)
                                    {
                                        Program.Logger.AddLog($"Failed to connect to reader device ID {e.DeviceID}", ex, LoggingLevel.Critical);
                                    }
                               }
                            }
                            else if (vDeviceType.DeviceCategoryID == RelayCategoryID)
                            {
                                // Relays get no Tag and no events, and unlike readers they are not
                                // connected here.
                                IRelayPlugIn vPlugIn = null;
                                try
                                {
                                    vPlugIn = prvRelayFactory.CreatePlugInInstance(vDeviceType.PlugInKey);
                                }
                                catch (Exception ex)
                                {
                                    Program.Logger.AddLog($"Add Relay PlugIn: {vDeviceType.PlugInKey} DeviceID: {vDeviceType.ID} Failed.", ex, LoggingLevel.Critical);
                                }

                                if (vPlugIn != null)
                                {
                                    vPlugIn.DeviceID = e.DeviceID;
                                    vPlugIn.IPAddress = e.Device.IP.ToString();
                                    vPlugIn.Port = e.Device.Port;

                                    prvRelayPlugInInstances.Add(e.DeviceID, vPlugIn);
                                }
                                // The detail rows are inserted whether or not the relay plug-in
                                // loaded, since they depend only on the new device ID.
                                try
                                {
                                    if (e.RelayDetailsList != null)
                                    {
                                        foreach (var item in e.RelayDetailsList)
                                        {
                                            // Each detail is bound to the new device, replacing
                                            // any RelayId sent by the client.
                                            item.RelayId = e.DeviceID;
                                            vRelayDetailsTableAdapter.InsertRelayDetails(item.RelayId, item.RelayIndex, item.Alias);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Rolls back the device row and its audit entry as well, so a
                                    // relay is never left without the details that came with it.
                                    vTransaction.Rollback();
                                    Program.Logger.AddLog($"OnAddRelayDetail", ex, LoggingLevel.Critical);
                                    return Result.TryError;
                                }
                            }
                        }
                        // A single commit covers the device, its audit entry and any relay
                        // details.
                        vTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        vTransaction.Rollback();
                        Program.Logger.AddLog($"OnAddDevice", ex, LoggingLevel.Critical);
                        return Result.TryError;
                    }
                    finally { vConnection.Close(); }

                    return Result.OK;
                }, e, true);
        }

        /// <summary>
        /// Adds a customer after checking that the national code is free and that no other customer
        /// holds the same card.
        /// </summary>
        private void prvClientSocketService_OnAddCustomer(object sender, ClientSocketService.OnAddCustomerEventArgs e)
        {
            RunWithCheck(
                (userID) =>
                {
                    CustomerTableAdapter vCustomerTableAdapter = new CustomerTableAdapter();
                    
                    SqlConnection vConnection = vCustomerTableAdapter.Connection;
                    try
                    {
                        vConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                        return Result.CantOpenConnection;
                    }

                    SqlTransaction vTransaction = vConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    vCustomerTableAdapter.Transaction = vTransaction;
                    try
                    {
                        // A national code already present returns DuplicateRow, and the finally
                        // block's Close rolls back the open transaction.
                        if (vCustomerTableAdapter.GetDuplicateNationalCode(e.Customer.NationalCode, null) > 0)
                            return Result.DuplicateRow;

                        // CardID.Value means a customer without a card throws and ends in
                        // TryError. A card already held by another customer returns
                        // CustomerCardIDCanNotBeNULL.
                        if (vCustomerTableAdapter.GetCustomerCountByCardID(e.Customer.CardID.Value) > 0)
                            return Result.CustomerCardIDCanNotBeNULL;

                        // The new key comes back as a scalar and becomes e.CustomerID.
                        e.CustomerID = Convert.ToInt32(vCustomerTableAdapter.InsertCustomer(e.Customer.FirstName, e.Customer.LastName, e.Customer.NationalCode,
                                                                                            e.Customer.CellPhone, e.Customer.CardID.Value,
                                                                                            e.Customer.Phone, e.Customer.Status));
                        // The log text is the customer's full name and national code, for example
                        // "Ann Lee-123".
                        AddLog(userID, Entity.Customer, Action.Add, $"{e.Customer.FirstName} {e.Customer.LastName}-{e.Customer.NationalCode}",
                               prvClientSocketService.OperationContext, vTransaction);
                        vTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        vTransaction.Rollback();
                        Program.Logger.AddLog($"OnAddCustomer", ex, LoggingLevel.Critical);
                        return Result.TryError;
                    }
                    finally { vConnection.Close(); }
                    return Result.OK;
                }, e, true);
        }

        /// <summary>
        /// Adds a card and its credit data row. When the request carries a positive credit amount,
        /// it also applies that credit, and any gift that qualifies, in the same transaction.
        /// </summary>
        private void prvClientSocketService_OnAddCard(object sender, ClientSocketService.OnAddCardEventArgs e)
        {
            RunWithCheck(
                (userID) =>
                {
                    CardTableAdapter vCardTableAdapter = new CardTableAdapter();
                    CardCreditDataTableAdapter vCardCreditDataTableAdapter = new CardCreditDataTableAdapter();

                    SqlConnection vConnection = vCardTableAdapter.Connection;
                    try
                    {
                        vConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                        return Result.CantOpenConnection;
                    }

                    SqlTransaction vTransaction = vConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    vCardTableAdapter.Transaction = vTransaction;
                    // The credit data adapter is moved onto the card adapter's connection so that
                    // the card and its credit row share one transaction.
                    vCardCreditDataTableAdapter.Connection = vConnection;
                    vCardCreditDataTableAdapter.Transaction = vTransaction;
                    try
                    {
                        // The card's serial number must be unique, and a duplicate leaves the
                        // transaction uncommitted until Close rolls it back.
                        if (vCardTableAdapter.GetDuplicateCard(e.Card.SerialNumber, null) > 0)
                            return Result.DuplicateRow;

                        e.CardID = Convert.ToInt32(vCardTableAdapter.InsertCard(e.Card.SerialNumber, e.Card.Status, e.Card.Group == null ? null : new int?(e.Card.Group.ID)));
                        // Every new card gets a credit data row filled with zeros and nulls, even
                        // when no credit is given in the request.
                        vCardCreditDataTableAdapter.InsertCardCreditData(e.CardID, 0, null, 0, null, 0, null, null, null);

                        #region CreditHandling
                        // Credit is applied only for a positive amount, so zero or a negative
                        // amount adds a card with the empty credit row alone.
                        if (e.Card.CreditData.CreditAmount > 0)
                        {
                            byte giftStatus;
                            long? giftValue;
                            int? creditType;
                            int? giftCreditType;
                            DateTime? creditFromDate;
                            DateTime? creditToDate;
                            DateTime? giftFromDate;
                            DateTime? giftToDate;
                            // The first check yields the credit type and date range used later.
                            // Any Result other than OK is returned unchanged, and the transaction
                            // is then rolled back on Close.
                            Result vError = PrivateCheckCardCreditExtention(e.CardID, e.Card.CreditData.CreditAmount,
                                                                    out giftStatus,
                                                                    out creditType,
                                                                    out creditFromDate,
                                                                    out creditToDate,
                                                                    vTransaction);
                            if (vError != Result.OK)
                                return vError;

                            giftStatus = 0xFF;
                            giftValue = null;
                            giftCreditType = null;
                            giftFromDate = null;
                            giftToDate = null;
                            // GiftCardCreditInvalid is accepted like OK, so a gift that does not
                            // qualify does not block the credit itself; any other failure aborts.
                            vError = PrivateCheckGiftCardCreditExtention(e.CardID, e.Card.CreditData.CreditAmount,
                                                                   out giftStatus,
                                                                   out giftValue,
                                                                   out giftCreditType,
                                                                   out giftFromDate,
                                                                   out giftToDate,
                                                                   vTransaction);
                            if (vError != Result.GiftCardCreditInvalid && vError != Result.OK)
                                return vError;

                            // Applies the credit together with the gift values and dates from the
                            // two checks, inside the card's transaction, so the card, its credit
                            // and the audit entry commit together.
                            vError = PrivateCardCreditExtention(userID, e.CardID, e.Card.CreditData.CreditAmount, giftValue,
                                                                creditType, giftCreditType, creditFromDate, giftFromDate, creditToDate,
                                                                giftToDate, vTransaction);
                            if (vError != Result.OK)
                                return vError;
                        }
                        #endregion
                        // The log entry is made only after the credit step succeeded or was
                        // skipped.
                        AddLog(userID, Entity.Card, Action.Add, e.Card.SerialNumber, prvClientSocketService.OperationContext, vTransaction);
                        vTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        vTransaction.Rollback();
                        Program.Logger.AddLog($"OnAddCard", ex, LoggingLevel.Critical);
                        return Result.TryError;
                    }
                    finally { vConnection.Close(); }
                    return Result.OK;
                }, e, true);
        }

        /// <summary>
        /// Adds an access template and all of its detail rows under one transaction, refusing a
        /// template name that already exists.
        /// </summary>
        private void prvClientSocketService_OnAddAccessTemplate(object sender, ClientSocketService.OnAddAccessTemplateEventArgs e)
        {
            RunWithCheck(
                (userID) =>
                {
                    AccessTemplateTableAdapter vAccessTemplateTableAdapter = new AccessTemplateTableAdapter();
                    AccessTemplateDetailTableAdapter vAccessTemplateDetailTableAdapter = new AccessTemplateDetailTableAdapter();

                    SqlConnection vConnection = vAccessTemplateTableAdapter.Connection;
                    try
                    {
                        vConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                        return Result.CantOpenConnection;
                    }

                    SqlTransaction vTransaction = vConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    vAccessTemplateTableAdapter.Transaction = vTransaction;
                    // The detail adapter joins the template adapter's connection and transaction
                    // so that the template and its details commit together.
                    vAccessTemplateDetailTableAdapter.Connection = vConnection;
                    vAccessTemplateDetailTableAdapter.Transaction = vTransaction;
                    try
                    {
                        if (vAccessTemplateTableAdapter.GetDuplicateAccessTemplate(e.AccessTemplate.Name, null) > 0)
                            return Result.DuplicateRow;

                        // The new template ID is needed by each detail insert below.
                        e.AccessTemplateID = Convert.ToInt32(vAccessTemplateTableAdapter.InsertAccessTemplate(e.AccessTemplate.Name));

                        // Every detail is inserted against the new template. An empty list gives a
                        // template without details, and a null list throws and ends in TryError.
                        foreach (var item in e.AccessTemplate.AccessTemplateDetails)
                            vAccessTemplateDetailTableAdapter.InsertAccessTemplateDetail(item, e.AccessTemplateID);

                        AddLog(userID, Entity.AccessTemplate, Action.Add, e.AccessTemplate.Name, prvClientSocketService.OperationContext, vTransaction);
                        vTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        vTransaction.Rollback();
                        Program.Logger.AddLog($"OnAddAccessTemplate", ex, LoggingLevel.Critical);
                        return Result.TryError;
                    }
                    finally { vConnection.Close(); }
                    return Result.OK;
                }, e, true);
        }

        /// <summary>
        /// Adds one relay detail, refusing a detail whose relay and index pair already exists.
        /// </summary>
        private void PrvClientSocketService_OnAddRelayDetail(object sender, ClientSocketService.OnAddRelayDetailEventArgs e)
        {
            RunWithCheck(
                (userID) =>
                {
                    RelayDetailsTableAdapter vRelayDetailsTableAdapter = new RelayDetailsTableAdapter();

                    SqlConnection vConnection = vRelayDetailsTableAdapter.Connection;
                    try
                    {
                        vConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                        return Result.CantOpenConnection;
                    }

                    SqlTransaction vTransaction = vConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    vRelayDetailsTableAdapter.Transaction = vTransaction;
                    try
                    {
                        // Duplicates are judged on the pair of index and relay ID, so the same
                        // index can be used on different relays.
                        if (vRelayDetailsTableAdapter.ScalarQueryGetDuplicateRelayDetail(e.RelayDetail.RelayIndex, e.RelayDetail.RelayId) > 0)
                            return Result.DuplicateRow;

                        // The insert's scalar result, converted to int, is stored in e.RelayIndex.
                        e.RelayIndex = Convert.ToInt32(vRelayDetailsTableAdapter.InsertRelayDetails(e.RelayDetail.RelayId, e.RelayDetail.RelayIndex, e.RelayDetail.Alias));

                        // The log records the requested relay index as text.
                        AddLog(userID, Entity.RelayDetail, Action.Add, e.RelayDetail.RelayIndex.ToString(),
                               prvClientSocketService.OperationContext, vTransaction);
                        vTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        vTransaction.Rollback();
                        Program.Logger.AddLog($"OnAddRelayDetail", ex, LoggingLevel.Critical);
                        return Result.TryError;
                    }
                    finally { vConnection.Close(); }
                    return Result.OK;
                }, e, true);
        }

        /// <summary>
        /// Reads the relay details of one relay into data models for the caller. It only reads, so
        /// it opens no transaction.
        /// </summary>
        private void PrvClientSocketService_OnGetRelayDetailsById(object sender, ClientSocketService.OnGetRelayDetailsByIdEventArgs e)
        {
            RunWithCheck(
                (userID) =>
                {
                    RelayDetailsTableAdapter vRelayDetailsTableAdapter = new RelayDetailsTableAdapter();

                    SqlConnection vConnection = vRelayDetailsTableAdapter.Connection;
                    try
                    {
                        vConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                        return Result.CantOpenConnection;
                    }
                    // The read runs only when the connection reports Open, and the connection is
                    // closed in this block's finally.
                    if (vConnection.State == ConnectionState.Open)
                    {
                        try
                        {
                            // Each row becomes a RelayDetailsDataModel. A null Alias column is
                            // checked with IsAliasNull before reading, because reading a null
                            // typed column directly throws; the check maps it to null.
                            e.relayDetailsList = vRelayDetailsTableAdapter.GetRelayDetailsByRelayId(e.RelayId).Select(n => new RelayDetailsDataModel()
                            {
                                RelayId = n.RelayID,
                                RelayIndex = n.RelayIndex,
                                Alias = (n.IsAliasNull() ? null : n.Alias)
                            }).ToList();
                        }
                        catch (Exception ex)
                        {
                            // A failed query is logged and returns TryError, and relayDetailsList
                            // is then not set by this handler.
                            Program.Logger.AddLog($"OnGetRelayDetailsById", ex, LoggingLevel.Critical);
                            return Result.TryError;
                        }
                        finally { vConnection.Close(); }
                    }
                    // OK is returned once the list is built; a relay with no rows gives an empty
                    // list.
                    return Result.OK;
                }, e, true);
        }


        #endregion
        #endregion
    }
}
