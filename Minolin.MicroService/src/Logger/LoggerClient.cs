/*
 * Settings are read from the "Log" configuration section, or set by hand, and the second
 * LoggerClient constructor unpacks them into prefix, level and enable flag. LoggerClient turns
 * each ServiceLog into JSON text and hands it to the LoggerBase AddLog overloads. Text that
 * reaches its LogAvailable override goes on to a FileLogger built with the same level and enable
 * flag. SetConfiguration keeps a base URL with "/logger" appended.
 */
using System;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using Minolin.Core;
using System.Diagnostics;
using Minolin.MicroService.LoggerClient.Classes;

namespace Minolin.MicroService.Logger
{
    internal class Log
    {
        public byte Month { get; set; }
        public byte Day { get; set; }
        public string Description { get; set; }
        public bool IsJalali { get; set; }
    }

    public class LoggerClientSettings : ILoggerClientSettings
    {
        public LoggerClientSettings()
        {
        }

        public LoggerClientSettings(IConfiguration configuration)
        {
            var loggerSection = configuration.GetSection("Log");
            // A missing key reads as false.
            EnableLogging = loggerSection.GetValue<bool>(nameof(EnableLogging));
            // The key is "LoggingLevel", not the property name "Level"; when absent the level
            // falls back to Error.
            Level = (LoggingLevel)loggerSection.GetValue(typeof(LoggingLevel), "LoggingLevel", LoggingLevel.Error);
            // A missing key leaves Prefix null.
            Prefix = loggerSection.GetValue<string>(nameof(Prefix));
        }

        public bool EnableLogging { get; set; }
        public LoggingLevel Level { get; set; }
        public string Prefix { get; set; }
    }


    public class LoggerClient : LoggerBase
    {
        private string prvURL = string.Empty;
        private HttpClient prvClient;
        private FileLogger prvFileLogger;
        private string prvPrefix;

        public LoggerClient(string prefix, LoggingLevel level, bool enableLogging) : base(level, enableLogging)
        {
            // The file logger shares this client's level and enable flag, so both filter alike.
            prvFileLogger = new FileLogger(level, enableLogging, "Trace Log");
            prvClient = new HttpClient();
            prvPrefix = prefix;
        }

        public LoggerClient(ILoggerClientSettings loggerClientSettings) : this(loggerClientSettings.Prefix, loggerClientSettings.Level, loggerClientSettings.EnableLogging)
        {
        }

        public override async void LogAvailable(string log, bool hasMore)
        {
            prvFileLogger.LogAvailable(log, hasMore);
        }

        public void AddLog(ServiceLog log, LoggingLevel level = LoggingLevel.Error)
        {
            // The whole object becomes one JSON string with default serializer options, so
            // property names appear as declared.
            base.AddLog(JsonSerializer.Serialize(log), level);
        }

        public void AddLog(ServiceLog log, Exception ex, LoggingLevel level = LoggingLevel.Error)
        {
            base.AddLog(JsonSerializer.Serialize(log), ex, level);
        }

        public void AddLog(UserActionLog log)
        {
        }

        public void SetConfiguration(string url)
        {
            prvURL = url + "/logger";
        }
    }
}
