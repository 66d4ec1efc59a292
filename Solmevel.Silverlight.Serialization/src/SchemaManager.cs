/*
 * Wraps a type generated at run time from a map of member name to Type, and reads and writes that
 * type's members by name through reflection. The constructor has the shared dynamic module build
 * the type, then indexes its public fields or public properties by name. Every indexer and
 * aggregate looks names up in that index, so an unknown name throws KeyNotFoundException. The
 * aggregates project one member across a sequence of instances and choose the LINQ overload from
 * the member's type, unwrapping Nullable<T> first. Enumerating the manager yields the member
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Solmevel.Silverlight.Emit;
using Solmevel.Silverlight.Serialization;
using System.Collections;

namespace Solmevel.Silverlight.Serialization
{
    public class SchemaManager : IEnumerable<string>
    {
        /// <summary>
        /// The static constructor creates one in-memory dynamic assembly and module, shared by
        /// every SchemaManager; AssemblyBuilderAccess.Run means the assembly can run but not be
        /// saved.
        /// </summary>
        readonly static AssemblyBuilder AssemblyBuilder;
        readonly static ModuleBuilder Module;
        static SchemaManager()
        {
            AssemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Dynamic"),AssemblyBuilderAccess.Run );
            Module = AssemblyBuilder.DefineDynamicModule("DynamicModule");
        }
        /// <summary>
        /// Maps member name to its FieldInfo or PropertyInfo; the constructor flag decides which of
        /// the two kinds is stored.
        /// </summary>
        Dictionary<string, MemberInfo> prvSchema;
        /// <summary>
        /// Called by DataFormatter.Deserialize with the datatable name plus "_type" and the column
        /// map.
        /// </summary>
        internal SchemaManager(string name, Dictionary<string, Type> schema,bool defineMembersAsFields)
        {
            DynamicType = Module.CreateType(name, schema,defineMembersAsFields);
            if (defineMembersAsFields)
            {
                prvSchema = DynamicType.GetFields().ToDictionary(n => n.Name, m => (MemberInfo)m);
            }
            else
            {
                prvSchema = DynamicType.GetProperties().ToDictionary(n => n.Name, m => (MemberInfo)m);
            }
        }

        public Type DynamicType
        {
            get;
            private set;
        }
        /// <summary>
        /// Chooses the reflection call by member kind; a property is read with no index arguments.
        /// </summary>
        object GetValue(object item, MemberInfo member)
        {
            if (member is PropertyInfo)
            {
                return ((PropertyInfo)member).GetValue(item, null);
            }
            else
            {
                return ((FieldInfo)member).GetValue(item);
            }
        }
        /// <summary>
        /// Gets or sets one member of one instance. The value must be assignable to the member's
        /// type, so a boxed int fits an int? member.
        /// </summary>
        public object this[object item, string member]
        {
            get
            {
                MemberInfo memInfo = prvSchema[member];
                return GetValue(item, memInfo);
            }
            set
            {
                MemberInfo memInfo = prvSchema[member];
                if (memInfo is PropertyInfo)
                {
                    ((PropertyInfo)memInfo).SetValue(item, value, null);
                }
                else
                {
                    ((FieldInfo)memInfo).SetValue(item, value);
                }
            }
        }
        /// <summary>
        /// Returns the declared type, which may be Nullable&lt;T&gt;; callers unwrap it themselves.
        /// </summary>
        public Type this[string member]
        {
            get
            {
                MemberInfo memInfo = prvSchema[member];
                if (memInfo is PropertyInfo)
                {
                    return ((PropertyInfo)memInfo).PropertyType;
                }
                else
                {
                    return ((FieldInfo)memInfo).FieldType;
                }
            }
        }
        /// <summary>
        /// Select is deferred, so reflection runs each time the result is enumerated, not when the
        /// indexer is called.
        /// </summary>
        public IEnumerable this[IEnumerable items, string member]
        {
            get
            {
                MemberInfo memInfo = prvSchema[member];
                return items.Cast<object>().Select(n => GetValue(n, memInfo));
            }
        }
        public object CreateInstance()
        {
            return Activator.CreateInstance(DynamicType);
        }
        /// <summary>
        /// Returns a boxed total whose type depends on the member's type, or null for types without
        /// a sum, such as string, bool or DateTime. An empty sequence gives zero.
        /// </summary>
        public object Sum(IEnumerable data, string member)
        {
            var items = this[data, member];
            var type = this[member];
            if ( type.IsGenericType &&  type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                type = type.GetGenericArguments()[0];
            }
            // TimeSpan is checked before the type code because Type.GetTypeCode reports Object for
            // it.
            if (type == typeof(TimeSpan))
            {
                TimeSpan span = TimeSpan.Zero;
                foreach (TimeSpan n in items)
                {
                    span += n;
                }
                return span;
            }
            var typeCode = Type.GetTypeCode(type);
            switch (typeCode)
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    // Every integer type is widened to long, so the result is a boxed long. For
                    // example, byte values 200 and 100 give 300L instead of overflowing byte.
                    // Convert.ToInt64 throws OverflowException for a UInt64 above long.MaxValue.
                    return items.Cast<object>().Select(n => Convert.ToInt64(n)).Sum();
                case TypeCode.Decimal:
                    // Cast unboxes to the exact type, which works here because the member is
                    // decimal or decimal?.
                    return items.Cast<decimal>().Sum();
                case TypeCode.Double:
                    return items.Cast<double>().Sum();
                case TypeCode.Single:
                    return items.Cast<float>().Sum();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Integers and decimal average as decimal, double as double and float as float; other
        /// types give null. On an empty sequence, Average throws InvalidOperationException.
        /// </summary>
        public object Average(IEnumerable data, string member)
        {
            var type = this[member];
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                type = type.GetGenericArguments()[0];
            }
            var typeCode = Type.GetTypeCode(type);
            var items = this[data, member];
            switch (typeCode)
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Decimal:
                    // Converting to decimal keeps fractions: int values 1 and 2 give 1.5m, not 1.
                    return items.Cast<object>().Select(n => Convert.ToDecimal(n)).Average();
                case TypeCode.Double:
                    return items.Cast<double>().Average();
                case TypeCode.Single:
                    return items.Cast<float>().Average();
                default:
                    return null;
            }
        }
        /// <summary>
        /// Each integer type is cast to its own CLR type, because Cast&lt;T&gt; unboxes only the
        /// exact type; a boxed short cast to int throws InvalidCastException. The result keeps the
        /// member's type. An empty sequence throws InvalidOperationException.
        /// </summary>
        public object Min(IEnumerable data, string member)
        {
            var items = this[data, member];
            var type = this[member];
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                type = type.GetGenericArguments()[0];
            }
            if (type == typeof(TimeSpan))
            {
                return items.Cast<TimeSpan>().Min();
            }
            var typeCode = Type.GetTypeCode(type);
            switch (typeCode)
            {
                case TypeCode.Decimal:
                    return items.Cast<decimal>().Min();
                case TypeCode.Double:
                    return items.Cast<double>().Min();
                case TypeCode.SByte:
                    return items.Cast<sbyte>().Min();
                case TypeCode.Int16:
                    return items.Cast<short>().Min();
                case TypeCode.Int32:
                    return items.Cast<int>().Min();
                case TypeCode.Int64:
                    return items.Cast<long>().Min();
                case TypeCode.Byte:
                    return items.Cast<byte>().Min();
                case TypeCode.UInt16:
                    return items.Cast<ushort>().Min();
                case TypeCode.UInt32:
                    return items.Cast<uint>().Min();
                case TypeCode.UInt64:
                    return items.Cast<ulong>().Min();
                case TypeCode.Single:
                    return items.Cast<float>().Min();
                // DateTime is supported here and in Max, but Sum and Average return null for it.
                case TypeCode.DateTime:
                    return items.Cast<DateTime>().Min();
                default:
                    return null;
            }
        }
        /// <summary>
        /// Follows the same type dispatch as Min, so the result keeps the member's type and
        /// unsupported types return null.
        /// </summary>
        public object Max(IEnumerable data, string member)
        {
            var items = this[data, member];
            var type = this[member];
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                type = type.GetGenericArguments()[0];
            }
            if (type == typeof(TimeSpan))
            {
                return items.Cast<TimeSpan>().Max();
            }
            var typeCode = Type.GetTypeCode(type);
            switch (typeCode)
            {
                case TypeCode.Decimal:
                    return items.Cast<decimal>().Max();
                case TypeCode.Double:
                    return items.Cast<double>().Max();
                case TypeCode.SByte:
                    return items.Cast<sbyte>().Max();
                case TypeCode.Int16:
                    return items.Cast<short>().Max();
                case TypeCode.Int32:
                    return items.Cast<int>().Max();
                case TypeCode.Int64:
                    return items.Cast<long>().Max();
                case TypeCode.Byte:
                    return items.Cast<byte>().Max();
                case TypeCode.UInt16:
                    return items.Cast<ushort>().Max();
                case TypeCode.UInt32:
                    return items.Cast<uint>().Max();
                case TypeCode.UInt64:
                    return items.Cast<ulong>().Max();
                case TypeCode.Single:
                    return items.Cast<float>().Max();
                case TypeCode.DateTime:
                    return items.Cast<DateTime>().Max();
                default:
                    return null;
            }
        }

        #region IEnumerable<string> Members

        /// <summary>
        /// Yields the member names in the dictionary's enumeration order.
        /// </summary>
        public IEnumerator<string> GetEnumerator()
        {
            return prvSchema.Keys.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return prvSchema.Keys.GetEnumerator();
        }

        #endregion
    }
}
