/*
 * Class attribute declaring an XML namespace, optionally with a prefix; AllowMultiple lets one
 * class declare several. Both constructors reject null and empty strings.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    [AttributeUsage(
        AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = true)]
    public class XmlNamespaceAttribute : Attribute
    {
        public XmlNamespaceAttribute(string nameSpace)
        {
            if (nameSpace == null)
            {
                throw new ArgumentNullException("prefix");
            }

            if (nameSpace == "")
            {
                throw new InvalidOperationException("Invalid prefix.");
            }

            this.Namespace = nameSpace;
        }

        /// <summary>
        /// The namespace is validated first by the chained constructor, then the prefix.
        /// </summary>
        public XmlNamespaceAttribute(string nameSpace, string prefix)
            : this(nameSpace)
        {
            if (prefix == null)
            {
                throw new ArgumentNullException("prefix");
            }

            if (prefix == "")
            {
                throw new InvalidOperationException("Invalid prefix.");
            }

            this.Prefix = prefix;
        }

        /// <summary>
        /// Stays null when the one-argument constructor is used.
        /// </summary>
        public string Prefix { get; private set; }

        public string Namespace { get; private set; }
    }
}
