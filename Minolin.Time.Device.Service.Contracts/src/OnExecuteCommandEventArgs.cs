/*
 * Carry the inputs and results of IDeviceManager's connected-device, traffic-log, reset and
 * command operations between each operation and its event handlers. Where there are inputs, they
 * arrive through the constructor, and handlers write results into the settable properties. Until a
 * handler sets them, references stay null and ReturnValue stays DeviceErrorType.Success, its zero
 * value.
 */
using Solmevel.ServiceModel;
using System;

namespace Minolin.Time.Device.Service
{
    /// <summary>
    /// Has no constructor and no inputs, only the DeviceIDs result and its code.
    /// </summary>
    public class OnGetConnectedDevicesEventArgs : HostOperationEventArgs
    {
        public int[] DeviceIDs { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnDeleteTrafficLogsEventArgs : HostOperationEventArgs
    {
        /// <summary>
        /// The ref parameters are only read here, so the properties hold copies. A handler's change
        /// reaches the caller's variables only if whoever raised the event copies it back.
        /// </summary>
        public OnDeleteTrafficLogsEventArgs(int deviceID, ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType)
        {
            this.DeviceID = deviceID;
            this.UserID = userID;
            this.From = from;
            this.To = to;
            this.LogType = logType;
        }
        public int? UserID { get; set; }

        public DateTime? From { get; set; }

        public DateTime? To { get; set; }

        public LogType LogType { get; set; }

        /// <summary>
        /// DeviceID has a private setter here, while the count and log args below let handlers set
        /// it.
        /// </summary>
        public int DeviceID { get; private set; }

        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnGetTrafficLogCountEventArgs : HostOperationEventArgs
    {
        public OnGetTrafficLogCountEventArgs(int deviceID, ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType)
        {
            this.DeviceID = deviceID;
            this.UserID = userID;
            this.From = from;
            this.To = to;
            this.LogType = logType;
        }

        public int? UserID { get; set; }

        public DateTime? From { get; set; }

        public DateTime? To { get; set; }

        public LogType LogType { get; set; }

        public int DeviceID { get;set;}

        /// <summary>
        /// Count stays null until a handler sets it, so an unset count is distinguishable from
        /// zero.
        /// </summary>
        public int? Count { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnGetTrafficLogsEventArgs : HostOperationEventArgs
    {
        /// <summary>
        /// Takes the filters by value, unlike its two siblings, yet they are still settable
        /// properties.
        /// </summary>
        public OnGetTrafficLogsEventArgs(int deviceID, int? userID, DateTime? from, DateTime? to, LogType logType)
        {
            this.DeviceID = deviceID;
            this.UserID = userID;
            this.From = from;
            this.To = to;
            this.LogType = logType;
        }

        public int? UserID { get; set; }

        public DateTime? From { get; set; }

        public DateTime? To { get; set; }

        public LogType LogType { get; set; }

        public int DeviceID { get; set; }

        public System.Collections.Generic.List<TrafficLog> TrafficLogs { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class  OnResetDeviceSettingsEventArgs : HostOperationEventArgs
    {
        public OnResetDeviceSettingsEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnResetDeviceEventArgs : HostOperationEventArgs
    {
        public OnResetDeviceEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnExecuteCommandEventArgs : HostOperationEventArgs
    {
        /// <summary>
        /// Command and input are stored as given, null included; Output stays null until a handler
        /// sets it.
        /// </summary>
        public OnExecuteCommandEventArgs(int deviceID, string command, string input)
        {
            this.DeviceID = deviceID;
            this.Input = input;
            this.Command = command;
        }

        public string Command { get; private set; }
        public string Input { get; private set; }

        public int DeviceID { get; private set; }

        public string Output { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }
}
