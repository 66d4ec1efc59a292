/*
 * Backs a web view with parking data, settings and the service's own configuration. Reads go
 * through SqlWrapper stored procedures. When a call fails, the detail of its ProblemHttpResult is
 * copied into Result.Message instead of being returned as an HTTP result. Configuration is read
 * through IConfiguration but written straight to appsettings.json in the application base
 * directory, and both GetServiceConfig and EditServiceConfig use that file's WebApi and
 * ConnectionStrings sections.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.Extensions.Configuration;
using Minolin.Core;
using Minolin.Core.SqlHelper;
using Minolin.Core.SqlHelper.Entity;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using System.Text.Json;
using System.Text.Json.Nodes;
using Result = Minolin.ParkingManagement.MicroService.Classes.Result;

namespace Minolin.ParkingManagement.MicroService.Services;

public class WebViewServices
{
    readonly LoggerBase _logger;
    readonly IConfiguration _configuration;
    public WebViewServices(FileLogger loggerBase, IConfiguration configuration)
    {
        _logger = loggerBase;
        _configuration = configuration;
    }

    #region Actions
    public Result GetParkings(bool? hasFloors, long? id, string? name, int? capacity, bool? type, out List<Parking>? parkings)
    {
        Result result = new();

        Dictionary<string, object?> paramters = new()
        {
            { "ID", id },
            { "Name", name },
            { "Capacity", capacity },
            { "Type", type }
        };

        var x = SqlWrapper.ExecuteReader(paramters, _logger, out parkings, "GetParkings");
        if (x is not null)
        {
            // The failure result is cast to ProblemHttpResult to reach its detail text, so
            // SqlWrapper failures are expected to be of that type.
            result.Message = ((ProblemHttpResult)x).ProblemDetails.Detail;
            return result;
        }

        // Doors are loaded with one GetParkingDoors call per parking. The first failure stops the
        // loop and returns its message, leaving earlier entries already filled with doors.
        if (parkings?.Count > 0)
        {
            for (int i = 0; i < parkings.Count; i++)
            {
                x = SqlWrapper.ExecuteReader(new Dictionary<string, object?> { { nameof(ParkingDoor.ParkingID), parkings[i].ID } }, _logger, out List<ParkingDoor>? doors, "GetParkingDoors");
                if (x is not null)
                {
                    result.Message = ((ProblemHttpResult)x).ProblemDetails.Detail;
                    return result;
                }

                // The with expression builds a new Parking carrying the doors, which replaces the
                // entry at index i.
                parkings[i] = parkings[i] with { Doors = doors };
            }
        }

        result.IsSuccess = true;
        return result;
    }

    public Result GetSettings(out List<Setting>? settings)
    {
        Result result = new();

        // Name is sent as null, which leaves the choice of rows to the GetSettings procedure.
        Dictionary<string, object?> keyValuePairs = new()
        {
            { nameof(Setting.Name), null }
        };

        var r = SqlWrapper.ExecuteReader(keyValuePairs, _logger, out settings, "GetSettings");

        if (r is not null)
        {
            result.Message = ((ProblemHttpResult)r).ProblemDetails.Detail;
            return result;
        }


        result.IsSuccess = true;
        return result;
    }

    public Result GetServiceConfig(out ServiceConfig? serviceConfig)
    {
        Result result = new();
        try
        {
            serviceConfig = new("", 0, "", true, "", "");
            var webApiSection = _configuration.GetSection("WebApi");
            // A missing ApiPort reads as 0 from GetValue<int>, and a missing IPAddress falls back
            // to 127.0.0.1.
            serviceConfig = serviceConfig.Value with { Port = webApiSection.GetValue<int>("ApiPort"), IP = webApiSection.GetValue<string>("IPAddress") ?? "127.0.0.1" };
            var connectionString = _configuration.GetSection("ConnectionStrings").GetValue<string>("MinolinParkingService");
            if (connectionString is not null)
            {
                SqlConnectionString x = new(connectionString);
                // Authentication fields are filled only when the MinolinParkingService connection
                // string exists; otherwise they keep the empty values set above.
                serviceConfig = serviceConfig.Value with { Authentication = x.IsWindowsAuthentication, ServerName = x.ServerName, UserName = x.User, Password = x.Password };
            }


            result.IsSuccess = true;
            return result;
        }
        catch (Exception ex)
        {
            serviceConfig = null;
            _logger.AddLog(nameof(GetServiceConfig), ex, LoggingLevel.Critical);
            result.Message = ex.Message;
            return result;
        }
    }

    /// <summary>
    /// Rewrites appsettings.json in the application base directory. If no connection string is
    /// configured, nothing is written, yet success is still returned.
    /// </summary>
    public Result EditServiceConfig(ServiceConfig serviceConfig)
    {
        Result result = new();    
        var connectionString = _configuration.GetSection("ConnectionStrings").GetValue<string>("MinolinParkingService");
        if (connectionString is not null)
        {
            SqlConnectionString x = new(connectionString);
            // The credentials from the service config are applied to the parsed connection string,
            // which is then written back in its string form.
            x.IsWindowsAuthentication = serviceConfig.Authentication;
            x.ServerName = serviceConfig.ServerName;
            x.User = serviceConfig.UserName;
            x.Password = serviceConfig.Password;

            var appsettings = Path.Combine(AppContext.BaseDirectory, "appsettings.json");

            string json = File.ReadAllText(appsettings);
            var jNode = JsonSerializer.Deserialize<JsonObject>(json);
            if(jNode is not null)
            {
                // Only these three values change in the parsed JSON. Every other setting in the
                // file is kept, and the file is rewritten indented.
                jNode["WebApi"]!["ApiPort"] = serviceConfig.Port;
                jNode["WebApi"]!["IPAddress"] = serviceConfig.IP;
                jNode["ConnectionStrings"]!["MinolinParkingService"] = x.ToString();
            }

            File.WriteAllText(appsettings, JsonSerializer.Serialize(jNode, new JsonSerializerOptions { WriteIndented = true }));
        }

        result.IsSuccess = true;
        return result;
    }
    #endregion
}
