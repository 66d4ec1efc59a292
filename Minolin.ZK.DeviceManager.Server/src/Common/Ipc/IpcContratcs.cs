/*
 * Defines a WCF contract for talking over named pipes to the device-manager server. IZkWcfService
 * declares asynchronous operations to read device connection states, fetch or clear attendance
 * logs, refresh devices and read or set a device clock, and IpcZkWcfClient exposes a typed channel
 * to call them. Most replies derive from BaseResult and add their payload, such as a list of
 * DeviceStateInfo or AttendanceLog entries. Every entity and enum carries the same data-contract
 * namespace, so client and service must both be built against these definitions for messages to
 * deserialize.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using Solmevel;
using Solmevel.ServiceModel;
using OperationContractAttribute = System.ServiceModel.OperationContractAttribute;
using ServiceContractAttribute = System.ServiceModel.ServiceContractAttribute;

// ReSharper disable InconsistentNaming

namespace Minolin.ZK.DeviceManager.Server.Common.Ipc {
	#region Clinent

	/// <summary>
	/// Uses NetNamedPipeBinding, so the client can only reach a service endpoint on the same
	/// machine.
	/// </summary>
	public class IpcZkWcfClient : WcfClientBase<IZkWcfService, NetNamedPipeBinding> {
		/// <summary>
		/// Passes the endpoint address and binding options through to the base class, together with
		/// a fixed false argument.
		/// </summary>
		public IpcZkWcfClient(string address, BindingOptionsClass bindingOptions)
			: base(address, false, bindingOptions) {
		}

		/// <summary>
		/// Exposes the inherited Channel typed as the contract. Each operation on it returns a Task
		/// that completes when the service reply arrives.
		/// </summary>
		public IZkWcfService ClientChannel => Channel;
	}

	#endregion

	#region Service

	[ServiceContract]
	public interface IZkWcfService {
		[OperationContract]
		Task<BaseResult> ClearLogs(int deviceID);

		[OperationContract]
		Task<DeviceStateResult> GetDeviceStates();

		/// <summary>
		/// Either date bound may be null, and the null goes to the service unchanged. How an open
		/// bound is treated is decided on the service side.
		/// </summary>
		[OperationContract]
		Task<TrafficResult> GetDeviceLogs(int deviceID, DateTime? fromDate, DateTime? toDate);

		[OperationContract]
		Task<BaseResult> UpdateDevices();

		[OperationContract]
		Task<DeviceDateTimeResult> GetDeviceDateTime(int deviceID);

		[OperationContract]
		Task<BaseResult> SetDeviceDateTime(int deviceID, DateTime dateTime);

	}

	#endregion

	#region Entites

	#region Devices

	[DataContract(Namespace = "http://www.vendor.example/zk/Server/definition")]
	public class DeviceStateInfo {
		[DataMember]
		public int DeviceID { get; set; }

		[DataMember]
		public ConnectionState ConnectionState { get; set; }

		/// <summary>
		/// Nullable, so a state entry can be sent without any address.
		/// </summary>
		[DataMember]
		public IPv4? IPAddress { get; set; }
	}

	[DataContract(Namespace = "http://www.vendor.example/zk/Server/definition")]
	public class DeviceStateResult : BaseResult {
		[DataMember]
		public List<DeviceStateInfo> DeviceInfos { get; set; }
	}

	[DataContract(Namespace = "http://www.vendor.example/zk/Server/definition")]
	public class DeviceDateTimeResult : BaseResult {
		/// <summary>
		/// Nullable, so a result can be returned with no time value.
		/// </summary>
		[DataMember]
		public DateTime? DateTime { get; set; }
	}

	#endregion

	#region Logs

	/// <summary>
	/// Registers the two enum types with the data-contract serializer for this entity.
	/// </summary>
	[KnownType(typeof(VerifyMode))]
	[KnownType(typeof(InOutMode))]
	[DataContract(Namespace = "http://www.vendor.example/zk/Server/definition")]
	public class AttendanceLog : DataEntity {
		[DataMember]
		public int DeviceID { get; set; }

		[DataMember]
		public long UserID { get; set; }

		[DataMember]
		public VerifyMode VerifyMode { get; set; }

		[DataMember]
		public InOutMode InOutMode { get; set; }

		[DataMember]
		public DateTime DateTime { get; set; }

		[DataMember]
		public bool IsChecked { get; set; }
	}

	[DataContract(Namespace = "http://www.vendor.example/zk/Server/definition")]
	public class TrafficResult : BaseResult {
		[DataMember]
		public List<AttendanceLog> AttendanceLogs { get; set; }
	}

	#endregion

	#region Global

	/// <summary>
	/// The serializer sends members that carry EnumMember by name, so renaming a member changes the
	/// message format on both sides.
	/// </summary>
	[DataContract(Namespace = "http://www.vendor.example/zk/Server/definition")]
	public enum OperationResult {
		[EnumMember]
		NotConnected = 0,

		[EnumMember]
		TimeOut = 1,

		[EnumMember]
		Success = 2,

		[EnumMember]
		Error = 3,
	}

	[DataContract(Namespace = "http://www.vendor.example/zk/Server/definition")]
	public enum ConnectionState {
		[EnumMember]
		Unknown = 0,

		[EnumMember]
		Disconnected = 1,

		[EnumMember]
		Connecting = 2,

		[EnumMember]
		Connected = 3,

		[EnumMember]
		IncorrectPassword = 4
	}

	[DataContract(Namespace = "http://www.vendor.example/zk/Server/definition")]
	public enum VerifyMode {
		[EnumMember]
		FingerprintOrPasswordOrCard = 0,
		[EnumMember]
		Fingerprint = 1,
		[EnumMember]
		Pin = 2,
		[EnumMember]
		Password = 3,
		[EnumMember]
		Card = 4,
		[EnumMember]
		FingerprintAndCard = 5,
		[EnumMember]
		FingerprintOrPassword = 6,
		[EnumMember]
		FingerprintOrCard = 7,
		[EnumMember]
		PasswordOrCard = 8,
		[EnumMember]
		PinAndFingerprint = 9,
		[EnumMember]
		FingerprintAndPassword = 10,
		[EnumMember]
		PasswordAndCard = 11,
		[EnumMember]
		FingerprintAndPasswordAndCard = 12,
		[EnumMember]
		PinAndFingerprintAndPassword = 13,
		[EnumMember]
		FingerprintAndCardOrPin = 14,
		[EnumMember]
		Face = 15,
		[EnumMember]
		FaceAndFingerprint = 16,
		[EnumMember]
		FaceAndPassword = 17,
		[EnumMember]
		FaceAndCard = 18,
		[EnumMember]
		FaceAndFingerprintAndCard = 19,
		[EnumMember]
		FaceAndFingerprintAndPassword = 20,
		[EnumMember]
		Other = 21
	}

	[DataContract(Namespace = "http://www.vendor.example/zk/Server/definition")]
	public enum InOutMode {
		[EnumMember]
		CheckIn = 0,
		[EnumMember]
		CheckOut = 1,
		[EnumMember]
		BreakOut = 2,
		[EnumMember]
		BreakIn = 3,
		[EnumMember]
		OtIn = 4,
		[EnumMember]
		OtOut = 5,
		[EnumMember]
		Normal = 99
	}

	#endregion

	#endregion
}
