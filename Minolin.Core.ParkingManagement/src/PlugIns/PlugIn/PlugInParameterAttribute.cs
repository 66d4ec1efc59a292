using System;

namespace Minolin.Core.ParkingManagement.PlugIns.PlugIn
{
    /// <summary>
    /// Can be repeated on one class, once per configuration setting.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class PlugInParameterAttribute : Attribute
    {
        /// <summary>
        /// استفاده شده
        /// Identifier key
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// Descriptive text
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Default value
        /// </summary>
        public string DefaultValue { get; set; }
    }
}
