using System;

namespace Minolin.Core.ParkingManagement.PlugIns.PlugIn
{
    /// <summary>
    /// Marks a class as a loadable plug-in. A class without it, or with a blank Key, is skipped by
    /// PlugInManager.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PlugInAttribute : Attribute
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
    }
}
