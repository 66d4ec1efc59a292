namespace Minolin.DeviceConsole.PlugIn.VirdiFoh02.Properties {
    // Strongly typed access to Resources.resx, in the form ResGen writes it.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Minolin.DeviceConsole.PlugIn.VirdiFoh02.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string PutYourFingerInSensor {
            get { return ResourceManager.GetString("PutYourFingerInSensor", resourceCulture); }
        }

        internal static string PickingUpFingerFromSensor {
            get { return ResourceManager.GetString("PickingUpFingerFromSensor", resourceCulture); }
        }

        internal static string PutYourFingerInSensorAgain {
            get { return ResourceManager.GetString("PutYourFingerInSensorAgain", resourceCulture); }
        }

        internal static string FingerMismatching {
            get { return ResourceManager.GetString("FingerMismatching", resourceCulture); }
        }
    }
}
