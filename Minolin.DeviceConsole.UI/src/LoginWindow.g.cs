#pragma warning disable 1591

namespace Minolin.DeviceConsole.UI {
    
    
    public class LoginViewModel : Solmevel.DataEntity {
        
        public LoginViewModel() {
        }
        
        public System.Windows.FlowDirection FlowDirectionTab {
            get {
                return this.GetValue<System.Windows.FlowDirection>("FlowDirectionTab");
            }
            set {
                this.SetValue<System.Windows.FlowDirection>("FlowDirectionTab", value);
            }
        }
        
        public bool IsEnterEnable {
            get {
                return this.GetValue<bool>("IsEnterEnable");
            }
            set {
                this.SetValue<bool>("IsEnterEnable", value);
            }
        }
        
        public bool IsUpdateUIMode {
            get {
                return this.GetValue<bool>("IsUpdateUIMode");
            }
            set {
                this.SetValue<bool>("IsUpdateUIMode", value);
            }
        }
        
        public int ProgressCheckUI {
            get {
                return this.GetValue<int>("ProgressCheckUI");
            }
            set {
                this.SetValue<int>("ProgressCheckUI", value);
            }
        }
        
        public int MaxValue {
            get {
                return this.GetValue<int>("MaxValue");
            }
            set {
                this.SetValue<int>("MaxValue", value);
            }
        }
    }
}

#pragma warning restore 1591
