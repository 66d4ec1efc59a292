using System;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Describes traffic type that can be defined base on enviroment.
    /// </summary>
    public class CustomTrafficType
    {
        /// <summary>
        /// <para>Gets or sets code of custom traffic.</para> 
        /// <para>Value can be between 128 and 255.</para>
        /// </summary>
        public int Code;

        /// <summary>
        /// Gets or sets Name of custom traffic.
        /// </summary>
        public string Name;
    }

    /// <summary>
    /// Describes extra data of an employee.
    /// </summary>
    public class EmployeeExtraData
    {
        /// <summary>
        /// Gets or sets the type of device.
        /// </summary>
        public string DeviceTypeKey
        {
            // Identifies which device type's extra-property schema UniqueName refers to.
            get; set;
        }

        /// <summary>
        /// Gets or sets the unique name that is bound to setting.
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// Gets or sets Setting value.
        /// </summary>
        public object Value { get; set; }
    }
    
    /// <summary>
    /// Describes an employee.
    /// </summary>
    public class Employee
    {
        /// <summary>
        /// Gets or sets the full name of employee.
        /// </summary>
        public string FullName { get; set; }
        /// <summary>
        /// Gets or sets the employee code.
        /// </summary>
        public Int64 EmployeeCode { get; set; }
        /// <summary>
        /// Gets or sets the identification method of employee.
        /// </summary>
        public IdentificationMode IdentificationType { get; set; }

        /// <summary>
        /// Gets or sets the employee identifications.
        /// </summary>
        public List<IdentificationInfo> IdentificationInfos { get; set; }

        /// <summary>
        /// <para>Gets or sets the value that indicates whether employee is administrator or not fro device.</para>
        /// <para>If employee is the administrator, he can enter setting mode of device.</para>
        /// </summary>
        public bool IsAdmin { get; set; }

        /// <summary>
        /// Gets ot sets the face image of employee.
        /// </summary>
        public byte[] ImageData { get; set; }

        /// <summary>
        /// Gets or sets the message of employee.
        /// </summary>
        public string EmployeeMessage { get; set; }
        /// <summary>
        /// Gets or sets the value that indicates whether this employee is inclusive or not.
        /// </summary>
        /// <remarks>
        /// Inclusive means that only one identification method of this employee is valid at specific time.
        /// </remarks>
        public bool Inclusive { get; set; }
        /// <summary>
        /// Gets or sets extra data for a employee.
        /// </summary>
        public List<EmployeeExtraData> EmployeeExtraDatas;

        // Card-terminal data the service's send/read handlers (021) pass on.
        public string CustomerEmployeeID { get; set; }
        public byte[] Photo { get; set; }
        public int Permission { get; set; }
        public DateTime? StartValidation { get; set; }
        public DateTime? EndValidation { get; set; }
    }
}
