/*
 * Typed, read-only views over one device record's fields. Attendance values come from the
 * positional keys "0" to "4". Photo values come from named keys, and the image comes from the
 * inherited AttPhoto bytes. Each getter parses again on every read, so a malformed value throws
 * only when its property is read.
 */
using System;

namespace Minolin.ZK.DeviceManager.Server.Service {
	public  class AttendanceData:DeviceData {
		public long UserID { get { return Int64.Parse(DataFields["0"]); } }
		public DateTime DateTime { get { return DateTime.Parse(DataFields["1"]); } }
		/// <summary>
		/// Enum.Parse ignores case here and also accepts numeric text, so "checkin" and "CheckIn"
		/// give the same value.
		/// </summary>
		public AttendanceType Type { get { return (AttendanceType)Enum.Parse(typeof(AttendanceType),DataFields["2"],true); } }
		public VerificationMode VerificationMode { get { return (VerificationMode)Enum.Parse(typeof(VerificationMode),DataFields["3"],true); } }
		public string WorkCode { get { return DataFields["4"]; } }
	}
	public  class AttendancePhoto:DeviceData {
		public string SerialNumber { get { return DataFields["sn"]; } }
		public int Size { get { return int.Parse(DataFields["size"]); } }
		public string FileName { get { return DataFields["pin"]; } }
		/// <summary>
		/// Case-sensitive exact match, so "RealUpload" yields false.
		/// </summary>
		public bool IsRealTime { get { return DataFields["cmd"]=="realupload"; } }
		public byte[] Image {get {return AttPhoto;}}
	}
}
