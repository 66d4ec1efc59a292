using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Minolin.Core.DependencyInjection;

public class WritableOptions<T> : IWritableOptions<T> where T : class, new()
{
    private readonly IHostEnvironment? _environment;
    private readonly IOptionsMonitor<T>? _options;
    private readonly IConfigurationRoot? _configuration;
    private readonly string? _section;
    private readonly string? _file;
    private readonly JsonSerializerOptions _jsonSerializer;
    private T _value = new();
    private readonly Dictionary<string, PropertyInfo> _sections = [];

    public WritableOptions(IHostEnvironment? environment,
        IOptionsMonitor<T>? options,
        IConfigurationRoot? configuration,
        string? section,
        string? file)
    {
        _environment = environment;
        _options = options;
        _configuration = configuration;
        _section = section;
        _file = file;
        _jsonSerializer = new JsonSerializerOptions(JsonSerializerOptions.Default)
        {
            WriteIndented = true,
        };

        // With no section key, each public property of T is bound from the top-level section of
        // the same name.
        if (section == null)
        {
            foreach (var property in typeof(T).GetProperties())
            {
                // A get-only property has no section of its own to bind or write.
                if (property.CanWrite)
                    _sections.Add(property.Name, property);
            }
        }
        Load();
    }

    /// <summary>
    /// Binds Value from the configuration: the whole section when a section key is given, else
    /// each property in _sections from the top-level section of its name. A property whose
    /// section is missing is set to null or its type's default, overwriting any initializer in T.
    /// </summary>
    private void Load()
    {
        if (_section != null)
        {
            _value = _configuration?.GetSection(_section).Get<T>() ?? new T();
        }
        else
        {
            foreach (var section in _sections)
            {
                section.Value.SetValue(_value, _configuration?.GetSection(section.Key).Get(section.Value.PropertyType));
            }
        }
    }

    public T Value => _value;

    public void Update(Action<T> applyChanges)
    {
        if (_environment == null) return;
        var fileProvider = _environment.ContentRootFileProvider;
        // The file is resolved against the content root, so a relative name such as
        // "appsettings.json" points at the content root directory.
        var fileInfo = fileProvider.GetFileInfo(_file!);
        var physicalPath = fileInfo.PhysicalPath;
        // A file not on disk has no physical path; then nothing is written and nothing is
        // reloaded.
        if (physicalPath != null)
        {
            var fileJson = File.ReadAllText(physicalPath);
            var root = JsonSerializer.Deserialize<JsonObject>(fileJson);

            if (_section != null)
            {
                // If the file has no such section, the changes start from the value last loaded
                // instead.
                var sectionObject =
                    root?.TryGetPropertyValue(_section, out var section) == true
                        ? JsonSerializer.Deserialize<T>(section!.ToString())
                        : Value;

                if (sectionObject != null && root != null)
                {
                    applyChanges(sectionObject);
                    // Only this section is replaced; other top-level keys in the file keep their
                    // content.
                    root[_section] = JsonNode.Parse(JsonSerializer.Serialize(sectionObject));
                }
            }
            else
            {
                var mapedObject = root == null ? null : JsonSerializer.Deserialize<T>(root);
                if (mapedObject != null && root != null)
                {
                    applyChanges(mapedObject);
                    foreach (var section in _sections)
                    {
                        // Only top-level keys named after T's properties are rewritten; other keys
                        // in the file stay as they were.
                        root[section.Key] = JsonNode.Parse(JsonSerializer.Serialize(section.Value.GetValue(mapedObject)));
                    }
                }
            }

            // The file is rewritten with indentation, so its original formatting and any comments
            // are lost.
            File.WriteAllText(physicalPath, JsonSerializer.Serialize(root, _jsonSerializer));
            if (_configuration != null)
            {
                _configuration.Reload();
                Load();
            }
        }
    }
}
