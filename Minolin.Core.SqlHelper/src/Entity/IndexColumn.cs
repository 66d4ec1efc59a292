/*
 * Immutable record that pairs a column index and name with a reflected property; all three are set
 * once in the constructor.
 */
using System.Reflection;

namespace Minolin.Core.SqlHelper.Entity
{
    internal class IndexColumn
    {

        public IndexColumn(int index, string name, PropertyInfo property)
        {
            Index = index;
            Name = name;
            Property = property;
        }

        public int Index { get; }
        public string Name { get; }
        public PropertyInfo Property { get; }
    }

}
