/*
 * Builds, wires and opens the client-facing ClientSocketService for the Windows service, and
 * answers one of its requests. InitializeClientsService sets the binding and service options and
 * picks the binding address, pinning it to loopback when prvHasSerial is false. It then subscribes
 * a handler to each request event the method lists and finally calls Open, so every handler is
 * attached before the service starts. Many events go through RunWithCheck, which hands the handler
 * a user ID and a hasNullAccess flag, and device update and overwrite requests also run inside
 * that device's plug-in RunSafe. PrvClientSocketService_OnGetSupportedIdentifications reads
 * prvPlugInAttributes to report identification types.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Xml;

using Result = Minolin.DeviceConsole.ClientSocket.Result;
using DeviceIdentificationType = Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType;
using IdentificationInfo = Minolin.DeviceConsole.ClientSocket.IdentificationInfo;
namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Returns false, after logging, if building the service or opening it throws, and true
        /// once Open succeeds. The steps run in a fixed order (options, address, construction,
        /// event subscription, Open), and only construction and Open sit inside try blocks.
        /// </summary>
        private bool InitializeClientsService()
        {
            Program.Logger.AddLog("Initializing Service Client...");
            try
            {
                // The three size limits are all set to the largest Int32 value (2147483647 is
                // int.MaxValue written out), so message size is bounded only by what the binding
                // itself allows.
                BindingOptionsClass bindingOptions = new BindingOptionsClass();
                bindingOptions.MaxBufferSize = int.MaxValue;
                bindingOptions.MaxBufferPoolSize = 2147483647;
                bindingOptions.MaxReceivedMessageSize = 2147483647;
                // A new quota object is assigned before its two limits are raised. Quota limits
                // other than array length and string content length keep the
                // XmlDictionaryReaderQuotas defaults.
                bindingOptions.ReaderQuotas = new XmlDictionaryReaderQuotas();
                bindingOptions.ReaderQuotas.MaxArrayLength = int.MaxValue;
                bindingOptions.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                // TimeSpan(1, 0, 0) is one hour, zero minutes and zero seconds.
                bindingOptions.ReceiveTimeout = new TimeSpan(1, 0, 0);

                // Only two service options are set here. Any other ServiceOptionsClass members
                // keep whatever values its constructor gives them.
                ServiceOptionsClass serviceOptions = new ServiceOptionsClass();
                // Exception details are not returned to callers in faults. Metadata publishing is
                // on, so clients can generate proxies from the endpoint.
                serviceOptions.IncludeExceptionDetail = false;
                serviceOptions.EnableMetaData = true;

                // The configured address is used as given only when prvHasSerial is true.
                // Otherwise the block below rewrites it to the loopback interface.
                string bindingAdress = Properties.Settings.Default.BindingAddress;
                if (!prvHasSerial)
                {
                    // The pattern is anchored at the start only and ignores case. It needs http or
                    // https, a host matched by CommonRegex.GeneralIpV4Address or
                    // CommonRegex.NetBiosName, a colon, and a port matched by
                    // CommonRegex.UShortNumber, captured in the named group Port. Text after the
                    // port is allowed but discarded.
                    Match m = Regex.Match(bindingAdress, "^https?\\:\\/\\/(" + CommonRegex.GeneralIpV4Address + "|" + CommonRegex.NetBiosName + ")\\:(?<Port>" + CommonRegex.UShortNumber + ")", RegexOptions.IgnoreCase);

                    if (m.Success)
                    {
                        bindingAdress = "http://127.0.0.1:" + m.Groups["Port"].Value;
                    }
                    else
                    {
                        // When the setting does not fit the pattern, port 8889 on loopback is used
                        // instead of failing.
                        bindingAdress = "http://127.0.0.1:8889";
                    }
                }
                // If this constructor throws, the catch below logs it and returns false before any
                // handler is subscribed.
                prvClientSocketService = new ClientSocketService(bindingAdress, bindingOptions, serviceOptions);
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Initializing Service Faild.", ex);
                return false;
            }
            // Handlers named directly here receive the service's sender and event args unchanged.
            // The lambda subscriptions further down add a RunWithCheck step in between.
            prvClientSocketService.OnCheckDateTimeConflict += PrvClientSocketService_OnCheckDateTimeConflict;
            prvClientSocketService.OnGetDeviceSettingSchema += PrvClientSocketService_OnGetDeviceSettingSchema;
            prvClientSocketService.OnGetCardPattern += PrvClientSocketService_OnGetCardPattern;
            prvClientSocketService.OnSetCardPattern += PrvClientSocketService_OnSetCardPattern;
            prvClientSocketService.OnGetTransferTemplates += PrvClientSocketService_OnGetTransferTemplates;
            prvClientSocketService.OnSetTransferTemplates += PrvClientSocketService_OnSetTransferTemplates;
            prvClientSocketService.OnGetDatabaseVersion += PrvClientSocketService_OnGetDatabaseVersion;
            prvClientSocketService.OnGetServiceVersion += prvClientSocketService_OnGetServiceVersion;
            prvClientSocketService.OnAddAccessTemplate += prvClientSocketService_OnAddAccessTemplate;
            prvClientSocketService.OnAddCallback += prvClientSocketService_OnAddCallback;
            prvClientSocketService.OnAddDevice += prvClientSocketService_OnAddDevice;
            prvClientSocketService.OnAddEmployee += OnAddEmployee;
            prvClientSocketService.OnAddGroup += prvClientSocketService_OnAddGroup;
            prvClientSocketService.OnAddOperator += prvClientSocketService_OnAddOperator;
            prvClientSocketService.OnChangePassword += prvClientSocketService_OnChangePassword;
            prvClientSocketService.OnClearLogs += prvClientSocketService_OnClearLogs;
            prvClientSocketService.OnClearServiceLog += prvClientSocketService_OnClearServiceLog;
            prvClientSocketService.OnEditAccessTemplate += prvClientSocketService_OnEditAccessTemplate;
            prvClientSocketService.OnEditCallback += prvClientSocketService_OnEditCallback;
            prvClientSocketService.OnEditDevice += prvClientSocketService_OnEditDevice;
            prvClientSocketService.OnEditEmployee += OnEditEmployee;
            prvClientSocketService.OnEditGroup += prvClientSocketService_OnEditGroup;
            prvClientSocketService.OnEditOperator += prvClientSocketService_OnEditOperator;
            // RunWithCheck receives both the event args and a callback taking userID and
            // hasNullAccess. The handler gets those two values only through that callback, and e
            // is also captured by the lambda so the handler sees the same args.
            prvClientSocketService.OnExecuteDeviceExtraCommands += (sender, e) => RunWithCheck((userID, hasNullAccess) => OnExecuteDeviceExtraCommands(e, userID, hasNullAccess), e);
            prvClientSocketService.OnGetAccessTemplate += prvClientSocketService_OnGetAccessTemplate;
            prvClientSocketService.OnGetBackup += prvClientSocketService_OnGetBackup;
            prvClientSocketService.OnGetBackupBinary += prvClientSocketService_OnGetBackupBinary;
            prvClientSocketService.OnGetBackups += prvClientSocketService_OnGetBackups;
            prvClientSocketService.OnGetCallbacks += prvClientSocketService_OnGetCallbacks;
            prvClientSocketService.OnGetDevices += prvClientSocketService_OnGetDevices;
            prvClientSocketService.OnGetDeviceCurrentEmployee += (sender, e) => RunWithCheck((userID, hasNullAccess) => OnGetDeviceCurrentEmployee(e, userID, hasNullAccess), e);
            prvClientSocketService.OnGetDeviceExtraSetting += (sender, e) => RunWithCheck((userID, hasNullAccess) => OnGetDeviceExtraSetting(e, userID, hasNullAccess), e);
            prvClientSocketService.OnGetDeviceType += prvClientSocketService_OnGetDeviceType;
            prvClientSocketService.OnGetDeviceUpdatePreview += prvClientSocketService_OnGetDeviceUpdatePreview;
            // The operation object carries the event args in its e field, and its Run method is
            // passed as the callback. A new object is created for each request, so concurrent
            // GetEmployee calls do not share it.
            prvClientSocketService.OnGetEmployee += (sender, e) => RunWithCheck(new GetEmployeeOperation { e = e }.Run, e);
            prvClientSocketService.OnGetEmployeeStatus += prvClientSocketService_OnGetEmployeeStatus;
            prvClientSocketService.OnGetGeneralSetting += OnGetGeneralSetting;
            prvClientSocketService.OnGetGroups += prvClientSocketService_OnGetGroups;
            prvClientSocketService.OnGetGroupHierarchy += prvClientSocketService_OnGetGroupHierarchy;
            prvClientSocketService.OnGetInternalBackup += prvClientSocketService_OnGetInternalBackup;
            prvClientSocketService.OnGetLogList += prvClientSocketService_OnGetLogList;
            prvClientSocketService.OnGetOperators += prvClientSocketService_OnGetOperators;
            prvClientSocketService.OnGetOperatorStatus += prvClientSocketService_OnGetOperatorStatus;
            prvClientSocketService.OnGetSummaryEmployees += (sender, e) => RunWithCheck((userID, hasNullAccess) => ClientSocketService_OnGetSummaryEmployees(userID, hasNullAccess, e), e);
            prvClientSocketService.OnGetSetting += prvClientSocketService_OnGetSetting;
            prvClientSocketService.OnGetTrafficLogs += prvClientSocketService_OnGetTrafficLogs;
            prvClientSocketService.OnGetTrafficTypeMapping += prvClientSocketService_OnGetTrafficTypeMapping;
            prvClientSocketService.OnLogin += prvClientSocketService_OnLogin;
            prvClientSocketService.OnRemoveAccessTemplate += prvClientSocketService_OnRemoveAccessTemplate;
            prvClientSocketService.OnRemoveBackup += prvClientSocketService_OnRemoveBackup;
            prvClientSocketService.OnRemoveCallback += prvClientSocketService_OnRemoveCallback;
            prvClientSocketService.OnRemoveDevice += prvClientSocketService_OnRemoveDevice;
            prvClientSocketService.OnRemoveEmployee += prvClientSocketService_OnRemoveEmployee;
            prvClientSocketService.OnRemoveGroup += prvClientSocketService_OnRemoveGroup;
            prvClientSocketService.OnRemoveOperator += prvClientSocketService_OnRemoveOperator;
            prvClientSocketService.OnRemoveTrafficLogs += prvClientSocketService_OnRemoveTrafficLogs;
            prvClientSocketService.OnResetPassword += prvClientSocketService_OnResetPassword;
            prvClientSocketService.OnRestoreBackup += prvClientSocketService_OnRestoreBackup;
            prvClientSocketService.OnSetDeviceExtraSetting += OnSetDeviceExtraSetting;
            prvClientSocketService.OnSetEmployeeGroup += prvClientSocketService_OnSetEmployeeGroup;
            prvClientSocketService.OnSetEmployeeStatus += prvClientSocketService_OnSetEmployeeStatus;
            prvClientSocketService.OnSetGeneralSetting += OnSetGeneralSetting;
            prvClientSocketService.OnSetOperatorStatus += prvClientSocketService_OnSetOperatorStatus;
            prvClientSocketService.OnSetSetting += prvClientSocketService_OnSetSetting;
            prvClientSocketService.OnSetTrafficTypeMapping += prvClientSocketService_OnSetTrafficTypeMapping;
            prvClientSocketService.OnUnlockOperator += prvClientSocketService_OnUnlockOperator;
            prvClientSocketService.OnUpdateDevice += (sender, e) => RunWithCheck((userID, hasNullAccess) =>
            {
                // A ref argument needs a variable, so this local, starting at Successful, exists
                // for OnUpdateDevice to write into. Its value after the call is not read in this
                // lambda.
                var deviceAccessResult = ClientSocket.Result.Successful;
                // The plug-in is looked up by e.DeviceID, once as the target of RunSafe and once
                // as an argument, so the update runs under that device's RunSafe with access to
                // the same plug-in instance.
                return prvPlugIns[e.DeviceID].RunSafe(() => OnUpdateDevice(userID, hasNullAccess, e, prvPlugIns[e.DeviceID], ref deviceAccessResult));
            }, e);
            // Overwrite follows the same plug-in RunSafe wrapping as update but passes no plug-in
            // or result variable to the handler.
            prvClientSocketService.OnOverwriteDevice += (sender, e) => RunWithCheck((userID, hasNullAccess) => prvPlugIns[e.DeviceID].RunSafe(() => OnOverwriteDevice(userID, hasNullAccess, e)), e);
            prvClientSocketService.OnGetCustomTrafficTypes += prvClientSocketService_OnGetCustomTrafficTypes;
            prvClientSocketService.OnGetSupportedStandardTrafficTypes += prvClientSocketService_OnGetSupportedStandardTrafficTypes;
            prvClientSocketService.OnGetSupportedIdentificationTypes += prvClientSocketService_OnGetSupportedIdentificationTypes;
            prvClientSocketService.OnGetDeviceStatus += prvClientSocketService_OnGetDeviceStatus;
            prvClientSocketService.OnSetDeviceStatus += prvClientSocketService_OnSetDeviceStatus;
            prvClientSocketService.OnSetDeviceGroup += prvClientSocketService_OnSetDeviceGroup;
            prvClientSocketService.OnDisplayMessage += prvClientSocketService_OnDisplayMessage;
            prvClientSocketService.OnGetDeviceConnectionState += prvClientSocketService_OnGetDeviceConnectionState;
            prvClientSocketService.OnRetrieveEmployeeInfos += (sender, e) => RunWithCheck((userID, hasNullAccess) => OnRetrieveEmployeeInfos(e, userID, hasNullAccess), e);
            prvClientSocketService.OnGetDeviceTypeParameters += prvClientSocketService_OnGetDeviceTypeParameters;
            prvClientSocketService.OnDownloadTraffics += (sender, e) => RunWithCheck((userID, hasNullAccess) => OnDownloadTraffics(e, userID, hasNullAccess), e);
            prvClientSocketService.OnResetSetting += prvClientSocketService_OnResetSetting;
            prvClientSocketService.OnRestartService += prvClientSocketService_OnRestartService;
            prvClientSocketService.OnLogout += prvClientSocketService_OnLogout;
            prvClientSocketService.OnClearDeviceEmployees += (sender, e) => RunWithCheck((userID, hasNullAccess) => OnClearDeviceEmployees(e, userID, hasNullAccess), e);
            prvClientSocketService.OnEmployeeAuthentication += prvClientSocketService_OnEmployeeAuthentication;
            prvClientSocketService.OnGetEmployeeAuthenticationInfo += prvClientSocketService_OnGetEmployeeAuthenticationInfo;
            prvClientSocketService.OnSetEmployeeAuthenticationInfo += prvClientSocketService_OnSetEmployeeAuthenticationInfo;
            prvClientSocketService.OnRemoveEmployeeAuthenticationInfo += prvClientSocketService_OnRemoveEmployeeAuthenticationInfo;
            prvClientSocketService.OnUnlockEmployee += prvClientSocketService_OnUnlockEmployee;
            prvClientSocketService.OnGetDeviceInfo += (sender, e) => RunWithCheck((userID, hasNullAccess) => OnGetDeviceInfoEventArgs(e, userID, hasNullAccess), e);
            prvClientSocketService.OnProgressTask += prvClientSocketService_OnProgressTask;
            prvClientSocketService.OnCancelTask += prvClientSocketService_OnCancelTask;
            prvClientSocketService.OnGetDeviceCategories += prvClientSocketService_OnGetDeviceCategories;
            prvClientSocketService.OnUploadFirmware += prvClientSocketService_OnUploadFirmware;
            prvClientSocketService.OnUpdateFirmWare += (sender, e) => RunWithCheck((userID, hasNullAccess) => OnUpdateFirmWare(e, userID, hasNullAccess), e);
            prvClientSocketService.OnSendCardPattern += prvClientSocketService_OnSendCardPattern;
            prvClientSocketService.OnConvertFileTraffic += prvClientSocketService_OnConvertFileTraffic;
            prvClientSocketService.OnImportTraffics += prvClientSocketService_OnImportTraffics;
            prvClientSocketService.OnReTransferTraffics += prvClientSocketService_OnRetransferTraffics;
            prvClientSocketService.OnGetIdentificationFromTerminal += prvClientSocketService_OnGetIdentificationFromTerminal;
            // The event name OnGetDeviceByCategoty is kept as the service defines it and is routed
            // to OnGetDevice.
            prvClientSocketService.OnGetDeviceByCategoty += (sender, e) => RunWithCheck((userID, hasNullAccess) => OnGetDevice(e, userID, hasNullAccess), e);
            prvClientSocketService.OnSendEmployeeToDevice += PrvClientSocketService_OnSendEmployeeToDevice;
            prvClientSocketService.OnDeleteEmployeeFromDevice += PrvClientSocketService_OnDeleteEmployeeFromDevice;
            prvClientSocketService.OnGetEmployeeInfoFromDevice += PrvClientSocketService_OnGetEmployeeInfoFromDevice;
            prvClientSocketService.OnChangeStatusCallback += PrvClientSocketService_OnChangeStatusCallback;
            prvClientSocketService.OnGetLicenseInfos += PrvClientSocketService_OnGetLicenseInfos;
            prvClientSocketService.OnGetEmployeeExtraPropartySchema += prvClientSocketService_OnGetEmployeeExtraPropartySchema;
            prvClientSocketService.OnGetActiveUsers += PrvClientSocketService_OnGetActiveUsers;
            prvClientSocketService.OnFormatMemoryDevice += (sender, e) => RunWithCheck((userID, hasNullAccess) => OnFormatMemoryDevice(e, userID, hasNullAccess), e);
            prvClientSocketService.OnCheckUpdateUI += PrvClientSocketService_OnCheckUpdateUI;
            prvClientSocketService.OnGetUpdateUI += PrvClientSocketService_OnGetUpdateUI;
            prvClientSocketService.OnChangeEmployeeCodes += PrvClientSocketService_OnChangeEmployeeCodes;
            prvClientSocketService.OnChangeEmployeeCode += PrvClientSocketService_OnChangeEmployeeCode;
            prvClientSocketService.OnLoginEmployee += PrvClientSocketService_OnLoginEmployee;
            prvClientSocketService.OnGetEmployeeTrafficLogs += PrvClientSocketService_OnGetEmployeeTrafficLogs;
            prvClientSocketService.OnGetSupportedIdentifications += PrvClientSocketService_OnGetSupportedIdentifications;
            // Open sits in its own try so a start failure is logged with its own message. The
            // service object and its subscriptions stay assigned when false is returned here.
            try
            {
                prvClientSocketService.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Starting service failed.", ex);
                return false;
            }
            // Reached only after construction and Open both succeeded.
            return true;
        }

        /// <summary>
        /// Collects each distinct identification type supported by any loaded plug-in category,
        /// pairing each type with the first category that lists it. For example, if category A
        /// lists types X and Y and category B lists Y and Z, the result is X→A, Y→A, Z→B. Which
        /// category counts as first follows the enumeration order of prvPlugInAttributes.Values.
        /// </summary>
        private void PrvClientSocketService_OnGetSupportedIdentifications(object sender, ClientSocketService.OnGetSupportedIdentificationsEventArgs e)
        {
            List<IdentificationInfo> identificationInfos = new List<IdentificationInfo>();
            // Each value is a list of categories, so there are three nested loops: plug-in
            // entries, categories within each, and types within each category.
            List<List<CategoryDevice>> categories = prvPlugInAttributes.Values.ToList();
            foreach (var item in categories)
            {
                foreach (var category in item)
                {
                    foreach (DeviceIdentificationType identificationType in category.IdentificationTypes)
                    {
                        // Uniqueness is checked on IdentificationTypeID alone, so a later category
                        // listing an already-seen type is ignored rather than producing a second
                        // entry.
                        if (!identificationInfos.Any(i => i.IdentificationTypeID == identificationType))
                        {
                            identificationInfos.Add(new IdentificationInfo
                            {
                                IdentificationTypeID = identificationType,
                                CategoryID = category.ID,
                            });
                        }
                    }
                }
            }
            // With no plug-ins or no listed types, the list is empty and the request still reports
            // OK.
            e.IdentificationInfo = identificationInfos;
            // This handler has no failure path of its own. Any result other than OK can only come
            // from an exception thrown while reading the plug-in data.
            e.ReturnValue = Result.OK;
        }
    }
}
