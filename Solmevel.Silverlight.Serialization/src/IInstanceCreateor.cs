/*
 * Contract for producing an object of a given Type.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    public interface IInstanceCreateor
    {
        object CreateInstance(Type type);
    }
}
