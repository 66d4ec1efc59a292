/*
 * Base for the XML mapping attributes, holding a validated name and optional prefix and a
 * process-wide cache of formatter/parser instances. Every name setter goes through
 * CheckValidXmlName, so an invalid name throws when it is assigned. GetFormatterParserInstance
 * creates each formatter type once, through its parameterless constructor, and hands that single
 * instance to every later caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;

namespace Solmevel.Silverlight.Serialization
{
    public abstract class XmlBaseAttribute : Attribute
    {
        static readonly Regex XmlName = CommonRegex.XmlName;

        private string prvName;
        private string prvPrefix;

        /// <summary>
        /// Keyed by formatter type and shared by all attributes, so each formatter type yields a
        /// single instance that is reused everywhere.
        /// </summary>
        private static readonly Dictionary<Type, ICustomFormatterParser> CustomFormatterParsers = new Dictionary<Type, ICustomFormatterParser>();

        internal static ICustomFormatterParser GetFormatterParserInstance(Type type)
        {
            ICustomFormatterParser instance = null;
            // Locking around both the lookup and the insert stops two threads from each creating
            // an instance and then failing on the duplicate Add.
            lock (CustomFormatterParsers)
            {
                if (CustomFormatterParsers.ContainsKey(type))
                {
                    instance = CustomFormatterParsers[type];
                }
                else
                {
                    var constructor = type.GetConstructor(Type.EmptyTypes);

                    if (constructor == null)
                    {
                        // Types without a public parameterless constructor fail here and are never
                        // added to the cache, so a later call tries again and fails again.
                        throw new InvalidOperationException("Type '" + type.FullName + "' must have a default constructor.");
                    }

                    instance = constructor.Invoke(null) as ICustomFormatterParser;

                    CustomFormatterParsers.Add(type, instance);
                }


            }
            return instance;
        }

        protected static void CheckValidXmlName(string value)
        {
            // Rejects null, empty and regex mismatches, and also the exact name "items". Because
            // of that, "items" can only be the initial list container name; it cannot be assigned.
            if (!(!string.IsNullOrEmpty(value) && XmlName.IsMatch(value)) || value == "items")
            {
                throw new InvalidOperationException("Invalid name");
            }
        }

        public string Name
        {
            get { return prvName; }
            set
            {
                CheckValidXmlName(value);
                prvName = value;
            }
        }

        public string Prefix
        {
            get { return prvPrefix; }
            set
            {
                CheckValidXmlName(value);                
                prvPrefix = value;
            }
        }

        public string FullName
        {
            get
            {
                // With Prefix "ns" and Name "foo" the result is "ns:foo"; with no prefix it is
                // just "foo". If Name was never set, the result is "ns:" or "".
                string result = "";

                if (prvPrefix != null)
                {
                    result += prvPrefix + ":";
                }

                result += prvName;

                return result;
            }
        }
    }
}
