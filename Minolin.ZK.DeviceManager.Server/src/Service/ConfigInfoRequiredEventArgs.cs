/*
 * Hands a device's serial number, options, version and language ID to event handlers. The handlers
 * fill in the configuration to send back. The constructor presets every setting except
 * DataTypeTimeStamps, Result, RealTimeEnable and EnableEncryption. Those stay null or false unless
 * a handler assigns them.
 */
using System;
using System.Collections.Generic;

namespace Minolin.ZK.DeviceManager.Server.Service {
	public class ConfigInfoRequiredEventArgs:EventArgs {
		public ConfigInfoRequiredEventArgs(string serialNumber,string options,string version,int languageID) {
			this.SerialNumber = serialNumber;
			this.Options = options;
			this.Version = version;
			this.LanguageID = languageID;

			// All three log stamps start as the text "0" rather than null, so they always have a
			// value to return.
			this.AccessLogTimeStamp = "0";
			this.OperationLogTimeStamp = "0";
			this.PhotoLogTimeStamp = "0";
			this.ErrorDelay = 60;
			this.Delay = 30;
			// The list starts with one entry, TimeSpan.Zero. Handlers that want other times must
			// clear or replace it, not only add.
			this.TransTimes = new List<TimeSpan>();
			this.TransTimes.Add(TimeSpan.Zero);
			this.TransInterval = 0;
			this.ServerVersion = "3.4.1 2010-06-07";
			// Only the AttLog flag is set by default. Other tables must be OR-ed in by a handler.
			this.TransFlags = TableFlag.AttLog;
			this.TimeZone = 3.5f;
		}
		public float TimeZone { get; set; }
		public int LanguageID { get; private set; }
		public string Version { get; private set; }
		public string Options { get; private set; }
		public string SerialNumber { get; private set; }

		public string AccessLogTimeStamp { get; set; }
		public string OperationLogTimeStamp { get; set; }
		public string PhotoLogTimeStamp { get; set; }
		public UInt16 ErrorDelay { get; set; }
		public UInt16 Delay { get; set; }
		public List<TimeSpan> TransTimes { get; set; }
		public byte TransInterval { get; set; }
		public TableFlag TransFlags { get; set; }
		public bool RealTimeEnable { get; set; }
		public bool EnableEncryption { get; set; }
		public string ServerVersion { get; set; }
		public Dictionary<Table,string> DataTypeTimeStamps { get; set; }
		public Result Result { get; set; }
	}
}
