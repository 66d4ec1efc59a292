/*
 * Runs as one executable for both the service and its desktop UI. Main passes the arguments to the
 * self-install helper, and only when that reports ServiceRun does it start the interactive path.
 * The interactive path either grants folder permission for /td or loads internal data, enforces a
 * single UI instance and starts the WPF App. GetInOutMode converts device codes into traffic types
 * through a table read from the settings, filling the table on first use if it is still empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Solmevel;
using Solmevel.ServiceProcess;
using Minolin.Talrilia.Fingerprint.Service;
using System.Windows;

namespace Minolin.Talrilia.Fingerprint
{
    public static class Program
    {
        // WPF state lives in UiState: a static field of a WPF type would keep Program from loading where WPF is missing (the service under Mono).
        public static App App { get { return UiState.App; } set { UiState.App = value; } }
        private static class UiState { internal static App App; }
        /// <summary>
        /// Stays null until PopulateTrafficTypeLookup runs; both GetInOutMode overloads check for
        /// that.
        /// </summary>
        static Dictionary<int, IPC.TrafficType> TrafficTypeLookup;
        public static readonly Solmevel.Logger Logger = new Solmevel.Logger();
        /// <summary>
        /// Key for the single-instance check, so a second UI start can find and notify the first.
        /// </summary>
        public static readonly string AppKey = "eroitybmoitjghyheewfr";

        public static readonly InternalData InternalData = new InternalData();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Resource texts then follow the user's regional culture rather than the display
            // language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            InstallHelper.ExitCode exitcode = 0;
            Logger.Prefix = "Service";

            exitcode = InstallHelper.MakeSelfInstallableWithStatus<MinolinTalriliaFingerprintService>(args, Logger, "Calvitro TFinger Device Service", ServiceStartMode.Automatic, ServiceAccount.LocalSystem);
            if (exitcode == InstallHelper.ExitCode.ServiceRun)
                RunInteractive(args);

            // Convert status
            //
            return args.Any(n => n.ToLower() == "/installer") ? 0 : (int)exitcode;
        }

        // The interactive start (WPF) stands apart from Main, so Main runs where WPF cannot load (the service under Mono).
        static void RunInteractive(string[] args)
        {
            {
                if (args.Any(n => n.ToLower() == "/td"))
                {
                    // The folder path is the argument after /td; if it is missing, the index error
                    // is caught below and shown.
                    int index = args.Select(n => n.ToLower()).IndexOf("/td");
                    try
                    {
                        Minolin.Installer.InstallerHelper.SetFolderFullPermission(args[index + 1], "everyone");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Set Permission Error Message:" + ex.Message);
                    }
                }
                else
                {
                    InternalData.LoadData();
                    Logger.Prefix = "UI";
                    // Subscribed before the check, so a later start that notifies this instance
                    // brings its window forward.
                    Solmevel.ProgramHelper.OnNotifyNewInstance += new EventHandler<Solmevel.OnNotifyEventArgs>(ProgramHelper_OnNotifyNewInstance);
                    if (Solmevel.ProgramHelper.CheckForSingleInstanceAndNotify(AppKey))
                    {
                        PopulateTrafficTypeLookup();

                        App = new App();
                        App.Run();
                    }
                }
            }
        }

        static void ProgramHelper_OnNotifyNewInstance(object sender, Solmevel.OnNotifyEventArgs e)
        {
            // Invoke marshals the activation onto the UI thread, whichever thread raised the
            // event.
            App.Dispatcher.Invoke(() => App.MainWindow.Activate());
        }

        /// <summary>
        /// If Service is Restarted when UI is open, all events we defined will be deleted
        /// In order to re-populate the Traffic Type Lookup Table, we need to check it at startup
        /// </summary>
        private static void PopulateTrafficTypeLookup()
        {
            TrafficTypeLookup = new Dictionary<int, IPC.TrafficType>();
            foreach (var keyValue in Properties.Settings.Default.TrafficTypeLookup)
            {
                // Each entry reads "code,TrafficTypeName"; the name is parsed ignoring case, and
                // malformed entries are skipped.
                var values = keyValue.Split(',');

                int K;
                IPC.TrafficType V;
                if (values.Length > 1 &&
                   int.TryParse(values[0], out K) &&
                   Enum.TryParse(values[1], true, out V))
                {
                    Logger.AddLog(string.Format("Adding Traffic Type Lookup: {0} to {1}", K, V), Solmevel.LoggingLevel.Full);
                    // On a repeated code the first entry wins and the later one is only logged.
                    if (TrafficTypeLookup.ContainsKey(K))
                        Logger.AddLog(string.Format("Duplicate Traffic Type Lookup: {0}", K), Solmevel.LoggingLevel.Full);
                    else
                        TrafficTypeLookup.Add(K, V);
                }
            }
        }


        /// <summary>
        /// With deviceTypeID 0 the code moves up by one, so 2 becomes 3. With deviceTypeID 2, codes
        /// 3 and 4 swap and then move up by one, so 3 becomes 5 and 1 becomes 2. Any other
        /// deviceTypeID, including null, leaves the code unchanged.
        /// </summary>
        internal static IPC.TrafficType GetInOutMode(int id, int? deviceTypeID)
        {
            if (TrafficTypeLookup == null)
                PopulateTrafficTypeLookup();

            int convertedType = id;
            if (deviceTypeID == 0)
                convertedType = id + 1;

            if (deviceTypeID == 2)
            {
                if (convertedType == 3) convertedType = 4;
                else if (convertedType == 4) convertedType = 3;

                convertedType = convertedType + 1;
            }
            // Codes without an entry map to AccessDenied.
            return TrafficTypeLookup.ContainsKey(convertedType) ? TrafficTypeLookup[convertedType] : IPC.TrafficType.AccessDenied;
        }

        internal static IPC.TrafficType GetInOutMode(string ids)
        {
            if (TrafficTypeLookup == null)
                PopulateTrafficTypeLookup();


            int id;
            // Text that is not a number, or a code without an entry, gives Nothing; the number is
            // used as the key without any conversion.
            return int.TryParse(ids, out id) ? (TrafficTypeLookup.ContainsKey(id) ? TrafficTypeLookup[id] : IPC.TrafficType.Nothing) : IPC.TrafficType.Nothing;
        }
    }
}
