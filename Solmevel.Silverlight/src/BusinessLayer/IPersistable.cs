namespace Solmevel.Silverlight.BusinessLayer
{
    /// <summary>
    /// Marks a proxy data class that the service stores.
    /// </summary>
    public interface IPersistable
    {
    }
}
