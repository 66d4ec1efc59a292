/*
 * Builds device commands, each written as "C:<id>:<command>\n" with an ID drawn from one
 * process-wide counter. Subclasses fix the command word and append arguments by overriding
 * Command. The counter is seeded randomly once per process and advanced with Interlocked, so
 * commands built at the same time get distinct IDs.
 */
using System;
using System.Linq;
using System.Threading;

namespace Minolin.ZK.DeviceManager.Server.Service {
	public class DeviceCommand {
		private static int ID;
		static DeviceCommand() {
			// The tick count is cast to int, dropping its high bits. The counter starts somewhere
			// in [0, int.MaxValue).
			Random rand = new Random((int)DateTime.Now.Ticks);
			ID = rand.Next(int.MaxValue);
		}
		private static uint GetNextID() {
			// When the int passes int.MaxValue it wraps to int.MinValue. Cast to uint, that is
			// 2147483648, so IDs keep rising until they wrap to 0. For example, a seed of 100
			// gives the first command ID 101.
			return (uint)Interlocked.Increment(ref ID);
		}
		public DeviceCommand(string command) {
			this.prvUniqueID = GetNextID();
			this.CommandProtected = command;
		}

		public uint prvUniqueID { get; private set; }
		protected string CommandProtected;
		public virtual string Command { get { return CommandProtected; } }
		/// <summary>
		/// Sealed so the "C:id:command" frame stays fixed. Subclasses change only the Command text.
		/// </summary>
		public sealed override string ToString() {
			return string.Concat("C:",prvUniqueID,":",this.Command,"\n");
		}
	}
	public class CommandCheck:DeviceCommand {
		public CommandCheck()
			:base("CHECK") {
		}
	}
	public class CommandReboot:DeviceCommand {
		public CommandReboot()
			: base("REBOOT") {
		}
	}
	public class CommandInfo:DeviceCommand {
		public CommandInfo()
			: base("INFO") {
		}
	}
	public class CommandClear:DeviceCommand {
		public CommandClear(DataTypeEnum dataType)
			: base("CLEAR") {
				this.DataType=dataType;
		}
		public DataTypeEnum DataType{get;private set;}
		/// <summary>
		/// For example, CommandClear(DataTypeEnum.LOG) renders as "C:&lt;id&gt;:CLEAR LOG\n".
		/// </summary>
		public override string Command { get {return base.Command+" "+ this.DataType.ToString();} }
		public enum DataTypeEnum {
			LOG,
			PHOTO,
			DATA
		}
	}
	public class CommandSetOption:DeviceCommand {
		public CommandSetOption(string name, string value)
			: base("SET OPTION") {
				this.OptionName = name;
				this.Value=value;
		}
		public string OptionName{get;private set;}
		public object Value{get; private set;}
		/// <summary>
		/// Produces text such as "SET OPTION VOLUME=5", using Value's own ToString.
		/// </summary>
		public override string Command { get { return base.Command + " "+this.OptionName + "=" + this.Value.ToString(); } }
		/// <summary>
		/// The constructor takes a plain string, so these names reach a command only when
		/// converted, e.g. Name.VOLUME.ToString().
		/// </summary>
		public enum Name {
			IPAddress,
			NetMask,
			GATEIPAddress,
			VOLUME,
			MAC,
			CardKey,
			DevicveID,
			LockOn,
			AlarmAttLog,
			AlarmReReck,
			RS232BaudRate,
			AutoPowerOff,
			AutoPowerOn,
			AutoPowerSuspend,
			AutoAlarm1,
			AutoAlarm2,
			AutoAlarm3,
			AutoAlarm4,
			AutoAlarm5,
			AutoAlarm6,
			AutoAlarm7,
			AutoAlarm8,
			AutoAlarm9,
			AutoAlarm10,
			AutoAlarm11,
			AutoAlarm12,
			AutoAlarm13,
			AutoAlarm14,
			AutoAlarm15,
			AutoAlarm16,
			AutoAlarm17,
			AutoAlarm18,
			AutoAlarm19,
			AutoAlarm20,
			AutoAlarm21,
			AutoAlarm22,
			AutoAlarm23,
			AutoAlarm24,
			AutoAlarm25,
			AutoAlarm26,
			AutoAlarm27,
			AutoAlarm28,
			AutoAlarm29,
			AutoAlarm30,
			AutoAlarm31,
			AutoAlarm32,
			AutoAlarm33,
			AutoAlarm34,
			AutoAlarm35,
			AutoAlarm36,
			AutoAlarm37,
			AutoAlarm38,
			AutoAlarm39,
			AutoAlarm40,
			AutoAlarm41,
			AutoAlarm42,
			AutoAlarm43,
			AutoAlarm44,
			AutoAlarm45,
			AutoAlarm46,
			AutoAlarm47,
			AutoAlarm48,
			AutoAlarm49,
			AutoAlarm50,
			IdlePower,
			IdleMinute
		}
	}
}
