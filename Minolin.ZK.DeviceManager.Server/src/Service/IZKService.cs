/*
 * Declares an HTTP contract at /iclock paths, with enums for the device push exchange. Each
 * UriTemplate binds query-string values to method parameters, and every operation returns a raw
 * Stream, so the reply body is written without WCF formatting. The two POST operations also
 * receive the request body as an unparsed Stream. The enums below name log tables, results,
 * verification and attendance modes, and bit flags for tables.
 */
using System;
using System.ServiceModel;
using System.IO;
using System.ServiceModel.Web;
using System.Runtime.Serialization;

namespace Minolin.ZK.DeviceManager.Server.Service
{
    [ServiceContract]
    public interface IZKTService
    {
        [OperationContract]
        [WebInvoke(UriTemplate = "/iclock/cdata?SN={serialNumber}&options={options}&pushver={version}&language={languageID}" , Method = "GET")]
        Stream GetCdata(string serialNumber, string options, string version, int languageID);

        [OperationContract]
        [WebInvoke(UriTemplate = "/iclock/cdata?SN={serialNumber}&table={table}&Stamp={stamp}", Method = "POST")]
        Stream PostCdata(string serialNumber, string table, string stamp, Stream body);

        [OperationContract]
        [WebInvoke(UriTemplate = "/iclock/getrequest?SN={serialNumber}&INFO={info}", Method = "GET")]
        Stream GetRequest(string serialNumber, string info);

        [OperationContract]
        [WebInvoke(UriTemplate = "/iclock/devicecmd?SN={serialNumber}", Method = "POST")]
        Stream DeviceCommand(string serialNumber, Stream body);
    }


    /// <summary>
    /// None has no EnumMember attribute, so it is not part of the data contract and cannot be
    /// serialized.
    /// </summary>
    [DataContract]
    public enum Table
    {
        None,
        [EnumMember]
        ATTLOG,
        [EnumMember]
        OPERLOG,
        [EnumMember]
        ATTPHOTO,
        [EnumMember]
        SMS,
        [EnumMember]
        USER_SMS,
        [EnumMember]
        USERINFO,
        [EnumMember]
        FINGERTMP
    }

    public enum Result
    {
        Success,
        Faild,
        Unauthorized
    }

    public enum VerificationMode
    {
        Password,
        Fingerprint,
        Card,
        Others
    }

    public enum AttendanceType
    {
        ClockIn, ClockOut, BreakOut, BreakIn, OTin, OTout, MealStart, MealEnd
    }

    /// <summary>
    /// Each value is a distinct bit, so flags combine with bitwise OR. For example, AttLog | OpLog
    /// gives 3.
    /// </summary>
    public enum TableFlag
    {
        None = 0,
        AttLog = 1,
        OpLog = 2,
        AttPhoto = 4,
        EnrollFP = 8,
        EnrollUser = 16,
        FPImag = 32,
        ChgUser = 64,
        ChgFP = 128
    }
}
