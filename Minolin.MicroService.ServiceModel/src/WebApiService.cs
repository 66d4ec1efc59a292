/*
 * Hosts Web API controllers, built by reflection, inside the ASP.NET Core pipeline. At
 * construction the service wires up service discovery. It then scans the entry assembly, plus two
 * built-in controllers, for ControllerAttribute types, builds one instance of each and stores
 * their WebApiAttribute methods in a two-level table keyed by base URL and controller name.
 * RequestHandlerAsync acts as a middleware step: it walks the request path through that table,
 * binds arguments in GetMappedParametersAsync, validates a token against the user manager service
 * when authentication is on, invokes the method and writes its IResult and any out parameter
 * values in a form chosen by the content type table. Requests that match no base URL or controller
 * are handed to the next middleware.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Net.Http.Headers;
using Minolin.Core;
using Minolin.MicroService.Logger;
using Minolin.MicroService.ServiceModel.Classes;
using Minolin.MicroService.ServiceModel.Controllers;
using Minolin.MicroService.ServiceModel.Enums;
using Minolin.MicroService.ServiceModel.Interfaces;
using Minolin.MicroService.ServiceModel.Records;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Minolin.MicroService.ServiceModel
{
    /// <summary>
    /// One instance holds the whole route table. The table is filled only in the constructor and
    /// afterwards only read by RequestHandlerAsync, so concurrent requests share it without any
    /// locking in this class.
    /// </summary>
    public class WebApiService
    {
        /// <summary>
        /// Route table. The outer key is the lowercased assembly base URL, or the empty string when
        /// the controller's assembly has no BaseURLAttribute. The inner key is the lowercased
        /// controller name, and each value holds the controller instance and its methods keyed by
        /// WebApiAttribute.GetKey. For example, a controller named Orders in an assembly with base
        /// URL Shop sits at ["shop"]["orders"].
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, ApiInfo>> prvDictionary = [];
        /// <summary>
        /// Passed to controllers whose constructors ask for LoggerBase; when it is a LoggerClient,
        /// its target URL is updated once the logger service is discovered.
        /// </summary>
        private readonly LoggerBase prvLoggerBase;
        /// <summary>
        /// Feature switches read in the constructor (UseListening, UseRefresh) and on every request
        /// (UseAuthentication). Null is rejected up front because both places dereference it.
        /// </summary>
        private readonly IWebApiSettings prvSettings;
        private readonly IServiceProvider prvServiceProvider;
        /// <summary>
        /// Discovery client shared with controllers that ask for it, and queried per request for
        /// the user manager service when authentication is on.
        /// </summary>
        private readonly IServiceDiscovery prvDiscovery;
        /// <summary>
        /// Case-insensitive property matching lets a JSON body field userName bind to a UserName
        /// property when GetMappedParametersAsync deserializes the body into a parameter type.
        /// </summary>
        private readonly JsonSerializerOptions prvJsonSerializerOptions = new()
        {
            PropertyNameCaseInsensitive = true,
        };
        /// <summary>
        /// Order matters here. Fields are assigned before CreateControllers because controller
        /// constructors receive prvDiscovery, prvLoggerBase and this. The discovery event is
        /// subscribed before RefreshAsync is started, so services found by that refresh reach
        /// PrvDiscovery_ServiceDiscovered.
        /// </summary>
        public WebApiService(IServiceProvider serviceProvider, LoggerBase loggerBase, IServiceDiscovery discovery, IWebApiSettings webApiSettings)
        {
            // Registers the code-page encodings from System.Text.Encoding.CodePages so
            // Encoding.GetEncoding can return legacy code pages, which .NET does not supply by
            // default. The registration is process-wide, not per instance.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            prvServiceProvider = serviceProvider;
            prvSettings = webApiSettings ?? throw new ArgumentNullException(nameof(webApiSettings));
            prvLoggerBase = loggerBase;
            prvDiscovery = discovery;
            if (webApiSettings.UseListening)
            {
                prvDiscovery.StartListening();
            }
            if (webApiSettings.UseRefresh)
            {
                prvDiscovery.ServiceDiscovered += PrvDiscovery_ServiceDiscovered;
                // The call is not awaited, so the constructor goes straight on to building
                // controllers.
                prvDiscovery.RefreshAsync(2000);
            }
            // Runs last so every collaborator field is already set for constructor injection. A
            // controller without a usable constructor aborts construction of the whole service
            // with InvalidOperationException.
            CreateControllers(serviceProvider);
        }
        /// <summary>
        /// Extension point for subclasses, called for each discovered service except the logger
        /// service while the logger is a LoggerClient. The base implementation does nothing.
        /// </summary>
        protected virtual void OnServiceDiscovered(ServiceDiscoverEventArgs arg)
        {
        }

        /// <summary>
        /// Attached only when UseRefresh is set, so without it neither the logger update nor
        /// OnServiceDiscovered happens through discovery.
        /// </summary>
        private void PrvDiscovery_ServiceDiscovered(object? sender, ServiceDiscoverEventArgs e)
        {
            // The logger case is consumed here and does not reach OnServiceDiscovered. A logger
            // service discovered while prvLoggerBase is not a LoggerClient falls through to the
            // hook like any other service.
            if (e.ServiceID == Services.Logger && prvLoggerBase is Logger.LoggerClient loggerClient)
            {
                // The URL is read back through the discovery indexer rather than from the event
                // arguments.
                loggerClient.SetConfiguration(prvDiscovery[Services.Logger].Url);
            }
            else
            {
                OnServiceDiscovered(e);
            }
        }
        /// <summary>
        /// Builds the route table by reflection. Types come from the entry assembly, with
        /// ConfigController and WebController appended so they are registered in every application,
        /// and only types carrying ControllerAttribute are kept. Each controller's base URL comes
        /// from its own assembly, so the two built-in controllers follow this library's
        /// BaseURLAttribute, not the application's.
        /// </summary>
        private void CreateControllers(IServiceProvider serviceProvider)
        {
            // GetEntryAssembly can return null, for example when the runtime is hosted from
            // unmanaged code, so the method stops with an exception rather than registering
            // nothing.
            var entryAssembly = Assembly.GetEntryAssembly() ?? throw new InvalidOperationException("Cannot get entry assembly");
            var types = entryAssembly.GetTypes().ToList();
            types.Add(typeof(ConfigController));
            types.Add(typeof(WebController));
            // The anonymous pair reads ControllerAttribute once per type, so the filter and the
            // later Name read share one lookup.
            foreach (var type in types.Select(n => new { Type = n, Att = n.GetCustomAttribute<ControllerAttribute>() }).Where(n => n.Att != null))
            {
                var baseUrlAttribute = type.Type.Assembly.GetCustomAttribute<BaseURLAttribute>();
                // Lowercased with enCulture because RequestHandlerAsync lowercases path segments
                // the same way; URLs then match no matter how the attribute or the request is
                // cased.
                var baseUrl = baseUrlAttribute != null ? baseUrlAttribute.Name!.ToLower(enCulture) : string.Empty;
                var conUrl = type.Att!.Name.ToLower(enCulture);
                object? instance = null;
                // Constructor choice: a parameterless public constructor is invoked and ends the
                // search, while a constructor with parameters has each argument supplied by type
                // below.
                ConstructorInfo[] info = type.Type.GetConstructors();
                foreach (var item in info)
                {
                    ParameterInfo[] parameterInfos = item.GetParameters();
                    if (parameterInfos.Length == 0)
                    {
                        instance = item.Invoke(null);
                        break;
                    }
                    else
                    {
                        bool useIt = true;
                        object?[] inputs = new object?[parameterInfos.Length];
                        for (int i = 0; i < parameterInfos.Length; i++)
                        {
                            // Arguments are matched in this order: the shared discovery, the
                            // shared logger, this service (any parameter type the runtime type of
                            // this service is assignable to, so a base class or the subclass
                            // itself both match), a localizer for the controller type, and finally
                            // the dependency-injection provider.
                            if (parameterInfos[i].ParameterType == typeof(IServiceDiscovery))
                            {
                                inputs[i] = prvDiscovery;
                            }
                            else if (parameterInfos[i].ParameterType == typeof(LoggerBase))
                            {
                                inputs[i] = prvLoggerBase;
                            }
                            else if (parameterInfos[i].ParameterType.IsAssignableFrom(GetType()))
                            {
                                inputs[i] = this;
                            }
                            else if (parameterInfos[i].ParameterType == typeof(IStringLocalizer))
                            {
                                // Each controller gets its own localizer, created from its own
                                // type.
                                inputs[i] = StringLocalizer.Create(type.Type);
                            }
                            else
                            {
                                // IServiceProvider.GetService returns null for an unregistered
                                // type, and that null is passed to the constructor unchanged.
                                inputs[i] = serviceProvider.GetService(parameterInfos[i].ParameterType);
                            }
                        }
                        if (useIt)
                        {
                            instance = item.Invoke(inputs);
                        }
                    }
                }
                // GetConstructors lists only public instance constructors, so a controller type
                // with none of them ends here.
                if (instance == null)
                {
                    throw new InvalidOperationException($"No suitable constructor found for controller '{type.Type.FullName}'");
                }
                // Controllers that share a base URL go into the same inner dictionary.
                // Dictionary.Add throws ArgumentException when two controllers with the same
                // lowercased name share a base URL.
                if (prvDictionary.TryGetValue(baseUrl, out var value))
                {
                    // Only public methods marked with WebApiAttribute are exposed, since
                    // GetMethods returns public members. ToDictionary throws when two methods of
                    // one controller produce the same GetKey, so overloads need distinct keys.
                    // Each method's HeaderAttributes are captured next to its parameter list.
                    value.Add(conUrl, new ApiInfo(
                    type.Type.GetMethods()
                    .Select(n => new { MI = n, Att = n.GetCustomAttribute<WebApiAttribute>(), HeaderAtt = n.GetCustomAttributes<HeaderAttribute>() })
                    .Where(n => n.Att != null)
                    .ToDictionary(n => n.Att!.GetKey(enCulture), m => new ApiMethodInfo(m.MI, m.Att!, m.MI.GetParameters(), m.HeaderAtt)), instance));
                }
                else
                {
                    // The first controller seen for a base URL creates that URL's inner
                    // dictionary, with its method table built exactly as in the branch above.
                    var dic = new Dictionary<string, ApiInfo>()
                    {
                        {
                            conUrl, new ApiInfo(
                    type.Type.GetMethods()
                    .Select(n => new { MI = n, Att = n.GetCustomAttribute<WebApiAttribute>(), HeaderAtt = n.GetCustomAttributes<HeaderAttribute>() })
                    .Where(n => n.Att != null)
                    .ToDictionary(n => n.Att!.GetKey(enCulture), m => new ApiMethodInfo(m.MI, m.Att!, m.MI.GetParameters(), m.HeaderAtt)), instance)
                        }
                    };
                    prvDictionary.Add(baseUrl, dic);
                }
            }
        }
        /// <summary>
        /// Middleware entry. Routing consumes path segments left to right: an optional base URL,
        /// then a controller name (or the empty-named controller), then a method segment. Example:
        /// GET /shop/orders/list with base URL shop registered selects controller orders and looks
        /// up key get-list, while GET /orders/list falls back to the empty base URL. An unmatched
        /// base URL or controller calls next; an unmatched method or verb ends in 404 without
        /// calling next.
        /// </summary>
        internal async Task RequestHandlerAsync(HttpContext context, RequestDelegate next)
        {
            // Applies enCulture through the SetRequestCulture extension before any segment is
            // lowercased.
            context.Request.SetRequestCulture(enCulture);
            // A request with no path is left entirely to the rest of the pipeline.
            if (!context.Request.Path.HasValue)
            {
                await next(context);
                return;
            }
            // Splitting /shop/orders/list on slashes yields an empty first entry, and trailing or
            // doubled slashes add more. Removing empties leaves shop, orders, list.
            var tmp1 = context.Request.Path.Value.Split("/");
            var pathList = tmp1.ToList();
            pathList.RemoveBy(string.IsNullOrEmpty);
            Dictionary<string, ApiInfo>? baseUrl = null;
            // The first segment is consumed only when it names a registered base URL; otherwise it
            // stays in the list for the controller lookup.
            if (pathList.Count > 0 && prvDictionary.ContainsKey(pathList.First().ToLower(enCulture)))
            {
                baseUrl = prvDictionary[pathList.First().ToLower(enCulture)];
                pathList.RemoveAt(0);
            }
            else if (!prvDictionary.TryGetValue(string.Empty, out baseUrl))
            {
                // No base URL matched and no controllers are registered without one, so the
                // request belongs to another handler. baseUrl stays null and nothing below runs.
                await next(context);
            }

            if (baseUrl != null)
            {
                ApiInfo? controller = null;
                if (pathList.Count > 0)
                {
                    // Controller names are compared in lowercase, matching how they were stored.
                    if (baseUrl.ContainsKey(pathList.First().ToLower(enCulture)))
                    {
                        controller = baseUrl[pathList.First().ToLower(enCulture)];
                        pathList.RemoveAt(0);
                    }
                    else
                    {
                        // Unknown controller: the request is handed on and controller stays null,
                        // so this handler writes nothing.
                        await next(context);
                    }
                }
                else
                {
                    // A path that ends at the base URL is served by a controller registered with
                    // an empty name, if there is one.
                    if (!baseUrl.TryGetValue(string.Empty, out controller))
                    {
                        await next(context);
                    }
                }
                if (controller != null)
                {
                    ApiMethodInfo? method = null;
                    if (pathList.Count > 0)
                    {
                        // Method keys join the lowercased HTTP verb and the next segment, so GET
                        // .../list looks up get-list and POST .../list looks up post-list. Any
                        // segments after that one are not used.
                        string met = context.Request.Method.ToLower(enCulture) + "-" + pathList.First().ToLower(enCulture);
                        if (!controller.Methods.TryGetValue(met, out method))
                        {
                            context.Response.StatusCode = StatusCodes.Status404NotFound;
                        }
                    }
                    else method = controller.Methods.Where(n => n.Key.Contains("M-" + context.Request.Method.ToLower(enCulture))).First().Value;
                    if (method != null)
                    {
                        // The attribute's declared verb must equal the request verb, ignoring
                        // case, or the route answers 404 even though the key matched.
                        if (method.ApiAttribute == null || !method.ApiAttribute.Method.Equals(context.Request.Method, StringComparison.OrdinalIgnoreCase))
                        {
                            context.Response.StatusCode = StatusCodes.Status404NotFound;
                        }
                        else
                        {
                            // The user manager is looked up once per request, and only when
                            // authentication is enabled.
                            ServiceInfo? userService = null;
                            if (prvSettings.UseAuthentication)
                            {
                                userService = prvDiscovery[Services.UserManager];
                            }
                            // With authentication on but no user manager discovered, each matched
                            // request gets 404 and an error log entry instead of running without a
                            // user.
                            if (prvSettings.UseAuthentication && userService == null)
                            {
                                context.Response.StatusCode = StatusCodes.Status404NotFound;
                                prvLoggerBase.AddLog("The user service not found.", LoggingLevel.Error);
                            }
                            else
                            {
                                // The method's declared content type selects one of three output
                                // branches through MimeTypes and is also sent as the response
                                // Content-Type. The ReadOnlyDictionary indexer throws
                                // KeyNotFoundException for a type not in the table, such as
                                // application/xml or application/json with a charset suffix.
                                var ct = MimeTypes[method.ApiAttribute.ContentType];
                                context.Response.ContentType = method.ApiAttribute.ContentType;

                                if (ct == ReturnType.Json)
                                {
                                    // JSON endpoints may not declare raw-data return types; this
                                    // check throws instead of producing a response.
                                    if (method.MethodInfo.ReturnType == typeof(byte[]) || method.MethodInfo.ReturnType == typeof(Stream) ||
                                        method.MethodInfo.ReturnType == typeof(string) || method.MethodInfo.ReturnType == typeof(StringBuilder))
                                    {
                                        throw new InvalidOperationException("The return type and contentType mismatch");
                                    }

                                    (int status, object[] values) = await GetMappedParametersAsync(context.Request, method);
                                    // A non-200 status from binding (400 for bad input, 401 for a
                                    // missing token) is copied to the response, and the controller
                                    // method is not invoked.
                                    if (status == 200)
                                    {
                                        UserInfo? userInfo = null;
                                        bool isSuccess = true;
                                        // Binding already returned 401 when authentication is on
                                        // and the token header is absent. So whenever
                                        // authentication is on and this point is reached, the
                                        // header is present and validation runs.
                                        if (prvSettings.UseAuthentication && context.Request.Headers.TryGetValue("token", out var token))
                                        {
                                            // ValidateToken reports success as StatusCode 200 and
                                            // hands back the caller's UserInfo.
                                            Result r = userService!.ValidateToken(token!, out userInfo);
                                            isSuccess = r.StatusCode == 200;

                                            if (!isSuccess)
                                            {
                                                // A rejected token has its error written by
                                                // WriteTokenErrorAsync, and isSuccess stays false,
                                                // so the controller method is skipped.
                                                await context.Response.WriteTokenErrorAsync(r);
                                            }
                                            else if (values != null && values.Length > 0)
                                            {
                                                // Slot 0 is reserved by GetMappedParametersAsync
                                                // whenever authentication is on, so the controller's
                                                // first parameter receives the validated user.
                                                values[0] = userInfo!;
                                            }
                                        }
                                        if (isSuccess)
                                        {
                                            // MethodInfo.Invoke copies out and ref results back
                                            // into the values array, which is how out parameter
                                            // values are read after the call.
                                            object? returnValue = method.MethodInfo.Invoke(controller.Instance, values);
                                            if (returnValue != null)
                                            {
                                                // Asynchronous endpoints must return Task<IResult>;
                                                // any other task type fails the cast with
                                                // InvalidCastException. A method that returns null
                                                // writes nothing further.
                                                if (returnValue is Task)
                                                {
                                                    var result = await (Task<IResult>)returnValue;
                                                    await result.ExecuteAsync(context);
                                                }
                                                else
                                                {
                                                    await ((IResult)returnValue).ExecuteAsync(context);
                                                }
                                                // Out parameter values are written only for statuses
                                                // from 200 to 399 left by the IResult, and they are
                                                // appended after the IResult has already written its
                                                // response.
                                                if (context.Response.StatusCode >= 200 && context.Response.StatusCode <= 399)
                                                {
                                                    var outInfos = method.ParameterInfos.Where(n => n.IsOut).ToArray();
                                                    if (outInfos != null && outInfos.Length > 0 && values != null)
                                                    {
                                                        // WrapInBody writes every out value into one JSON
                                                        // object keyed by parameter name.
                                                        if (method.ApiAttribute.WrapInBody)
                                                        {
                                                            int skips = 0;
                                                            // Out parameters are taken to be the trailing
                                                            // arguments. For Find(UserInfo user, string q, out
                                                            // int total, out string name), values has 4 entries
                                                            // and 2 are out, so skips is 2 and values[2] and
                                                            // values[3] are read.
                                                            skips = values.Length - outInfos.Length;
                                                            var dic = new Dictionary<string, object>();
                                                            for (int i = 0; i < outInfos.Length; i++)
                                                            {
                                                                var p = outInfos[i];
                                                                var value = values[skips + i];
                                                                // Null out values are left out of the object rather
                                                                // than written as null.
                                                                if (value != null)
                                                                {
                                                                    // A primitive parameter type is written as its
                                                                    // IFormattable text in enCulture, a DateTime as
                                                                    // yyyy/MM/dd HH:mm:ss, and anything else as the
                                                                    // object itself for WriteAsJsonAsync to serialize.
                                                                    if (p.ParameterType.IsPrimitive)
                                                                    {
                                                                        if (value != null)
                                                                        {
                                                                            dic.Add(p.Name!, ((IFormattable)value).ToString(null, enCulture));
                                                                        }
                                                                    }
                                                                    else if (p.ParameterType == typeof(DateTime))
                                                                    {
                                                                        var time = (DateTime)value;
                                                                        dic.Add(p.Name!, time.ToString("yyyy/MM/dd HH:mm:ss", enCulture));
                                                                    }
                                                                    else
                                                                    {
                                                                        dic.Add(p.Name!, value);
                                                                    }
                                                                }

                                                            }
                                                            await context.Response.WriteAsJsonAsync(dic);
                                                        }
                                                        else if (outInfos.Length == 1)
                                                        {
                                                            // Without wrapping, a single out value is written on
                                                            // its own, taken as the last argument.
                                                            var value = values.Last();
                                                            if (value != null)
                                                            {
                                                                // A class type is serialized as JSON; a DateTime is
                                                                // written as UTF-8 text in yyyy/MM/dd HH:mm:ss;
                                                                // other values are formatted through IFormattable in
                                                                // enCulture and written as UTF-8 bytes.
                                                                if (outInfos[0].ParameterType.IsClass)
                                                                {
                                                                    await context.Response.WriteAsJsonAsync(value);
                                                                }
                                                                else if (outInfos[0].ParameterType == typeof(DateTime))
                                                                {
                                                                    var time = (DateTime)value;
                                                                    await context.Response.Body.WriteAsync(Encoding.UTF8.GetBytes(time.ToString("yyyy/MM/dd HH:mm:ss", enCulture)));

                                                                }
                                                                else
                                                                {
                                                                    await context.Response.Body.WriteAsync(Encoding.UTF8.GetBytes(((IFormattable)value).ToString(null, enCulture)));
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // More than one out parameter without WrapInBody
                                                            // throws, after the IResult has already run.
                                                            throw new ArgumentException("Too long out parameters,set 'WrapInBody' to true");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        context.Response.StatusCode = status;
                                    }
                                }
                                else if (ct == ReturnType.Text)
                                {
                                    (int status, object[] values) = await GetMappedParametersAsync(context.Request, method);
                                    // The text branch repeats the binding and token steps of the
                                    // JSON branch, but returns at once after writing a token
                                    // error.
                                    if (status == 200)
                                    {
                                        if (prvSettings.UseAuthentication && context.Request.Headers.TryGetValue("token", out var token))
                                        {
                                            Result r = userService!.ValidateToken(token!, out UserInfo? userInfo);
                                            if (r.StatusCode != 200)
                                            {
                                                await context.Response.WriteTokenErrorAsync(r);
                                                return;
                                            }
                                            if (values != null && values.Length > 0)
                                            {
                                                values[0] = userInfo!;
                                            }
                                        }
                                        object? returnValue = method.MethodInfo.Invoke(controller.Instance, values);
                                        if (returnValue != null)
                                        {
                                            if (returnValue is Task)
                                            {
                                                var result = await (Task<IResult>)returnValue;
                                                await result.ExecuteAsync(context);
                                            }
                                            else
                                            {
                                                await ((IResult)returnValue).ExecuteAsync(context);
                                            }
                                            if (context.Response.StatusCode >= 200 && context.Response.StatusCode <= 399)
                                            {
                                                var outInfos = method.ParameterInfos.Where(n => n.IsOut).ToArray();
                                                // Only a single out parameter is supported here, and
                                                // its type must be string or StringBuilder.
                                                if (outInfos.Length != 0 && values != null && values.Length != 0)
                                                {
                                                    if (outInfos.Length == 1)
                                                    {
                                                        var t1 = outInfos[0].ParameterType;
                                                        // Out parameters have by-ref types such as String&,
                                                        // so the element type is unwrapped before the
                                                        // comparison.
                                                        if (outInfos[0].ParameterType.HasElementType)
                                                        {
                                                            t1 = t1.GetElementType()!;
                                                        }
                                                        if (t1 == typeof(StringBuilder) || t1 == typeof(string))
                                                        {
                                                            // The last argument's ToString result is written as
                                                            // the response text.
                                                            await context.Response.WriteAsync(values.Last()?.ToString()!);
                                                        }
                                                        else
                                                        {
                                                            // Any other out type throws, after the IResult has
                                                            // already written.
                                                            throw new InvalidOperationException("The return type and contentType mismatch");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        throw new ArgumentException("Too long out parameters,set 'WrapInBody' to true");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        context.Response.StatusCode = status;
                                    }
                                }
                                else
                                {
                                    (int status, object[] values) = await GetMappedParametersAsync(context.Request, method);
                                    if (status == 200)
                                    {
                                        if (prvSettings.UseAuthentication && context.Request.Headers.TryGetValue("token", out var token))
                                        {
                                            Result r = userService!.ValidateToken(token!, out UserInfo? userInfo);
                                            if (r.StatusCode != 200)
                                            {
                                                await context.Response.WriteTokenErrorAsync(r);
                                                return;
                                            }
                                            if (values != null && values.Length > 0)
                                            {
                                                values[0] = userInfo!;
                                            }
                                        }
                                        // In the binary branch, a null return or a task that
                                        // yields null leaves result null, and nothing at all is
                                        // written.
                                        IResult? result = null;
                                        object? returnValue = method.MethodInfo.Invoke(controller.Instance, values);
                                        if (returnValue is Task)
                                        {
                                            result = await (Task<IResult>)returnValue;

                                        }
                                        else if (returnValue != null)
                                        {
                                            result = (IResult)returnValue;
                                        }
                                        if (result != null)
                                        {
                                            await result.ExecuteAsync(context);
                                            if (context.Response.StatusCode >= 200 && context.Response.StatusCode <= 399)
                                            {
                                                var outInfos = method.ParameterInfos.Where(n => n.IsOut).ToArray();
                                                if (outInfos != null && outInfos.Length > 0 && values != null && values.Length > 0)
                                                {
                                                    // The raw payload is the last argument, taken as the
                                                    // single out parameter.
                                                    var value = values.Last();
                                                    if (outInfos.Length == 1)
                                                    {
                                                        if (value != null)
                                                        {
                                                            // The by-ref out type is unwrapped to its element
                                                            // type before comparing.
                                                            var t1 = outInfos[0].ParameterType.IsByRef ? outInfos[0].ParameterType.GetElementType()! : outInfos[0].ParameterType;
                                                            // A byte[] is written straight to the body. A Stream
                                                            // is copied through a buffer sized to its Length, so
                                                            // the stream has to support Length.
                                                            if (t1 == typeof(byte[]))
                                                            {
                                                                var d = value as byte[];
                                                                if (d != null)
                                                                {
                                                                    await context.Response.Body.WriteAsync(d);
                                                                }
                                                            }
                                                            else if (t1 == typeof(Stream))
                                                            {
                                                                var d = value as Stream;
                                                                if (d != null)
                                                                {
                                                                    var bytes = new byte[d.Length];
                                                                    d.Read(bytes, 0, bytes.Length);
                                                                    await context.Response.Body.WriteAsync(bytes);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Out types other than byte[] or Stream throw, after
                                                                // the IResult has already written.
                                                                throw new InvalidOperationException("The return type and contentType mismatch");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        throw new ArgumentException("Too long out parameters,set 'WrapInBody' to true");
                                                    }

                                                }
                                            }
                                        }

                                    }
                                    else
                                    {
                                        context.Response.StatusCode = status;
                                    }
                                }
                            }

                        }

                    }
                    else
                    {
                        context.Response.StatusCode = StatusCodes.Status404NotFound;
                    }
                }

            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// Builds the argument array for a controller method and returns it with a status: 200 with
        /// the arguments, 400 when a value cannot be bound or converted, and 401 when
        /// authentication is on and no token header is sent. Slot 0 is left for the caller to fill
        /// with the user when the method has a UserInfo parameter or authentication is on; binding
        /// starts at startIndex. A method with no parameters yields (200, null).
        /// </summary>
        private async ValueTask<(int, object[])> GetMappedParametersAsync(HttpRequest request, ApiMethodInfo methodInfo)
        {
            int startIndex = 0;
            if (methodInfo.ParameterInfos.Any(n => n.ParameterType == typeof(UserInfo)))
            {
                startIndex = 1;
            }
            // The token header is only checked for presence here; its validation happens in
            // RequestHandlerAsync after binding.
            if (prvSettings.UseAuthentication)
            {
                if (!request.Headers.ContainsKey("token"))
                {
                    return (401, null!);
                }
                startIndex = 1;
            }
            if (methodInfo.ParameterInfos.Length > 0)
            {
                var objs = new object?[methodInfo.ParameterInfos.Length];
                // POST and PUT bind from a JSON body; every other verb binds from the query string
                // and headers.
                if (request.Method.Equals("post", StringComparison.OrdinalIgnoreCase) ||
                    request.Method.Equals("put", StringComparison.OrdinalIgnoreCase))
                {
                    // A POST or PUT without a JSON content type is rejected with 400 before the
                    // body is read.
                    if (request.HasJsonContentType())
                    {
                        // The body is read once into a JsonNode that every body-bound parameter
                        // reuses.
                        var jsonNode = await request.ReadFromJsonAsync<JsonNode>();
                        var info = methodInfo.ParameterInfos[startIndex];
                        for (int i = startIndex; i < methodInfo.ParameterInfos.Length; i++)
                        {
                            // Out parameters are skipped, so their slots stay null for Invoke to
                            // fill.
                            if (!methodInfo.ParameterInfos[i].IsOut)
                            {
                                var h1 = methodInfo.ParameterInfos[i].GetCustomAttribute<HeaderAttribute>();
                                if (h1 == null)
                                {
                                    // Each body-bound parameter is deserialized from the whole
                                    // body, not from a property named after it. For a body
                                    // {"name":"a","age":3}, a Person parameter gets both fields,
                                    // and a second parameter of another type is deserialized from
                                    // the same object.
                                    objs[i] = JsonSerializer.Deserialize(jsonNode!, methodInfo.ParameterInfos[i].ParameterType, prvJsonSerializerOptions);
                                }
                                else
                                {
                                    // A HeaderAttribute parameter takes the first value of the
                                    // header named by the attribute, or by the parameter when the
                                    // attribute has no name. The value is passed as a string with
                                    // no type conversion.
                                    objs[i] = h1 == null ? null : request.Headers[h1.Name ?? methodInfo.ParameterInfos[i].Name!].FirstOrDefault();
                                }
                            }
                        }
                    }
                    else
                    {
                        return (400, null!);
                    }

                }
                else
                {

                    for (int i = startIndex; i < methodInfo.ParameterInfos.Length; i++)
                    {
                        var info = methodInfo.ParameterInfos[i];
                        // An HttpContext parameter receives the current context instead of a query
                        // value.
                        if (info.ParameterType == typeof(HttpContext))
                        {
                            objs[i] = request.HttpContext;
                        }
                        else
                        {
                            // FirstOrDefault returns null when the query has no key of this
                            // parameter's name.
                            var query = request.Query[info.Name!].FirstOrDefault();
                            // A missing or whitespace-only query value falls back to a header when
                            // the parameter has a HeaderAttribute, and to a default value
                            // otherwise.
                            if (query == null || query.Trim() == string.Empty)
                            {
                                var header = info.GetCustomAttribute<HeaderAttribute>();
                                if (header != null)
                                {
                                    // The header text is converted to the parameter type with
                                    // enCulture, and a failed conversion turns the whole request
                                    // into a 400.
                                    if (!request.Headers[header.Name ?? info.Name!].ToString().TryChangeTypeTo(info.ParameterType, enCulture, out objs[i]))
                                    {
                                        return (400, null!);
                                    }
                                }
                                else
                                {
                                    // ParameterInfo.DefaultValue is DBNull for a parameter without
                                    // a declared default, which is then replaced by the type's
                                    // default: 0 for int, null for string. A declared default such
                                    // as int page = 1 is used as is.
                                    object? def = Convert.IsDBNull(info.DefaultValue) ? info.ParameterType.IsValueType ? Activator.CreateInstance(info.ParameterType) : null : info.DefaultValue;
                                    objs[i] = def!;
                                    def = null;
                                }

                            }
                            else if (query[0] == '[' && query[^1] == ']')
                            {
                                // A bracketed value is a comma list, so ?ids=[1,2,3] gives the
                                // strings 1, 2 and 3. Entries are not trimmed, and [] gives a
                                // single empty string.
                                var list = query[1..^1].Split(',');
                                // Non-array list types such as List<int> are created through their
                                // parameterless constructor, and their element type comes from the
                                // first generic argument.
                                if (!info.ParameterType.IsArray && info.ParameterType.IsAssignableTo(typeof(IList)))
                                {
                                    var elementType = info.ParameterType.GenericTypeArguments[0];
                                    var res = (IList)Activator.CreateInstance(info.ParameterType)!;
                                    for (int j = 0; j < list.Length; j++)
                                    {
                                        // One element that fails conversion rejects the whole
                                        // request with 400.
                                        if (list[j].TryChangeTypeTo(elementType, enCulture, out object o))
                                        {
                                            res.Add(o);
                                        }
                                        else
                                        {
                                            return (400, null!);
                                        }
                                        o = null!;
                                    }
                                    objs[i] = res;
                                }
                                else if (info.ParameterType.IsArray)
                                {
                                    var elementType = info.ParameterType.GetElementType()!;
                                    // Arrays are sized to the number of list entries and filled by
                                    // index.
                                    var res = Array.CreateInstance(elementType, list.Length);
                                    for (int j = 0; j < list.Length; j++)
                                    {
                                        if (list[j].TryChangeTypeTo(elementType, enCulture, out object o))
                                        {
                                            res.SetValue(o, j);
                                        }
                                        else
                                        {
                                            return (400, null!);
                                        }
                                        o = null!;
                                    }
                                    objs[i] = res;
                                }
                                else
                                {
                                    // A bracketed value for a parameter that is neither an array
                                    // nor an IList is rejected with 400.
                                    return (400, null!);
                                }
                            }
                            else
                            {
                                // A plain query value is converted to the parameter type by the
                                // TryChangeTypeTo extension using enCulture; a failed conversion
                                // gives 400.
                                if (!query.TryChangeTypeTo(info.ParameterType, enCulture, out objs[i]))
                                {
                                    return (400, null!);
                                }
                            }
                        }
                    }

                }
                // Slots below startIndex stay null here and are filled by RequestHandlerAsync when
                // a user is validated.
                return (200, objs);
            }
            else
            {
                return (200, null!);
            }
        }
        private object? JsonToObject(JsonNode? jsonNode, Type type)
        {
            if (jsonNode == null)
            {
                return null;
            }
            else if (jsonNode is JsonValue)
            {
                if (type.IsArray)
                {
                    return Convert.FromBase64String(jsonNode.AsValue().ToString());
                }
                else
                {
                    if (type == typeof(DateTime))
                    {
                        if (jsonNode == null)
                        {
                            return null;
                        }
                        else return DateTime.Parse(jsonNode!.AsValue().ToString(), enCulture);
                    }
                    else return jsonNode!.AsValue().GetType().GetMethod("GetValue")!.MakeGenericMethod(type).Invoke(jsonNode!.AsValue(), null);
                }
            }
            else if (jsonNode is JsonArray)
            {
                var jsonArray = jsonNode.AsArray();
                if (jsonArray.Count == 0)
                {
                    return null;
                }
                else
                {
                    Type elementType;
                    if (type.IsGenericType)
                    {
                        elementType = type.GenericTypeArguments[0];
                    }
                    else
                    {
                        if (type.IsArray)
                        {
                            elementType = type.GetElementType()!;
                        }
                        else
                        {
                            elementType = type;
                        }
                    }
                    var list = Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                    if (list == null)
                    {
                        return null;
                    }
                    foreach (var itemObj in jsonArray)
                    {
                        var obj = JsonToObject(itemObj, elementType);
                        if (obj != null)
                        {
                            ((IList)list).Add(obj);
                        }

                    }
                    if (!type.IsGenericType)
                    {
                        return ArrayList.Adapter((IList)list).ToArray(elementType);
                    }
                    return list;
                }
            }

            else if (jsonNode is JsonObject)
            {
                object? obj = null;
                var jObj = jsonNode.AsObject();
                var info = type!.GetConstructors().First().GetParameters();
                if (info.Any())
                {
                    var objs = new object?[info.Length];
                    foreach (var item in info)
                    {
                        if (item != null)
                        {
                            jObj.TryGetPropertyValue(item.Name!, out var node);
                            var v = JsonToObject(node, item.ParameterType);
                            if (v != null)
                            {
                                objs[item.Position] = v;
                            }
                            else
                            {
                                objs[item.Position] = null!;
                            }
                        }

                    }
                    obj = Activator.CreateInstance(type, objs);
                }
                else
                {
                    obj = Activator.CreateInstance(type);

                    foreach (var item in type.GetProperties())
                    {
                        jObj.TryGetPropertyValue(item.Name!, out var node);
                        var v = JsonToObject(node, item.PropertyType);
                        if (v != null && item.CanWrite)
                        {
                            item.SetValue(obj, v);
                        }
                    }
                }
                return obj;
            }
            return null;
        }


        /// <summary>
        /// Virtual hook that supplies no middleware by default; a subclass can return a
        /// RequestDelegate to provide one.
        /// </summary>
        public virtual RequestDelegate? GetMiddleware() { return null; }
        /// <summary>
        /// No fallback file by default; a subclass may override this to name one.
        /// </summary>
        public virtual string? FallbackFile { get => null; }



        /// <summary>
        /// Maps a declared response content type to the output branch that RequestHandlerAsync
        /// uses. Only application/json selects Json, each text/ type selects Text, and every other
        /// entry selects Binary. That includes JSON-like types such as application/ld+json, which
        /// therefore go through the byte[] or Stream out-parameter path. Keys use the default
        /// case-sensitive comparer, so Application/JSON is not found.
        /// </summary>
        private static readonly ReadOnlyDictionary<string, ReturnType> MimeTypes = new ReadOnlyDictionary<string, ReturnType>(
            new Dictionary<string, ReturnType>()
            {
                { "text/h323", ReturnType.Text },
                { "video/3gpp2", ReturnType.Binary },
                { "video/3gpp", ReturnType.Binary },
                { "audio/aac", ReturnType.Binary },
                { "application/octet-stream", ReturnType.Binary },
                { "application/msaccess", ReturnType.Binary },
                { "application/internet-property-stream", ReturnType.Binary },
                { "audio/vnd.dlna.adts", ReturnType.Binary },
                { "application/postscript", ReturnType.Binary },
                { "audio/x-aiff", ReturnType.Binary },
                { "audio/aiff", ReturnType.Binary },
                { "text/cache-manifest", ReturnType.Text },
                { "application/x-ms-application", ReturnType.Binary },
                { "image/x-jg", ReturnType.Binary },
                { "text/plain", ReturnType.Text },
                { "video/x-ms-asf", ReturnType.Binary },
                { "application/atom+xml", ReturnType.Binary },
                { "audio/basic", ReturnType.Binary },
                { "video/avi", ReturnType.Binary },
                { "application/olescript", ReturnType.Binary },
                { "application/x-bcpio", ReturnType.Binary },
                { "image/bmp", ReturnType.Binary },
                { "application/vnd.ms-cab-compressed", ReturnType.Binary },
                { "application/vnd.ms-office.calx", ReturnType.Binary },
                { "application/vnd.ms-pki.seccat", ReturnType.Binary },
                { "application/x-cdf", ReturnType.Binary },
                { "application/x-java-applet", ReturnType.Binary },
                { "application/x-msclip", ReturnType.Binary },
                { "image/x-cmx", ReturnType.Binary },
                { "image/cis-cod", ReturnType.Binary },
                { "application/x-cpio", ReturnType.Binary },
                { "application/x-mscardfile", ReturnType.Binary },
                { "application/pkix-crl", ReturnType.Binary },
                { "application/x-x509-ca-cert", ReturnType.Binary },
                { "application/x-csh", ReturnType.Binary },
                { "text/css", ReturnType.Text },
                { "text/xml", ReturnType.Text },
                { "application/x-msdownload", ReturnType.Binary },
                { "text/dlm", ReturnType.Text },
                { "application/vnd.ms-word.document.macroEnabled.12", ReturnType.Binary },
                { "application/vnd.openxmlformats-officedocument.wordprocessingml.document", ReturnType.Binary },
                { "application/msword", ReturnType.Binary },
                { "application/vnd.ms-word.template.macroEnabled.12", ReturnType.Binary },
                { "application/vnd.openxmlformats-officedocument.wordprocessingml.template", ReturnType.Binary },
                { "application/x-dvi", ReturnType.Binary },
                { "video/x-ms-dvr", ReturnType.Binary },
                { "drawing/x-dwf", ReturnType.Binary },
                { "application/x-director", ReturnType.Binary },
                { "application/vnd.ms-fontobject", ReturnType.Binary },
                { "text/x-setext", ReturnType.Text },
                { "application/envoy", ReturnType.Binary },
                { "application/vnd.fdf", ReturnType.Binary },
                { "application/fractals", ReturnType.Binary },
                { "x-world/x-vrml", ReturnType.Binary },
                { "video/x-flv", ReturnType.Binary },
                { "image/gif", ReturnType.Binary },
                { "model/gltf-binary", ReturnType.Binary },
                { "application/x-gtar", ReturnType.Binary },
                { "application/x-gzip", ReturnType.Binary },
                { "application/x-hdf", ReturnType.Binary },
                { "text/x-hdml", ReturnType.Text },
                { "application/x-oleobject", ReturnType.Binary },
                { "application/winhlp", ReturnType.Binary },
                { "application/mac-binhex40", ReturnType.Binary },
                { "application/hta", ReturnType.Binary },
                { "text/x-component", ReturnType.Text },
                { "text/html", ReturnType.Text },
                { "text/webviewhtml", ReturnType.Text },
                { "image/x-icon", ReturnType.Binary },
                { "text/calendar", ReturnType.Text },
                { "image/ief", ReturnType.Binary },
                { "application/x-iphone", ReturnType.Binary },
                { "application/x-internet-signup", ReturnType.Binary },
                { "video/x-ivf", ReturnType.Binary },
                { "application/java-archive", ReturnType.Binary },
                { "application/liquidmotion", ReturnType.Binary },
                { "image/pjpeg", ReturnType.Binary },
                { "image/jpeg", ReturnType.Binary },
                { "application/javascript", ReturnType.Binary },
                { "application/json", ReturnType.Json },
                { "application/ld+json", ReturnType.Binary },
                { "text/jscript", ReturnType.Text },
                { "application/x-latex", ReturnType.Binary },
                { "application/x-ms-reader", ReturnType.Binary },
                { "video/x-la-asf", ReturnType.Binary },
                { "audio/x-mpegurl", ReturnType.Binary },
                { "audio/mp4", ReturnType.Binary },
                { "application/x-troff-man", ReturnType.Binary },
                { "application/x-ms-manifest", ReturnType.Binary },
                { "application/x-msaccess", ReturnType.Binary },
                { "application/x-troff-me", ReturnType.Binary },
                { "audio/mid", ReturnType.Binary },
                { "application/x-smaf", ReturnType.Binary },
                { "application/x-msmoney", ReturnType.Binary },
                { "video/quicktime", ReturnType.Binary },
                { "video/x-sgi-movie", ReturnType.Binary },
                { "audio/mpeg", ReturnType.Binary },
                { "video/mp4", ReturnType.Binary },
                { "video/mpeg", ReturnType.Binary },
                { "application/vnd.ms-project", ReturnType.Binary },
                { "application/x-troff-ms", ReturnType.Binary },
                { "application/x-msmediaview", ReturnType.Binary },
                { "application/x-miva-compiled", ReturnType.Binary },
                { "application/x-netcdf", ReturnType.Binary },
                { "message/rfc822", ReturnType.Binary },
                { "application/oda", ReturnType.Binary },
                { "text/x-ms-odc", ReturnType.Text },
                { "application/oleobject", ReturnType.Binary },
                { "video/ogg", ReturnType.Binary },
                { "application/onenote", ReturnType.Binary },
                { "application/opensearchdescription+xml", ReturnType.Binary },
                { "font/otf", ReturnType.Binary },
                { "application/pkcs10", ReturnType.Binary },
                { "application/x-pkcs12", ReturnType.Binary },
                { "application/pkcs7-mime", ReturnType.Binary },
                { "application/x-pkcs7-certreqresp", ReturnType.Binary },
                { "application/pkcs7-signature", ReturnType.Binary },
                { "image/x-portable-bitmap", ReturnType.Binary },
                { "application/pdf", ReturnType.Binary },
                { "image/x-portable-graymap", ReturnType.Binary },
                { "application/vnd.ms-pki.pko", ReturnType.Binary },
                { "application/x-perfmon", ReturnType.Binary },
                { "image/png", ReturnType.Binary },
                { "image/x-portable-anymap", ReturnType.Binary },
                { "application/vnd.ms-powerpoint.template.macroEnabled.12", ReturnType.Binary },
                { "application/vnd.openxmlformats-officedocument.presentationml.template", ReturnType.Binary },
                { "application/vnd.ms-powerpoint.addin.macroEnabled.12", ReturnType.Binary },
                { "image/x-portable-pixmap", ReturnType.Binary },
                { "application/vnd.ms-powerpoint.slideshow.macroEnabled.12", ReturnType.Binary },
                { "application/vnd.openxmlformats-officedocument.presentationml.slideshow", ReturnType.Binary },
                { "application/vnd.ms-powerpoint", ReturnType.Binary },
                { "application/vnd.ms-powerpoint.presentation.macroEnabled.12", ReturnType.Binary },
                { "application/vnd.openxmlformats-officedocument.presentationml.presentation", ReturnType.Binary },
                { "application/pics-rules", ReturnType.Binary },
                { "application/x-mspublisher", ReturnType.Binary },
                { "application/x-quicktimeplayer", ReturnType.Binary },
                { "audio/x-pn-realaudio", ReturnType.Binary },
                { "image/x-cmu-raster", ReturnType.Binary },
                { "image/vnd.rn-realflash", ReturnType.Binary },
                { "image/x-rgb", ReturnType.Binary },
                { "application/vnd.rn-realmedia", ReturnType.Binary },
                { "audio/x-pn-realaudio-plugin", ReturnType.Binary },
                { "application/rtf", ReturnType.Binary },
                { "text/richtext", ReturnType.Text },
                { "application/x-msschedule", ReturnType.Binary },
                { "text/scriptlet", ReturnType.Text },
                { "application/set-payment-initiation", ReturnType.Binary },
                { "application/set-registration-initiation", ReturnType.Binary },
                { "text/sgml", ReturnType.Text },
                { "application/x-sh", ReturnType.Binary },
                { "application/x-shar", ReturnType.Binary },
                { "application/x-stuffit", ReturnType.Binary },
                { "application/vnd.ms-powerpoint.slide.macroEnabled.12", ReturnType.Binary },
                { "application/vnd.openxmlformats-officedocument.presentationml.slide", ReturnType.Binary },
                { "audio/x-smd", ReturnType.Binary },
                { "application/x-pkcs7-certificates", ReturnType.Binary },
                { "application/futuresplash", ReturnType.Binary },
                { "audio/ogg", ReturnType.Binary },
                { "application/x-wais-source", ReturnType.Binary },
                { "application/streamingmedia", ReturnType.Binary },
                { "application/vnd.ms-pki.certstore", ReturnType.Binary },
                { "application/vnd.ms-pki.stl", ReturnType.Binary },
                { "application/x-sv4cpio", ReturnType.Binary },
                { "application/x-sv4crc", ReturnType.Binary },
                { "image/svg+xml", ReturnType.Binary },
                { "application/x-shockwave-flash", ReturnType.Binary },
                { "application/x-tar", ReturnType.Binary },
                { "application/x-tcl", ReturnType.Binary },
                { "application/x-tex", ReturnType.Binary },
                { "application/x-texinfo", ReturnType.Binary },
                { "application/x-compressed", ReturnType.Binary },
                { "application/vnd.ms-officetheme", ReturnType.Binary },
                { "image/tiff", ReturnType.Binary },
                { "application/x-troff", ReturnType.Binary },
                { "application/x-msterminal", ReturnType.Binary },
                { "text/tab-separated-values", ReturnType.Text },
                { "video/vnd.dlna.mpeg-tts", ReturnType.Binary },
                { "text/iuls", ReturnType.Text },
                { "application/x-ustar", ReturnType.Binary },
                { "text/vbscript", ReturnType.Text },
                { "text/x-vcard", ReturnType.Text },
                { "application/vnd.ms-visio.viewer", ReturnType.Binary },
                { "application/x-ms-vsto", ReturnType.Binary },
                { "application/vnd.visio", ReturnType.Binary },
                { "application/wasm", ReturnType.Binary },
                { "audio/wav", ReturnType.Binary },
                { "audio/x-ms-wax", ReturnType.Binary },
                { "image/vnd.wap.wbmp", ReturnType.Binary },
                { "video/webm", ReturnType.Binary },
                { "video/x-ms-wm", ReturnType.Binary },
                { "audio/x-ms-wma", ReturnType.Binary },
                { "application/x-ms-wmd", ReturnType.Binary },
                { "application/x-msmetafile", ReturnType.Binary },
                { "text/vnd.wap.wml", ReturnType.Text },
                { "application/vnd.wap.wmlc", ReturnType.Binary },
                { "text/vnd.wap.wmlscript", ReturnType.Text },
                { "application/vnd.wap.wmlscriptc", ReturnType.Binary },
                { "video/x-ms-wmp", ReturnType.Binary },
                { "video/x-ms-wmv", ReturnType.Binary },
                { "video/x-ms-wmx", ReturnType.Binary },
                { "application/x-ms-wmz", ReturnType.Binary },
                { "font/x-woff", ReturnType.Binary },
                { "application/font-woff2", ReturnType.Binary },
                { "application/vnd.ms-works", ReturnType.Binary },
                { "application/x-mswrite", ReturnType.Binary },
                { "video/x-ms-wtv", ReturnType.Binary },
                { "video/x-ms-wvx", ReturnType.Binary },
                { "application/directx", ReturnType.Binary },
                { "application/xaml+xml", ReturnType.Binary },
                { "application/x-silverlight-app", ReturnType.Binary },
                { "application/x-ms-xbap", ReturnType.Binary },
                { "image/x-xbitmap", ReturnType.Binary },
                { "application/xhtml+xml", ReturnType.Binary },
                { "application/vnd.ms-excel.addin.macroEnabled.12", ReturnType.Binary },
                { "application/vnd.ms-excel", ReturnType.Binary },
                { "application/vnd.ms-excel.sheet.binary.macroEnabled.12", ReturnType.Binary },
                { "application/vnd.ms-excel.sheet.macroEnabled.12", ReturnType.Binary },
                { "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", ReturnType.Binary },
                { "application/vnd.ms-excel.template.macroEnabled.12", ReturnType.Binary },
                { "application/vnd.openxmlformats-officedocument.spreadsheetml.template", ReturnType.Binary },
                { "image/x-xpixmap", ReturnType.Binary },
                { "application/vnd.ms-xpsdocument", ReturnType.Binary },
                { "image/x-xwindowdump", ReturnType.Binary },
                { "application/x-compress", ReturnType.Binary },
                { "application/x-zip-compressed", ReturnType.Binary }
            }
        );
        /// <summary>
        /// Neutral English culture shared by routing and conversion. Path segments and controller
        /// names are lowercased with it, and values are formatted and parsed with it, so behaviour
        /// does not depend on the server's current culture. Being static, it is ready before any
        /// instance is built.
        /// </summary>
        private static readonly CultureInfo enCulture = new CultureInfo("en");


    }
}
