/*
 * Declares key lookup, lookup with format arguments, and enum-to-string localization with an
 * optional key prefix.
 */
namespace Minolin.MicroService.ServiceModel.Interfaces;

public interface IStringLocalizer
{
    string this[string key] { get; }
    string this[string key, params object[] values]
    {
        get;
    }
    string GetEnumString<T>(T value, string? prefix = null)
        where T : Enum;
}
