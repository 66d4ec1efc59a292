namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Zero is Unknown, so an unset value reads as Unknown; the other values are stored explicitly.
    /// </summary>
    public enum Language : int
    {
        Unknown = 0,
        Arabic = 1,
        Armenian = 2,
        Azeri = 3,
        Danish = 4,
        Pashtu = 5,
        English = 6,
        Filipino = 7,
        French = 8,
        German = 9,
        Hindi = 10,
        Italian = 11,
        Persian = 12,
        Portuguese = 13,
        Romanian = 14,
        Russian = 15,
        Spanish = 16,
        Turkish = 17,
        Urdu = 18,
        Chinese = 19,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        SystemDefault = Unknown,
        Arabic_SA = Arabic,
        English_US = English,
        Farsi = Persian,
    }
}
