/*
 * Carries one log record's values together with the device they came from: address, port and ID,
 * then an enroll number, verify mode, in/out mode and date shaped like the ref outputs of
 * TalriliaSDK.GetGeneralLogData, plus a serial number.
 */
using System;

namespace Minolin.DeviceConsole.PlugIn.TalriliaDFace
{
    public class Args
    {
        /// <summary>
        /// Copies each argument into its property without checks, so a null IP or serial number is
        /// stored as null.
        /// </summary>
        public Args(string DeviceIP,
                    int DevicePort,
                    int DeviceID,
                    int SEnrollNumber,
                    int VerifyMode,
                    int InOutMode,
                    DateTime LogDate,
                    string serialNumber)
        {
            astrDeviceIP = DeviceIP;
            anDevicePort = DevicePort;
            vnDeviceID = DeviceID;
            anSEnrollNumber = SEnrollNumber;
            // Kept as a plain int rather than the VerifyMode enum, so any number the caller passes
            // is held unchanged.
            anVerifyMode = VerifyMode;
            anInOutMode = InOutMode;
            anLogDate = LogDate;
            SerialNumber = serialNumber;
        }

        /// <summary>
        /// Every setter in this class is private, so an instance cannot change after the
        /// constructor runs.
        /// </summary>
        public string astrDeviceIP
        {
            get;
            private set;
        }
        public int anDevicePort
        {
            get;
            private set;
        }
        public int vnDeviceID
        {
            get;
            private set;
        }
        public int anSEnrollNumber
        {
            get;
            private set;
        }
        public int anVerifyMode
        {
            get;
            private set;
        }
        public int anInOutMode
        {
            get;
            private set;
        }
        public DateTime anLogDate
        {
            get;
            private set;
        }
        public string SerialNumber
        {
            get;
            private set;
        }
    }
}
