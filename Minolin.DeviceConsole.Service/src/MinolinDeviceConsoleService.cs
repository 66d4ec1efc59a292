/*
 * Sets up a Windows service that is built from partial class parts: the constructor fills a fixed
 * table of identification-mode flag pairs, allocates the collections that start out empty, and
 * prepares a child process without starting it. OnStart runs InitializeClientsService on the
 * service control thread and, only when that returns true, marks the service as initializing and
 * hands CheckSQlServiceIsUpOrNot to the thread pool. The fields hold state shared across the
 * class's parts, such as plug-in maps, timers, worker threads, and two queue-plus-signal pairs for
 * passing log data between threads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Scheduling;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Builds every piece of state the service needs before the service control manager calls
        /// OnStart; any exception thrown here, such as a repeated key in the mode table, stops the
        /// service object from being created at all.
        /// </summary>
        public MinolinDeviceConsoleService()
        {
            // Maps each PlugIn.IdentificationMode to a pair of IdentificationModeFlag values.
            // Item1 carries the main flag combination and Item2 a second combination, which is
            // None for most modes. Each Add must use a distinct key, because Dictionary.Add throws
            // ArgumentException on a repeat and the constructor would then fail.
            prvModes = new Dictionary<PlugIn.IdentificationMode, Tuple<IdentificationModeFlag, IdentificationModeFlag>>();
            // None maps to None in both items, so a lookup for this mode never returns a set bit.
            prvModes.Add(PlugIn.IdentificationMode.None, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.None, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Fingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Fingerprint, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Face, IdentificationModeFlag.None));
            // A combination without the And bit just ORs the method flags together. For
            // Card_Or_Password, Item1 is Card | Password and Item2 is None.
            prvModes.Add(PlugIn.IdentificationMode.Card_Or_Password, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_Or_Fingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_Or_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            // A combination with the And bit adds And to the method bits. For Card_And_Password,
            // Item1 is Card | Password | And, which differs from the Card_Or_Password entry only
            // by the And bit.
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Password, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Fingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_Or_Fingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_Or_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Fingerprint_Or_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Fingerprint_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_Or_Password_And_Fingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint, IdentificationModeFlag.None));
            // From here on, several entries put a flag in Item2 as well. For this mode, Item1 is
            // Card | Password | And and Item2 is Fingerprint alone, so code that reads both items
            // sees two separate groups.
            prvModes.Add(PlugIn.IdentificationMode.Card_Or_Password_And_FingerprintNotInCurrentMode, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IdentificationModeFlag.Fingerprint));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint_OrCard, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.Card));
            prvModes.Add(PlugIn.IdentificationMode.Fingerprint_Or_Face_Or_Password, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face, IdentificationModeFlag.Card));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Face_OrCard, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.Card));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Password_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Password_And_Face_And, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Face_And_Card, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.Fingerprint));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Fingerprint_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint_And_Face_And, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint_OrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Face_OrFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.Fingerprint));
            prvModes.Add(PlugIn.IdentificationMode.Card_Or_Fingerprint_Or_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Fingerprint_OrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Fingerprint_And_Face_And, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_Or_Password_Or_Fingerprint_Or_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Password_And_Fingerprint_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint_And_Face_Or_Card, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.Card));
            // Both items can carry their own And bit. Here Item1 is Card | Fingerprint | And and
            // Item2 is Card | Password | And, so the Card bit appears in both groups.
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Fingerprint_Or_Card_And_Password, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Password_Or_Card_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint_Or_Card_And_Password, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint_Or_Card_And_Password_And_Fingerprint_And, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face));
            // Iris entries follow the same pattern as the earlier methods: a single flag for Iris
            // alone, and the And bit added where the combination uses it.
            prvModes.Add(PlugIn.IdentificationMode.Iris, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Iris, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Iris, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Iris, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Fingerprint_And_Iris_, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint_And_Iris_, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Fingerprint_And_Iris_, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Password_And_Iris_, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Password_And_Fingerprint_And_Iris_, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_Or_Iris, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Iris, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_Or_Iris, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Iris, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Fingerprint_Or_Iris_, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint_Or_Iris_, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Fingerprint_Or_Iris_, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Password_Or_Iris_, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Iris, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Password_And_Fingerprint_Or_Iris_, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Face_Or_Iris, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Face | IdentificationModeFlag.Iris, IdentificationModeFlag.None));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Iris_ANDFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Iris_AndFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(PlugIn.IdentificationMode.Fingerprint_And_Iris_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(PlugIn.IdentificationMode.Password_And_Fingerprint_And_Iris_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Fingerprint_And_Iris__And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(PlugIn.IdentificationMode.Card_And_Password_And_Fingerprint_And_Iris_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Iris | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            // These last five modes reverse the usual layout. Item1 is Iris alone and the combined
            // group with its And bit sits in Item2; for Iris_Or_Card_And_Face, Item1 is Iris and
            // Item2 is Card | Face | And.
            prvModes.Add(PlugIn.IdentificationMode.Iris_Or_Password_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Iris, IdentificationModeFlag.Password | IdentificationModeFlag.Face | IdentificationModeFlag.And));
            prvModes.Add(PlugIn.IdentificationMode.Iris_Or_Card_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Iris, IdentificationModeFlag.Card | IdentificationModeFlag.Face | IdentificationModeFlag.And));
            prvModes.Add(PlugIn.IdentificationMode.Iris_Or_Fingerprint_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Iris, IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And));
            prvModes.Add(PlugIn.IdentificationMode.Iris_Or_Password_And_Fingerprint_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Iris, IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And));
            prvModes.Add(PlugIn.IdentificationMode.Iris_Or_Card_And_Fingerprint_And_Face, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Iris, IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And));

            // Only these four collections are allocated by this constructor. The other reference
            // fields, such as prvApplicationCallbacks, prvPlugInAttributes and
            // prvTransferTemplates, are not set here and stay null until something assigns them.
            prvPlugIns = new Dictionary<int, DeviceProfile>();
            prvPlugInInstances = new Dictionary<object, int>();
            prvServiceManager = new Process();
            prvUserCulture = new Dictionary<int, string>();
            // BaseDirectory normally ends with a directory separator, so appending the bare file
            // name gives a full path beside the running service; the process is only configured
            // here, not started.
            prvServiceManager.StartInfo = new ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory + "Minolin.DeviceConsole.ServiceManager.exe");
            // With UseShellExecute false, the executable is started directly rather than through
            // the shell, which is also required if standard streams are ever redirected.
            prvServiceManager.StartInfo.UseShellExecute = false;
            prvSearchEnginePlugIn = new List<PlugIn.ISearchEngine>();
            // InitializeComponent only sets ServiceName, so calling it after the fields are built
            // does not depend on or change them.
            InitializeComponent();
        }

        /// <summary>
        /// Holds designer-managed components. InitializeComponent never assigns it, so it stays
        /// null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Disposes the component container only on an explicit Dispose (disposing true) and only
        /// when one exists; with components left null, only the base class cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "MinolinDeviceConsoleService";
        }
        #endregion

        private const int MaxDeviceAddInNonActive = 5;
        /// <summary>
        /// Static, so one counter is shared by every instance. Volatile makes each read see the
        /// latest write from any thread, but a read-modify-write such as ++ is still not atomic by
        /// itself.
        /// </summary>
        private static volatile int OperationCount;
        private PlugIn.DevicePlugInFactory prvPlugInFactory;
        private Dictionary<string, List<PlugIn.CategoryDevice>> prvPlugInAttributes;
        /// <summary>
        /// Keyed by int, and allocated empty in the constructor.
        /// </summary>
        private Dictionary<int, DeviceProfile> prvPlugIns;
        /// <summary>
        /// Keyed by object, so lookups use the key's Equals and GetHashCode; for types that do not
        /// override them, two keys match only if they are the same instance.
        /// </summary>
        private Dictionary<object, int> prvPlugInInstances;
        /// <summary>
        /// Each int key owns a list of callbacks. The dictionary itself is not allocated by the
        /// constructor, so it is null until assigned.
        /// </summary>
        private Dictionary<int, List<ApplicationCallbackEx>> prvApplicationCallbacks;
        private ApplicationCallbackEx prvServerEmployeePermission;
        /// <summary>
        /// Readonly fixes only the reference after construction; entries could still be added or
        /// removed later, and Add would throw on a mode that is already present.
        /// </summary>
        private readonly Dictionary<PlugIn.IdentificationMode, Tuple<IdentificationModeFlag, IdentificationModeFlag>> prvModes;
        private ClientSocketService prvClientSocketService;
        private PlugIn.SearchEngineFactory prvSearchEngineFactory;
        /// <summary>
        /// Allocated empty in the constructor, so it is safe to enumerate before any search engine
        /// is added.
        /// </summary>
        private List<PlugIn.ISearchEngine> prvSearchEnginePlugIn;
        private Dictionary<int, Firmware> prvStreamFirmwareDevices;
        /// <summary>
        /// This is System.Threading.Timer, since only System.Threading supplies a Timer among the
        /// imported namespaces. Its callbacks run on thread-pool threads, not on the service
        /// thread.
        /// </summary>
        private Timer prvStreamFirmwareTimeout;
        private bool prvHasSerial;
        protected Dictionary<short, short> prvLimitation;
        /// <summary>
        /// Nullable, so null means no value has been set; any assigned value lies between 0 and
        /// 255.
        /// </summary>
        private byte? prvLimitationDays;
        private List<TransfferTemplate> prvTransferTemplates;
        private Process prvServiceManager;
        private SchedulingCalculation prvSchedulingCalculation;
        private Thread prvThreadTransferTrafficLog;
        private Thread prvThreadInsertTrafficLog;
        /// <summary>
        /// Allocated in the constructor; maps an int key to a string.
        /// </summary>
        private Dictionary<int, string> prvUserCulture;
        /// <summary>
        /// Static, so one list is shared by every instance of the service, and it is not allocated
        /// here.
        /// </summary>
        private static List<UpdateFileUIInfo> PrvUIFiles;
        private const int TransferPart = 409600;
        /// <summary>
        /// Like the other Timer fields, this is a System.Threading.Timer whose callback runs on a
        /// thread-pool thread and can overlap with other work.
        /// </summary>
        private Timer prvArchiveTrafficLogTimer;
        private Timer prvCheckTimeIni;
        /// <summary>
        /// Defaults to false until some other part of the class sets it.
        /// </summary>
        private bool prvDisablingSendTime;

        /// <summary>
        /// OnStart returns as soon as the work is queued, because the service control manager
        /// expects it to return within its timeout. If InitializeClientsService returns false,
        /// nothing is queued, prvIsServiceInitializing stays false, and OnStart still returns
        /// normally.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            base.OnStart(args);
            if (InitializeClientsService())
            {
                // Set on the calling thread before the work item is queued, so the queued method
                // already sees true when it begins.
                prvIsServiceInitializing = true;
                #region Check If SQL Service is Up or not and Load Models and Initialize Service
                // The lambda ignores its state argument and just runs CheckSQlServiceIsUpOrNot on
                // a thread-pool thread, off the service control thread.
                ThreadPool.QueueUserWorkItem((n) =>
                CheckSQlServiceIsUpOrNot()
                    );
                #endregion
            }
        }

        private bool prvIsServiceInitializing = false;
        /// <summary>
        /// Lists only four single-method flags, Card, Face, Fingerprint and Password. Iris and And
        /// are not included, so any loop over this array never checks them.
        /// </summary>
        private readonly IdentificationModeFlag[] prvIdentificationModeFlags = new IdentificationModeFlag[] { IdentificationModeFlag.Card, IdentificationModeFlag.Face, IdentificationModeFlag.Fingerprint, IdentificationModeFlag.Password };
        /// <summary>
        /// Starts as an empty list rather than null, so it can be searched or added to right away.
        /// </summary>
        private List<string> prvLicensePlugInsKeys = new List<string>();
        /// <summary>
        /// ConcurrentQueue lets one thread enqueue while another dequeues without a separate lock;
        /// items come out in the order they were enqueued.
        /// </summary>
        private ConcurrentQueue<ImportSqlLogData> prvTransferLogsQueue = new ConcurrentQueue<ImportSqlLogData>();
        private ConcurrentQueue<PlugIn.TrafficData> prvTrafficLogsQueue = new ConcurrentQueue<PlugIn.TrafficData>();
        /// <summary>
        /// Starts unsignaled, so a waiting thread blocks until Set is called. Each Set releases at
        /// most one waiter and then resets itself, and several Sets before a wait count as one. A
        /// consumer woken by it must therefore drain its queue fully each time, or items enqueued
        /// in between can sit until the next signal.
        /// </summary>
        private AutoResetEvent prvTransferLogsWaitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Follows the same AutoResetEvent rules for the traffic-log side: it starts unsignaled,
        /// and several Sets before a wait wake one waiter once.
        /// </summary>
        private AutoResetEvent prvTrafficLogsWaitHandle = new AutoResetEvent(false);
    }
}
