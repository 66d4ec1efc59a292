using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using System.Reflection;
using System.ComponentModel;
using System.Windows;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// Resolves types by their full name across the loaded assemblies.
    /// </summary>
    public static class TypeResolver
    {
        private static readonly Dictionary<String, Type[]> Types;
        private static readonly Object Sync;
        private static readonly Assembly[] Assemblies;
        public static readonly Assembly EntryPointAssembly;

        static TypeResolver()
        {
            // In a design tool every field stays null, so Resolve and GetType would throw there.
            if (DesignerProperties.IsInDesignTool)
                return;

            Types = new Dictionary<String, Type[]>();
            Sync = ((System.Collections.ICollection)Types).SyncRoot;
            Assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // Matches by substring of the assembly's full name; First throws if no loaded assembly
            // matches.
            EntryPointAssembly = Assemblies.First(n => n.FullName.Contains(Deployment.Current.EntryPointAssembly));
        }

        public static Type[] Resolve(String fullTypeName)
        {
            Type[] types;

            lock (Sync)
            {
                // Found types are cached per name under a lock so concurrent callers share one
                // lookup; a name not found yet is searched again in the assemblies loaded by then.
                if (Types.ContainsKey(fullTypeName))
                    types = Types[fullTypeName];
                else
                {
                    // Several assemblies may define the same full name, hence an array.
                    types = AppDomain.CurrentDomain.GetAssemblies().Select(n => n.GetType(fullTypeName)).Where(n => n != null).ToArray();
                    if (types.Length > 0)
                        Types.Add(fullTypeName, types);
                }
            }
            return types;
        }

        public static Type GetType(String fullTypeName)
        {
            Type t = Resolve(fullTypeName).FirstOrDefault();
            return t;
        }

        public static Type[] GetTypes(params String[] fullTypeName)
        {
            // Returns null in the array for each name that resolved to nothing.
            return fullTypeName.Select(m => GetType(m)).ToArray();
        }
    }
}
