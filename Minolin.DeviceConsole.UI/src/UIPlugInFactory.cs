/*
 * Points AdvancedPlugInFactory for IDeviceUIPlugIn at a caller-supplied folder, returning the
 * constructor's path from the PlugInsPath override.
 */
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.PlugInManagement;

namespace Minolin.DeviceConsole.UI
{
    public class UIPlugInFactory : AdvancedPlugInFactory<IDeviceUIPlugIn>
    {
        private string prvPath;
        public UIPlugInFactory(string plugInPath)
        {
            prvPath = plugInPath;
        }

        protected override string PlugInsPath
        {
            get { return prvPath; }
        }
    }
}
