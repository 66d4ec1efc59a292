using Solmevel;
using Solmevel.ServiceProcess;

namespace Minolin.Welnebex.DeviceManager.Server
{
    /// <summary>
    /// The service's start: "/i" installs it, "/u" uninstalls it, and the service manager (or
    /// mono-service) runs it.
    /// </summary>
    static class Program
    {
        internal static readonly Logger Logger = new Logger("Minolin.Welnebex.DeviceManager.Server");

        static int Main(string[] args)
        {
            // 027's settings and database helper log through its Program.Logger, which only 027's Main sets.
            Minolin.ZK.DeviceManager.Server.Program.Logger = Logger;
            return (int)InstallHelper.MakeSelfInstallableWithStatus<Service.ZkWinService>(args, Logger, "Minolin Welnebex Device Manager Service");
        }
    }
}
