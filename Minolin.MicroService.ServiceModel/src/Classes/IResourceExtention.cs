/*
 * Builds resource keys for enum values as "prefix_value" and looks them up in a ResourceManager
 * for the current culture. PrefixAttribute lets an enum override the default prefix, which is the
 * enum's type name.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Minolin.MicroService.ServiceModel.Classes;

[AttributeUsage(AttributeTargets.Enum, Inherited = false, AllowMultiple = false)]
public sealed class PrefixAttribute : Attribute
{
    public PrefixAttribute(string prefix)
    {
        Prefix = prefix;
    }
    public string Prefix { get; }
}
public static class ResourceExtention
{
    public static string GetEnumString<T>(this ResourceManager r, T value, string? prefix = null)
       where T : Enum
    {
        Type type = typeof(T);
        // Prefix order is the argument, then PrefixAttribute, then the type name; for example,
        // value Active of an enum tagged [Prefix("St")] gives the key "St_Active".
        prefix ??= type.GetCustomAttribute<PrefixAttribute>()?.Prefix ?? type.Name;
        string fullName = $"{prefix}_{value}";
        var localized = r.GetString(fullName, CultureInfo.CurrentCulture);
        // A key absent from the resources yields null from GetString, so the key itself is
        // returned instead.
        return localized ?? fullName;
    }
}
