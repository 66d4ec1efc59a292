/*
 * Wires a web API service into the .NET host. ConfigureWebApiService registers a hosted background
 * service on a service collection. ConfigureDefaultWebApiService instead sets up the web host's
 * server and registers WebApiService, which UseWebApiService later inserts into the request
 * pipeline. Both read appsettings.json from the application base directory when it exists, else
 * use WebApiSettings.CreateDefaultSettings. Both then add logger settings, the logger client and
 * discovery as singletons.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Net.Http.Headers;
using Minolin.Core;
using Minolin.MicroService.Logger;
using Minolin.MicroService.ServiceModel.Records;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Minolin.MicroService.ServiceModel;

public static class Extensions
{
	/// <summary>
	/// Callers prepend AppDomain.CurrentDomain.BaseDirectory, so the file is looked up relative to
	/// the application base directory rather than the working directory.
	/// </summary>
	static string GetAppSettingFileName()
	{
		return $"appsettings.json";
	}

	#region Configure Services

	public static IServiceCollection ConfigureDefaultLoggerSettings(this IServiceCollection serviceDescriptors) =>
		serviceDescriptors.AddSingleton<ILoggerClientSettings, LoggerClientSettings>();

	public static IServiceCollection ConfigureDefaultWebApiSettings(
		this IServiceCollection serviceDescriptors, IWebApiSettings? instance = null)
	{
		// With no instance, the container constructs WebApiSettings itself on first resolve. With
		// one, that exact object is returned to every consumer.
		if (instance == null)
		{
			serviceDescriptors.AddSingleton<IWebApiSettings, WebApiSettings>();
		}
		else
		{
			serviceDescriptors.AddSingleton<IWebApiSettings>(instance);
		}

		return serviceDescriptors;
	}

	public static IServiceCollection ConfigureDiscovery(this IServiceCollection serviceDescriptors)
		=> serviceDescriptors.AddSingleton<IServiceDiscovery, ServiceDiscovery>();

	public static IServiceCollection ConfigureLoggerClient(this IServiceCollection serviceDescriptors) =>
		serviceDescriptors.AddSingleton<LoggerBase, Logger.LoggerClient>();

	public static IServiceCollection ConfigureMiddleware(
		this IServiceCollection serviceDescriptors, Func<HttpContext, RequestDelegate, Task> func)
	{
		// The service is keyed by the delegate's runtime type, which for a lambda is
		// Func<HttpContext, RequestDelegate, Task>. Registering twice adds two descriptors, and a
		// single-service resolve returns the later one.
		serviceDescriptors.AddSingleton(func.GetType(), func);
		return serviceDescriptors;
	}

	public static IServiceCollection AddSingletonType<T>(this IServiceCollection serviceDescriptors) where T : class
	{
		return serviceDescriptors.AddSingleton<T>();
	}

	public static IServiceCollection ConfigureWebApiService<T>(this IServiceCollection serviceDescriptors,
		Action<WebApiSettings>? webApiConfig = null) where T : WebApiBackgroundService
	{
		string settingsFileName = AppDomain.CurrentDomain.BaseDirectory + GetAppSettingFileName();
		// Without a callback, settings are left for the container to build. With one, settings are
		// built here so the callback can change them before they are registered.
		if (webApiConfig == null)
		{
			if (!File.Exists(settingsFileName))
			{
				serviceDescriptors.ConfigureDefaultWebApiSettings(
					WebApiSettings.CreateDefaultSettings());
			}
			else
			{
				// Built on first resolve; the file is optional and reloaded on change.
				serviceDescriptors.AddSingleton<IConfiguration>(sp =>
					{
						ConfigurationBuilder builder = new();
						builder.AddJsonFile(settingsFileName, true, true);
						return builder.Build();
					})
					.ConfigureDefaultWebApiSettings();
			}
		}
		else
		{
			WebApiSettings settings;
			if (!File.Exists(settingsFileName))
			{
				settings = WebApiSettings.CreateDefaultSettings();
			}
			else
			{
				ConfigurationBuilder builder = new();
				builder.AddJsonFile(settingsFileName, true, true);
				IConfigurationRoot config = builder.Build();
				serviceDescriptors.AddSingleton<IConfiguration>(config);
				settings = new(config);
			}

			webApiConfig(settings);
			serviceDescriptors.ConfigureDefaultWebApiSettings(settings);
		}

		return serviceDescriptors
			.ConfigureDefaultLoggerSettings()
			.ConfigureLoggerClient()
			.ConfigureDiscovery()
			.AddHostedService<T>();
	}

	#endregion

	#region Configure WebApiService

	public static IWebHostBuilder ConfigureDefaultWebApiService(this IWebHostBuilder builder)
	{
		WebApiSettings settings;
		string settingsFileName = AppDomain.CurrentDomain.BaseDirectory + GetAppSettingFileName();
		if (!File.Exists(settingsFileName))
		{
			settings = WebApiSettings.CreateDefaultSettings();
			builder.ConfigureServices(services =>
				services.ConfigureDefaultWebApiSettings(settings));
		}
		else
		{
			ConfigurationBuilder configBuilder = new();
			configBuilder.AddJsonFile(settingsFileName, true, true);
			IConfigurationRoot config = configBuilder.Build();
			settings = new(config);

			builder.ConfigureServices(services => services
				.AddSingleton<IConfiguration>(sp => config)
				.ConfigureDefaultWebApiSettings(settings));
		}

		// Http.sys is used only when it is requested and the OS is Windows. Otherwise Kestrel is
		// used, even if UseHttpSys is true.
		if (settings.UseHttpSys && RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
		{
			builder.UseHttpSys();
			// This check runs immediately, whereas the Kestrel checks below run only when Kestrel
			// applies its options. A missing IP or certificate therefore surfaces later, at host
			// startup.
			if (string.IsNullOrEmpty(settings.Url))
				throw new InvalidOperationException("The url must have valid value.");
			builder.UseUrls(settings.Url);
		}
		else
		{
			builder.ConfigureKestrel(options =>
			{
				if (settings.IPAddress == null)
					throw new InvalidOperationException("The ip must have valid value.");
				// Kestrel listens on one endpoint, the configured IP and ApiPort. HTTPS is added
				// to it only when UseHttps is set.
				options.Listen(new IPEndPoint(settings.IPAddress, settings.ApiPort), listenOptions =>
				{
					if (settings.UseHttps)
					{
						if (settings.Certificate == null)
							throw new InvalidOperationException("There is no certificate specified by user");
						listenOptions.UseHttps(settings.Certificate);
					}
				});
			});
		}

		builder.ConfigureServices(services => services
			.ConfigureDefaultLoggerSettings()
			.ConfigureLoggerClient()
			.ConfigureDiscovery()
			.AddSingleton<WebApiService>()
		);

		return builder;
	}

	public static IApplicationBuilder UseWebApiService(this IApplicationBuilder app)
	{
		WebApiService? w = (WebApiService?)app.ApplicationServices.GetService(typeof(WebApiService));
		// If WebApiService was never registered, the pipeline is returned unchanged without an
		// error. ConfigureDefaultWebApiService must therefore run on the host first.
		if (w != null) app.Use(w.RequestHandlerAsync);
		return app;
	}

	#endregion

	/// <summary>
	/// Answers a failed token check with its own status when that is an error status, else 401,
	/// and the check's message as a JSON HttpError.
	/// </summary>
	internal static Task WriteTokenErrorAsync(this HttpResponse response, Result r)
	{
		// Statuses below 400 become 401: a result with 403 keeps 403, while 0 or 200 becomes 401.
		response.StatusCode = r.StatusCode >= 400 ? r.StatusCode : StatusCodes.Status401Unauthorized;
		return response.WriteAsJsonAsync(new HttpError(r.StatusCode, r.Message, ""));
	}

	/// <summary>
	/// Sets the thread's culture from the request. The highest-quality Accept-Language entry wins,
	/// and an entry without q counts as 1. For example, "de;q=0.8, fr" picks "fr". With no header
	/// the culture is "en"; a name .NET does not know gives the fallback.
	/// </summary>
	internal static void SetRequestCulture(this HttpRequest request, CultureInfo fallback)
	{
		// OrderByDescending is stable, so among equal qualities the first listed entry wins; for
		// "fr, de" that is "fr".
		var culture = request.GetTypedHeaders().AcceptLanguage
			.OrderByDescending(x => x.Quality ?? 1)
			.Select(x => x.Value.ToString())
			.FirstOrDefault();
		try
		{
			// Only CurrentCulture is set; CurrentUICulture is left as it was.
			Thread.CurrentThread.CurrentCulture = new CultureInfo(culture ?? "en");
		}
		catch (CultureNotFoundException)
		{
			Thread.CurrentThread.CurrentCulture = fallback;
		}
	}
}
