/*
 * Hands a device serial number to event handlers, which add commands to Commands and set Result.
 * Commands starts empty, and handlers cannot replace the list itself, only add to it.
 */
using System;
using System.Collections.Generic;

namespace Minolin.ZK.DeviceManager.Server.Service {
	public class CommandRequiredEventArgs:EventArgs {
		public CommandRequiredEventArgs(string serialNumber) {
			this.SerialNumber = serialNumber;
			this.Commands = new List<DeviceCommand>();
		}
		public string SerialNumber { get; private set; }
		public List<DeviceCommand> Commands { get; private set; }
		public Result Result { get; set; }
	}
}
