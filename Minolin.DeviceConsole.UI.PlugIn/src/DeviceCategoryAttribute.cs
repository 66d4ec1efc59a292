/*
 * Tags a class with a numbered device category, its description and the identification types it
 * supports. AllowMultiple lets one class carry several categories, and Inherited passes them to
 * subclasses.
 */
using System;
using System.Linq;

namespace Minolin.DeviceConsole.UI.PlugIn
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class DeviceCategoryAttribute : Attribute
    {
        public DeviceCategoryAttribute(int id, string description, params IdentificationType[] identificationType)
        {
            // The id must be 1 or more and the description non-empty. A call that lists no
            // identification types stores an empty array, not null.
            if (id <= 0)
                throw new ArgumentException("ID Can not be lower from 1");

            if (String.IsNullOrEmpty(description))
                throw new ArgumentException("description can not be null or empty");

            this.ID = id;
            this.Description = description;
            this.IdentificationType = identificationType;
        }
        public int ID { get; private set; }
        public string Description { get; private set; }
        public IdentificationType[] IdentificationType { get; private set; }
    }
}
