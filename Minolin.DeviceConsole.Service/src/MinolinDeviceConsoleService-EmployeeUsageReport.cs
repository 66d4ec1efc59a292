using Minolin.DeviceConsole.ClientSocket;
using System.ServiceModel;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Progressing;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService
    {
        
    }
}
