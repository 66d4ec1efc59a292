namespace Solmevel.Presentation.HelpManagement
{
    /// <summary>
    /// Settings of the help shown by the programs: the text shown when no PDF reader is installed.
    /// </summary>
    public static class HelpDestination
    {
        public static string MissingAcrobatMessage { get; set; }
    }
}
