/*
 * Attribute that gives a plug-in class one string ID; it is not inherited, so each derived class
 * needs its own.
 */
using System;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class PluginIDAttribute : Attribute
    {
        public PluginIDAttribute(string ID)
        {
            this.ID = ID;
        }

        public String ID { get; private set; }
    }
}
