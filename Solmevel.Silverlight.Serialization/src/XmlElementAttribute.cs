/*
 * Property attribute marking the property as a child element, with list naming settings for the
 * container and item elements. By default the container is "items" and each entry is "item", both
 * without a prefix.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    [AttributeUsage(
    AttributeTargets.Property,
    Inherited = true,
    AllowMultiple = false)]
    public class XmlElementAttribute : XmlEntityAttribute, IListSpecific
    {
        /// <summary>
        /// This starts as "items", a value the validating setter would refuse, so it can only come
        /// from this initializer.
        /// </summary>
        private string prvListContainerElementName = "items";
        private string prvListContainerPrefix;

        public string ListContainerElementName
        {
            get { return prvListContainerElementName; }
            set
            {
                // Assignment is validated, so it throws on null or empty values; a prefix, once
                // assigned, cannot be cleared back to null.
                CheckValidXmlName(value);
                prvListContainerElementName = value;
            }
        }

        public string ListContainerPrefix
        {
            get { return prvListContainerPrefix; }
            set
            {
                CheckValidXmlName(value);
                prvListContainerPrefix = value;
            }
        }

        public string ListContainerFullName
        {
            get
            {
                // With no prefix the default gives "items"; with ListContainerPrefix "a" it gives
                // "a:items".
                string result = "";

                if (prvListContainerPrefix != null)
                {
                    result += prvListContainerPrefix + ":";
                }

                result += prvListContainerElementName;

                return result;
            }
        }

        /// <summary>
        /// The true value here, against false in XmlAttributeAttribute, is what sets an element
        /// apart from an attribute.
        /// </summary>
        public override bool IsElement
        {
            get { return true; }
        }

        private string prvItemElementName = "item";
        private string prvItemPrefix;

        public string ItemElementName
        {
            get { return prvItemElementName; }
            set
            {
                CheckValidXmlName(value);
                prvItemElementName = value;
            }
        }

        public string ItemPrefix
        {
            get { return prvItemPrefix; }
            set
            {
                CheckValidXmlName(value);
                prvItemPrefix = value;
            }
        }

        public string ItemFullName
        {
            get
            {
                string result = "";

                if (prvItemPrefix != null)
                {
                    result += prvItemPrefix + ":";
                }

                // With ItemPrefix "b" and the default item name, the result is "b:item".
                result += prvItemElementName;

                return result;
            }
        }
    }
}
