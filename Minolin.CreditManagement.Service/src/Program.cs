/*
 * Starts the program in one of three modes, chosen by the first argument compared in lower case.
 * "/c", "-c", "/config" or "-config" opens the configuration window, and "/a", "-a", "/activation"
 * or "-activation" opens the activation window; either window opens only when
 * ProgramHelper.CheckAndRerunInAdmin returns true. Any other start, including no arguments, hands
 * the arguments to InstallHelper.MakeSelfInstallable for MinolinCreditManagementService. The
 * static Logger is shared by every mode.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Threading;
using Solmevel;
using Solmevel.ServiceProcess;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service;

namespace Minolin.CreditManagement.Service
{
    static class Program
    {
        internal const string LogFileName = "MinolinCreditManagementService";
        internal readonly static Logger Logger = new Logger(LogFileName);

        /// <summary>
        /// Main passes the same value 8 as a literal to the activation window.
        /// </summary>
        internal const byte AbilityLimitationLength = 8;
        internal static bool[] Abilities;
        internal static Dictionary<string, uint> Limitations;
        
        [STAThread]
        static void Main(string[] args)
        {
            // A null or empty args array skips both window branches and takes the service path.
            if (args != null && args.Length != 0 &&
                (args[0].ToLower() == "/c" || args[0].ToLower() == "-c" ||
                args[0].ToLower() == "-config" || args[0].ToLower() == "/config"))
            {
                if (ProgramHelper.CheckAndRerunInAdmin(args))
                {
                    // The UI culture is copied from the current culture before any window is
                    // created.
                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                    System.Windows.Forms.Application.EnableVisualStyles();
                    System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                    ShowConfiguration();
                }
            }
            else if (args != null && args.Length != 0 &&
                (args[0].ToLower() == "/a" || args[0].ToLower() == "-a" ||
                args[0].ToLower() == "-activation" || args[0].ToLower() == "/activation"))
                {
                    if (ProgramHelper.CheckAndRerunInAdmin(args))
                    {
                        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                        System.Windows.Forms.Application.EnableVisualStyles();
                        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                        Minolin.Form.Activation.Socket.Activation.ShowWindow(8, true, "فرم فعال سازی برنامه اعتباری", args, Logger);
                    }
                }
            else
            {
                // The handler is registered only on the service path, so exceptions in either
                // window are not logged here.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                InstallHelper.MakeSelfInstallable<MinolinCreditManagementService>(args, Logger, LogFileName);
            }
        }
        // Apart from Main, so that a start without /c (a service under mono-service, where there is
        // no WPF) never loads the WPF window's assembly.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void ShowConfiguration()
        {
            var configuration = new Configuration();
            configuration.ShowDialog();
        }

        static void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception)
            {
                Logger.AddLog("Unhandled Exception", e.ExceptionObject as Exception);
            }
            else
            {
                // An exception object that is not an Exception is logged by its type name only.
                Logger.AddLog("Unhandled Exception: '" + e.ExceptionObject.GetType().ToString() + "'");
            }
        }
    }
}
