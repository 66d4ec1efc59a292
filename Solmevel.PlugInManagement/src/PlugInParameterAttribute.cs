using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Marks plug-in parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class PlugInParameterAttribute : Attribute
    {
        /// <summary>
        /// Gets the name of the parameter. This name is resource bounded name.
        /// </summary>
        public string ParameterName { get; private set; }

        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        public Type ParameterType { get; private set; }

        /// <summary>
        /// Gets the description for the parameter.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets or sets the default value of the parameter.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets the type of UI handler for the plugin paraggraph.
        /// </summary>
        public Type UIHandler { get; private set; }

        /// <summary>
        /// Initializes a new instance of the PlugInParameterAttribute class specifying the UIHandler.
        /// </summary>
        /// <param name="parameterName">
        /// The name of the parameter. This name as well as Description is bounded to a resource name which is related
        /// to the plug-in assembly.
        /// </param>
        /// <param name="parameterType">
        /// The type of the parameter.
        /// </param>
        /// <param name="description">
        /// The description of the parameter.
        /// </param>
        /// <param name="uiHandler">
        /// The UI handler to be used for the parameter.
        /// </param>
        public PlugInParameterAttribute(string parameterName, Type parameterType, string description, Type uiHandler)
        {
            // When Description is null, PlugIn.GetParameterNames looks up ParameterName in the
            // plug-in's resources instead.
            this.ParameterName = parameterName;
            // PlugIn converts DefaultValue and every value set later to this type through
            // ChangeType.
            this.ParameterType = parameterType;
            this.Description = description;
            this.UIHandler = uiHandler;
        }

        /// <summary>
        /// Initializes a new instance of the PlugInParameterAttribute class.
        /// </summary>
        /// <param name="parameterName">
        /// The name of the parameter. This name as well as Description is bounded to a resource name which is related
        /// to the plug-in assembly.
        /// </param>
        /// <param name="parameterType">
        /// The type of the parameter.
        /// </param>
        /// <param name="description">
        /// The description of the parameter.
        /// </param>
        public PlugInParameterAttribute(string parameterName, Type parameterType, string description)
        {
            // UIHandler stays null here, so ParameterInfo gets no UI handler.
            this.ParameterName = parameterName;
            this.ParameterType = parameterType;
            this.Description = description;
        }

        /// <summary>
        /// Initializes a new instance of the PlugInParameterAttribute class without description.
        /// </summary>
        /// <param name="parameterName">
        /// The name of the parameter. This name as well as Description is bounded to a resource name which is related
        /// to the plug-in assembly.
        /// </param>
        /// <param name="parameterType">
        /// The type of the parameter.
        /// </param>
        public PlugInParameterAttribute(string parameterName, Type parameterType)
        {
            // Description stays null, so the caption comes from the resource named by
            // ParameterName. DefaultValue can still be set as a named argument; if it stays null,
            // the parameter starts as null.
            this.ParameterName = parameterName;
            this.ParameterType = parameterType;
        }
    }
}
