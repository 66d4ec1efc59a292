/*
 * Preset namespace attribute that binds the XML Schema instance namespace to the prefix "xsi".
 */
namespace Solmevel.Silverlight.Serialization
{
    public class XmlSchemaInstanceNamespaceAttribute : XmlNamespaceAttribute
    {
        public XmlSchemaInstanceNamespaceAttribute()
            : base("http://www.w3.org/2001/XMLSchema-instance", "xsi")
        {
        }
    }
}
