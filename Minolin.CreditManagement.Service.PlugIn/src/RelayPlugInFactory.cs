/*
 * Relay counterpart of the other factories: binds the generic plug-in factory to IRelayPlugIn and
 * returns the constructor's path as PlugInsPath.
 */
using Solmevel.PlugInManagement;

namespace Minolin.CreditManagement.Service.PlugIn
{
    public class RelayPlugInFactory : AdvancedPlugInFactory<IRelayPlugIn>
    {
        private string prvPlugInPath;
        public RelayPlugInFactory(string path)
        {
            prvPlugInPath = path;
        }

        protected override string PlugInsPath
        {
            get
            {
                return prvPlugInPath;
            }
        }
    }
}
