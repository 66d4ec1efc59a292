using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// This attribute assigns a key to a plug-in class. Classes without this attribute are
    /// registered by the plug-in factory under their full type name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class PlugInAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the Solmevel.PlugInManagement.PlugInAttribute class with the plug-in
        /// key.
        /// </summary>
        /// <param name="key">
        /// The unique key representing the plug-in.
        /// </param>
        public PlugInAttribute(string key)
        {
            // The key is stored as given; PlugIn uses it as the prefix of its description resource
            // name, and PlugInFactory uses it as the dictionary key, so two classes with the same
            // key cannot both be loaded by one factory.
            this.Key = key;
        }

        /// <summary>
        /// Gets the key that represents the plug-in.
        /// </summary>
        public string Key { get; private set; }
    }
}
