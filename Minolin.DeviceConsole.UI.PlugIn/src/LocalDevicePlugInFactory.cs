/*
 * Specializes the generic plug-in factory for ILocalDevice, handing the base class the
 * constructor's path through the overridden PlugInsPath property.
 */
using Solmevel.PlugInManagement;

namespace Minolin.DeviceConsole.UI.PlugIn
{
    public class LocalDevicePlugInFactory : AdvancedPlugInFactory<ILocalDevice>
    {
        string prvPath;

        public LocalDevicePlugInFactory(string plugInPath)
        {
            this.prvPath = plugInPath;
        }

        protected override string PlugInsPath
        {
            get
            {
                return this.prvPath;
            }
        }
    }
}
