/*
 * Data contract enum naming the three modes a device can work in: access control, meal and time
 * attendance, valued 0 to 2.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public enum DeviceFunctionMode
    {
        [EnumMember]
        AccessControl,

        [EnumMember]
        Meal,

        [EnumMember]
        TimeAttendance,
    }
}
