using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// This event argument is used to load a value from plug-in host. Several plug-ins might use
    /// the same key, but only one of them would receive the LoadValue event. Check UniqueKey property
    /// to get sure this plug-in wants this value or not.
    /// </summary>
    public class LoadValueEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the LoadValueEventArgs class.
        /// </summary>
        /// <param name="key">
        /// Specifies the value key to be loaded by the plug-in host.
        /// </param>
        public LoadValueEventArgs(string key)
        {
            // UniqueKey is not set here; PlugIn.LoadValue fills it in before raising the event.
            this.Key = key;
        }

        /// <summary>
        /// Gets the key of the value that should be loaded.
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets or sets the value to be loaded by the plug-in host. The plug-in host must set this value in the
        /// event handler.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets unique key of a plug-in. This property is used to find which plug-in should load this value.
        /// </summary>
        public string UniqueKey { get; internal set; }
    }
}
