namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// The identification category an imported identification is filed under
    /// (IdentificationInfo.CategoryID).
    /// </summary>
    public enum CategoryIdentificationType
    {
        Fingerprint = 1
    }
}
