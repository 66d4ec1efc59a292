/*
 * Binds the generic plug-in factory to IPrinterPlugIn and returns the path given to the
 * constructor as its PlugInsPath.
 */
using Solmevel.PlugInManagement;

namespace Minolin.CreditManagement.Service.PlugIn
{
    public class PrinterPlugInFactory :AdvancedPlugInFactory<IPrinterPlugIn>
    {
        private string plugInPath;

        public PrinterPlugInFactory(string plugInPath)
        {
            this.plugInPath = plugInPath;

        }

        protected override string PlugInsPath
        {
            get
            {
                return plugInPath;
            }
        }

    }

}
