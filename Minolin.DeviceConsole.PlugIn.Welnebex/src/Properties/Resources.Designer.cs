namespace Minolin.DeviceConsole.PlugIn.Welnebex.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Minolin.DeviceConsole.PlugIn.Welnebex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static string Card { get { return ResourceManager.GetString("Card", resourceCulture); } }
        
        internal static string Password { get { return ResourceManager.GetString("Password", resourceCulture); } }
        
        internal static string Port { get { return ResourceManager.GetString("Port", resourceCulture); } }
        
        internal static string Serial { get { return ResourceManager.GetString("Serial", resourceCulture); } }
        
        internal static string TalriliaCompatible { get { return ResourceManager.GetString("TalriliaCompatible", resourceCulture); } }
        
        internal static string Timeout { get { return ResourceManager.GetString("Timeout", resourceCulture); } }
        
        internal static string Welnebex_Description { get { return ResourceManager.GetString("Welnebex.Description", resourceCulture); } }
    }
}
