/*
 * Turns string resources into lists of name/ID pairs, and gives XAML a markup extension for
 * absolute URIs. A resource class is found in one of two ways: by the TypeString attached property
 * on an element, or by the ResourceAttribute on an assembly, falling back to the entry-point
 * assembly. The public static properties of that class are read once into a name-to-value
 * dictionary. CreateNameIDPair either looks up a delimited string in that dictionary or takes one
 * directly, splits it into pairs, and caches the result by resource name. Every cache is a static
 * dictionary shared by all callers for the life of the application.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Solmevel.Silverlight.Markup
{
    /// <summary>
    /// Markup extension that resolves RelativeUri through UriUtil.ConvertToAbsolute; when
    /// RelativeUri is not set it provides null.
    /// </summary>
    public class AbsoluteUri : System.Xaml.IMarkupExtension<System.Uri>
    {
        public System.Uri ProvideValue(IServiceProvider serviceProvider)
        {
            if (RelativeUri == null) return null;
            return UriUtil.ConvertToAbsolute(RelativeUri);
        }
        public System.Uri RelativeUri { get; set; }
    }
    /// <summary>
    /// provides functionality for finding resource list using over more techniques
    /// including list or delimited strings
    /// </summary>
    public static class ResourceUtility
    {
        /// <summary>
        /// a dictionary holding the results of previous resource reads by name.
        /// this dictionary acts as the look up table for all the previous resource read names.
        /// any string based data has been read before, sits in this type in readable Name-ID format
        /// </summary>
        private static Dictionary<string, List<NameIDPair>> NameIDPairs = new Dictionary<string, List<NameIDPair>>();
        /// <summary>
        /// Cache of resolved resource classes, keyed by type name; each value maps a public static
        /// property name to the value that property held when it was first read.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, object>> Types = new Dictionary<string, Dictionary<string, object>>();
        /// <summary>
        /// Attached property naming a resource class by type name; ResourceClrType checks it before
        /// any assembly-level attribute, and its registered owner type is ResourceBind.
        /// </summary>
        public static readonly DependencyProperty TypeStringProperty = DependencyProperty.RegisterAttached("TypeString",
            typeof(string), typeof(ResourceBind), null);
        /// <summary>
        /// Maps an assembly to the resource type name found for it; only successful lookups are
        /// stored, so an assembly with no resource type is searched again on each call.
        /// </summary>
        private static Dictionary<Assembly, string> AssemblyLevelResources = new Dictionary<Assembly, string>();
        public static List<NameIDPair> CreateNameIDPair(DependencyObject root, string resourecName, int baseID = 1,
            ExtractType extractType = ExtractType.Sequential, char separator = '/')
        {
            #region CreateNameIDPair(FE, string, int, ExtractType,char)
            // A null root gives a null type, which GetAssemblyLevelResource treats as a request
            // for the entry-point assembly.
            Type t = null;
            if (root != null) t = root.GetType();
            return CreateNameIDPair(t, resourecName, baseID, extractType, separator);
            #endregion
        }
        public static List<NameIDPair> CreateNameIDPair(DependencyObject root, string resourecName, CreatePairType pairType, ExtractType extractType)
        {
            return CreateNameIDPair(root, resourecName, 1, extractType);
        }
        /// <summary>
        /// The cache is keyed only by resource name, so a name read once for one assembly is served
        /// from cache for any other assembly, and a cached Custom or Integer list comes back as
        /// stored whatever baseID is passed.
        /// </summary>
        public static List<NameIDPair> CreateNameIDPair(Type assemblyContainingType, string resourecName, int baseID = 1,
            ExtractType extractType = ExtractType.Sequential, char separator = '/')
        {
            #region CreateNameIDPair(string, int, ExtractType)
            List<NameIDPair> ret = null;
            if (NameIDPairs.ContainsKey(resourecName))
            {
                ret = NameIDPairs[resourecName];
                // In sequential mode a cached list is handed back renumbered to start at baseID, for
                // example baseID 5 over three items gives 5, 6, 7, as a new list, so earlier
                // callers holding the cached list keep their IDs.
                if (extractType == ExtractType.Sequential && ret.Count > 0)
                {
                    // The other overload caches empty lists, so Count is checked before ret[0]
                    // is read.
                    NameIDPair firstN = ret[0];
                    if (firstN.ID != baseID)
                    {
                        int current = baseID;
                        ret = ret.Select(nn => new NameIDPair(current++, nn.Name)).ToList();
                    }
                }
            }
            else
            {
                // On a cache miss, the resource class is found through the assembly-level
                // attribute of assemblyContainingType, and resourecName is looked up among its
                // static properties.
                ret = new List<NameIDPair>();
                var rd = GetType(GetAssemblyLevelResource(assemblyContainingType));
                if (rd != null)
                {
                    if (rd.ContainsKey(resourecName))
                    {
                        string val = rd[resourecName] as string;
                        string[] vals = val.Split(separator);
                        switch (extractType)
                        {
                            // Items alternate name then ID; for example "Red/4/Blue/9" with '/'
                            // gives (4, Red) and (9, Blue). Parsing stops at the first ID that is
                            // not an integer, and a trailing name without an ID is dropped.
                            case ExtractType.Custom:
                            case ExtractType.Integer:
                                #region Custom
                                bool isName = true;
                                string n = null;
                                int parsedInt;
                                foreach (string item in vals)
                                {
                                    if (isName)
                                        n = item;
                                    else
                                    {
                                        if (!int.TryParse(item, out parsedInt))
                                            break;
                                        ret.Add(new NameIDPair(parsedInt, n));
                                    }
                                    isName = !isName;
                                }
                                #endregion
                                break;
                            // Every item becomes a name numbered upward from baseID; for example
                            // "A/B/C" with baseID 1 gives (1, A), (2, B), (3, C). Empty items
                            // between two separators are kept as empty names.
                            case ExtractType.Sequential:
                            case ExtractType.Text:
                            case ExtractType.None:
                                #region Sequential
                                int id = baseID;
                                foreach (string item in vals)
                                {
                                    ret.Add(new NameIDPair(id, item));
                                    id++;
                                }
                                #endregion
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Only non-empty lists are cached, so a resource that is missing or yields nothing
                // is looked up again on the next call.
                if (ret.Count > 0)
                    NameIDPairs.Add(resourecName, ret);
            }
            return ret;
            #endregion
        }
        /// <summary>
        /// creates the Name-ID list for the specified resource list meta data from delimited data
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="data"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public static List<NameIDPair> CreateNameIDPair(IResourceListMetaData instance, string data, SortOrder sortOrder)
        {
            #region CreateNameIDPair(instance, data,sortOrder)
            // The first read for each ResourceName parses data and caches the list even when it is
            // empty, so later calls ignore data and reuse the cached list.
            List<NameIDPair> ret = null;
            if (NameIDPairs.ContainsKey(instance.ResourceName))
            {
                ret = NameIDPairs[instance.ResourceName];
                if (instance.ExtractType == ExtractType.Sequential && ret.Count > 0)
                {
                    NameIDPair firstN = ret[0];
                    if (firstN.ID != instance.BaseID)
                    {
                        int current = instance.BaseID;
                        ret = ret.Select(nn => new NameIDPair(current++, nn.Name)).ToList();
                    }
                }
            }
            else
            {
                ret = new List<NameIDPair>(); if (!string.IsNullOrEmpty(data))
                {
                    string[] vals = data.Split(instance.Seperator);
                    // Only Custom and Sequential are parsed here; any other ExtractType leaves the
                    // list empty, and that empty list is still cached below.
                    switch (instance.ExtractType)
                    {
                        case ExtractType.Custom:
                            #region Custom
                            bool isName = true;
                            string n = null;
                            int parsedInt;
                            foreach (string item in vals)
                            {
                                if (isName)
                                    n = item;
                                else
                                {
                                    if (!int.TryParse(item, out parsedInt))
                                        break;
                                    ret.Add(new NameIDPair(parsedInt, n));
                                }
                                isName = !isName;
                            }
                            #endregion
                            break;
                        case ExtractType.Sequential:
                            #region Sequential
                            int id = instance.BaseID;
                            foreach (string item in vals)
                            {
                                ret.Add(new NameIDPair(id, item));
                                id++;
                            }
                            #endregion
                            break;
                        default:
                            break;
                    }
                }

                NameIDPairs.Add(instance.ResourceName, ret);
            }
            // Sorting by Name returns a new list. The default branch returns ret itself, which is
            // the cached list unless it was renumbered above, so a caller's changes to it reach
            // the cache.
            switch (sortOrder)
            {
                case SortOrder.Ascending:
                    return ret.OrderBy(n => n.Name).ToList();
                case SortOrder.Descending:
                    return ret.OrderByDescending(n => n.Name).ToList();
                default:
                    return ret;
            }
            #endregion
        }
        /// <summary>
        /// Returns the cached list itself, or a fresh empty list that is not added to the cache.
        /// </summary>
        public static List<NameIDPair> RetrieveNameIDPair(string name)
        {
            #region RetrieveNameIDPair(name)
            if (NameIDPairs.ContainsKey(name))
                return NameIDPairs[name];
            return new List<NameIDPair>();
            #endregion
        }
        /// <summary>
        /// checks if the ResourceUtility holds data reflecting the specified name or not
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool ContainsData(string name)
        {
            #region ContainsData
            if (name == null)
                return false;
            return NameIDPairs.ContainsKey(name);
            #endregion
        }
        /// <summary>
        /// Resolves the resource class name for a type's assembly, or for the entry-point assembly
        /// when type is null; returns null if neither carries a ResourceAttribute.
        /// </summary>
        public static string GetAssemblyLevelResource(Type type)
        {
            #region FindLocalType
            Assembly a = null;
            if (type != null)
            {
                a = type.Assembly;
            }
            else
            {
                a = TypeResolver.EntryPointAssembly;
            }
            if (a == null) return null;
            if (AssemblyLevelResources.ContainsKey(a))
                return AssemblyLevelResources[a];

            var attributes = a.GetCustomAttributes(typeof(ResourceAttribute), true);
            string typeName = null;
            // An assembly without the attribute borrows the entry-point assembly's attribute, and
            // the result is cached under the assembly that was asked about.
            if (attributes.Length == 0 && a != TypeResolver.EntryPointAssembly)
            {
                var entryPtAssembly = TypeResolver.EntryPointAssembly;
                if (entryPtAssembly != null)
                    attributes = entryPtAssembly.GetCustomAttributes(typeof(ResourceAttribute), true);
            }
            if (attributes.Length > 0)
            {
                // When several ResourceAttribute instances are present, only the first one
                // returned is used.
                typeName = ((ResourceAttribute)attributes[0]).TypeName;
                AssemblyLevelResources.Add(a, typeName);
            }
            return typeName;
            #endregion
        }
        public static void SetTypeString(DependencyObject target, string value)
        {
            target.SetValue(TypeStringProperty, value);
        }

        public static string GetTypeString(DependencyObject target)
        {
            return target.GetValue(TypeStringProperty) as string;
        }
        /// <summary>
        /// Resolves typeName through TypeResolver and snapshots every public static property value.
        /// From then on the cached dictionary is returned, so later changes to those properties are
        /// not seen. Null input or an unresolved type gives null, and nothing is cached.
        /// </summary>
        public static Dictionary<string, object> GetType(string typeName)
        {
            if (typeName == null)
                return null;
            if (Types.ContainsKey(typeName))
                return Types[typeName];
            Type t = TypeResolver.GetType(typeName);
            if (t != null)
            {
                var dic = t.GetProperties(BindingFlags.Static | BindingFlags.Public)
                    .ToDictionary(n => n.Name, m => m.GetValue(null, null));
                Types.Add(typeName, dic);
                return dic;
            }
            return null;
        }
        /// <summary>
        /// Returns the resource dictionary for an element. The class named by its TypeString
        /// attached property comes first; otherwise the assembly-level resource of the element's
        /// own assembly is used, or that of the entry-point assembly when root is null.
        /// </summary>
        public static Dictionary<string, object> ResourceClrType(DependencyObject root)
        {
            #region ResourceClrType
            Dictionary<string, object> clrType = null;
            if (root != null)
                clrType = GetType(root.GetValue(TypeStringProperty) as string);
            // A TypeString that names no resolvable type also reaches this point and falls back to
            // the assembly-level lookup.
            if (clrType == null)
            {
                if (root == null)
                {
                    return GetType(GetAssemblyLevelResource(null));
                }
                else return GetType(GetAssemblyLevelResource(root.GetType()));
            }
            else
                return clrType;
            #endregion
        }
    }
}
