/*
 * Finds plug-ins by loading every DLL under a folder and its subfolders and matching their types
 * against seven fixed contract interfaces. Each matching class with a non-blank PlugIn key is
 * created once, and three lookups are filled together: Types by key, TypesParameters by class, and
 * PlugIns by contract and then key. All work runs in the constructor, and nothing in this class
 * adds to the lookups afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

using Minolin.Core.ParkingManagement.PlugIn;

namespace Minolin.Core.ParkingManagement.PlugIns.PlugIn
{
    public class PlugInManager
    {
        /// <summary>
        /// Trimmed plug-in key to (Description, implementing class, TypeID); for example Key "
        /// Relay1 " on an IRelayPlugIn class gives Types["Relay1"] = (description, class, 5).
        /// </summary>
        public Dictionary<string, Tuple<string, Type, byte>> Types { get; private set; } = new Dictionary<string, Tuple<string, Type, byte>>();
        /// <summary>
        /// Implementing class to its (Key, Description, DefaultValue) parameter list.
        /// </summary>
        public Dictionary<Type, List<Tuple<string, string, string>>> TypesParameters { get; private set; } = new Dictionary<Type, List<Tuple<string, string, string>>>();
        /// <summary>
        /// Contract interface to a map from plug-in key to its single shared instance.
        /// </summary>
        public Dictionary<Type, Dictionary<string, object>> PlugIns { get; private set; } = new Dictionary<Type, Dictionary<string, object>>();

        /// <summary>
        /// سازنده اصلی مدیریت پلاگین ها
        /// </summary>
        /// <param name="path">مسیر فولدر پلاگین ها</param>
        public PlugInManager(string path)
        {
            // Only these contracts are scanned for.
            List<Type> plugInTypes = new List<Type>() { typeof(ILanPosPlugIn), typeof(IComPosPlugIn), typeof(ICameraPlugIn), typeof(IRelayPlugIn), typeof(IPrinterPlugIn), typeof(ICardReaderPlugIn), typeof(ISevenSegmentPlugIn) };

            // The search is recursive, so DLLs in subfolders are loaded too.
            var files = Directory.GetFiles(path, "*.dll", SearchOption.AllDirectories);
            foreach (var file in files)
            {
                // No load or reflection error is caught, so any failure here or in GetTypes leaves
                // the constructor.
                Assembly DLL = Assembly.LoadFrom(file);

                foreach (Type Type in plugInTypes)
                {
                    // A type matches when it lists the contract among its interfaces, so a class
                    // implementing two contracts is visited once for each.
                    var types = DLL.GetTypes().Where(
                        n => n.GetInterfaces().Any(
                            k => k.IsGenericType && k.GetGenericTypeDefinition() == Type || !k.IsGenericType && k == Type)
                    );
                    // Collects this DLL's plug-ins for one contract before they are merged into
                    // PlugIns.
                    Dictionary<string, object> plugins = new Dictionary<string, object>();
                    foreach (var type in types)
                    {
                        PlugInAttribute Attribute = type.GetCustomAttribute<PlugInAttribute>(true);
                        // Classes without the attribute or with a blank key are skipped entirely.
                        if (Attribute == null || Attribute.Key == null || Attribute.Key.Trim() == string.Empty)
                            continue;

                        List<Tuple<string, string, string>> tps = GetTypeParameters(type);

                        if (tps != null)
                        {
                            List<Tuple<string, string, string>> tpst = new List<Tuple<string, string, string>>();
                            foreach (var tp in tps)
                                tpst.Add(tp);

                            // Every keyed class gets an entry here, possibly an empty list. Add
                            // throws on a repeated class, which happens when one class implements
                            // two scanned contracts.
                            TypesParameters.Add(type, tpst);
                        }

                        // Needs a public parameterless constructor; this one instance is what
                        // PlugIns hands out.
                        var plugin = Activator.CreateInstance(type);
                        // The key is stored untrimmed here, while Types uses the trimmed form.
                        plugins.Add(Attribute.Key, plugin);
                        // Reads TypeID through the contract's own property, so the interface
                        // default applies unless the class supplies its own.
                        var ID = (byte)type.GetInterface(Type.Name).GetProperty("TypeID").GetValue(plugin);
                        Tuple<string, Type, byte> tuple = Tuple.Create(Attribute.Description, type, ID);
                        // Add throws if the trimmed key was already registered by any DLL or
                        // contract.
                        this.Types.Add(Attribute.Key.Trim(), tuple);
                    }

                    if (plugins.Count > 0)
                        if (!this.PlugIns.TryGetValue(Type, out Dictionary<string, object> item))
                        {
                            this.PlugIns.Add(Type, plugins);
                        }
                        else
                        {
                            // Merges into the existing map for this contract; a key repeated
                            // across DLLs makes Add throw.
                            foreach (KeyValuePair<string, object> key in plugins)
                                item.Add(key.Key, key.Value);
                        }
                }

            }
        }

        /// <summary>
        /// Gathers all PlugInParameter attributes, drops blank keys, and trims the rest.
        /// </summary>
        static public List<Tuple<string, string, string>> GetTypeParameters(Type type)
        {
            return type.GetCustomAttributes<PlugInParameterAttribute>().Where(n => n.Key != null && n.Key.Trim() != string.Empty).Select(n => Tuple.Create(n.Key.Trim(), n.Description, n.DefaultValue)).ToList();
        }

    }
}
