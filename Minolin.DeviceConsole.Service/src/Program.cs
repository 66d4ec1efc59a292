/*
 * Entry point of a Windows service executable that also serves as its own setup tool. When
 * InstallHelper.MakeSelfInstallable returns false, Main picks a mode from the first argument: a
 * configuration dialog, or an activation window. In activation mode, a database check comes first,
 * and a successful activation stores an encrypted date record in the settings table. The static
 * constructor prepares the log folder and the shared Logger before Main runs. A process-wide
 * handler logs unhandled exceptions and rethrows activation-expiry ones.
 */
using APPHELPER = Minolin.Activation.Helper;
using Minolin.DeviceConsole.Service.Properties;
using System;
using System.Linq;
using System.Windows.Forms;
using System.ServiceProcess;
using Minolin.Activation.Helper;
using Solmevel.ServiceProcess;
using Minolin.DeviceConsole.Service;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data.SqlClient;
using Solmevel;
using System.IO;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.Service
{
internal static class Program
{
    #region Fields
    /// <summary>
    /// Key of the settings row that holds the encrypted activation record; Main looks it up, then
    /// inserts or updates it.
    /// </summary>
    internal const string Active = "PagingOfDate";
    /// <summary>
    /// The part before the backslash is the folder the static constructor creates under the base
    /// directory.
    /// </summary>
    internal const string LogFileName = "Trace Program Log\\MinolinDeviceService";
    internal const int AbilityLimitationLength = 18;
    internal const int ProductID = 65795;
    internal static readonly Logger Logger;

    /// <summary>
    /// Volatile so a write on one thread is seen by reads on other threads without caching.
    /// </summary>
    internal static volatile bool IsStopping = false;
    internal static ServiceController ServiceController;

    #endregion Fields



    #region Constructors
    /// <summary>
    /// Runs before Main first touches Logger, so the log folder exists before the Logger is built
    /// on it.
    /// </summary>
    static Program()
    {
        ServiceController = new ServiceController();
        // Split('\\').First() yields "Trace Program Log"; the folder is created only when missing.
        if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + LogFileName.Split('\\').First()))
            System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + LogFileName.Split('\\').First());
        Program.Logger = new Logger(LogFileName);

    }


    #endregion Constructors
    #region Methods
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
        // The UI culture follows the regional culture, so resource texts match the user's format
        // settings.
        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

        // Aggregate prefixes every argument with a space; args {"/c", "x"} log as " /c x".
        Logger.AddLog("Application Startup arg number: " + args.Length +
            " args: " + args.Aggregate("", (total, n) => total + " " + n));

        // Registered before any mode starts, so failures inside the dialogs reach the handler
        // below.
        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

        // Only a false return goes on to the argument switch; on true, Main returns 0 at once.
        if (!InstallHelper.MakeSelfInstallable<MinolinDeviceConsoleService>(
            args,
            Logger,
            "Minolin Device Console Service",
            ServiceStartMode.Automatic,
            ServiceAccount.LocalSystem,
            throwInDesignModeException: true))
        {

            // Each comparison lowercases first, so "/C" or "-Config" also selects configuration
            // mode.
            if (args[0].ToLower() == "/c" || args[0].ToLower() == "-c" ||
                args[0].ToLower() == "-config" || args[0].ToLower() == "/config")
            {
                // The dialog opens only when both helpers return true; the named single-instance
                // check keeps separate settings and activation names.
                if (Solmevel.ProgramHelper.CheckAndRerunInAdmin(args))
                {
                    if (Solmevel.ProgramHelper.CheckForSingleInstance("MinolinDeviceConsoleSetting"))
                    {
                        System.Windows.Forms.Application.EnableVisualStyles();
                        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                        ShowConfiguration();
                    }
                }
            }
            else if (args[0].ToLower() == "/a" || args[0].ToLower() == "-a" ||
                args[0].ToLower() == "-activation" || args[0].ToLower() == "/activation")
            {
                if (Solmevel.ProgramHelper.CheckAndRerunInAdmin(args))
                {
                    if (Solmevel.ProgramHelper.CheckForSingleInstance("MinolinDeviceConsoleActivation"))
                    {
                        // If the database check fails, the configuration dialog opens instead, so
                        // the connection can be set up first.
                        if (CheckDataBase())
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                            System.Windows.Forms.Application.EnableVisualStyles();
                            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                            var result = Minolin.Form.Activation.Socket.Activation.ShowWindow(
                                2,
                                true,
                                Resources.ActivationWindowTitle,
                                args,
                                Program.Logger);
                            // Compared with true, so a false or null result stores nothing.
                            if (result == true)
                            {

                                // ActiveDate and LastUpdate start at the same moment; the record
                                // is encrypted as a whole before storage.
                                var now = new ExpierDate();
                                now.ActiveDate = DateTime.Now;
                                now.LastUpdate = now.ActiveDate;
                                var activ = TripleDESCrypto.Encrypt(now);

                                var adapter = new Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters.SettingsTableAdapter();
                                try
                                {
                                    // Inserts when no row exists for the key and updates it
                                    // otherwise, so the key keeps a single row.
                                    var setting = adapter.GetSetting(Program.Active).FirstOrDefault();
                                    if (setting == null)
                                        adapter.InsertSetting(activ, "", Program.Active);
                                    else
                                    {
                                        adapter.UpdateSetting(activ, Program.Active);
                                    }
                                }
                                catch (Exception ex)
                                {

                                    // A database failure is only logged as a warning; Main still
                                    // returns 0.
                                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Warning);
                                }


                            }
                        }
                        else
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                            System.Windows.Forms.Application.EnableVisualStyles();
                            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                            ShowConfiguration();
                        }
                    }
                }
            }

        }

        // Every path ends here with 0, whether or not a mode ran.
        return 0;
    }

    // Apart from Main, so that a start without /c (a service under mono-service, where there is
    // no WPF) never loads the WPF window's assembly.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void ShowConfiguration()
    {
        new Configuration().ShowDialog();
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        // An expiry exception unsubscribes this handler before being thrown again, so the new
        // throw cannot re-enter it; other exceptions are only logged.
        if (e.ExceptionObject is ExpireActivationException)
        {
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
            throw new ExpireActivationException((e.ExceptionObject as ExpireActivationException).Message);
        }
        else if (e.ExceptionObject is Exception)
        {
            Logger.AddLog("Unhandled Exception", e.ExceptionObject as Exception, LoggingLevel.Error);
        }
        else
        {
            // Non-Exception objects carry no message, so only their type name is logged.
            Logger.AddLog("Unhandled Exception: '" + e.ExceptionObject.GetType().ToString() + "'", LoggingLevel.Error);
        }
    }
    public static void Exit()
    {
        Application.Exit();
    }
    /// <summary>
    /// Returns true only when Accesses has at least one row; COUNT(*) yields one row, so an empty
    /// table gives 0 and false.
    /// </summary>
    public static bool CheckDataBase()
    {
        var connectionString = string.Empty;
        try
        {
            // A missing entry makes the indexer return null and the property access throw; the
            // catch below turns that into false.
            connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Minolin.DeviceConsole.Service.Properties.Settings.DeviceConsoleConnectionString"].ConnectionString;
            var con = new SqlConnection(connectionString);
            con.Open();
            var str = "Select top 5 Count(*) From Accesses";
            var com = new SqlCommand(str, con);
            var ret = Convert.ToInt32(com.ExecuteScalar());

            return ret > 0;
        }
        catch (Exception ex)
        {

            // Any failure in the lookup, open or query is logged as an error and reported as
            // false.
            Program.Logger.AddLog("CheckDataBase In Activation false", ex, LoggingLevel.Error);
            return false;
        }
    }


    #endregion Methods
}
}
