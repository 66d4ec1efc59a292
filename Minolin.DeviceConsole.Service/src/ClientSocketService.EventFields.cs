/*
 * Keeps one private delegate field per event of the partial ClientSocketService class, each typed
 * EventHandler<T> where T is the argument type that event carries. A field is null until the first
 * handler is added, so code that raises through it must check for null first; invoking a null
 * delegate throws NullReferenceException. Several subscribers are held as one combined multicast
 * delegate and run in the order they were added. Because these are private members of a partial
 * class, every part of ClientSocketService can read and replace them directly.
 */
using System;
using System.ServiceModel;

namespace Minolin.DeviceConsole.Service
{
    /// <summary>The backing fields of the events whose add/remove accessors ClientSocketService.EmployeesOperators, .BackupsTraffic and .ServiceInfo write.</summary>
    public partial class ClientSocketService
    {
        /// <summary>
        /// Apart from the fields noted below, the argument type is the field name without its prv
        /// prefix followed by EventArgs, so a search on either name finds the other.
        /// </summary>
        private EventHandler<OnAddCallbackEventArgs> prvOnAddCallback;
        private EventHandler<OnAddEmployeeEventArgs> prvOnAddEmployee;
        private EventHandler<OnAddOperatorEventArgs> prvOnAddOperator;
        private EventHandler<OnChangeEmployeeCodeEventArgs> prvOnChangeEmployeeCode;
        /// <summary>
        /// OnChangeEmployeeCode and OnChangeEmployeeCodes are two separate fields with their own
        /// argument types; a handler attached to one never runs for the other.
        /// </summary>
        private EventHandler<OnChangeEmployeeCodesEventArgs> prvOnChangeEmployeeCodes;
        private EventHandler<OnChangePasswordEventArgs> prvOnChangePassword;
        private EventHandler<OnChangeStatusCallbackEventArgs> prvOnChangeStatusCallback;
        private EventHandler<OnCheckDateTimeConflictEventArgs> prvOnCheckDateTimeConflict;
        private EventHandler<OnCheckUpdateUIEventArgs> prvOnCheckUpdateUI;
        private EventHandler<OnClearLogsEventArgs> prvOnClearLogs;
        /// <summary>
        /// Shares ServiceHostOperationEventArgs with prvOnGetInternalBackup and
        /// prvOnRestartService, so one handler method with that signature can be attached to all
        /// three; the argument type alone then does not show which of the three raised it.
        /// </summary>
        private EventHandler<ServiceHostOperationEventArgs> prvOnClearServiceLog;
        private EventHandler<OnConvertFileTrafficEventArgs> prvOnConvertFileTraffic;
        private EventHandler<OnEditCallbackEventArgs> prvOnEditCallback;
        private EventHandler<OnEditEmployeeEventArgs> prvOnEditEmployee;
        private EventHandler<OnEditOperatorEventArgs> prvOnEditOperator;
        private EventHandler<OnEmployeeAuthenticationEventArgs> prvOnEmployeeAuthentication;
        private EventHandler<OnExecuteDeviceExtraCommandsEventArgs> prvOnExecuteDeviceExtraCommands;
        private EventHandler<OnGetActiveUsersEventArgs> prvOnGetActiveUsers;
        private EventHandler<OnGetBackupEventArgs> prvOnGetBackup;
        /// <summary>
        /// Distinct from prvOnGetBackup and prvOnGetBackups, each with its own argument type, so
        /// subscribing to one of them does not cover the others.
        /// </summary>
        private EventHandler<OnGetBackupBinaryEventArgs> prvOnGetBackupBinary;
        private EventHandler<OnGetBackupsEventArgs> prvOnGetBackups;
        private EventHandler<OnGetCallbacksEventArgs> prvOnGetCallbacks;
        private EventHandler<OnGetCustomTrafficTypesEventArgs> prvOnGetCustomTrafficTypes;
        private EventHandler<OnGetDatabaseVersionEventArgs> prvOnGetDatabaseVersion;
        private EventHandler<OnGetDeviceByCategotyEventArgs> prvOnGetDeviceByCategoty;
        private EventHandler<OnGetEmployeeAuthenticationInfoEventArgs> prvOnGetEmployeeAuthenticationInfo;
        private EventHandler<OnGetEmployeeExtraPropartySchemaEventArgs> prvOnGetEmployeeExtraPropartySchema;
        private EventHandler<OnGetEmployeeStatusEventArgs> prvOnGetEmployeeStatus;
        private EventHandler<OnGetEmployeeTrafficLogsEventArgs> prvOnGetEmployeeTrafficLogs;
        private EventHandler<OnGetGeneralSettingEventArgs> prvOnGetGeneralSetting;
        private EventHandler<OnGetIdentificationFromTerminalEventArgs> prvOnGetIdentificationFromTerminal;
        private EventHandler<ServiceHostOperationEventArgs> prvOnGetInternalBackup;
        private EventHandler<OnGetLicenseInfosEventArgs> prvOnGetLicenseInfos;
        private EventHandler<OnGetLogListEventArgs> prvOnGetLogList;
        private EventHandler<OnGetOperatorStatusEventArgs> prvOnGetOperatorStatus;
        private EventHandler<OnGetOperatorsEventArgs> prvOnGetOperators;
        private EventHandler<OnGetServiceVersionEventArgs> prvOnGetServiceVersion;
        private EventHandler<OnGetSettingEventArgs> prvOnGetSetting;
        private EventHandler<OnGetSummaryEmployeesEventArgs> prvOnGetSummaryEmployees;
        private EventHandler<OnGetSupportedIdentificationTypesEventArgs> prvOnGetSupportedIdentificationTypes;
        private EventHandler<OnGetSupportedIdentificationsEventArgs> prvOnGetSupportedIdentifications;
        private EventHandler<OnGetSupportedStandardTrafficTypesEventArgs> prvOnGetSupportedStandardTrafficTypes;
        private EventHandler<OnGetTrafficLogsEventArgs> prvOnGetTrafficLogs;
        private EventHandler<OnGetTrafficTypeMappingEventArgs> prvOnGetTrafficTypeMapping;
        private EventHandler<OnGetTransferTemplatesEventArgs> prvOnGetTransferTemplates;
        private EventHandler<OnGetUpdateUIEventArgs> prvOnGetUpdateUI;
        private EventHandler<OnImportTrafficsEventArgs> prvOnImportTraffics;
        private EventHandler<OnLoginEmployeeEventArgs> prvOnLoginEmployee;
        /// <summary>
        /// The field spells ReTransfer while its argument type spells Retransfer; C# names are
        /// case-sensitive, so a case-matching search for one spelling misses the other.
        /// </summary>
        private EventHandler<OnRetransferTrafficsEventArgs> prvOnReTransferTraffics;
        private EventHandler<OnRemoveBackupEventArgs> prvOnRemoveBackup;
        private EventHandler<OnRemoveCallbackEventArgs> prvOnRemoveCallback;
        private EventHandler<OnRemoveEmployeeEventArgs> prvOnRemoveEmployee;
        private EventHandler<OnRemoveEmployeeAuthenticationInfoEventArgs> prvOnRemoveEmployeeAuthenticationInfo;
        private EventHandler<OnRemoveOperatorEventArgs> prvOnRemoveOperator;
        private EventHandler<OnRemoveTrafficLogsEventArgs> prvOnRemoveTrafficLogs;
        private EventHandler<OnResetPasswordEventArgs> prvOnResetPassword;
        private EventHandler<OnResetSettingEventArgs> prvOnResetSetting;
        /// <summary>
        /// Third field typed on ServiceHostOperationEventArgs, alongside prvOnClearServiceLog and
        /// prvOnGetInternalBackup.
        /// </summary>
        private EventHandler<ServiceHostOperationEventArgs> prvOnRestartService;
        private EventHandler<OnRestoreBackupEventArgs> prvOnRestoreBackup;
        private EventHandler<OnSendCardPatternEventArgs> prvOnSendCardPattern;
        private EventHandler<OnSetEmployeeAuthenticationInfoEventArgs> prvOnSetEmployeeAuthenticationInfo;
        private EventHandler<OnSetEmployeeGroupEventArgs> prvOnSetEmployeeGroup;
        private EventHandler<OnSetEmployeeStatusEventArgs> prvOnSetEmployeeStatus;
        private EventHandler<OnSetGeneralSettingEventArgs> prvOnSetGeneralSetting;
        private EventHandler<OnSetOperatorStatusEventArgs> prvOnSetOperatorStatus;
        private EventHandler<OnSetSettingEventArgs> prvOnSetSetting;
        private EventHandler<OnSetTrafficTypeMappingEventArgs> prvOnSetTrafficTypeMapping;
        private EventHandler<OnSetTransferTemplatesEventArgs> prvOnSetTransferTemplates;
        private EventHandler<OnUnlockEmployeeEventArgs> prvOnUnlockEmployee;
        /// <summary>
        /// As with prvOnUnlockEmployee, the operator and employee forms of an action are separate
        /// fields, so each must be subscribed on its own.
        /// </summary>
        private EventHandler<OnUnlockOperatorEventArgs> prvOnUnlockOperator;
    }
}
