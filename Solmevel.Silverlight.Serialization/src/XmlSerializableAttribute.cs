/*
 * Class attribute marking a type as XML-serializable. On top of the validated name and prefix from
 * XmlBaseAttribute, it carries list container and item names with the same defaults and rules as
 * XmlElementAttribute. Each setter validates its value, and each FullName getter prepends
 * "prefix:" only when a prefix was assigned.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    [AttributeUsage(
    AttributeTargets.Class,
    Inherited = true,
    AllowMultiple = false)]
    public sealed class XmlSerializableAttribute : XmlBaseAttribute, IListSpecific
    {
        /// <summary>
        /// Starts as "items", which CheckValidXmlName would refuse, so the default cannot be
        /// assigned back once it has been changed.
        /// </summary>
        private string prvListContainerElementName = "items";
        private string prvListContainerPrefix;

        public string ListContainerElementName
        {
            get { return prvListContainerElementName; }
            set
            {
                // Null or empty throws here, so the container name can never be cleared.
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
                // The defaults give "items"; with ListContainerPrefix "p" set, the result is
                // "p:items".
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
        /// The item name defaults to "item" and can be reassigned, because only "items" is refused.
        /// </summary>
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
                // A prefix cannot be reset to null after it is set, because null fails validation.
                CheckValidXmlName(value);
                prvItemPrefix = value;
            }
        }

        public string ItemFullName
        {
            get
            {
                // With ItemPrefix "q" the result is "q:item"; with no prefix it is "item".
                string result = "";

                if (prvItemPrefix != null)
                {
                    result += prvItemPrefix + ":";
                }

                result += prvItemElementName;

                return result;
            }
        }
    }
}
