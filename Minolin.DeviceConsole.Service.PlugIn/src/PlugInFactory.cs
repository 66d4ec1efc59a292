/*
 * Three plug-in factories built on AdvancedPlugInFactory, one each for device, client device and
 * search engine plug-ins. Each one stores the folder passed to its constructor and returns it from
 * its PlugInsPath override.
 */
using Solmevel.PlugInManagement;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    public class DevicePlugInFactory : AdvancedPlugInFactory<IDevicePlugIn>
    {
        /// <summary>
        /// Only the constructor assigns this field, so PlugInsPath returns the same folder for the
        /// whole life of the factory.
        /// </summary>
        private string prvPath;

        public DevicePlugInFactory(string plugInPath)
        {
            prvPath = plugInPath;
        }

        protected override string PlugInsPath
        {
            get
            {
                return prvPath;
            }
        }
    }

    public class ClientDevicePlugInFactory : AdvancedPlugInFactory<IClientDevicePlugIn>
    {
        private string prvPath;

        public ClientDevicePlugInFactory(string plugInPath)
        {
            prvPath = plugInPath;
        }

        protected override string PlugInsPath
        {
            get
            {
                return prvPath;
            }
        }
    }

    public class SearchEngineFactory : AdvancedPlugInFactory<ISearchEngine>
    {
        private string prvPath;

        public SearchEngineFactory(string plugInPath)
        {
            prvPath = plugInPath;
        }

        protected override string PlugInsPath
        {
            get
            {
                return prvPath;
            }
        }
    }
}
