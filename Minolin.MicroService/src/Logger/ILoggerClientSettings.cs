/*
 * Declares the switch, minimum level and prefix that configure a logger client.
 */
using Minolin.Core;

namespace Minolin.MicroService.Logger
{
    public interface ILoggerClientSettings
    {

        bool EnableLogging { get; set; }
        LoggingLevel Level { get; set; }
        string Prefix { get; set; }
    }
}
