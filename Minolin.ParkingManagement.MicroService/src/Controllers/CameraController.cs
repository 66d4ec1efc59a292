/*
 * Fetches JSON from a remote web API whose base URL comes from IWebApiSettings.Url, and wraps the
 * outcome in Result<T> instead of throwing. The path given to GetAsync is joined to the base by
 * plain string concatenation, so the separator between them must come from one of the two strings.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Minolin.Core;
using Minolin.Core.DependencyInjection;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using System.Net.Http.Json;

namespace Minolin.ParkingManagement.MicroService.Controllers;

[Controller("Camera")]
public class CameraController
{
    private readonly string _BaseAddress;
    private readonly HttpClient _Client;
    private readonly IWebApiSettings _Settings;

    public CameraController(FileLogger loggerBase, IWebApiSettings webApiSettings)
    {
        _Settings = webApiSettings;
        _Client = new HttpClient();
        _BaseAddress = _Settings.Url;
    }

    public async Task<Result<T>> GetAsync<T>(string url)
    {
        HttpResponseMessage? response = null;
        Result<T> r = new();
        try
        {
            response = await _Client.GetAsync(_BaseAddress + url);
            // A non-success status throws here, which sends control to the catch block while the
            // status is still available through response.
            response.EnsureSuccessStatusCode();
            r.IsSuccess = true;
            r.Value = await response.Content.ReadFromJsonAsync<T>();

            return r;
        }
        catch (Exception ex)
        {
            // Unauthorized and Conflict replies carry their message as a JSON string in the body.
            // A refused connection, matched by exact inner exception text, and a 500 get fixed
            // local messages, and anything else uses the exception message.
            if (response?.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                r.Message = await response.Content.ReadFromJsonAsync<string>();
                return r;
            }

            if (response?.StatusCode == System.Net.HttpStatusCode.Conflict)
            {
                r.Message = await response.Content.ReadFromJsonAsync<string>();
                return r;
            }

            if (ex.InnerException?.Message == "No connection could be made because the target machine actively refused it.")
            {
                r.Message = "پاسخی از سمت سرور دریافت نشد";
                return r;
            }

            if (response?.StatusCode == System.Net.HttpStatusCode.InternalServerError)
            {
                r.Message = "سمت سرور خطایی رخ داده است";
                return r;
            }

            r.Message = ex.Message;
            return r;
        }
    }
}
