namespace Minolin.DeviceConsole.UI.PlugIn
{
    public enum IdentificationType
    {
        Card = 1,
        Fingerprint = 2,
        Face = 3,
        /// <summary>
        /// Value 4 is unused; keep these numbers exact, since they are explicit.
        /// </summary>
        Iris = 5,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        None = 0,
        Finger = Fingerprint,
        Picture = Face,
    }
}
