/*
 * A class attribute, repeatable and inherited, that pairs one dependent property name with each
 * target name and keeps the pairs in Targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Solmevel.Silverlight
{
    [AttributeUsageAttribute(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class PropertyDependencyAttribute : System.Attribute
    {
        public PropertyDependencyAttribute(String dependent, String target, params String[] targets)
        {
            Dependent = dependent;
            // The params targets come first and the required target is appended last. For example,
            // ("Total","Price","Qty") gives [(Total,Qty),(Total,Price)].
            Targets = targets.Select(n => Tuple.Create(dependent, n)).ToList();
            Targets.Add(Tuple.Create(dependent, target));
        }

        public List<Tuple<String, String>> Targets
        {
            get;
            private set;
        }

        public String Dependent
        {
            get;
            private set;
        }
    }
}
