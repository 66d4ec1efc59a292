namespace Minolin.Form.Activation.Socket.Properties {
    /// <summary>
    ///   The dialog's texts (Resources.resx), in the form StronglyTypedResourceBuilder writes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Minolin.Form.Activation.Socket.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string FlowDirection {
            get { return ResourceManager.GetString("FlowDirection", resourceCulture); }
        }

        internal static string Next {
            get { return ResourceManager.GetString("Next", resourceCulture); }
        }

        internal static string Activate {
            get { return ResourceManager.GetString("Activate", resourceCulture); }
        }

        internal static string ActivationMode {
            get { return ResourceManager.GetString("ActivationMode", resourceCulture); }
        }

        internal static string ActivateOverInternet {
            get { return ResourceManager.GetString("ActivateOverInternet", resourceCulture); }
        }

        internal static string ActivateOverSMS {
            get { return ResourceManager.GetString("ActivateOverSMS", resourceCulture); }
        }

        internal static string PleaseEnterSerialNumberOne {
            get { return ResourceManager.GetString("PleaseEnterSerialNumberOne", resourceCulture); }
        }

        internal static string ErrorGettingSerialNumberTwo {
            get { return ResourceManager.GetString("ErrorGettingSerialNumberTwo", resourceCulture); }
        }

        internal static string ErrorGettingActivationCode {
            get { return ResourceManager.GetString("ErrorGettingActivationCode", resourceCulture); }
        }

        internal static string ServerConnectionError {
            get { return ResourceManager.GetString("ServerConnectionError", resourceCulture); }
        }

        internal static string AccessDeniedToCreateRegistry {
            get { return ResourceManager.GetString("AccessDeniedToCreateRegistry", resourceCulture); }
        }

        internal static string InvalidSerial {
            get { return ResourceManager.GetString("InvalidSerial", resourceCulture); }
        }

        internal static string InternalError {
            get { return ResourceManager.GetString("InternalError", resourceCulture); }
        }
    }
}
