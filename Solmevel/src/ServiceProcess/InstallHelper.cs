using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

namespace Solmevel.ServiceProcess
{
    /// <summary>
    /// Lets a service program install and uninstall itself: "/i" (-i, /install) installs it,
    /// "/u" (-u, /uninstall) removes it. Without such a switch, a process the service manager
    /// started (not interactive; under Mono also mono-service) runs the service through
    /// ServiceBase.Run; an interactive start is left to the program.
    /// </summary>
    public static class InstallHelper
    {
        public enum ExitCode
        {
            /// <summary>
            /// No switch of this helper was given and no service was run: the program goes on.
            /// </summary>
            NoAction = 0,
            NotInstallRelatedCommandProvided = NoAction,
            ServiceRun = NoAction,
            /// <summary>
            /// The install, uninstall, start or stop asked for was done.
            /// </summary>
            Succeeded = 1,
            /// <summary>
            /// The process ran as the service, and the service has stopped.
            /// </summary>
            ServiceStopped = 2,
            InstallFail = 3,
            UninstallFail = 4,
            /// <summary>
            /// The service could not be brought to the state asked for.
            /// </summary>
            ServiceCanNotBeStarted = 5
        }

        public enum Command
        {
            Start,
            Stop,
            StopInstall,
            StopUninstall
        }

        private static readonly string[] InstallSwitches = { "/i", "-i", "/install", "-install" };
        private static readonly string[] UninstallSwitches = { "/u", "-u", "/uninstall", "-uninstall" };
        private static Type prvServiceType;

        /// <summary>
        /// Installs, uninstalls or runs the service as the arguments say. True when it did one of
        /// them, false when the program is to handle the arguments itself.
        /// </summary>
        public static bool MakeSelfInstallable<T>(string[] args, Logger logger, string displayName, ServiceStartMode startMode = ServiceStartMode.Automatic,
            ServiceAccount account = ServiceAccount.LocalSystem, bool throwInDesignModeException = false) where T : ServiceBase, new()
        {
            return MakeSelfInstallableWithStatus<T>(args, logger, displayName, startMode, account, "", null, null, false, throwInDesignModeException) != ExitCode.NoAction;
        }

        /// <summary>
        /// As MakeSelfInstallable, telling what was done. Exceptions are logged; a debugger
        /// attached with throwInDesignModeException set gets them thrown.
        /// </summary>
        public static ExitCode MakeSelfInstallableWithStatus<T>(string[] args, Logger logger, string displayName, ServiceStartMode startMode = ServiceStartMode.Automatic,
            ServiceAccount account = ServiceAccount.LocalSystem, string description = "", string userName = null, string password = null,
            bool startAfterInstall = false, bool throwInDesignModeException = false) where T : ServiceBase, new()
        {
            prvServiceType = typeof(T);
            args = args ?? new string[0];
            bool install = args.Any(n => InstallSwitches.Contains(n.ToLowerInvariant()));
            bool uninstall = args.Any(n => UninstallSwitches.Contains(n.ToLowerInvariant()));
            try
            {
                if (install || uninstall)
                {
                    var serviceName = new T().ServiceName;
                    using (var installer = CreateInstaller(serviceName, displayName, description, startMode, account, userName, password))
                    {
                        if (install)
                        {
                            Log(logger, "Installing service " + serviceName, LoggingLevel.Normal);
                            installer.Install(new Hashtable());
                            if (startAfterInstall)
                                new ServiceController(serviceName).Start();
                        }
                        else
                        {
                            Log(logger, "Uninstalling service " + serviceName, LoggingLevel.Normal);
                            installer.Uninstall(null);
                        }
                    }
                    return ExitCode.Succeeded;
                }
                if (args.Length == 0 && !Environment.UserInteractive)
                {
                    Log(logger, "Running service " + displayName, LoggingLevel.Normal);
                    ServiceBase.Run(new T());
                    return ExitCode.ServiceStopped;
                }
                return ExitCode.NoAction;
            }
            catch (Exception ex)
            {
                Log(logger, "Service " + displayName + (install ? " install" : uninstall ? " uninstall" : " run") + " failed", ex);
                if (throwInDesignModeException && Debugger.IsAttached)
                    throw;
                return install ? ExitCode.InstallFail : uninstall ? ExitCode.UninstallFail : ExitCode.ServiceCanNotBeStarted;
            }
        }

        private static TransactedInstaller CreateInstaller(string serviceName, string displayName, string description, ServiceStartMode startMode,
            ServiceAccount account, string userName, string password)
        {
            var process = new ServiceProcessInstaller { Account = account, Username = userName, Password = password };
            var service = new ServiceInstaller { ServiceName = serviceName, DisplayName = displayName, Description = description, StartType = startMode };
            var installer = new TransactedInstaller();
            installer.Installers.Add(process);
            installer.Installers.Add(service);
            var path = Assembly.GetEntryAssembly().Location;
            installer.Context = new InstallContext(null, new[] { "/assemblypath=" + path });
            return installer;
        }

        /// <summary>
        /// Starts, stops, or (re)installs or uninstalls after stopping, the service on a worker
        /// thread, then calls back with the outcome. The service is the one this program's
        /// MakeSelfInstallable handles unless a name is given. Install and uninstall run the
        /// program again, elevated, with its switch.
        /// </summary>
        public static void RunServiceCommand(Command command, Action<ExitCode> callback, string serviceName = null, Logger logger = null)
        {
            ThreadPool.QueueUserWorkItem(n =>
            {
                var result = ExitCode.Succeeded;
                try
                {
                    var name = serviceName ?? ((ServiceBase)Activator.CreateInstance(prvServiceType)).ServiceName;
                    if (command != Command.Start)
                        result = StopService(name, command == Command.Stop, logger);
                    if (command == Command.Start)
                    {
                        using (var controller = new ServiceController(name))
                        {
                            controller.Start();
                            controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                        }
                    }
                    else if (command == Command.StopInstall || command == Command.StopUninstall)
                    {
                        var info = new ProcessStartInfo(Assembly.GetEntryAssembly().Location, command == Command.StopInstall ? "/i" : "/u")
                        {
                            UseShellExecute = true,
                            Verb = "runas"
                        };
                        using (var process = Process.Start(info))
                        {
                            process.WaitForExit();
                            result = process.ExitCode == (int)ExitCode.Succeeded ? ExitCode.Succeeded : command == Command.StopInstall ? ExitCode.InstallFail : ExitCode.UninstallFail;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log(logger, "Service command " + command + " failed", ex);
                    result = command == Command.StopInstall ? ExitCode.InstallFail : command == Command.StopUninstall ? ExitCode.UninstallFail : ExitCode.ServiceCanNotBeStarted;
                }
                if (callback != null)
                    callback(result);
            });
        }

        private static ExitCode StopService(string name, bool mustSucceed, Logger logger)
        {
            try
            {
                using (var controller = new ServiceController(name))
                {
                    if (controller.Status != ServiceControllerStatus.Stopped)
                    {
                        controller.Stop();
                        controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    }
                }
                return ExitCode.Succeeded;
            }
            catch (Exception ex)
            {
                // Before an install or uninstall the service may be missing or already stopped.
                if (mustSucceed)
                    throw;
                Log(logger, "Stopping service " + name + " before the command failed", ex);
                return ExitCode.Succeeded;
            }
        }

        private static void Log(Logger logger, string message, LoggingLevel level)
        {
            if (logger != null)
                logger.AddLog(message, level);
        }

        private static void Log(Logger logger, string message, Exception ex)
        {
            if (logger != null)
                logger.AddLog(message, ex, LoggingLevel.Error);
        }
    }
}
