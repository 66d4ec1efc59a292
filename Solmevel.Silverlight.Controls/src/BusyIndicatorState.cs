namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// The kind of wait a BusyIndicator shows.
    /// </summary>
    public enum BusyIndicatorState
    {
        None,
        Search
    }
}
