/*
 * Turns each backup, traffic-log, setting and employee call on the IClientSocket contract into an
 * event that host code handles. Each explicit interface method reads one private delegate field
 * and wraps its arguments in an event-args object, usually along with the executing method and the
 * caller's token. It raises the event and then copies the handler's ReturnValue and any output
 * properties back to the caller. The public event accessors add and remove handlers on those same
 * fields, so a handler must be attached before a call arrives for that call to be served. When no
 * handler is attached, a method returns Result.NotSupported and sets its out parameters to null or
 * neutral defaults.
 */
using Solmevel.ServiceModel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace Minolin.DeviceConsole.Service
{
    public partial class ClientSocketService : SoapRestService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        #region Event

        /// <summary>
        /// Like each accessor in this region, this one adds or removes the handler directly on the
        /// private delegate field that the matching interface method reads; ChangeStatusCallback
        /// raises this one. Combined delegates are multicast, so two subscribers both run, in the
        /// order they were added, on the same args object, and the caller receives whatever
        /// ReturnValue the last one left there.
        /// </summary>
        public event EventHandler<OnChangeStatusCallbackEventArgs> OnChangeStatusCallback
        {
            add { prvOnChangeStatusCallback += value; }
            remove { prvOnChangeStatusCallback -= value; }
        }

        /// <summary>
        /// GetBackups raises this event and reads FileNames and ReturnValue off the args only after
        /// every subscriber has returned.
        /// </summary>
        public event EventHandler<OnGetBackupsEventArgs> OnGetBackups
        {
            add { prvOnGetBackups += value; }
            remove { prvOnGetBackups -= value; }
        }

        /// <summary>
        /// Uses the plain ServiceHostOperationEventArgs, which OnRestartService also uses, because
        /// GetInternalBackup passes only the token and the current method, with no file name or
        /// other input.
        /// </summary>
        public event EventHandler<ServiceHostOperationEventArgs> OnGetInternalBackup
        {
            add { prvOnGetInternalBackup += value; }
            remove { prvOnGetInternalBackup -= value; }
        }

        /// <summary>
        /// GetBackup passes no file name to this event, while OnGetBackupBinary below receives one;
        /// both hand the bytes back through the args' Backup property.
        /// </summary>
        public event EventHandler<OnGetBackupEventArgs> OnGetBackup
        {
            add { prvOnGetBackup += value; }
            remove { prvOnGetBackup -= value; }
        }

        public event EventHandler<OnGetBackupBinaryEventArgs> OnGetBackupBinary
        {
            add { prvOnGetBackupBinary += value; }
            remove { prvOnGetBackupBinary -= value; }
        }

        /// <summary>
        /// RemoveBackup passes the file name to this event exactly as the caller sent it; this
        /// class does not check or normalise it.
        /// </summary>
        public event EventHandler<OnRemoveBackupEventArgs> OnRemoveBackup
        {
            add { prvOnRemoveBackup += value; }
            remove { prvOnRemoveBackup -= value; }
        }

        /// <summary>
        /// Raised by RestoreBackup with the caller's file name; the Result a handler sets on the
        /// args is the only feedback the caller gets.
        /// </summary>
        public event EventHandler<OnRestoreBackupEventArgs> OnRestoreBackup
        {
            add { prvOnRestoreBackup += value; }
            remove { prvOnRestoreBackup -= value; }
        }

        /// <summary>
        /// Carries the full filter set and page number of GetTrafficLogs; a handler reports back
        /// three values (the page of logs, the total count and the last-page flag).
        /// </summary>
        public event EventHandler<OnGetTrafficLogsEventArgs> OnGetTrafficLogs
        {
            add { prvOnGetTrafficLogs += value; }
            remove { prvOnGetTrafficLogs -= value; }
        }

        /// <summary>
        /// RemoveTrafficLogs gets the same nullable filters as the log query, but no page number
        /// and no onlyNonTransferredTraffic flag.
        /// </summary>
        public event EventHandler<OnRemoveTrafficLogsEventArgs> OnRemoveTrafficLogs
        {
            add { prvOnRemoveTrafficLogs += value; }
            remove { prvOnRemoveTrafficLogs -= value; }
        }

        /// <summary>
        /// ClearLogs takes a plain int device ID rather than a nullable one, so each raise of this
        /// event names exactly one device.
        /// </summary>
        public event EventHandler<OnClearLogsEventArgs> OnClearLogs
        {
            add { prvOnClearLogs += value; }
            remove { prvOnClearLogs -= value; }
        }

        /// <summary>
        /// The command name and its input string are forwarded without interpretation; a handler
        /// returns its text through the args' OutputDate property.
        /// </summary>
        public event EventHandler<OnExecuteDeviceExtraCommandsEventArgs> OnExecuteDeviceExtraCommands
        {
            add { prvOnExecuteDeviceExtraCommands += value; }
            remove { prvOnExecuteDeviceExtraCommands -= value; }
        }

        public event EventHandler<OnGetTrafficTypeMappingEventArgs> OnGetTrafficTypeMapping
        {
            add { prvOnGetTrafficTypeMapping += value; }
            remove { prvOnGetTrafficTypeMapping -= value; }
        }

        /// <summary>
        /// SetTrafficTypeMapping raises this event with both the original and the new mapping lists
        /// for one device type.
        /// </summary>
        public event EventHandler<OnSetTrafficTypeMappingEventArgs> OnSetTrafficTypeMapping
        {
            add { prvOnSetTrafficTypeMapping += value; }
            remove { prvOnSetTrafficTypeMapping -= value; }
        }

        public event EventHandler<OnGetGeneralSettingEventArgs> OnGetGeneralSetting
        {
            add { prvOnGetGeneralSetting += value; }
            remove { prvOnGetGeneralSetting -= value; }
        }

        public event EventHandler<OnSetGeneralSettingEventArgs> OnSetGeneralSetting
        {
            add { prvOnSetGeneralSetting += value; }
            remove { prvOnSetGeneralSetting -= value; }
        }

        public event EventHandler<OnGetSupportedIdentificationTypesEventArgs> OnGetSupportedIdentificationTypes
        {
            add { prvOnGetSupportedIdentificationTypes += value; }
            remove { prvOnGetSupportedIdentificationTypes -= value; }
        }

        public event EventHandler<OnGetCustomTrafficTypesEventArgs> OnGetCustomTrafficTypes
        {
            add { prvOnGetCustomTrafficTypes += value; }
            remove { prvOnGetCustomTrafficTypes -= value; }
        }

        public event EventHandler<OnGetSupportedStandardTrafficTypesEventArgs> OnGetSupportedStandardTrafficTypes
        {
            add { prvOnGetSupportedStandardTrafficTypes += value; }
            remove { prvOnGetSupportedStandardTrafficTypes -= value; }
        }

        /// <summary>
        /// Shares ServiceHostOperationEventArgs with OnGetInternalBackup; the MethodBase carried in
        /// the args is the only value that differs between the two raises.
        /// </summary>
        public event EventHandler<ServiceHostOperationEventArgs> OnRestartService
        {
            add { prvOnRestartService += value; }
            remove { prvOnRestartService -= value; }
        }

        /// <summary>
        /// Unlike every other event here, its args are built from the user name and password alone,
        /// with no token and no method info; a handler hands a token back by setting Token.
        /// </summary>
        public event EventHandler<OnEmployeeAuthenticationEventArgs> OnEmployeeAuthentication
        {
            add { prvOnEmployeeAuthentication += value; }
            remove { prvOnEmployeeAuthentication -= value; }
        }

        public event EventHandler<OnGetEmployeeAuthenticationInfoEventArgs> OnGetEmployeeAuthenticationInfo
        {
            add { prvOnGetEmployeeAuthenticationInfo += value; }
            remove { prvOnGetEmployeeAuthenticationInfo -= value; }
        }

        public event EventHandler<OnSetEmployeeAuthenticationInfoEventArgs> OnSetEmployeeAuthenticationInfo
        {
            add { prvOnSetEmployeeAuthenticationInfo += value; }
            remove { prvOnSetEmployeeAuthenticationInfo -= value; }
        }

        public event EventHandler<OnRemoveEmployeeAuthenticationInfoEventArgs> OnRemoveEmployeeAuthenticationInfo
        {
            add { prvOnRemoveEmployeeAuthenticationInfo += value; }
            remove { prvOnRemoveEmployeeAuthenticationInfo -= value; }
        }

        public event EventHandler<OnUnlockEmployeeEventArgs> OnUnlockEmployee
        {
            add { prvOnUnlockEmployee += value; }
            remove { prvOnUnlockEmployee -= value; }
        }

        public event EventHandler<OnSendCardPatternEventArgs> OnSendCardPattern
        {
            add { prvOnSendCardPattern += value; }
            remove { prvOnSendCardPattern -= value; }
        }

        /// <summary>
        /// ConvertFileTraffic raises this with the file bytes, both part numbers and the device ID;
        /// the handler supplies the converted traffic list.
        /// </summary>
        public event EventHandler<OnConvertFileTrafficEventArgs> OnConvertFileTraffic
        {
            add { prvOnConvertFileTraffic += value; }
            remove { prvOnConvertFileTraffic -= value; }
        }

        public event EventHandler<OnImportTrafficsEventArgs> OnImportTraffics
        {
            add { prvOnImportTraffics += value; }
            remove { prvOnImportTraffics -= value; }
        }

        /// <summary>
        /// Raised by RetransferTraffics; the event and its field spell the word ReTransfer, while
        /// the interface method and the args type spell it Retransfer.
        /// </summary>
        public event EventHandler<OnRetransferTrafficsEventArgs> OnReTransferTraffics
        {
            add { prvOnReTransferTraffics += value; }
            remove { prvOnReTransferTraffics -= value; }
        }

        #endregion Event

        #region CallBack

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.RemoveCallback(byte[] token, ClientSocket.CallbackInfo callbackInfo)
        {
            // Reading the field once into a local means a handler removed on another thread
            // between the null check and the call cannot leave a null delegate to invoke; each
            // method below uses the same copy-then-test step.
            EventHandler<OnRemoveCallbackEventArgs> OnRemoveCallback = this.prvOnRemoveCallback;
            if(OnRemoveCallback != null)
            {
                // MethodInfo.GetCurrentMethod() yields this explicit interface implementation, so
                // handlers see which operation was invoked next to the token, which is passed on
                // as received with no check in this method.
                OnRemoveCallbackEventArgs e = new OnRemoveCallbackEventArgs(MethodInfo.GetCurrentMethod(), token, callbackInfo);
                OnRemoveCallback(this, e);
                // The result is whatever value the args object holds in ReturnValue after the
                // handlers return; this method adds no result of its own.
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }


        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.ChangeStatusCallback(byte[] token, int applicationID, bool status)
        {
            EventHandler<OnChangeStatusCallbackEventArgs> OnChangeStatusCallback = this.prvOnChangeStatusCallback;
            if (OnChangeStatusCallback != null)
            {
                // applicationID and status reach the handler unchanged; this method does not
                // validate either.
                OnChangeStatusCallbackEventArgs e = new OnChangeStatusCallbackEventArgs(MethodInfo.GetCurrentMethod(), token, applicationID, status);
                OnChangeStatusCallback(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        #endregion CallBack

        #region BackupManagment

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetBackups(byte[] token, out List<string> fileNames)
        {
            EventHandler<OnGetBackupsEventArgs> OnGetBackups = this.prvOnGetBackups;
            if (OnGetBackups != null)
            {
                OnGetBackupsEventArgs e = new OnGetBackupsEventArgs(MethodInfo.GetCurrentMethod(), token);
                OnGetBackups(this, e);
                // FileNames is read after all handlers have run, so the last assignment by any
                // subscriber wins, and it stays null or unset if no handler filled it.
                fileNames = e.FileNames;
                return e.ReturnValue;
            }
            else
            {
                // Out parameters must be assigned on every path, so the unsupported branch sets
                // null; callers should check the Result before touching fileNames.
                fileNames = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetInternalBackup(byte[] token)
        {
            EventHandler<ServiceHostOperationEventArgs> OnGetInternalBackup = this.prvOnGetInternalBackup;
            if (OnGetInternalBackup != null)
            {
                ServiceHostOperationEventArgs e = new ServiceHostOperationEventArgs(MethodInfo.GetCurrentMethod(), token);
                OnGetInternalBackup(this, e);
                return e.ReturnValue;
            }
            // No else branch is needed because the handled path has already returned; the outcome
            // matches the other methods' NotSupported branch.
            return ClientSocket.Result.NotSupported;
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetBackup(byte[] token, out byte[] backup)
        {
            EventHandler<OnGetBackupEventArgs> OnGetBackup = this.prvOnGetBackup;
            if (OnGetBackup != null)
            {
                OnGetBackupEventArgs e = new OnGetBackupEventArgs(MethodInfo.GetCurrentMethod(), token);
                OnGetBackup(this, e);
                // The backup bytes come only from the args' Backup property, so a handler that
                // sets ReturnValue but not Backup leaves the caller with whatever Backup already
                // held.
                backup = e.Backup;
                return e.ReturnValue;
            }
            else
            {
                backup = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetBackupBinary(byte[] token, string fileName, out byte[] backup)
        {
            EventHandler<OnGetBackupBinaryEventArgs> OnGetBackupBinary = this.prvOnGetBackupBinary;
            if (OnGetBackupBinary != null)
            {
                // Passes the requested file name so the handler can return that particular
                // backup's bytes through Backup.
                OnGetBackupBinaryEventArgs e = new OnGetBackupBinaryEventArgs(MethodInfo.GetCurrentMethod(), token, fileName);
                OnGetBackupBinary(this, e);
                backup = e.Backup;
                return e.ReturnValue;
            }
            else
            {
                backup = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.RemoveBackup(byte[] token, string fileName)
        {
            EventHandler<OnRemoveBackupEventArgs> OnRemoveBackup = this.prvOnRemoveBackup;
            if (OnRemoveBackup != null)
            {
                // The file name goes through exactly as given; an empty or null name is left for
                // the handler to deal with.
                OnRemoveBackupEventArgs e = new OnRemoveBackupEventArgs(MethodInfo.GetCurrentMethod(), token, fileName);
                OnRemoveBackup(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.RestoreBackup(byte[] token, string fileName)
        {
            EventHandler<OnRestoreBackupEventArgs> OnRestoreBackup = this.prvOnRestoreBackup;
            if (OnRestoreBackup != null)
            {
                // Restore runs entirely inside the handler; this method only relays the file name
                // and returns the handler's Result.
                OnRestoreBackupEventArgs e = new OnRestoreBackupEventArgs(MethodInfo.GetCurrentMethod(), token, fileName);
                OnRestoreBackup(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        #endregion BackupManagment

        #region Log

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetTrafficLogs(byte[] token, int? deviceID, long? employeeCode, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber, out List<ClientSocket.Traffic> trafficLogs, out int totalLogs, out bool isLastPage)
        {
            EventHandler<OnGetTrafficLogsEventArgs> OnGetTrafficLogs = this.prvOnGetTrafficLogs;
            if (OnGetTrafficLogs != null)
            {
                // All filters pass through unchanged: null deviceID, employeeCode, startDate,
                // endDate or isValid are left for the handler to interpret, and pageNumber is not
                // range-checked here.
                OnGetTrafficLogsEventArgs e = new OnGetTrafficLogsEventArgs(
                    MethodInfo.GetCurrentMethod(), token, deviceID, employeeCode, startDate, endDate, onlyNonTransferredTraffic, isValid, pageNumber);
                OnGetTrafficLogs(this, e);
                // The three outputs are read in order from the same args object once the handler
                // has returned, so they describe one and the same query.
                trafficLogs = e.TrafficLogs;
                totalLogs = e.TotalLogs;
                isLastPage = e.IsLastPage;
                return e.ReturnValue;
            }
            else
            {
                trafficLogs = null;
                // With no handler the caller gets zero logs and isLastPage set to true, so a
                // client that pages until isLastPage stops after this one call instead of looping.
                totalLogs = 0;
                isLastPage = true;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.RemoveTrafficLogs(byte[] token, int? deviceID, long? employeeCode, DateTime? from, DateTime? to, bool? isValid)
        {
            EventHandler<OnRemoveTrafficLogsEventArgs> OnRemoveTrafficLogs = this.prvOnRemoveTrafficLogs;
            if (OnRemoveTrafficLogs != null)
            {
                // The from and to bounds and the other nullable filters are forwarded as is; this
                // method does not check that from precedes to.
                OnRemoveTrafficLogsEventArgs e = new OnRemoveTrafficLogsEventArgs(MethodInfo.GetCurrentMethod(), token, deviceID, employeeCode, from, to, isValid);
                OnRemoveTrafficLogs(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.ClearLogs(byte[] token, int deviceID)
        {
            EventHandler<OnClearLogsEventArgs> OnClearLogs = this.prvOnClearLogs;
            if (OnClearLogs != null)
            {
                // Only the token and a single device ID reach the handler; there is no date or
                // employee filter on this path.
                OnClearLogsEventArgs e = new OnClearLogsEventArgs(MethodInfo.GetCurrentMethod(), token, deviceID);
                OnClearLogs(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.ExecuteDeviceExtraCommands(byte[] token, int deviceID, string name, string inputData, out string outputDate)
        {
            EventHandler<OnExecuteDeviceExtraCommandsEventArgs> OnExecuteDeviceExtraCommands = this.prvOnExecuteDeviceExtraCommands;
            if (OnExecuteDeviceExtraCommands != null)
            {
                OnExecuteDeviceExtraCommandsEventArgs e = new OnExecuteDeviceExtraCommandsEventArgs(MethodInfo.GetCurrentMethod(), token, deviceID, name, inputData);
                OnExecuteDeviceExtraCommands(this, e);
                // outputDate takes the args' OutputDate after the handler runs; this method does
                // not interpret name or inputData itself.
                outputDate = e.OutputDate;
                return e.ReturnValue;
            }
            else
            {
                outputDate = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        #endregion Log

        #region Setting

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetTrafficTypeMapping(byte[] token, int deviceTypeID, out List<ClientSocket.TrafficTypeMapping> mappingTrafficTypes)
        {
            EventHandler<OnGetTrafficTypeMappingEventArgs> OnGetTrafficTypeMapping = this.prvOnGetTrafficTypeMapping;
            if (OnGetTrafficTypeMapping != null)
            {
                // Queries by device type ID, not device ID, so the handler answers for a whole
                // device type.
                OnGetTrafficTypeMappingEventArgs e = new OnGetTrafficTypeMappingEventArgs(MethodInfo.GetCurrentMethod(), token, deviceTypeID);
                OnGetTrafficTypeMapping(this, e);
                mappingTrafficTypes = e.MappingTrafficTypes;
                return e.ReturnValue;
            }
            else
            {
                mappingTrafficTypes = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.SetTrafficTypeMapping(byte[] token, int deviceTypeID, List<ClientSocket.TrafficTypeMapping> originalMappingTypes, List<ClientSocket.TrafficTypeMapping> newMappingTypes)
        {
            EventHandler<OnSetTrafficTypeMappingEventArgs> OnSetTrafficTypeMapping = this.prvOnSetTrafficTypeMapping;
            if (OnSetTrafficTypeMapping != null)
            {
                // Both the original and the new mapping lists reach the handler, so it can compare
                // them before applying the change.
                OnSetTrafficTypeMappingEventArgs e = new OnSetTrafficTypeMappingEventArgs(MethodInfo.GetCurrentMethod(), token, deviceTypeID, originalMappingTypes, newMappingTypes);
                OnSetTrafficTypeMapping(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetGeneralSetting(byte[] token, int deviceID, out ClientSocket.DeviceSetting setting)
        {
            EventHandler<OnGetGeneralSettingEventArgs> OnGetGeneralSetting = this.prvOnGetGeneralSetting;
            if (OnGetGeneralSetting != null)
            {
                // Settings are read per device ID; the handler returns them through the args'
                // Setting property.
                OnGetGeneralSettingEventArgs e = new OnGetGeneralSettingEventArgs(MethodInfo.GetCurrentMethod(), token, deviceID);
                OnGetGeneralSetting(this, e);
                setting = e.Setting;
                return e.ReturnValue;
            }
            else
            {
                setting = null;
                // With no handler the out setting is null, so callers must check the Result before
                // reading it.
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.SetGeneralSetting(byte[] token, int deviceID, ClientSocket.DeviceSetting setting)
        {
            EventHandler<OnSetGeneralSettingEventArgs> OnSetGeneralSetting = this.prvOnSetGeneralSetting;
            if (OnSetGeneralSetting != null)
            {
                // The setting object is passed to the handler as received, and null is not
                // rejected here.
                OnSetGeneralSettingEventArgs e = new OnSetGeneralSettingEventArgs(MethodInfo.GetCurrentMethod(), token, deviceID, setting);
                OnSetGeneralSetting(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetSupportedIdentificationTypes(byte[] token, int deviceTypeID, out List<ClientSocket.DeviceIdentificationType> types)
        {
            EventHandler<OnGetSupportedIdentificationTypesEventArgs> OnGetSupportedIdentificationTypes = this.prvOnGetSupportedIdentificationTypes;
            if (OnGetSupportedIdentificationTypes != null)
            {
                // The supported identification types are looked up by device type ID and come back
                // through the args' Types property.
                OnGetSupportedIdentificationTypesEventArgs e = new OnGetSupportedIdentificationTypesEventArgs(MethodInfo.GetCurrentMethod(), token, deviceTypeID);
                OnGetSupportedIdentificationTypes(this, e);
                types = e.Types;
                return e.ReturnValue;
            }
            else
            {
                types = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetCustomTrafficTypes(byte[] token, int deviceTypeID, out List<int> customIDs)
        {
            EventHandler<OnGetCustomTrafficTypesEventArgs> OnGetCustomTrafficTypes = this.prvOnGetCustomTrafficTypes;
            if (OnGetCustomTrafficTypes != null)
            {
                // The handler returns the custom traffic type IDs as plain ints through CustomIDs.
                OnGetCustomTrafficTypesEventArgs e = new OnGetCustomTrafficTypesEventArgs(MethodInfo.GetCurrentMethod(), token, deviceTypeID);
                OnGetCustomTrafficTypes(this, e);
                customIDs = e.CustomIDs;
                return e.ReturnValue;
            }
            else
            {
                customIDs = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetSupportedStandardTrafficTypes(byte[] token, int deviceTypeID, out List<ClientSocket.TrafficType> trafficTypes)
        {
            EventHandler<OnGetSupportedStandardTrafficTypesEventArgs> OnGetSupportedStandardTrafficTypes = this.prvOnGetSupportedStandardTrafficTypes;
            if (OnGetSupportedStandardTrafficTypes != null)
            {
                // Standard traffic types are queried per device type, like the custom IDs above,
                // but returned as TrafficType objects.
                OnGetSupportedStandardTrafficTypesEventArgs e = new OnGetSupportedStandardTrafficTypesEventArgs(MethodInfo.GetCurrentMethod(), token, deviceTypeID);
                OnGetSupportedStandardTrafficTypes(this, e);
                trafficTypes = e.TrafficTypes;
                return e.ReturnValue;
            }
            else
            {
                trafficTypes = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.RestartService(byte[] token)
        {
            EventHandler<ServiceHostOperationEventArgs> OnRestartService = this.prvOnRestartService;
            if (OnRestartService != null)
            {
                // Restart is left entirely to the handler; this method only relays the token and
                // the current method and returns the handler's Result.
                ServiceHostOperationEventArgs e = new ServiceHostOperationEventArgs(MethodInfo.GetCurrentMethod(), token);
                OnRestartService(this, e);
                return e.ReturnValue;
            }
            return ClientSocket.Result.NotSupported;
        }

        #endregion Setting

        #region Employee

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.EmployeeAuthentication(string userName, string password, out byte[] token)
        {
            EventHandler<OnEmployeeAuthenticationEventArgs> OnEmployeeAuthentication = this.prvOnEmployeeAuthentication;
            if (OnEmployeeAuthentication != null)
            {
                // Authentication has no token yet, so the args carry only the credentials; each
                // other operation in this class instead takes a byte[] token as its first
                // argument.
                OnEmployeeAuthenticationEventArgs e = new OnEmployeeAuthenticationEventArgs(userName, password);
                OnEmployeeAuthentication(this, e);
                // The token is whatever the handler put in e.Token; if the handler rejects the
                // credentials it may leave it null while ReturnValue gives the reason.
                token = e.Token;
                return e.ReturnValue;
            }
            else
            {
                token = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        #region identification

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.GetEmployeeAuthenticationInfo(byte[] token, int employeeID, out ClientSocket.EmployeeExtraInfo employeeExtraInfo)
        {
            EventHandler<OnGetEmployeeAuthenticationInfoEventArgs> OnGetEmployeeAuthenticationInfo = this.prvOnGetEmployeeAuthenticationInfo;
            if (OnGetEmployeeAuthenticationInfo != null)
            {
                // Looks up extra authentication info by employee ID; the handler returns it
                // through EmployeeExtraInfo.
                OnGetEmployeeAuthenticationInfoEventArgs e = new OnGetEmployeeAuthenticationInfoEventArgs(MethodInfo.GetCurrentMethod(), token, employeeID);
                OnGetEmployeeAuthenticationInfo(this, e);
                employeeExtraInfo = e.EmployeeExtraInfo;
                return e.ReturnValue;
            }
            else
            {
                employeeExtraInfo = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.SetEmployeeAuthenticationInfo(byte[] token, ClientSocket.EmployeeExtraInfo employeeExtraInfo, ClientSocket.EmployeeExtraInfo originalEmployeeExtraInfo)
        {
            EventHandler<OnSetEmployeeAuthenticationInfoEventArgs> OnSetEmployeeAuthenticationInfo = this.prvOnSetEmployeeAuthenticationInfo;
            if (OnSetEmployeeAuthenticationInfo != null)
            {
                // The parameter list puts the new info before the original, and the args
                // constructor receives them in that same order.
                OnSetEmployeeAuthenticationInfoEventArgs e = new OnSetEmployeeAuthenticationInfoEventArgs(MethodInfo.GetCurrentMethod(), token, employeeExtraInfo, originalEmployeeExtraInfo);
                OnSetEmployeeAuthenticationInfo(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.RemoveEmployeeAuthenticationInfo(byte[] token, ClientSocket.EmployeeExtraInfo employeeExtraInfo)
        {
            EventHandler<OnRemoveEmployeeAuthenticationInfoEventArgs> OnRemoveEmployeeAuthenticationInfo = this.prvOnRemoveEmployeeAuthenticationInfo;
            if (OnRemoveEmployeeAuthenticationInfo != null)
            {
                // The whole info object, not just an ID, goes to the handler to say which entry to
                // remove.
                OnRemoveEmployeeAuthenticationInfoEventArgs e = new OnRemoveEmployeeAuthenticationInfoEventArgs(MethodInfo.GetCurrentMethod(), token, employeeExtraInfo);
                OnRemoveEmployeeAuthenticationInfo(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.UnlockEmployee(byte[] token, int employeeID)
        {
            EventHandler<OnUnlockEmployeeEventArgs> OnUnlockEmployee = this.prvOnUnlockEmployee;
            if (OnUnlockEmployee != null)
            {
                // Unlocks by employee ID; the handler's Result is the only outcome reported to the
                // caller.
                OnUnlockEmployeeEventArgs e = new OnUnlockEmployeeEventArgs(MethodInfo.GetCurrentMethod(), token, employeeID);
                OnUnlockEmployee(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.SendCardPattern(byte[] token, int deviceID, List<ClientSocket.SmartCardKey> smartCardKeys)
        {
            EventHandler<OnSendCardPatternEventArgs> OnSendCardPattern = this.prvOnSendCardPattern;
            if (OnSendCardPattern != null)
            {
                // The smart card keys list is forwarded for one device ID; this method neither
                // inspects it nor checks it for null or emptiness.
                OnSendCardPatternEventArgs e = new OnSendCardPatternEventArgs(MethodInfo.GetCurrentMethod(), token, deviceID, smartCardKeys);
                OnSendCardPattern(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.ConvertFileTraffic(byte[] token, byte[] file, int maxPart, int part, int deviceID, out List<ClientSocket.Traffic> traffics)
        {
            EventHandler<OnConvertFileTrafficEventArgs> OnConvertFileTraffic = this.prvOnConvertFileTraffic;
            if (OnConvertFileTraffic != null)
            {
                // file, maxPart and part are forwarded as given; this method does not compare part
                // with maxPart or inspect the file bytes.
                OnConvertFileTrafficEventArgs e = new OnConvertFileTrafficEventArgs(MethodInfo.GetCurrentMethod(), token, file, maxPart, part, deviceID);
                OnConvertFileTraffic(this, e);
                traffics = e.Traffics;
                return e.ReturnValue;
            }
            else
            {
                traffics = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.ImportTraffics(byte[] token, List<ClientSocket.Traffic> traffics, out List<ClientSocket.Result> Results)
        {
            EventHandler<OnImportTrafficsEventArgs> OnImportTraffics = this.prvOnImportTraffics;
            if (OnImportTraffics != null)
            {
                OnImportTrafficsEventArgs e = new OnImportTrafficsEventArgs(MethodInfo.GetCurrentMethod(), token, traffics);
                OnImportTraffics(this, e);
                // Results is a second output next to the single ReturnValue; with no handler it is
                // null rather than an empty list.
                Results = e.Results;
                return e.ReturnValue;
            }
            else
            {
                Results = null;
                return ClientSocket.Result.NotSupported;
            }
        }

        Minolin.DeviceConsole.ClientSocket.Result IClientSocket.RetransferTraffics(byte[] token, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, List<ClientSocket.TransfferTemplate> template)
        {
            EventHandler<OnRetransferTrafficsEventArgs> OnReTransferTraffics = this.prvOnReTransferTraffics;
            if (OnReTransferTraffics != null)
            {
                // The date range, the non-transferred flag and the template list all pass through
                // unchanged to the handler.
                OnRetransferTrafficsEventArgs e = new OnRetransferTrafficsEventArgs(MethodInfo.GetCurrentMethod(), token, startDate, endDate, onlyNonTransferredTraffic, template);
                OnReTransferTraffics(this, e);
                return e.ReturnValue;
            }
            else return ClientSocket.Result.NotSupported;
        }

        #region GetIdentificationFromTerminal

        /// <summary>
        /// Declared among the interface methods rather than in the Event region, this accessor
        /// works the same way, adding and removing on prvOnGetIdentificationFromTerminal.
        /// </summary>
        public event EventHandler<OnGetIdentificationFromTerminalEventArgs> OnGetIdentificationFromTerminal
        {
            add { prvOnGetIdentificationFromTerminal += value; }
            remove { prvOnGetIdentificationFromTerminal -= value; }
        }

        #endregion GetIdentificationFromTerminal

        #endregion identification

        #endregion Employee
    }
}
