using System;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Describes a traffic log converted from a file.
    /// </summary>
    public class TrafficLog
    {
        /// <summary>
        /// Initialize a new instance of TrafficLog class.
        /// </summary>
        /// <param name="trafficDate">The traffic date time</param>
        /// <param name="employeeCode">The employee code of user</param>
        /// <param name="trafficType">The Traffic type</param>
        /// <param name="trafficTypeCode">The custom code for custom traffic</param>
        /// <param name="faceShot">The face shot</param>
        /// <param name="identificationType">The identification type</param>
        public TrafficLog(DateTime trafficDate, long? employeeCode, TrafficType trafficType, int trafficTypeCode, byte[] faceShot, IdentificationMode identificationType)
        {
            TrafficDate = trafficDate;
            // A null employee code means the traffic could not be linked to an employee.
            EmployeeCode = employeeCode;
            TrafficType = trafficType;
            // This only means something for custom traffic; the surrounding comment puts custom
            // codes in the range 128 to 255.
            TrafficTypeCode = trafficTypeCode;
            FaceShot = faceShot;
            IdentificationType = identificationType;
        }

        /// <summary>
        /// Gets the traffic date time.
        /// </summary>
        public DateTime TrafficDate { get; private set; }

        /// <summary>
        /// Gets the employee code of user.
        /// </summary>
        public long? EmployeeCode { get; private set; }

        /// <summary>
        /// Gets the traffic type.
        /// </summary>
        public TrafficType TrafficType { get; private set; }

        /// <summary>
        /// Gets the custom code for custom traffic.
        /// </summary>
        public int TrafficTypeCode { get; private set; }

        /// <summary>
        /// Gets the face shot.
        /// </summary>
        public byte[] FaceShot { get; private set; }

        /// <summary>
        /// Gets the identification type.
        /// </summary>
        public IdentificationMode IdentificationType { get; private set; }
    }
}
