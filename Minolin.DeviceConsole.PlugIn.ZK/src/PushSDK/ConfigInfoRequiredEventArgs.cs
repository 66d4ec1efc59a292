/*
 * Stores the serial number, options, version and language a device reports, alongside writable
 * settings that handlers may change. The constructor presets them: timestamps "0", ErrorDelay 60,
 * Delay 30, a single zero transfer time, TransInterval 0 and attendance-log transfer only.
 */
using System;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public class ConfigInfoRequiredEventArgs : EventArgs
    {
        public ConfigInfoRequiredEventArgs(String serialNumber, string options, String version, int languageID)
        {
            SerialNumber = serialNumber;
            Options = options;
            Version = version;
            LanguageID = languageID;

            AccessLogTimeStamp = "0";
            OperationLogTimeStamp = "0";
            PhotoLogTimeStamp = "0";
            ErrorDelay = 60;
            Delay = 30;
            TransTimes = new List<TimeSpan>();
            // TransTimes starts with one entry, TimeSpan.Zero, so it has an element until a
            // handler clears or replaces it.
            TransTimes.Add(TimeSpan.Zero);
            TransInterval = 0;
            ServerVersion = "3.4.1 2010-06-07";
            // Only the AttLog bit is set; the TableFlag values are powers of two, so more can be
            // ORed in, e.g. AttLog|OpLog is 3.
            TransFlags = TableFlag.AttLog;
            TimeZone = 3.5F;
        }

        public float TimeZone { get; set; }

        public int LanguageID
        {
            get;
            private set;
        }
        public string Version
        {
            get;
            private set;
        }
        public string Options
        {
            get;
            private set;
        }
        public string SerialNumber
        {
            get;
            private set;
        }

        public string AccessLogTimeStamp { get; set; }

        public string OperationLogTimeStamp { get; set; }

        public string PhotoLogTimeStamp { get; set; }

        public UInt16 ErrorDelay { get; set; }

        public UInt16 Delay { get; set; }

        public List<TimeSpan> TransTimes { get; set; }

        public byte TransInterval { get; set; }

        public TableFlag TransFlags { get; set; }

        /// <summary>
        /// RealTimeEnable and EnableEncryption are not set by the constructor, so they start false.
        /// </summary>
        public bool RealTimeEnable { get; set; }

        public bool EnableEncryption { get; set; }

        public String ServerVersion { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null until a handler assigns it.
        /// </summary>
        public Dictionary<Table, String> DataTypeTimeStamps { get; set; }

        public Result Result { get; set; }
    }
}
