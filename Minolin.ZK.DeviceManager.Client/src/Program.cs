/*
 * Serves as the entry point for both the service installer and the tray user interface. Main first
 * lets InstallHelper handle install-style arguments; only when it reports no action does Main
 * start the UI or apply folder permissions. The UI path builds a WPF Application, loads its theme
 * and asks for a password. It then places an icon in the notification area whose menu opens a
 * single main window or shuts the app down. Static fields hold the shared tray, window and
 * resource state, and a settings-driven lookup maps numeric ids to InOutMode values for other
 * classes.
 */
using Solmevel;
using static Solmevel.Extention;
using Solmevel.ServiceProcess;
using Minolin.Installer;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;
using Minolin.ZK.DeviceManager.Client.Service;
using Minolin.ZK.DeviceManager.Client.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security.Policy;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.Forms.MessageBox;
using Thread = System.Threading.Thread;

namespace Minolin.ZK.DeviceManager.Client
{
    public static class Program
    {
        /// <summary>
        /// The Local namespace scopes the single-instance check to the current user session.
        /// </summary>
        private const string MutexName = @"Local\Minolin@1393ZkClientApp";

        private const string LogFileName = "Minolin.ZK.DeviceManager.Client";
        // WPF state lives in UiState: a static field of a WPF type would keep Program from loading where WPF is missing (the service under Mono).
        private static Application App { get { return UiState.App; } set { UiState.App = value; } }
        /// <summary>
        /// NotifyIcon, ContextMenu and ResourceManager are only created on the UI path, so they
        /// stay null when the process runs as a service or from the command line; CleanUp relies on
        /// that.
        /// </summary>
        private static NotifyIcon NotifyIcon = null;
        private static ContextMenuStrip ContextMenu = null;
        private static ResourceManager ResourceManager = null;
        private static Minolin.ZK.DeviceManager.Client.UI.MainWindow CurrentWindow { get { return UiState.CurrentWindow; } set { UiState.CurrentWindow = value; } }
        private static class UiState { internal static Application App; internal static Minolin.ZK.DeviceManager.Client.UI.MainWindow CurrentWindow; }
        /// <summary>
        /// Filled by PopulateTrafficTypeLookup and read by both GetInOutMode overloads, so it has
        /// to be populated before either is called.
        /// </summary>
        private static Dictionary<int, InOutMode> TrafficTypeLookup = null;
        /// <summary>
        /// Internal so UI classes such as DeviceSettings log through the same logger.
        /// </summary>
        internal static Logger Logger = null;
        /// <summary>
        /// Needs ResourceManager to be set by RunApp first, because every image and the icon come
        /// from its embedded streams.
        /// </summary>
        private static void InitializeNotifyIcon()
        {
            ContextMenu = new ContextMenuStrip();

            ContextMenu.Font = new Font("Tahoma", 8);
            var window = new ToolStripMenuItem();
            var exit = new ToolStripMenuItem();

            // The exit item is added to the collection before the window item.
            ContextMenu.Items.AddRange(new ToolStripItem[] { exit, window });
            ContextMenu.ShowItemToolTips = false;
            ContextMenu.RightToLeft = RightToLeft.Yes;

            exit.ShowShortcutKeys = false;
            exit.Text = Properties.Resources.Exit;
            exit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            exit.Click += ExitToolStripMenuItem_Click;
            using (var stream = ResourceManager.GetStream("images/close.png"))
            {
                exit.Image = Image.FromStream(stream);
            }


            window.ShowShortcutKeys = false;
            window.Text = Properties.Resources.MainMenu;
            window.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            window.Click += WindowToolStripMenuItem_Click;
            using (var stream = ResourceManager.GetStream("images/window.png"))
            {
                window.Image = Image.FromStream(stream);
            }

            NotifyIcon = new NotifyIcon();
            NotifyIcon.Text = Properties.Resources.DeviceManager;
            using (UnmanagedMemoryStream iconStream = ResourceManager.GetStream("icon/zk.ico"))
            {

                var icon = new Icon(iconStream);
                NotifyIcon.Icon = icon;
            }
            NotifyIcon.ContextMenuStrip = ContextMenu;
            NotifyIcon.DoubleClick += WindowToolStripMenuItem_Click;
            NotifyIcon.BalloonTipClicked += WindowToolStripMenuItem_Click;
            NotifyIcon.Visible = true;
            // The balloon text is a single space because NotifyIcon.ShowBalloonTip rejects empty
            // tip text.
            NotifyIcon.ShowBalloonTip(1, Properties.Resources.DeviceManager, " ", ToolTipIcon.Info);
        }

        /// <summary>
        /// The window menu item, a double-click on the tray icon and a balloon click all share this
        /// handler, so at most one MainWindow exists; a second request only brings the open one
        /// forward.
        /// </summary>
        private static void WindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentWindow == null)
            {
                CurrentWindow = new MainWindow();
                CurrentWindow.Closed += CurrentWindow_Closed;
                CurrentWindow.Show();
            }
            else
            {
                CurrentWindow.Activate();
            }
        }

        private static void CurrentWindow_Closed(object sender, EventArgs e)
        {
            // Clearing the reference lets the next request build a fresh window instead of
            // activating a closed one.
            CurrentWindow = null;
        }

        private static void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This is the only call that ends App.Run, because ShutdownMode is set to explicit
            // shutdown.
            App.Shutdown();
        }
        [STAThread]
        public static int Main(string[] args)
        {
            Logger = new Logger(LogFileName);
            Logger.Prefix = "CMD";

            // Resource strings are looked up by UI culture, so matching it to the regional culture
            // makes menus and messages follow the user's regional settings.
            Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Hides the tray icon when an unhandled exception is raised, so the icon does not
            // linger after the process dies.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Handles install-style arguments itself; NoAction means none of them applied, and the
            // code below decides what to do.
            var exit1 = InstallHelper.MakeSelfInstallableWithStatus<ZkWinService>(args, Logger, "Minolin ZK DeviceManager Client Mode Service", ServiceStartMode.Automatic, ServiceAccount.LocalSystem);
            if (exit1 == InstallHelper.ExitCode.NoAction)
            {
                // No arguments means an interactive start, and RunApp runs only when the
                // single-instance helper reports success for MutexName.
                if (args.Length == 0)
                {
                    Logger.Prefix = "UI";
                    if (ProgramHelper.CheckForSingleInstanceAndNotify(MutexName))
                    {
                        RunApp();
                    }
                }
                else
                {
                    // The /p switch is matched case-insensitively, and the argument after it is
                    // taken as the folder; for example, "/P C:\Data" grants the everyone group
                    // full permission on C:\Data.
                    var pIndex = (args.Select(n => n.ToLower())).IndexOf("/p");
                    if (pIndex > -1)
                    {
                        InstallerHelper.SetFolderFullPermission(args[pIndex + 1], "everyone");
                    }
                }
                return 0;
            }
            else if (args.Any(n => n.ToLower() == "/installmode"))
            {
                return 0;
            }
            else return (int)exit1;
        }

        // The WPF start stands apart from Main, so Main runs where WPF cannot load (the service under Mono).
        private static void RunApp()
        {
            // The lookup is built before any window can ask for an InOutMode.
            PopulateTrafficTypeLookup();
            ResourceManager = new ResourceManager("Minolin.ZK.DeviceManager.Client.g", System.Reflection.Assembly.GetEntryAssembly());

            App = new Application();
            App.Exit += App_Exit;
            // Closing the password dialog or the main window must not end the app; only the Exit
            // menu item does.
            App.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            // The compiled theme dictionary is replayed node by node into an object graph. It is
            // set as the application resources before any window is created, so windows can
            // resolve its styles.
            using (UnmanagedMemoryStream stream = ResourceManager.GetStream("themes/resources.baml"))
            {
                System.Windows.Baml2006.Baml2006Reader x = new System.Windows.Baml2006.Baml2006Reader(stream);
                System.Xaml.XamlObjectWriter writer = new System.Xaml.XamlObjectWriter(x.SchemaContext);
                while (x.Read())
                    writer.WriteNode(x);
                App.Resources = (ResourceDictionary)writer.Result;
            }

            Minolin.ZK.DeviceManager.Client.Common.ApplicationSettings.Instance.LoadData();
            PasswordWindow passWindow;
            // A missing stored password means first run, so the dialog sets a password instead of
            // checking one.
            if (Minolin.ZK.DeviceManager.Client.Common.ApplicationSettings.Instance.Password == null)
            {
                passWindow = new PasswordWindow(PasswordWindowType.FirstTime);
            }
            else
            {
                passWindow = new PasswordWindow(PasswordWindowType.Authenticate);
            }
            var result = passWindow.ShowDialog();
            // Only a confirmed dialog starts the tray and the message loop. A cancel or a false
            // result lets RunApp return, and Main then exits with 0.
            if (result.HasValue && result.Value)
            {
                ProgramHelper.OnNotifyNewInstance += AppInterComm_OnNotify;
                InitializeNotifyIcon();
                App.Run();
            }
        }

        /// <summary>
        /// Rebuilds the map from scratch, reading each setting entry as "id,mode". For example,
        /// "5,normal" maps 5 to InOutMode.Normal, since the enum name is parsed ignoring case.
        /// Entries with fewer than two fields, a non-numeric id or an unknown mode are dropped
        /// without a log entry, and fields past the second are ignored. For a repeated id the first
        /// mapping wins and the repeat is logged.
        /// </summary>
        internal static void PopulateTrafficTypeLookup()
        {
            TrafficTypeLookup = new Dictionary<int, InOutMode>();
            foreach (var item in Minolin.ZK.DeviceManager.Client.Properties.Settings.Default.TrafficTypeLookup)
            {
                var t = item.Split(new char[] { ',' });
                if (t.Length > 1 && int.TryParse(t[0], out int s) && Enum.TryParse<InOutMode>(t[1], true, out var m))
                {
                    Logger.AddLog($"Adding Traffic Type Lookup: {s} to {m}");
                    if (TrafficTypeLookup.ContainsKey(s))
                    {
                        Logger.AddLog($"Duplicate Traffic Type Lookup: {s}");
                    }
                    else
                    {
                        TrafficTypeLookup.Add(s, m);
                    }
                }
            }
        }

        /// <summary>
        /// Ids with no mapping fall back to InOutMode.Normal.
        /// </summary>
        internal static InOutMode GetInOutMode(int id)
        {
            if (TrafficTypeLookup.ContainsKey(id))
            {
                return TrafficTypeLookup[id];
            }
            else
            {
                return InOutMode.Normal;
            }
        }

        /// <summary>
        /// Text form of the lookup: "12" is parsed and looked up like the int overload, while
        /// non-numeric text such as "abc" gives InOutMode.Normal.
        /// </summary>
        internal static InOutMode GetInOutMode(string ids)
        {
            if (int.TryParse(ids, out int id) && TrafficTypeLookup.ContainsKey(id))
            {
                return TrafficTypeLookup[id];
            }
            else
            {
                return InOutMode.Normal;
            }
        }
        /// <summary>
        /// Runs from both App_Exit and the unhandled-exception handler. Errors are swallowed
        /// because it may run while the process is already failing, and the null check covers runs
        /// where no tray was created.
        /// </summary>
        private static void CleanUp()
        {
            if (NotifyIcon != null)
            {
                try
                {
                    NotifyIcon.Visible = false;
                    NotifyIcon.Dispose();
                    ContextMenu.Dispose();
                }
                catch { }
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            CleanUp();
        }

        private static void App_Exit(object sender, ExitEventArgs e)
        {
            CleanUp();
        }

        private static void AppInterComm_OnNotify(object sender, EventArgs e)
        {
            // Hiding the icon and showing it again re-adds it to the tray before the balloon
            // appears.
            NotifyIcon.Visible = false;
            NotifyIcon.Visible = true;
            NotifyIcon.ShowBalloonTip(1, Properties.Resources.DeviceManagement, " ", ToolTipIcon.Info);
        }


    }
}
