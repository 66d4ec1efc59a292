/*
 * Turns an object graph into XML and back by reflecting over classes marked with the library's XML
 * attributes. The public Serialize and Deserialize methods fetch or build a cached TypeProfile for
 * the root type and hand it an XmlWriter or XmlReader. The profile then walks the graph
 * recursively, creating profiles for nested property, array and list item types as it meets them.
 * Profiles live in one locked static cache shared by every serializer and thread. Each profile
 * keeps a per-thread link to the profile that called it, so formatter parsers declared on an outer
 * type also apply to the types nested inside it. Writing emits attributes, then child elements,
 * then content text, then list items, and reading expects that same layout and order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Collections;
using System.IO;
using System.Threading;

namespace Solmevel.Silverlight.Serialization
{
    /// <summary>
    /// Holds no state of its own: every instance uses the same static profile cache, so creating
    /// several serializers does not repeat the reflection work for a type.
    /// </summary>
    public class XmlSerializer
    {
        /// <summary>
        /// Maps each root, property, array element or list item type to its profile.
        /// TypeProfile.Create fills it lazily and nothing removes entries, so each type is
        /// reflected over once per process. Access is guarded by locking on the dictionary itself.
        /// </summary>
        private static readonly Dictionary<Type, TypeProfile> Profiles = new Dictionary<Type, TypeProfile>(50);



        public void Serialize(TextWriter textWriter, object graph)
        {
            if (textWriter == null)
                throw new ArgumentNullException("stream");

            // A null graph is refused because the profile is chosen from the graph's runtime type.
            if (graph == null)
                throw new ArgumentNullException("graph");

            // The profile is picked by the runtime type, not a declared type, so an instance of a
            // derived class is written under its own element name and with its own properties.
            Type objectType = graph.GetType();
            TypeProfile typeProfile = TypeProfile.Create(objectType);


            // Namespaces is turned off so that names holding a colon, such as xsi:type or
            // xmlns:prefix, are written as plain text instead of being resolved against declared
            // namespaces.
            using (XmlWriter writer = new XmlTextWriter(textWriter) { Namespaces = false })
            {
                // Writing a processing instruction named xml produces the declaration line. Its
                // encoding text is fixed at utf-8, whatever the TextWriter's own encoding is.
                writer.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
                typeProfile.WriteXml(writer, graph);
            }
        }

        /// <summary>
        /// Checks that the stream can be written before anything is produced, so a read-only stream
        /// fails without partial output.
        /// </summary>
        public void Serialize(Stream stream, object graph)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            if (!stream.CanWrite)
                throw new InvalidOperationException("Stream is not writable");

            if (graph == null)
                throw new ArgumentNullException("graph");

            Type objectType = graph.GetType();
            TypeProfile typeProfile = TypeProfile.Create(objectType);

            // UTF8Encoding(false) writes no byte order mark, so the bytes begin directly with the
            // declaration that names utf-8.
            using (XmlWriter writer = new XmlTextWriter(stream, new UTF8Encoding(false)) { Namespaces = false })
            {
                writer.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
                typeProfile.WriteXml(writer, graph);
            }
        }

        /// <summary>
        /// Reads one object of type T. The profile comes from T itself, so the root element must
        /// carry T's element name. For an abstract T, that element also carries an xsi:type
        /// attribute that picks the derived class.
        /// </summary>
        public T Deserialize<T>(Stream stream) where T : class
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            if (!stream.CanRead)
                throw new InvalidOperationException("Stream is not writable");

            Type objectType = typeof (T);
            TypeProfile typeProfile = TypeProfile.Create(objectType);


            // Comments and whitespace-only nodes are skipped so that the reading code only meets
            // elements, attributes, text and end tags. Indentation between elements would
            // otherwise break the NodeType checks in GetObject.
            var settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            object instance = null;
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                // Moves to the root element with the profile's name. If there is no such element,
                // the method throws instead of returning null.
                if (reader.ReadToNextSibling(typeProfile.ElementName))
                    instance = typeProfile.GetObject(reader);
                else
                    throw new InvalidOperationException(string.Format("Node '{0}' not found.", typeProfile.ElementName));
            }
            // The as cast yields null rather than an exception if the built object is not a T.
            return instance as T;
        }

        /// <summary>
        /// Wraps the string in a StringReader and defers to the TextReader overload; the
        /// StringReader is disposed once reading ends.
        /// </summary>
        public T Deserialize<T>(string xml) where T : class
        {
            using (StringReader textReader = new StringReader(xml))
                return Deserialize<T>(textReader);
        }
               
        /// <summary>
        /// Same steps as the Stream overload, reading characters from the TextReader instead of
        /// bytes and without a readability check.
        /// </summary>
        public T Deserialize<T>(TextReader textReader) where T : class
        {
            if (textReader == null)
                throw new ArgumentNullException("stream");

            Type objectType = typeof (T);
            TypeProfile typeProfile = TypeProfile.Create(objectType);


            var settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            object instance = null;
            using (XmlReader reader = XmlReader.Create(textReader, settings))
            {
                if (reader.ReadToNextSibling(typeProfile.ElementName))
                    instance = typeProfile.GetObject(reader);
                else
                    throw new InvalidOperationException(string.Format("Node '{0}' not found.", typeProfile.ElementName));
            }
            return instance as T;
        }

        /// <summary>
        /// Everything needed to map one type, worked out once from its attributes and public
        /// properties: the element name, namespaces, property map, content property, list or array
        /// item type and, for an abstract type, the derived classes it may stand for. The same
        /// object both writes and reads instances, recursing into other profiles for nested types.
        /// </summary>
        private class TypeProfile
        {
            private readonly Type prvType;
            /// <summary>
            /// Holds the element type of an array, or the T of IList&lt;T&gt; for a list type, and
            /// stays null for every other type.
            /// </summary>
            private readonly Type prvItemType;
            /// <summary>
            /// True only for types that implement both IList&lt;T&gt; and the non-generic IList.
            /// Arrays leave this false and are handled only when they are property values.
            /// </summary>
            private readonly bool prvIsList;
            /// <summary>
            /// Parameterless instance constructor, public or not. It is null when the type has
            /// none, and also for abstract types, whose constructor is never looked up.
            /// </summary>
            private readonly ConstructorInfo prvConstructor;
            private readonly XmlSerializableAttribute prvSerilizableAttribute;
            private readonly XmlNamespaceAttribute[] prvXmlNamespaces;
            /// <summary>
            /// Type-level parsers taken from TypeFormatterParserAttribute, keyed by the type each
            /// one handles. They are looked up for property types here and, through the Parent
            /// chain, from nested profiles.
            /// </summary>
            private readonly Dictionary<Type, ICustomFormatterParser> prvCustomFormatterParsers;
            /// <summary>
            /// Attribute and element properties. Item1 is true when the property has no public
            /// setter; on reading, such a property's current object is fetched and filled in place.
            /// Item2 is the entity attribute that carries the XML name, Order and formatting.
            /// </summary>
            private readonly Dictionary<PropertyInfo, Tuple<bool, XmlEntityAttribute>> prvProperties;
            /// <summary>
            /// Filled only for abstract types. Each entry pairs a derived class with the xsi:type
            /// value that names it.
            /// </summary>
            private readonly XmlDerivedTypeAttribute[] prvDerivedTypes;
            private readonly PropertyInfo prvContentProperty;
            private readonly XmlElementContentAttribute prvContentAttribute;

            /// <summary>
            /// Returns the cached profile for the type, building it on first use. The constructor
            /// runs inside the lock, so two threads never build the same profile. A constructor
            /// that throws leaves no entry behind, so the next call for that type throws again.
            /// </summary>
            public static TypeProfile Create(Type type)
            {
                TypeProfile typeProfile = null;

                lock (Profiles)
                {
                    if (Profiles.ContainsKey(type))
                        typeProfile = Profiles[type];
                    else
                    {
                        typeProfile = new TypeProfile(type);
                        Profiles.Add(type, typeProfile);
                    }
                }

                return typeProfile;
            }

            /// <summary>
            /// Simple types are written as plain text: primitives, string, enums and Nullable
            /// wrappers of these. For example, int? counts as simple because int is primitive,
            /// while decimal and DateTime are not primitive and so are not simple here.
            /// </summary>
            private static bool IsSimpleType(Type type)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    Type underlyingType = type.GetGenericArguments()[0];
                    return IsSimpleType(underlyingType);
                }
                if (type.IsPrimitive || type == typeof (string) || type.IsEnum)
                    return true;

                return false;
            }

            /// <summary>
            /// Parses text as a simple type and reports failure through the return value instead of
            /// an exception; obj stays null on failure. For example, int with 12 gives 12, and int
            /// with abc makes ChangeType throw, so the method returns false. Enum names match
            /// case-insensitively, so red finds Red. With no format provider, ChangeType uses the
            /// current culture.
            /// </summary>
            private static bool GetValue(Type type, string value, out object obj)
            {
                var success = true;
                obj = null;

                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    Type underlyingType = type.GetGenericArguments()[0];
                    // Only an empty string means null. For example, int? with an empty string
                    // gives null and success, and with 7 gives 7.
                    if(value != "") success = GetValue(underlyingType, value, out obj);
                }
                else if (type.IsPrimitive)
                {
                    try { obj = Convert.ChangeType(value, type, null); }
                    catch { success = false; }
                }
                else if (type == typeof (string))
                    obj = value;
                else if (type.IsEnum)
                {
                    try { obj = Enum.Parse(type, value, true); }
                    catch { success = false; }
                }
                else
                    success = false;

                return success;
            }

            /// <summary>
            /// Reflects over the type once and enforces the mapping rules. It throws
            /// InvalidOperationException when the class lacks XmlSerializableAttribute, when a
            /// property has more than one of the three XML markers, when there is more than one
            /// content property, when a list has a content property, when content sits beside
            /// element properties, or when two XML names repeat.
            /// </summary>
            private TypeProfile(Type type)
            {
                // Only class types can be profiled. A non-simple value type, such as a DateTime
                // element property with no parser, reaches this check and throws
                // NotSupportedException.
                if (type == typeof(object) || type.IsInterface || type.IsValueType)
                    throw new NotSupportedException();

                prvType = type;

                object[] attributes = type.GetCustomAttributes(true);

                // ToDictionary throws if two TypeFormatterParserAttribute entries name the same
                // target type.
                prvCustomFormatterParsers = attributes
                    .Where((n) => n is TypeFormatterParserAttribute)
                    .Cast<TypeFormatterParserAttribute>()
                    .ToDictionary((n) => n.TargetType, (m) => m.FormatterParser);

                prvSerilizableAttribute = attributes.FirstOrDefault((n) => n is XmlSerializableAttribute) as XmlSerializableAttribute;

                if (prvSerilizableAttribute == null)
                    throw new InvalidOperationException("The type '" + type.FullName + "' must be marked with XmlSerializableAttribute.");

                // Without an explicit Name, the class name is used, encoded by XmlConvert so that
                // characters not allowed in XML names become _xHHHH_ escapes. For example, the
                // backtick in a generic name such as List`1 is escaped. The default is stored back
                // on the attribute object.
                if (prvSerilizableAttribute.Name == null)
                    prvSerilizableAttribute.Name = XmlConvert.EncodeLocalName(type.Name);


                // An abstract type only records its derived classes. It gets no property map,
                // constructor or namespaces, because its instances are always written and read
                // through the profile of their actual class.
                if (type.IsAbstract)
                {
                    prvDerivedTypes = attributes
                                        .Where((n) => n is XmlDerivedTypeAttribute)
                                        .Cast<XmlDerivedTypeAttribute>()
                                        .ToArray();
                }
                else
                {
                    if (type.IsArray)
                    {
                        prvItemType = type.GetElementType();
                    }
                    else
                    {
                        // A list must implement IList<T> and also the non-generic IList, because
                        // writing and reading enumerate and add items through the non-generic
                        // interface. A type with only IList<T> is treated as a plain class.
                        Type listType = type.GetInterfaces().FirstOrDefault((n) => n.IsGenericType && n.GetGenericTypeDefinition() == typeof (IList<>));
                        if (listType != null && typeof (IList).IsAssignableFrom(type))
                        {
                            prvItemType = listType.GetGenericArguments()[0];
                            prvIsList = true;
                        }
                    }

                    // NonPublic is included, so a private or protected parameterless constructor
                    // also qualifies.
                    prvConstructor = type.GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance,
                        Type.DefaultBinder, Type.EmptyTypes, null);

                    prvXmlNamespaces = attributes
                        .Where((n) => n is XmlNamespaceAttribute)
                        .Cast<XmlNamespaceAttribute>()
                        .ToArray();

                    prvProperties = new Dictionary<PropertyInfo, Tuple<bool, XmlEntityAttribute>>();

                    // Only public properties are examined. Each one is checked for the XmlElement,
                    // XmlAttribute and XmlElementContent markers, and properties without any
                    // marker are ignored.
                    PropertyInfo[] properties = type.GetProperties();
                    foreach (var item in properties)
                    {
                        attributes = item.GetCustomAttributes(true);

                        int xmlAttributes = attributes.Count((n) => n is XmlElementAttribute || n is XmlAttributeAttribute || n is XmlElementContentAttribute);

                        if (xmlAttributes > 1)
                            throw new InvalidOperationException("You must mark the propety with either XmlElementAttribute or XmlAttributeAttribute or XmlElementContentAttribute");

                        if (xmlAttributes > 0)
                        {
                            // XmlElementAttribute and XmlAttributeAttribute are both read as
                            // XmlEntityAttribute. When neither is present, the single marker must
                            // be XmlElementContentAttribute.
                            var xEntityAtt = attributes.FirstOrDefault((n) => n is XmlElementAttribute || n is XmlAttributeAttribute) as XmlEntityAttribute;

                            if (xEntityAtt == null)
                            {
                                if (prvContentProperty == null)
                                {
                                    prvContentAttribute = attributes.First((n) => n is XmlElementContentAttribute) as XmlElementContentAttribute;
                                    prvContentProperty = item;
                                }
                                else
                                    throw new InvalidOperationException("Only one property with XmlElementContentAttribute is allowed.");
                            }
                            else
                            {
                                // The property name is the default XML name, and it is written
                                // back onto the attribute object just as the class name is.
                                if (xEntityAtt.Name == null)
                                    xEntityAtt.Name = item.Name;

                                // canSet ends up true when there is no public setter: either the
                                // property cannot be written at all, or GetSetMethod, which
                                // returns only a public setter, gives null. For example, a private
                                // setter yields true and a public setter yields false.
                                bool canSet = false;
                                if (item.CanWrite)
                                {
                                    if (item.GetSetMethod() == null)
                                        canSet = true;
                                }
                                else
                                    canSet = true;

                                prvProperties.Add(item, Tuple.Create(canSet, xEntityAtt));
                            }

                        }
                    } // foreach property

                    // List items and content text would both fill the element body, so a type may
                    // have only one of them.
                    if (prvIsList && prvContentAttribute != null)
                        throw new InvalidOperationException("An IList implemented object can not have content property.");

                    if (prvContentAttribute != null &&
                        prvProperties.Any((n) => n.Value.Item2.IsElement))
                        throw new InvalidOperationException("A content oriented type can not have element property.");

                    // Attributes and elements share one name space. An attribute and an element
                    // with the same FullName also count as duplicates, because reading finds a
                    // child element's property by FullName across all entries.
                    var duplicateNode = prvProperties.GroupBy((n) => n.Value.Item2.FullName)
                        .Select((n) => new { Name = n.Key, Count = n.Count() })
                        .FirstOrDefault((n) => n.Count > 1);


                    if (duplicateNode != null)
                        throw new InvalidOperationException("Duplicate element name '" + duplicateNode.Name + "'");

                } // if not abstract
            }

            /// <summary>
            /// Finds a type-level parser for a property type, trying this profile first and then
            /// each profile up the per-thread Parent chain, and returns null at the top. For
            /// example, class A declares a parser for DateTime and holds class B with a DateTime
            /// attribute. While B is being processed, B's profile has no DateTime entry, so the
            /// lookup climbs to A's profile and uses A's parser.
            /// </summary>
            private ICustomFormatterParser GetCustomFormatterParser(Type type)
            {
                if (prvCustomFormatterParsers.ContainsKey(type))
                    return prvCustomFormatterParsers[type];

                var parent = Parent;
                if (parent == null)
                    return null;

                return parent.GetCustomFormatterParser(type);
            }

            #region Properties

            /// <summary>
            /// Used as the root element name on both writing and reading, and as the element name
            /// of complex list items when reading.
            /// </summary>
            public string ElementName
            {
                get { return prvSerilizableAttribute.FullName; }
            }

            /// <summary>
            /// Stores the parent profile per managed thread id. One profile object serves every
            /// thread, so a single field would let threads overwrite each other's chain mid-walk.
            /// Entries are never removed.
            /// </summary>
            readonly Dictionary<int, TypeProfile> prvParents = new Dictionary<int, TypeProfile>();
            private TypeProfile Parent
            {
                get
                {
                    // Throws KeyNotFoundException if this thread has not set a parent for this
                    // profile yet. Every private WriteXml and GetObject call sets it first, before
                    // any parser lookup.
                    return prvParents[Thread.CurrentThread.ManagedThreadId];
                }
                set
                {
                    // A type nested in itself, directly or through other types, keeps the parent
                    // it already has, so the chain that the lookup walks never loops back.
                    for (var p = value; p != null; p = p.Parent)
                        if (p == this)
                            return;

                    // The dictionary is locked because other threads may be adding their own
                    // entries at the same moment.
                    lock (prvParents)
                    {
                        if (prvParents.ContainsKey(Thread.CurrentThread.ManagedThreadId))
                            prvParents[Thread.CurrentThread.ManagedThreadId] = value;
                        else
                            prvParents.Add(Thread.CurrentThread.ManagedThreadId, value);
                    }
                }
            }
            #endregion

            #region Serialize

            /// <summary>
            /// Root entry for writing. It opens the root element and writes one xmlns attribute per
            /// XmlNamespaceAttribute: a Prefix p gives xmlns:p, and a null Prefix gives plain
            /// xmlns. It then writes the body with startElementAdded true and a null parent, which
            /// makes this profile the top of the chain.
            /// </summary>
            public void WriteXml(XmlWriter writer, object obj)
            {
                writer.WriteStartElement(ElementName);

                foreach (var item in prvXmlNamespaces)
                {
                    string attributeName = "xmlns";

                    if (item.Prefix != null)
                        attributeName = attributeName + ":" + item.Prefix;

                    writer.WriteAttributeString(attributeName, item.Namespace);
                }


                WriteXml(writer, obj, ElementName, true, prvSerilizableAttribute, null);

                writer.WriteEndElement();
            }

            /// <summary>
            /// Writes one object. propertyElement supplies the item and container names used when
            /// this object is a list. parent becomes this profile's Parent for the current thread,
            /// so custom parser lookups can climb to the enclosing type.
            /// </summary>
            private void WriteXml(XmlWriter writer, object obj, string elementName, bool startElementAdded,
                IListSpecific propertyElement, TypeProfile parent)
            {
                Parent = parent;

                // A null object writes nothing, not even its element. On reading, a missing child
                // element leaves that property as the new instance had it.
                if (obj == null)
                    return; // don't write nulls

                // The flag is true when the caller has already opened the element: the public
                // WriteXml with the root element, and the abstract-type path. Nested calls pass
                // false and write the element themselves, under the name the property and list
                // paths pass.
                if (!startElementAdded)
                    writer.WriteStartElement(elementName);

                if (prvType.IsAbstract)
                {
                    Type objType = obj.GetType();
                    // First throws if the runtime class is not listed among the abstract type's
                    // XmlDerivedTypeAttribute entries, so every concrete class that may appear
                    // must be declared there.
                    var item = prvDerivedTypes.First((n) => n.DerivedClassType == objType);

                    // GetObject reads this value back to choose the derived profile.
                    writer.WriteAttributeString("xsi:type", item.XmlSchemaType);

                    var tpSub = TypeProfile.Create(objType);
                    // The derived profile writes into the element already opened here, hence true
                    // and a null name. This profile becomes its parent, so parsers declared on the
                    // abstract type still apply.
                    tpSub.WriteXml(writer, obj, null, true, propertyElement, this);
                }
                else
                {
                    // Attributes must come before any child element, so every entry whose
                    // IsElement is false is written first, sorted by Order. The reader uses the
                    // same Order values to decide when each attribute is applied.
                    foreach (var item in prvProperties
                        .Where((n) => !n.Value.Item2.IsElement)
                        .OrderBy((n) => n.Value.Item2.Order))
                    {
                        string value = null;
                        // The getter is called even when the value is null; how a null value is
                        // handled depends on the branch below.
                        var entityValue = item.Key.GetValue(obj, null);

                        // Formatting is chosen in this order: the parser named on the property's
                        // own attribute, then a type-level parser for the property type from this
                        // profile or its parents, then plain conversion for simple types. Any
                        // other type is rejected with Invalid Type.
                        var pParser = item.Value.Item2.FormatterParserInstance;
                        if (pParser != null)
                            value = pParser.Format(item.Value.Item2.Formatting, entityValue, null);
                        else
                        {
                            pParser = GetCustomFormatterParser(item.Key.PropertyType);
                            if (pParser != null)
                                value = pParser.Format(item.Value.Item2.Formatting, entityValue, null);
                            else
                            {
                                if (IsSimpleType(item.Key.PropertyType))
                                {
                                    // DateTime is written in a fixed layout with seven fractional
                                    // digits, for example 2010/01/02 03:04:05.0000000. GetValue
                                    // has no DateTime branch, since DateTime is not primitive.
                                    // This path is reached only if IsSimpleType accepts DateTime.
                                    // A null value is written as empty text, which GetValue reads
                                    // back as null for a Nullable.
                                    if (item.Key.PropertyType == typeof(DateTime))
                                        value = ((DateTime)entityValue).ToString("yyyy/MM/dd HH:mm:ss.fffffff");
                                    else
                                        value = Convert.ToString(entityValue);
                                }
                                else
                                    throw new InvalidOperationException("Invalid Type.");
                            }
                        }
                        // Each attribute property is written, even when its text is empty.
                        writer.WriteAttributeString(item.Value.Item2.FullName, value);
                    }

                    // Element properties follow, sorted by Order. The reader rejects an element
                    // whose Order is lower than the one before it, so this sort is what keeps the
                    // written output readable.
                    foreach (var item in prvProperties
                        .Where((n) => n.Value.Item2.IsElement)
                        .OrderBy((n) => n.Value.Item2.Order))
                    {
                        var pElement = item.Value.Item2 as XmlElementAttribute;
                        var entityValue = item.Key.GetValue(obj, null);

                        // A value produced by a parser becomes a text-only element, closed with a
                        // full end tag so the reader finds a Text or EndElement node right after
                        // the start tag.
                        var pParser = pElement.FormatterParserInstance;
                        if (pParser != null)
                        {
                            writer.WriteStartElement(pElement.FullName);
                            writer.WriteString(pParser.Format(pElement.Formatting, entityValue, null));
                            writer.WriteFullEndElement();

                        }
                        else
                        {
                            pParser = GetCustomFormatterParser(item.Key.PropertyType);
                            if (pParser != null)
                            {
                                writer.WriteStartElement(pElement.FullName);
                                writer.WriteString(pParser.Format(pElement.Formatting, entityValue, null));
                                writer.WriteFullEndElement();
                            }
                            else
                            {
                                if (IsSimpleType(item.Key.PropertyType))
                                {
                                    writer.WriteStartElement(pElement.FullName);
                                    if (item.Key.PropertyType == typeof(DateTime))
                                        writer.WriteString(((DateTime)entityValue).ToString("yyyy/MM/dd HH:mm:ss.fffffff"));
                                    else
                                        writer.WriteString(Convert.ToString(entityValue));
                                    // An empty value keeps its end tag, as the reading side expects.
                                    writer.WriteFullEndElement();
                                }
                                else if (item.Key.PropertyType.IsArray)
                                {
                                    // An array becomes a container element named after the
                                    // property, with one child per item named ItemFullName. For
                                    // example, int[] {1, 2} with FullName Values and ItemFullName
                                    // Value gives
                                    // <Values><Value>1</Value><Value>2</Value></Values>.
                                    writer.WriteStartElement(pElement.FullName);
                                    Type elementType = item.Key.PropertyType.GetElementType();
                                    Array arr = (Array)entityValue;

                                    if (IsSimpleType(elementType))
                                    {
                                        for (int j = 0; j < arr.Length; j++)
                                        {
                                            writer.WriteStartElement(pElement.ItemFullName);

                                            if (elementType == typeof(DateTime))
                                                writer.WriteString(((DateTime)arr.GetValue(j)).ToString("yyyy/MM/dd HH:mm:ss.fffffff"));
                                            else
                                                writer.WriteString(arr.GetValue(j).ToString());
                                            writer.WriteEndElement();
                                        }
                                    }
                                    else
                                    {
                                        // Items typed as object or as arrays have no profile to
                                        // describe them, so they are refused.
                                        if (elementType == typeof (object) || elementType.IsArray)
                                            throw new NotSupportedException();

                                        TypeProfile typeProfile = TypeProfile.Create(elementType);

                                        for (int j = 0; j < arr.Length; j++)
                                        {
                                            // Each complex item is written as its own element
                                            // named ItemFullName. Null items write nothing, so an
                                            // array with nulls reads back shorter, and without
                                            // them.
                                            typeProfile.WriteXml(writer, arr.GetValue(j), pElement.ItemFullName, false, pElement, this);
                                        }
                                    }
                                    // The full end tag is kept even with no items, so an empty
                                    // array reads back as an empty container with a closing tag.
                                    writer.WriteFullEndElement();
                                }
                                else
                                {
                                    // Any other class-typed property is written through its own
                                    // profile under the property's element name, with this profile
                                    // as its parent.
                                    TypeProfile typeProfile = TypeProfile.Create(item.Key.PropertyType);
                                    typeProfile.WriteXml(writer, entityValue, pElement.FullName, false, pElement, this);
                                }
                            }
                        }
                    }

                    // write the content
                    if (prvContentAttribute != null)
                    {
                        // The content property's text goes straight into the element body after
                        // the attributes. The constructor guarantees there are no element
                        // properties beside it, and it uses the same formatting order as
                        // attributes.
                        string value = null;
                        var entityValue = prvContentProperty.GetValue(obj, null);

                        var pParser = prvContentAttribute.FormatterParserInstance;
                        if (pParser != null)
                            value = pParser.Format(prvContentAttribute.Formatting, entityValue, null);
                        else
                        {
                            pParser = GetCustomFormatterParser(prvContentProperty.PropertyType);
                            if (pParser != null)
                                value = pParser.Format(prvContentAttribute.Formatting, entityValue, null);
                            else
                            {
                                
                                if (IsSimpleType(prvContentProperty.PropertyType))
                                {
                                    if (prvContentProperty.PropertyType == typeof(DateTime))
                                        value = ((DateTime)entityValue).ToString("yyyy/MM/dd HH:mm:ss.fffffff");
                                    else
                                        value = Convert.ToString(entityValue);
                                }
                                else
                                    throw new InvalidOperationException("Invalid Type.");
                            }
                        }
                        writer.WriteString(value);
                    }

                    // write the list items
                    if (prvIsList)
                    {
                        // emptyElements is true when the list type has XmlElementAttribute
                        // properties. The items are then wrapped in a container named
                        // ListContainerFullName, where the reader's element loop stops. With no
                        // element properties, the items sit directly inside the list's own
                        // element.
                        bool emptyElements = prvProperties.Any((n) => n.Value.Item2 is XmlElementAttribute);
                        if (emptyElements)
                            writer.WriteStartElement(propertyElement.ListContainerFullName);

                        // The non-generic IList is used for enumeration; the constructor marks a
                        // type as a list only when it implements that interface.
                        IList list = (IList)obj;

                        if (IsSimpleType(prvItemType))
                        {
                            foreach (var item in list)
                            {
                                // Simple items get ItemFullName elements holding their ToString
                                // text, with DateTime in the same fixed layout as properties.
                                writer.WriteStartElement(propertyElement.ItemFullName);

                                if (prvItemType == typeof(DateTime))
                                    writer.WriteString(((DateTime)item).ToString("yyyy/MM/dd HH:mm:ss.fffffff"));
                                else
                                    writer.WriteString(item.ToString());
                                writer.WriteEndElement();
                            }
                        }
                        else
                        {
                            if (prvItemType == typeof(object) || prvItemType.IsArray)
                                throw new NotSupportedException();

                            TypeProfile typeProfile = TypeProfile.Create(prvItemType);

                            foreach (var item in list)
                            {
                                // Complex items take the list's ItemFullName as their element
                                // name. The item profile's own serializable attribute is passed on
                                // for any list naming inside the item.
                                typeProfile.WriteXml(writer, item, propertyElement.ItemFullName, false, typeProfile.prvSerilizableAttribute, this);
                            }
                        }

                        // Closes the container opened above.
                        if (emptyElements)
                            writer.WriteEndElement();
                    }

                }

                if (!startElementAdded)
                    writer.WriteEndElement();
            }
            #endregion

            #region Deserialize


            /// <summary>
            /// Root entry for reading. The reader must be on the root element, the name checked is
            /// the profile's own, and there is no parent.
            /// </summary>
            public object GetObject(XmlReader reader)
            {
                return GetObject(reader, null, null, ElementName, prvSerilizableAttribute, null);
            }

            /// <summary>
            /// Reads one element into an object and returns it. A non-null instance is filled in
            /// place instead of building a new object, and instanceCreator, when given, gets the
            /// first chance to create the object. elementName is the name the start and end tags
            /// must carry. The reader starts on the start tag and ends just past the element.
            /// </summary>
            private object GetObject(XmlReader reader, object instance, IInstanceCreateor instanceCreator,
                string elementName, IListSpecific propertyElement, TypeProfile parent)
            {
                Parent = parent;

                if (prvType.IsAbstract)
                {
                    // xsi:type selects the derived class, and First throws when the value is
                    // missing or not declared. The reader stays on the start tag, so the derived
                    // profile reads the same element.
                    var att = reader.GetAttribute("xsi:type");

                    var derivedAtt = prvDerivedTypes.First((n) => n.XmlSchemaType == att);
                    TypeProfile newTypeProfile = TypeProfile.Create(derivedAtt.DerivedClassType);
                    // instance is not passed on, so an abstract-typed property always gets a
                    // freshly created object rather than being filled in place.
                    instance = newTypeProfile.GetObject(reader, null, instanceCreator, elementName, propertyElement, this);
                }
                else
                {
                    // Captured before the attributes are walked, because once the reader sits on
                    // an attribute, IsEmptyElement no longer describes the element.
                    bool isEmpty = reader.IsEmptyElement;

                    // The enclosing object is passed in as instanceCreator when it implements
                    // IInstanceCreateor. If it returns null, the stored constructor is used
                    // instead.
                    if (instance == null && instanceCreator != null)
                        instance = instanceCreator.CreateInstance(prvType);

                    if (instance == null)
                    {
                        if (prvConstructor == null)
                            throw new InvalidOperationException("The type '" + prvType.FullName + "' has not public default constructor");

                        try
                        {
                            // A constructor failure is wrapped with the assembly-qualified type
                            // name, keeping the original as the inner exception.
                            instance = prvConstructor.Invoke(null);
                        }
                        catch (Exception ex)
                        {
                            throw new InvalidOperationException("Can not create an instance of type: '" + prvType.AssemblyQualifiedName + "'", ex);
                        }
                    }

                    // All attributes are collected by qualified name first, because when each one
                    // is applied depends on the order of the child elements. A prefixed attribute
                    // matches only a FullName with the same prefix.
                    var attributes = new Dictionary<string, string>();
                    while (reader.MoveToNextAttribute())
                    {
                        attributes.Add(reader.Name, reader.Value);
                    }

                    // An empty element has no children or text, so every attribute is applied at
                    // once (uint.MaxValue passes every Order) and Read moves past the element.
                    if (isEmpty)
                    {
                        try
                        {
                            UpdateAttributes(uint.MaxValue, attributes, instance);
                        }
                        catch (Exception ex)
                        {
                            throw new FormatException(string.Format("Can not formet or parse. Element: '{0}'", elementName), ex);
                        }
                        reader.Read();
                    }
                    else
                    {
                        // ReadStartElement first returns from the last attribute to the element,
                        // then checks the name and steps inside; a different name throws
                        // XmlException.
                        reader.ReadStartElement(elementName);

                        // deserialize a plain or content oriented type
                        if (!prvProperties.Any((n) => n.Value.Item2.IsElement) || prvContentProperty != null)
                        {
                            // With no element properties, or with a content property, nothing in
                            // the body depends on attribute order, so all attributes are applied
                            // before the body is read.
                            try
                            {
                                UpdateAttributes(uint.MaxValue, attributes, instance);
                            }
                            catch (Exception ex)
                            {
                                throw new FormatException(string.Format("Can not formet or parse. Element: '{0}'", elementName), ex);
                            }
                        }
                        else
                        {
                            // Counts up with each child element. Elements must appear in
                            // non-decreasing Order, and attributes with lower Order are set before
                            // the element that follows them; the rest are set after the last one.
                            // A list stops at its items' container, which is read below.
                            uint order = 0;
                            // For example, attribute A has Order 1 and B has Order 5, while
                            // elements E1 and E2 have Order 2 and 6. Before E1, attributes with
                            // Order up to 0 are applied; before E2, those up to 2, which means A;
                            // after the loop, all of them, so A again and then B. Each call
                            // re-applies every attribute at or below its bound.
                            while (reader.NodeType != XmlNodeType.EndElement && !(prvIsList && reader.Name == propertyElement.ListContainerFullName))
                            {
                                try
                                {
                                    UpdateAttributes(order, attributes, instance);
                                }
                                catch (Exception ex)
                                {
                                    throw new FormatException(string.Format("Can not format or parse. Element: '{0}'", elementName), ex);
                                }

                                // Matches the child element by FullName; First throws when the
                                // element names no known property.
                                var item = prvProperties.First((n) => n.Value.Item2.FullName == reader.Name);

                                // Equal Order values pass, so elements sharing an Order may appear
                                // in any order among themselves.
                                if (order > item.Value.Item2.Order)
                                    throw new InvalidOperationException("Invalid element order: '" + reader.Name + "'");
                                order = item.Value.Item2.Order;

                                var pElement = item.Value.Item2 as XmlElementAttribute;
                                if (pElement.FormatterParser != null)
                                {
                                    reader.ReadStartElement(pElement.FullName);
                                    // EndElement here means the element was written as an open and
                                    // a close tag with nothing between. Its Value is an empty
                                    // string, which is what the parser receives.
                                    if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.EndElement)
                                    {
                                        object entity = pElement.FormatterParserInstance.Parse(pElement.Formatting, reader.Value, null);

                                        SetValue(item.Key, instance, entity);

                                        // Only a Text node needs to be skipped; on EndElement the
                                        // reader is already where ReadEndElement expects it.
                                        if (reader.NodeType == XmlNodeType.Text)
                                            reader.Read();
                                    }
                                    else
                                        throw new InvalidOperationException("Text node expected but received: '" + reader.Name + "'");
                                    reader.ReadEndElement();
                                }
                                else
                                {
                                    // Same steps as above, using the type-level parser found
                                    // through the Parent chain.
                                    var pParser = GetCustomFormatterParser(item.Key.PropertyType);
                                    if (pParser != null)
                                    {
                                        reader.ReadStartElement(pElement.FullName);
                                        if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.EndElement)
                                        {
                                            object entity = pParser.Parse(pElement.Formatting, reader.Value, null);

                                            SetValue(item.Key, instance, entity);

                                            if (reader.NodeType == XmlNodeType.Text)
                                                reader.Read();
                                        }
                                        else
                                            throw new InvalidOperationException("Text node expected but received: '" + reader.Name + "'");
                                        reader.ReadEndElement();
                                    }
                                    else
                                    {
                                        if (IsSimpleType(item.Key.PropertyType))
                                        {
                                            reader.ReadStartElement(pElement.FullName);
                                            if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.EndElement)
                                            {
                                                object obj = null;
                                                // A simple value must convert, or the whole read
                                                // fails with a message naming the text and the
                                                // target type.
                                                if(!GetValue(item.Key.PropertyType, reader.Value, out obj))
                                                    throw new InvalidOperationException("Can not convert '" + reader.Value + "' to type '" +
                                                                                        item.Key.PropertyType.AssemblyQualifiedName + "'");

                                                SetValue(item.Key, instance, obj);

                                                if (reader.NodeType == XmlNodeType.Text)
                                                    reader.Read();
                                            }
                                            else
                                                throw new InvalidOperationException("Text node expected but received: '" + reader.Name + "'");
                                            reader.ReadEndElement();
                                        }
                                        else if (item.Key.PropertyType.IsArray)
                                        {
                                            // Only one-dimensional arrays are read.
                                            if (item.Key.PropertyType.GetArrayRank() > 1)
                                                throw new NotSupportedException();

                                            Type elementType = item.Key.PropertyType.GetElementType();
                                            reader.ReadStartElement(pElement.FullName);
                                            // Items are gathered untyped first, since their count
                                            // is known only at the container's end tag.
                                            List<object> list = new List<object>();
                                            if (IsSimpleType(elementType))
                                            {
                                                while (reader.NodeType != XmlNodeType.EndElement)
                                                {
                                                    // Each simple item must hold text; an item element
                                                    // with no text throws.
                                                    reader.ReadStartElement(pElement.ItemFullName);
                                                    if (reader.NodeType == XmlNodeType.Text)
                                                    {
                                                        object obj = null;
                                                        if (GetValue(elementType, reader.Value, out obj))
                                                            list.Add(obj);
                                                        else
                                                            throw new InvalidOperationException("Can not convert '" + reader.Value + "' to type '" +
                                                                                                elementType.AssemblyQualifiedName + "'");
                                                        reader.Read();
                                                    }
                                                    else
                                                        throw new InvalidOperationException("Text node expected but received: '" + reader.Name + "'");
                                                    reader.ReadEndElement();
                                                }
                                            }
                                            else
                                            {
                                                if (elementType == typeof(object) || elementType.IsArray)
                                                    throw new NotSupportedException();

                                                TypeProfile typeProfile = TypeProfile.Create(elementType);
                                                while (reader.NodeType != XmlNodeType.EndElement)
                                                {
                                                    // Complex items are read with the array's
                                                    // ItemFullName as their element name, and the
                                                    // enclosing object is offered as instance creator.
                                                    var value = typeProfile.GetObject(reader, null, instance as IInstanceCreateor, pElement.ItemFullName, pElement, this);
                                                    try
                                                    {
                                                        list.Add(value);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        string msgType = "NULL";
                                                        if (value != null)
                                                            msgType = value.GetType().AssemblyQualifiedName;

                                                        throw new InvalidOperationException("Can not add value of type '" + msgType + "' "
                                                                                            + "to collection of type '" + prvType.AssemblyQualifiedName + "'.", ex);
                                                    }
                                                }
                                            }
                                            reader.ReadEndElement();

                                            // For example, three gathered items give a typed array
                                            // of length 3. Array.SetValue throws
                                            // InvalidCastException for an item of the wrong type.
                                            Array arr = Array.CreateInstance(elementType, list.Count);

                                            int i = 0;
                                            foreach (var obj in list)
                                            {
                                                arr.SetValue(obj, i++);
                                            }

                                            SetValue(item.Key, instance, arr);
                                        }
                                        else
                                        {
                                            // A nested class-typed property is read through its
                                            // own profile.
                                            TypeProfile typeProfile = TypeProfile.Create(item.Key.PropertyType);

                                            object iKeepMyValues = null;
                                            // For a property with no public setter, its current
                                            // object is fetched and filled in place, which keeps
                                            // its existing values and identity.
                                            if (item.Value.Item1)
                                                iKeepMyValues = item.Key.GetValue(instance, null);

                                            var value = typeProfile.GetObject(reader, iKeepMyValues, instance as IInstanceCreateor, pElement.FullName, pElement, this);

                                            SetValue(item.Key, instance, value);
                                        }
                                    }
                                }
                            } // while !EndElement

                            try
                            {
                                // After the last child element, every attribute is applied,
                                // including those with an Order above the last element's.
                                UpdateAttributes(uint.MaxValue, attributes, instance);
                            }
                            catch (Exception ex)
                            {
                                throw new FormatException(string.Format("Can not format or parse. Element: '{0}'", elementName), ex);
                            }
                        } // if normal type

                        // Content text is read from the body, and EndElement means empty text.
                        // GetValue turns empty text into an empty string, or into null for a
                        // Nullable.
                        if (prvContentAttribute != null)
                        {
                            if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.EndElement)
                            {
                                if (prvContentAttribute.FormatterParser != null)
                                {
                                    object value = prvContentAttribute.FormatterParserInstance.Parse(prvContentAttribute.Formatting, reader.Value, null);

                                    SetValue(prvContentProperty, instance, value);
                                }
                                else
                                {
                                    var pParser = GetCustomFormatterParser(prvContentProperty.PropertyType);
                                    if (pParser != null)
                                    {
                                        object value = pParser.Parse(prvContentAttribute.Formatting, reader.Value, null);

                                        SetValue(prvContentProperty, instance, value);
                                        
                                    }
                                    else
                                    {
                                        object objVal;
                                        if (GetValue(prvContentProperty.PropertyType, reader.Value, out objVal))
                                            SetValue(prvContentProperty, instance, objVal);
                                        else
                                            throw new InvalidOperationException("Invalid content property type.");

                                    }       
                                }

                                if (reader.NodeType == XmlNodeType.Text)
                                    reader.Read();
                            }
                            else
                                throw new InvalidOperationException("A content oriented type can not have element properties.");

                        }

                        // deserialize the list
                        if (prvIsList)
                        {
                            // Mirrors the writer: when element properties exist, the items sit
                            // inside the ListContainerFullName container where the element loop
                            // stopped.
                            bool emptyElements = prvProperties.Any((n) => n.Value.Item2 is XmlElementAttribute);
                            // An empty list's container is self-closing and has no end tag.
                            bool emptyContainer = emptyElements && reader.IsEmptyElement;
                            if (emptyElements)
                                reader.ReadStartElement(propertyElement.ListContainerFullName);

                            // Items are appended to what the instance already holds, so a list
                            // filled in place keeps its earlier items.
                            var list = (IList)instance;
                            if (IsSimpleType(prvItemType))
                            {
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.ReadStartElement(propertyElement.ItemFullName);
                                    if (reader.NodeType == XmlNodeType.Text)
                                    {
                                        object obj = null;
                                        if (GetValue(prvItemType, reader.Value, out obj))
                                            list.Add(obj);
                                        else
                                            throw new InvalidOperationException("Can not convert '" + reader.Value + "' to type '" +
                                                                                prvItemType.AssemblyQualifiedName + "'");
                                        reader.Read();
                                    }
                                    else
                                        throw new InvalidOperationException("Text node expected.");
                                    reader.ReadEndElement();
                                }
                            }
                            else
                            {
                                if (prvItemType == typeof(object) || prvItemType.IsArray)
                                    throw new NotSupportedException();

                                TypeProfile typeProfile = TypeProfile.Create(prvItemType);
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    // Complex items are matched here by the item type's own
                                    // element name.
                                    var value = typeProfile.GetObject(reader, null, instance as IInstanceCreateor, typeProfile.ElementName, typeProfile.prvSerilizableAttribute, this);
                                    try
                                    {
                                        list.Add(value);                                            
                                    }
                                    catch (Exception ex)
                                    {
                                        string msgType = "NULL";
                                        if (value != null)
                                            msgType = value.GetType().AssemblyQualifiedName;

                                        throw new InvalidOperationException("Can not add value of type '" + msgType + "' "
                                                                            + "to collection of type '" + prvType.AssemblyQualifiedName + "'.", ex);
                                    }
                                }
                            }
                            if (emptyElements && !emptyContainer)
                                reader.ReadEndElement();
                        } // if list

                        // Consumes this element's own end tag, leaving the reader on the next
                        // sibling or on the parent's end tag.
                        reader.ReadEndElement();    
                    } // not empty

                } // instantiable

                return instance;
            }

            /// <summary>
            /// Applies the attribute properties whose Order is at most the given order, taking
            /// values from the collected attributes in Order sequence. An attribute missing from
            /// the element leaves its property untouched. A parser failure becomes a
            /// FormatException naming the attribute and its text, and a failed simple conversion
            /// becomes an InvalidOperationException.
            /// </summary>
            private void UpdateAttributes(uint order, Dictionary<string, string> xatts, object instance)
            {
                foreach (var item in prvProperties
                    .Where((n) => !n.Value.Item2.IsElement && n.Value.Item2.Order <= order)
                    .OrderBy((n) => n.Value.Item2.Order))
                {
                    object obj = null;
                    if (xatts.ContainsKey(item.Value.Item2.FullName))
                    {
                        string attValue = xatts[item.Value.Item2.FullName];

                        // The same three-step choice as on writing: the property's parser, then a
                        // type-level parser, then simple conversion. A non-simple type with no
                        // parser makes GetValue fail.
                        if (item.Value.Item2.FormatterParser != null)
                        {
                            try
                            {
                                obj = item.Value.Item2.FormatterParserInstance.Parse(item.Value.Item2.Formatting, attValue, null);
                            }
                            catch (Exception ex)
                            {
                                throw new FormatException("Can not format or parse. Attribute:'" + item.Value.Item2.FullName + "', Value:'" + attValue + "'", ex);
                            }

                        }
                        else
                        {
                            var pParser = GetCustomFormatterParser(item.Key.PropertyType);
                            if (pParser != null)
                            {
                                try
                                {
                                    obj = pParser.Parse(item.Value.Item2.Formatting, attValue, null);
                                }
                                catch (Exception ex)
                                {
                                    throw new FormatException("Can not format or parse. Attribute:'" + item.Value.Item2.FullName + "', Value:'" + attValue + "'", ex);
                                }

                            }
                            else if (!GetValue(item.Key.PropertyType, attValue, out obj))
                                throw new InvalidOperationException("Can not convert '" + attValue + "' to type '" +
                                                                    item.Key.PropertyType + "'.");
                        }
                        SetValue(item.Key, instance, obj);
                    }
                }
            }

            /// <summary>
            /// Every assignment goes through here, so reflection errors such as a value of the
            /// wrong type surface as an InvalidOperationException naming the value type, the
            /// property and the declaring class, with the original as the inner exception.
            /// </summary>
            private void SetValue(PropertyInfo property, object instance, object value)
            {
                try
                {
                    property.SetValue(instance, value, null);
                }
                catch (Exception ex)
                {
                    string msgType = "NULL";
                    if (value != null)
                        msgType = value.GetType().AssemblyQualifiedName;

                    throw new InvalidOperationException("Can not set value of type '" + msgType + "' "
                                                        + "to proeprty '" + property.Name + "' of type '" + prvType.AssemblyQualifiedName + "'.", ex);
                }
            }

            #endregion
        }
    }
}
