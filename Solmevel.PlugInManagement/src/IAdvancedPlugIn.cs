using System;
using System.Collections.Generic;
using System.Data;
namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Describes an advanced plug-in that supports parameters and communication with host.
    /// </summary>
    public interface IAdvancedPlugIn : IPlugIn, IDisposable
    {
        /// <summary>
        /// Occurs when the plug-in is disposed.
        /// </summary>
        event EventHandler Disposed;
        /// <summary>
        /// Occurs when the plug-in needs to send messages to host.
        /// </summary>
        event EventHandler<MessageEventArgs> Message;
        /// <summary>
        /// Occurs when the plug-in needs to save value through plug-in host.
        /// </summary>
        event EventHandler<SaveValueEventArgs> SaveValue;
        /// <summary>
        /// Occurs when the plug-in needs to load value through plug-in host.
        /// </summary>
        event EventHandler<LoadValueEventArgs> LoadValue;
        /// <summary>
        /// Gets the information for plug-in parameters.
        /// </summary>
        ParameterInfo[] GetParameterNames();
        /// <summary>
        /// Gets the information for plug-in parameters.
        /// </summary>
        ParameterInfo[] GetParameterNames(string culture);
        /// <summary>
        /// Sets the value of a parameter. This function could be overriden for advanced
        /// parameter control.
        /// </summary>
        /// <param name="name">
        /// The name of the parameter.
        /// </param>
        /// <param name="value">
        /// The value of the parameter.
        /// </param>
        void SetParameterVaue(string name, string value);
        /// <summary>
        /// Gets the value of a parameter. This function could be overriden for advanced
        /// parameter control.
        /// </summary>
        /// <param name="name">
        /// The name of a parameter.
        /// </param>
        string GetParameterValue(string name);
        /// <summary>
        /// Tests the values of parameters that is going to be saved. If one or more parameters are not suffice the conditions
        /// the errors should be added to the check results.
        /// </summary>
        /// <param name="parameterValues">
        /// Contains new values of the parameters.
        /// </param>
        /// <param name="checkResults">
        /// A list containing the result of the check operation.
        /// </param>
        void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults);
        /// <summary>
        /// Gets the unique key of this plug-in instance.
        /// </summary>
        string UniqueKey { get; }
    }
}
