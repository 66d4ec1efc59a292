using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using Solmevel;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Creates plugin.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the plugin to be created.
    /// </typeparam>
    public abstract class PlugInFactory<T> : IPlugInFactory where T : class, IPlugIn
    {
        /// <summary>
        /// A dictionary that contains plugins.
        /// </summary>
        protected readonly Dictionary<string, Type> PlugIns;

        /// <summary>
        /// Each entry maps a plug-in key to the ParameterTypes field (which may be null) and the
        /// list of ResourceBound fields, each with its fallback text.
        /// </summary>
        private readonly Dictionary<string, Multi<FieldInfo, List<Multi<FieldInfo, string>>>> prvResources;
        /// <summary>
        /// Each caption holds the plug-in key, the lower-cased field name, the culture name and the
        /// caption value. Captions from all files are collected here.
        /// </summary>
        private readonly List<Multi<string, string, string, string>> prvValues;
        Dictionary<string, Attribute[]> prvPlugInCustomAttributes;

        /// <summary>
        /// The path where to search for plug-ins.
        /// </summary>
        /// <returns></returns>
        protected abstract string PlugInsPath { get; }

        /// <summary>
        /// Creates a plugin factory.
        /// </summary>
        public PlugInFactory()
        {
            this.PlugIns = new Dictionary<string, Type>();
            this.prvResources = new Dictionary<string, Multi<FieldInfo, List<Multi<FieldInfo, string>>>>();
            this.prvValues = new List<Multi<string, string, string, string>>();
            this.prvPlugInCustomAttributes = new Dictionary<string, Attribute[]>();
        }

        /// <summary>
        /// Queries a dll for new plug-in.
        /// </summary>
        /// <param name="dllFilePath">
        /// dll file path.
        /// </param>
        public string[] QueryPlugIns(string dllFilePath)
        {
            List<string> list = new List<string>();
            XmlDocument xmlDoc = new XmlDocument();
            // Setting the resolver to null stops the caption files from pulling in external DTDs
            // or entities.
            xmlDoc.XmlResolver = null;
            int lpidx = dllFilePath.LastIndexOf('.');
            // The caption file sits next to the dll with the extension replaced. For example,
            // C:\p\Drv.dll gives C:\p\Drv.xml.
            string xmlFile = dllFilePath.Substring(0, lpidx + 1) + "xml";
            if (File.Exists(xmlFile))
            {
                xmlDoc.Load(xmlFile);
                // Every caption element needs key, fieldname, culture and value attributes. If any
                // is missing, the access throws NullReferenceException.
                this.prvValues.AddRange((from XmlElement n in xmlDoc.GetElementsByTagName("caption")
                                        select Multi.Create(n.Attributes["key"].Value, n.Attributes["fieldname"].Value.ToLower(), n.Attributes["culture"].Value, n.Attributes["value"].Value)).Except(this.prvValues));
            }
            Assembly assembly;

            try
            {
                // LoadFile ignores the load-from context, unlike QueryPlugIns(), which uses
                // LoadFrom. The returned list always stays empty.
                assembly = Assembly.LoadFile(dllFilePath);
                this.LoadTypes(assembly);
            }
            catch (BadImageFormatException) { }

            return list.ToArray();
        }

        /// <summary>
        /// Queries the plug-ins folder to detect new plug-ins.
        /// </summary>
        public void QueryPlugIns()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // Only the top folder is searched. Captions are read before the assembly is loaded, so
            // they are ready when instances are created.
            string[] files = Directory.GetFiles(this.PlugInsPath, "*.dll");

            foreach (var item in files)
            {
                int lpidx = item.LastIndexOf('.');
                string xmlFile = item.Substring(0, lpidx + 1) + "xml";
                if (File.Exists(xmlFile))
                {
                    xmlDoc.Load(xmlFile);
                    this.prvValues.AddRange((from XmlElement n in xmlDoc.GetElementsByTagName("caption")
                                            select Multi.Create(n.Attributes["key"].Value, n.Attributes["fieldname"].Value.ToLower(), n.Attributes["culture"].Value, n.Attributes["value"].Value)).Except(this.prvValues));

                }
                Assembly assembly;

                try
                {
                    assembly = Assembly.LoadFrom(item);
                    this.LoadTypes(assembly);
                }
                catch (BadImageFormatException) { }
            }
        }

        /// <summary>
        /// Load types an assembly.
        /// </summary>
        /// <param name="a">
        /// Assembly.
        /// </param>
        private void LoadTypes(Assembly a)
        {
            Type[] types = null;

            // Get the types defined in the assembly that are plugin.
            types = a.GetTypes();

            Type templateType = typeof(T);
            foreach (Type t in types.Where(n => templateType.IsAssignableFrom(n) && !n.IsAbstract))
            {
                var plugInAttributes = t.GetCustomAttributes(typeof(PlugInAttribute), true);
                string key;
                if (plugInAttributes.Length == 0)
                {
                    key = t.FullName;
                }
                else
                {
                    key = ((PlugInAttribute)plugInAttributes[0]).Key;
                }

                // A type already known under its key (its dll was queried before) is skipped. Add
                // throws when another type has the key already, so duplicate keys fail.
                if (this.PlugIns.ContainsKey(key) && this.PlugIns[key] == t)
                    continue;
                this.PlugIns.Add(key, t);

                // Check resource bounded properties.
                var prop = t.GetField("ParameterTypes", BindingFlags.NonPublic | BindingFlags.Instance);
                var fs = new List<Multi<FieldInfo, string>>();
                this.prvResources.Add(key, Multi.Create(prop, fs));

                var fields = from n in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                             select new { Field = n, Atts = n.GetCustomAttributes(typeof(ResourceBoundAttribute), true) } into f
                             where f.Atts.Length != 0
                             select new { Field = f.Field, Attribute = (ResourceBoundAttribute)f.Atts[0] };

                foreach (var item in fields)
                {
                    fs.Add(new Multi<FieldInfo, string>(item.Field, item.Attribute.DefaultValue));
                }

                // Remind custom attributes. (Except Parameter and PlugIn attributes.)
                this.prvPlugInCustomAttributes.Add(key, t.GetCustomAttributes(true).Where(n => !(n is PlugInAttribute || n is PlugInParameterAttribute)).Cast<Attribute>().ToArray());
            }
        }

        /// <summary>
        /// Returns custom attributes of a plugin.
        /// </summary>
        /// <param name="key">
        /// Key of he plugin.
        /// </param>
        public AT[] GetCustomAttribute<AT>(string key) where AT : Attribute
        {
            // Null means the key is unknown; an empty array means the plug-in is known but has no
            // attribute of that type.
            if (this.prvPlugInCustomAttributes.ContainsKey(key))
            {
                var atts = this.prvPlugInCustomAttributes[key];
                return atts.Where(n => n is AT).Cast<AT>().ToArray();
            }
            else
                return null;
        }

        /// <summary>
        /// Returns custom attributes of a plugin.
        /// </summary>
        /// <param name="key">
        /// Key of he plugin.
        /// </param>
        public AT GetCustomAttribute<AT>(string key, byte index) where AT : Attribute
        {
            var atts = this.GetCustomAttribute<AT>(key);

            if (atts == null)
                return null;
            else
                return atts[index];
        }

        /// <summary>
        /// Creates a new instance of a plugin type.
        /// </summary>
        /// <param name="name">
        /// Name of the plugin.
        /// </param>
        public virtual T CreatePlugInInstance(string name)
        {
            return this.CreatePlugInInstance(name, null);
        }

        /// <summary>
        /// Creates a new instance of a plugin type.
        /// </summary>
        /// <param name="name">
        /// Name of the plugin.
        /// </param>
        /// <param name="paramValues">
        /// Parameter valeus to be passed to plugin constructor.
        /// </param>
        protected T CreatePlugInInstance(string name, object[] paramValues)
        {
            if (paramValues == null)
            {
                return this.CreatePlugInInstance(name, Type.EmptyTypes, null);
            }
            else
                return this.CreatePlugInInstance(name, paramValues.Select(n => n.GetType()).ToArray(), paramValues);
        }

        /// <summary>
        /// Creates a new instance of a plugin type.
        /// </summary>
        /// <param name="name">
        /// Name of the plugin.
        /// </param>
        /// <param name="paramValues">
        /// Parameter valeus to be passed to the plugin constructor.
        /// </param>
        /// <param name="paramTypes">
        /// Parameter types to be passed to the plugin constructor.
        /// </param>
        protected T CreatePlugInInstance(string name, Type[] paramTypes, object[] paramValues)
        {
            // An unknown name throws KeyNotFoundException. A missing constructor makes ci null, so
            // Invoke throws NullReferenceException.
            var ci = this.PlugIns[name].GetConstructor(paramTypes);
            var obj = (T)ci.Invoke(paramValues);

            if (this.prvResources.ContainsKey(name))
            {
                // Captions must match the current culture name exactly. For example, "de-DE" does
                // not fall back to "de".
                string cul = Thread.CurrentThread.CurrentCulture.Name;
                var values = this.prvValues.Where(n => n.Item1 == name).ToList();
                var res = this.prvResources[name];

                foreach (var item in res.Item2)
                {
                    var value = values.FirstOrDefault(n => n.Item2 == item.Item1.Name.ToLower() && n.Item3 == cul);
                    if (value == null)
                    {
                        // Without a caption, the field gets the fallback text from its
                        // ResourceBound attribute.
                        item.Item1.SetValue(obj, item.Item2);
                    }
                    else
                    {
                        item.Item1.SetValue(obj, value.Item4);
                    }
                }

                // Fill dictionary properties, if any.
                if (res.Item1 != null)
                {
                    // The cast needs Dictionary<string, Multi<string, Type>>. PlugIn's
                    // ParameterTypes has a different value type, so the as-cast gives null there,
                    // and there are no parameter captions to fill.
                    var properties = res.Item1.GetValue(obj) as Dictionary<string, Multi<string, Type>>;

                    var itemsProps = values.Where(n => properties != null && properties.Any(m => n.Item2 == m.Key.ToLower() && n.Item3 == cul)).ToArray();
                    foreach (var item in itemsProps)
                    {
                        // The caption's lower-cased field name is matched to the property key
                        // regardless of case.
                        var propKey = properties.Keys.First(k => k.ToLower() == item.Item2);
                        var oldVal = properties[propKey];
                        properties[propKey] = new Multi<string, Type>(item.Item4, oldVal.Item2);

                    }

                }
            }
            return obj;
        }

        /// <summary>
        /// Gets the keys of these known plugins.
        /// </summary>
        public System.Collections.Generic.ICollection<string> GetPlugIns()
        {
            return this.PlugIns.Keys;
        }

        #region IPlugInFactory Members

        object IPlugInFactory.CreatePlugInInstance(string name)
        {
            return this.CreatePlugInInstance(name);
        }

        object IPlugInFactory.CreatePlugInInstance(string name, object[] paramValues)
        {
            return this.CreatePlugInInstance(name, paramValues);
        }

        object IPlugInFactory.CreatePlugInInstance(string name, Type[] paramTypes, object[] paramValues)
        {
            return this.CreatePlugInInstance(name, paramTypes, paramValues);
        }
        #endregion
    }
}
