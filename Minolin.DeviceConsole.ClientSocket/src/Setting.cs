/*
 * Data contract carrying the system settings in one object. It holds operator and employee
 * password-failure and lock limits, log and backup retention limits, backup and traffic-download
 * schedules with their enable flags, and the token timeout. It also holds search-result sizes and
 * traffic-log archiving. Most members are nullable, so a setting can travel unset rather than as
 * zero.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class Setting
    {
        [DataMember]
        public string DefaultPassword { get; set; }

        /// <summary>
        /// byte? limits the count to 0 through 255, and EmployeeMaxWrongPasswordCount uses the same
        /// type and range.
        /// </summary>
        [DataMember]
        public byte? MaxWrongPasswordCount { get; set; }

        [DataMember]
        public int? UserLockDuration { get; set; }

        [DataMember]
        public int? ResetFailCountDuration { get; set; }

        /// <summary>
        /// ushort? allows 0 to 65535 log entries, while MaxLogDay as byte? allows 0 to 255.
        /// </summary>
        [DataMember]
        public ushort? MaxLogCount { get; set; }

        [DataMember]
        public byte? MaxLogDay { get; set; }

        [DataMember]
        public int? MaxBackupCount { get; set; }

        [DataMember]
        public int? MaxBackupDay { get; set; }

        [DataMember]
        public Scheduling BackupScheduling { get; set; }

        [DataMember]
        public bool IsBackupSchedulingEnabled { get; set; }

        [DataMember]
        public Scheduling TrafficDownloadScheduling { get; set; }

        [DataMember]
        public bool IsTrafficDownloadSchedulingEnabled { get; set; }

        [DataMember]
        public int? TokenExpirationTimeout { get; set; }

        [DataMember]
        public byte? EmployeeMaxWrongPasswordCount { get; set; }

        [DataMember]
        public int? EmployeeLockDuration { get; set; }

        [DataMember]
        public int? EmployeeResetFailCountDuration { get; set; }

        [DataMember]
        public int? TrafficSearchResultOutPut { get; set; }

        [DataMember]
        public int? PersonnelSearchResultOutPut { get; set; }

        [DataMember]
        public int? DeviceSearchResultOutPut { get; set; }

        [DataMember]
        public bool IsActiveArchiveTrafficLog { get; set; }

        /// <summary>
        /// Plain int, unlike most neighbours, so it is always sent, as 0 when unset.
        /// </summary>
        [DataMember]
        public int ArchiveTrafficLogBeforeDaysAgo { get; set; }
    }
}
