using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;

namespace Minolin.Core.DependencyInjection;

public static class Extensions
{
    // Example appsettings:

    // "Test": {
    //     "Values": "",
    //     "Obj": {
    //         "Name": "root"
    //     },
    //     "AnotherObj": []
    // }

    // Example of usage: Program.cs
    // builder.Services.ConfigureWritable<Test>(section: "Test");

    // Example of call in class Method:
    // _testOptions.Update(t =>
    // {
    //     t.Obj = value;
    // });

    /// <summary>
    /// Injects IWritableOptions<T> for configuration updating;
    /// </summary>
    /// <typeparam name="T">Dynamic type of option to be bound</typeparam>
    /// <param name="services">IServiceCollection services type to find DI</param>
    /// <param name="sectionKey">Specific key in configuration on root</param>
    /// <param name="file">File name for updating root configuration</param>
    public static void ConfigureWritable<T>(this IServiceCollection services,
        string? sectionKey = null,
        string? file = "appsettings.json") where T : class, new()
    {
        // Registered as a singleton; Update reloads the configuration and Value then gives the
        // updated settings.
        services.AddSingleton<IWritableOptions<T>>(provider =>
        {
            // The cast throws if the registered IConfiguration is not an IConfigurationRoot; a
            // missing one yields null and Update then skips the reload.
            var configuration = (IConfigurationRoot?)provider.GetService<IConfiguration>();
            var environment = provider.GetService<IHostEnvironment>();
            var options = provider.GetService<IOptionsMonitor<T>>();
            return new WritableOptions<T>(environment, options, configuration, sectionKey, file);
        });
    }
}

/// <summary>
/// Value comes from IOptions&lt;T&gt;; Update is the only way to change the settings file.
/// </summary>
public interface IWritableOptions<out T> : IOptions<T> where T : class, new()
{
    void Update(Action<T> applyChanges);
}
