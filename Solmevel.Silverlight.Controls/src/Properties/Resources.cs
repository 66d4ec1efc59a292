namespace Solmevel.Silverlight.Controls.Properties
{
    /// <summary>
    /// The library's resource strings; the code names none of them.
    /// </summary>
    internal class Resources
    {
    }
}
