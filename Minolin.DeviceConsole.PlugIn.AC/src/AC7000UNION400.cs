/*
 * Concrete AC7000 plug-in that adds only a plug-in name and identifier, taking its template format
 * and all behaviour unchanged from its base classes.
 */
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
namespace Minolin.DeviceConsole.PlugIn.AC
{
    [PlugIn("AC7000UNION400")]
    [PluginID("xfl1eO56WEwGwq4To/+39yDK6EdDSEnlVCZMYmBF3V6LCjxNWeNU5NjGwcOJ4Y/rY4wf2v6hzDXI2dx3+sNjV+J0Sn8f8SIBIOH8csufSW5rsQBlQdrB/+Ctb2TVAcyqa8kYNoanFGM=")]
    public class AC7000UNION400 : AC7000
    {
    }
}
