/*
 * Class attribute that maps a derived class to a schema type name, one attribute per derived type.
 * Inherited is false, so subclasses do not pick up their base's mappings. Null arguments throw,
 * but an empty schema name is accepted.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    [AttributeUsage(
    AttributeTargets.Class,
    Inherited = false,
                AllowMultiple = true)]
    public sealed class XmlDerivedTypeAttribute : Attribute
    {
        public XmlDerivedTypeAttribute(Type derivedClassType, string xmlSchemaType)
        {
            if (derivedClassType == null)
            {
                throw new ArgumentNullException("derivedClassType");
            }

            if (xmlSchemaType == null)
            {
                throw new ArgumentNullException("xmlSchemaType");
            }

            this.DerivedClassType = derivedClassType;
            this.XmlSchemaType = xmlSchemaType;
        }

        public Type DerivedClassType { get; private set; }

        public string XmlSchemaType { get; private set; }
    }
}
