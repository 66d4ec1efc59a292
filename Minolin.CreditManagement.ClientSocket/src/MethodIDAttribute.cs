/*
 * Attribute tagging a method with one integer ID, readable by reflection; once per method,
 * inherited by overrides.
 */
using System;

namespace Minolin.CreditManagement.ClientSocket
{
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public sealed class MethodIDAttribute : Attribute
    {
        public MethodIDAttribute(int id)
        {
            ID = id;
        }
        public int ID { get; private set; }
    }

}
