/*
 * Turns the comma-separated info string a device reports into typed, read-only properties, all set
 * once in the constructor. The first six fields are required, so a shorter string throws
 * IndexOutOfRangeException; the later fields are read only when present. A malformed number or
 * address makes int.Parse or IPAddress.Parse throw, so no partly filled instance is returned.
 */
using System;
using System.Net;

namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public class DeviceInfoEventArgs : EventArgs
    {
        /// <summary>
        /// A null data string fails at Split with a NullReferenceException.
        /// </summary>
        public DeviceInfoEventArgs(String serialNumber, String data)
        {
            SerialNumber = serialNumber;

            // Comma list: firmware, users, fingerprints, records, IP, fingerprint version, then
            // optionally face version, faces per template, faces and a three-character capability
            // flag string.
            String[] result = data.Split(',');
            FirmwareVersion = result[0];
            UserCount = int.Parse(result[1]);
            FingerprintCount = int.Parse(result[2]);
            AttendanceRecordCount = int.Parse(result[3]);
            IPAddress = System.Net.IPAddress.Parse(result[4]);
            FingerprintVersion = result[5];
            if (result.Length > 6)
            {
                FaceVersion = result[6];
                // Each optional field is checked on its own. With eight fields, FaceVersion and
                // FaceCountPerTemplate are set, while FaceCount stays 0 and the three flags stay
                // null.
                if (result.Length > 7)
                    FaceCountPerTemplate = int.Parse(result[7]);
                if (result.Length > 8)
                    FaceCount = int.Parse(result[8]);
                if (result.Length > 9)
                {
                    // The flag string needs at least three characters or indexing throws. Any
                    // character other than '1' reads as false, so "1x0" gives true, false, false.
                    FingerprintDownloadSupported = result[9][0] == '1';
                    FaceDownloadSupported = result[9][1] == '1';
                    UserImageDownloadSupported = result[9][2] == '1';
                }
            }
        }

        public String SerialNumber
        {
            get;
            private set;
        }

        public String FirmwareVersion
        {
            get;
            private set;
        }

        public Int32 UserCount
        {
            get;
            private set;
        }

        public Int32 FingerprintCount
        {
            get;
            private set;
        }

        public Int32 AttendanceRecordCount
        {
            get;
            private set;
        }

        public IPAddress IPAddress
        {
            get;
            private set;
        }

        public String FingerprintVersion
        {
            get;
            private set;
        }

        public String FaceVersion
        {
            get;
            private set;
        }

        public Int32 FaceCountPerTemplate
        {
            get;
            private set;
        }

        /// <summary>
        /// Left at 0 when the device sends fewer than nine fields, so 0 cannot tell "no faces" from
        /// "not reported".
        /// </summary>
        public Int32 FaceCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Null means the device did not report capabilities, which is not the same as false.
        /// </summary>
        public bool? FingerprintDownloadSupported
        {
            get;
            private set;
        }

        public bool? FaceDownloadSupported
        {
            get;
            private set;
        }

        public bool? UserImageDownloadSupported
        {
            get;
            private set;
        }

    }
}
