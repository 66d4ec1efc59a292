using Minolin.CreditManagement.Service.PlugIn;

namespace Minolin.CreditManagement.Service
{
    // The service's designer part (not in the source): its name, as the Configuration window looks
    // it up, and the plug-in factories PrepareService builds.
    public partial class MinolinCreditManagementService
    {
        private PrinterPlugInFactory prvPrinterFactory;
        private ReaderPlugInFactory prvReaderFactory;
        private RelayPlugInFactory prvRelayFactory;

        public MinolinCreditManagementService()
        {
            this.ServiceName = "MinolinCreditManagementService";
        }
    }
}
