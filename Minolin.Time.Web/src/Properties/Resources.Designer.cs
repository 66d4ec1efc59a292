namespace Minolin.Time.Web.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Minolin.Time.Web.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   The unit of a daily conflict.
        /// </summary>
        internal static string Daily
        {
            get { return ResourceManager.GetString("Daily", resourceCulture); }
        }

        /// <summary>
        ///   The unit of a daily remaining value.
        /// </summary>
        internal static string Day
        {
            get { return ResourceManager.GetString("Day", resourceCulture); }
        }

        /// <summary>
        ///   The fixed day statuses, name/ID pairs.
        /// </summary>
        internal static string DayStatuses1
        {
            get { return ResourceManager.GetString("DayStatuses1", resourceCulture); }
        }

        /// <summary>
        ///   The statuses of a handled request: rejected, approved, referred.
        /// </summary>
        internal static string DualRequestStatuses
        {
            get { return ResourceManager.GetString("DualRequestStatuses", resourceCulture); }
        }

        /// <summary>
        ///   The unit of an hourly conflict.
        /// </summary>
        internal static string HourMinute
        {
            get { return ResourceManager.GetString("HourMinute", resourceCulture); }
        }

        /// <summary>
        ///   The status of a request nobody handled yet.
        /// </summary>
        internal static string Pending
        {
            get { return ResourceManager.GetString("Pending", resourceCulture); }
        }

        /// <summary>
        ///   Conflict messages by the index 102 answers, '/'-separated.
        /// </summary>
        internal static string RequestConflictsError
        {
            get { return ResourceManager.GetString("RequestConflictsError", resourceCulture); }
        }

        /// <summary>
        ///   A request that conflicts with another.
        /// </summary>
        internal static string RequestWarningConflict
        {
            get { return ResourceManager.GetString("RequestWarningConflict", resourceCulture); }
        }

        /// <summary>
        ///   An error of unknown cause.
        /// </summary>
        internal static string Unknown
        {
            get { return ResourceManager.GetString("Unknown", resourceCulture); }
        }
    }
}
