using System;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class CategoryAttribute : Attribute
    {
        /// <summary>
        /// An empty keyName throws. The id and identificationTypes checks build exceptions but never
        /// throw them: category 0 is in use.
        /// </summary>
        public CategoryAttribute(int id, string keyName, params DeviceIdentificationType[] identificationTypes)
        {
            if (id <= 0)
                new ArgumentException("ID Can not be lower from 1");

            if (string.IsNullOrEmpty(keyName))
                throw new ArgumentException("description can not be null or empty");

            if (identificationTypes == null)
                new ArgumentException("identificationTypes can not be null or empty");

            this.ID = id;
            this.KeyName = keyName;
            this.IdentificationTypes = identificationTypes;
        }

        /// <summary>
        /// Also exposed by plug-ins through GetCategoty; ISearchEngine matches on this ID via
        /// SupportedCategoryID.
        /// </summary>
        public int ID { get; private set; }
        public String KeyName { get; private set; }
        public DeviceIdentificationType[] IdentificationTypes { get; private set; }

        /// <summary>
        /// The same category with an unsigned ID, for plug-ins that keep their IDs in a uint enum.
        /// </summary>
        public CategoryAttribute(uint id, string keyName, params DeviceIdentificationType[] identificationTypes)
            : this((int)id, keyName, identificationTypes) { }
    }
}
