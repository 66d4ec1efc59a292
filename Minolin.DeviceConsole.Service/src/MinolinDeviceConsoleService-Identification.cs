using Minolin.DeviceConsole.ClientSocket;
using System.Data.SqlClient;
using System.ServiceModel;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Progressing;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService
    {
    }
}
