using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Indicates a plug-in.
    /// </summary>
    public interface IPlugIn : IDisposable
    {
        /// <summary>
        /// Gets the localized description of the plug-in. This method returns the description in 
        /// current culture.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Gets the key of the plug-ins.
        /// </summary>
        string PlugInKey { get; }
        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        System.Version Version { get; }
        /// <summary>
        /// Gets or sets a user defined object related to the plugin.
        /// </summary>
        Object Tag { get; set; } 
    }
}
