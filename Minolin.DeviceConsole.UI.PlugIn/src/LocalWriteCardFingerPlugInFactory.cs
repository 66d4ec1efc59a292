/*
 * Specializes the generic plug-in factory for ILocalWriteCardFinger. The constructor's path is
 * stored as given, without checks, and returned by the overridden PlugInsPath.
 */
using Solmevel.PlugInManagement;

namespace Minolin.DeviceConsole.UI.PlugIn
{
    public class LocalWriteCardFingerPlugInFactory : AdvancedPlugInFactory<ILocalWriteCardFinger>
    {
        string prvPath;

        public LocalWriteCardFingerPlugInFactory(string plugInPath)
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
