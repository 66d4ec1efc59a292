/*
 * Attribute that tags a method with one integer ID, read back through reflection. At most one is
 * allowed per method, and overriding methods inherit it.
 */
using System;

namespace Minolin.DeviceConsole.ClientSocket
{
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public sealed class MethodIDAttribute : Attribute
    {
        public MethodIDAttribute(int id)
        {
            this.ID = id;
        }

        public int ID { get; private set; }
    }
}
