/*
 * Wraps a native fingerprint-device SDK context: it allocates and initializes one context on first
 * use, registers managed callbacks with it, connects to devices by IP and reports device activity
 * through a single OnDeviceAction event. A flag word, prvState, changed with Interlocked
 * operations, moves the lifecycle from allocation to initialization to listening, and a failed
 * step resets it to zero, closing the context where one was obtained. StartServer and CreateDevice
 * initialize on demand, while GetPort and StartServerMode need a context that has already been
 * allocated. CreateDevice and the device-event and matching callbacks share one weak-reference
 * cache of Device objects keyed by device ID, so repeated events for a live device reuse the same
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Minolin.Utility.Fingerprint.Suprema
{
    /// <summary>
    /// One instance owns one native context, and every Device it creates is handed that same
    /// context, so those devices depend on it staying open.
    /// </summary>
    public class Suprema
    {
        /// <summary>
        /// Serves two purposes: it is StartServer's default argument, and it is the value for which
        /// StartServer skips SetServerPort and leaves the SDK's own port setting untouched.
        /// </summary>
        public const UInt16 DefualtPort = 51212;
        /// <summary>
        /// Bit values combine into the observed states: 1 while allocating, 2 when allocated, 6
        /// while initializing, 10 when initialized, and 26 once the device listener is registered;
        /// the Listeninig bit is never set by the code here.
        /// </summary>
        [Flags]
        enum State { None = 0, BeginAllocate = 1, Allocate = 2, BeginInitialize = 4, Initialize = 8, StartListeninig = 16, Listeninig = 32 }

        /// <summary>
        /// Held as an int rather than a State so that Interlocked.CompareExchange and Exchange can
        /// operate on it; zero means nothing is allocated.
        /// </summary>
        private int prvState = (int)State.None;
        /// <summary>
        /// Created in Initialize and closed on any native failure in Initialize or StartServer; the
        /// null-conditional checks in the public methods treat a null context the same as an
        /// invalid one.
        /// </summary>
        private SafeHandleContext prvContext = null;
        /// <summary>
        /// These delegate fields hold the instances that are marshaled to native code as function
        /// pointers; keeping them referenced from the object stops the garbage collector from
        /// collecting them while the SDK may still call back through those pointers.
        /// </summary>
        private OnDevice OnFound;
        private OnDevice OnAccepted;
        private OnDevice OnConnected;
        private OnDevice OnDisconnected;
        private OnNotification OnAlarmFired;
        private OnNotification OnInputDetected;
        private OnNotificationConfigChanged OnConfigChanged;
        private OnBarcodeScanned OnBarcodeScanned;
        /// <summary>
        /// Unlike the device-event delegates, which StartServer creates, these two are created in
        /// Initialize, so StartServerMode can register them without first calling StartServer.
        /// </summary>
        private OnVerifyUser OnVerifyuser;
        private OnIdentifyUser OnIdentifyuser;

        /// <summary>
        /// Weak references let a Device be collected once callers drop it; dead entries remain in
        /// the dictionary and are replaced with a fresh Device the next time their ID is looked up.
        /// </summary>
        private Dictionary<uint, WeakReference> prvDevices;
        EventHandler<DeviceActionArgs> prvOnDeviceAction = null;
        /// <summary>
        /// Explicit accessors forward to the backing field so the callbacks can read
        /// prvOnDeviceAction directly, either to invoke it or to walk its invocation list.
        /// </summary>
        public event EventHandler<DeviceActionArgs> OnDeviceAction
        {
            add
            {
                prvOnDeviceAction += value;
            }

            remove
            {
                prvOnDeviceAction -= value;
            }
        }

        #region Dll Importation

        /// <summary>
        ///  Get Suprema context
        /// </summary>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_AllocateContext", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SafeHandleContext AllocateContext();

        /// <summary>
        ///  Initialize Suprema SDK
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_Initialize", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode Initialize(SafeHandleContext context);

        /// <summary>
        ///  Set device event listener (Callback)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="deviceFound"></param>
        /// <param name="deviceAccepted"></param>
        /// <param name="deviceConnected"></param>
        /// <param name="deviceDisconnected"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetDeviceEventListener", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode SetDeviceEventListener(
            SafeHandleContext context,
            [In, MarshalAs(UnmanagedType.FunctionPtr)] OnDevice deviceFound,
            [In, MarshalAs(UnmanagedType.FunctionPtr)] OnDevice deviceAccepted,
            [In, MarshalAs(UnmanagedType.FunctionPtr)] OnDevice deviceConnected,
            [In, MarshalAs(UnmanagedType.FunctionPtr)] OnDevice deviceDisconnected);

        /// <summary>
        /// Connect to a device via IP address.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="deviceAddress"></param>
        /// <param name="devicePort"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ConnectDeviceViaIP", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode ConnectDeviceViaIP(SafeHandleContext context, string deviceAddress, UInt16 devicePort, out uint deviceId);

        /// <summary>
        /// Gets the port number that is used for server mode.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="serverPort"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetServerPort", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode GetServerPort(SafeHandleContext context, out ushort serverPort);

        /// <summary>
        ///  Sets the port number that is used for server mode.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="serverPort"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetServerPort", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode SetServerPort(SafeHandleContext context, ushort serverPort);

        /// <summary>
        /// Sets the authentication handler for server mode.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="ptrVerifyUser"></param>
        /// <param name="ptrIdentifyUser"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetServerMatchingHandler", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode SetServerMatchingHandler(SafeHandleContext context, OnVerifyUser ptrVerifyUser, OnIdentifyUser ptrIdentifyUser);

        /// <summary>
        /// Sets the device searching timeout.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetDeviceSearchingTimeout", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode SetDeviceSearchingTimeout(SafeHandleContext context, uint second);

        /// <summary>
        /// Sets the maximum number of threads created for connecting to devices asynchronously
        /// </summary>
        /// <param name="context"></param>
        /// <param name="maxThreadCount"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetMaxThreadCount", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetMaxThreadCount(SafeHandleContext context, int maxThreadCount);

        /// <summary>
        /// Gets the auto connection flag on LAN.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="enable"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_IsAutoConnection", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode IsAutoConnection(SafeHandleContext context, out int enable);

        /// <summary>
        ///  Sets the auto connection flag on LAN.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="enable"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetAutoConnection", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode SetAutoConnection(SafeHandleContext context, int enable);

        /// <summary>
        ///  Sets the callback function of the alarm/input/config-changed notification.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="onAlarmFired"></param>
        /// <param name="onInputDetected"></param>
        /// <param name="onConfigChanged"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetNotificationListener", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode SetNotificationListener(
            SafeHandleContext context,
            [In, MarshalAs(UnmanagedType.FunctionPtr)] OnNotification onAlarmFired,
            [In, MarshalAs(UnmanagedType.FunctionPtr)] OnNotification onInputDetected,
            [In, MarshalAs(UnmanagedType.FunctionPtr)] OnNotificationConfigChanged onConfigChanged);

        /// <summary>
        /// Sets the SSL handler.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="preferMethod"></param>
        /// <param name="getRootCaFilePath"></param>
        /// <param name="cbGetServerCaFilePath"></param>
        /// <param name="cbGetServerPrivateKeyFilePath"></param>
        /// <param name="cbGetPassword"></param>
        /// <param name="cbOnErrorOccured"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetSSLHandler", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode SetSSLHandler(
            SafeHandleContext context,
            PreferMethod preferMethod,
            GetRootCaFilePath getRootCaFilePath,
            GetRootCaFilePath cbGetServerCaFilePath,
            GetRootCaFilePath cbGetServerPrivateKeyFilePath,
            GetRootCaFilePath cbGetPassword,
            OnReadScan cbOnErrorOccured);

        /// <summary>
        /// Searches for devices on the LAN and establishes connections.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SearchDevices", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode SearchDevices(SafeHandleContext context);

        /// <summary>
        /// Searches for devices through the given host address.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SearchDevicesEx", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode SearchDevicesEx(SafeHandleContext context, [MarshalAs(UnmanagedType.LPStr)] string hostipAddr);

        /// <summary>
        /// Gets the list of connected devices.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="numDevice"></param>
        /// <returns></returns>
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetDevices", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern SupremaErrorCode BS2_GetDevices(SafeHandleContext context, out IntPtr deviceListObj, out uint numDevice);

        #endregion


        /// <summary>
        /// Allocates context for SDK APIs.
        /// </summary>
        private void Initialize()
        {
            // Both Allocate (2) and Initialize (8) set, state 10 or 26, means the context is ready
            // and nothing is repeated.
            if (((prvState & ((int)State.Allocate | (int)State.Initialize)) == ((int)State.Allocate | (int)State.Initialize)))
            {
                return;
            }
            // The first test is always true, since any value ANDed with zero is zero; the
            // CompareExchange succeeds only when the state is exactly 0 and then stores 1, and the
            // final test re-reads the field to confirm the BeginAllocate bit is now set.
            if (((prvState & ((int)State.None)) == ((int)State.None)) && System.Threading.Interlocked.CompareExchange(ref prvState, (prvState| ((int)State.BeginAllocate)), ((int)State.None)) == ((int)State.None) && (prvState & ((int)State.BeginAllocate)) == ((int)State.BeginAllocate))
            {
                // Recreated on every fresh allocation, so after a reset to zero the delegates,
                // device cache and context are all replaced together.
                OnVerifyuser = new OnVerifyUser(Verify);
                OnIdentifyuser = new OnIdentifyUser(Identify);
                prvDevices = new Dictionary<uint, WeakReference>();
                // The returned handle is not checked here; its validity is tested in the next
                // block before the SDK is initialized.
                prvContext = Suprema.AllocateContext();
                // Overwrites BeginAllocate (1) with Allocate (2), which is the exact value the
                // next CompareExchange expects.
                System.Threading.Interlocked.Exchange(ref prvState, ((int)State.Allocate));
            }
            // Succeeds only when the state is exactly 2, moving it to 6; a caller that finds the
            // state at 1 or 6 falls through both blocks and returns without having allocated or
            // initialized anything.
            if (((prvState & ((int)State.Allocate)) == ((int)State.Allocate)) && System.Threading.Interlocked.CompareExchange(ref prvState, (prvState | ((int)State.BeginInitialize)), ((int)State.Allocate)) == ((int)State.Allocate) && (prvState & ((int)State.BeginInitialize)) == ((int)State.BeginInitialize))
            {
                // An invalid handle is not passed to the SDK; the state is reset and the caller
                // gets an exception instead.
                if (!prvContext.IsInvalid)
                {
                    var result = Suprema.Initialize(prvContext);
                    if (result == SupremaErrorCode.SUCCESS)
                    {
                        // Stores 10, which makes the early return at the top of Initialize apply
                        // to every later call.
                        System.Threading.Interlocked.Exchange(ref prvState, ((int)State.Allocate | (int)State.Initialize));
                    }
                    else
                    {
                        // Closing the context before resetting to zero means the next Initialize
                        // call allocates a brand-new context rather than reusing this one.
                        prvContext.Close();
                        System.Threading.Interlocked.Exchange(ref prvState, ((int)State.None));
                        throw new InvalidOperationException(string.Format("Initialize Suprema Return Error {0}", result));
                    }
                }
                else
                {
                    System.Threading.Interlocked.Exchange(ref prvState, ((int)State.None));
                    throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
                }
            }
        }

        /// <summary>
        /// Sets the device event listener (StartListeninig)
        /// </summary>
        public void StartServer(UInt16 port = DefualtPort)
        {
            // 26 means allocated, initialized and listening, so the port and listener are not set
            // a second time.
            if (((prvState & ((int)State.Allocate | (int)State.Initialize | (int)State.StartListeninig)) == ((int)State.Allocate | (int)State.Initialize | (int)State.StartListeninig)))
            {
                return;
            }
            // Guarantees an allocated, initialized context before the port is set, or throws; if
            // it returns early because another caller is mid-transition, the listening block below
            // is skipped because the state is not 10.
            Initialize();
            // A call with the default port skips the native call entirely, so an earlier custom
            // port is kept if StartServer is called again with the default.
            if (port != DefualtPort)
            {
                var r1 = Suprema.SetServerPort(prvContext, port);
                if (!(r1 == SupremaErrorCode.SUCCESS))
                {
                    // A failed port change discards the whole context and resets the state to
                    // zero, so a retry starts over from allocation.
                    prvContext.Close();
                    System.Threading.Interlocked.Exchange(ref prvState, ((int)State.None));
                    throw new InvalidOperationException(string.Format("Set Server port Suprema Return Error {0}", r1));
                }
            }
            // The CompareExchange only succeeds from exactly 10, writing 10 | 16 = 26; from 26 or
            // any in-progress value it fails and the listener is not registered again.
            if (((prvState & ((int)State.Initialize)) == ((int)State.Initialize)) && System.Threading.Interlocked.CompareExchange(ref prvState, (prvState | ((int)State.StartListeninig)), ((int)State.Allocate | (int)State.Initialize)) == ((int)State.Allocate | (int)State.Initialize) && ((prvState & ((int)State.StartListeninig)) == ((int)State.StartListeninig)))
            {
                // Stored in fields, not locals, so these delegates stay reachable for as long as
                // the native listener can call them.
                OnFound = new OnDevice(DeviceFound);
                OnAccepted = new OnDevice(DeviceAccepted);
                OnConnected = new OnDevice(DeviceConnected);
                OnDisconnected = new OnDevice(DeviceDisconnected);

                // The notification and barcode delegates are created and kept here, but only the
                // four device-event delegates are passed to the SDK in the call below.
                OnAlarmFired = new OnNotification(DeviceNotificationAlarmFired);
                OnInputDetected = new OnNotification(DeviceNotificationInputDetected);
                OnConfigChanged = new OnNotificationConfigChanged(DeviceNotificationConfigChanged);

                OnBarcodeScanned = new OnBarcodeScanned(DeviceBarcodeScanned);


                // Registers DeviceFound, DeviceAccepted, DeviceConnected and DeviceDisconnected as
                // the SDK's device-event callbacks.
                var result = Suprema.SetDeviceEventListener(prvContext, OnFound, OnAccepted, OnConnected, OnDisconnected);

                if (result == SupremaErrorCode.SUCCESS)
                {
                    // Writes 26 again, the same value the CompareExchange has already stored.
                    System.Threading.Interlocked.Exchange(ref prvState, ((int)State.Allocate | (int)State.Initialize | (int)State.StartListeninig));
                }
                else
                {
                    // Same reset as a failed port change: the context is closed and the state is
                    // zeroed so a later call reallocates.
                    prvContext.Close();
                    System.Threading.Interlocked.Exchange(ref prvState, ((int)State.None));
                    throw new InvalidOperationException(string.Format("Listener Suprema Return Error {0}", result));
                }
            }
        }

        /// <summary>
        /// Connect an device via ip address
        /// </summary>
        /// <param name="ip">Ip address of fingerprint device</param>
        /// <param name="port">port address of fingerprint device</param>
        /// <returns></returns>
        public Device CreateDevice(string ip, UInt16 port)
        {
            // Initializes on demand, so a Device can be created without calling StartServer first.
            Initialize();
            // Initialize can return without allocating when another caller is mid-transition,
            // leaving prvContext null; the null-coalescing to true treats that as invalid.
            if (!(prvContext?.IsInvalid ?? true))
            {
                UInt32 deviceID = 0;
                // The SDK reports the ID of the device at that address through deviceID; that ID
                // is then the key into the shared cache.
                SupremaErrorCode result = Suprema.ConnectDeviceViaIP(prvContext, ip, port, out deviceID);
                if (result == SupremaErrorCode.SUCCESS)
                {
                    Device device;
                    // Returns the existing Device when its weak reference is still alive, so two
                    // connections to the same ID give the same object; a dead entry is
                    // overwritten, and an unknown ID is added.
                    if (prvDevices.ContainsKey(deviceID))
                    {
                        if (prvDevices[deviceID].IsAlive)
                            device = prvDevices[deviceID].Target as Device;
                        else
                        {
                            device = new Device(prvContext, deviceID);
                            prvDevices[deviceID] = new WeakReference(device);
                        }
                    }
                    else
                    {
                        device = new Device(prvContext, deviceID);
                        prvDevices.Add(deviceID, new WeakReference(device));
                    }
                    return device;
                }
                else
                {
                    throw new InvalidOperationException(string.Format("GetDeviceInfo Suprema Return Error {0}", result));
                }
            }
            else
            {
                throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
            }
        }

        /// <summary>
        /// Does not call Initialize, so it throws unless StartServer or CreateDevice has already
        /// allocated a valid context.
        /// </summary>
        public UInt16 GetPort()
        {
            if (!(prvContext?.IsInvalid ?? true))
            {
                UInt16 serverPort = 0;
                SupremaErrorCode result = Suprema.GetServerPort(prvContext, out serverPort);
                if (result == SupremaErrorCode.SUCCESS)
                {
                    return serverPort;
                }
                else
                {
                    throw new InvalidOperationException(string.Format("GetDeviceInfo Suprema Return Error {0}", result));
                }
            }
            else
            {
                throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
            }
        }

        /// <summary>
        /// Registers Verify and Identify as the SDK's server matching handlers; like GetPort it
        /// requires an already allocated context and returns true or throws, never false.
        /// </summary>
        public bool StartServerMode()
        {
            if (!(prvContext?.IsInvalid ?? true))
            {
                // Passes the delegates created in Initialize, which stay referenced from fields
                // while the SDK holds them.
                SupremaErrorCode result = Suprema.SetServerMatchingHandler(prvContext, OnVerifyuser, OnIdentifyuser);
                if (result == SupremaErrorCode.SUCCESS)
                {
                    return true;
                }
                else
                {
                    throw new InvalidOperationException(string.Format("GetDeviceInfo Suprema Return Error {0}", result));
                }
            }
            else
            {
                throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
            }
        }

        /// <summary>
        /// Called by the SDK when a device is found; resolves the Device through the cache in the
        /// same way as CreateDevice and raises a Found action synchronously.
        /// </summary>
        private void DeviceFound(UInt32 deviceID)
        {
            Device device;
            if (prvDevices.ContainsKey(deviceID))
            {
                if (prvDevices[deviceID].IsAlive)
                    device = prvDevices[deviceID].Target as Device;
                else
                {
                    device = new Device(prvContext, deviceID);
                    prvDevices[deviceID] = new WeakReference(device);
                }
            }
            else
            {
                device = new Device(prvContext, deviceID);
                prvDevices.Add(deviceID, new WeakReference(device));
            }
            // GetDeviceInfo failures are swallowed, so the event is still raised, with a null
            // DeviceInfo, even when the device cannot be queried.
            DeviceInfo? deviceInfo = null;
            try
            {
                deviceInfo = device?.GetDeviceInfo();
            }
            catch (Exception ex)
            {
            }
            // Handlers run on the thread that invoked the callback, so a slow handler delays the
            // return to the SDK.
            if (prvOnDeviceAction != null)
                prvOnDeviceAction(this, new DeviceActionArgs(device, deviceInfo, DeviceAction.Found));
        }

        /// <summary>
        /// Same cache lookup and info query as DeviceFound, but subscribers are notified
        /// asynchronously rather than inline.
        /// </summary>
        private void DeviceAccepted(UInt32 deviceID)
        {
            Device device;
            if (prvDevices.ContainsKey(deviceID))
            {
                if (prvDevices[deviceID].IsAlive)
                    device = prvDevices[deviceID].Target as Device;
                else
                {
                    device = new Device(prvContext, deviceID);
                    prvDevices[deviceID] = new WeakReference(device);
                }
            }
            else
            {
                device = new Device(prvContext, deviceID);
                prvDevices.Add(deviceID, new WeakReference(device));
            }
            DeviceInfo? deviceInfo = null;
            try
            {
                deviceInfo = device?.GetDeviceInfo();
            }
            catch (Exception ex)
            {
            }
            DeviceActionArgs de = new DeviceActionArgs(device, deviceInfo, DeviceAction.Accept);
            // Each subscriber is started separately with BeginInvoke, so this callback returns
            // without waiting for any handler; with no subscribers the empty array makes the loop
            // do nothing.
            foreach (EventHandler<DeviceActionArgs> handler in prvOnDeviceAction?.GetInvocationList() ?? new Delegate[0])
                handler.BeginInvoke(this, de, null, null);
        }

        /// <summary>
        /// Same pattern as DeviceFound, raising a Connect action synchronously with whatever device
        /// info could be read.
        /// </summary>
        private void DeviceConnected(UInt32 deviceID)
        {
            Device device;
            if (prvDevices.ContainsKey(deviceID))
            {
                if (prvDevices[deviceID].IsAlive)
                    device = prvDevices[deviceID].Target as Device;
                else
                {
                    device = new Device(prvContext, deviceID);
                    prvDevices[deviceID] = new WeakReference(device);
                }
            }
            else
            {
                device = new Device(prvContext, deviceID);
                prvDevices.Add(deviceID, new WeakReference(device));
            }
            DeviceInfo? deviceInfo = null;
            try
            {
                deviceInfo = device?.GetDeviceInfo();
            }
            catch (Exception ex)
            {

            }
            if (prvOnDeviceAction != null)
                prvOnDeviceAction(this, new DeviceActionArgs(device, deviceInfo, DeviceAction.Connect));
        }

        /// <summary>
        /// A Device is still resolved, or created if none is cached, for a disconnecting ID; the
        /// GetDeviceInfo attempt may fail and then yields a null DeviceInfo in the Disconnect
        /// action.
        /// </summary>
        private void DeviceDisconnected(UInt32 deviceID)
        {
            Device device;
            if (prvDevices.ContainsKey(deviceID))
            {
                if (prvDevices[deviceID].IsAlive)
                    device = prvDevices[deviceID].Target as Device;
                else
                {
                    device = new Device(prvContext, deviceID);
                    prvDevices[deviceID] = new WeakReference(device);
                }
            }
            else
            {
                device = new Device(prvContext, deviceID);
                prvDevices.Add(deviceID, new WeakReference(device));
            }
            DeviceInfo? deviceInfo = null;
            try
            {
                deviceInfo = device?.GetDeviceInfo();
            }
            catch (Exception ex)
            {

            }
            if (prvOnDeviceAction != null)
                prvOnDeviceAction(this, new DeviceActionArgs(device, deviceInfo, DeviceAction.Disconnect));
        }

        /// <summary>
        /// Empty handler bodies: alarms, inputs, configuration changes and barcodes are not turned
        /// into OnDeviceAction events.
        /// </summary>
        private void DeviceNotificationAlarmFired(UInt32 deviceID, ref Notification notification)
        {

        }

        private void DeviceNotificationInputDetected(UInt32 deviceID, ref Notification notification)
        {

        }

        private void DeviceNotificationConfigChanged(UInt32 deviceID, ConfigMask config)
        {

        }

        private void DeviceBarcodeScanned(UInt32 deviceID, string barcode)
        {

        }

        /// <summary>
        /// Server-mode identify callback: resolves the Device, copies the template data the SDK
        /// passes in and raises an Identify action carrying the sequence number and template
        /// format.
        /// </summary>
        private void Identify(uint deviceID, UInt16 seq, byte format, IntPtr templateData, uint dataLen)
        {
            Device device;
            if (prvDevices.ContainsKey(deviceID))
            {
                if (prvDevices[deviceID].IsAlive)
                    device = prvDevices[deviceID].Target as Device;
                else
                {
                    device = new Device(prvContext, deviceID);
                    prvDevices[deviceID] = new WeakReference(device);
                }
            }
            else
            {
                device = new Device(prvContext, deviceID);
                prvDevices.Add(deviceID, new WeakReference(device));
            }
            DeviceInfo? deviceInfo = null;
            try
            {
                deviceInfo = device?.GetDeviceInfo();
            }
            catch (Exception ex)
            {
            }
            // Copies the native buffer into a managed array so handlers get their own bytes rather
            // than the SDK's pointer; for example, dataLen 384 yields a 384-byte array, and
            // dataLen 0 yields an empty one.
            byte[] templateBuffer = new byte[dataLen];
            Marshal.Copy(templateData, templateBuffer, 0, (int)dataLen);
            if (prvOnDeviceAction != null)
                prvOnDeviceAction(this, new DeviceActionArgs(device, deviceInfo, DeviceAction.Identify, seq: seq, templetData: templateBuffer, format: format));
        }

        /// <summary>
        /// Server-mode verify callback: same lookup and template copy as Identify, but it forwards
        /// the card flag and card type instead of a template format.
        /// </summary>
        private void Verify(uint deviceID, UInt16 seq, byte isCard, byte cardType, IntPtr templateData, uint dataLen)
        {
            Device device;
            if (prvDevices.ContainsKey(deviceID))
            {
                if (prvDevices[deviceID].IsAlive)
                    device = prvDevices[deviceID].Target as Device;
                else
                {
                    device = new Device(prvContext, deviceID);
                    prvDevices[deviceID] = new WeakReference(device);
                }
            }
            else
            {
                device = new Device(prvContext, deviceID);
                prvDevices.Add(deviceID, new WeakReference(device));
            }
            DeviceInfo? deviceInfo = null;
            try
            {
                deviceInfo = device?.GetDeviceInfo();
            }
            catch (Exception ex)
            {
            }
            // The template is copied before the event is raised, so the array passed in
            // DeviceActionArgs has exactly dataLen bytes.
            byte[] templateBuffer = new byte[dataLen];
            Marshal.Copy(templateData, templateBuffer, 0, (int)dataLen);
            // Raised synchronously on the callback's thread, like Identify; with no subscribers
            // the copied template is simply discarded.
            if (prvOnDeviceAction != null)

                prvOnDeviceAction(this,
                     new DeviceActionArgs(
                         device,
                         deviceInfo,
                         DeviceAction.Verify,
                         seq: seq,
                         isCard: isCard,
                         cardType: cardType,
                         templetData: templateBuffer));
        }
    }
}
