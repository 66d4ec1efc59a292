/*
 * Event data for an identification request: the employee code is fixed at construction, while
 * handlers may set the mode and message.
 */
using System;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    public class IdentificationRequestEventArgs : EventArgs
    {
        public IdentificationRequestEventArgs(long employeeCode)
        {
            this.EmployeeCode = employeeCode;
        }

        public IdentificationMode IdentificationMode { get; set; }

        public long EmployeeCode { get; private set; }

        public string Message { get; set; }
    }
}
