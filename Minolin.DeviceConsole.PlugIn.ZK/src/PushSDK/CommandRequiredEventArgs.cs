/*
 * Hands handlers a device serial number together with an initially empty Commands list that they
 * can fill with DeviceCommand objects, and a Result they can set; only the list's contents can
 * change, not the list reference.
 */
using System;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public class CommandRequiredEventArgs : EventArgs
    {

        public CommandRequiredEventArgs(String serialNumber)
        {
            SerialNumber = serialNumber;
            Commands = new List<DeviceCommand>();
        }

        public String SerialNumber
        {
            get;
            private set;
        }

        public List<DeviceCommand> Commands
        {
            get;
            private set;
        }

        public Result Result { get; set; }
    }
}
