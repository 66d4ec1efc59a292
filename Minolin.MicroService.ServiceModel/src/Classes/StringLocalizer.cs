/*
 * Localizes strings from embedded .resources files through a ResourceManager whose base name comes
 * from a type's full name, the assembly's root namespace and an optional resource folder. Create
 * keeps one instance per base name in a static cache, so every call for the same type shares it.
 * The indexers look names up in the current UI culture and fall back to the key itself.
 * GetAllStrings lists keys for one culture or merged across its parent chain via the nested
 * ResourceStringProvider, which caches each culture's key list. Missing-manifest failures are
 * remembered per name and culture, so repeat lookups return null without retrying.
 */
using Microsoft.Extensions.Localization;
using System.Collections;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Minolin.MicroService.ServiceModel.Classes;

public class StringLocalizer : Interfaces.IStringLocalizer
{
    /// <summary>
    /// Process-wide and keyed by resource base name, so two types that map to the same base name
    /// share one localizer.
    /// </summary>
    private static readonly ConcurrentDictionary<string, StringLocalizer> LocalizerCachePrivate = [];

    /// <summary>
    /// Creates a new <see cref="StringLocalizer"/>.
    /// </summary>
    public static StringLocalizer Create(Type type, string? relativePath = null)
    {
        TypeInfo resourceTypeInfo = type.GetTypeInfo();

        // A folder such as "Resources/Sub" becomes "Resources.Sub."; the trailing dot lets it be
        // joined directly to the type name.
        if (!string.IsNullOrEmpty(relativePath))
            relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, '.')
            .Replace(Path.DirectorySeparatorChar, '.') + ".";
        else
            relativePath = "";
        string baseName = GetResourcePrefix(resourceTypeInfo, relativePath);

        // Under contention the factory may run more than once, but only one instance is stored and
        // returned.
        return LocalizerCachePrivate.GetOrAdd(baseName, _ => new StringLocalizer(baseName, resourceTypeInfo.Assembly));
    }

    private static string GetResourcePath(Assembly assembly, string relativePath)
    {
        var attribute = assembly.GetCustomAttribute<ResourceLocationAttribute>();
        // An assembly-level ResourceLocationAttribute replaces the relativePath argument entirely;
        // "Resources" becomes "Resources.".
        var path = attribute == null
            ? relativePath
            : attribute.ResourceLocation.Replace(Path.DirectorySeparatorChar, '.')
            .Replace(Path.AltDirectorySeparatorChar, '.') + ".";
        return path;
    }

    private static string GetResourcePrefix(TypeInfo typeInfo, string relativePath) =>
        GetResourcePrefix(typeInfo, GetRootNamespace(typeInfo.Assembly), GetResourcePath(typeInfo.Assembly, relativePath));

    private static string GetRootNamespace(Assembly assembly)
    {
        var attribute = assembly.GetCustomAttribute<RootNamespaceAttribute>();
        // The root namespace falls back to the assembly's simple name when no
        // RootNamespaceAttribute is present.
        return attribute?.RootNamespace
            ?? assembly.GetName()?.Name ?? throw new InvalidOperationException("No root name can be found");
    }

    private static string GetResourcePrefix(TypeInfo typeInfo, string baseNamespace, string resourcesRelativePath)
    {
        var typeName = typeInfo.FullName
            ?? throw new ArgumentException("Type must have full name");

        // With neither a relative path nor a ResourceLocationAttribute, the base name is just the
        // type's full name.
        if (string.IsNullOrEmpty(resourcesRelativePath))
        {
            return typeName;
        }
        else
        {
            // For root "App", path "Resources." and type "App.Services.Foo" the result is
            // "App.Resources.Services.Foo"; a type outside "App." keeps its full name after the
            // path.
            return baseNamespace + "." + resourcesRelativePath + TrimPrefix(typeName, baseNamespace + ".");
        }
    }

    private static string TrimPrefix(string name, string prefix)
    {
        // The prefix passed in ends with a dot, so root "App" does not trim a type named
        // "AppX.Foo".
        if (name.StartsWith(prefix, StringComparison.Ordinal))
        {
            return name[prefix.Length..];
        }
        return name;
    }

    /// <summary>
    /// Only key presence matters here; stored values are null.
    /// </summary>
    private readonly ConcurrentDictionary<string, object> prvMissingManifestCache = new();
    private readonly ResourceManager prvResourceManager;
    private readonly ResourceStringProvider prvResourceStringProvider;
    private readonly string prvResourceBaseName;
    /// <summary>
    /// Shared with ResourceStringProvider, which fills it with key lists per culture.
    /// </summary>
    private readonly ConcurrentDictionary<string, IList<string>?> prvResourceNamesCache = new();

    private StringLocalizer(string resourceBaseName, Assembly assembly)
    {
        this.prvResourceBaseName = resourceBaseName;
        prvResourceManager = new ResourceManager(prvResourceBaseName, assembly);
        prvResourceStringProvider = new ResourceStringProvider(this.prvResourceNamesCache, prvResourceManager, assembly, prvResourceBaseName);
    }


    public string this[string name]
    {
        // A missing resource or missing manifest makes GetStringSafely return null, so the name
        // itself is returned.
        get { return GetStringSafely(name, null) ?? name; }
    }

    public string this[string name, params object[] arguments]
    {
        
        // Arguments are formatted with CurrentCulture, while the lookup uses CurrentUICulture;
        // when the lookup fails, the key itself is used as the format string.
        get { return string.Format(CultureInfo.CurrentCulture, this[name], arguments); }
    }

    public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) =>
        GetAllStrings(includeParentCultures, CultureInfo.CurrentUICulture);

    /// <exception cref="ArgumentNullException"></exception>
    protected IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures, CultureInfo? culture)
    {
        if (culture == null)
        {
            throw new ArgumentNullException("culture");
        }

        // Because this is an iterator, any MissingManifestResourceException surfaces only when
        // enumeration starts, not at the call.
        IEnumerable<string>? resourceNames = !includeParentCultures
            ? prvResourceStringProvider.GetAllResourceStrings(culture, throwOnMissing: true)
            : GetResourceNamesFromCultureHierarchy(culture);

        foreach (string name in resourceNames ?? Enumerable.Empty<string>())
        {
            string? value = GetStringSafely(name, culture);
            // An unresolved name is still yielded, with its key as value and resourceNotFound set.
            yield return new LocalizedString(name, value ?? name, resourceNotFound: value == null, prvResourceBaseName);
        }
    }

    private string? GetStringSafely(string name, CultureInfo? culture)
    {
        CultureInfo currentUICulture = culture ?? CultureInfo.CurrentUICulture;
        // For example "name=Title&culture=de-DE"; the invariant culture has an empty Name, giving
        // "name=Title&culture=".
        string cacheKey = $"name={name}&culture={currentUICulture.Name}";
        if (this.prvMissingManifestCache.ContainsKey(cacheKey))
        {
            return null;
        }

        try
        {
            // The original, possibly null, culture is passed; ResourceManager resolves null to the
            // current UI culture, matching the cache key built above.
            return prvResourceManager.GetString(name, culture);
        }
        catch (MissingManifestResourceException)
        {
            this.prvMissingManifestCache.TryAdd(cacheKey, null!);
            return null;
        }
    }

    /// <summary>
    /// Walks from the starting culture up its Parent chain, for example "de-AT", then "de", then
    /// the invariant culture, collecting keys into a set so names defined at several levels appear
    /// once.
    /// </summary>
    private IEnumerable<string>? GetResourceNamesFromCultureHierarchy(CultureInfo startingCulture)
    {
        CultureInfo currentCulture = startingCulture;
        HashSet<string> resourceNames = new();
        bool found = false;

        while (true)
        {
            IList<string>? cultureResourceNames = this.prvResourceStringProvider.GetAllResourceStrings(currentCulture, throwOnMissing: false);

            if (cultureResourceNames != null)
            {
                foreach (string resourceName in cultureResourceNames!)
                {
                    resourceNames.Add(resourceName);
                }
                found = true;
            }

            // The invariant culture at the root is its own parent, which ends the walk.
            if (currentCulture == currentCulture.Parent)
            {
                // currentCulture begat currentCulture, probably time to leave
                break;
            }
            currentCulture = currentCulture.Parent;
        }

        // Throws only when no level of the chain had a resource set.
        if (!found)
        {
            throw new MissingManifestResourceException("No manifest parent found");
        }

        return resourceNames;
    }

    public string GetEnumString<T>(T value, string? prefix = null)
        where T:Enum
    {
        Type type = typeof(T);
        // Same prefix rules as ResourceExtention.GetEnumString, but the lookup goes through the
        // indexer, so a missing key returns "prefix_value".
        prefix ??= type.GetCustomAttribute<PrefixAttribute>()?.Prefix ?? type.Name;
        string fullName = $"{prefix}_{value}";
        return this[fullName];
    }
    /// <summary>
    /// Reads the keys of one culture's resource set and caches the list in the dictionary shared
    /// with the outer localizer.
    /// </summary>
    private sealed class ResourceStringProvider
    {
        private readonly ConcurrentDictionary<string, IList<string>?> _resourceNamesCache;
        private readonly ResourceManager _resourceManager;
        private readonly Assembly _assembly;
        private readonly string _resourceBaseName;

        public ResourceStringProvider(
            ConcurrentDictionary<string, IList<string>?> resourceCache,
            ResourceManager resourceManager,
            Assembly assembly,
            string baseName)
        {
            _resourceManager = resourceManager;
            _resourceNamesCache = resourceCache;
            _assembly = assembly;
            _resourceBaseName = baseName;
        }

        private string GetResourceCacheKey(CultureInfo culture)
        {
            string resourceBaseName = _resourceManager.BaseName;
            // Including the assembly name keeps entries apart if the shared dictionary ever holds
            // keys for more than one assembly.
            return $"Culture={culture.Name};resourceName={resourceBaseName};Assembly={_assembly.FullName}";
        }

        /// <summary>
        /// Builds the resource file name used only in the error message, such as
        /// "App.Resources.Foo.de.resources", or "App.Resources.Foo.resources" for the invariant
        /// culture.
        /// </summary>
        private string GetResourceName(CultureInfo culture)
        {
            var name = _resourceBaseName;
            if (!string.IsNullOrEmpty(culture.Name))
            {
                name = name + "." + culture.Name;
            }

            name += ".resources";

            return name;
        }

        public IList<string>? GetAllResourceStrings(CultureInfo culture, bool throwOnMissing)
        {
            string cacheKey = GetResourceCacheKey(culture);
            // Null results are cached too, so a later call with throwOnMissing true for the same
            // culture returns the cached null instead of throwing; a thrown exception adds nothing
            // to the cache.
            return _resourceNamesCache.GetOrAdd(cacheKey, _ =>
            {
                // The callback for lazy can execute multiple times when multiple threads
                // are executing GetOrAdd simultaneously. Only one of the results will be
                // stored and the others will be garbage.
                var resourceSet = _resourceManager.GetResourceSet(culture, createIfNotExists: true, tryParents: false);
                // tryParents is false, so this reports only the exact culture's own set, not a
                // fallback.
                if (resourceSet == null)
                {
                    if (throwOnMissing)
                    {
                        throw new MissingManifestResourceException("Missing " + GetResourceName(culture));
                    }

                    return null;
                }

                var resourceNames = new List<string>();
                foreach (DictionaryEntry entry in resourceSet)
                {
                    // Non-string keys in the resource set are skipped.
                    if (entry.Key is string resourceKey)
                    {
                        resourceNames.Add(resourceKey);
                    }
                }

                return resourceNames;
            });
        }
    }
}
