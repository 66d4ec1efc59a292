namespace Minolin.ZK.DeviceManager.Server.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.3.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CriticalItems {
            get {
                return ((bool)(this["CriticalItems"]));
            }
            set {
                this["CriticalItems"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableLogging {
            get {
                return ((bool)(this["EnableLogging"]));
            }
            set {
                this["EnableLogging"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PushSdkService")]
        public string EndPointName {
            get {
                return ((string)(this["EndPointName"]));
            }
            set {
                this["EndPointName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool JustNormalTraffic {
            get {
                return ((bool)(this["JustNormalTraffic"]));
            }
            set {
                this["JustNormalTraffic"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/" +
            "XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>0,Enter</s" +
            "tring>\r\n  <string>1,Exit</string>\r\n  <string>5,Vacation</string>\r\n  <string>4,Mission</" +
            "string>\r\n  <string>2,Service</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection TrafficTypeLookup {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["TrafficTypeLookup"]));
            }
            set {
                this["TrafficTypeLookup"] = value;
            }
        }
    }
}
