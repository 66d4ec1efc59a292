/*
 * Supplies a property's default value in one of three modes. It can be a plain value converted to
 * the property type, or an object built by a constructor found from parameter values or types. It
 * can also be a collection built with a parameterless constructor and filled from strings. Prepare
 * must run once with the property type before GetValue, because it converts the plain value and
 * resolves the constructor that GetValue invokes. FileSettings calls it in its constructor.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Minolin.Core;

[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
public sealed class DefaultAttribute : Attribute
{
    /// <summary>
    /// Which fields are non-null selects the mode: prvCollectionItems means a filled collection,
    /// prvParameterValues means a constructor call, and neither means a plain value.
    /// </summary>
    private object prvDefaultValue;
    private Type[] prvParameterTypes;
    private object[] prvParameterValues;
    private ConstructorInfo prvContructor;
    private string[] prvCollectionItems;

    public DefaultAttribute(object defaultValue)
    {
        prvDefaultValue = defaultValue;
    }

    /// <summary>
    /// A string[] argument binds to this overload rather than the object[] one, so string arrays
    /// always mean collection items.
    /// </summary>
    public DefaultAttribute(string[] collectionItems)
    {
        prvCollectionItems = collectionItems;
    }

    public DefaultAttribute(object[] contructorParameterValues)
    {
        prvParameterValues = contructorParameterValues;
    }

    public DefaultAttribute(Type[] contructorParameterTypes, object[] contructorParameterValues)
    {
        prvParameterTypes = contructorParameterTypes;
        prvParameterValues = contructorParameterValues;
    }

    internal void Prepare(Type type)
    {
        if (prvParameterValues == null && prvCollectionItems == null)
            prvDefaultValue = prvDefaultValue.ChangeTypeTo(type);
        else
        {
            if (prvCollectionItems != null)
            {
                // An empty argument array matches Type.EmptyTypes, so the later Invoke calls the
                // parameterless constructor.
                prvParameterValues = new object[0];
                prvContructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null);
            }
            else
            {
                if (prvParameterTypes == null)
                {
                    // Parameter types are inferred from the values' runtime types, for example {3,
                    // "x"} looks up a constructor taking (int, string). A null value has no type,
                    // hence the exception.
                    if (prvParameterValues.Any(n => n == null))
                        throw new InvalidOperationException("Can not determine parameter Type");
                    else
                        prvParameterTypes = prvParameterValues.Select(n => n.GetType()).ToArray();

                }
                prvContructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, prvParameterTypes, null);
            }
        }
    }

    public object GetValue()
    {
        if (prvParameterValues == null && prvCollectionItems == null)
            return prvDefaultValue;
        else
        {
            // Builds a fresh object on every call, so properties never share one default instance.
            var newObj = prvContructor.Invoke(prvParameterValues);
            var newObjType = newObj.GetType();
            var interfaces = newObjType.GetInterfaces();
            if (prvCollectionItems != null && interfaces.Length > 0)
            {
                // Dictionaries are checked first because IDictionary<K,V> also implements
                // ICollection<KeyValuePair<K,V>>. Checking ICollection first would pick the wrong
                // Add.
                if (interfaces.Any(n => n.IsGenericType && n.GetGenericTypeDefinition() == typeof(IDictionary<,>)))
                {
                    var itriDic = interfaces.First(n => n.IsGenericType && n.GetGenericTypeDefinition() == typeof(IDictionary<,>));
                    var gTypes = itriDic.GetGenericArguments();
                    var mthAdd = newObjType.GetMethod("Add", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, gTypes, null);
                    var key = false;
                    string k = null;
                    // Items alternate between key and value. {"a","1","b","2"} adds a→1 and b→2
                    // after converting each string to the generic argument types. An odd trailing
                    // item is held as a key but never added.
                    foreach (string item in prvCollectionItems)
                    {
                        if (key)
                            mthAdd.Invoke(newObj, new object[] { k.ChangeTypeTo(gTypes[0]), item.ChangeTypeTo(gTypes[1]) });
                        else
                            k = item;
                        key = !key;
                    }
                }
                else if (interfaces.Any(n => n.IsGenericType && n.GetGenericTypeDefinition() == typeof(ICollection<>)))
                {
                    var itriDic = interfaces.First(n => n.IsGenericType && n.GetGenericTypeDefinition() == typeof(ICollection<>));
                    var gTypes = itriDic.GetGenericArguments();
                    var mthAdd = newObjType.GetMethod("Add", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, gTypes, null);
                    foreach (string item in prvCollectionItems)
                    {
                        // Each string is converted to the collection's element type before Add.
                        mthAdd.Invoke(newObj, new object[] { item.ChangeTypeTo(gTypes[0]) });
                    }
                }
            }
            return newObj;
        }
    }
}
