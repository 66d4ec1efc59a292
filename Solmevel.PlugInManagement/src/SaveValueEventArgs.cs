using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// This event argument is used to save a key-value pair through plug-in host.
    /// </summary>
    public class SaveValueEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the SaveValueEventArgs class.
        /// </summary>
        /// <param name="key">
        /// Specifies the value key to be saved by the plug-in host.
        /// </param>
        /// <param name="value">
        /// Value to be saved by plug-in host.
        /// </param>
        public SaveValueEventArgs(string key, string value)
        {
            // UniqueKey is filled in afterwards by PlugIn.SaveValue, which can set it because it
            // is in the same assembly.
            this.Key = key;
            // The value arrives as a string. PlugIn.ChangeTypeBack returns an empty string for
            // null values.
            this.Value = value;
        }

        /// <summary>
        /// Gets the key of the value that should be saved.
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the value to be saved by the plug-in host.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Gets unique key of a plug-in. This property is used to find which plug-in should save value.
        /// </summary>
        public string UniqueKey { get; internal set; }
    }
}
