using System;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Describes plug-in setting type.
    /// </summary>
    public enum SettingType
    {
        /// <summary>
        /// The position of each member sets its value, so adding one in the middle renumbers
        /// everything after it.
        /// </summary>
        Text,
        Numeric,
        Action,
        List
    }

    /// <summary>
    /// Describes action type while user wants set setting and the setting type of setting is Action.
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// Shows a window, that user can set value of setting.
        /// </summary>
        Window,

        /// <summary>
        /// Runs the setting action on the device itself rather than in a window.
        /// </summary>
        Device
    }

    /// <summary>
    /// Describe the status of connection between server and device.
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// The connection on this state can receive and send request.
        /// </summary>
        Connected,

        /// <summary>
        /// The connection on this state is busy and can't send and receive request. but there is no proplem and try after sometime.
        /// </summary>
        Busy,

        /// <summary>
        /// The connection on this is disconnected for some problems. Attempt for solving the problem.
        /// </summary>
        Disconnected,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        Connecting = 3,
        Open = Connected,
        Opened = Connected,
    }

    /// <summary>
    /// Describes a plug-in error.
    /// </summary>
    public class PlugInError
    {
        /// <summary>
        /// Initializes a new instance of PlugInError.
        /// </summary>
        /// <param name="employeeCode">The employee code that error is about it.</param>
        /// <param name="deviceID">The device ID that error is about it.</param>
        /// <param name="code">The code to for setting string of this error for current culture.</param>
        public PlugInError(long? employeeCode, int? deviceID, int code)
        {
            Code = code;
            EmployeeCode = employeeCode;
            DeviceID = deviceID;
        }

        /// <summary>
        /// Gets the code to for setting string of this error for current culture.
        /// </summary>
        public int Code { get; private set; }

        /// <summary>
        /// Gets the employee code that error is about it.
        /// </summary>
        public long? EmployeeCode { get; private set; }

        /// <summary>
        /// Gets the device ID that error is about it.
        /// </summary>
        public int? DeviceID { get; private set; }

        /// <summary>
        /// Delegates to the culture-aware overload with a null culture, so subclasses only need to
        /// override ToString(string).
        /// </summary>
        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// Creates and returns localized string for this error.
        /// </summary>
        /// <param name="culture">The culture code for localizing string of this error.</param>
        /// <returns>A localized string for this error.</returns>
        public virtual string ToString(string culture)
        {
            // Without an override this returns the type name rather than any error text.
            return base.ToString();
        }
    }

    /// <summary>
    /// Provides information for DeviceCommand event.
    /// </summary>
    public class DeviceCommandEventArgs : EventArgs
    {
        /// <summary>
        /// Initialize new instance of DeviceCommandArgs.
        /// </summary>
        /// <param name="command">Command string</param>
        /// <param name="parameter">Parameter of command string to execute</param>
        public DeviceCommandEventArgs(string command, string parameter)
        {
            // Command and Parameter are fixed at creation; the handler writes its reply into
            // Output.
            Command = command;
            Parameter = parameter;
        }

        /// <summary>
        /// Gets the command string.
        /// </summary>
        public string Command { get; private set; }

        /// <summary>
        /// Gets parameter string.
        /// </summary>
        public string Parameter { get; private set; }

        /// <summary>
        /// Gets or sets the output string.
        /// </summary>
        public string Output { get; set; }
    }

    /// <summary>
    /// Provides information for ResultDescription event.
    /// </summary>
    public class ResultDescriptionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes new instance of ResultDescriptionEventArgs.
        /// </summary>
        /// <param name="deviceID">The device ID to get description of error.</param>
        /// <param name="description">The description of error.</param>
        public ResultDescriptionEventArgs(int deviceID, string description)
        {
            // Carries a device ID with the description text for that device's result.
            DeviceID = deviceID;
            Description = description;
        }

        /// <summary>
        /// Gets the device ID.
        /// </summary>
        public int DeviceID { get; private set; }

        /// <summary>
        /// Gets the description of error.
        /// </summary>
        public string Description { get; private set; }
    }

    /// <summary>
    /// Provides information for GetValue event.
    /// </summary>
    public class GetValueEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of GetValueEventArgs.
        /// </summary>
        /// <param name="key">Key of object to take it as value.</param>
        public GetValueEventArgs(string key)
        {
            // The handler fills in Value; if no handler does, it stays null.
            Key = key;
        }

        /// <summary>
        /// Gets the key of object.
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets or sets the value of object. The default value is null.
        /// </summary>
        public string Value { get; set; }
    }
}
