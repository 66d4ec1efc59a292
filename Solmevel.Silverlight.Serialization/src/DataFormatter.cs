/*
 * Reads an XML table into a list of objects of a type built at run time, and returns the
 * SchemaManager that describes that type. Deserialize first collects the column declarations into
 * a map keyed by id. It then builds the SchemaManager from member name to Type. Last, it walks the
 * rows, creating one instance per row and setting each col value through the SchemaManager
 * indexers. Each read call depends on where the previous call left the reader, so the order of
 * steps must stay as written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

namespace Solmevel.Silverlight.Serialization
{
    public static class DataFormatter
    {
        public static string Serialize<T>(IList<T> data)
        {
            return string.Empty;
        }
        /// <summary>
        /// Expects a datatable element with a name attribute. Its first child is columns, holding
        /// column elements with id, name and type attributes. The next child holds row elements,
        /// each made of col elements with an id and an optional null attribute.
        /// </summary>
        public static void Deserialize(string xml, bool defineMembersAsFields,out List<object> data, out SchemaManager schema)
        {
            data = new List<object>();
            using (var stream = new StringReader(xml))
            {
                string name = null;
                var settings = new XmlReaderSettings { IgnoreWhitespace = true };
                using (var reader = XmlReader.Create(stream, settings))
                {
                    // When no datatable element is found, the else branch throws
                    // InvalidOperationException.
                    if (reader.ReadToNextSibling("datatable"))
                    {
                        // Maps each column id to its member name and type name, so each col can
                        // find its member by id.
                        var columns = new Dictionary<int, Tuple<string, string>>();
                        // For example, name="orders" gives the type name "orders_type"; a missing
                        // attribute gives "_type", because concatenating null adds nothing.
                        name = (reader.GetAttribute("name")) + "_type";
                        if (reader.ReadToDescendant("columns"))
                        {
                            // Consumes the columns start tag, leaving the reader on the first
                            // column. The do-while reads attributes before moving, so that first
                            // column is not skipped.
                            reader.ReadStartElement();
                            do
                            {
                                // int.Parse throws on a missing or non-numeric id, and
                                // Dictionary.Add throws ArgumentException on a repeated id.
                                columns.Add(int.Parse(reader.GetAttribute("id")), Tuple.Create(reader.GetAttribute("name"), reader.GetAttribute("type")));
                            }
                            while (reader.ReadToNextSibling("column"));
                            // After the loop the reader sits on the columns end tag; consuming it
                            // moves to the element that holds the rows.
                            reader.ReadEndElement();
                        }
                        else
                        {
                            throw new InvalidOperationException("'columns' element not found");
                        }
                        // Type.GetType returns null for a type name it cannot resolve.
                        // ToDictionary keys by member name, so two columns with the same name
                        // throw ArgumentException.
                        schema = new SchemaManager(name, columns.ToDictionary(n => n.Value.Item1, m => Type.GetType(m.Value.Item2)),defineMembersAsFields);
                        // A self-closing rows container means there are no rows, and data stays
                        // empty.
                        if (!reader.IsEmptyElement)
                        {

                            reader.ReadStartElement();
                            do
                            {
                                // One instance per row; it is added to data only after all its
                                // cols are set.
                                var item = schema.CreateInstance();
                                reader.ReadStartElement();
                                do
                                {
                                    var id = int.Parse(reader.GetAttribute("id"));
                                    // Any non-empty value of the null attribute marks the col as
                                    // null; the value itself is not examined.
                                    var isNull = reader.GetAttribute("null");
                                    var isEmpty = reader.IsEmptyElement;
                                    // Moves onto the text node so reader.Value holds the col
                                    // content. For a self-closing col the reader stays on the
                                    // element, whose Value is empty, so a string column gets ""
                                    // and a numeric column fails to parse.
                                    if (string.IsNullOrEmpty(isNull) && !isEmpty)
                                    {
                                        reader.Read();
                                    }
                                    // A col id that was not declared in columns throws
                                    // KeyNotFoundException.
                                    var memberName = columns[id].Item1;
                                    var dataType = schema[memberName];
                                    // For example, int? becomes int, so the text is converted to
                                    // int; the boxed int is still accepted by an int? member.
                                    if(dataType.IsGenericType && dataType.GetGenericTypeDefinition()==typeof(Nullable<>)){
                                        dataType=dataType.GetGenericArguments()[0];
                                    }
                                    if (dataType.IsArray && dataType.GetElementType() == typeof(byte))
                                    {
                                        if (!string.IsNullOrEmpty(isNull))
                                        {
                                            schema[item, memberName] = null;
                                        }
                                        else
                                        {
                                            // A byte[] column is read as base64 text.
                                            schema[item, memberName] = Convert.FromBase64String(reader.Value);
                                        }
                                    }
                                    else if (dataType == typeof(TimeSpan))
                                    {
                                        if (!string.IsNullOrEmpty(isNull))
                                        {
                                            schema[item, memberName] = null;
                                        }
                                        else
                                        {
                                            // TimeSpan has no Convert.ChangeType path, so it is
                                            // parsed directly; "01:30:00" gives 1 hour 30 minutes.
                                            schema[item, memberName] = TimeSpan.Parse(reader.Value);
                                        }
                                    }
                                    else if (dataType.IsPrimitive || dataType == typeof(string) || dataType == typeof(DateTime))
                                    {
                                        if (!string.IsNullOrEmpty(isNull))
                                        {
                                            schema[item, memberName] = null;
                                        }
                                        else
                                        {
                                            // Parsed with the invariant culture, whatever the
                                            // machine's culture. A column of any other struct, such as
                                            // decimal, reaches the NotSupportedException branch.
                                            schema[item, memberName] = Convert.ChangeType(reader.Value, dataType, System.Globalization.CultureInfo.InvariantCulture);
                                        }
                                    }
                                    else
                                    {
                                        throw new NotSupportedException();
                                    }
                                    // After reading text, the reader is on the text node; Read
                                    // moves it to the col end tag so ReadToNextSibling can find
                                    // the next col. When a col is written as an open tag followed
                                    // at once by its end tag, the Read above already landed on the
                                    // end tag, which is why EndElement is checked.
                                    if (string.IsNullOrEmpty(isNull) && !isEmpty && reader.NodeType != XmlNodeType.EndElement)
                                    {
                                        reader.Read();
                                    }
                                }
                                while (reader.ReadToNextSibling("col"));
                                data.Add(item);
                            }
                            while (reader.ReadToNextSibling("row"));
                        }
                        else
                        {
                            // Consumes the self-closing rows container so the reader moves past
                            // it.
                            reader.ReadStartElement();
                        }
                        reader.ReadEndElement();
                    }
                    else
                    {
                        throw new InvalidOperationException("'datatable' element not found.");
                    }
                }
            }
        }
    }
}
