using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// This attribute can be used to bind a resource value to a specified field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class ResourceBoundAttribute : Attribute
    {
        /// <summary>
        /// Gets the resource item name.
        /// </summary>
        public string DefaultValue { get; private set; }

        /// <summary>
        /// Initializes a new instance of the Solmevel.PlugInManagement.ResourceBoundAttribute with
        /// the specified resource item name.
        /// </summary>
        /// <param name="defaultValue">
        /// the name of the item in resources file.
        /// </param>
        public ResourceBoundAttribute(string defaultValue)
        {
            // PlugInFactory writes this text into the field when no caption matches the field name
            // and the current culture.
            this.DefaultValue = defaultValue;
        }
    }
}
