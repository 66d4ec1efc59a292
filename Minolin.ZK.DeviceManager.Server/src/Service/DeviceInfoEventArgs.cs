/*
 * Parses the comma-separated INFO string a device sends with a command poll into typed properties.
 * The first six items are required: fewer items throw IndexOutOfRangeException, and a non-numeric
 * count throws FormatException from Int32.Parse. Items seven to ten are read only when present.
 * Absent ones leave the face fields at null or 0 and the three download flags at null.
 */
using System;
using System.Net;

namespace Minolin.ZK.DeviceManager.Server.Service {
	public class DeviceInfoEventArgs:EventArgs{
		public DeviceInfoEventArgs(string serialNumber,string data) {
			this.SerialNumber = serialNumber;
			string[] items = data.Split(',');
			this.FirmwareVersion = items[0];
			this.UserCount = Int32.Parse(items[1]);
			this.FingerprintCount = Int32.Parse(items[2]);
			this.AttendanceRecordCount = Int32.Parse(items[3]);
			this.IPAddress = IPAddress.Parse(items[4]);
			this.FingerprintVersion = items[5];
			if(items.Length > 6) {
				this.FaceVersion = items[6];
				if(items.Length > 7)
					this.FaceCountPerTemplate = int.Parse(items[7]);
				if(items.Length > 8)
					this.FaceCount = int.Parse(items[8]);
				if(items.Length > 9) {
					// The tenth item is read character by character, e.g. '101' gives fingerprint
					// true, face false and user image true.
					this.FingerprintDownloadSupported = items[9][0] == '1';
					this.FaceDownloadSupported = items[9][1] == '1';
					this.UserImageDownloadSupported = items[9][2] == '1';
				}
			}
		}
		public string SerialNumber { get; private set; }
		public string FirmwareVersion { get; private set; }
		public int UserCount { get; private set; }
		public int FingerprintCount { get; private set; }
		public int AttendanceRecordCount { get; private set; }
		public IPAddress IPAddress { get; private set; }
		public string FingerprintVersion { get; private set; }

		public string FaceVersion { get; private set; }
		public int FaceCountPerTemplate { get; private set; }
		public int FaceCount { get; private set; }
		
		public bool? FingerprintDownloadSupported { get; private set; }
		public bool? FaceDownloadSupported { get; private set; }
		public bool? UserImageDownloadSupported { get; private set; }
	}
}
