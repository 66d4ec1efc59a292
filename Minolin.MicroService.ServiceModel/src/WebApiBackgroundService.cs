/*
 * Hosts an HTTP API inside a .NET background service. ExecuteAsync builds an ASP.NET Core
 * application on HTTP.sys or Kestrel, adds CORS, static files and a single-page fallback, and then
 * runs it until the stopping token fires. Before the pipeline runs, CreateControllers finds types
 * marked with ControllerAttribute, creates one instance of each and indexes their WebApiAttribute
 * methods in a two-level dictionary keyed by base address and controller address. Requests that
 * reach the last middleware go to RequestHandlerAsync. It walks the path segments through that
 * dictionary, binds arguments with GetMappedParametersAsync, may validate a "token" header,
 * invokes the method by reflection and writes its IResult and out values. The MimeTypes table
 * decides whether a method's content type is handled as JSON, text or binary.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Minolin.Core;
using Minolin.MicroService.ServiceModel.Classes;
using Minolin.MicroService.ServiceModel.Controllers;
using Minolin.MicroService.ServiceModel.Enums;
using Minolin.MicroService.ServiceModel.Interfaces;
using Minolin.MicroService.ServiceModel.Records;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Minolin.MicroService.ServiceModel
{
    /// <summary>
    /// Owns the web application for the whole life of the hosted service. Each controller is
    /// created once and that one instance serves every request, so any state a controller keeps is
    /// shared between concurrent requests. Subclasses can change which types are scanned, react to
    /// discovered services, replace request handling and choose the fallback file through the
    /// virtual members.
    /// </summary>
    public class WebApiBackgroundService : BackgroundService
    {
        /// <summary>
        /// Passed to every controller constructor parameter of exactly type IServiceDiscovery. Also
        /// queried by indexer for the logger and user-manager entries.
        /// </summary>
        private readonly IServiceDiscovery prvDiscovery;

        /// <summary>
        /// Passed to controller constructor parameters of exactly type LoggerBase. When it is a
        /// LoggerClient, it is repointed each time a logger service is discovered.
        /// </summary>
        private readonly LoggerBase prvLoggerBase;

        /// <summary>
        /// The constructor rejects null. It selects the server (HTTP.sys or Kestrel), the endpoint,
        /// HTTPS, the discovery behaviour and whether requests need a token.
        /// </summary>
        private readonly IWebApiSettings prvSettings;

        /// <summary>
        /// Last resort for controller constructor parameters that no special case matches.
        /// Unregistered types resolve to null and are passed to the constructor as null.
        /// </summary>
        private readonly IServiceProvider prvServiceProvider;

        /// <summary>
        /// Null until ExecuteAsync calls Build. StopAsync reads it to decide whether to stop the
        /// application or fall back to the base service.
        /// </summary>
        private WebApplication prvWebApplication;

        /// <summary>
        /// Explicit list of candidate controller types, set only by the IRegisteredModels overload.
        /// While it is null, CollectControllerTypes scans the entry assembly instead.
        /// </summary>
        private IEnumerable<Type> prvRegisteredModels;

        /// <summary>
        /// Optional middleware set only by its constructor overload. It runs before the built-in
        /// handler and decides for itself whether to call next.
        /// </summary>
        private Func<HttpContext, RequestDelegate, Task> prvMiddleware;

        /// <summary>
        /// Fixed "en" culture used for every lowercasing, parse and format, so route keys and
        /// converted values do not depend on the machine's culture. For example, a Turkish culture
        /// would lowercase "ID" to a dotless "ıd" and break key matches.
        /// </summary>
        private static readonly CultureInfo EnCulture = new("en");

        /// <summary>
        /// Maps a content-type string to its ReturnType. A null string or one absent from MimeTypes
        /// yields ReturnType.None instead of throwing. The lookup is an exact, case-sensitive match
        /// on the whole string, so "application/json" gives Json, but "Application/JSON" or
        /// "application/json; charset=utf-8" gives None.
        /// </summary>
        public static ReturnType GetMimeType(string mimeType)
        {
            if (mimeType == null || !MimeTypes.ContainsKey(mimeType))
            {
                return ReturnType.None;
            }
            return MimeTypes[mimeType];
        }

        /// <summary>
        /// Overload with an explicit controller list. The chained constructor runs first, then the
        /// list is stored. registeredModels itself must not be null, but its RegisteredModels may
        /// be null, and then the entry assembly is scanned as if no list had been given.
        /// </summary>
        public WebApiBackgroundService(IServiceProvider serviceProvider, LoggerBase loggerBase, IServiceDiscovery discovery, IWebApiSettings webApiSettings, IRegisteredModels registeredModels)
            : this(serviceProvider, loggerBase, discovery, webApiSettings)
        {
            this.prvRegisteredModels = registeredModels.RegisteredModels;
        }
        /// <summary>
        /// Overload that installs custom middleware. With this overload, controllers always come
        /// from the entry-assembly scan, because prvRegisteredModels stays null.
        /// </summary>
        public WebApiBackgroundService(IServiceProvider serviceProvider, LoggerBase loggerBase, IServiceDiscovery discovery, IWebApiSettings webApiSettings, Func<HttpContext, RequestDelegate, Task> middleware)
            : this(serviceProvider, loggerBase, discovery, webApiSettings)
        {
            this.prvMiddleware = middleware;
        }
        /// <summary>
        /// Routing table. The outer key is the lowercased BaseURLAttribute name of the controller's
        /// assembly, or "" when the assembly has none. The inner key is the lowercased
        /// ControllerAttribute name, and the value holds the method map and the shared instance.
        /// CreateControllers fills it before the application runs, and requests only read it
        /// afterwards.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, ApiInfo>> prvDictionary = [];
        private readonly Dictionary<MethodInfo, ParameterInfo[]> prvMethodParameters = [];
        /// <summary>
        /// Case-insensitive property matching lets a POST or PUT body such as {"name":"x"} bind to
        /// a property called Name when the first bound parameter is deserialized.
        /// </summary>
        private readonly JsonSerializerOptions prvJsonSerializerOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        /// <summary>
        /// Shared by both public overloads, which chain to it before setting their own field.
        /// </summary>
        public WebApiBackgroundService(IServiceProvider serviceProvider, LoggerBase loggerBase, IServiceDiscovery discovery, IWebApiSettings webApiSettings)
        {
            // Registers the code-page encodings for the whole process, so Encoding.GetEncoding can
            // return legacy code pages that .NET Core does not include by default.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            this.prvServiceProvider = serviceProvider;
            this.prvSettings = webApiSettings ?? throw new ArgumentNullException(nameof(webApiSettings));
            this.prvLoggerBase = loggerBase;
            this.prvDiscovery = discovery;
        }
        /// <summary>
        /// Before ExecuteAsync has built the application, this defers to
        /// BackgroundService.StopAsync, which cancels the stopping token. Afterwards it stops the
        /// web application directly, and base.StopAsync is not called in that branch.
        /// </summary>
        public override Task StopAsync(CancellationToken cancellationToken)
        {
            if(prvWebApplication == null)
            {
                return base.StopAsync(cancellationToken);
            }
            else
            {
                return prvWebApplication.StopAsync(cancellationToken);
            }
        }
        /// <summary>
        /// Order matters: the host is configured, then built, then the middleware and controllers
        /// are added, then discovery starts, and only then does RunAsync block. RunAsync holds this
        /// task open until the stopping token is cancelled or the application stops.
        /// </summary>
        protected async override Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // The content root is the application's base directory and the web root is its
            // "httpdocs" subfolder. AppDomain.BaseDirectory normally ends with a directory
            // separator, so plain concatenation gives "<base>/httpdocs".
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions()
            {
                ContentRootPath = AppDomain.CurrentDomain.BaseDirectory,
                WebRootPath = AppDomain.CurrentDomain.BaseDirectory + "httpdocs",
            });

            // HTTP.sys is used only when requested and the process runs on Windows. On any other
            // OS the setting is ignored and the Kestrel branch runs, so IPAddress and ApiPort must
            // then be valid as well.
            if (prvSettings.UseHttpSys && RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                builder.WebHost.UseHttpSys();

                // Only the HTTP.sys branch reads Url, and it must be non-empty. The Kestrel branch
                // ignores Url and binds by address and port instead.
                if (string.IsNullOrEmpty(prvSettings.Url))
                {
                    throw new InvalidOperationException("The url must have valid value.");
                }

                builder.WebHost.UseUrls(prvSettings.Url);
            }
            else
            {
                prvLoggerBase.AddLog("Configure Kestrel");
                // Kestrel runs this callback when it resolves its options, not here. A missing
                // IPAddress therefore throws during build or startup rather than at this line.
                builder.WebHost.ConfigureKestrel(options =>
                {
                    if (prvSettings.IPAddress == null)
                    {
                        throw new InvalidOperationException("The ip must have valid value.");
                    }

                    // Binds exactly one endpoint. ApiPort is cast to int, so it must fit the 0 to
                    // 65535 range that IPEndPoint accepts, or IPEndPoint throws.
                    options.Listen(new IPEndPoint(prvSettings.IPAddress, (int)prvSettings.ApiPort), listenOptions =>
                    {
                        prvLoggerBase.AddLog($"Listening on IP:{prvSettings.IPAddress} Port:{prvSettings.ApiPort}");

                        // HTTPS is enabled only when UseHttps is set, and it then requires
                        // Certificate. Without UseHttps the endpoint serves plain HTTP.
                        if (prvSettings.UseHttps)
                        {
                            if (prvSettings.Certificate == null)
                            {
                                throw new InvalidOperationException("There is no certificate specified by user");
                            }
                            listenOptions.UseHttps(prvSettings.Certificate);
                        }
                    });
                });
            }

            // Despite its name, this policy allows every origin, method and header. UseCors below
            // applies it to all requests that pass through the pipeline.
            builder.Services.AddCors(options =>
            {
                options.AddPolicy("AllowSpecificOrigins", policy =>
                {
                    policy.AllowAnyOrigin()
                          .AllowAnyMethod()
                          .AllowAnyHeader();
                });
            });

            builder.Services.AddRazorPages();
            // Services are fixed once Build runs. From here on, the order of the Use calls defines
            // the request pipeline.
            prvWebApplication = builder.Build();
            // WebSocket support is enabled ahead of everything else, so later middleware and
            // controllers can accept WebSocket upgrade requests.
            prvWebApplication.UseWebSockets();
            prvWebApplication.UseCors("AllowSpecificOrigins");
            // Serves the Blazor WebAssembly framework files from the web root.
            prvWebApplication.UseBlazorFrameworkFiles();

            // Controllers are created before the pipeline starts, so prvDictionary is complete
            // when the first request arrives. A controller without a usable constructor throws
            // here and ends ExecuteAsync.
            CreateControllers(prvServiceProvider);
            // Rewrites a request for a directory to that directory's default document, such as
            // index.html. It must run before UseStaticFiles so the rewritten path gets served.
            prvWebApplication.UseDefaultFiles();
            FileExtensionContentTypeProvider provider = new FileExtensionContentTypeProvider();
            provider.Mappings.Add(".blat", "application/octet-stream");
            provider.Mappings.Add(".dll", "application/octet-stream");
            provider.Mappings.Add(".dat", "application/octet-stream");
            // With ServeUnknownFileTypes, files whose extension has no mapping are still served
            // from the web root instead of being skipped.
            prvWebApplication.UseStaticFiles(new StaticFileOptions { ServeUnknownFileTypes = true, ContentTypeProvider = provider });
            // The fallback endpoint answers requests that match no other endpoint with a file from
            // the web root: FallbackFile when a subclass sets it, otherwise "/index.html".
            // Endpoints run at the end of the WebApplication pipeline, so this file is served only
            // when the middleware below passes the request on through next.
            prvWebApplication.MapFallbackToFile(FallbackFile??"/index.html");

            // Custom middleware is registered ahead of the API handler, so it sees every request
            // first.
            if (prvMiddleware != null)
            {
                prvWebApplication.Use(prvMiddleware);
            }
            // Last middleware in the pipeline. A non-null GetMiddleware delegate takes the request
            // instead of the API router. That delegate receives no next, so for that request the
            // API and the fallback file are never reached.
            prvWebApplication.Use(async (context, next) =>
            {
                context.Request.SetRequestCulture(EnCulture);
                // Read on every request, so an override can switch handling at runtime.
                var custom = GetMiddleware();
                if (custom == null)
                {
                    await RequestHandlerAsync(context, next);
                }
                else
                {
                    await custom(context);
                }
            });

            if (prvSettings.UseListening)
            {
                prvDiscovery.StartListening();
            }

            // The handler is subscribed before RefreshAsync, so services found during the refresh
            // already reach PrvDiscovery_ServiceDiscovered.
            if (prvSettings.UseRefresh)
            {
                prvDiscovery.ServiceDiscovered += PrvDiscovery_ServiceDiscovered;
                await prvDiscovery.RefreshAsync(2000);
            }

            prvLoggerBase.AddLog("starting WebApi");
            // The RunAsync overload that takes a CancellationToken runs until that token is
            // cancelled or the application is stopped. Its completion ends ExecuteAsync.
            await prvWebApplication.RunAsync(stoppingToken);
        }

        /// <summary>
        /// Hook for subclasses, empty by default. It is called for every discovered service except
        /// a logger that is picked up by a LoggerClient.
        /// </summary>
        protected virtual void OnServiceDiscovered(ServiceDiscoverEventArgs arg)
        { }

        #region privates
        /// <summary>
        /// When a logger service is found and the current logger is a LoggerClient, the client is
        /// reconfigured to the logger's URL. Every other case, including a logger found while a
        /// different LoggerBase is in use, goes to OnServiceDiscovered.
        /// </summary>
        private void PrvDiscovery_ServiceDiscovered(object sender, ServiceDiscoverEventArgs e)
        {
            if(e.ServiceID == Services.Logger && prvLoggerBase is Logger.LoggerClient loggerClient)
            {
                // Takes the URL from the discovery indexer, that is from the discovery's current
                // entry, not from the event arguments.
                loggerClient.SetConfiguration(prvDiscovery[Services.Logger].Url);
            }
            else
            {
                OnServiceDiscovered(e);
            }
        }
        /// <summary>
        /// Returns the types that CreateControllers filters by ControllerAttribute. When
        /// prvRegisteredModels already is a List&lt;Type&gt;, that same list object is returned,
        /// and the two built-in controllers that CreateControllers adds go into it.
        /// </summary>
        protected virtual List<Type> CollectControllerTypes()
        {
            List<Type> assemblies;
            if (prvRegisteredModels == null)
            {
                // Throws when the process has no managed entry assembly. Assembly.GetTypes throws
                // ReflectionTypeLoadException if any type in the assembly fails to load.
                Assembly caller = Assembly.GetEntryAssembly() ?? throw new InvalidOperationException("Cannot get entry assembly");
                assemblies = caller.GetTypes().ToList();
            }
            else
            {
                assemblies = prvRegisteredModels is List<Type> list ? list : prvRegisteredModels.ToList();
            }
            return assemblies;
        }

        /// <summary>
        /// Builds prvDictionary. It filters the candidate types, derives both address levels,
        /// creates each controller through the constructor-matching rules below, and indexes its
        /// WebApi methods. It must run before the first request, because RequestHandlerAsync only
        /// reads the table.
        /// </summary>
        private void CreateControllers(IServiceProvider serviceProvider)
        {

            List<Type> assemblies = CollectControllerTypes();
            // ConfigController and WebController are always appended. If the candidate list
            // already contains one of them, it is processed twice, and the second insert under the
            // same address throws ArgumentException.
            assemblies.Add(typeof(ConfigController));
            assemblies.Add(typeof(WebController));

            foreach (var att in assemblies.Select(n => new { Type = n, Att = n.GetCustomAttribute<ControllerAttribute>() }).Where(n => n.Att != null))
            {
                // The base address is read from the controller's assembly, so every controller in
                // one assembly shares it. For example, BaseURL "Api" with Controller "Users" is
                // reached at /api/users/....
                BaseURLAttribute baseServiceAttribute = att.Type.Assembly.GetCustomAttribute<BaseURLAttribute>();

                string baseAddress = baseServiceAttribute?.Name.ToLower(EnCulture) ?? string.Empty;
                string controllerAddress = att.Att.Name.ToLower(EnCulture);
                object instance = null;
                // Walks the public constructors. A parameterless one is invoked at once and ends
                // the search. Any other constructor gets its arguments from the type checks below
                // and is then invoked.
                ConstructorInfo[] ci = att.Type.GetConstructors();
                foreach (ConstructorInfo item in ci)
                {
                    var pars = item.GetParameters();
                    if (pars.Length == 0)
                    {
                        instance = item.Invoke(null);
                        break;
                    }
                    else
                    {
                        bool success = true;
                        object[] objects = new object[pars.Length];
                        for (int i = 0; i < pars.Length; i++)
                        {
                            // Arguments are matched in this order: exactly IServiceDiscovery, then
                            // exactly LoggerBase, then any type this service can be assigned to
                            // (its own class, BackgroundService, IHostedService or even object),
                            // then IStringLocalizer, then the DI container.
                            if (pars[i].ParameterType == typeof(IServiceDiscovery))
                            {
                                objects[i] = prvDiscovery;
                            }
                            else if (pars[i].ParameterType == typeof(LoggerBase))
                            {
                                objects[i] = prvLoggerBase;
                            }
                            else if (pars[i].ParameterType.IsAssignableFrom(GetType()))
                            {
                                objects[i] = this;
                            }
                            else if (pars[i].ParameterType == typeof(IStringLocalizer))
                            {
                                // Each controller gets its own localizer, created from the
                                // controller's type.
                                objects[i] = StringLocalizer.Create(att.Type, null);
                            }
                            else
                            {
                                // Types the container does not know resolve to null, and the
                                // constructor receives null for them.
                                objects[i] = serviceProvider.GetService(pars[i].ParameterType);
                            }
                        }

                        if (success)
                        {
                            instance = item.Invoke(objects);
                        }
                    }
                }

                // Thrown when no constructor could be invoked, for example when the type declares
                // no public constructor.
                if (instance == null)
                {
                    throw new InvalidOperationException($"No suitable constructor found for controller '{att.Type.FullName}'");
                }
                // The first controller under a base address creates the inner map. Later ones add
                // to it, and a second controller with the same lowercased name under the same base
                // address throws ArgumentException.
                if (prvDictionary.TryGetValue(baseAddress, out Dictionary<string, ApiInfo> value))
                {
                    // Public methods, including inherited ones, that carry WebApiAttribute are
                    // keyed by GetKey(EnCulture), and two methods with the same key make
                    // ToDictionary throw. The request router looks keys up as "<verb>-<segment>",
                    // for example "get-list", and, when no method segment is given, as the first
                    // key containing "M-<verb>".
                    value.Add(controllerAddress,
                        new ApiInfo(att.Type.GetMethods()
                        .Select(n => new { MI = n, Att = n.GetCustomAttribute<WebApiAttribute>(), HeaderAtt = n.GetCustomAttributes<HeaderAttribute>() })
                        .Where(n => n.Att != null)
                        .ToDictionary(n => n.Att.GetKey(EnCulture), m => new ApiMethodInfo(m.MI, m.Att, m.MI.GetParameters(), m.HeaderAtt)), instance));
                }
                else
                {
                    // Same method indexing as above, for the first controller found under this
                    // base address.
                    Dictionary<string, ApiInfo> dic = new Dictionary<string, ApiInfo>()
                        {
                            {controllerAddress, new ApiInfo(att.Type.GetMethods()
                                .Select(n => new { MI = n, Att = n.GetCustomAttribute<WebApiAttribute>(), HeaderAtt = n.GetCustomAttributes<HeaderAttribute>() })
                                .Where(n => n.Att != null)
                                .ToDictionary(n => n.Att.GetKey(EnCulture), m => new ApiMethodInfo(m.MI, m.Att, m.MI.GetParameters(), m.HeaderAtt)), instance) }
                        };
                    prvDictionary.Add(baseAddress, dic);
                }
            }
        }
        /// <summary>
        /// Routes a request along the path [base]/[controller]/[method]. For GET /api/users/list,
        /// "api" selects the base map, "users" selects the controller and the key "get-list"
        /// selects the method. Arguments are bound, the token is checked, the method is invoked and
        /// its result is written. When the base address or the controller does not match, next is
        /// called and nothing more is written.
        /// </summary>
        private async Task RequestHandlerAsync(HttpContext context, RequestDelegate next)
        {
            // A request without a path is passed on unchanged, so static files and the fallback
            // can still handle it.
            if (!context.Request.Path.HasValue)
            {
                await next(context);
                return;
            }

            // Splits the path and drops empty segments, so "/api//users/list/" becomes
            // ["api","users","list"]. Repeated or trailing slashes therefore do not change
            // routing.
            List<string> pathValues = context.Request.Path.Value.Split("/").Select(n => n).ToList();
            pathValues.RemoveBy(n => string.IsNullOrEmpty(n));
            Dictionary<string, ApiInfo> baseUrl = null;
            // The first segment is matched case-insensitively, by lowercasing both sides, against
            // the base addresses, and it is consumed only on a match.
            if (pathValues.Count > 0 && prvDictionary.ContainsKey(pathValues.First().ToLower(EnCulture)))
            {
                baseUrl = prvDictionary[pathValues.First().ToLower(EnCulture)];
                pathValues.RemoveAt(0);
            }
            else
            {
                // With no matching base address, controllers whose assembly has no BaseURL (key
                // "") take the request, and the first segment is then read as the controller name.
                // For example, /users/list reaches controller "users" under "".
                if (prvDictionary.ContainsKey(""))
                {
                    baseUrl = prvDictionary[""];
                }
                else
                {
                    // No base map applies, so after next returns, baseUrl stays null and the
                    // handler writes nothing.
                    await next(context);
                }
            }

            if (baseUrl != null)
            {
                ApiInfo controller = null;

                // The next segment names the controller. When the path ends after the base
                // address, the controller registered with an empty name is used, if there is one.
                if (pathValues.Count > 0)
                {
                    if (baseUrl.ContainsKey(pathValues.First().ToLower(EnCulture)))
                    {
                        controller = baseUrl[pathValues.First().ToLower(EnCulture)];
                        pathValues.RemoveAt(0);
                    }
                    else
                    {
                        // An unknown controller falls through to the static-file and fallback
                        // handling, and controller stays null, so nothing further is written.
                        await next(context);
                    }
                }
                else
                {
                    if (baseUrl.ContainsKey(""))
                    {
                        controller = baseUrl[""];
                    }
                    else
                    {
                        await next(context);
                    }
                }

                if (controller != null)
                {
                    ApiMethodInfo method = null;
                    // The method key joins the lowercased verb and the next segment, as in
                    // "post-save". Any segments after it are ignored, so /api/users/list/extra
                    // resolves like /api/users/list. With no method segment, the first key
                    // containing "M-<verb>" is taken, compared case-sensitively.
                    if (pathValues.Count > 0)
                    {
                        string key = $"{context.Request.Method.ToLower(EnCulture)}-{pathValues.First().ToLower(EnCulture)}";
                        if (controller.Methods.ContainsKey(key))
                        {
                            method = controller.Methods[key];
                        }
                        else
                        {
                            // An unknown method name answers 404 without calling next, so the
                            // fallback page is not served for it.
                            context.Response.StatusCode = 404;
                        }
                    }
                    else method = controller.Methods.Where(n => n.Key.Contains($"M-{context.Request.Method.ToLower(EnCulture)}")).First().Value;

                    if (method != null)
                    {
                        // The attribute's verb must also equal the request verb, compared
                        // lowercased. A mismatch answers 404.
                        if (method.ApiAttribute == null || method.ApiAttribute.Method.ToLower(EnCulture) != context.Request.Method.ToLower(EnCulture))
                        {
                            context.Response.StatusCode = 404;
                        }
                        else
                        {
                            ServiceInfo userService = null;
                            // With authentication on, the user-manager service must already have
                            // been discovered. If it has not, every API call answers 404 and logs
                            // the reason.
                            if (prvSettings.UseAuthentication)
                            {
                                userService = prvDiscovery[Services.UserManager];
                            }
                            if (prvSettings.UseAuthentication && userService == null)
                            {
                                context.Response.StatusCode = 404;
                                prvLoggerBase.AddLog("The user service not found.");
                            }
                            else
                            {
                                // The method's declared ContentType must be an exact key in
                                // MimeTypes, because the indexer throws KeyNotFoundException
                                // otherwise. The response Content-Type header is set before the
                                // method runs.
                                ReturnType rt = MimeTypes[method.ApiAttribute.ContentType];
                                context.Response.ContentType = method.ApiAttribute.ContentType;

                                // Three handling paths: Json, Text, and everything else (Binary
                                // and None) in the default branch.
                                switch (rt)
                                {
                                    case ReturnType.Json:
                                        // A JSON method must not declare byte[], Stream, string or
                                        // StringBuilder as its return type. Such a declaration
                                        // throws on each call to it.
                                        if (method.MethodInfo.ReturnType == typeof(byte[]) || method.MethodInfo.ReturnType == typeof(Stream) || method.MethodInfo.ReturnType == typeof(string) || method.MethodInfo.ReturnType == typeof(StringBuilder))
                                        {
                                            throw new InvalidOperationException("The return type and contentType mismatch");
                                        }
                                        {
                                            // The binding status is 200, 400 for unconvertible or
                                            // missing body input, or 401 for a missing token under
                                            // authentication. Any status other than 200 is copied
                                            // to the response at the end of this branch.
                                            var m = await GetMappedParametersAsync(context.Request, method);
                                            int status = m.Status;
                                            var values = m.Values;
                                            if (status == 200)
                                            {
                                                UserInfo userInfo = null;
                                                bool isSuccess = true;
                                                // GetMappedParametersAsync already answered 401 when
                                                // authentication is on and the header is missing, so
                                                // here the header is present whenever authentication
                                                // is on.
                                                if (prvSettings.UseAuthentication && context.Request.Headers.ContainsKey("token"))
                                                {
                                                    // A validation status other than 200 counts as
                                                    // rejection. The error response is written, and the
                                                    // controller method is not invoked.
                                                    var r = userService.ValidateToken((string)context.Request.Headers["token"], out userInfo);
                                                    isSuccess = r.StatusCode == 200;
                                                    if (!isSuccess)
                                                    {
                                                        await context.Response.WriteTokenErrorAsync(r);
                                                    }
                                                    else if (values != null && values.Length > 0)
                                                    {
                                                        // With authentication on, binding leaves slot 0
                                                        // empty, so the validated UserInfo fills the first
                                                        // argument.
                                                        values[0] = userInfo;
                                                    }
                                                }

                                                if (isSuccess)
                                                {
                                                    // The controller instance is shared, so calls may
                                                    // run at the same time. MethodInfo.Invoke writes out
                                                    // and ref results back into the values array, which
                                                    // the out-parameter output below reads.
                                                    var r = method.MethodInfo.Invoke(controller.Instance, values);
                                                    if (r != null)
                                                    {
                                                        // The method must return IResult or Task<IResult>. A
                                                        // Task is awaited as Task<IResult>, and any other
                                                        // result is cast to IResult. The IResult writes
                                                        // first, and out values are appended to the same
                                                        // body.
                                                        if (r is Task task)
                                                        {
                                                            var res = await (Task<IResult>)r;
                                                            await res.ExecuteAsync(context);
                                                        }
                                                        else
                                                        {
                                                            await ((IResult)r).ExecuteAsync(context);
                                                        }

                                                        // Out values are written only when the IResult left
                                                        // a 2xx or 3xx status. An error status from the
                                                        // IResult suppresses them.
                                                        if (context.Response.StatusCode >= 200 && context.Response.StatusCode <= 399)
                                                        {
                                                            // Out parameters are identified by IsOut, and their
                                                            // values sit in the values array after Invoke.
                                                            var parameters = method.ParameterInfos.Where(n => n.IsOut).ToArray();
                                                            if (parameters != null && parameters.Length > 0 && values != null)
                                                            {
                                                                // WrapInBody gathers all out values into one JSON
                                                                // object keyed by parameter name.
                                                                if (method.ApiAttribute.WrapInBody)
                                                                {
                                                                    int outSubIndex = 0;
                                                                    // Out parameters are taken to be the trailing
                                                                    // parameters. With four parameters, two of them out,
                                                                    // the values read are values[2] and values[3].
                                                                    outSubIndex = values.Length - parameters.Length;
                                                                    var dic = new Dictionary<string, object>();
                                                                    for (int i = 0; i < parameters.Length; i++)
                                                                    {
                                                                        var p = parameters[i];

                                                                        var value = values[outSubIndex + i];
                                                                        // Out values that are null are left out of the JSON
                                                                        // object entirely rather than written as null.
                                                                        if (value != null)
                                                                        {
                                                                            if (p.ParameterType.IsPrimitive)
                                                                            {
                                                                                if (value != null)
                                                                                {
                                                                                    dic.Add(p.Name, ((IFormattable)value).ToString(null, EnCulture));
                                                                                }

                                                                            }
                                                                            else if (p.ParameterType == typeof(DateTime))
                                                                            {
                                                                                DateTime dt = (DateTime)value;
                                                                                dic.Add(p.Name, dt.ToString("yyyy/MM/dd HH:mm:ss", EnCulture));
                                                                            }
                                                                            else
                                                                            {
                                                                                dic.Add(p.Name, value);
                                                                            }
                                                                        }
                                                                    }
                                                                    // Serialized after the IResult's own output, into
                                                                    // the same response body.
                                                                    await context.Response.WriteAsJsonAsync(dic);
                                                                }
                                                                else
                                                                {
                                                                    // Without WrapInBody only one out parameter is
                                                                    // allowed. Its value is the last argument slot, and
                                                                    // a null value writes nothing. More than one throws,
                                                                    // after the IResult has already written.
                                                                    if (parameters.Length == 1)
                                                                    {
                                                                        var value = values.Last();
                                                                        if (value != null)
                                                                        {
                                                                            if (parameters[0].ParameterType.IsClass)
                                                                            {
                                                                                await context.Response.WriteAsJsonAsync(value);
                                                                            }
                                                                            else if (parameters[0].ParameterType == typeof(DateTime))
                                                                            {
                                                                                DateTime dt = (DateTime)value;
                                                                                await context.Response.Body.WriteAsync(Encoding.UTF8.GetBytes(dt.ToString("yyyy/MM/dd HH:mm:ss", EnCulture)));
                                                                            }
                                                                            else
                                                                            {
                                                                                await context.Response.Body.WriteAsync(Encoding.UTF8.GetBytes(((IFormattable)value).ToString(null, EnCulture)));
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
                                                }
                                            }
                                            else
                                            {
                                                // Binding failures such as 400 or 401 become the
                                                // response status, and the method is not invoked.
                                                context.Response.StatusCode = status;
                                            }
                                        }
                                        break;
                                    // The text path binds arguments the same way as the JSON path
                                    // but delegates the token check to AuthorizeAsync.
                                    case ReturnType.Text:
                                        {
                                            var m = await GetMappedParametersAsync(context.Request, method);
                                            int status = m.Status;
                                            var values = m.Values;
                                            // When AuthorizeAsync fails, it has already written
                                            // the token error. The else-if below applies only to
                                            // binding failures, so it does not overwrite that
                                            // response.
                                            if (status == 200 && await AuthorizeAsync(context, userService, method, values))
                                            {
                                                var r = method.MethodInfo.Invoke(controller.Instance, values);
                                                if (r != null)
                                                {
                                                    if (r is Task task)
                                                    {
                                                        var res = await (Task<IResult>)r;
                                                        await res.ExecuteAsync(context);
                                                    }
                                                    else
                                                    {
                                                        await ((IResult)r).ExecuteAsync(context);
                                                    }

                                                    if (context.Response.StatusCode >= 200 && context.Response.StatusCode <= 399)
                                                    {
                                                        var parameters = method.ParameterInfos.Where(n => n.IsOut).ToArray();
                                                        // Only a single out parameter whose type is string
                                                        // or StringBuilder is supported here. Its ToString()
                                                        // is written after the IResult output, and a null
                                                        // value writes nothing.
                                                        if (parameters.Length > 0 && values != null && values.Length > 0)
                                                        {
                                                            if (parameters.Length == 1)
                                                            {
                                                                Type t = parameters[0].ParameterType;
                                                                // Out parameters have by-ref types, for example
                                                                // string&, so the element type is compared instead.
                                                                if (parameters[0].ParameterType.HasElementType)
                                                                {
                                                                    t = t.GetElementType();
                                                                }
                                                                if (t == typeof(StringBuilder) || t == typeof(string))
                                                                {
                                                                    await context.Response.WriteAsync(values.Last()?.ToString());
                                                                }
                                                                else
                                                                {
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
                                            else if (status != 200)
                                            {
                                                context.Response.StatusCode = status;
                                            }
                                        }
                                        break;

                                    // Binary content types, and types that map to None, are
                                    // handled here with the same binding and token check as the
                                    // text path.
                                    default:
                                        {
                                            var m = await GetMappedParametersAsync(context.Request, method);
                                            int status = m.Status;
                                            var values = m.Values;
                                            if (status == 200 && await AuthorizeAsync(context, userService, method, values))
                                            {
                                                IResult result = null;
                                                var r = method.MethodInfo.Invoke(controller.Instance, values);
                                                // A null synchronous return skips all output, out
                                                // values included.
                                                if (r is Task task)
                                                {
                                                    result = await (Task<IResult>)r;
                                                }
                                                else if (r != null)
                                                {
                                                    result = (IResult)r;
                                                }

                                                if (result != null)
                                                {
                                                    await result.ExecuteAsync(context);
                                                    if (context.Response.StatusCode >= 200 && context.Response.StatusCode <= 399)
                                                    {
                                                        var parameters = method.ParameterInfos.Where(n => n.IsOut).ToArray();
                                                        if (parameters.Length > 0 && values != null && values.Length > 0)
                                                        {
                                                            var value = values.Last();
                                                            if (parameters.Length == 1)
                                                            {
                                                                if (value != null)
                                                                {
                                                                    // Removes the by-ref wrapper from an out parameter,
                                                                    // so "out byte[] data" is compared as byte[].
                                                                    var t = parameters[0].ParameterType.IsByRef ? parameters[0].ParameterType.GetElementType() : parameters[0].ParameterType;

                                                                    // A byte[] out value is written to the body as-is,
                                                                    // after the IResult output.
                                                                    if (t == typeof(byte[]))
                                                                    {
                                                                        var b = value as byte[];
                                                                        if (b != null)
                                                                        {
                                                                            context.Response.Body.Write(b);
                                                                        }
                                                                    }
                                                                    else if (t == typeof(Stream))
                                                                    {
                                                                        var b = value as Stream;
                                                                        if (b != null)
                                                                        {
                                                                            // The buffer is sized from Stream.Length, which
                                                                            // requires a stream that supports seeking.
                                                                            byte[] buffer = new byte[b.Length];
                                                                            b.Read(buffer, 0, buffer.Length);
                                                                            context.Response.Body.Write(buffer);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Any out type other than byte[] or Stream throws
                                                                        // here, after the IResult has already written.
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
                                            else if (status != 200)
                                            {
                                                // Binding failures become the response status. A
                                                // failed token check has already written its own
                                                // response.
                                                context.Response.StatusCode = status;
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The method key was not found, so the request ends with 404.
                        context.Response.StatusCode = 404;
                    }
                }
            }
            await Task.CompletedTask;
        }
        /// <summary>
        /// Returns true when authentication is off or the token header is absent. Under
        /// authentication the absent case was already answered with 401 by
        /// GetMappedParametersAsync. Otherwise it validates the token: on rejection it writes the
        /// error and returns false; on success it may place the UserInfo in slot 0.
        /// </summary>
        private async Task<bool> AuthorizeAsync(HttpContext context, ServiceInfo userService, ApiMethodInfo method, object[] values)
        {
            if (!prvSettings.UseAuthentication || !context.Request.Headers.ContainsKey("token"))
            {
                return true;
            }
            // The header's string value is passed to ValidateToken. A status other than 200 counts
            // as rejection.
            var r = userService.ValidateToken((string)context.Request.Headers["token"], out UserInfo userInfo);
            if (r.StatusCode != 200)
            {
                await context.Response.WriteTokenErrorAsync(r);
                return false;
            }
            // Slot 0 is filled only when the first parameter can accept a UserInfo, for example
            // when it is typed UserInfo or object. values.Length equals the parameter count, so
            // ParameterInfos[0] exists whenever values is non-empty.
            if (values != null && values.Length > 0 && method.ParameterInfos[0].ParameterType.IsAssignableFrom(typeof(UserInfo)))
            {
                values[0] = userInfo;
            }
            return true;
        }
        /// <summary>
        /// Builds the argument array for a method and a status code: 200 with the arguments (or
        /// null when the method takes none), 400 for input that cannot be read or converted, or 401
        /// for a missing token under authentication. startIndex marks how many leading slots are
        /// left for the caller to fill.
        /// </summary>
        private async ValueTask<(int Status, object[] Values)> GetMappedParametersAsync(HttpRequest request, ApiMethodInfo methodInfo)
        {
            int startIndex = 0;
            // If any parameter, wherever it appears, is a UserInfo, slot 0 is left unbound for the
            // caller. For example, Get(UserInfo u, int id) binds only id, from the query.
            if (methodInfo.ParameterInfos.Any(n => n.ParameterType == typeof(UserInfo)))
            {
                startIndex = 1;
            }

            // With authentication on, a missing "token" header fails at once with 401, and slot 0
            // is reserved whatever the parameter types are.
            if (prvSettings.UseAuthentication)
            {
                if (!request.Headers.ContainsKey("token"))
                {
                    return (401, null);
                }
                else
                {
                    startIndex = 1;
                }
            }
            // A method without parameters is invoked with a null argument array.
            if (methodInfo.ParameterInfos.Length > 0)
            {
                object[] objs = new object[methodInfo.ParameterInfos.Length];
                // POST and PUT require a JSON content type, and anything else answers 400. The
                // whole body is deserialized into the single parameter at startIndex. Later
                // parameters are read from headers only when they carry HeaderAttribute, and
                // otherwise stay null.
                if (request.Method.Equals("post", StringComparison.OrdinalIgnoreCase) || request.Method.Equals("put", StringComparison.OrdinalIgnoreCase))
                {
                    if (request.HasJsonContentType())
                    {
                        // A body that parses to null, such as the literal null, answers 400.
                        JsonNode json = await request.ReadFromJsonAsync<JsonNode>();
                        if (json != null)
                        {
                            var p = methodInfo.ParameterInfos[startIndex];

                            objs[startIndex] = JsonSerializer.Deserialize(json, p.ParameterType, prvJsonSerializerOptions);

                            for (int i = startIndex + 1; i < methodInfo.ParameterInfos.Length; i++)
                            {
                                HeaderAttribute hh = methodInfo.ParameterInfos[i].GetCustomAttribute<HeaderAttribute>();
                                // The header name comes from the attribute, or falls back to the
                                // parameter name. The raw string is stored without conversion, and
                                // a missing header gives null.
                                objs[i] = hh == null ? null : request.Headers[hh.Name ?? methodInfo.ParameterInfos[i].Name].FirstOrDefault();
                            }
                        }
                        else
                        {
                            return (400, null);
                        }
                    }
                    else
                    {
                        return (400, null);
                    }
                }
                else
                {
                    // For every other verb, each parameter from startIndex on is taken in this
                    // order: HttpContext injection, the query string, a header marked with
                    // HeaderAttribute, and finally the declared default.
                    for (int i = startIndex; i < methodInfo.ParameterInfos.Length; i++)
                    {
                        ParameterInfo parameter = methodInfo.ParameterInfos[i];
                        if (parameter.ParameterType == typeof(HttpContext))
                        {
                            objs[i] = request.HttpContext;
                        }
                        else
                        {
                            // Looks up the query value by parameter name. ASP.NET Core query keys
                            // ignore case, and only the first of several values is used.
                            string? query = request.Query[parameter.Name].FirstOrDefault();
                            // An empty or whitespace-only query value counts as absent.
                            if (query == null || query.Trim() == string.Empty)
                            {
                                HeaderAttribute header = parameter.GetCustomAttribute<HeaderAttribute>();
                                if (header != null)
                                {
                                    // A header marked with HeaderAttribute is converted to the
                                    // parameter type. A failed conversion answers 400, and a
                                    // missing header reaches the converter as an empty string.
                                    if (!(request.Headers[header.Name ?? parameter.Name].ToString()).TryChangeTypeTo(parameter.ParameterType, EnCulture, out objs[i]))
                                    {
                                        return (400, null);
                                    }
                                }
                                else
                                {
                                    // When no default is declared, DefaultValue is DBNull. A value
                                    // type then gets its zero value, for example 0 for int, and a
                                    // reference type gets null.
                                    var def = parameter.DefaultValue;
                                    if (Convert.IsDBNull(parameter.DefaultValue))
                                    {
                                        if (parameter.ParameterType.IsValueType)
                                        {
                                            def = Activator.CreateInstance(parameter.ParameterType);
                                        }
                                        else
                                        {
                                            def = null;
                                        }
                                    }
                                    objs[i] = def;
                                    def = null;
                                }
                            }
                            else if (query.StartsWith('[') && query.EndsWith(']'))
                            {
                                // The bracket form is a list. For example, "?ids=[1,2,3]" strips
                                // the brackets and splits on commas into three elements. Elements
                                // are not trimmed, so "[1, 2]" passes " 2" to the converter, and
                                // "[]" yields one empty element, not an empty list.
                                var list = query.Substring(1, query.Length - 1 - 1).Split(',');

                                // A non-array IList parameter such as List<int> takes its element
                                // type from the first generic argument and is created through its
                                // parameterless constructor.
                                if (!parameter.ParameterType.IsArray && parameter.ParameterType.IsAssignableTo(typeof(IList)))
                                {
                                    Type elementType = parameter.ParameterType.GenericTypeArguments[0];
                                    var l = Activator.CreateInstance(parameter.ParameterType) as IList;
                                    for (int j = 0; j < list.Length; j++)
                                    {
                                        // A single element that cannot be converted fails the
                                        // whole request with 400.
                                        if ((list[j]).TryChangeTypeTo(elementType, EnCulture, out object o))
                                        {
                                            l.Add(o);
                                        }
                                        else
                                        {
                                            return (400, null);
                                        }
                                    }

                                    objs[i] = l;
                                }
                                else if (parameter.ParameterType.IsArray)
                                {
                                    // Array parameters get an array of exactly the element count,
                                    // filled by position.
                                    Type elementType = parameter.ParameterType.GetElementType();

                                    var l = Array.CreateInstance(elementType, list.Length);
                                    for (int j = 0; j < list.Length; j++)
                                    {
                                        if ((list[j]).TryChangeTypeTo(elementType, EnCulture, out object o))
                                        {
                                            l.SetValue(o, j);
                                        }
                                        else
                                        {
                                            return (400, null);
                                        }
                                    }

                                    objs[i] = l;
                                }
                                else
                                {
                                    // Bracket syntax on a parameter that is neither an array nor
                                    // an IList answers 400.
                                    return (400, null);
                                }
                            }
                            else
                            {
                                // A plain query value is converted to the parameter type. A failed
                                // conversion answers 400.
                                if (!query.TryChangeTypeTo(parameter.ParameterType, EnCulture, out objs[i]))
                                {
                                    return (400, null);
                                }
                            }
                        }
                    }
                }

                // Reserved slots below startIndex are still null here. The JSON branch or
                // AuthorizeAsync fills slot 0 after the token is validated.
                return (200, objs);
            }
            else
            {
                return (200, null);
            }
        }

        private object JsonToObject(JsonNode jsonNode, Type type)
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
                else if (type == typeof(DateTime))
                {
                    if (jsonNode == null)
                    {
                        return null;
                    }
                    return DateTime.Parse(jsonNode.AsValue().ToString(), EnCulture);
                }
                else
                {
                    return jsonNode.AsValue().GetType().GetMethod("GetValue").MakeGenericMethod(type).Invoke(jsonNode.AsValue(), null);
                }
            }
            else if (jsonNode is JsonArray)
            {
                JsonArray jArray = jsonNode.AsArray();
                if (jArray.Count == 0)
                {
                    return null;
                }

                Type tp;
                if (type.IsGenericType)
                {
                    tp = type.GenericTypeArguments[0];
                }
                else
                {
                    if (type.IsArray)
                    {
                        tp = type.GetElementType();
                    }
                    else
                    {
                        tp = type;
                    }
                }

                object list = Activator.CreateInstance(typeof(List<>).MakeGenericType(tp));
                if (list == null) return null;
                foreach (var item in jArray)
                {
                    object element = JsonToObject(item, tp);
                    if (element != null)
                    {
                        (list as IList).Add(element);
                    }
                }
                if (!type.IsGenericType)
                {
                    list = ArrayList.Adapter(list as IList).ToArray(tp);
                }
                return list;
            }
            else if (jsonNode is JsonObject)
            {
                object o = null;

                JsonObject jo = jsonNode.AsObject();

                var constructorParameters = type.GetConstructors().First().GetParameters();

                if (constructorParameters.Any())
                {
                    object[] objs = new object[constructorParameters.Length];
                    foreach (var p in constructorParameters)
                    {
                        if (p != null)
                        {
                            jo.TryGetPropertyValue(p.Name, out JsonNode wi);
                            object tempObject = JsonToObject(wi, p.ParameterType);
                            if (tempObject != null)
                            {
                                objs[p.Position] = tempObject;
                            }
                            else
                            {
                                objs[p.Position] = null;
                            }
                        }
                    }
                    o = Activator.CreateInstance(type, objs);
                }
                else
                {
                    o = Activator.CreateInstance(type);
                    foreach (PropertyInfo p in type.GetProperties())
                    {
                        jo.TryGetPropertyValue(p.Name, out JsonNode wi);
                        object tempObject = JsonToObject(wi, p.PropertyType);
                        if (tempObject != null && p.CanWrite)
                        {
                            p.SetValue(o, tempObject);
                        }
                    }
                }

                return o;
            }
            return null;
        }

        private static readonly ReadOnlyDictionary<string, ReturnType> MimeTypes = new(new Dictionary<string, ReturnType>()
        {
            {"text/h323", ReturnType.Text},
            {"video/3gpp2", ReturnType.Binary},
            {"video/3gpp", ReturnType.Binary},
            {"audio/aac", ReturnType.Binary},
            {"application/octet-stream",ReturnType.Binary},
            {"application/msaccess",ReturnType.Binary},
            {"application/internet-property-stream",ReturnType.Binary},
            {"audio/vnd.dlna.adts",ReturnType.Binary},
            {"application/postscript",ReturnType.Binary},
            {"audio/x-aiff",ReturnType.Binary},
            {"audio/aiff",ReturnType.Binary},
            {"text/cache-manifest",ReturnType.Text},
            {"application/x-ms-application",ReturnType.Binary},
            {"image/x-jg",ReturnType.Binary},
            {"text/plain",ReturnType.Text},
            {"video/x-ms-asf",ReturnType.Binary},
            {"application/atom+xml",ReturnType.Binary},
            {"audio/basic",ReturnType.Binary},
            {"video/avi",ReturnType.Binary},
            {"application/olescript",ReturnType.Binary},
            {"application/x-bcpio",ReturnType.Binary},
            {"image/bmp",ReturnType.Binary},
            {"application/vnd.ms-cab-compressed",ReturnType.Binary},
            {"application/vnd.ms-office.calx",ReturnType.Binary},
            {"application/vnd.ms-pki.seccat",ReturnType.Binary},
            {"application/x-cdf",ReturnType.Binary},
            {"application/x-java-applet",ReturnType.Binary},
            {"application/x-msclip",ReturnType.Binary},
            {"image/x-cmx",ReturnType.Binary},
            {"image/cis-cod",ReturnType.Binary},
            {"application/x-cpio",ReturnType.Binary},
            {"application/x-mscardfile",ReturnType.Binary},
            {"application/pkix-crl",ReturnType.Binary},
            {"application/x-x509-ca-cert",ReturnType.Binary},
            {"application/x-csh",ReturnType.Binary},
            {"text/css",ReturnType.Text},
            {"text/xml",ReturnType.Text},
            {"application/x-msdownload",ReturnType.Binary},
            {"text/dlm",ReturnType.Text},
            {"application/vnd.ms-word.document.macroEnabled.12",ReturnType.Binary},
            {"application/vnd.openxmlformats-officedocument.wordprocessingml.document",ReturnType.Binary},
            {"application/msword",ReturnType.Binary},
            {"application/vnd.ms-word.template.macroEnabled.12",ReturnType.Binary},
            {"application/vnd.openxmlformats-officedocument.wordprocessingml.template",ReturnType.Binary},
            {"application/x-dvi",ReturnType.Binary},
            {"video/x-ms-dvr",ReturnType.Binary},
            {"drawing/x-dwf",ReturnType.Binary},
            {"application/x-director",ReturnType.Binary},
            {"application/vnd.ms-fontobject",ReturnType.Binary},
            {"text/x-setext",ReturnType.Text},
            {"application/envoy",ReturnType.Binary},
            {"application/vnd.fdf",ReturnType.Binary},
            {"application/fractals",ReturnType.Binary},
            {"x-world/x-vrml",ReturnType.Binary},
            {"video/x-flv",ReturnType.Binary},
            {"image/gif",ReturnType.Binary},
            {"model/gltf-binary",ReturnType.Binary},
            {"application/x-gtar",ReturnType.Binary},
            {"application/x-gzip",ReturnType.Binary},
            {"application/x-hdf",ReturnType.Binary},
            {"text/x-hdml",ReturnType.Text},
            {"application/x-oleobject",ReturnType.Binary},
            {"application/winhlp",ReturnType.Binary},
            {"application/mac-binhex40",ReturnType.Binary},
            {"application/hta",ReturnType.Binary},
            {"text/x-component",ReturnType.Text},
            {"text/html",ReturnType.Text},
            {"text/webviewhtml",ReturnType.Text},
            {"image/x-icon",ReturnType.Binary},
            {"text/calendar",ReturnType.Text},
            {"image/ief",ReturnType.Binary},
            {"application/x-iphone",ReturnType.Binary},
            {"application/x-internet-signup",ReturnType.Binary},
            {"video/x-ivf",ReturnType.Binary},
            {"application/java-archive",ReturnType.Binary},
            {"application/liquidmotion",ReturnType.Binary},
            {"image/pjpeg",ReturnType.Binary},
            {"image/jpeg",ReturnType.Binary},
            {"application/javascript",ReturnType.Binary},
            {"application/json",ReturnType.Json},
            {"application/ld+json",ReturnType.Binary},
            {"text/jscript",ReturnType.Text},
            {"application/x-latex",ReturnType.Binary},
            {"application/x-ms-reader",ReturnType.Binary},
            {"video/x-la-asf",ReturnType.Binary},
            {"audio/x-mpegurl",ReturnType.Binary},
            {"audio/mp4",ReturnType.Binary},
            {"application/x-troff-man",ReturnType.Binary},
            {"application/x-ms-manifest",ReturnType.Binary},
            {"application/x-msaccess",ReturnType.Binary},
            {"application/x-troff-me",ReturnType.Binary},
            {"audio/mid",ReturnType.Binary},
            {"application/x-smaf",ReturnType.Binary},
            {"application/x-msmoney",ReturnType.Binary},
            {"video/quicktime",ReturnType.Binary},
            {"video/x-sgi-movie",ReturnType.Binary},
            {"audio/mpeg",ReturnType.Binary},
            {"video/mp4",ReturnType.Binary},
            {"video/mpeg",ReturnType.Binary},
            {"application/vnd.ms-project",ReturnType.Binary},
            {"application/x-troff-ms",ReturnType.Binary},
            {"application/x-msmediaview",ReturnType.Binary},
            {"application/x-miva-compiled",ReturnType.Binary},
            {"application/x-netcdf",ReturnType.Binary},
            {"message/rfc822",ReturnType.Binary},
            {"application/oda",ReturnType.Binary},
            {"text/x-ms-odc",ReturnType.Text},
            {"application/oleobject",ReturnType.Binary},
            {"video/ogg",ReturnType.Binary},
            {"application/onenote",ReturnType.Binary},
            {"application/opensearchdescription+xml",ReturnType.Binary},
            {"font/otf",ReturnType.Binary},
            {"application/pkcs10",ReturnType.Binary},
            {"application/x-pkcs12",ReturnType.Binary},
            {"application/pkcs7-mime",ReturnType.Binary},
            {"application/x-pkcs7-certreqresp",ReturnType.Binary},
            {"application/pkcs7-signature",ReturnType.Binary},
            {"image/x-portable-bitmap",ReturnType.Binary},
            {"application/pdf",ReturnType.Binary},
            {"image/x-portable-graymap",ReturnType.Binary},
            {"application/vnd.ms-pki.pko",ReturnType.Binary},
            {"application/x-perfmon",ReturnType.Binary},
            {"image/png",ReturnType.Binary},
            {"image/x-portable-anymap",ReturnType.Binary},
            {"application/vnd.ms-powerpoint.template.macroEnabled.12",ReturnType.Binary},
            {"application/vnd.openxmlformats-officedocument.presentationml.template",ReturnType.Binary},
            {"application/vnd.ms-powerpoint.addin.macroEnabled.12",ReturnType.Binary},
            {"image/x-portable-pixmap",ReturnType.Binary},
            {"application/vnd.ms-powerpoint.slideshow.macroEnabled.12",ReturnType.Binary},
            {"application/vnd.openxmlformats-officedocument.presentationml.slideshow",ReturnType.Binary},
            {"application/vnd.ms-powerpoint",ReturnType.Binary},
            {"application/vnd.ms-powerpoint.presentation.macroEnabled.12",ReturnType.Binary},
            {"application/vnd.openxmlformats-officedocument.presentationml.presentation",ReturnType.Binary},
            {"application/pics-rules",ReturnType.Binary},
            {"application/x-mspublisher",ReturnType.Binary},
            {"application/x-quicktimeplayer",ReturnType.Binary},
            {"audio/x-pn-realaudio",ReturnType.Binary},
            {"image/x-cmu-raster",ReturnType.Binary},
            {"image/vnd.rn-realflash",ReturnType.Binary},
            {"image/x-rgb",ReturnType.Binary},
            {"application/vnd.rn-realmedia",ReturnType.Binary},
            {"audio/x-pn-realaudio-plugin",ReturnType.Binary},
            {"application/rtf",ReturnType.Binary},
            {"text/richtext",ReturnType.Text},
            {"application/x-msschedule",ReturnType.Binary},
            {"text/scriptlet",ReturnType.Text},
            {"application/set-payment-initiation",ReturnType.Binary},
            {"application/set-registration-initiation",ReturnType.Binary},
            {"text/sgml",ReturnType.Text},
            {"application/x-sh",ReturnType.Binary},
            {"application/x-shar",ReturnType.Binary},
            {"application/x-stuffit",ReturnType.Binary},
            {"application/vnd.ms-powerpoint.slide.macroEnabled.12",ReturnType.Binary},
            {"application/vnd.openxmlformats-officedocument.presentationml.slide",ReturnType.Binary},
            {"audio/x-smd",ReturnType.Binary},
            {"application/x-pkcs7-certificates",ReturnType.Binary},
            {"application/futuresplash",ReturnType.Binary},
            {"audio/ogg",ReturnType.Binary},
            {"application/x-wais-source",ReturnType.Binary},
            {"application/streamingmedia",ReturnType.Binary},
            {"application/vnd.ms-pki.certstore",ReturnType.Binary},
            {"application/vnd.ms-pki.stl",ReturnType.Binary},
            {"application/x-sv4cpio",ReturnType.Binary},
            {"application/x-sv4crc",ReturnType.Binary},
            {"image/svg+xml",ReturnType.Binary},
            {"application/x-shockwave-flash",ReturnType.Binary},
            {"application/x-tar",ReturnType.Binary},
            {"application/x-tcl",ReturnType.Binary},
            {"application/x-tex",ReturnType.Binary},
            {"application/x-texinfo",ReturnType.Binary},
            {"application/x-compressed",ReturnType.Binary},
            {"application/vnd.ms-officetheme",ReturnType.Binary},
            {"image/tiff",ReturnType.Binary},
            {"application/x-troff",ReturnType.Binary},
            {"application/x-msterminal",ReturnType.Binary},
            {"text/tab-separated-values",ReturnType.Text},
            {"video/vnd.dlna.mpeg-tts",ReturnType.Binary},
            {"text/iuls",ReturnType.Text},
            {"application/x-ustar",ReturnType.Binary},
            {"text/vbscript",ReturnType.Text},
            {"text/x-vcard",ReturnType.Text},
            {"application/vnd.ms-visio.viewer",ReturnType.Binary},
            {"application/x-ms-vsto",ReturnType.Binary},
            {"application/vnd.visio",ReturnType.Binary},
            {"application/wasm",ReturnType.Binary},
            {"audio/wav",ReturnType.Binary},
            {"audio/x-ms-wax",ReturnType.Binary},
            {"image/vnd.wap.wbmp",ReturnType.Binary},
            {"video/webm",ReturnType.Binary},
            {"video/x-ms-wm",ReturnType.Binary},
            {"audio/x-ms-wma",ReturnType.Binary},
            {"application/x-ms-wmd",ReturnType.Binary},
            {"application/x-msmetafile",ReturnType.Binary},
            {"text/vnd.wap.wml",ReturnType.Text},
            {"application/vnd.wap.wmlc",ReturnType.Binary},
            {"text/vnd.wap.wmlscript",ReturnType.Text},
            {"application/vnd.wap.wmlscriptc",ReturnType.Binary},
            {"video/x-ms-wmp",ReturnType.Binary},
            {"video/x-ms-wmv",ReturnType.Binary},
            {"video/x-ms-wmx",ReturnType.Binary},
            {"application/x-ms-wmz",ReturnType.Binary},
            {"font/x-woff",ReturnType.Binary},
            {"application/font-woff2",ReturnType.Binary},
            {"application/vnd.ms-works",ReturnType.Binary},
            {"application/x-mswrite",ReturnType.Binary},
            {"video/x-ms-wtv",ReturnType.Binary},
            {"video/x-ms-wvx",ReturnType.Binary},
            {"application/directx",ReturnType.Binary},
            {"application/xaml+xml",ReturnType.Binary},
            {"application/x-silverlight-app",ReturnType.Binary},
            {"application/x-ms-xbap",ReturnType.Binary},
            {"image/x-xbitmap",ReturnType.Binary},
            {"application/xhtml+xml",ReturnType.Binary},
            {"application/vnd.ms-excel.addin.macroEnabled.12",ReturnType.Binary},
            {"application/vnd.ms-excel",ReturnType.Binary},
            {"application/vnd.ms-excel.sheet.binary.macroEnabled.12",ReturnType.Binary},
            {"application/vnd.ms-excel.sheet.macroEnabled.12",ReturnType.Binary},
            {"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",ReturnType.Binary},
            {"application/vnd.ms-excel.template.macroEnabled.12",ReturnType.Binary},
            {"application/vnd.openxmlformats-officedocument.spreadsheetml.template",ReturnType.Binary},
            {"image/x-xpixmap",ReturnType.Binary},
            {"application/vnd.ms-xpsdocument",ReturnType.Binary},
            {"image/x-xwindowdump",ReturnType.Binary},
            {"application/x-compress",ReturnType.Binary},
            {"application/x-zip-compressed",ReturnType.Binary},
        });

        #endregion
        /// <summary>
        /// Override to take every request that reaches the final middleware. A non-null delegate
        /// replaces API routing and the fallback file for that request. It is called once per
        /// request.
        /// </summary>
        public virtual RequestDelegate GetMiddleware() => null;

        /// <summary>
        /// Override to name the web-root file served for requests that nothing else handles. It is
        /// read once in ExecuteAsync, and null falls back to "/index.html".
        /// </summary>
        public virtual string FallbackFile => null;
    }
}
