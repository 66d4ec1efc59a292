/*
 * Table names for uploads; None has no EnumMember, so data-contract serialization covers only the
 * named tables.
 */
using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    [DataContractAttribute]
    public enum Table
    {
        None, [EnumMember]ATTLOG, [EnumMember]OPERLOG, [EnumMember]ATTPHOTO, [EnumMember]SMS, [EnumMember]USER_SMS, [EnumMember]USERINFO, [EnumMember]FINGERTMP
    }
}
