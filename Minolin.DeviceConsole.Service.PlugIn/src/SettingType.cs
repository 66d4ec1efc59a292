/*
 * Kinds of value a setting can hold, including None.
 */
namespace Minolin.DeviceConsole.Service.PlugIn
{
    public enum SettingType
    {
        Bool,
        Number,
        String,
        List,
        None
    }
}
