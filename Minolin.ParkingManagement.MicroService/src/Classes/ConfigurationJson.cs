/*
 * Plain settings classes shaped like the service's JSON configuration: a root object holding web
 * API hosting options and a connection string for the parking service.
 */
namespace Minolin.ParkingManagement.MicroService.Classes
{
    public class ConfigurationJson
    {
        public WebApiConfiguration WebApi { get; set; }
        public ConnectionStringsConfiguration ConnectionStrings { get; set; }

    }

    public class WebApiConfiguration
    {
        public ushort ApiPort { get; set; }
        public string? IPAddress { get; set; }

        public string? Url { get; set; }
        public bool UseHttps { get; set; }
        public bool UseHttpSys { get; set; }
        public bool UseAuthentication { get; set; }
    }
    public class ConnectionStringsConfiguration
    {
        /// <summary>
        /// Initialized with null! so the non-nullable property compiles without a value, though it
        /// holds null until something assigns it.
        /// </summary>
        public string MinolinParkingService { get; set; } = null!;
    }


}
