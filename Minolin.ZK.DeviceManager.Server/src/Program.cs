/*
 * Starts either as the installer or service host or as a tray-icon desktop app, chosen by the
 * command-line arguments in Main. With no arguments, a single-instance WPF app starts: RunApp
 * loads theme resources, asks for the password, then shows the tray icon and runs until an
 * explicit shutdown. The tray icon, its menu and the single main window live in shared static
 * fields, and CleanUp removes the tray icon on normal exit or after an unhandled exception.
 * TrafficTypeLookup maps numeric ids from settings to InOutMode for GetInOutMode.
 */
using Solmevel;
using Solmevel.Presentation;
using Solmevel.ServiceProcess;
using Minolin.Installer;
using Minolin.ZK.DeviceManager.Server.Common;
using Minolin.ZK.DeviceManager.Server.Common.Ipc;
using Minolin.ZK.DeviceManager.Server.Properties;
using Minolin.ZK.DeviceManager.Server.Service;
using Minolin.ZK.DeviceManager.Server.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Baml2006;
using System.Windows.Forms;
using System.Xaml;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Minolin.Welnebex.DeviceManager.Server")]

namespace Minolin.ZK.DeviceManager.Server
{
    static class Program
    {
        #region Properties

        /// <summary>
        /// Passed to the single-instance check; the Local\ prefix puts a Windows named object in
        /// the current session's namespace.
        /// </summary>
        private const string MutexName = @"Local\Minolin@1393ZkServerApp";
        private const string LogFileName = "Minolin.ZK.DeviceManager.Server";
        // WPF state lives in UiState: a static field of a WPF type would keep Program from loading where WPF is missing (the service under Mono).
        private static System.Windows.Application App { get { return UiState.App; } set { UiState.App = value; } }

        private static NotifyIcon NotifyIcon;
        private static ContextMenuStrip ContextMenu;
        private static ResourceManager ResourceManager;
        private static MainWindow CurrentWindow { get { return UiState.CurrentWindow; } set { UiState.CurrentWindow = value; } }
        private static class UiState { internal static System.Windows.Application App; internal static MainWindow CurrentWindow; }
        /// <summary>
        /// Stays null until PopulateTrafficTypeLookup runs, so both GetInOutMode overloads need
        /// that call first.
        /// </summary>
        private static Dictionary<int, InOutMode> TrafficTypeLookup;

        /// <summary>
        /// Created first thing in Main, so the unhandled-exception handler and all later code can
        /// log through it.
        /// </summary>
        internal static Logger Logger;

        #endregion

        #region Methods

        #region NotifyIcon

        static void InitializeNotifyIcon()
        {
            ContextMenu = new ContextMenuStrip();
            ContextMenu.Font = new System.Drawing.Font("Tahoma", 8);
            var ExitContextMenuItem = new ToolStripMenuItem();
            var WindowContextMenuItem = new ToolStripMenuItem();
            ContextMenu.Items.AddRange(new ToolStripItem[] { ExitContextMenuItem, WindowContextMenuItem });
            ContextMenu.ShowItemToolTips = false;
            // The menu is laid out right to left while each item's text stays aligned MiddleLeft.
            ContextMenu.RightToLeft = RightToLeft.Yes;
            //
            // ExitContextMenuItem
            //
            ExitContextMenuItem.ShowShortcutKeys = false;
            ExitContextMenuItem.Text = Resources.Exit;
            ExitContextMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ExitContextMenuItem.Click += ExitToolStripMenuItem_Click;
            // Needs the ResourceManager that RunApp creates before calling this method; keys are
            // lower-case paths inside the compiled resources.
            using (Stream stream = ResourceManager.GetStream("images/close.png"))
                ExitContextMenuItem.Image = System.Drawing.Image.FromStream(stream);

            //
            // WindowContextMenu
            //
            WindowContextMenuItem.ShowShortcutKeys = false;
            WindowContextMenuItem.Text = Resources.MainMenu;
            WindowContextMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            WindowContextMenuItem.Click += WindowToolStripMenuItem_Click;
            using (Stream stream = ResourceManager.GetStream("images/window.png"))
                WindowContextMenuItem.Image = System.Drawing.Image.FromStream(stream);

            //
            // NotifyIcon
            //
            NotifyIcon = new NotifyIcon();
            NotifyIcon.Text = Resources.DeviceManager;
            using (Stream stream = ResourceManager.GetStream("icon/zk.ico"))
                NotifyIcon.Icon = new System.Drawing.Icon(stream);
            NotifyIcon.ContextMenuStrip = ContextMenu;
            // Double-clicking the icon and clicking the balloon act like the window menu item.
            NotifyIcon.DoubleClick += WindowToolStripMenuItem_Click;
            NotifyIcon.BalloonTipClicked += WindowToolStripMenuItem_Click;
            NotifyIcon.Visible = true;
            // Announces at startup that the app is running; the balloon body is a single space.
            NotifyIcon.ShowBalloonTip(1, Resources.DeviceManager, " ", ToolTipIcon.Info);
        }

        static void WindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Keeps at most one main window; the Closed handler clears the field so the next click
            // builds a new one.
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

        static void CurrentWindow_Closed(object sender, EventArgs e)
        {
            CurrentWindow = null;
        }

        static void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The ShutdownMode set in RunApp means closing windows never ends the app; only this
            // call does, and it raises Exit, which runs CleanUp.
            App.Shutdown();
        }

        #endregion

        [STAThread]
        public static int Main(string[] args)
        {
            Logger = new Logger(LogFileName);
            // Tags log lines as command-line work; it switches to "UI" once the desktop app path
            // is taken.
            Logger.Prefix = "CMD";

            // Makes resource lookups follow the user's regional culture rather than the UI
            // language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // The helper handles install-related arguments itself and returns
            // NotInstallRelatedCommandProvided for anything else.
            var installStatus = InstallHelper.MakeSelfInstallableWithStatus<ZkWinService>(args, Logger, "Minolin ZK DeviceManager Server Mode Service",
                System.ServiceProcess.ServiceStartMode.Automatic, System.ServiceProcess.ServiceAccount.LocalSystem, "", null, null, false, true);
            if (installStatus == InstallHelper.ExitCode.NotInstallRelatedCommandProvided)
            {
                if (args.Length == 0)
                {
                    Logger.Prefix = "UI";
                    // A second launch does not start RunApp; the running instance is notified and
                    // shows its balloon instead.
                    if (ProgramHelper.CheckForSingleInstanceAndNotify(MutexName))
                    {
                        RunApp();
                    }
                }
                else
                {
                    // "/p" matches in any case, for example "/P"; it grants the "everyone" group
                    // full permission on the program folder and then exits with 0.
                    int fix = args.Select(n => n.ToLower()).IndexOf("/p");
                    if (fix > -1)
                        InstallerHelper.SetFolderFullPermission(AppDomain.CurrentDomain.BaseDirectory, "everyone");
                }
                return 0;
            }
            // With "/installmode" the exit code is 0 whatever the install step returned.
            if (args.Any(n => n.ToLower() == "/installmode"))
                return 0;
            return (int)installStatus;
        }

        // The WPF start stands apart from Main, so Main runs where WPF cannot load (the service under Mono).
        static void RunApp()
        {
            PopulateTrafficTypeLookup();
            // "g" is the resource set WPF builds from a project's compiled XAML and content files,
            // holding the BAML and images read below.
            ResourceManager = new ResourceManager("Minolin.ZK.DeviceManager.Server.g", System.Reflection.Assembly.GetEntryAssembly());
            App = new System.Windows.Application();
            App.Exit += App_Exit;
            App.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            // Each BAML node is replayed into an object writer to build the theme
            // ResourceDictionary, which is assigned to App.Resources before any window is created.
            using (Stream stream = ResourceManager.GetStream("ui/themes/resources.baml"))
            {
                var reader = new Baml2006Reader(stream);
                var writer = new XamlObjectWriter(reader.SchemaContext);
                while (reader.Read())
                    writer.WriteNode(reader);
                App.Resources = (ResourceDictionary)writer.Result;
            }
            ApplicationSettings.Instance.LoadData();
            Window window;
            // No stored password means first-run setup; otherwise the user must authenticate.
            if (ApplicationSettings.Instance.Password == null)
            {
                window = new PasswordWindow(PasswordWindowType.FirstTime);
            }
            else
            {
                window = new PasswordWindow(PasswordWindowType.Authenticate);
            }
            var ret = window.ShowDialog();
            // A cancelled or failed dialog returns false or null, and the method ends without a
            // tray icon or message loop.
            if (ret.HasValue && ret.Value)
            {
                // Hooked up only after authentication, so later launches trigger the balloon only
                // in an unlocked instance.
                ProgramHelper.OnNotifyNewInstance += AppInterComm_OnNotify;
                InitializeNotifyIcon();
                App.Run();
            }
        }

        internal static void PopulateTrafficTypeLookup()
        {
            TrafficTypeLookup = new Dictionary<int, InOutMode>();

            int id;
            InOutMode ioMode;

            // Each entry reads "id,mode", for example "3,checkin" maps 3 to CheckIn since the mode
            // ignores case; entries with fewer than two parts, a non-numeric id or an unknown mode
            // are skipped without a log, and extra parts are ignored.
            foreach (string ids in Settings.Default.TrafficTypeLookup)
            {
                string[] parms = ids.Split(',');
                if (parms.Length > 1)
                {
                    if (int.TryParse(parms[0], out id))
                    {
                        if (Enum.TryParse<InOutMode>(parms[1], true, out ioMode))
                        {

                            Program.Logger.AddLog(String.Format("Adding Traffic Type Lookup: {0} to {1}", id, ioMode));

                            // On a duplicate id the first entry wins and the later one is only
                            // logged.
                            if(TrafficTypeLookup.ContainsKey(id))
                            {
                                Program.Logger.AddLog(String.Format("Duplicate Traffic Type Lookup: {0}", id));
                            } else
                            {
                                TrafficTypeLookup.Add(id, ioMode);
                            }

                        }
                    }
                }
            }
        }

        internal static InOutMode GetInOutMode(int id)
        {
            // Any id missing from the settings falls back to Normal.
            if(TrafficTypeLookup.ContainsKey(id))
            {
                return TrafficTypeLookup[id];
            } else
            {
                return InOutMode.Normal; // Default Value
            }
        }

        internal static InOutMode GetInOutMode(string ids)
        {

            // A non-numeric string also yields Normal instead of throwing.
            if(Int32.TryParse(ids, out int id) && TrafficTypeLookup.ContainsKey(id))
            {
                return TrafficTypeLookup[id];
            } else
            {
                return InOutMode.Normal;
            }
        }

        private static void CleanUp()
        {
            // NotifyIcon is still null if the app never got past the password dialog or failed
            // before the icon was built.
            if (null != NotifyIcon)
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

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Only removes the tray icon; it does not stop the exception from ending the process.
            CleanUp();
        }

        static void App_Exit(object sender, System.Windows.ExitEventArgs e)
        {
            CleanUp();
        }

        static void AppInterComm_OnNotify(object sender, EventArgs e)
        {
            // Hiding and showing the icon puts it back in the tray before the balloon tells the
            // user the app is already running.
            NotifyIcon.Visible = false;
            NotifyIcon.Visible = true;
            NotifyIcon.ShowBalloonTip(1, Resources.DeviceSyrilinManagement, " ", ToolTipIcon.Info);
        }

        #endregion

    }
}
