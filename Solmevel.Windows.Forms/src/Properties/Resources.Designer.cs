namespace Solmevel.Windows.Forms.Properties {
    
    /// <summary>
    /// The library's resources: the message box icons (Properties/Resources.resx).
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Solmevel.Windows.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap Asterrisk {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Asterrisk", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Error {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Error", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Exclamation {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Exclamation", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Hand {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Hand", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Information {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Information", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Question {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Question", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Stop {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Stop", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Warning {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Warning", resourceCulture)));
            }
        }
    }
}
