/*
 * Picks how a FileSettings subclass is written and read. FileSettings uses the first instance
 * found and otherwise keeps the enum default.
 */
using System;

namespace Minolin.Core;

[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
public sealed class SerializationAttribute(SerializationType serializationType) : Attribute
{
    public SerializationType SerializationType
    {
        get { return prvSerializationType; }
    }
    private readonly SerializationType prvSerializationType = serializationType;
}
