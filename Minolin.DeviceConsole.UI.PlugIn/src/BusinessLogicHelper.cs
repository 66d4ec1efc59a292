namespace Minolin.DeviceConsole.UI.PlugIn
{
    /// <summary>
    /// Shared values of the console's local plug-ins. DeviceCategory numbers are the category IDs
    /// the device plug-ins declare for the same identification kind (1 is Card on every terminal).
    /// </summary>
    public static class BusinessLogicHelper
    {
        public enum DeviceCategory
        {
            Card = 1,
        }
    }

    /// <summary>
    /// Category IDs a local plug-in shares with the terminal plug-in whose templates it makes.
    /// </summary>
    public static class DeviceCategoryID
    {
        /// <summary>The "TalriliaCompatible" category of the Talrilia face terminals.</summary>
        public const int Talrilia_FaceTerminal = 9;
    }
}
