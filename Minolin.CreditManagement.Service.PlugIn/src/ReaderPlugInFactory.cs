/*
 * Reader counterpart of the printer factory: binds the generic plug-in factory to IReaderPlugIn
 * and returns the constructor's path as PlugInsPath.
 */
using Solmevel.PlugInManagement;

namespace Minolin.CreditManagement.Service.PlugIn
{
    public class ReaderPlugInFactory : AdvancedPlugInFactory<IReaderPlugIn>
    {
        private string prvPlugInPath;

        public ReaderPlugInFactory(string path)
        {
            prvPlugInPath = path;
        }

        protected override string PlugInsPath
        {
            get { return prvPlugInPath; }

        }

    }
}
