/*
 * Converts a value to a target type with nullable and enum support. The generic and Type-based
 * overloads take the same path: they unwrap Nullable<T>, parse enum names from strings and
 * otherwise hand off to Convert.ChangeType.
 */
using System;
using System.Linq;

namespace Minolin.Core.SqlHelper.Entity
{
    public class SqlValue
    {
        /// <summary>
        /// تغییر نوع داده شی یا متغیر - ایجاد شده برای پشتیبانی از انواع نولبل
        /// </summary>
        /// <typeparam name="T">نوع داده رشته</typeparam>
        /// <param name="value">مقدار</param>
        /// <returns>مقدار پس از تغییر نوع</returns>
        public static T ChangeType<T>(object value)
        {
            Type t = typeof(T);
            // True only for a closed Nullable<>, because its generic definition is compared with
            // Nullable<> itself.
            if (t.IsGenericType && t.GetGenericTypeDefinition().IsAssignableFrom(typeof(Nullable<>)))
            {
                if (value == null)
                {
                    // A null value for a nullable target gives null instead of reaching Convert.
                    return default(T);
                }
                t = t.GetGenericArguments().First();
                if (t.IsEnum)
                {
                    if (value is string)
                    {
                        // Enum.Parse matches names case-sensitively and also accepts numeric
                        // strings such as "2".
                        return (T)Enum.Parse(t, (string)value);
                    }
                    else
                    {
                        return (T)value;
                    }
                }
                // ChangeType<int?>("5") converts "5" to int 5 and boxes it back as int?.
                return (T)Convert.ChangeType(value, t);
            }
            else
            {
                if (t.IsEnum)
                {
                    if (value is string)
                    {
                        return (T)Enum.Parse(t, (string)value);
                    }
                    else
                    {
                        return (T)value;
                    }
                }
                return (T)Convert.ChangeType(value, t);
            }
        }
        public static object ChangeType(object value, Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition().IsAssignableFrom(typeof(Nullable<>)))
            {
                if (value == null)
                {
                    return null;
                }
                type = type.GetGenericArguments().First();
                if (type.IsEnum)
                {
                    if (value is string)
                    {
                        return Enum.Parse(type, (string)value);
                    }
                    else
                    {
                        // Enum.ToObject turns a number into the member with that value, so 2
                        // becomes the enum member whose value is 2.
                        return Enum.ToObject(type, value);
                    }
                }
                return Convert.ChangeType(value, type);
            }
            else
            {
                if (type.IsEnum)
                {
                    if (value is string)
                    {
                        return Enum.Parse(type, (string)value);
                    }
                    else
                    {
                        return Enum.ToObject(type, value);
                    }
                }
                return Convert.ChangeType(value, type);
            }
        }
    }
}
