/*
 * Parses a device's command reply, read as ASCII text of '&'-separated key=value pairs, into the
 * command ID, its return code and the cmd value.
 */
using System.IO;
using System.Text;
using System;

namespace Minolin.ZK.DeviceManager.Server.Service {
	public class CommandResultEventArgs:EventArgs {
		public CommandResultEventArgs(string serialNumber,Stream rawData) {
			this.SerialNumber = serialNumber;
			StreamReader rawDataReader = new StreamReader(rawData,Encoding.ASCII);
			string fullData = rawDataReader.ReadToEnd();
			string[] items = fullData.Split('&');
			foreach(string item in items) {
				// Pieces without '=' are skipped. The split is at the first '=', so "cmd=A=B"
				// gives the value "A=B".
				int seperatorIndex = item.IndexOf('=');
				if(seperatorIndex == -1)
					continue;
				string key=item.Substring(0,seperatorIndex);
				string value= item.Substring(seperatorIndex+1);
				// Keys ignore case and unknown keys are dropped; a repeated key keeps its last
				// value. For example, "ID=12&Return=0&CMD=INFO" gives UniqueID 12, ReturnValue 0
				// and AdditionalData "INFO". A non-numeric or negative id makes uint.Parse throw.
				switch(key.ToLower()){
					case "id":
						this.UniqueID = uint.Parse(value);
						break;
					case "return":
						this.ReturnValue = int.Parse(value);
						break;
					case "cmd":
						this.AdditionalData  = value;
						break;
				}
			}
		}
		public string SerialNumber {get; private set;}
		public uint UniqueID{get;private set;}
		public int ReturnValue{get;private set;}
		public string AdditionalData{get;private set;}
	}
}
