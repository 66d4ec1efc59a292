/*
 * Holds the address, ports, feature switches and descriptors of a web API service, built either
 * from explicit arguments or from the "WebApi" configuration section. The static factory and the
 * configuration constructor fill unset values with the same defaults: loopback address, port 12910
 * for API and send, send port plus one for receive, listening, refresh and authentication on, and
 * HTTPS and HTTP.sys off. All properties stay settable after construction.
 */
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

using Microsoft.Extensions.Configuration;

namespace Minolin.MicroService.ServiceModel
{
    public class WebApiSettings : IWebApiSettings
    {
        /// <summary>
        /// Each call builds a new one-element array from the current culture's two-letter language
        /// name, the code 1252 and the entry assembly's full name, or "&lt;NULL&gt;" when there is
        /// no entry assembly.
        /// </summary>
        private static DescriptorItem[] CreateDefaultDescriptors()
            => [new DescriptorItem(CultureInfo.CurrentCulture.TwoLetterISOLanguageName, 1252, Assembly.GetEntryAssembly()?.FullName ?? "<NULL>")];

        /// <summary>
        /// The receive port is derived from the given send port, not the resolved one. A sendPort
        /// of 5000 gives 5001, no sendPort gives 12911, and 65535 wraps to 0 in the unchecked cast.
        /// </summary>
        public static WebApiSettings CreateDefaultSettings(IPAddress? ipAddress = null,
                                                          ushort? apiPort = null,
                                                          ushort? sendPort = null, ushort? receivePort = null,
                                                          bool useListening = true, bool useRefresh = true,
                                                          bool useAuthentication = true,
                                                          string? url = null, bool useHttpSys = false, bool useHttps = false,
                                                          X509Certificate2? certificate = null,
                                                          DescriptorItem[]? descriptions = null)
            => new(ipAddress ?? IPAddress.Loopback, apiPort ?? 12910, sendPort ?? 12910, receivePort ?? (ushort)((sendPort + 1) ?? 12911), useListening, useRefresh, useAuthentication, url, useHttpSys, useHttps, certificate, descriptions ?? CreateDefaultDescriptors());

        /// <summary>
        /// Takes every value as given, with no checks; this is the only constructor that sets
        /// Certificate.
        /// </summary>
        public WebApiSettings(IPAddress ipAddress, ushort apiPort, ushort sendPort, ushort receivePort, bool useListening, bool useRefresh, bool useAuthentication, string? url, bool useHttpSys, bool useHttps, X509Certificate2? certificate, DescriptorItem[] descriptions)
        {
            IPAddress = ipAddress;
            ApiPort = apiPort;
            SendPort = sendPort;
            ReceivePort = receivePort;
            UseListening = useListening;
            UseRefresh = useRefresh;
            UseAuthentication = useAuthentication;
            Url = url;
            UseHttpSys = useHttpSys;
            UseHttps = useHttps;
            Certificate = certificate;
            Descriptors = descriptions;
        }

        public WebApiSettings(IConfiguration configuration)
        {
            var section = configuration.GetSection("WebApi");
            // A missing or unparseable address leaves ipAddress null, so the next line falls back
            // to loopback.
            IPAddress.TryParse((string?)section.GetValue<string>("IPAddress"), out IPAddress? ipAddress);
            IPAddress = ipAddress ?? IPAddress.Loopback;
            ApiPort = section.GetValue<ushort?>("ApiPort") ?? 12910;
            Url = section.GetValue<string?>("Url");
            UseHttps = section.GetValue<bool?>("UseHttps") ?? false;
            UseHttpSys = section.GetValue<bool?>("UseHttpSys") ?? false;
            UseListening = section.GetValue<bool?>("UseListening") ?? true;
            UseRefresh = section.GetValue<bool?>("UseRefresh") ?? true;
            UseAuthentication = section.GetValue<bool?>("UseAuthentication") ?? true;
            SendPort = section.GetValue<ushort?>("SendPort") ?? 12910;
            // SendPort must be assigned above this line. With no keys set, this yields 12911.
            ReceivePort = section.GetValue<ushort?>("ReceivePort") ?? (ushort)((ushort)SendPort + 1);
            // Binds the Descriptors subsection as an array; when it is absent, the generated
            // default is used.
            Descriptors = section.GetSection("Descriptors").Get<DescriptorItem[]?>() ?? CreateDefaultDescriptors();
        }
        /// <summary>
        /// Not read from configuration, so it stays null after the configuration constructor until
        /// it is set.
        /// </summary>
        public X509Certificate2? Certificate { get; set; }
        public ushort ApiPort { get; set; }
        public IPAddress IPAddress { get; set; }
        public string? Url { get; set; }
        public bool UseHttps { get; set; }
        public bool UseHttpSys { get; set; }
        public bool UseListening { get; set; }
        public bool UseRefresh { get; set; }
        public bool UseAuthentication { get; set; }
        public ushort SendPort { get; set; }
        public ushort ReceivePort { get; set; }
        public DescriptorItem[] Descriptors { get; set; }
    }
}
