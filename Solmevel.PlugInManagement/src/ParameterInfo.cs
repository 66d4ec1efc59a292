using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Indicates the plug-in parameter information.
    /// </summary>
    public class ParameterInfo
    {
        /// <summary>
        /// Gets the key of the parameter
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the description of the parameter.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the default value of the parameter.
        /// </summary>
        public string DefaultValue { get; private set; }

        /// <summary>
        /// Gets the type of the parameter's UI handler.
        /// </summary>
        public Type UIHandler { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ParameterInfo
        /// class given a key, description and a default value.
        /// </summary>
        /// <param name="key">
        /// The key of the plugin. This is an invariant value.
        /// </param>
        /// <param name="description">
        /// Description of the parameter. This value is varied by current culture.
        /// </param>
        /// <param name="defaultValue">
        /// Default value of the parameter.
        /// </param>
        public ParameterInfo(string key, string description, string defaultValue)
        {
            // PlugIn passes the lower-cased parameter name as the key, so lookups with this key
            // match GetValue and SetParameterVaue.
            this.DefaultValue = defaultValue;
            this.Key = key;
            // This is the explicit description from the attribute or the resource string for the
            // requested culture. It may be null when the resource is missing.
            this.Description = description;
        }

        /// <summary>
        /// Initializes a new instance of the ParameterInfo
        /// class given a key, description, a default value and an UI handler.
        /// </summary>
        /// <param name="key">
        /// The key of the plugin. This is an invariant value.
        /// </param>
        /// <param name="description">
        /// Description of the parameter. This value is varied by current culture.
        /// </param>
        /// <param name="defaultValue">
        /// Default value of the parameter.
        /// </param>
        /// <param name="uiHandler">
        /// UI handler of the parameter.
        /// </param>
        public ParameterInfo(string key, string description, string defaultValue, Type uiHandler)
        {
            this.DefaultValue = defaultValue;
            this.Key = key;
            this.Description = description;
            // This may be null when the attribute named no UI handler.
            this.UIHandler = uiHandler;
        }
    }
}
