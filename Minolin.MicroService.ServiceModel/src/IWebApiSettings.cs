/*
 * Declares the settings a web API host works with: an optional certificate, address, port and URL,
 * flags named UseHttps, UseHttpSys, UseListening, UseRefresh and UseAuthentication, separate send
 * and receive ports, and optional descriptors.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Minolin.MicroService.ServiceModel;

public interface IWebApiSettings
{
    X509Certificate2? Certificate { get; set; }
    ushort ApiPort { get; set; }
    IPAddress IPAddress { get; set; }
    string Url { get; set; }
    bool UseHttps { get; set; }
    bool UseHttpSys { get; set; }
    bool UseListening { get; set; }
    bool UseRefresh { get; set; }
    bool UseAuthentication { get; set; }
    ushort SendPort { get; set; }
    ushort ReceivePort { get; set; }
    DescriptorItem[]? Descriptors { get; set; }
}
