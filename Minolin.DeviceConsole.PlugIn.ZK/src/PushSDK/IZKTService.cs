/*
 * WCF web contract that maps four device HTTP requests under /iclock/ to methods; UriTemplate
 * binds query-string values to parameters by name, and POST bodies arrive as raw streams.
 */
using System;
using System.ServiceModel;
using System.IO;
using System.ServiceModel.Web;

namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    [ServiceContract]
    public interface IZKTService
    {
        /// <summary>
        /// languageID is an int, so the language query value has to be numeric to bind.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/iclock/cdata?SN={serialNumber}&options={options}&pushver={version}&language={languageID}")]
        Stream GetCdata(String serialNumber, String options, String version, int languageID);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/iclock/cdata?SN={serialNumber}&table={table}&Stamp={stamp}")]
        Stream PostCdata(String serialNumber, String table, String stamp, Stream body);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/iclock/getrequest?SN={serialNumber}&INFO={info}")]
        Stream GetRequest(String serialNumber, String info);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/iclock/devicecmd?SN={serialNumber}")]
        Stream DeviceCommand(String serialNumber, Stream body);
    }
}
