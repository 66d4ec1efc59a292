/*
 * Holds static state shared by every instance of the service: a fixed list of plug-in type names,
 * folders under the application's base directory, lock objects and an activation event.
 */
using System;
using System.ServiceProcess;
using System.Threading;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Fully qualified type names kept as plain strings; the TiaraNew namespace repeats the
        /// three Tiara entries and adds one more.
        /// </summary>
        private static readonly string[] NotHasSerialPluginHide = new string[] 
        {
            "Minolin.DeviceConsole.PlugIn.Tiara.TiaraServerUinon400",
            "Minolin.DeviceConsole.PlugIn.Tiara.TiaraServerISO500",
            "Minolin.DeviceConsole.PlugIn.Tiara.TiaraServerISO600",
            "Minolin.DeviceConsole.PlugIn.TiaraNew.TiaraServerUinon400",
            "Minolin.DeviceConsole.PlugIn.TiaraNew.TitanServerUinon400",
            "Minolin.DeviceConsole.PlugIn.TiaraNew.TiaraServerISO500",
            "Minolin.DeviceConsole.PlugIn.TiaraNew.TiaraServerISO600"
        };
        /// <summary>
        /// Built by concatenation with no separator added, so these resolve inside the base
        /// directory only while BaseDirectory ends with one.
        /// </summary>
        private static readonly string PlugInPath = AppDomain.CurrentDomain.BaseDirectory + "PlugIns";
        private static readonly string BackupPath = AppDomain.CurrentDomain.BaseDirectory + "Backups";
        private static readonly string SearchEnginePath = AppDomain.CurrentDomain.BaseDirectory + "SearchEngine";
        private static readonly string FirmwareDevice = AppDomain.CurrentDomain.BaseDirectory + "FirmwareDevice";
        /// <summary>
        /// Separate static locks, so code holding one does not block code holding another.
        /// </summary>
        private static readonly object GroupSync = new object();
        private static readonly object TypeMappingSync = new object();
        private static readonly object DeviceGroupSync = new object();
        private static readonly object ActiveSync = new object();
        /// <summary>
        /// Starts signaled, so waits return at once until something calls Reset.
        /// </summary>
        private static readonly ManualResetEvent ActivationEvent = new ManualResetEvent(true);
    }
}
