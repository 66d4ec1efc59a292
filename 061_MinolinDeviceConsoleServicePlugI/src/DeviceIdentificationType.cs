namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Values are implicit, starting at 0 for Password; inserting a member shifts the later values.
    /// </summary>
    public enum DeviceIdentificationType : int
    {
        Password,
        Card,
        Fingerprint,
        Face,
        Iris
    }
}
