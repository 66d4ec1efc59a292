namespace Minolin.Time.TextResource {
    /// <summary>
    ///   The ResourceManager part of the strongly-typed resource class, with the texts that
    ///   Resources.ExportFile.cs does not hold.
    /// </summary>
    public partial class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Minolin.Time.TextResource.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }

        public static string ByMinutes {
            get {
                return ResourceManager.GetString("ByMinutes", resourceCulture);
            }
        }

        public static string DayStatuses1 {
            get {
                return ResourceManager.GetString("DayStatuses1", resourceCulture);
            }
        }

        public static string FetchException {
            get {
                return ResourceManager.GetString("FetchException", resourceCulture);
            }
        }

        public static string FourItemsNotInRang {
            get {
                return ResourceManager.GetString("FourItemsNotInRang", resourceCulture);
            }
        }

        public static string Gregorian {
            get {
                return ResourceManager.GetString("Gregorian", resourceCulture);
            }
        }

        public static string Item10Validation {
            get {
                return ResourceManager.GetString("Item10Validation", resourceCulture);
            }
        }

        public static string Item400Validation {
            get {
                return ResourceManager.GetString("Item400Validation", resourceCulture);
            }
        }

        public static string Item46Validation {
            get {
                return ResourceManager.GetString("Item46Validation", resourceCulture);
            }
        }

        public static string Item500Validation {
            get {
                return ResourceManager.GetString("Item500Validation", resourceCulture);
            }
        }

        public static string LawValidationMessage {
            get {
                return ResourceManager.GetString("LawValidationMessage", resourceCulture);
            }
        }

        public static string LawValidationMessageGreater {
            get {
                return ResourceManager.GetString("LawValidationMessageGreater", resourceCulture);
            }
        }

        public static string LoadingData {
            get {
                return ResourceManager.GetString("LoadingData", resourceCulture);
            }
        }

        public static string NotAccessAccordingToRole {
            get {
                return ResourceManager.GetString("NotAccessAccordingToRole", resourceCulture);
            }
        }

        public static string ServerConnentionError {
            get {
                return ResourceManager.GetString("ServerConnentionError", resourceCulture);
            }
        }

        public static string Shamsi {
            get {
                return ResourceManager.GetString("Shamsi", resourceCulture);
            }
        }

        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }

        public static string TokenExpired {
            get {
                return ResourceManager.GetString("TokenExpired", resourceCulture);
            }
        }

        public static string UserNotFound {
            get {
                return ResourceManager.GetString("UserNotFound", resourceCulture);
            }
        }
    }

    /// <summary>
    ///   Display names of the service reference data classes (DisplayAttribute.ResourceType).
    /// </summary>
    public class Minolin_Time_TextResource {

        public static string CalendarNameDisplay {
            get {
                return Resources.ResourceManager.GetString("CalendarNameDisplay", Resources.Culture);
            }
        }

        public static string DateDisplay {
            get {
                return Resources.ResourceManager.GetString("DateDisplay", Resources.Culture);
            }
        }

        public static string DescriptionDisplay {
            get {
                return Resources.ResourceManager.GetString("DescriptionDisplay", Resources.Culture);
            }
        }

        public static string ProfileDisplay {
            get {
                return Resources.ResourceManager.GetString("ProfileDisplay", Resources.Culture);
            }
        }

        public static string WorkGroupDescriptionDisplay {
            get {
                return Resources.ResourceManager.GetString("WorkGroupDescriptionDisplay", Resources.Culture);
            }
        }

        public static string WorkGroupIsActiveDisplay {
            get {
                return Resources.ResourceManager.GetString("WorkGroupIsActiveDisplay", Resources.Culture);
            }
        }

        public static string WorkGroupNameDisplay {
            get {
                return Resources.ResourceManager.GetString("WorkGroupNameDisplay", Resources.Culture);
            }
        }

        public static string WorkGroupStatusDisplay {
            get {
                return Resources.ResourceManager.GetString("WorkGroupStatusDisplay", Resources.Culture);
            }
        }
    }

    /// <summary>
    ///   Display names of the service reference data classes (DisplayAttribute.ResourceType).
    /// </summary>
    public class Solmevel_Enum_CalendarType {

        public static string CalendarType {
            get {
                return Resources.ResourceManager.GetString("CalendarType", Resources.Culture);
            }
        }

        public static string CalendarTypeName {
            get {
                return Resources.ResourceManager.GetString("CalendarTypeName", Resources.Culture);
            }
        }
    }

    /// <summary>
    ///   Resource type of a DisplayAttribute that names no text.
    /// </summary>
    public class Solmevel_Span_DurationBegin {
    }

    /// <summary>
    ///   Resource type of a DisplayAttribute that names no text.
    /// </summary>
    public class Solmevel_Span_DurationEnd {
    }
}
