namespace Minolin.DeviceConsole.Service.ServiceHost
{
    /// <summary>Licence limitation keys of the service itself (the device plug-ins use their category IDs); they stay below AbilityLimitationLength.</summary>
    public enum Limitation : short
    {
        Server = 16,
        RemoteIdentification = 17
    }
}

namespace Minolin.DeviceConsole.Service.BaseValues
{
    /// <summary>Licence limitation keys of operator features.</summary>
    public enum LimitationType : short
    {
        NumberOfDevicesAssignedToAdmin = 15
    }
}

namespace Minolin.DeviceConsole.Service.ServiceHost
{
    /// <summary>The names of the Settings table's rows that the general settings read and write.</summary>
    public enum Settings
    {
        DefaultPassword,
        MaxBackupCount,
        MaxBackupDay,
        MaxLogCount,
        MaxLogDay,
        PersonnelSearchResultOutPut,
        DeviceSearchResultOutPut,
        TrafficSearchResultOutPut,
        TokenExpirationTimeout,
        MaxWrongPasswordCount,
        ResetFailCountDuration,
        UserLockDuration,
        EmployeeMaxWrongPasswordCount,
        EmployeeResetFailCountDuration,
        EmployeeLockDuration,
        BackupScheduling,
        IsActiveArchiveTrafficLog,
        ArchiveTrafficLogBeforeDaysAgo
    }
}
