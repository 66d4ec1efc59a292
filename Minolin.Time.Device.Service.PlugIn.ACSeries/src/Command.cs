namespace Minolin.Time.Device.Service.PlugIn
{
    /// <summary>
    /// The commands ExecuteCommand takes by name. None is carried out yet.
    /// </summary>
    public enum Command
    {
    }
}
