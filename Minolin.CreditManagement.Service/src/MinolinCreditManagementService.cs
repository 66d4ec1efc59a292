/*
 * Prepares the Windows service at start-up. It reads the activation limits and builds printer,
 * reader and relay plug-in factories from subfolders of PlugInPath, then records each plug-in it
 * finds as a device type row in the database. Next it creates the client socket service, attaches
 * a handler to each request event and opens it. Last, it creates plug-in instances for the stored
 * devices, held by device ID in three dictionaries. The activation result stored here
 * (PrvProductIsNotActivated and Program.Limitations) decides whether reader devices are loaded and
 * how many; most steps catch and log their own exceptions so later steps still run.
 */
using Solmevel.PlugInManagement;
using Solmevel.ServiceModel;
using Minolin.Activation.Helper;
using Minolin.CreditManagement.Service.PlugIn;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        #region Methods

        /// <summary>
        /// Runs the start-up stages in a fixed order: activation check, factory creation, user
        /// reset, plug-in registration, client service creation and wiring, opening, then device
        /// instance loading. A failure to construct the client service returns before any handler
        /// is attached or any device instance is created.
        /// </summary>
        private void PrepareService()
        {
            // Each of the three dictionaries maps a device ID to its live plug-in instance. They
            // are filled only in the device-loading loops near the end of this method.
            this.prvPrinterPlugInInstances = new Dictionary<int, IPrinterPlugIn>();
            this.prvRelayPlugInInstances = new Dictionary<int, IRelayPlugIn>();
            this.prvReaderPlugInInstances = new Dictionary<int, IReaderPlugIn>();
           
          
            //Check Product Key
            Program.Logger.AddLog("Checking product key...", Solmevel.LoggingLevel.Information);
            // The dictionary is filled only when activation succeeds. On failure it stays empty,
            // and the reader loop that reads "DeviceCount" is then skipped because
            // PrvProductIsNotActivated is true.
            Program.Limitations = new Dictionary<string, uint>();
            byte[] remainingData;
            // Program.Abilities is filled through the out parameter. remainingData carries the
            // extra bytes that the two limits below are read from. Any result other than
            // HResult.Succeed marks the product as not activated.
            if(ActivationHelper.GetAbilitiesLimitations(ProductID,(byte)Product.CreditManagement, out Program.Abilities, out remainingData, Program.Logger) == HResult.Succeed)
            {
                PrvProductIsNotActivated = false;
                // BitConverter reads two bytes in machine byte order. On a little-endian machine,
                // bytes 05 00 at offsets 0 and 1 give UserCount 5.
                Program.Limitations.Add("UserCount", BitConverter.ToUInt16(remainingData, 0));
                // DeviceCount comes from offsets 2 and 3. Bytes 0A 00 give 10 on a little-endian
                // machine. It later caps how many reader devices are loaded.
                Program.Limitations.Add("DeviceCount", BitConverter.ToUInt16(remainingData, 2));
            }
            else
                PrvProductIsNotActivated = true;

            Program.Logger.AddLog("Starting Service...", Solmevel.LoggingLevel.Information);
            Program.Logger.AddLog("Initializing PlugIn Factories...", Solmevel.LoggingLevel.Information);
            try
            {
                // Each category uses its own subfolder of PlugInPath, so a PlugInPath of X gives
                // X\Printer here and X\Reader and X\Relay below.
                this.prvPrinterFactory = new PrinterPlugInFactory(PlugInPath + "\\Printer");
            }
            catch (Exception e)
            {
                // The factory field is not assigned when this fails. The printer query step below
                // has its own try block, so the failure there is logged and the other categories
                // still run.
                Program.Logger.AddLog("Initializing Printer PlugIn Factory failed.", e, Solmevel.LoggingLevel.Information);
            }

            try
            {
                this.prvReaderFactory = new ReaderPlugInFactory(PlugInPath + "\\Reader");
            }
            catch (Exception e)
            {
                Program.Logger.AddLog("Initializing Reader PlugIn Factory failed.", e, Solmevel.LoggingLevel.Information);
            }

            try
            {
                this.prvRelayFactory = new RelayPlugInFactory(PlugInPath + "\\Relay");
            }
            catch (Exception e)
            {
                Program.Logger.AddLog("Initializing Relay PlugIn Factory failed.", e, Solmevel.LoggingLevel.Information);
            }
            Program.Logger.AddLog("Done.", Solmevel.LoggingLevel.Information);

            // Runs before the client service is opened. A database failure is only logged, and
            // start-up continues.
            Program.Logger.AddLog("Resetting user state.", Solmevel.LoggingLevel.Information);
            try
            {
                UserTableAdapter adapter = new UserTableAdapter();
                // One call that resets the token of every user row, through the typed adapter's
                // query.
                adapter.ResetAllUserToken();
            }
            catch (Exception e)
            {
                Program.Logger.AddLog("Resetting user state failed.", e, Solmevel.LoggingLevel.Information);
            }

            Program.Logger.AddLog("Querying PlugIns...", Solmevel.LoggingLevel.Information);
            try
            {
                // The keys are read only after QueryPlugIns has run on the factory. Any exception
                // here or in the loop that escapes the inner handlers falls to the catch at the
                // end of the printer block.
                this.prvPrinterFactory.QueryPlugIns();

                ICollection<String> printerPlugInKeys = this.prvPrinterFactory.GetPlugIns();
                foreach (String key in printerPlugInKeys)
                {
                    IPrinterPlugIn plugIn = null;
                    try
                    {
                        // This instance is used only to read Description for the device type row.
                        // If creation throws, the key is logged and skipped, and no database work
                        // is done for it.
                        plugIn = this.prvPrinterFactory.CreatePlugInInstance(key);
                    }
                    catch (Exception e)
                    {
                        Program.Logger.AddLog("Loading Printer PlugIn: " + key + " Failed.", e, Solmevel.LoggingLevel.Information);
                    }

                    if (plugIn != null)
                    {
                        // A new adapter is made for each plug-in, so each key gets its own
                        // connection, transaction and commit. A failure for one key does not undo
                        // the others.
                        DeviceTypeTableAdapter deviceTypeTableAdapter = new DeviceTypeTableAdapter();

                        SqlConnection conn = deviceTypeTableAdapter.Connection;
                        try
                        {
                            conn.Open();
                        }
                        catch (Exception e)
                        {
                            Program.Logger.AddLog("Cannot open connection", e);
                        }

                        // If Open failed, this key is skipped without registration, and the loop
                        // moves on to the next key.
                        if (conn.State == System.Data.ConnectionState.Open)
                        {
                            SqlTransaction t = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                            // The adapter's commands must run inside the transaction that was
                            // started on their connection, or SqlClient refuses to run them.
                            deviceTypeTableAdapter.Transaction = t;

                            try
                            {


                                // Upserts by plug-in key: a key with no row gets a new device
                                // type, and an existing row has its description and category
                                // refreshed under the same ID.
                                ServiceDataSet.DeviceTypeRow deviceType = deviceTypeTableAdapter.GetDeviceTypeByPlugInKey(key).FirstOrDefault();

                                int dID = 0;

                                if (deviceType == null)
                                    dID = Convert.ToInt32(deviceTypeTableAdapter.InsertDeviceType(plugIn.Description, PrinterCategoryID, key));
                                else
                                {
                                    deviceTypeTableAdapter.UpdateDeviceType(plugIn.Description, PrinterCategoryID, key, deviceType.ID);
                                }


                                // Commit is reached only when both the lookup and the write
                                // succeed. On an exception, the transaction is left uncommitted,
                                // and closing the connection in finally rolls it back.
                                t.Commit();

                                Program.Logger.AddLog("Added Printer PlugIn. Key: " + key);
                            }
                            catch (Exception e)
                            {
                                Program.Logger.AddLog("Add Printer PlugIns Database Error", e);
                            }
                            finally
                            {
                                // Closes the connection on every path, including a failed commit,
                                // so no connection is left open between keys.
                                conn.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Also catches the NullReferenceException thrown when the printer factory was
                // never created.
                Program.Logger.AddLog("Query Printer PlugIns Faild.", e);
            }

            try
            {
                this.prvReaderFactory.QueryPlugIns();

                ICollection<String> readerPlugInKeys = this.prvReaderFactory.GetPlugIns();
                // f is true only until the first reader key reaches the delete below. So the
                // supported-output table is cleared once per start-up, and the reader keys that
                // follow only add rows to it.
                bool f = true;
                foreach (String key in readerPlugInKeys)
                {
                    IReaderPlugIn plugIn = null;
                    try
                    {
                        plugIn = this.prvReaderFactory.CreatePlugInInstance(key);
                    }
                    catch (Exception e)
                    {
                        Program.Logger.AddLog("Loading Reader PlugIn: " + key + " Failed.", e, Solmevel.LoggingLevel.Information);
                    }

                    if (plugIn != null)
                    {
                        DeviceTypeTableAdapter deviceTypeTableAdapter = new DeviceTypeTableAdapter();
                        SupportedOutputTableAdapter supportedOutputTableAdapter = new SupportedOutputTableAdapter();

                        SqlConnection conn = deviceTypeTableAdapter.Connection;
                        // Both adapters share the device type adapter's connection, so the one
                        // transaction below can cover the device type write and the
                        // supported-output writes together.
                        supportedOutputTableAdapter.Connection = conn;
                        try
                        {
                            conn.Open();
                        }
                        catch (Exception e)
                        {
                            Program.Logger.AddLog("Cannot open connection", e);
                        }

                        if (conn.State == System.Data.ConnectionState.Open)
                        {
                            SqlTransaction t = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                            deviceTypeTableAdapter.Transaction = t;
                            // Both adapters are given the same transaction, so for each reader key
                            // these writes commit or roll back together.
                            supportedOutputTableAdapter.Transaction = t;

                            try
                            {
                                ServiceDataSet.DeviceTypeRow deviceType = deviceTypeTableAdapter.GetDeviceTypeByPlugInKey(key).FirstOrDefault();

                                int dID = 0;
                                if (deviceType == null)
                                    dID = Convert.ToInt32(deviceTypeTableAdapter.InsertDeviceType(plugIn.Description, ReaderCategoryID, key));
                                else
                                {
                                    // An existing device type keeps its ID, and that ID is reused
                                    // for the supported-output rows below.
                                    deviceTypeTableAdapter.UpdateDeviceType(plugIn.Description, ReaderCategoryID, key, deviceType.ID);
                                }

                                if (f)
                                {
                                    // Runs inside the first reader key's transaction. If that
                                    // transaction rolls back, the delete is undone along with it,
                                    // yet f has already been set to false.
                                    supportedOutputTableAdapter.DeleteAllSuportedOutputs();
                                    f = false;
                                }


                                IReaderPlugIn plugIn2 = null;
                                // A second instance is created from the same key to read its
                                // supported types. If creation throws here, the catch below logs a
                                // database error, and this key's transaction is not committed.
                                plugIn2 = this.prvReaderFactory.CreatePlugInInstance(key);

                                List<SupportedType> types = plugIn2.GetSupportedTypes();

                                foreach (var item in types)
                                {
                                    // Each supported output is linked to the device type's ID. If
                                    // the row already existed with ID 7, 7 is used; otherwise dID,
                                    // the value returned by InsertDeviceType, is used.
                                    supportedOutputTableAdapter.InsertSuportedOutput(deviceType != null ? deviceType.ID : dID, item.ID, item.Description);
                                }
                                

                                // Commits the device type row, the clearing of the table when it
                                // ran, and this key's supported outputs as one unit.
                                t.Commit();

                                Program.Logger.AddLog("Added Reader PlugIn. Key: " + key);
                            }
                            catch (Exception e)
                            {
                                Program.Logger.AddLog("Add Reader PlugIns Database Error", e);
                            }
                            finally
                            {
                                conn.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Program.Logger.AddLog("Query Reader PlugIns Faild.", e);
            }

            try
            {
                this.prvRelayFactory.QueryPlugIns();

                ICollection<String> relayPlugInKeys = this.prvRelayFactory.GetPlugIns();
                foreach (String key in relayPlugInKeys)
                {
                    IRelayPlugIn plugIn = null;
                    try
                    {
                        plugIn = this.prvRelayFactory.CreatePlugInInstance(key);
                    }
                    catch (Exception e)
                    {
                        Program.Logger.AddLog("Loading Relay PlugIn: " + key + " Failed.", e, Solmevel.LoggingLevel.Information);
                    }

                    if (plugIn != null)
                    {
                        DeviceTypeTableAdapter deviceTypeTableAdapter = new DeviceTypeTableAdapter();
                        RelayInfoTableAdapter relayInfoTableAdapter = new RelayInfoTableAdapter();

                        SqlConnection conn = deviceTypeTableAdapter.Connection;
                        // The relay info adapter shares the connection and, below, the
                        // transaction, so the device type and its relay count are saved together.
                        relayInfoTableAdapter.Connection = conn;
                        try
                        {
                            conn.Open();
                        }
                        catch (Exception e)
                        {
                            Program.Logger.AddLog("Cannot open connection", e);
                        }

                        if (conn.State == System.Data.ConnectionState.Open)
                        {
                            SqlTransaction t = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                            deviceTypeTableAdapter.Transaction = t;
                            relayInfoTableAdapter.Transaction = t;
                            try
                            {
                                ServiceDataSet.DeviceTypeRow deviceType = deviceTypeTableAdapter.GetDeviceTypeByPlugInKey(key).FirstOrDefault();

                                if (deviceType == null)
                                {
                                    // The value returned by the insert is converted to the new
                                    // device type ID and becomes the key of the relay info row.
                                    int newID = Convert.ToInt32(deviceTypeTableAdapter.InsertDeviceType(plugIn.Description, RelayCategoryID, key));

                                    // A relay info row is inserted only when the device type is
                                    // new. Its RelayCount comes from the plug-in instance created
                                    // above.
                                    relayInfoTableAdapter.Insert(newID, plugIn.RelayCount);
                                }
                                else
                                {
                                    deviceTypeTableAdapter.UpdateDeviceType(plugIn.Description, RelayCategoryID, key, deviceType.ID);
                                    // For an existing device type, its relay info row is updated
                                    // with the current RelayCount, so a changed plug-in count is
                                    // saved at start-up.
                                    relayInfoTableAdapter.UpdateRelayInfo(deviceType.ID, plugIn.RelayCount, deviceType.ID);


                                }


                                // Commits the device type and relay info writes together. On an
                                // exception, Close in finally rolls both back.
                                t.Commit();

                                Program.Logger.AddLog("Added Relay PlugIn. Key: " + key);
                            }
                            catch (Exception e)
                            {
                                Program.Logger.AddLog("Add Relay PlugIns Database Error", e);
                            }
                            finally
                            {
                                conn.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Also catches a null relay factory, so relay registration is skipped with a log
                // entry, and start-up continues.
                Program.Logger.AddLog("Query Relay PlugIns Faild.", e);
            }

            Program.Logger.AddLog("Initializing Service Client...", Solmevel.LoggingLevel.Information);
            try
            {
                // Sets each buffer and message-size limit to Int32.MaxValue (2,147,483,647) bytes,
                // the largest value these int properties can hold.
                BindingOptionsClass bindingConfig = new BindingOptionsClass()
                {
                    MaxBufferSize = Int32.MaxValue,
                    MaxBufferPoolSize = Int32.MaxValue,
                    MaxReceivedMessageSize = Int32.MaxValue
                };

                // Metadata is sent out to clients through this endpoint; exception details are not.
                ServiceOptionsClass serviceConfig = new ServiceOptionsClass()
                {
                    IncludeExceptionDetail = false,
                    EnableMetaData = true
                };

                // The binding address comes from the application settings. Any exception from
                // construction is handled by the catch just below.
                this.prvClientSocketService = new ClientSocketService(Properties.Settings.Default.BindingAddress, bindingConfig, serviceConfig);

            }
            catch (Exception e)
            {
                Program.Logger.AddLog("Initializing Service Faild.", e, Solmevel.LoggingLevel.Information);
                // Returning here skips attaching handlers, opening the service and loading all
                // device instances, and prvApplicationCallbacks is not assigned by this method.
                return;

            }
            // Every handler is attached before Open is called below, so each event already has its
            // handler when the service opens.
            this.prvClientSocketService.OnGetGroupDiscounts += this.prvClientSocketService_OnGetGroupDiscounts;
            this.prvClientSocketService.OnSetGroupDiscount += this.prvClientSocketService_OnSetGroupDiscount;

            this.prvClientSocketService.OnAddAccessTemplate += this.prvClientSocketService_OnAddAccessTemplate;
            this.prvClientSocketService.OnAddCard += this.prvClientSocketService_OnAddCard;
            this.prvClientSocketService.OnAddCustomer += this.prvClientSocketService_OnAddCustomer;
            this.prvClientSocketService.OnAddDevice += this.prvClientSocketService_OnAddDevice;
            this.prvClientSocketService.OnAddGroup += this.prvClientSocketService_OnAddGroup;
            this.prvClientSocketService.OnAddItem += this.prvClientSocketService_OnAddItem;
            this.prvClientSocketService.OnAddUser += this.prvClientSocketService_OnAddUser;
            // The handlers whose names start with an upper-case Prv are attached the same way as
            // the others, and are attached with +=, just like the rest.
            this.prvClientSocketService.OnAddRelayDetail += this.PrvClientSocketService_OnAddRelayDetail;
            this.prvClientSocketService.OnAddBuffetItem += this.PrvClientSocketService_OnAddBuffetItem;
            this.prvClientSocketService.OnInsertBuffetPurchaseTransaction += this.PrvClientSocketService_OnInsertBuffetPurchaseTransaction;
            this.prvClientSocketService.OnCardCreditExtention += this.prvClientSocketService_OnCardCreditExtention;
            this.prvClientSocketService.OnCheckCardCreditExtention += this.prvClientSocketService_OnCheckCardCreditExtention;
            this.prvClientSocketService.OnCheckGiftCardCreditExtention += this.prvClientSocketService_OnCheckGiftCardCreditExtention;
            this.prvClientSocketService.OnCardValidityExtention += this.prvClientSocketService_OnCardValidityExtention;
            this.prvClientSocketService.OnCreditTransfer += this.prvClientSocketService_OnCreditTransfer;
            this.prvClientSocketService.OnCustomerChangeStatus += this.prvClientSocketService_OnCustomerChangeStatus;

            this.prvClientSocketService.OnEditAccessTemplate += this.prvClientSocketService_OnEditAccessTemplate;
            this.prvClientSocketService.OnEditCard += this.prvClientSocketService_OnEditCard;
            this.prvClientSocketService.OnEditCustomer += this.prvClientSocketService_OnEditCustomer;
            this.prvClientSocketService.OnEditDevice += this.prvClientSocketService_OnEditDevice;
            this.prvClientSocketService.OnEditGroup += this.prvClientSocketService_OnEditGroup;
            this.prvClientSocketService.OnEditItem += this.prvClientSocketService_OnEditItem;
            this.prvClientSocketService.OnEditUser += this.prvClientSocketService_OnEditUser;
            this.prvClientSocketService.OnEditRelayDetail += this.PrvClientSocketService_OnEditRelayDetail;
            this.prvClientSocketService.OnEditBuffetItem += this.PrvClientSocketService_OnEditBuffetItem;
            this.prvClientSocketService.OnEditBuffetPurchaseTransaction += this.PrvClientSocketService_OnEditBuffetPurchaseTransaction;

            this.prvClientSocketService.OnGetAccessTemplates += this.prvClientSocketService_OnGetAccessTemplates;
            this.prvClientSocketService.OnGetCards += this.prvClientSocketService_OnGetCards;
            this.prvClientSocketService.OnGetCashAmount += this.prvClientSocketService_OnGetCashAmount;
            this.prvClientSocketService.OnGetChargeTransaction += this.prvClientSocketService_OnGetChargeTransaction;
            this.prvClientSocketService.OnGetCustomers += this.prvClientSocketService_OnGetCustomers;
            this.prvClientSocketService.OnGetCustomerWithCardId += this.PrvClientSocketService_OnGetCustomerWithCardId;
            this.prvClientSocketService.OnGetDevices += this.prvClientSocketService_OnGetDevices;
            this.prvClientSocketService.OnGetDeviceItems += this.prvClientSocketService_OnGetDeviceItems;
            this.prvClientSocketService.OnGetGroups += this.prvClientSocketService_OnGetGroups;
            this.prvClientSocketService.OnGetGroupCards += this.prvClientSocketService_OnGetGroupCards;
            this.prvClientSocketService.OnGetGroupItems += this.prvClientSocketService_OnGetGroupItems;
            this.prvClientSocketService.OnGetItems += this.prvClientSocketService_OnGetItems;
            this.prvClientSocketService.OnGetRefundTransaction += this.prvClientSocketService_OnGetRefundTransaction;
            this.prvClientSocketService.OnGetSettings += this.prvClientSocketService_OnGetSettings;
            this.prvClientSocketService.OnGetTransferTransaction += this.prvClientSocketService_OnGetTransferTransaction;
            this.prvClientSocketService.OnGetUsers += this.prvClientSocketService_OnGetUsers;
            this.prvClientSocketService.OnGetRelayDetailsById += this.PrvClientSocketService_OnGetRelayDetailsById;
            this.prvClientSocketService.OnGetAllRelayDetails += this.PrvClientSocketService_OnGetAllRelayDetails;
            this.prvClientSocketService.OnGetAllItemCards += this.PrvClientSocketService_OnGetAllItemCards;
            this.prvClientSocketService.OnGetItemCardsByRelayId += this.PrvClientSocketService_OnGetItemCardsByRelayId;
            this.prvClientSocketService.OnGetRelayInfoByDeviceType += this.PrvClientSocketService_OnGetRelayInfoByDeviceType;
            this.prvClientSocketService.OnGetItemCardsByItemId += this.PrvClientSocketService_OnGetItemCardsByItemId;
            this.prvClientSocketService.OnGetIncompleteTraffic += this.PrvClientSocketService_OnGetIncompleteTraffic;
            this.prvClientSocketService.OnGetBuffetItems += this.PrvClientSocketService_OnGetBuffetItems;
            this.prvClientSocketService.OnGetBuffetPurchaseTransactions += this.PrvClientSocketService_OnGetBuffetPurchaseTransactions;
            this.prvClientSocketService.OnGetPurchaseTransactionDetailsList += this.PrvClientSocketService_OnGetPurchaseTransactionDetailsList;
            this.prvClientSocketService.OnGetBuffetPurchaseTransactionsBySerialNumber += this.PrvClientSocketService_OnGetBuffetPurchaseTransactionsBySerialNumber;
            this.prvClientSocketService.OnRegisterExitTransaction += this.PrvClientSocketService_OnRegisterExitTransaction;
            
            this.prvClientSocketService.OnItemChangeStatus += this.prvClientSocketService_OnItemChangeStatus;

            this.prvClientSocketService.OnLogin += this.prvClientSocketService_OnLogin;
            this.prvClientSocketService.OnLogout += this.prvClientSocketService_OnLogout;

            this.prvClientSocketService.OnRefundCard += this.prvClientSocketService_OnRefundCard;

            this.prvClientSocketService.OnRemoveAccessTemplate += this.prvClientSocketService_OnRemoveAccessTemplate;
            this.prvClientSocketService.OnRemoveCard += this.prvClientSocketService_OnRemoveCard;
            this.prvClientSocketService.OnRemoveCustomer += this.prvClientSocketService_OnRemoveCustomer;
            this.prvClientSocketService.OnRemoveDevice += this.prvClientSocketService_OnRemoveDevice;
            this.prvClientSocketService.OnRemoveGroup += this.prvClientSocketService_OnRemoveGroup;
            this.prvClientSocketService.OnRemoveItem += this.prvClientSocketService_OnRemoveItem;
            this.prvClientSocketService.OnRemoveUser += this.prvClientSocketService_OnRemoveUser;
            this.prvClientSocketService.OnDeletePurchaseTransaction += this.PrvClientSocketService_OnDeletePurchaseTransaction;
            this.prvClientSocketService.OnDeleteBuffetItem += this.PrvClientSocketService_OnDeleteBuffetItem;

            this.prvClientSocketService.OnRevokeCreditExtention += this.prvClientSocketService_OnRevokeCreditExtention;
            this.prvClientSocketService.OnRevokeCreditTransfer += this.prvClientSocketService_OnRevokeCreditTransfer;
            this.prvClientSocketService.OnRevokeRefund += this.prvClientSocketService_OnRevokeRefund;
            this.prvClientSocketService.OnRevokeSettlement += this.prvClientSocketService_OnRevokeSettlement;


            this.prvClientSocketService.OnSetCardsGroup += this.prvClientSocketService_OnSetCardsGroup;
            this.prvClientSocketService.OnSetItemsGroup += this.prvClientSocketService_OnSetItemsGroup;
            this.prvClientSocketService.OnSetSettings += this.prvClientSocketService_OnSetSettings;
            this.prvClientSocketService.OnSetSettlement += this.prvClientSocketService_OnSetSettlement;

            this.prvClientSocketService.OnUserChangeStatus += this.prvClientSocketService_OnUserChangeStatus;
            this.prvClientSocketService.OnUserChangePassword += this.prvClientSocketService_OnUserChangePassword;
            this.prvClientSocketService.OnUserResetPassword += this.prvClientSocketService_OnUserResetPassword;
            this.prvClientSocketService.OnGetUserLastSettlement += this.prvClientSocketService_OnGetUserLastSettlement;

            this.prvClientSocketService.OnSetCallBack += this.prvClientSocketService_OnSetCallBack;

            // This handler is attached by its method group without the this. prefix, and it binds
            // the same way as the others.
            this.prvClientSocketService.OnGetAccesses += prvClientSocketService_OnGetAccesses;

            this.prvClientSocketService.OnGetDeviceCategories += this.prvClientSocketService_OnGetDeviceCategories;
            this.prvClientSocketService.OnGetDeviceTypes += this.prvClientSocketService_OnGetDeviceTypes;

            this.prvClientSocketService.OnCustomerChangeCard += this.prvClientSocketService_OnCustomerChangeCard;
            this.prvClientSocketService.OnCardChangeStatus += this.prvClientSocketService_OnCardChangeStatus;

            this.prvClientSocketService.OnUpdateUserCheckIn += this.prvClientSocketService_OnUpdateUserCheckIn;

            this.prvClientSocketService.OnCheckCreditTransfer += this.prvClientSocketService_OnCheckCreditTransfer;

            this.prvClientSocketService.OnGetLogs += this.prvClientSocketService_OnGetLogs;

            this.prvClientSocketService.OnRevokeItemTransaction += this.prvClientSocketService_OnRevokeItemTransaction;
            this.prvClientSocketService.OnGetLastItemTransaction += this.prvClientSocketService_OnGetLastItemTransaction;

            // The card and user reports, as 039's contract returns them, are .TransactionReports' and .AggregateReports'.
            this.prvClientSocketService.OnGetCardTransactionReport += (sender, e) => this.RunWithCheck(_ => this.OnGetCardTransactionReport(sender, e), e);
            // Unlike the neighbouring report events, this one is attached directly and not through
            // RunWithCheck.
            this.prvClientSocketService.OnGetCardTransactionDetailedReport += this.PrvClientSocketService_OnGetCardTransactionDetailedReport;
            // RunWithCheck is given a callback that takes one value. These two report handlers
            // ignore that value and pass sender and e on unchanged.
            this.prvClientSocketService.OnGetUserTransactionReport += (sender, e) => this.RunWithCheck(_ => this.OnGetUserTransactionReport(sender, e), e);
            this.prvClientSocketService.OnGetItemTransactionReport += this.prvClientSocketService_OnGetItemTransactionReport;
            this.prvClientSocketService.OnGetItemTransactionDetailedReport += this.PrvClientSocketService_OnGetItemTransactionDetailedReport;
            this.prvClientSocketService.OnGetBuffetItemTransactionReport += this.PrvClientSocketService_OnGetBuffetItemTransactionReport;

            // Here the value that RunWithCheck passes into the callback is forwarded as userID,
            // together with the event arguments.
            this.prvClientSocketService.OnGetCardTransactionAggregateReport += (sender, e) => this.RunWithCheck(userID => this.OnGetCardTransactionAggregateReport(userID, e), e);
            this.prvClientSocketService.OnGetUserTransactionAggregateReport += (sender, e) => this.RunWithCheck(userID => this.OnGetUserTransactionAggregateReport(userID, e), e);
            // The item aggregate report is attached directly and is not passed through
            // RunWithCheck.
            this.prvClientSocketService.OnGetItemTransactionAggregateReport += this.prvClientSocketService_OnGetItemTransactionAggregateReport;

            this.prvClientSocketService.OnChargeTransactionPrint += this.prvClientSocketService_OnChargeTransactionPrint;
            this.prvClientSocketService.OnTransferTransactionPrint += this.prvClientSocketService_OnTransferTransactionPrint;
            
            this.prvClientSocketService.OnCheckActivation += this.PrvClientSocketService_OnCheckActivation;
            this.prvClientSocketService.OnBuffetPurchaseTransactionPrint += this.PrvClientSocketService_OnBuffetPurchaseTransactionPrint;
            this.prvClientSocketService.OnCheckBuffetLicense += this.PrvClientSocketService_OnCheckBuffetLicense;

            try
            {
                // A failed Open is logged, and start-up still goes on to create the device plug-in
                // instances below.
                this.prvClientSocketService.Open();
            }
            catch (Exception e)
            {
                Program.Logger.AddLog("Starting service failed.", e, Solmevel.LoggingLevel.Information);
            }

            Program.Logger.AddLog("Starting Load Printer PlugIns...", Solmevel.LoggingLevel.Information);
            // The device table is read once and then filtered by category for each of the three
            // loops. This call sits outside any try, so a database error here leaves
            // PrepareService with an exception.
            ServiceDataSet.DeviceDataTable devices = new DeviceTableAdapter().GetDevices();

            // Printer devices are loaded whether or not the product is activated, and their number
            // is not capped.
            foreach (var device in devices.Where(n => n.DeviceCategoryID == PrinterCategoryID))
            {
                IPrinterPlugIn plugIn = null;
                try
                {
                    // An instance is created from the device's stored plug-in key. If that key is
                    // unknown to the factory, or the factory was not created, the device is logged
                    // and skipped.
                    plugIn = this.prvPrinterFactory.CreatePlugInInstance(device.PlugInKey);
                }
                catch (Exception ee)
                {
                    Program.Logger.AddLog("Loading Printer PlugIn: " + device.PlugInKey + " DeviceID: " + device.ID + " Failed.", ee, Solmevel.LoggingLevel.Information);
                }

                if (plugIn != null)
                {
                    // The device row's ID, IP and Port are copied onto the instance. Tag holds the
                    // device's IsLocalDevice flag.
                    plugIn.DeviceID = device.ID;
                    plugIn.IPAddress = device.IP;
                    plugIn.Port = device.Port;
                    plugIn.Tag = device.IsLocalDevice;

                    
                    plugIn.Message += this.P_Message;

                    // Dictionary.Add throws if this device ID is already present, and this line is
                    // outside any try block.
                    this.prvPrinterPlugInInstances.Add(device.ID, plugIn);
                }
            }

            // Relay devices are likewise loaded without an activation check or a count cap. Tag is
            // not set on them.
            foreach (var device in devices.Where(n => n.DeviceCategoryID == RelayCategoryID))
            {
                IRelayPlugIn plugIn = null;
                try
                {
                    plugIn = this.prvRelayFactory.CreatePlugInInstance(device.PlugInKey);
                }
                catch (Exception ee)
                {
                    Program.Logger.AddLog("Loading Relay PlugIn: " + device.PlugInKey + " DeviceID: " + device.ID + " Failed.", ee, Solmevel.LoggingLevel.Information);
                }

                if (plugIn != null)
                {
                    plugIn.DeviceID = device.ID;
                    plugIn.IPAddress = device.IP;
                    plugIn.Port = device.Port;
                    plugIn.Message += this.P_Message;

                    this.prvRelayPlugInInstances.Add(device.ID, plugIn);
                }
            }
            // Reader devices are loaded only when activation succeeded, which is also the only
            // case in which Program.Limitations holds "DeviceCount".
            if (!PrvProductIsNotActivated)
            {
                // Take keeps the first DeviceCount reader rows in table order. With 5 reader
                // devices and a DeviceCount of 3, only the first three are loaded; the other two
                // get no instance.
                foreach (var device in devices.Where(n => n.DeviceCategoryID == ReaderCategoryID).Take((int)Program.Limitations["DeviceCount"]))
                {
                    IReaderPlugIn plugIn = null;
                    try
                    {
                        plugIn = this.prvReaderFactory.CreatePlugInInstance(device.PlugInKey);
                    }
                    catch (Exception ee)
                    {
                        Program.Logger.AddLog("Loading Reader PlugIn: " + device.PlugInKey + " DeviceID: " + device.ID + " Failed.", ee, Solmevel.LoggingLevel.Information);
                    }

                    if (plugIn != null)
                    {
                        plugIn.DeviceID = device.ID;
                        plugIn.IPAddress = device.IP;
                        plugIn.Port = device.Port;
                        plugIn.Tag = device.IsLocalDevice;

                        // The connection-state, card and message handlers are attached, and the
                        // instance is stored in the dictionary, before Connect is called.
                        plugIn.ConnectionStateChanged += this.p_ConnectionStateChanged;
                        plugIn.OnCardDrown += this.p_OnCardDrown;
                        plugIn.Message += this.P_Message;

                        this.prvReaderPlugInInstances.Add(device.ID, plugIn);

                        try
                        {
                            // A failed Connect is only logged, and the instance stays in
                            // prvReaderPlugInInstances under its device ID.
                            plugIn.Connect();
                        }
                        catch (Exception ee)
                        {
                            Program.Logger.AddLog("Failed to connect to reader device ID " + device.ID, ee, Solmevel.LoggingLevel.Information);
                        }
                    }
                }
            }

            // Set only at the very end, so the early return after a failed client service
            // construction leaves this list unassigned by this method.
            prvApplicationCallbacks = new List<Callback>();
        }
        #endregion
    }
}
