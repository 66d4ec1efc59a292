/*
 * Interfaces that describe a resource by class and name; the list variant adds its extraction
 * type, separator character and base ID.
 */
namespace Solmevel.Silverlight.Markup
{
    public interface IResourceMetaData
    {
        string ResourceClass { get; set; }
        string ResourceName { get; set; }
    }

    public interface IResourceListMetaData : IResourceMetaData
    {
        ExtractType ExtractType { get; set; }
        char Seperator { get; set; }
        int BaseID { get; set; }
    }
}
