namespace Minolin.DeviceConsole.Service
{
    /// <summary>The factors an identification mode asks for; And makes them all required.</summary>
    [System.Flags]
    internal enum IdentificationModeFlag
    {
        None = 0,
        Card = 1,
        Password = 2,
        Fingerprint = 4,
        Face = 8,
        Iris = 16,
        And = 32
    }
}
