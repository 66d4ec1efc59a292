namespace Solmevel.Silverlight.Data
{
    /// <summary>
    /// Marks a proxy data class whose members are copied one for one between client and service.
    /// </summary>
    public interface ISilverlightStrictCopyable
    {
    }
}
