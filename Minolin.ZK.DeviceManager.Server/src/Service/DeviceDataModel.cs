/*
 * Typed, read-only views over device data records. Each property reads a key from DataFields and
 * parses it again on every access, so a malformed value throws only when that property is read.
 * The record types are told apart by their identifying key, such as "user pin", "fp pin" or "face
 * pin".
 */
using System;

namespace Minolin.ZK.DeviceManager.Server.Service {
	public class UserInfo:DeviceData {
		public long UserID { get {
				return Int64.Parse(DataFields["user pin"]);
			} }
		public string Name { get { return DataFields["name"]; } }
		public string Password { get { return DataFields["password"]; } }
		public string Card { get { return DataFields["card"]; } }
		public string Group { get { return DataFields["grp"]; } }
	}
	public class FingerprintData:DeviceData {
		public long UserID { get { return Int64.Parse(DataFields["fp pin"]); } }
		public int FingerprintID { get { return Int32.Parse(DataFields["fid"]); } }
		/// <summary>
		/// Accepts numeric text, where any nonzero number is true, or "true"/"false" in any case.
		/// So "1" gives true, "0" gives false and "True" gives true. Any other text makes
		/// Boolean.Parse throw.
		/// </summary>
		public bool IsValid { get { int number; return Int32.TryParse(DataFields["valid"], out number) ? number != 0 : Boolean.Parse(DataFields["valid"]); } }
		/// <summary>
		/// The template is Base64-decoded on each read, so every call returns a new array.
		/// </summary>
		public byte[] FingerprintImage { get { return Convert.FromBase64String(DataFields["tmp"]); } }
	}
	public class OperationLogData:DeviceData {
		/// <summary>
		/// The positional keys run from "1" to "7", unlike AttendanceData, which starts at "0".
		/// </summary>
		public int OperationCode { get { return Int32.Parse(DataFields["1"]); } }
		public int AdministratorID { get { return Int32.Parse(DataFields["2"]); } }
		public DateTime DateTime { get { return DateTime.Parse(DataFields["3"]); } }
		public Int32 Object1 { get { return Int32.Parse(DataFields["4"]); } }
		public Int32 Object2 { get { return Int32.Parse(DataFields["5"]); } }
		public Int32 Object3 { get { return Int32.Parse(DataFields["6"]); } }
		public Int32 Object4 { get { return Int32.Parse(DataFields["7"]); } }
	}
	public class UserPictureData:DeviceData {
		public long UserID { get { return Int64.Parse(DataFields["userpic pin"]); } }
		public string FileName { get { return DataFields["filename"]; } }
		/// <summary>
		/// Size is parsed from the record's own field, not from the length of the decoded Image, so
		/// the two can differ.
		/// </summary>
		public Int32 Size { get { return Int32.Parse(DataFields["size"]); } }
		public byte[] Image { get { return Convert.FromBase64String(DataFields["content"]); } }
	}
	public class FaceData:DeviceData {
		public long UserID { get { return Int64.Parse(DataFields["face pin"]); } }
		/// <summary>
		/// The "fid" key is shared with FingerprintData; the "face pin" key is what identifies this
		/// record type.
		/// </summary>
		public Int32 FaceID { get { return Int32.Parse(DataFields["fid"]); } }
		public Int32 Size { get { return Int32.Parse(DataFields["size"]); } }
		/// <summary>
		/// Same rule as FingerprintData.IsValid: nonzero numbers or "true" in any case give true.
		/// </summary>
		public bool IsValid { get { int number; return Int32.TryParse(DataFields["valid"], out number) ? number != 0 : Boolean.Parse(DataFields["valid"]); } }
		public byte[] FaceImage { get { return Convert.FromBase64String(DataFields["tmp"]); } }
	}
}
