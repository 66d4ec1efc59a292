/*
 * Enumerates the columns a log can show, as a data contract shared with callers. The
 * EnumMember-marked members take the values 0 through 11 in declaration order, from None through
 * DeviceCustomID, and the two names at the end reuse existing values.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public enum ColumnLog
    {
        [EnumMember]
        None,

        [EnumMember]
        Nothing,

        [EnumMember]
        DeviceName,

        [EnumMember]
        EmployeeCode,

        [EnumMember]
        FaceShot,

        [EnumMember]
        IdentificationType,

        [EnumMember]
        TrafficDateTime,

        [EnumMember]
        TrafficType,

        [EnumMember]
        ConstData,

        [EnumMember]
        ReciveDate,

        [EnumMember]
        CustomCodeID,

        [EnumMember]
        DeviceCustomID,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        AuthenticationType = IdentificationType,
        /// <summary>
        /// The aliases carry no EnumMember attribute, so a serialized value goes out under the
        /// marked name; for example, CustomTrafficType is 10 and is written as CustomCodeID.
        /// </summary>
        CustomTrafficType = CustomCodeID,
    }
}
