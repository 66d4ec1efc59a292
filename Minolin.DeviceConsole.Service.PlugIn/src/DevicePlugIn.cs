using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Resources;
using System.Threading;
using System.Reflection;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    #region PlugIn

    /// <summary>
    /// <para>An abstract class that all plug-ins for communication with device should derived from it.</para>
    /// <para>This class is abstract and base methods of plug_in on it.</para>
    /// <para>For developing a plug-in for communication with a device, we should override all abstract and virtual methods and properties. </para>
    /// <para>There is some events that we can use it for certain purposes.</para>
    /// <para>UpdatedDeviceTimePeriodically and RealTimeTraffic properties show your works on you plug_in.</para> 
    /// </summary>
    public abstract class DevicePlugIn : Solmevel.PlugInManagement.PlugIn, IDevicePlugIn
    {
        /// <summary>
        /// <para>Occurs while connection state changed.</para>
        /// <para>If occurrence that affect to loosing connection this event will raise on this situation.</para>
        /// </summary>
        public event Solmevel.PlugInManagement.ConnectionStateChangedEventHandler ConnectionStateChanged;

        /// <summary>
        /// <para>Occurs while new traffic is available.</para>
        /// <para>If RealTime property is true this vent will raised while faking on device.</para>
        /// </summary>
        public event EventHandler<TrafficAvailableEventArgs> TrafficReceived;

        /// <summary>
        /// <para>Occurs while reader receive a identification request.</para>
        /// <para>If IdentificationRequest event handled span, identification from device will continues and fake will insert.</para>
        /// <para>If not, server recognize employee and reader device wait until client sent verify request for this event, then matching occur and identification concluded.</para>
        /// <para>If client send that the employee is unauthorized, reader device can informs the employee about this, but identification will not conclude.</para>
        /// </summary>
        public event EventHandler<IdentificationRequestEventArgs> IdentificationRequest;

        /// <summary>
        /// <para>Occurs while server response to identification request that event handled span.</para>
        /// <para>This response determine that the employee is authorized or not.</para>
        /// </summary>
        public event EventHandler<VerifyRequestEventArgs> VerifyRequest;

        /// <summary>
        /// While identification request with fingerprint scanner, reader initiate interaction with server (response to authenticate request).
        /// </summary>
        public event EventHandler<UserAuthenticationRequestEventArgs> UserAuthenticationRequest;

        /// <summary>
        /// There is some event on devices that should send request for user with administrative motivation for operation (like show setting menu, update device, ... ).
        /// </summary>
        public event EventHandler<DeviceAdminRequestEventArgs> AdminRequest;

        /// <summary>
        /// Raise ConnectionState event.
        /// </summary>
        /// <param name="connectionState">One of valid value for state of connection.</param>
        protected virtual void OnConnectionState(Solmevel.PlugInManagement.ConnectionState connectionState)
        {
            // Setting the same state twice raises nothing, so subscribers see only real
            // transitions.
            if (prvConnectionState == connectionState)
                return;
            prvConnectionState = connectionState;
            // The delegate is copied first so a subscriber removed on another thread between the
            // check and the call cannot cause a null reference.
            var tmp = ConnectionStateChanged;
            if (tmp != null)
                tmp(this, new Solmevel.PlugInManagement.ConnectionStateChangedEventArgs(connectionState));
        }

        /// <summary>
        /// Raise TrafficReceived event.
        /// </summary>
        /// <param name="arg">Parameter of event.</param>
        protected virtual void OnTrafficReceived(TrafficAvailableEventArgs arg)
        {
            var tmp = TrafficReceived;
            if (tmp != null)
                tmp(this, arg);
        }

        /// <summary>
        /// Raise IdentificationRequest event.
        /// </summary>
        /// <param name="arg">Parameter of event.</param>
        protected virtual void OnIdentificationRequest(IdentificationRequestEventArgs arg)
        {
            var tmp = IdentificationRequest;
            if (tmp != null)
                tmp(this, arg);
        }

        /// <summary>
        /// Raise VerifyRequest event.
        /// </summary>
        /// <param name="arg">Parameter of event.</param>
        protected virtual void OnVerifyRequest(VerifyRequestEventArgs arg)
        {
            var tmp = VerifyRequest;
            if (tmp != null)
                tmp(this, arg);
        }

        /// <summary>
        /// Raise UserAuthenticationRequest event.
        /// </summary>
        /// <param name="arge">Parameter of event.</param>
        protected virtual void OnUserAuthenticationRequest(UserAuthenticationRequestEventArgs arge)
        {
            var tmp = UserAuthenticationRequest;
            if (tmp != null)
                tmp(this, arge);
        }

        /// <summary>
        /// Raise AdminRequest event.
        /// </summary>
        /// <param name="args">Parameter of event.</param>
        protected virtual void OnAdminRequest(DeviceAdminRequestEventArgs args)
        {
            var tmp = AdminRequest;
            if (tmp != null)
                tmp(this, args);
        }

        /// <summary>
        /// Gets the device type ID, devices that are from the same type have the same ID.
        /// </summary>
        /// <returns>The device type ID.</returns>
        public CategoryDevice[] GetCategoty()
        {
            // Each CategoryAttribute, including inherited ones, becomes one entry; the description
            // comes from the resource manager and falls back to the raw key name when no resource
            // exists.
            var rm = GetResourceManager();
            var result = GetType().GetCustomAttributes(typeof(CategoryAttribute), true).Cast<CategoryAttribute>().Select(n => new CategoryDevice()
            {
                ID = n.ID,
                IdentificationTypes = n.IdentificationTypes,
                Description = rm.GetString(n.KeyName) ?? n.KeyName
            }).ToArray();
            return result;
        }

        /// <summary>
        /// Gets the current connection state.
        /// </summary>
        public Solmevel.PlugInManagement.ConnectionState ConnectionState
        {
            get { return prvConnectionState; }
        }

        /// <summary>
        /// Starts out at the enum's default value until OnConnectionState first runs.
        /// </summary>
        private Solmevel.PlugInManagement.ConnectionState prvConnectionState;
        private Timer prvTimer;

        /// <summary>
        /// Initialize a new instance of DevicePlugIn.
        /// </summary>
        public DevicePlugIn()
        {
            // The timer is created without starting; StartTimer or SetTimer arms it.
            prvTimer = new Timer(new TimerCallback(TimerCallBack));
        }

        protected virtual bool StartTimer()
        {
            // CheckPeriod is read in seconds; unboxing as byte? throws if the stored value is some
            // other type, and a null value leaves the timer off.
            byte? time = (byte?)GetValue("CheckPeriod");
            if (time.HasValue)
            {
                // A CheckPeriod of 30 gives 30000 ms; the largest value, 255, gives 255000 ms.
                SetTimer(time.Value * 1000);
            }
            return time.HasValue;
        }

        protected virtual void SetTimer(int time)
        {
            // The -1 period makes each firing a single shot, so the callback has to re-arm the
            // timer itself.
            prvTimer.Change(time, -1);
        }

        /// <summary>
        /// Re-arms the timer only after a successful check; any other result leaves it stopped
        /// until StartTimer or SetTimer is called again.
        /// </summary>
        void TimerCallBack(object state)
        {
            var result = CheckAndReconnect();
            if (result == Result.Succeed)
            {
                byte? time = (byte?)GetValue("CheckPeriod");
                if (time.HasValue)
                {
                    SetTimer(time.Value * 1000);
                }
            }
        }

        /// <summary>
        /// <para>Gets or Sets the value that indicates the plug-in use event TrafficReceived for receiving new traffic instantly or not.</para>
        /// <para>Default value is false.</para>
        /// </summary>
        public bool RealTimeTraffic { get; set; }

        /// <summary>
        /// <para>Gets or Sets the value that indicates the plug-in updates the device time or not.</para>
        /// <para>Default value is false.</para>
        /// </summary>
        public bool UpdatedDeviceTimePeriodically { get; set; }

        public abstract Result GetTraffics(DateTime? from, DateTime? to, LogType? type);

        public abstract Result GetNewTraffics();

        public abstract Result ClearTraffics();

        public abstract Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics);

        public abstract Result GetSupportedStandardTrafficTypes(out List<TrafficType> types);

        public abstract Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types);

        public abstract Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetail);

        public abstract Result SetEmployee(bool overwrite, Employee employee);

        public abstract Result SetEmployee(bool overwrite, List<Employee> employee);

        public abstract Result DeleteEmployee(long? employeeCode);

        public abstract Result DeleteEmployee(List<long> employeeCodes);

        public abstract Result GetGeneralSettings(out GeneralSettings setting);

        public abstract Result SetGeneralSetting(GeneralSettings setting);

        public abstract Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting);

        public abstract Result SetSpecialSetting(Dictionary<string, string> setting);

        public abstract Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema);

        public abstract Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput);

        public abstract Result DisplayMessage(string message);

        public abstract Result GetDeviceInfo(out DeviceInfo deviceInfo);

        public abstract Result CheckAndReconnect();

        public abstract void Connect();

        public abstract void Disconnect();

        public abstract Result BeginOperation();

        public abstract Result EndOperation();

        public abstract Result GetSupportedIdentificationMode(out List<IdentificationMode> modes);

        public abstract Result UpdateDevice(string fileName, Action<double> progress);

        public abstract Result SendCardPattern(List<SmartCardKey> keys);

        public abstract Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics);

        public abstract Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo);

        public abstract Result GetSerialNumber(out string serial);

        /// <summary>
        /// The default reports the operation as not supported; only plug-ins that can format memory
        /// need to override it.
        /// </summary>
        public virtual Result FormatMemory()
        {
            return Result.NotSupported;
        }

        public abstract Result SetTimeZone(TimeZoneInfo timeZone);

        public abstract Result GetEmployees(List<Int64> employeeCodes, Func<Employee, bool> employeeReadyCallback);

        public abstract Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty);
        public abstract void MarkTraffic(object mark, IProgressReport progressReport);

        public abstract List<PlugInError> GetError(string culture);

        public abstract void CleanError();

        // The device operations of IDevicePlugIn that only some devices have: by default a plug-in
        // reports them as not supported (and has no current employee, settings or information).
        public virtual Result ClearEmployees() { return Result.NotSupported; }
        public virtual Result ClearLogs() { return Result.NotSupported; }
        public virtual Employee CurrentEmployee { get { return null; } }
        public virtual DeviceInfo DeviceInfo { get { return null; } }
        public virtual Result ExecuteExtraCommands(int commandID) { return Result.NotSupported; }
        public virtual Dictionary<string, ExtraSettingInfo> ExtraSettings { get { return new Dictionary<string, ExtraSettingInfo>(); } }
        public virtual Result FormatDevice() { return FormatMemory(); }
        public virtual Result GetEmployeesInfo(int employeeID, string culture, out SettingInfo info) { info = null; return Result.NotSupported; }
        public virtual Result Import(long size, int total, int part, string fileName, byte[] data) { return Result.NotSupported; }
        public virtual Result ReadCardID(out uint cardID) { cardID = 0; return Result.NotSupported; }
        public virtual Result ReadEMployee(out Employee employee, bool writeCard, bool seeIDFromDevice, long? cardNumber) { employee = null; return Result.NotSupported; }
        public virtual Result ReadTrafficRegistry(string folder) { return Result.NotSupported; }
        public virtual Dictionary<string, string> SystenlInformation { get { return null; } }
        public virtual Result Update() { return Result.NotSupported; }
        public virtual Result SendEMployee(Employee employee, bool writeCard, bool toDestinationDevice, long? cardNumber) { return SetEmployee(true, employee); }
        public virtual Result DeleteEmployee(bool writeCard, long? cardNumber) { return Result.NotSupported; }
        public virtual Result UpdateFirmWare(long size, int totalPart, int part, string fileName, byte[] file) { return Result.NotSupported; }

        /// <summary>
        /// The device's employees with their identification data: the codes its summary lists, read
        /// with GetEmployees, whose answer (or the summary's, when that fails) is the result.
        /// </summary>
        public virtual Result RetrieveEmployeeInfos(out List<Employee> employees)
        {
            var codes = new List<long>();
            var read = new List<Employee>();
            var result = GetEmployeeSummaryInformations(n => codes.Add(n.EmployeeCode), false);
            if (result == Result.Succeed)
                result = GetEmployees(codes, n => { read.Add(n); return true; });
            employees = read;
            return result;
        }

        /// <summary>
        /// Sends an informational message to the host, as the device plug-ins report their steps.
        /// </summary>
        protected void SendMessage(string text)
        {
            SendMessage(text, Solmevel.PlugInManagement.MessageType.Info);
        }
    }

    /// <summary>
    /// These declare the IPAddress and Port parameters that CheckAndReconnect reads through
    /// GetValue.
    /// </summary>
    [Solmevel.PlugInManagement.PlugInParameter("IPAddress", typeof(Solmevel.IPv4), "IP Address")]
    [Solmevel.PlugInManagement.PlugInParameter("Port", typeof(ushort), "Port")]
    public abstract class ServerDevicePlugIn : DevicePlugIn
    {
        private System.Net.NetworkInformation.Ping prvPing;

        public ServerDevicePlugIn()
        {
            prvPing = new Ping();
        }
        
        public override Result CheckAndReconnect()
        {
            try
            {
                // The ping waits 1000 ms with a one-byte payload; any status other than Success
                // leads to Reconnect.
                var pingResult = prvPing.Send(Convert.ToString(GetValue("IPAddress")), 1000, new byte[] { 0x37 });
                if (pingResult.Status != IPStatus.Success)
                    return Reconnect();
            }
            catch
            {
                // Any exception, such as a missing or malformed address, is reported as
                // InternalError and Reconnect is not tried.
                return Result.InternalError;
            }
            return Result.Succeed;
        }

        /// <summary>
        /// The default does nothing and reports success; subclasses that can reconnect should
        /// override it.
        /// </summary>
        protected virtual Result Reconnect()
        {
            return Result.Succeed;
        }
    }
    #endregion

    #region Traffic

    /// <summary>
    /// Describes a traffic
    /// </summary>
    public class TrafficData
    {
        /// <summary>
        /// Gets maximum logs capacity on device.
        /// </summary>
        public uint? MaxTraffic { get; private set; }

        /// <summary>
        /// Gets count of traffic log.
        /// </summary>
        public uint? TrafficCount { get; private set; }

        /// <summary>
        /// Gets the traffic date time.
        /// </summary>
        public DateTime TrafficDate { get; private set; }

        /// <summary>
        /// Gets the employee code of user.
        /// <para>if traffic is for unidentified, this value is null.</para>
        /// </summary>
        public long? EmployeeCode { get; private set; }

        /// <summary>
        /// Gets the traffic type.
        /// </summary>
        public TrafficType TrafficType { get; private set; }

        /// <summary>
        /// Gets the custom code for custom traffic on traffic repository.
        /// </summary>
        public int TrafficTypeCode { get; private set; }

        /// <summary>
        /// Gets the face shot.
        /// </summary>
        public byte[] FaceShot { get; private set; }

        /// <summary>
        /// Gets the value that whether traffic is valid or not.
        /// </summary>
        public bool IsSuccessful { get; private set; }

        /// <summary>
        /// Gets the value that whether traffic is real time or not.
        /// </summary>
        public bool IsRealTime { get; private set; }

        /// <summary>
        /// Gets the identification type.
        /// </summary>
        public IdentificationMode IdentificationType { get; private set; }

        /// <summary>
        /// Gets or sets the device ID.
        /// </summary>
        public int DeviceID { get; set; }

        /// <summary>
        /// Sets data for Traffic Data.
        /// </summary>
        /// <param name="maxTraffic">Maximum logs capacity on device</param>
        /// <param name="trafficCount">Count of traffic log</param>
        /// <param name="trafficDate">The traffic date time</param>
        /// <param name="employeeCode">The employee code of user. if traffic is for unidentified ,this value is null</param>
        /// <param name="trafficType">The Traffic type</param>
        /// <param name="trafficTypeCode">The custom code for custom traffic on traffic repository</param>
        /// <param name="faceShot">The face shot</param>
        /// <param name="identificationType">The identification type</param>
        /// <param name="isSuccessful">Whether traffic is valid or not</param>
        /// <param name="isRealTime">Whether traffic is real time or not</param>
        /// <param name="mark">Mark object</param>
        public void SetData(IDevicePlugIn devicePlugIn, uint? maxTraffic, uint? trafficCount, DateTime trafficDate, long? employeeCode, TrafficType trafficType, int trafficTypeCode, byte[] faceShot, IdentificationMode identificationType, bool isSuccessful, bool isRealTime, object mark)
        {
            // All fields are overwritten on every fill, because the same pooled instance is used
            // again after Release.
            EmployeeCode = employeeCode;
            FaceShot = faceShot;
            MaxTraffic = maxTraffic;
            TrafficCount = trafficCount;
            TrafficDate = trafficDate;
            TrafficType = trafficType;
            TrafficTypeCode = trafficTypeCode;
            FaceShot = faceShot;
            IdentificationType = identificationType;
            IsSuccessful = isSuccessful;
            IsRealTime = isRealTime;
            // The mark and device are kept so Mark can later ask the plug-in that produced this
            // traffic to mark it.
            prvMark = mark;
            prvDevice = devicePlugIn;
        }

        private object prvMark;
        private IDevicePlugIn prvDevice;

        /// <summary>
        /// Release resource of traffic data
        /// </summary>
        public void Release()
        {
            // The object goes back to the pool, so the caller must not use it after this call.
            TrafficDataPooling.Release(this);
        }

        /// <summary>
        /// Makes this traffic as a successful traffic on device.
        /// </summary>
        /// <param name="progressReport">The progress report while mark progress.</param>
        public void Mark(IProgressReport progressReport)
        {
            // An instance that has not been filled has no device, and Mark then does nothing.
            if (prvDevice != null)
                prvDevice.MarkTraffic(prvMark, progressReport);
        }
    }

    /// <summary>
    /// Pooling for traffic datas
    /// </summary>
    public static class TrafficDataPooling
    {
        /// <summary>
        /// Number of traffic datas for each chunks.
        /// </summary>
        const int DefaultCount = 512;

        /// <summary>
        /// Count of chunks added while array of chunks grows.
        /// </summary>
        const int DefaultList = 100;

        /// <summary>
        /// Max buffer index for acquire.
        /// </summary>
        const long MaxBufferIndex = 0x0000ffffffffffff;

        /// <summary>
        /// Flag of index for acquire.
        /// </summary>
        const long AcquireIndex = 0x0001000000000000;

        /// <summary>
        /// Flag of index for release.
        /// </summary>
        const long ReleaseIndex = 0x0002000000000000;

        /// <summary>
        /// Only the bits of Index below 0x0001000000000000 count as the slot index; AcquireIndex
        /// and ReleaseIndex are flag bits above that, and each CAS sets one of them.
        /// </summary>
        const long CountInter = 0x7ff0000000000000;

        /// <summary>
        /// The array of array of traffic data.
        /// </summary>
        static TrafficData[][] ObjectPooling;

        /// <summary>
        /// Maximum count of valid item in current chunk.
        /// </summary>
        static long Index = DefaultCount;

        /// <summary>
        /// Maximum count of all items in chunks.
        /// </summary>
        static long MaxIndexCapacity;

        /// <summary>
        /// Count of all items in chunks.
        /// </summary>
        static long IndexCapacity = 0;

        static System.Threading.AutoResetEvent AutoResetEvent;

        /// <summary>
        /// Whether an acquire is waiting for a released item.
        /// </summary>
        static bool IsWait;

        /// <summary>
        /// Whether the array of chunks is growing.
        /// </summary>
        static bool IsChangeArrayWait;

        /// <summary>
        /// Whether acquire waits while maximum capacity is reached.
        /// </summary>
        public static bool IsWaitMaxIndexCapacity;

        /// <summary>
        /// Initialize an instance of TrafficDataPooling.
        /// </summary>
        static TrafficDataPooling()
        {
            // Capacity is 102400 items; only the first chunk of 512 is created in advance, and
            // further chunks are allocated on demand in Release.
            MaxIndexCapacity = 102400;
            ObjectPooling = new TrafficData[DefaultCount][];
            ObjectPooling[0] = new TrafficData[DefaultCount];
            // The event starts signaled, so the first wait that happens returns immediately.
            AutoResetEvent = new AutoResetEvent(true);
            for (int i = 0; i < DefaultCount; i++)
            {
                ObjectPooling[0][i] = new TrafficData();
            }
        }

        /// <summary>
        /// Acquire new traffic data.
        /// </summary>
        /// <returns>New traffic data.</returns>
        public static TrafficData Acquire()
        {
            bool valid = false;
            TrafficData trafficData = null;
            do
            {
                // Masking removes the flag bits; 0 means the pool is empty, and Acquire then
                // allocates or waits.
                long index = MaxBufferIndex & Index;
                if (index == 0)
                {
                    // A new object is created when under capacity or when waiting is turned off;
                    // otherwise it waits up to one second for a Release and loops.
                    if (IndexCapacity + 1 < MaxIndexCapacity || !IsWaitMaxIndexCapacity)
                    {
                        Interlocked.Increment(ref IndexCapacity);
                        valid = true;
                        trafficData = new TrafficData();
                    }
                    else
                    {
                        IsWait = true;
                        AutoResetEvent.WaitOne(1000);
                    }
                }
                else
                {
                    // The CAS succeeds only when Index has no flag bits and still equals index, so
                    // a thread partway through another operation makes it retry.
                    long preValue = Interlocked.CompareExchange(ref Index, (index - 1) | AcquireIndex, index);
                    if (index == preValue)
                    {
                        // Slot n is stored at chunk n/512 and position n%512; for example, index
                        // 513 takes slot 512, which is chunk 1 and position 0.
                        int hight = (int)((preValue - 1) / DefaultCount);
                        int low = (int)((preValue - 1) % DefaultCount);
                        trafficData = ObjectPooling[hight][low];
                        ObjectPooling[hight][low] = null;
                        Thread.VolatileWrite(ref IndexCapacity, IndexCapacity + 1);
                        valid = true;
                        // Clearing the flag bits lets other threads' CAS succeed again.
                        Index = MaxBufferIndex & Index;
                    }
                }
                if (IsChangeArrayWait)
                    AutoResetEvent.WaitOne(1000);
            } while (!valid);
            return trafficData;
        }

        /// <summary>
        /// Release an traffic data.
        /// </summary>
        /// <param name="trafficData">An traffic data.</param>
        public static void Release(TrafficData trafficData)
        {
            bool valid = false;
            do
            {
                long index = MaxBufferIndex & Index;
                // Once capacity is reached, the object is not pooled; it is dropped and only the
                // count goes down.
                if (index + 1 < 0x7fffffffffff && IndexCapacity < MaxIndexCapacity)
                {
                    // Pushes into slot index, so index 512 goes to chunk 1 and position 0.
                    long preValue = Interlocked.CompareExchange(ref Index, (index + 1) | ReleaseIndex, index);
                    if (preValue == index)
                    {
                        int hight = (int)(preValue / DefaultCount);
                        if (hight >= ObjectPooling.Length)
                        {
                            // IsChangeArrayWait makes Acquire wait while the outer array of chunks
                            // is being enlarged.
                            IsChangeArrayWait = true;
                            TrafficData[][] newArray = new TrafficData[hight + DefaultList][];
                            for (int i = 0; i < ObjectPooling.Length; i++)
                            {
                                newArray[i] = ObjectPooling[i];
                            }
                            IsChangeArrayWait = false;
                            AutoResetEvent.Set();
                        }
                        int low = (int)(preValue % DefaultCount);
                        if (ObjectPooling[hight] == null)
                            ObjectPooling[hight] = new TrafficData[DefaultCount];
                        ObjectPooling[hight][low] = trafficData;
                        Thread.VolatileWrite(ref IndexCapacity, IndexCapacity - 1);
                        valid = true;
                        Index = MaxBufferIndex & Index;
                        // Wakes one Acquire that is waiting at the capacity limit.
                        if (IsWait)
                            AutoResetEvent.Set();
                    }
                }
                else
                {
                    Interlocked.Decrement(ref IndexCapacity);
                    valid = true;
                }
            } while (!valid);
        }
    }

    /// <summary>
    /// Provides information of TrafficAvailable event.
    /// </summary>
    public class TrafficAvailableEventArgs : EventArgs
    {
        /// <summary>
        /// Initialize a new instance of TrafficAvailableEventArgs class.
        /// </summary>
        public TrafficAvailableEventArgs(IDevicePlugIn devicePlug, uint? maxTraffic, uint? trafficCount, DateTime trafficDate, long? employeeCode, TrafficType trafficType, int trafficTypeCode, byte[] faceShot, IdentificationMode identificationType, bool isSuccessful, bool isRealTime, object Mark, bool isFetchMessage = false)
        {
            // The data comes from the pool; the handler should call TrafficData.Release when done
            // so the object can be used again.
            TrafficData = TrafficDataPooling.Acquire();
            TrafficData.SetData(devicePlug, maxTraffic, trafficCount, trafficDate, employeeCode, trafficType, trafficTypeCode, faceShot, identificationType, isSuccessful, isRealTime, Mark);
            IsFetchMessage = isFetchMessage;
        }

        /// <summary>
        /// Gets the traffic datas.
        /// </summary>
        public TrafficData TrafficData { get; private set; }

        /// <summary>
        /// Show event rise for messgea or not.
        /// </summary>
        public bool IsFetchMessage { get; private set; }

        /// <summary>
        /// Gets or sets the custom message for send to reader.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The form without a mark, for traffic that the device needs no acknowledgement for.
        /// </summary>
        public TrafficAvailableEventArgs(IDevicePlugIn devicePlug, uint? maxTraffic, uint? trafficCount, DateTime trafficDate, long? employeeCode, TrafficType trafficType, int trafficTypeCode, byte[] faceShot, IdentificationMode identificationType, bool isSuccessful, bool isRealTime)
            : this(devicePlug, maxTraffic, trafficCount, trafficDate, employeeCode, trafficType, trafficTypeCode, faceShot, identificationType, isSuccessful, isRealTime, null) { }
    }
    #endregion

    #region Identification

    /// <summary>
    /// Provides information of IdentificationRequest event.
    /// </summary>
    public class IdentificationRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Initialize a new instance of IdentificationRequestEventArgs class.
        /// </summary>
        /// <param name="identificationData">Identification datas of required device.</param>
        /// <param name="identificationType">Identification Types that device identify for that.</param>
        public IdentificationRequestEventArgs(byte[] identificationData, DeviceIdentificationType identificationType)
        {
            IdentificationData = identificationData;
            IdentificationType = identificationType;
        }

        /// <summary>
        /// Gets the identification data of event.
        /// </summary>
        public byte[] IdentificationData { get; private set; }

        /// <summary>
        /// Gets the identification type of event.
        /// </summary>
        public DeviceIdentificationType IdentificationType { get; private set; }

        /// <summary>
        /// Gets or sets identification mode of device. For example fingerprint identification mode is One, pin code mode is , one step validation is 1.
        /// </summary>
        public IdentificationMode IdentificationMode { get; set; }

        /// <summary>
        /// Gets or sets employee code of employee that request is about.
        /// </summary>
        public long EmployeeCode { get; set; }

        /// <summary>
        /// Gets or sets message for device.
        /// </summary>
        public string Message { get; set; }
    }
    #endregion
}
