#pragma warning disable 1591

namespace Minolin.Time.Silverlight.General.DeviceServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DeviceServiceClient : System.ServiceModel.ClientBase<DeviceService>, DeviceService {
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetAuthorizedDevicesDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetAuthorizedDevicesDelegate;
        
        private System.Threading.SendOrPostCallback onGetAuthorizedDevicesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetDeviceByUserDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetDeviceByUserDelegate;
        
        private System.Threading.SendOrPostCallback onGetDeviceByUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginUpdateDeviceStatusDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndUpdateDeviceStatusDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateDeviceStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginAddDeviceDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndAddDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onAddDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginRemoveDeviceDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndRemoveDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginEditDeviceDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndEditDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onEditDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetDeviceDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onGetDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetDeviceTypesDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetDeviceTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetDeviceTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetDeviceInfosByZoneIDDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetDeviceInfosByZoneIDDelegate;
        
        private System.Threading.SendOrPostCallback onGetDeviceInfosByZoneIDCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetDeviceParametersDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetDeviceParametersDelegate;
        
        private System.Threading.SendOrPostCallback onGetDeviceParametersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetZoneDeviceUsedCountDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetZoneDeviceUsedCountDelegate;
        
        private System.Threading.SendOrPostCallback onGetZoneDeviceUsedCountCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetDevicesByZoneDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetDevicesByZoneDelegate;
        
        private System.Threading.SendOrPostCallback onGetDevicesByZoneCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetTrafficLogsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetTrafficLogsDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrafficLogsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetConsoleTrafficLogsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetConsoleTrafficLogsDelegate;
        
        private System.Threading.SendOrPostCallback onGetConsoleTrafficLogsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginGetConnectedDevicesDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndGetConnectedDevicesDelegate;
        
        private System.Threading.SendOrPostCallback onGetConnectedDevicesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public DeviceServiceClient() {
        }
        
        public DeviceServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DeviceServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DeviceServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DeviceServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetAuthorizedDevicesCompletedEventArgs> GetAuthorizedDevicesCompleted;
        
        public event System.EventHandler<GetDeviceByUserCompletedEventArgs> GetDeviceByUserCompleted;
        
        public event System.EventHandler<UpdateDeviceStatusCompletedEventArgs> UpdateDeviceStatusCompleted;
        
        public event System.EventHandler<AddDeviceCompletedEventArgs> AddDeviceCompleted;
        
        public event System.EventHandler<RemoveDeviceCompletedEventArgs> RemoveDeviceCompleted;
        
        public event System.EventHandler<EditDeviceCompletedEventArgs> EditDeviceCompleted;
        
        public event System.EventHandler<GetDeviceCompletedEventArgs> GetDeviceCompleted;
        
        public event System.EventHandler<GetDeviceTypesCompletedEventArgs> GetDeviceTypesCompleted;
        
        public event System.EventHandler<GetDeviceInfosByZoneIDCompletedEventArgs> GetDeviceInfosByZoneIDCompleted;
        
        public event System.EventHandler<GetDeviceParametersCompletedEventArgs> GetDeviceParametersCompleted;
        
        public event System.EventHandler<GetZoneDeviceUsedCountCompletedEventArgs> GetZoneDeviceUsedCountCompleted;
        
        public event System.EventHandler<GetDevicesByZoneCompletedEventArgs> GetDevicesByZoneCompleted;
        
        public event System.EventHandler<GetTrafficLogsCompletedEventArgs> GetTrafficLogsCompleted;
        
        public event System.EventHandler<GetConsoleTrafficLogsCompletedEventArgs> GetConsoleTrafficLogsCompleted;
        
        public event System.EventHandler<GetConnectedDevicesCompletedEventArgs> GetConnectedDevicesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetAuthorizedDevices(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedDevices(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<DeviceTree> DeviceService.EndGetAuthorizedDevices(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedDevices(result);
        }
        
        private System.IAsyncResult OnBeginGetAuthorizedDevices(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((DeviceService)(this)).BeginGetAuthorizedDevices(token, callback, asyncState);
        }
        
        private object[] OnEndGetAuthorizedDevices(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<DeviceTree> retVal = ((DeviceService)(this)).EndGetAuthorizedDevices(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAuthorizedDevicesCompleted(object state) {
            if ((this.GetAuthorizedDevicesCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAuthorizedDevicesCompleted(this, new GetAuthorizedDevicesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAuthorizedDevicesAsync(byte[] token) {
            this.GetAuthorizedDevicesAsync(token, null);
        }
        
        public void GetAuthorizedDevicesAsync(byte[] token, object userState) {
            if ((this.onBeginGetAuthorizedDevicesDelegate == null)) {
                this.onBeginGetAuthorizedDevicesDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetAuthorizedDevices);
            }
            if ((this.onEndGetAuthorizedDevicesDelegate == null)) {
                this.onEndGetAuthorizedDevicesDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetAuthorizedDevices);
            }
            if ((this.onGetAuthorizedDevicesCompletedDelegate == null)) {
                this.onGetAuthorizedDevicesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAuthorizedDevicesCompleted);
            }
            base.InvokeAsync(this.onBeginGetAuthorizedDevicesDelegate, new object[] {
                        token}, this.onEndGetAuthorizedDevicesDelegate, this.onGetAuthorizedDevicesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetDeviceByUser(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceByUser(token, userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<DeviceTree> DeviceService.EndGetDeviceByUser(System.IAsyncResult result) {
            return base.Channel.EndGetDeviceByUser(result);
        }
        
        private System.IAsyncResult OnBeginGetDeviceByUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            return ((DeviceService)(this)).BeginGetDeviceByUser(token, userID, callback, asyncState);
        }
        
        private object[] OnEndGetDeviceByUser(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<DeviceTree> retVal = ((DeviceService)(this)).EndGetDeviceByUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDeviceByUserCompleted(object state) {
            if ((this.GetDeviceByUserCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDeviceByUserCompleted(this, new GetDeviceByUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDeviceByUserAsync(byte[] token, int userID) {
            this.GetDeviceByUserAsync(token, userID, null);
        }
        
        public void GetDeviceByUserAsync(byte[] token, int userID, object userState) {
            if ((this.onBeginGetDeviceByUserDelegate == null)) {
                this.onBeginGetDeviceByUserDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetDeviceByUser);
            }
            if ((this.onEndGetDeviceByUserDelegate == null)) {
                this.onEndGetDeviceByUserDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetDeviceByUser);
            }
            if ((this.onGetDeviceByUserCompletedDelegate == null)) {
                this.onGetDeviceByUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDeviceByUserCompleted);
            }
            base.InvokeAsync(this.onBeginGetDeviceByUserDelegate, new object[] {
                        token,
                        userID}, this.onEndGetDeviceByUserDelegate, this.onGetDeviceByUserCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginUpdateDeviceStatus(byte[] token, int deviceID, bool state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateDeviceStatus(token, deviceID, state, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result DeviceService.EndUpdateDeviceStatus(System.IAsyncResult result) {
            return base.Channel.EndUpdateDeviceStatus(result);
        }
        
        private System.IAsyncResult OnBeginUpdateDeviceStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int deviceID = ((int)(inValues[1]));
            bool state = ((bool)(inValues[2]));
            return ((DeviceService)(this)).BeginUpdateDeviceStatus(token, deviceID, state, callback, asyncState);
        }
        
        private object[] OnEndUpdateDeviceStatus(System.IAsyncResult result) {
            Result retVal = ((DeviceService)(this)).EndUpdateDeviceStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateDeviceStatusCompleted(object state) {
            if ((this.UpdateDeviceStatusCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateDeviceStatusCompleted(this, new UpdateDeviceStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateDeviceStatusAsync(byte[] token, int deviceID, bool state) {
            this.UpdateDeviceStatusAsync(token, deviceID, state, null);
        }
        
        public void UpdateDeviceStatusAsync(byte[] token, int deviceID, bool state, object userState) {
            if ((this.onBeginUpdateDeviceStatusDelegate == null)) {
                this.onBeginUpdateDeviceStatusDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginUpdateDeviceStatus);
            }
            if ((this.onEndUpdateDeviceStatusDelegate == null)) {
                this.onEndUpdateDeviceStatusDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndUpdateDeviceStatus);
            }
            if ((this.onUpdateDeviceStatusCompletedDelegate == null)) {
                this.onUpdateDeviceStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateDeviceStatusCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateDeviceStatusDelegate, new object[] {
                        token,
                        deviceID,
                        state}, this.onEndUpdateDeviceStatusDelegate, this.onUpdateDeviceStatusCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginAddDevice(byte[] token, Device device, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddDevice(token, device, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Result> DeviceService.EndAddDevice(System.IAsyncResult result) {
            return base.Channel.EndAddDevice(result);
        }
        
        private System.IAsyncResult OnBeginAddDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Device device = ((Device)(inValues[1]));
            return ((DeviceService)(this)).BeginAddDevice(token, device, callback, asyncState);
        }
        
        private object[] OnEndAddDevice(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Result> retVal = ((DeviceService)(this)).EndAddDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddDeviceCompleted(object state) {
            if ((this.AddDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddDeviceCompleted(this, new AddDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddDeviceAsync(byte[] token, Device device) {
            this.AddDeviceAsync(token, device, null);
        }
        
        public void AddDeviceAsync(byte[] token, Device device, object userState) {
            if ((this.onBeginAddDeviceDelegate == null)) {
                this.onBeginAddDeviceDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginAddDevice);
            }
            if ((this.onEndAddDeviceDelegate == null)) {
                this.onEndAddDeviceDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndAddDevice);
            }
            if ((this.onAddDeviceCompletedDelegate == null)) {
                this.onAddDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginAddDeviceDelegate, new object[] {
                        token,
                        device}, this.onEndAddDeviceDelegate, this.onAddDeviceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginRemoveDevice(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveDevice(token, deviceID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result DeviceService.EndRemoveDevice(System.IAsyncResult result) {
            return base.Channel.EndRemoveDevice(result);
        }
        
        private System.IAsyncResult OnBeginRemoveDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int deviceID = ((int)(inValues[1]));
            return ((DeviceService)(this)).BeginRemoveDevice(token, deviceID, callback, asyncState);
        }
        
        private object[] OnEndRemoveDevice(System.IAsyncResult result) {
            Result retVal = ((DeviceService)(this)).EndRemoveDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveDeviceCompleted(object state) {
            if ((this.RemoveDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveDeviceCompleted(this, new RemoveDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveDeviceAsync(byte[] token, int deviceID) {
            this.RemoveDeviceAsync(token, deviceID, null);
        }
        
        public void RemoveDeviceAsync(byte[] token, int deviceID, object userState) {
            if ((this.onBeginRemoveDeviceDelegate == null)) {
                this.onBeginRemoveDeviceDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginRemoveDevice);
            }
            if ((this.onEndRemoveDeviceDelegate == null)) {
                this.onEndRemoveDeviceDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndRemoveDevice);
            }
            if ((this.onRemoveDeviceCompletedDelegate == null)) {
                this.onRemoveDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveDeviceDelegate, new object[] {
                        token,
                        deviceID}, this.onEndRemoveDeviceDelegate, this.onRemoveDeviceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginEditDevice(byte[] token, Device device, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditDevice(token, device, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Result> DeviceService.EndEditDevice(System.IAsyncResult result) {
            return base.Channel.EndEditDevice(result);
        }
        
        private System.IAsyncResult OnBeginEditDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Device device = ((Device)(inValues[1]));
            return ((DeviceService)(this)).BeginEditDevice(token, device, callback, asyncState);
        }
        
        private object[] OnEndEditDevice(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Result> retVal = ((DeviceService)(this)).EndEditDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditDeviceCompleted(object state) {
            if ((this.EditDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.EditDeviceCompleted(this, new EditDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditDeviceAsync(byte[] token, Device device) {
            this.EditDeviceAsync(token, device, null);
        }
        
        public void EditDeviceAsync(byte[] token, Device device, object userState) {
            if ((this.onBeginEditDeviceDelegate == null)) {
                this.onBeginEditDeviceDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginEditDevice);
            }
            if ((this.onEndEditDeviceDelegate == null)) {
                this.onEndEditDeviceDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndEditDevice);
            }
            if ((this.onEditDeviceCompletedDelegate == null)) {
                this.onEditDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginEditDeviceDelegate, new object[] {
                        token,
                        device}, this.onEndEditDeviceDelegate, this.onEditDeviceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetDevice(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDevice(token, deviceID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Device DeviceService.EndGetDevice(System.IAsyncResult result) {
            return base.Channel.EndGetDevice(result);
        }
        
        private System.IAsyncResult OnBeginGetDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int deviceID = ((int)(inValues[1]));
            return ((DeviceService)(this)).BeginGetDevice(token, deviceID, callback, asyncState);
        }
        
        private object[] OnEndGetDevice(System.IAsyncResult result) {
            Device retVal = ((DeviceService)(this)).EndGetDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDeviceCompleted(object state) {
            if ((this.GetDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDeviceCompleted(this, new GetDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDeviceAsync(byte[] token, int deviceID) {
            this.GetDeviceAsync(token, deviceID, null);
        }
        
        public void GetDeviceAsync(byte[] token, int deviceID, object userState) {
            if ((this.onBeginGetDeviceDelegate == null)) {
                this.onBeginGetDeviceDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetDevice);
            }
            if ((this.onEndGetDeviceDelegate == null)) {
                this.onEndGetDeviceDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetDevice);
            }
            if ((this.onGetDeviceCompletedDelegate == null)) {
                this.onGetDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginGetDeviceDelegate, new object[] {
                        token,
                        deviceID}, this.onEndGetDeviceDelegate, this.onGetDeviceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetDeviceTypes(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceTypes(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<DeviceType> DeviceService.EndGetDeviceTypes(System.IAsyncResult result) {
            return base.Channel.EndGetDeviceTypes(result);
        }
        
        private System.IAsyncResult OnBeginGetDeviceTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((DeviceService)(this)).BeginGetDeviceTypes(token, callback, asyncState);
        }
        
        private object[] OnEndGetDeviceTypes(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<DeviceType> retVal = ((DeviceService)(this)).EndGetDeviceTypes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDeviceTypesCompleted(object state) {
            if ((this.GetDeviceTypesCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDeviceTypesCompleted(this, new GetDeviceTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDeviceTypesAsync(byte[] token) {
            this.GetDeviceTypesAsync(token, null);
        }
        
        public void GetDeviceTypesAsync(byte[] token, object userState) {
            if ((this.onBeginGetDeviceTypesDelegate == null)) {
                this.onBeginGetDeviceTypesDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetDeviceTypes);
            }
            if ((this.onEndGetDeviceTypesDelegate == null)) {
                this.onEndGetDeviceTypesDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetDeviceTypes);
            }
            if ((this.onGetDeviceTypesCompletedDelegate == null)) {
                this.onGetDeviceTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDeviceTypesCompleted);
            }
            base.InvokeAsync(this.onBeginGetDeviceTypesDelegate, new object[] {
                        token}, this.onEndGetDeviceTypesDelegate, this.onGetDeviceTypesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetDeviceInfosByZoneID(byte[] token, int zoneID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceInfosByZoneID(token, zoneID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<DeviceInfo> DeviceService.EndGetDeviceInfosByZoneID(System.IAsyncResult result) {
            return base.Channel.EndGetDeviceInfosByZoneID(result);
        }
        
        private System.IAsyncResult OnBeginGetDeviceInfosByZoneID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int zoneID = ((int)(inValues[1]));
            return ((DeviceService)(this)).BeginGetDeviceInfosByZoneID(token, zoneID, callback, asyncState);
        }
        
        private object[] OnEndGetDeviceInfosByZoneID(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<DeviceInfo> retVal = ((DeviceService)(this)).EndGetDeviceInfosByZoneID(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDeviceInfosByZoneIDCompleted(object state) {
            if ((this.GetDeviceInfosByZoneIDCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDeviceInfosByZoneIDCompleted(this, new GetDeviceInfosByZoneIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDeviceInfosByZoneIDAsync(byte[] token, int zoneID) {
            this.GetDeviceInfosByZoneIDAsync(token, zoneID, null);
        }
        
        public void GetDeviceInfosByZoneIDAsync(byte[] token, int zoneID, object userState) {
            if ((this.onBeginGetDeviceInfosByZoneIDDelegate == null)) {
                this.onBeginGetDeviceInfosByZoneIDDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetDeviceInfosByZoneID);
            }
            if ((this.onEndGetDeviceInfosByZoneIDDelegate == null)) {
                this.onEndGetDeviceInfosByZoneIDDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetDeviceInfosByZoneID);
            }
            if ((this.onGetDeviceInfosByZoneIDCompletedDelegate == null)) {
                this.onGetDeviceInfosByZoneIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDeviceInfosByZoneIDCompleted);
            }
            base.InvokeAsync(this.onBeginGetDeviceInfosByZoneIDDelegate, new object[] {
                        token,
                        zoneID}, this.onEndGetDeviceInfosByZoneIDDelegate, this.onGetDeviceInfosByZoneIDCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetDeviceParameters(byte[] token, int deviceTypeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceParameters(token, deviceTypeID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<DeviceParameter> DeviceService.EndGetDeviceParameters(System.IAsyncResult result) {
            return base.Channel.EndGetDeviceParameters(result);
        }
        
        private System.IAsyncResult OnBeginGetDeviceParameters(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int deviceTypeID = ((int)(inValues[1]));
            return ((DeviceService)(this)).BeginGetDeviceParameters(token, deviceTypeID, callback, asyncState);
        }
        
        private object[] OnEndGetDeviceParameters(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<DeviceParameter> retVal = ((DeviceService)(this)).EndGetDeviceParameters(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDeviceParametersCompleted(object state) {
            if ((this.GetDeviceParametersCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDeviceParametersCompleted(this, new GetDeviceParametersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDeviceParametersAsync(byte[] token, int deviceTypeID) {
            this.GetDeviceParametersAsync(token, deviceTypeID, null);
        }
        
        public void GetDeviceParametersAsync(byte[] token, int deviceTypeID, object userState) {
            if ((this.onBeginGetDeviceParametersDelegate == null)) {
                this.onBeginGetDeviceParametersDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetDeviceParameters);
            }
            if ((this.onEndGetDeviceParametersDelegate == null)) {
                this.onEndGetDeviceParametersDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetDeviceParameters);
            }
            if ((this.onGetDeviceParametersCompletedDelegate == null)) {
                this.onGetDeviceParametersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDeviceParametersCompleted);
            }
            base.InvokeAsync(this.onBeginGetDeviceParametersDelegate, new object[] {
                        token,
                        deviceTypeID}, this.onEndGetDeviceParametersDelegate, this.onGetDeviceParametersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetZoneDeviceUsedCount(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetZoneDeviceUsedCount(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<ZoneDeviceUsedCount> DeviceService.EndGetZoneDeviceUsedCount(System.IAsyncResult result) {
            return base.Channel.EndGetZoneDeviceUsedCount(result);
        }
        
        private System.IAsyncResult OnBeginGetZoneDeviceUsedCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((DeviceService)(this)).BeginGetZoneDeviceUsedCount(token, callback, asyncState);
        }
        
        private object[] OnEndGetZoneDeviceUsedCount(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ZoneDeviceUsedCount> retVal = ((DeviceService)(this)).EndGetZoneDeviceUsedCount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetZoneDeviceUsedCountCompleted(object state) {
            if ((this.GetZoneDeviceUsedCountCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetZoneDeviceUsedCountCompleted(this, new GetZoneDeviceUsedCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetZoneDeviceUsedCountAsync(byte[] token) {
            this.GetZoneDeviceUsedCountAsync(token, null);
        }
        
        public void GetZoneDeviceUsedCountAsync(byte[] token, object userState) {
            if ((this.onBeginGetZoneDeviceUsedCountDelegate == null)) {
                this.onBeginGetZoneDeviceUsedCountDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetZoneDeviceUsedCount);
            }
            if ((this.onEndGetZoneDeviceUsedCountDelegate == null)) {
                this.onEndGetZoneDeviceUsedCountDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetZoneDeviceUsedCount);
            }
            if ((this.onGetZoneDeviceUsedCountCompletedDelegate == null)) {
                this.onGetZoneDeviceUsedCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetZoneDeviceUsedCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetZoneDeviceUsedCountDelegate, new object[] {
                        token}, this.onEndGetZoneDeviceUsedCountDelegate, this.onGetZoneDeviceUsedCountCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetDevicesByZone(byte[] token, int zoneID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDevicesByZone(token, zoneID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Device> DeviceService.EndGetDevicesByZone(System.IAsyncResult result) {
            return base.Channel.EndGetDevicesByZone(result);
        }
        
        private System.IAsyncResult OnBeginGetDevicesByZone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int zoneID = ((int)(inValues[1]));
            return ((DeviceService)(this)).BeginGetDevicesByZone(token, zoneID, callback, asyncState);
        }
        
        private object[] OnEndGetDevicesByZone(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Device> retVal = ((DeviceService)(this)).EndGetDevicesByZone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDevicesByZoneCompleted(object state) {
            if ((this.GetDevicesByZoneCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDevicesByZoneCompleted(this, new GetDevicesByZoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDevicesByZoneAsync(byte[] token, int zoneID) {
            this.GetDevicesByZoneAsync(token, zoneID, null);
        }
        
        public void GetDevicesByZoneAsync(byte[] token, int zoneID, object userState) {
            if ((this.onBeginGetDevicesByZoneDelegate == null)) {
                this.onBeginGetDevicesByZoneDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetDevicesByZone);
            }
            if ((this.onEndGetDevicesByZoneDelegate == null)) {
                this.onEndGetDevicesByZoneDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetDevicesByZone);
            }
            if ((this.onGetDevicesByZoneCompletedDelegate == null)) {
                this.onGetDevicesByZoneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDevicesByZoneCompleted);
            }
            base.InvokeAsync(this.onBeginGetDevicesByZoneDelegate, new object[] {
                        token,
                        zoneID}, this.onEndGetDevicesByZoneDelegate, this.onGetDevicesByZoneCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetTrafficLogs(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> deviceIDs, System.Nullable<System.DateTime> from, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrafficLogs(token, deviceIDs, from, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result DeviceService.EndGetTrafficLogs(System.IAsyncResult result) {
            return base.Channel.EndGetTrafficLogs(result);
        }
        
        private System.IAsyncResult OnBeginGetTrafficLogs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<int> deviceIDs = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[1]));
            System.Nullable<System.DateTime> from = ((System.Nullable<System.DateTime>)(inValues[2]));
            return ((DeviceService)(this)).BeginGetTrafficLogs(token, deviceIDs, from, callback, asyncState);
        }
        
        private object[] OnEndGetTrafficLogs(System.IAsyncResult result) {
            Result retVal = ((DeviceService)(this)).EndGetTrafficLogs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTrafficLogsCompleted(object state) {
            if ((this.GetTrafficLogsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTrafficLogsCompleted(this, new GetTrafficLogsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTrafficLogsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> deviceIDs, System.Nullable<System.DateTime> from) {
            this.GetTrafficLogsAsync(token, deviceIDs, from, null);
        }
        
        public void GetTrafficLogsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> deviceIDs, System.Nullable<System.DateTime> from, object userState) {
            if ((this.onBeginGetTrafficLogsDelegate == null)) {
                this.onBeginGetTrafficLogsDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetTrafficLogs);
            }
            if ((this.onEndGetTrafficLogsDelegate == null)) {
                this.onEndGetTrafficLogsDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetTrafficLogs);
            }
            if ((this.onGetTrafficLogsCompletedDelegate == null)) {
                this.onGetTrafficLogsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrafficLogsCompleted);
            }
            base.InvokeAsync(this.onBeginGetTrafficLogsDelegate, new object[] {
                        token,
                        deviceIDs,
                        from}, this.onEndGetTrafficLogsDelegate, this.onGetTrafficLogsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetConsoleTrafficLogs(byte[] token, System.Nullable<System.DateTime> from, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetConsoleTrafficLogs(token, from, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result DeviceService.EndGetConsoleTrafficLogs(System.IAsyncResult result) {
            return base.Channel.EndGetConsoleTrafficLogs(result);
        }
        
        private System.IAsyncResult OnBeginGetConsoleTrafficLogs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            System.Nullable<System.DateTime> from = ((System.Nullable<System.DateTime>)(inValues[1]));
            return ((DeviceService)(this)).BeginGetConsoleTrafficLogs(token, from, callback, asyncState);
        }
        
        private object[] OnEndGetConsoleTrafficLogs(System.IAsyncResult result) {
            Result retVal = ((DeviceService)(this)).EndGetConsoleTrafficLogs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetConsoleTrafficLogsCompleted(object state) {
            if ((this.GetConsoleTrafficLogsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetConsoleTrafficLogsCompleted(this, new GetConsoleTrafficLogsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetConsoleTrafficLogsAsync(byte[] token, System.Nullable<System.DateTime> from) {
            this.GetConsoleTrafficLogsAsync(token, from, null);
        }
        
        public void GetConsoleTrafficLogsAsync(byte[] token, System.Nullable<System.DateTime> from, object userState) {
            if ((this.onBeginGetConsoleTrafficLogsDelegate == null)) {
                this.onBeginGetConsoleTrafficLogsDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetConsoleTrafficLogs);
            }
            if ((this.onEndGetConsoleTrafficLogsDelegate == null)) {
                this.onEndGetConsoleTrafficLogsDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetConsoleTrafficLogs);
            }
            if ((this.onGetConsoleTrafficLogsCompletedDelegate == null)) {
                this.onGetConsoleTrafficLogsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetConsoleTrafficLogsCompleted);
            }
            base.InvokeAsync(this.onBeginGetConsoleTrafficLogsDelegate, new object[] {
                        token,
                        from}, this.onEndGetConsoleTrafficLogsDelegate, this.onGetConsoleTrafficLogsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult DeviceService.BeginGetConnectedDevices(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetConnectedDevices(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<int> DeviceService.EndGetConnectedDevices(System.IAsyncResult result) {
            return base.Channel.EndGetConnectedDevices(result);
        }
        
        private System.IAsyncResult OnBeginGetConnectedDevices(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((DeviceService)(this)).BeginGetConnectedDevices(callback, asyncState);
        }
        
        private object[] OnEndGetConnectedDevices(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<int> retVal = ((DeviceService)(this)).EndGetConnectedDevices(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetConnectedDevicesCompleted(object state) {
            if ((this.GetConnectedDevicesCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetConnectedDevicesCompleted(this, new GetConnectedDevicesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetConnectedDevicesAsync() {
            this.GetConnectedDevicesAsync(null);
        }
        
        public void GetConnectedDevicesAsync(object userState) {
            if ((this.onBeginGetConnectedDevicesDelegate == null)) {
                this.onBeginGetConnectedDevicesDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginGetConnectedDevices);
            }
            if ((this.onEndGetConnectedDevicesDelegate == null)) {
                this.onEndGetConnectedDevicesDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndGetConnectedDevices);
            }
            if ((this.onGetConnectedDevicesCompletedDelegate == null)) {
                this.onGetConnectedDevicesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetConnectedDevicesCompleted);
            }
            base.InvokeAsync(this.onBeginGetConnectedDevicesDelegate, null, this.onEndGetConnectedDevicesDelegate, this.onGetConnectedDevicesCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<DeviceService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<DeviceService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override DeviceService CreateChannel() {
            return new DeviceServiceClientChannel(this);
        }
        
        private class DeviceServiceClientChannel : System.ServiceModel.ClientBase<DeviceService>.ChannelBase<DeviceService>, DeviceService {
            
            public DeviceServiceClientChannel(System.ServiceModel.ClientBase<DeviceService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetAuthorizedDevices(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetAuthorizedDevices", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<DeviceTree> EndGetAuthorizedDevices(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<DeviceTree> _result = ((System.Collections.ObjectModel.ObservableCollection<DeviceTree>)(base.EndInvoke("GetAuthorizedDevices", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetDeviceByUser(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("GetDeviceByUser", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<DeviceTree> EndGetDeviceByUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<DeviceTree> _result = ((System.Collections.ObjectModel.ObservableCollection<DeviceTree>)(base.EndInvoke("GetDeviceByUser", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateDeviceStatus(byte[] token, int deviceID, bool state, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = deviceID;
                _args[2] = state;
                System.IAsyncResult _result = base.BeginInvoke("UpdateDeviceStatus", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndUpdateDeviceStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("UpdateDeviceStatus", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddDevice(byte[] token, Device device, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = device;
                System.IAsyncResult _result = base.BeginInvoke("AddDevice", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Result> EndAddDevice(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Result> _result = ((System.Collections.ObjectModel.ObservableCollection<Result>)(base.EndInvoke("AddDevice", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveDevice(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = deviceID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveDevice", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveDevice(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveDevice", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditDevice(byte[] token, Device device, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = device;
                System.IAsyncResult _result = base.BeginInvoke("EditDevice", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Result> EndEditDevice(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Result> _result = ((System.Collections.ObjectModel.ObservableCollection<Result>)(base.EndInvoke("EditDevice", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetDevice(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = deviceID;
                System.IAsyncResult _result = base.BeginInvoke("GetDevice", _args, callback, asyncState);
                return _result;
            }
            
            public Device EndGetDevice(System.IAsyncResult result) {
                object[] _args = new object[0];
                Device _result = ((Device)(base.EndInvoke("GetDevice", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetDeviceTypes(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetDeviceTypes", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<DeviceType> EndGetDeviceTypes(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<DeviceType> _result = ((System.Collections.ObjectModel.ObservableCollection<DeviceType>)(base.EndInvoke("GetDeviceTypes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetDeviceInfosByZoneID(byte[] token, int zoneID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = zoneID;
                System.IAsyncResult _result = base.BeginInvoke("GetDeviceInfosByZoneID", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<DeviceInfo> EndGetDeviceInfosByZoneID(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<DeviceInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<DeviceInfo>)(base.EndInvoke("GetDeviceInfosByZoneID", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetDeviceParameters(byte[] token, int deviceTypeID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = deviceTypeID;
                System.IAsyncResult _result = base.BeginInvoke("GetDeviceParameters", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<DeviceParameter> EndGetDeviceParameters(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<DeviceParameter> _result = ((System.Collections.ObjectModel.ObservableCollection<DeviceParameter>)(base.EndInvoke("GetDeviceParameters", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetZoneDeviceUsedCount(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetZoneDeviceUsedCount", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<ZoneDeviceUsedCount> EndGetZoneDeviceUsedCount(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<ZoneDeviceUsedCount> _result = ((System.Collections.ObjectModel.ObservableCollection<ZoneDeviceUsedCount>)(base.EndInvoke("GetZoneDeviceUsedCount", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetDevicesByZone(byte[] token, int zoneID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = zoneID;
                System.IAsyncResult _result = base.BeginInvoke("GetDevicesByZone", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Device> EndGetDevicesByZone(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Device> _result = ((System.Collections.ObjectModel.ObservableCollection<Device>)(base.EndInvoke("GetDevicesByZone", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetTrafficLogs(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> deviceIDs, System.Nullable<System.DateTime> from, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = deviceIDs;
                _args[2] = from;
                System.IAsyncResult _result = base.BeginInvoke("GetTrafficLogs", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndGetTrafficLogs(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("GetTrafficLogs", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetConsoleTrafficLogs(byte[] token, System.Nullable<System.DateTime> from, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = from;
                System.IAsyncResult _result = base.BeginInvoke("GetConsoleTrafficLogs", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndGetConsoleTrafficLogs(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("GetConsoleTrafficLogs", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetConnectedDevices(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetConnectedDevices", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<int> EndGetConnectedDevices(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<int> _result = ((System.Collections.ObjectModel.ObservableCollection<int>)(base.EndInvoke("GetConnectedDevices", _args, result)));
                return _result;
            }
        }
    }
}

#pragma warning restore 1591
