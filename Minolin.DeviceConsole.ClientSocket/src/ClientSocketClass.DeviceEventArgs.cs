/*
 * Unpacks the positional object arrays from asynchronous service calls into typed completion event
 * arguments, with one class per client socket operation. Each class overrides SetValues and reads
 * slot 0 as the operation's Result, then any further payload from slot 1 onward in a fixed order.
 * That slot order is a contract with whatever builds the array, so adding or reordering a returned
 * value means changing the producer and the matching SetValues together. The classes share no
 * state; each instance only holds values assigned from its own array.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Solmevel.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
	public partial class ClientSocketClass
	{
		#region LoginClass
		/// <summary>
		/// Login outcome read from three slots: Result, the new token bytes and the Operator.
		/// NewToken and Operator have private setters, so only SetValues fills them.
		/// </summary>
		public class LoginCompletedEventArgs : OperationCompletedEventArgs
		{
			public byte[] NewToken { get; private set; }

			public Operator Operator { get; private set; }

			public Result Result { get; set; }

			/// <summary>
			/// Needs at least three slots. A shorter array throws IndexOutOfRangeException, and a
			/// slot of another type throws InvalidCastException. A null in slot 1 leaves NewToken
			/// null instead of failing, because byte[] is a reference-type cast.
			/// </summary>
			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.NewToken = (byte[])results[1];
				this.Operator = (Operator)results[2];
			}
		}
		#endregion

		#region LogoutClass
		public class LogoutCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}
		#endregion

		#region Group
		/// <summary>
		/// Unlike most classes here, this one exposes the Result as ReturnedValue. Code that
		/// handles several completion types through a Result property will not find one on this
		/// class.
		/// </summary>
		public class GetGroupCompletedEventArgs : OperationCompletedEventArgs
		{
			public List<Group> Groups { get; private set; }
			public Result ReturnedValue { get; set; }

			protected override void SetValues(object[] results)
			{
				this.ReturnedValue = (Result)results[0];
				// The cast needs a List<Group> instance in slot 1. Any other collection of groups,
				// such as an array, throws InvalidCastException even when its contents are the
				// same.
				this.Groups = (List<Group>)results[1];
			}
		}

		/// <summary>
		/// Slot 1 holds the Group the service sent back after the add. Its setter is public, unlike
		/// the list-bearing classes, so handlers can replace it.
		/// </summary>
		public class AddGroupCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			public Group Group { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.Group = (Group)results[1];
			}
		}
		/// <summary>
		/// Result-only classes like this one need an array of at least one element, and they ignore
		/// any later slots. The same holds for every class whose SetValues reads only slot 0.
		/// </summary>
		public class EditGroupCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}
		public class RemoveGroupCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}

		#endregion

		#region AccessTemplate
		public class GetAccessTemplateCompletedEventArgs : OperationCompletedEventArgs
		{
			public List<AccessTemplate> AccessTemplates { get; private set; }
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.AccessTemplates = (List<AccessTemplate>)results[1];
			}
		}

		public class AddAccessTemplateCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			public AccessTemplate AccessTemplate { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.AccessTemplate = (AccessTemplate)results[1];
			}
		}
		public class EditAccessTemplateCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}
		public class RemoveAccessTemplateCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}
		#endregion

		#region Devices

		/// <summary>
		/// Reads four slots in order: Result, the device list, an int count and a bool last-page
		/// flag.
		/// </summary>
		public class GetDevicesCompletedEventArgs : OperationCompletedEventArgs
		{
			public List<Device> Devices { get; private set; }

			public Result Result { get; set; }

			public int TotalDevices { get; set; }

			public bool IsLastPage { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.Devices = (List<Device>)results[1];
				// Slots 2 and 3 are unboxed, not converted. A boxed long 5 in slot 2 throws
				// InvalidCastException even though 5 fits in an int, and a null in either slot
				// throws NullReferenceException instead of giving 0 or false.
				this.TotalDevices = (int)results[2];
				this.IsLastPage = (bool)results[3];
			}
		}

		public class GetDeviceInfoCompletedEventArgs :
			OperationCompletedEventArgs
		{

			public DeviceInfo DeviceInfo { get; private set; }
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.DeviceInfo = (DeviceInfo)results[1];
			}
		}

		public class AddDeviceCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			public Device Device { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				Device = (Device)results[1];
			}
		}
		public class EditDeviceCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}
		public class RemoveDeviceCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}

		#endregion

		#region DeviceTyle
		/// <summary>
		/// Like the group listing, this class names its Result ReturnedValue, and its device-type
		/// list has a private setter.
		/// </summary>
		public class GetDeviceTypeCompletedEventArgs : OperationCompletedEventArgs
		{
			public List<DeviceType> DeviceTypes { get; private set; }
			public Result ReturnedValue { get; set; }

			protected override void SetValues(object[] results)
			{
				ReturnedValue = (Result)results[0];
				DeviceTypes = (List<DeviceType>)results[1];
			}
		}
		#endregion

		#region DeviceTypeParameter

		/// <summary>
		/// Slot 1 must be a List&lt;PlugInParameter&gt;. A null there leaves Parameters null, so
		/// handlers must check it before enumerating.
		/// </summary>
		public class GetDeviceTypeParametersCompletedEventArgs : OperationCompletedEventArgs
		{
			public List<PlugInParameter> Parameters { get; private set; }
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				Result = (Result)results[0];
				Parameters = (List<PlugInParameter>)results[1];
			}
		}
		#endregion

		#region UpdateDevice
		/// <summary>
		/// Errors comes from slot 1 next to the Result. A producer that sends only the Result makes
		/// this SetValues throw on the missing slot.
		/// </summary>
		public class UpdateDeviceCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }
			public List<UpdateEmployeeDevice> Errors { get; private set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.Errors = (List<UpdateEmployeeDevice>)results[1];
			}
		}
		#endregion

		#region OverWriteDevice

		public class OverwriteDeviceCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}

		#endregion

		#region DeviceUpdate

		/// <summary>
		/// Slot 1 must be a List&lt;DeviceEmployeeStatus&gt;. Result is assigned first, so an
		/// invalid-cast failure on slot 1 leaves Result already set on the instance.
		/// </summary>
		public class GetDeviceCurrentEmployeeCompletedEventArgs : OperationCompletedEventArgs
		{
			public List<DeviceEmployeeStatus> Employees { get; private set; }
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.Employees = (List<DeviceEmployeeStatus>)results[1];
			}
		}
		public class GetDeviceUpdatePreviewCompletedEventArgs : OperationCompletedEventArgs
		{
			public List<DeviceUpdate> Results { get; private set; }
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.Results = (List<DeviceUpdate>)results[1];
			}
		}
		#endregion

		#region DeviceExtraSetting

		/// <summary>
		/// specials takes slot 1 as a Dictionary&lt;string, string&gt; with its lower-case name as
		/// it stands. A null slot leaves it null.
		/// </summary>
		public class GetDeviceExtraSettingCompletedEventArgs : OperationCompletedEventArgs
		{
			public Dictionary<string, string> specials { get; private set; }
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.specials = (Dictionary<string, string>)results[1];
			}
		}
		public class SetDeviceExtraSettingCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}
		#endregion

		#region GeneralSetting
		/// <summary>
		/// Setting takes slot 1 as a single DeviceSetting, not a list.
		/// </summary>
		public class GetGeneralSettingCompletedEventArgs : OperationCompletedEventArgs
		{
			public DeviceSetting Setting { get; private set; }
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.Setting = (DeviceSetting)results[1];
			}
		}

		public class SetGeneralSettingCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}

		public class DisplayMessageCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}
		/// <summary>
		/// DeviceStatuses takes slot 1 and needs the concrete List&lt;DeviceStatus&gt; type.
		/// </summary>
		public class GetDeviceConnectionStateCompletedEventArgs : OperationCompletedEventArgs
		{
			public List<DeviceStatus> DeviceStatuses { get; private set; }
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.DeviceStatuses = (List<DeviceStatus>)results[1];
			}
		}
		/// <summary>
		/// ConflictedEmployeeInfos takes slot 1 as a List&lt;EmployeeInfo&gt;, paired with the
		/// Result in slot 0.
		/// </summary>
		public class RetrieveEmployeeInfosCompletedEventArgs : OperationCompletedEventArgs
		{
			public List<EmployeeInfo> ConflictedEmployeeInfos { get; private set; }
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
				this.ConflictedEmployeeInfos = (List<EmployeeInfo>)results[1];
			}
		}
		public class SetDeviceGroupCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}
		public class SetDeviceStatusCompletedEventArgs : OperationCompletedEventArgs
		{
			public Result Result { get; set; }

			protected override void SetValues(object[] results)
			{
				this.Result = (Result)results[0];
			}
		}
		#endregion
	}
}
