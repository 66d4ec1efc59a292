/*
 * Lets callers read and save the service configuration over HTTP. Both calls go through one
 * WebViewServices and turn its result into 200 OK or a problem response carrying the result's
 * message.
 */
using Minolin.Core;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Services;

namespace Minolin.ParkingManagement.MicroService.Controllers;

/// <summary>
/// The service address and database login the settings pages show and save.
/// </summary>
[Controller("WebView")]
public class WebViewController(FileLogger loggerBase, IConfiguration configuration)
{
    /// <summary>
    /// Built directly from the injected logger and configuration for each controller instance.
    /// </summary>
    private readonly WebViewServices _services = new(loggerBase, configuration);

    [HttpGet(nameof(GetServiceConfig))]
    public IResult GetServiceConfig(out ServiceConfig? serviceConfig)
    {
        // The configuration is returned through the out parameter; the HTTP response carries only
        // the status.
        var result = _services.GetServiceConfig(out serviceConfig);
        return result.IsSuccess ? Results.Ok() : Results.Problem(result.Message);
    }

    [HttpPut]
    public IResult EditServiceConfig(ServiceConfig serviceConfig)
    {
        var result = _services.EditServiceConfig(serviceConfig);
        return result.IsSuccess ? Results.Ok() : Results.Problem(result.Message);
    }
}
