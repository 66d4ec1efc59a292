/*
 * Starts the service. It checks activation, builds the device plugin and search engine factories,
 * and writes each permitted plugin's categories, device type and parameters to the database inside
 * one transaction per plugin. It then fills each search engine on a pool thread, maps devices to
 * application callbacks, and sets up group scheduling and an optional employee permission client.
 * Next it creates, configures and connects one plugin per active device. Last it reads the archive
 * and transfer template settings and starts two background threads and a one-shot timer. Most
 * steps sit in their own try block, so a failure is logged and later steps still run; only a
 * failure building the factories ends the method early.
 */
using Solmevel;
using static Solmevel.Extention;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Scheduling;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceProcess;
using System.Threading;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        private void PrepareService()
        {


            Program.Logger.AddLog("Start Checking Activation...", LoggingLevel.Normal);
            // Runs before anything else. The prvHasSerial and prvLimitation values that decide
            // which plugins load are read later in this method but never assigned here.
            CheckActivation();
            Program.Logger.AddLog("Start Thread ID: " + Thread.CurrentThread.ManagedThreadId, LoggingLevel.Normal);
            Program.Logger.AddLog("Starting Service...", LoggingLevel.Normal);
            Program.Logger.AddLog("Initializing PlugIn Factory...", LoggingLevel.Normal);
            // If either factory cannot be built, the method returns at once. The service is then
            // left with no plugins, devices, search engines, threads or timers.
            try
            {
                prvPlugInFactory = new DevicePlugInFactory(PlugInPath);
                // The Message, LoadValue and SaveValue handlers are attached before QueryPlugIns
                // and CreatePlugInInstance run, so events raised while plugins are discovered or
                // created are handled.
                prvPlugInFactory.Message += new EventHandler<Solmevel.PlugInManagement.MessageEventArgs>(prvPlugInFactory_Message);
                prvPlugInFactory.LoadValue += new EventHandler<Solmevel.PlugInManagement.LoadValueEventArgs>(prvPlugInFactory_LoadValue);
                prvPlugInFactory.SaveValue += new EventHandler<Solmevel.PlugInManagement.SaveValueEventArgs>(prvPlugInFactory_SaveValue);
                prvSearchEngineFactory = new SearchEngineFactory(SearchEnginePath);
            }
            catch (Exception error)
            {
                Program.Logger.AddLog("Initializing PlugIn Factory failed.", error, LoggingLevel.Error);
                return;
            }
            Program.Logger.AddLog("Done.", LoggingLevel.Normal);
            Program.Logger.AddLog("Querying PlugIns...", LoggingLevel.Normal);
            // Starts as an empty array so the later hidden-key checks still work, hiding nothing,
            // if the settings collection cannot be read.
            string[] hiddenPlugIns = new string[] { };
            try
            {
                hiddenPlugIns = new string[Properties.Settings.Default.HiddenPlugIns.Count];
                Properties.Settings.Default.HiddenPlugIns.CopyTo(hiddenPlugIns, 0);
                foreach (var item in hiddenPlugIns)
                {
                    Program.Logger.AddLog("HiddenPlugIns: " + item, LoggingLevel.Details);
                }
            }
            catch (Exception error)
            {
                Program.Logger.AddLog("HiddenPlugIns", error, LoggingLevel.Error);
            }
            try
            {
                // Discovery must run before GetPlugIns, which returns the keys used for the
                // database sync below. An exception from either call, or from the cleanup calls,
                // goes to the outer catch and skips the rest of the sync, but the method goes on.
                prvPlugInFactory.QueryPlugIns();
                ICollection<string> plugInNames = prvPlugInFactory.GetPlugIns();
                prvPlugInAttributes = new Dictionary<string, List<CategoryDevice>>();

                DeviceTypeTableAdapter deviceTypeTableAdapter = new DeviceTypeTableAdapter();
                PlugInParameterTableAdapter plugInParameterTableAdapter = new PlugInParameterTableAdapter();
                DeviceParameterTableAdapter deviceParameterTableAdapter = new DeviceParameterTableAdapter();
                CategoryTableAdapter categoryTableAdapter = new CategoryTableAdapter();
                // These cleanup calls run once, before the loop, on the adapters' own connections
                // and outside the per-plugin transactions.
                plugInParameterTableAdapter.ClearUselessPlugInParameters();
                deviceTypeTableAdapter.ClearUselessDevieTypes();
                foreach (string plugInKey in plugInNames)
                {
                    IDevicePlugIn plugIn = null;
                    try
                    {
                        // A plugin that cannot be created is logged and skipped, so one bad plugin
                        // does not stop the others from being synced.
                        plugIn = prvPlugInFactory.CreatePlugInInstance(plugInKey);
                    }
                    catch (Exception error)
                    {
                        Program.Logger.AddLog("Loading PlugIn: " + plugInKey + " Failed.", error, LoggingLevel.Error);
                        continue;
                    }
                    // Without a serial, a plugin is kept only if its full type name is listed in
                    // NotHasSerialPluginHide. With a serial, it is kept only if prvLimitation has
                    // an entry for the category that GetPluginLimitition returns for its type.
                    if (!prvHasSerial)
                    {
                        string plgiName = plugIn.GetType().ToString();
                        if (!NotHasSerialPluginHide.Any(s => s == plgiName))
                        {
                            plugIn = null;
                            Program.Logger.AddLog(plgiName + " not loaded due because serial not found.", LoggingLevel.Details);
                        }
                    }
                    else
                    {
                        if (!prvLimitation.ContainsKey(GetPluginLimitition(plugIn.GetType())))
                        {
                            Program.Logger.AddLog(plugIn.GetType().ToString() + " not loaded due because serial is Limit.", LoggingLevel.Details);
                            plugIn = null;
                        }
                    }
                    if (plugIn != null)
                    {
                        // Hidden keys are matched ignoring case and surrounding spaces, so a
                        // setting of " DoorKey " hides a plugin whose key is "doorkey".
                        if (hiddenPlugIns.Any(s => s.Trim().ToLower() == plugIn.PlugInKey.Trim().ToLower()))
                        {
                            Program.Logger.AddLog(plugIn.PlugInKey + " has been hidden by administrator.", LoggingLevel.Details);
                            plugIn = null;
                        }
                    }
                    if (plugIn != null)
                    {

                        // The key is recorded before the category check, so a plugin that reports
                        // no categories is still listed in prvLicensePlugInsKeys but gets no entry
                        // in prvPlugInAttributes and no database rows.
                        prvLicensePlugInsKeys.Add(plugInKey);
                        var cateoties = plugIn.GetCategoty();
                        if (cateoties.Length == 0)
                        {
                            Program.Logger.AddLog(plugIn.PlugInKey + " not loaded because DeviceCategoryAttrebute not set in Pulgin.", LoggingLevel.Details);
                            continue;
                        }
                        prvPlugInAttributes.Add(plugInKey, cateoties.ToList());
                        // The device type adapter's connection is shared with the other three
                        // adapters. If it cannot be opened, the error is logged and this plugin's
                        // rows are left as they are.
                        System.Data.SqlClient.SqlConnection conn = deviceTypeTableAdapter.Connection;
                        try
                        {
                            conn.Open();
                        }
                        catch (Exception error)
                        {
                            Program.Logger.AddLog("Connot open connection", error, LoggingLevel.Error);
                        }
                        if (conn.State == System.Data.ConnectionState.Open)
                        {
                            // All four adapters are given the same connection and transaction, so
                            // the category, device type and parameter changes for one plugin
                            // commit together or roll back together.
                            System.Data.SqlClient.SqlTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);

                            deviceTypeTableAdapter.Transaction = transaction;
                            plugInParameterTableAdapter.Connection = conn;
                            plugInParameterTableAdapter.Transaction = transaction;
                            deviceParameterTableAdapter.Connection = conn;
                            deviceParameterTableAdapter.Transaction = transaction;
                            categoryTableAdapter.Connection = conn;
                            categoryTableAdapter.Transaction = transaction;
                            try
                            {
                                // FirstOrDefault gives null when the plugin key has no device type
                                // row yet, which selects the insert branch below.
                                var deviceType = deviceTypeTableAdapter.GetDeviceTypeByPlugInKey(plugInKey).FirstOrDefault();
                                ParameterInfo[] parameters = plugIn.GetParameterNames();
                                foreach (CategoryDevice item in cateoties)
                                {
                                    // Upsert per category: a count above zero updates the
                                    // description, and otherwise a new row is inserted with the
                                    // plugin's ID.
                                    if (Convert.ToInt32(categoryTableAdapter.IsCategoryExist(item.ID)) > 0)
                                    {
                                        categoryTableAdapter.UpdateCategory(item.Description, item.ID);
                                    }
                                    else
                                    {
                                        categoryTableAdapter.InsertCategory(item.ID, item.Description);
                                    }
                                }

                                if (deviceType == null)
                                {
                                    // The insert's scalar result is used as the new device type
                                    // ID, and every parameter the plugin reports is then stored
                                    // under it with its default value.
                                    int lastDeviceTypeID = Convert.ToInt32(deviceTypeTableAdapter.InsertDeviceType(plugIn.Description, plugInKey));
                                    foreach (ParameterInfo item in parameters)
                                    {
                                        plugInParameterTableAdapter.InsertPlugInParameter(lastDeviceTypeID, item.Key, item.Description, item.DefaultValue);
                                    }
                                }
                                else
                                {
                                    deviceTypeTableAdapter.UpdateDeviceType(plugIn.Description, plugInKey, deviceType.ID);
                                    // The stored parameter rows are loaded once into memory. The
                                    // three joins below compare this snapshot with the plugin's
                                    // list by Key, so deletions made in the first loop do not
                                    // change what the other two loops see.
                                    ServiceDataSet.PlugInParameterDataTable plugInParameterDataTable = plugInParameterTableAdapter.GetDeviceTypePlugInParameters(deviceType.ID);
                                    // Stored keys that the plugin no longer reports are removed,
                                    // their device parameter values first and then the parameter
                                    // row. Example: stored A and B against reported B and C
                                    // deletes A, updates B, and inserts C.
                                    foreach (var item in plugInParameterDataTable.GroupJoin(parameters, (n => n.Key), (n => n.Key), (a, b) => new { ID = a.ID, Count = b.Count() }).Where(n => n.Count == 0))
                                    {
                                        deviceParameterTableAdapter.DeleteByParameterID(item.ID);
                                        plugInParameterTableAdapter.DeleteByParameterIDDeviceTypeID(item.ID, deviceType.ID);
                                    }
                                    // Keys present on both sides keep their stored ID and take the
                                    // plugin's current description and default value.
                                    foreach (var item in plugInParameterDataTable.Join(parameters, (n => n.Key), (n => n.Key), (a, b) => new { ID = a.ID, Description = b.Description, DefaultValue = b.DefaultValue }).ToList())
                                    {
                                        plugInParameterTableAdapter.UpdatePlugInParameter(item.Description, item.DefaultValue, item.ID);
                                    }
                                    // Reported keys with no stored row are inserted under the
                                    // existing device type ID.
                                    foreach (var item in parameters.GroupJoin(plugInParameterDataTable, (n => n.Key), (n => n.Key), (a, b) => new { Key = a.Key, Description = a.Description, DefaultValue = a.DefaultValue, Count = b.Count() }).Where(n => n.Count == 0))
                                    {
                                        plugInParameterTableAdapter.InsertPlugInParameter(deviceType.ID, item.Key, item.Description, item.DefaultValue);
                                    }
                                }
                                transaction.Commit();
                                Program.Logger.AddLog("Added PlugIn. Key: " + plugInKey, LoggingLevel.Details);
                            }
                            catch (Exception error)
                            {
                                // Any database error rolls back this plugin's changes only. The
                                // loop then moves to the next plugin, and finally closes the
                                // connection so it can be opened again for that plugin.
                                transaction.Rollback();
                                Program.Logger.AddLog("Add PlugIns Database Error", error, LoggingLevel.Error);

                            }
                            finally
                            {
                                conn.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                Program.Logger.AddLog("Query PlugIns Faild.", error, LoggingLevel.Error);
            }
            Program.Logger.AddLog("Querying PlugIns SearchEngine...", LoggingLevel.Normal);

            try
            {
                // An exception from discovery or from creating one engine goes to the outer catch
                // and stops adding the engines after it.
                prvSearchEngineFactory.QueryPlugIns();
                var searchEngines = prvSearchEngineFactory.GetPlugIns();
                foreach (var searchEngineName in searchEngines)
                {
                    {
                        ISearchEngine searchEngine = prvSearchEngineFactory.CreatePlugInInstance(searchEngineName);
                        // Identification data loads on a pool thread, while the engine is added to
                        // prvSearchEnginePlugIn straight away. The engine can therefore be in the
                        // list before its data is fully added. The lambda uses the engine and name
                        // variables of its own iteration.
                        ThreadPool.QueueUserWorkItem((n) =>
                        {
                            ServiceDataSetTableAdapters.IdentificationInfoTableAdapter identificationInfoTableAdapter = new ServiceDataSetTableAdapters.IdentificationInfoTableAdapter();
                            ServiceDataSet.IdentificationInfoDataTable dt = null;
                            try
                            {
                                // Rows are chosen by the engine's supported identification type,
                                // cast to byte, and its category ID. If the query fails, dt stays
                                // null and the engine gets no data.
                                dt = identificationInfoTableAdapter.GetEmployeeIdentificationInfosByCategory((byte)searchEngine.SupportedIdentificationType, searchEngine.SupportedCategoryID);
                            }
                            catch (Exception error)
                            {
                                Program.Logger.AddLog("unable fatch Data (GetEmployeeIdentificationInfosByCategory) For Fast Search " + searchEngineName, error, LoggingLevel.Error);
                            }
                            if (dt != null)
                            {
                                dt.ForEach(s =>
                                {
                                    try
                                    {
                                        // A row that the engine rejects is logged with its
                                        // employee ID and skipped, and the remaining rows are
                                        // still added.
                                        searchEngine.AddIdentificationInfo(s.Data, s.EmployeeID);
                                    }
                                    catch (Exception error)
                                    {

                                        Program.Logger.AddLog(string.Format("Query PlugIns SearchEngine {0}", s.EmployeeID), error, LoggingLevel.Error);
                                    }
                                });
                            }
                        });
                        prvSearchEnginePlugIn.Add(searchEngine);
                    }
                }
            }
            catch (Exception error)
            {
                Program.Logger.AddLog("Query PlugIns SearchEngine", error, LoggingLevel.Error);
            }
            Program.Logger.AddLog(" Done Querying PlugIns SearchEngine...", LoggingLevel.Normal);
            Program.Logger.AddLog("Loading applications...", LoggingLevel.Normal);
            try
            {
                // The map is built fresh here, keyed by device ID. Each value is the list of
                // callbacks to notify for that device.
                prvApplicationCallbacks = new Dictionary<int, List<ApplicationCallbackEx>>();
                ServiceDataSetTableAdapters.ApplicationTableAdapter applicationTableAdapter = new ServiceDataSetTableAdapters.ApplicationTableAdapter();
                ServiceDataSet.ApplicationDataTable applications = applicationTableAdapter.GetApplications();

                // ToDictionary throws on a repeated application ID. A missing description becomes
                // null instead of throwing on the null check.
                Dictionary<int, CallbackInfo> callbackInfos = applications.Select(n => new CallbackInfo()
                {
                    Address = n.Address,
                    ApplicationID = n.ID,
                    HttpApi = n.HttpApi,
                    Description = n.IsDescriptionNull() ? null : n.Description,
                    Status = n.Status
                }).ToDictionary(n => n.ApplicationID);
                Dictionary<int, IApplicationCallback> callbacks = new Dictionary<int, IApplicationCallback>();
                ServiceDataSetTableAdapters.DeviceApplicationTableAdapter deviceApplicationTableAdapter = new ServiceDataSetTableAdapters.DeviceApplicationTableAdapter();
                ServiceDataSet.DeviceApplicationDataTable deviceApplicationDataTable = deviceApplicationTableAdapter.GetActiveDevicesApplications();
                // Groups active device-application links by application, so one callback object is
                // built per application.
                var query = deviceApplicationDataTable.GroupBy(n => n.ApplicationID);
                
                foreach (var grp in query)
                {

                    // If a link names an application ID missing from callbackInfos, the indexer
                    // throws. The catch then ends loading, and the devices not yet reached get no
                    // callbacks. Applications whose Status is false are skipped.
                    if (callbackInfos[grp.Key].Status)
                    {
                        // The same instance is shared by every device of this application.
                        // Example: application 5 linked to devices 1 and 2 puts one shared object
                        // in both devices' lists.
                        ApplicationCallbackEx oApplicationCallback = new ApplicationCallbackEx(callbackInfos[grp.Key].Address, callbackInfos[grp.Key].HttpApi);
                        foreach (ServiceDataSet.DeviceApplicationRow item in grp)
                        {
                            if (prvApplicationCallbacks.ContainsKey(item.DeviceID))
                            {
                                prvApplicationCallbacks[item.DeviceID].Add(oApplicationCallback);
                            }
                            else
                            {
                                prvApplicationCallbacks.Add(item.DeviceID, new List<ApplicationCallbackEx> { oApplicationCallback });
                            }


                        }
                    }
                }
            }
            catch (Exception error)
            {
                Program.Logger.AddLog("Failed to loading applications", error, LoggingLevel.Error);
            }
            try
            {
                Program.Logger.AddLog("Starting group scheduling...", LoggingLevel.Error);
                var groups = new GroupTableAdapter().GetGroups();
                // Each group row becomes a Group. A null ParentID becomes a null int?, and null
                // scheduling data leaves Scheduling null instead of deserializing it.
                List<Group> scGroups = groups.Select(n =>
                {
                    return new Group()
                    {
                        ID = n.ID,
                        Name = n.Name,
                        ParentID = n.IsParentIDNull() ? default(int?) : n.ParentID,
                        Scheduling = n.IsSchedulingDataNull() ? null : ClientSocket.Scheduling.Deserialize(n.SchedulingData),
                    };

                }).ToList();
                prvSchedulingCalculation = new SchedulingCalculation();
                // Four seconds is set before Initialize, and the handler is attached after
                // Initialize succeeds. If deserializing or Initialize throws, no handler is
                // attached.
                prvSchedulingCalculation.MaxDelayTime = new TimeSpan(0, 0, 4);
                prvSchedulingCalculation.Initialize(scGroups);
                prvSchedulingCalculation.SchedulingEvent += PrvSchedulingCalculation_SchedulingEvent;
            }
            catch (Exception error)
            {
                Program.Logger.AddLog("Group scheduling failed.", error, LoggingLevel.Normal);
            }

            try
            {
                // The whitespace check already rejects empty strings. With no usable address,
                // prvServerEmployeePermission is not assigned here.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.EmployeePermissionServerAddress)
                    && !string.IsNullOrWhiteSpace(Properties.Settings.Default.EmployeePermissionServerAddress))
                {
                    Program.Logger.AddLog("Create Client From Identification Employee", LoggingLevel.Normal);
                    prvServerEmployeePermission = new ApplicationCallbackEx(Properties.Settings.Default.EmployeePermissionServerAddress, false);
                }

            }
            catch (Exception error)
            {
                Program.Logger.AddLog("Failed to Create Client Identification Employee", error, LoggingLevel.Error);
            }

            Program.Logger.AddLog("Starting Load PlugIns...", LoggingLevel.Error);
            // These queries run outside any try block, so a database error here leaves
            // PrepareService by throwing.
            ServiceDataSetTableAdapters.DeviceExtraTableAdapter deviceTableAdapter = new ServiceDataSetTableAdapters.DeviceExtraTableAdapter();
            ServiceDataSet.DeviceExtraDataTable deviceExtraDataTable = deviceTableAdapter.GetActiveDevices();
            ServiceDataSetTableAdapters.DeviceParameterExtraTableAdapter deviceParameterExtraTableAdapter = new ServiceDataSetTableAdapters.DeviceParameterExtraTableAdapter();
            // Counts down from the number of active devices, so the log shows how many devices
            // remain after the current one.
            int devicecount = deviceExtraDataTable.Count;
            try
            {

                foreach (ServiceDataSet.DeviceExtraRow item in deviceExtraDataTable)
                {
                    devicecount -= 1;

                    Program.Logger.AddLog("Device Create --- Device Count : (" + devicecount + ") END", LoggingLevel.Details);
                    IDevicePlugIn plugIn = null;
                    string timeZone = null;
                    try
                    {
                        plugIn = prvPlugInFactory.CreatePlugInInstance(item.PlugInKey);

                        // Uses the same serial and limitation filter as the sync above, plus a
                        // count limit for devices.
                        if (!prvHasSerial)
                        {
                            string plgiName = plugIn.GetType().ToString();
                            if (!NotHasSerialPluginHide.Any(k => plgiName == k))
                            {
                                plugIn = null;

                                Program.Logger.AddLog("Loading PlugIn " + item.PlugInKey + " failed due to serial not found", LoggingLevel.Details);
                            }
                        }
                        else
                        {
                            short limitCategory = GetPluginLimitition(plugIn.GetType());
                            if (!prvLimitation.ContainsKey(limitCategory))
                            {
                                Program.Logger.AddLog(plugIn.GetType().ToString() + " not loaded due because serial is Limit.", LoggingLevel.Details);
                                plugIn = null;
                            }
                            else
                            {
                                var plgLimit = prvLimitation[limitCategory];
                                // Counts loaded instances whose runtime type is this plugin's type
                                // or derives from it. Example: with a limit of 2 and two such
                                // devices already loaded, a third is dropped. Instances are added
                                // only further down, so the order of the device rows decides which
                                // devices go past the limit.
                                int limitCount = prvPlugInInstances.Count(n => plugIn.GetType().IsAssignableFrom(n.Key.GetType()));
                                if (limitCount >= plgLimit)
                                {
                                    Program.Logger.AddLog(plugIn.GetType().ToString() + "not loaded due because serial is Limit Count.", LoggingLevel.Details);
                                    plugIn = null;
                                }
                            }

                        }
                    }
                    catch (Exception error)
                    {
                        // A failure here is logged at Normal level and leaves plugIn null if
                        // creation itself failed, so that device is skipped.
                        Program.Logger.AddLog("Loading PlugIn: " + item.PlugInKey + " DeviceID: " + item.ID + " Failed.", error, LoggingLevel.Normal);
                    }
                    if (plugIn != null)
                    {
                        if (hiddenPlugIns.Any(s => s.Trim().ToLower() == plugIn.PlugInKey.Trim().ToLower()))
                        {
                            Program.Logger.AddLog(plugIn.PlugInKey + " has been hidden by administrator.", LoggingLevel.Details);
                            plugIn = null;
                        }
                    }
                    if (plugIn != null)
                    {
                        DeviceProfile deviceProfile;
                        try
                        {
                            // The scalar result is taken as a string. A null result, or a value
                            // that is not a string such as DBNull, leaves timeZone null, and a
                            // query error is only logged.
                            var timeZoneData = deviceTableAdapter.GetDeviceTimeZone(item.ID);
                            if (timeZoneData != null)
                            {
                                timeZone = timeZoneData as string;
                            }
                        }
                        catch (Exception error)
                        {

                            Program.Logger.AddLog("Get TimeZone From DataBase.", error, LoggingLevel.Error);
                        }

                        // Each stored parameter is applied through IAdvancedPlugIn. A failed cast
                        // or a rejected value is logged for that key only, and the next key is
                        // still applied.
                        foreach (ServiceDataSet.DeviceParameterExtraRow row in deviceParameterExtraTableAdapter.GetDeviceParameters(item.ID))
                        {
                            try
                            {
                                ((IAdvancedPlugIn)plugIn).SetParameterVaue(row.Key, row.Value);

                            }
                            catch (Exception error)
                            {

                                Program.Logger.AddLog("Setting Parameter '" + row.Key + "' value failed.", error, LoggingLevel.Error);
                            }
                        }

                        ((IRemoteDevicePlugIn)plugIn).ConnectionStateChanged += p_ConnectionStateChanged;
                        // The connection state handler is attached through IRemoteDevicePlugIn
                        // outside any inner try. A plugin without that interface throws to the
                        // outer catch, which stops loading all devices after it. The other
                        // handlers are attached before Connect so events raised during connecting
                        // are caught.
                        plugIn.TrafficReceived += PluginEvent_TrafficReceived;
                        plugIn.IdentificationRequest += PlugIn_IdentificationRequest;
                        plugIn.VerifyRequest += PlugIn_VerifyRequest;
                        plugIn.UserAuthenticationRequest += PlugIn_UserAuthenticationRequest;
                        plugIn.AdminRequest += PlugIn_AdminRequest;

                        // Real-time traffic and periodic time updates come from the device row,
                        // and Tag holds the device name.
                        plugIn.RealTimeTraffic = item.RealTimeTraffic;
                        plugIn.UpdatedDeviceTimePeriodically = item.UpdatedDeviceTimePeriodically;
                        plugIn.Tag = item.Name;
                        // The instance is registered before the next device row is read, which is
                        // what lets the limit count above include it.
                        prvPlugInInstances.Add(plugIn, item.ID);

                        // The profile is stored under the device ID. A null custom ID becomes a
                        // null int?.
                        prvPlugIns.Add(item.ID, deviceProfile = new DeviceProfile(item.DeviceTypeID,  item.PlugInKey, plugIn)
                        {
                            DeviceName = item.Name,
                            DeviceCustomID = item.IsDeviceCustomIDNull() ? default(int?) : item.DeviceCustomID,
                        });
                        Program.Logger.AddLog("Device " + plugIn.UniqueKey + " Connecting --- Device Count : (" + devicecount + ")", LoggingLevel.Details);
                        // A failed connect is logged. The plugin stays registered and its handlers
                        // stay attached.
                        try
                        {
                            ((IRemoteDevicePlugIn)plugIn).Connect();
                        }
                        catch (Exception error)
                        {
                            Program.Logger.AddLog("Failed to connect to device ID " + item.ID, error, LoggingLevel.Error);
                        }
                    }
                    Program.Logger.AddLog("Device Connecting --- Device Count : (" + devicecount + ") END", LoggingLevel.Details);
                }
            }

            catch (System.Exception error)
            {
                Program.Logger.AddLog("Create Device", error, LoggingLevel.Error);

            }


            SettingsTableAdapter settingsTableAdapter = new SettingsTableAdapter();
            try
            {
                bool isActiveArchiveTrafficLog = false;
                // A missing setting row or empty value leaves archiving off. bool.Parse accepts
                // only "true" or "false", ignoring case, and other text throws into the catch
                // below.
                var result = settingsTableAdapter.GetSetting("IsActiveArchiveTrafficLog").FirstOrDefault()?.Value;
                if (!string.IsNullOrEmpty(result))
                {
                    isActiveArchiveTrafficLog = bool.Parse(result);
                }
                if (isActiveArchiveTrafficLog)
                {
                    // Created without a due time, then set to fire once after one hour with no
                    // period.
                    prvArchiveTrafficLogTimer = new Timer(ArchiveTrafficLog);
                    prvArchiveTrafficLogTimer.Change(new TimeSpan(1, 0, 0), Timeout.InfiniteTimeSpan);

                }
            }
            catch (Exception error)
            {

                Program.Logger.AddLog("SetToTablesLogs", error, LoggingLevel.Error);
            }






            try
            {

                // The setting holds a base64 string that is deserialized through
                // TransferTemplateBinder. Only enabled templates are kept.
                var result = settingsTableAdapter.GetSetting("TransferTemplates").FirstOrDefault()?.Value;
                if (!string.IsNullOrEmpty(result))
                {
                    BinaryFormatter bs = new BinaryFormatter();
                    bs.Binder = new TransferTemplateBinder();
                    using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(result)))
                    {
                        // If the result is not a List<TransfferTemplate>, the as-cast gives null,
                        // and the Where call throws into the catch. prvTransferTemplates is then
                        // not assigned here.
                        List<TransfferTemplate> transfferTemplates = bs.Deserialize(ms) as List<TransfferTemplate>;
                        prvTransferTemplates = transfferTemplates.Where(n => n.IsEnable).ToList();
                    }


                }
            }
            catch (Exception error)
            {

                Program.Logger.AddLog("SetToTablesLogs", error, LoggingLevel.Error);
            }



            // Both workers are background threads, so they do not keep the process alive once the
            // service's foreground threads end. They start only after the devices and templates
            // above are prepared.
            prvThreadTransferTrafficLog = new Thread(TransfferTrafficLogThreadTarget);
            prvThreadTransferTrafficLog.IsBackground = true;
            prvThreadTransferTrafficLog.Start();
            prvThreadInsertTrafficLog = new Thread(InsertTrafficLogThreadTarget);
            prvThreadInsertTrafficLog.IsBackground = true;
            prvThreadInsertTrafficLog.Start();

            // Fires CheckTimeIni once after 20000 ms, which is 20 seconds. A period of -1 disables
            // repeating.
            prvCheckTimeIni = new Timer(CheckTimeIni, null, 20000, -1);
        }
    }
}
