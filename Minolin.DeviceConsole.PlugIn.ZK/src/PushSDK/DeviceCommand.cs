/*
 * Builds text commands for devices, each tagged with an ID from a counter shared by the whole
 * process. ToString renders "C:<id>:<command>" plus a newline, and subclasses add arguments by
 * overriding Command.
 */
using System;
using System.Threading;

namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public class DeviceCommand
    {
        /// <summary>
        /// Seeded once with a random start from 0 to Int32.MaxValue-1; every new command increments
        /// it.
        /// </summary>
        static int ID;

        static DeviceCommand()
        {
            var random = new Random((int)DateTime.Now.Ticks);
            ID = random.Next(Int32.MaxValue);
        }

        static UInt32 GetNextID()
        {
            // Interlocked gives concurrent constructors distinct values. Past Int32.MaxValue the
            // counter wraps to Int32.MinValue, and the cast to UInt32 then gives 2147483648.
            return (UInt32)Interlocked.Increment(ref ID);
        }

        public DeviceCommand(String command)
        {
            prvUniqueID = GetNextID();
            CommandProtected = command;
        }

        public UInt32 prvUniqueID
        {
            get;
            private set;
        }

        protected String CommandProtected;

        public virtual String Command { get { return CommandProtected; } }

        /// <summary>
        /// Sealed so that every subclass renders the same way; for example a CommandCheck with ID
        /// 42 gives "C:42:CHECK\n".
        /// </summary>
        public sealed override string ToString()
        {
            return "C:" + prvUniqueID + ":" + Command + "\n";
        }

    }

    public class CommandCheck : DeviceCommand
    {
        public CommandCheck()
            : base("CHECK")
        {

        }
    }

    public class CommandReboot : DeviceCommand
    {
        public CommandReboot()
            : base("REBOOT")
        {

        }
    }

    public class CommandInfo : DeviceCommand
    {
        public CommandInfo()
            : base("INFO")
        {

        }
    }

    public class CommandClear : DeviceCommand
    {
        public enum DataTypeEnum { LOG, PHOTO, DATA };

        public CommandClear(DataTypeEnum dataType)
            : base("CLEAR")
        {
            DataType = dataType;
        }

        public DataTypeEnum DataType
        {
            get;
            private set;
        }

        public override string Command
        {
            get
            {
                // Appends the enum name, so DataType LOG gives "CLEAR LOG".
                return base.Command + " " + DataType.ToString();
            }
        }
    }

    public class CommandSetOption : DeviceCommand
    {
        public enum Name
        {
            IPAddress, NetMask, GATEIPAddress, VOLUME, MAC, CardKey, DevicveID, LockOn, AlarmAttLog, AlarmReReck, RS232BaudRate,
            AutoPowerOff, AutoPowerOn, AutoPowerSuspend,
            AutoAlarm1, AutoAlarm2, AutoAlarm3, AutoAlarm4, AutoAlarm5, AutoAlarm6, AutoAlarm7, AutoAlarm8, AutoAlarm9, AutoAlarm10,
            AutoAlarm11, AutoAlarm12, AutoAlarm13, AutoAlarm14, AutoAlarm15, AutoAlarm16, AutoAlarm17, AutoAlarm18, AutoAlarm19, AutoAlarm20,
            AutoAlarm21, AutoAlarm22, AutoAlarm23,AutoAlarm24, AutoAlarm25, AutoAlarm26, AutoAlarm27, AutoAlarm28, AutoAlarm29, AutoAlarm30,
            AutoAlarm31, AutoAlarm32, AutoAlarm33, AutoAlarm34, AutoAlarm35, AutoAlarm36, AutoAlarm37, AutoAlarm38, AutoAlarm39, AutoAlarm40,
            AutoAlarm41, AutoAlarm42, AutoAlarm43, AutoAlarm44, AutoAlarm45, AutoAlarm46, AutoAlarm47, AutoAlarm48, AutoAlarm49, AutoAlarm50,
            IdlePower, IdleMinute
        }

        public CommandSetOption(String name, String value)
            : base("SET OPTION")
        {
            OptionName = name;
            Value = value;
        }

        public string OptionName
        {
            get;
            private set;
        }

        /// <summary>
        /// Declared as object but only ever assigned the string given to the constructor.
        /// </summary>
        public object Value
        {
            get;
            private set;
        }

        public override string Command
        {
            get
            {
                // Joins name and value with '=', so ("VOLUME","5") gives "SET OPTION VOLUME=5".
                return base.Command + " " + OptionName + "=" + Value;
            }
        }

    }
}
