/*
 * Event data for verify, user authentication and admin existence requests. Constructors fix who or
 * what the request is about, while settable properties let handlers write their answers back.
 */
using System;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    public class VerifyRequestEventArgs : EventArgs
    {
        /// <summary>
        /// After construction only IdentificationMode, IsIdentify and Message can change; the data,
        /// type and employee code stay fixed.
        /// </summary>
        public VerifyRequestEventArgs(byte[] identificationData, DeviceIdentificationType identificationType, long employeeCode)
        {
            this.IdentificationData = identificationData;
            this.IdentificationType = identificationType;
            this.EmployeeCode = employeeCode;
        }

        public byte[] IdentificationData { get; private set; }
        public DeviceIdentificationType IdentificationType { get; private set; }
        public IdentificationMode IdentificationMode { get; set; }

        public long EmployeeCode { get; private set; }

        public bool IsIdentify { get; set; }
        public string Message { get; set; }
    }

    public class UserAuthenticationRequestEventArgs : EventArgs
    {
        public UserAuthenticationRequestEventArgs(long employeeCode)
        {
            this.EmployeeCode = employeeCode;
        }

        public IdentificationMode IdentificationMode { get; set; }

        public long EmployeeCode { get; private set; }
        /// <summary>
        /// Every property except EmployeeCode has a public setter. Until a handler sets them,
        /// FullName and Image are null and the flags are false.
        /// </summary>
        public string FullName { get; set; }
        public byte[] Image { get; set; }
        public bool IsAdmin { get; set; }
        public bool Find { get; set; }
        public bool Inclusive { get; set; }
    }

    public class DeviceAdminRequestEventArgs : EventArgs
    {
        public DeviceAdminRequestEventArgs()
        {
        }

        /// <summary>
        /// Stays false unless a handler sets it.
        /// </summary>
        public bool HasAdmin { get; set; }
    }
}
