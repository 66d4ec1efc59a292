using System.Runtime.Serialization;

namespace Solmevel.Silverlight.Data
{
    /// <summary>
    /// Base of the proxy data classes that are items of a value list (countries, cities, law values).
    /// </summary>
    [DataContract]
    public class CollectionValueBase : CommonBase
    {
    }
}
