/*
 * Exposes a delegate that receives the HttpContext and the next RequestDelegate, in the form of
 * ASP.NET Core inline middleware.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using System.Text.Json;

namespace Minolin.MicroService.ServiceModel.Interfaces;

public interface IMiddleware
{
    Func<HttpContext, RequestDelegate, Task> Middleware { get; }
}
