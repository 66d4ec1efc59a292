/*
 * Property attribute whose IsElement is false, marking the property as an XML attribute rather
 * than a child element.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    [AttributeUsage(
        AttributeTargets.Property,
        Inherited = true,
        AllowMultiple = false)]
    public class XmlAttributeAttribute : XmlEntityAttribute
    {
        public override bool IsElement
        {
            get { return false; }
        }
    }
}
