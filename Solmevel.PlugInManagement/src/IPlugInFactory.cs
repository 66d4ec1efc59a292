using System;
using System.Collections.Generic;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Provides methods to create a plugin from its dll.
    /// </summary>
    public interface IPlugInFactory
    {
        /// <summary>
        /// Queries for plug-in in the application directory.
        /// </summary>
        void QueryPlugIns();
        /// <summary>
        /// Creates a plug-in instance by specifying its key.
        /// </summary>
        /// <param name="name">
        /// Name of the plug-in.
        /// </param>
        object CreatePlugInInstance(string name);
        /// <summary>
        /// Creates a plugin and passes the parameters to the constructor.
        /// </summary>
        /// <param name="name">
        /// Name of the plug-in.
        /// </param>
        /// <param name="paramValues">
        /// Parameters to be passed to the constructor.
        /// </param>
        object CreatePlugInInstance(string name, object[] paramValues);
        /// <summary>
        /// Creates a plugin and passes the parameters to the constructor.
        /// </summary>
        /// <param name="name">
        /// Name of the plug-in.
        /// </param>
        /// <param name="paramValues">
        /// Parameters to be passed to the constructor.
        /// </param>
        /// <param name="paramTypes">
        /// Type of parametes to be passed to the constructor.
        /// </param>
        object CreatePlugInInstance(string name, Type[] paramTypes, object[] paramValues);
        /// <summary>
        /// Gets the collection of known plugins.
        /// </summary>
        System.Collections.Generic.ICollection<string> GetPlugIns();
    }
}
